/*
 * Checks puzzle generation and new-game setup. A Draws built from a shape number and two flip bits
 * is assigned to BoardTemplates.r before Board.generate, so each template shape and mirroring can
 * be produced on purpose. The tests then check that the key is one loop without crossings whose
 * side counts match every hint. They also check that the menu handlers rebuild the cells from
 * Board's static state.
 */
using System.Collections;
using System.Linq;
using SlitherLink;
using Xunit;

namespace Game.Tests
{
    public class BoardTests : Ui
    {
        [Theory]
        [InlineData(7)]
        [InlineData(9)]
        [InlineData(11)]
        public void EveryShapeFlippedEachWayIsOneLoopThatFitsItsNumbers(int size)
        {
            Board.size = size;
            int shapes = 1;
            // shapes starts at 1 so the first pass runs; after each generate it becomes
            // draws.firstMax, so the outer loop then reaches every shape number that Draws
            // reports.
            for (int shape = 0; shape < shapes; shape++)
                for (int flips = 0; flips < 4; flips++)
                {
                    // flips 0..3 splits into two bits: 0 gives (0,0), 1 gives (1,0), 2 gives (0,1)
                    // and 3 gives (1,1), so each shape is checked plain, flipped either way and
                    // flipped both ways.
                    Draws draws = new Draws(shape, flips & 1, flips >> 1);
                    BoardTemplates.r = draws;
                    Board.generate();
                    shapes = draws.firstMax;

                    // A fresh board has no drawn lines; only the key holds the solution.
                    Assert.Empty(Board.links);
                    Assert.False(Board.hasCrossings(Board.key));
                    // isLoop reads Board.links, so the key is copied into it to test the solution
                    // itself.
                    Board.links = new ArrayList(Board.key);
                    Assert.True(Board.isLoop());
                    for (int x = 0; x < size; x++)
                        for (int y = 0; y < size; y++)
                        {
                            // Every hint, shown or not, must equal the number of key sides around
                            // its cell.
                            Assert.Equal(KeySides(x, y).Count(s => s), Board.hints[x][y]);
                        }
                }
            Assert.True(shapes >= 3);
        }

        [Fact]
        public void FlipsMirrorTheShape()
        {
            Board.size = 7;
            BoardTemplates.r = new Draws(0, 0, 0);
            Board.generate();
            int[][] plain = Board.hints;
            // Both flip bits mirror the board on both axes, so cell (x, y) takes the hint of (6 -
            // x, 6 - y); for example, (0, 2) matches (6, 4).
            BoardTemplates.r = new Draws(0, 1, 1);
            Board.generate();
            for (int x = 0; x < 7; x++)
                for (int y = 0; y < 7; y++)
                    Assert.Equal(plain[6 - x][6 - y], Board.hints[x][y]);
        }

        [Theory]
        [InlineData("mnuGameEasy_Click", 7)]
        [InlineData("mnuGameMedium_Click", 9)]
        [InlineData("mnuGameHard_Click", 11)]
        public void NewGameShowsABoardOfItsSize(string handler, int size)
        {
            Start();
            Menu(handler);

            Assert.Equal(size, Board.size);
            Assert.Equal(size * size, Cells.Length);
            foreach (CellPanel c in Cells)
            {
                Assert.Equal(Board.hints[c.x][c.y], c.info);
                Assert.Equal(Board.hasHint[c.x][c.y], c.hasInfo);
            }
            // Between a quarter and three quarters of the cells show a number; with integer
            // division on 7×7 that is 12 to 36 of 49.
            Assert.InRange(Cells.Count(c => c.hasInfo), size * size / 4, size * size * 3 / 4);
            Assert.True(form.gameRunning);
        }

        [Fact]
        public void NewGameAfterLinesStartsWithNone()
        {
            Start();
            NewEasy();
            Draw((PointPair)Board.key[0]);
            Assert.Single(Board.links);

            // Starting again after one key line must clear both Board.links and every cell's side
            // flags.
            NewEasy();
            Assert.Empty(Board.links);
            Assert.Equal(49, Cells.Length);
            Assert.DoesNotContain(Cells, c => c.upLink || c.downLink || c.leftLink || c.rightLink);
        }
    }
}
