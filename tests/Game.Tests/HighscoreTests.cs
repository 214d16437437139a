/*
 * Checks the highscore table kept in highscore.txt: nine places, three per difficulty, stored as
 * alternating name and seconds lines. Solve plays an easy game for a set number of clock ticks and
 * then draws the key. The handler passed to Answer deals with the dialog that the following step
 * opens, so the tests control the name prompt and the congratulation message. The table is
 * compared both in memory through Field and on disk.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SlitherLink;
using Xunit;

namespace Game.Tests
{
    public class HighscoreTests : Ui
    {
        private void WriteTable(int e1time, int e2time, int e3time)
        {
            // Easy places come first, then Medium, then Hard, so 9 pairs give 18 lines; times are
            // seconds, so 3725 shows as 1:02:05.
            WriteFile("highscore.txt", "Ann", e1time, "Bob", e2time, "Cid", e3time,
                "Dan", 3725, "Eve", 0, "<Name>", 0, "Fay", 59, "Gus", 61, "Hal", 7200);
        }

        private void AnswerName(string name)
        {
            Answer(f =>
            {
                All(f).OfType<TextBox>().Single().Text = name;
                Press(f, "OK");
            });
        }

        /// <summary>Draws the solution after the clock ran the given seconds.</summary>
        private void Solve(int ticks)
        {
            NewEasy();
            // Each tick adds one second, so ticks becomes the recorded time.
            for (int i = 0; i < ticks; i++) Menu("timer1_Tick");
            foreach (PointPair p in Board.key) Draw(p);
        }

        [Fact]
        public void FastSolveAsksForTheNameAndStoresIt()
        {
            WriteTable(0, 0, 0);
            Start();
            AnswerName("Zoe");
            Solve(42);

            Assert.False(form.gameRunning);
            // A time of 0 counts as an empty place, so 42 seconds takes first and Ann's 0 moves to
            // second.
            Assert.Equal("Zoe", Field<string>("hsE1name"));
            Assert.Equal(42, Field<int>("hsE1time"));
            string[] lines = File.ReadAllLines(Dir + "highscore.txt");
            Assert.Equal(new[] { "Zoe", "42", "Ann", "0" }, lines.Take(4));
            Assert.Equal(18, lines.Length);
        }

        [Fact]
        public void SolveBetweenPlacesPushesTheSlowerDown()
        {
            WriteTable(10, 50, 90);
            Start();
            AnswerName("Zoe");
            Solve(30);

            // 30 falls between 10 and 50, so Ann stays first, Zoe takes second, Bob moves to third
            // and Cid's 90 drops out; Dan's medium entry follows unchanged.
            Assert.Equal(new[] { "Ann", "10", "Zoe", "30", "Bob", "50", "Dan" }, File.ReadAllLines(Dir + "highscore.txt").Take(7));
        }

        [Fact]
        public void SlowSolveCongratulatesWithoutEnteringTheTable()
        {
            WriteTable(1, 2, 3);
            Start();
            string message = null;
            // Five seconds is slower than 1, 2 and 3, so only the message box appears and the
            // third place keeps its time.
            Answer(f => message = Press(f, "OK"));
            Solve(5);

            Assert.Equal("CONGRATULATIONS\n\nYour time was:\n0:00:05", message);
            Assert.Equal(3, Field<int>("hsE3time"));
            Assert.False(form.gameRunning);
        }

        [Fact]
        public void TableShowsEachPlaceInOrder()
        {
            WriteTable(1, 2, 3);
            Start();
            string[] shown = null;
            Answer(f =>
            {
                shown = All(f).OfType<Label>().Select(l => l.Text).ToArray();
                f.Close();
            });
            Menu("mnuHighShow_Click");

            // Each difficulty shows a heading, then for each place a label with place and name
            // followed by its h:mm:ss time.
            Assert.Equal(new[] {
                "Easy", "1. Ann", "0:00:01", "2. Bob", "0:00:02", "3. Cid", "0:00:03",
                "Medium", "1. Dan", "1:02:05", "2. Eve", "0:00:00", "3. <Name>", "0:00:00",
                "Hard", "1. Fay", "0:00:59", "2. Gus", "0:01:01", "3. Hal", "2:00:00" }, shown);
        }

        [Theory]
        [InlineData("Yes", "<Name>", "0")]
        [InlineData("No", "Ann", "1")]
        public void ClearAsksFirst(string answer, string name, string time)
        {
            WriteTable(1, 2, 3);
            Start();
            string question = null;
            // Yes resets every place to <Name> with time 0; No leaves the file as it was.
            Answer(f => question = Press(f, answer));
            Menu("mnuHighClear_Click");

            Assert.Equal("Really clear highscores?", question);
            Assert.Equal(name, Field<string>("hsE1name"));
            Assert.Equal(new[] { name, time }, File.ReadAllLines(Dir + "highscore.txt").Take(2));
        }
    }
}
