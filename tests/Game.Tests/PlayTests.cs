/*
 * Drives play through the form: selecting cells, drawing sides with the four arrow buttons, loop
 * checks, the solution, replay, pause, the clock, save and load, and the help menus. Lines are
 * PointPairs between dot coordinates. As the arrow cases show, cell (x, y) has its up side from
 * (x, y) to (x+1, y) and its left side from (x, y) to (x, y+1). Each test starts the form and a
 * new game, then acts through menu handlers and clicks.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SlitherLink;
using Xunit;

namespace Game.Tests
{
    public class PlayTests : Ui
    {
        private static PointPair Line(int x1, int y1, int x2, int y2)
        {
            return new PointPair(new Point(x1, y1), new Point(x2, y2));
        }

        private static readonly string[] Sides = { "upLink", "downLink", "leftLink", "rightLink" };

        /// <summary>The names of the sides that have a line.</summary>
        private static string[] Flags(CellPanel c)
        {
            // The side fields are read by reflection; filtering Sides keeps the up, down, left,
            // right order, so results compare directly with sequences built from Sides.
            return Sides.Where(f => (bool)typeof(CellPanel).GetField(f).GetValue(c)).ToArray();
        }

        [Fact]
        public void SelectingACellShowsItsSides()
        {
            Start();
            NewEasy();
            // The line (2,2)-(2,3) is the left side of cell (2,2); the click after Draw leaves
            // that cell deselected, and the next click selects it again.
            Draw(Line(2, 2, 2, 3));
            Click(Cell(2, 2));
            Assert.False(Cell(2, 2).isSelected);

            Click(Cell(2, 2));
            Assert.True(Cell(2, 2).isSelected);
            // A raised arrow means that side has no line; only the left one is sunk.
            Assert.False(Arrow("left").up);
            Assert.True(Arrow("up").up && Arrow("down").up && Arrow("right").up);

            // Selecting another cell moves the selection rather than adding to it, and the arrows
            // then show the sides of (4, 4).
            Click(Cell(4, 4));
            Assert.Single(Cells, c => c.isSelected);
            Assert.True(Arrow("left").up);

            // While the game is paused, clicking a cell selects nothing.
            Menu("mnuGamePause_Click");
            Click(Cell(1, 1));
            Assert.False(Cell(1, 1).isSelected);
        }

        [Theory]
        [InlineData("left", "leftLink", 1, 3, "rightLink", 2, 3, 2, 4)]
        [InlineData("up", "upLink", 2, 2, "downLink", 2, 3, 3, 3)]
        [InlineData("down", "downLink", 2, 4, "upLink", 2, 4, 3, 4)]
        [InlineData("right", "rightLink", 3, 3, "leftLink", 3, 3, 3, 4)]
        public void ArrowDrawsAndErasesTheSideOfBothCells(string direction, string side, int nx, int ny, string shared, int x1, int y1, int x2, int y2)
        {
            Start();
            NewEasy();
            // With no cell selected, the arrows do nothing.
            Click(Arrow(direction));
            Assert.Empty(Board.links);

            Click(Cell(2, 3));
            Click(Arrow(direction));
            // One press adds a single line and sets the flag on both cells that share it; for
            // example, the left side of (2, 3) is also the right side of (1, 3).
            PointPair p = Board.links.Cast<PointPair>().Single();
            Assert.Equal(new[] { new Point(x1, y1), new Point(x2, y2) }, new[] { p.p1, p.p2 });
            Assert.Equal(new[] { side }, Flags(Cell(2, 3)));
            Assert.Equal(new[] { shared }, Flags(Cell(nx, ny)));
            Assert.False(Arrow(direction).up);

            // A second press on a sunk arrow erases the same line from both cells.
            Click(Arrow(direction));
            Assert.Empty(Board.links);
            Assert.Empty(Flags(Cell(2, 3)));
            Assert.Empty(Flags(Cell(nx, ny)));
            Assert.True(Arrow(direction).up);
        }

        [Fact]
        public void LoopRules()
        {
            // A unit square around cell (0, 0) is a loop in any listing order; three of its sides
            // are not.
            PointPair top = Line(0, 0, 1, 0), right = Line(1, 0, 1, 1), bottom = Line(0, 1, 1, 1), left = Line(0, 0, 0, 1);
            Board.links = new ArrayList { top, bottom, left, right };
            Assert.True(Board.isLoop());
            Board.links = new ArrayList { top, right, bottom };
            Assert.False(Board.isLoop());
            // A separate fifth segment makes no crossing but still fails isLoop, since all lines
            // must form one loop.
            Board.links = new ArrayList { top, right, bottom, left, Line(3, 3, 4, 3) };
            Assert.False(Board.hasCrossings(Board.links));
            Assert.False(Board.isLoop());
            // A segment that starts at dot (1, 0) gives that dot three lines, which hasCrossings
            // reports.
            Assert.True(Board.hasCrossings(new ArrayList { top, right, bottom, left, Line(1, 0, 2, 0) }));
        }

        [Fact]
        public void OnlyALoopThatFitsEveryNumberEndsTheGame()
        {
            Start();
            NewEasy();
            PointPair[] square = { Line(0, 0, 1, 0), Line(1, 0, 1, 1), Line(0, 1, 1, 1), Line(0, 0, 0, 1) };
            // A closed loop that does not fit the hints leaves the game running; drawing the same
            // lines again erases them.
            foreach (PointPair p in square) Draw(p);
            Assert.True(form.gameRunning);
            foreach (PointPair p in square) Draw(p);

            PointPair[] key = Board.key.Cast<PointPair>().ToArray();
            foreach (PointPair p in key.Skip(1)) Draw(p);
            Assert.True(form.gameRunning);
            // The dialog is expected only once the last key line completes the loop.
            Answer(f => Press(f, "OK"));
            Draw(key[0]);
            Assert.False(form.gameRunning);
            Assert.False(Field<Timer>("timer1").Enabled);
        }

        [Fact]
        public void ShowSolutionDrawsTheKeyAndStops()
        {
            Start();
            NewEasy();
            Draw(Line(0, 0, 1, 0));
            Menu("mnuGameSolve_Click");

            foreach (CellPanel c in Cells)
                Assert.Equal(Sides.Where((n, i) => KeySides(c.x, c.y)[i]), Flags(c));
            Assert.False(form.gameRunning);
            Assert.False(Field<Timer>("timer1").Enabled);
        }

        [Fact]
        public void ReplayClearsTheLinesAndRestartsTheClock()
        {
            Start();
            BoardTemplates.r = new Random(3);
            Menu("mnuGameEasy_Click");
            string numbers = string.Join(",", Cells.Select(c => c.hasInfo + "" + c.info));
            Draw((PointPair)Board.key[0]);
            Draw((PointPair)Board.key[1]);
            Menu("timer1_Tick");
            // Replay keeps the same hints but clears the lines and restarts the clock from
            // 0:00:00.
            Menu("mnuGameReplay_Click");

            Assert.Empty(Board.links);
            Assert.All(Cells, c => Assert.Empty(Flags(c)));
            Assert.Equal(numbers, string.Join(",", Cells.Select(c => c.hasInfo + "" + c.info)));
            Assert.Equal("0:00:00", Field<Label>("lblTime").Text);
            Assert.True(Field<Timer>("timer1").Enabled);
            Assert.True(form.gameRunning);
        }

        [Fact]
        public void PauseCoversTheBoardAndStopsPlay()
        {
            Start();
            NewEasy();
            Click(Cell(2, 2));
            Panel panel = Field<Panel>("pausePanel");
            MenuItem pause = Field<MenuItem>("mnuGamePause");
            Menu("mnuGamePause_Click");

            Assert.True(panel.Visible);
            // Child index 0 puts the pause panel in front of the board cells.
            Assert.Equal(0, form.Controls.GetChildIndex(panel));
            Assert.False(Field<Timer>("timer1").Enabled);
            Assert.Equal("Resume game", pause.Text);
            Click(Arrow("up"));
            Assert.Empty(Board.links);
            // mnuGame_Popup refreshes the menu: Pause stays enabled so the game can resume, while
            // Show solution is disabled.
            Menu("mnuGame_Popup");
            Assert.True(pause.Enabled);
            Assert.False(Field<MenuItem>("mnuGameSolve").Enabled);

            Menu("mnuGamePause_Click");
            Assert.False(panel.Visible);
            Assert.True(Field<Timer>("timer1").Enabled);
            Assert.Equal("Pause game", pause.Text);
            // Cell (2, 2) stayed selected through the pause, so the up arrow now draws.
            Click(Arrow("up"));
            Assert.Single(Board.links);
        }

        [Fact]
        public void ClockReadsHoursMinutesAndSeconds()
        {
            Start();
            NewEasy();
            for (int i = 0; i < 5; i++) Menu("timer1_Tick");
            Assert.Equal("0:00:05", Field<Label>("lblTime").Text);

            // seconds is private, so it is set by reflection; 3724 plus one tick is 3725 seconds,
            // which is 1 h 2 min 5 s.
            typeof(Form1).GetField("seconds", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(form, 3724);
            Menu("timer1_Tick");
            Assert.Equal("1:02:05", Field<Label>("lblTime").Text);
        }

        [Fact]
        public void SavedGameComesBack()
        {
            string path = Path.Combine(Path.GetTempPath(), "saved.slink");
            File.Delete(path);
            Start();
            BoardTemplates.r = new Random(7);
            Menu("mnuGameEasy_Click");
            Draw((PointPair)Board.key[2]);
            Draw(Line(0, 0, 1, 0));
            for (int i = 0; i < 7; i++) Menu("timer1_Tick");
            // Sorting cells by x * 7 + y puts both snapshots in the same order; each entry joins
            // the hint flag, the hint and the names of the drawn sides.
            Func<string> shown = () => string.Join(",", Cells.OrderBy(c => c.x * 7 + c.y).Select(c => c.hasInfo + "" + c.info + string.Join("", Flags(c))));
            string board = shown();
            Func<string> keyShown = () => string.Join(",", Board.key.Cast<PointPair>().Select(p => p.p1 + "" + p.p2));
            string key = keyShown();
            Field<SaveFileDialog>("saveFileDialog1").FileName = path;
            // The file dialog opened by mnuFileSave_Click is answered with Save, using the file
            // name set above.
            Answer(f => Press(f, "Save"));
            Menu("mnuFileSave_Click");

            NewEasy();
            Field<OpenFileDialog>("openFileDialog1").FileName = path;
            Answer(f => Press(f, "Open"));
            Menu("mnuGameLoad_Click");
            File.Delete(path);

            Assert.Equal(board, shown());
            Assert.Equal(key, keyShown());
            // Both drawn lines come back along with the hints, the key and the 7 seconds, and play
            // resumes.
            Assert.Equal(2, Board.links.Count);
            Assert.Equal("0:00:07", Field<Label>("lblTime").Text);
            Assert.True(form.gameRunning);
            Assert.True(Field<Timer>("timer1").Enabled);
        }

        [Fact]
        public void DamagedSaveLeavesAnEmptyStoppedBoard()
        {
            string path = Path.Combine(Path.GetTempPath(), "damaged.slink");
            // The second line does not parse as a number, so loading fails.
            File.WriteAllText(path, "7\nzero\n");
            Start();
            NewEasy();
            string message = null;
            Field<OpenFileDialog>("openFileDialog1").FileName = path;
            Answer(f =>
            {
                Press(f, "Open");
                // The second Answer is set after Open is pressed, ready for the error box that
                // follows.
                Answer(g => message = Press(g, "OK"));
            });
            Menu("mnuGameLoad_Click");
            File.Delete(path);

            Assert.Equal("Failed to load game", message);
            // A failed load leaves no cells and the game stopped.
            Assert.Empty(Cells);
            Assert.False(form.gameRunning);
        }

        [Fact]
        public void AboutAndHelpOpen()
        {
            Start();
            string[] about = null;
            Answer(f => { about = All(f).OfType<Label>().Select(l => l.Text).ToArray(); f.Close(); });
            Menu("mnuHelpAbout_Click");
            // The about box has eight labels, one of them the game name.
            Assert.Equal(8, about.Length);
            Assert.Contains("SlitherLink", about);

            string help = null;
            Answer(f => { help = string.Join(" ", All(f).Select(c => c.Text)); f.Close(); });
            Menu("mnuHelpHelp_Click");
            Assert.Contains("closed loop", help);
            Assert.Contains("left, up, down or right", help);
        }

        [Fact]
        public void ExitEndsTheProgram()
        {
            Start();
            Menu("mnuFileExit_Click");
            // Exit closes the main form.
            Assert.DoesNotContain(form, Application.OpenForms.Cast<Form>());
        }
    }
}
