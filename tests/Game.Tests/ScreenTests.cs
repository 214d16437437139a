/*
 * Checks layout and colour schemes. Each form must keep a 240×268 client size, with the first text
 * line of every control inside it. Schemes are picked in the dialog opened by
 * mnuSettingsColor_Click. OK applies the colours to the cells, the lines, the pause panel and the
 * form and writes the scheme to settings.txt, while Cancel changes nothing. readSettings restores
 * a stored scheme and falls back to Default when the file is damaged.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SlitherLink;
using Xunit;

namespace Game.Tests
{
    public class ScreenTests : Ui
    {
        /// <summary>
        /// Background of the Brick scheme; colours are compared through ToArgb.
        /// </summary>
        private static readonly Color Brick = Color.FromArgb(194, 191, 165);

        private static void AssertAllShow(Form f)
        {
            Assert.Equal(new Size(240, 268), f.ClientSize);
            // At least the first line of each control shows.
            foreach (Control c in f.Controls)
                Assert.True(f.ClientRectangle.Contains(new Rectangle(c.Location, new Size(c.Width, System.Math.Min(c.Height, c.Font.Height)))), c.Text + " " + c.Bounds);
        }

        [Fact]
        public void ScreensHoldAllTheirControls()
        {
            Start();
            NewEasy();
            AssertAllShow(form);
            // The about box and the scheme dialog are checked as they open; the scheme dialog is
            // then cancelled.
            Answer(f => { AssertAllShow(f); f.Close(); });
            Menu("mnuHelpAbout_Click");
            Answer(f => { AssertAllShow(f); Press(f, "Cancel"); });
            Menu("mnuSettingsColor_Click");
        }

        [Fact]
        public void ConfirmedSchemeColoursTheBoardAndIsSaved()
        {
            Start();
            NewEasy();
            Answer(f => { Choose(f, "Brick"); Press(f, "OK"); });
            Menu("mnuSettingsColor_Click");

            Assert.All(Cells, c => Assert.Equal(Brick.ToArgb(), c.BackColor.ToArgb()));
            // Brick draws dots and lines in (128, 1, 0).
            Assert.Equal(Color.FromArgb(128, 1, 0).ToArgb(), CellPanel.colorDotsAndLines.Color.ToArgb());
            Assert.Equal(Brick.ToArgb(), Field<Panel>("pausePanel").BackColor.ToArgb());
            // The scheme name is the first line of settings.txt.
            Assert.Equal("Brick", File.ReadAllLines(Dir + "settings.txt")[0]);

            // The line colour is reset before readSettings, so the check shows that the file
            // restores it.
            CellPanel.colorDotsAndLines.Color = Color.Gray;
            Call("readSettings");
            Assert.Equal("Brick", Field<string>("currScheme"));
            Assert.Equal(Color.FromArgb(128, 1, 0).ToArgb(), CellPanel.colorDotsAndLines.Color.ToArgb());
            Assert.Equal(Brick.ToArgb(), form.BackColor.ToArgb());
        }

        [Fact]
        public void CancelledSchemeChangesNothing()
        {
            File.Delete(Dir + "settings.txt");
            Start();
            NewEasy();
            Color before = Cells[0].BackColor;
            Answer(f => { Choose(f, "Brick"); Press(f, "Cancel"); });
            Menu("mnuSettingsColor_Click");

            Assert.Equal(before, Cells[0].BackColor);
            // Without a settings file the Default scheme applies, with gray dots and lines.
            Assert.Equal(Color.Gray.ToArgb(), CellPanel.colorDotsAndLines.Color.ToArgb());
            Assert.Equal("Default", Field<string>("currScheme"));
            Assert.False(File.Exists(Dir + "settings.txt"));
        }

        [Fact]
        public void SchemeDialogOpensOnDefaultWhenStoredNameIsUnknown()
        {
            // The stored name is lower case and matches no scheme, so the dialog opens on Default,
            // yet the stored colours still reach the form.
            WriteFile("settings.txt", "brick", Brick.ToArgb(), Color.FromArgb(128, 1, 0).ToArgb(), Color.FromArgb(176, 116, 64).ToArgb(), Color.Black.ToArgb());
            Start();
            string shown = null;
            Answer(f => { shown = All(f).OfType<ComboBox>().Single().Text; Press(f, "Cancel"); });
            Menu("mnuSettingsColor_Click");

            Assert.Equal("Default", shown);
            Assert.Equal(Brick.ToArgb(), form.BackColor.ToArgb());
        }

        [Fact]
        public void DamagedSettingsFallBackToDefault()
        {
            // A colour line that does not parse makes the whole file fall back to Default.
            WriteFile("settings.txt", "Brick", "beige");
            Start();

            Assert.Equal("Default", Field<string>("currScheme"));
            Assert.Equal(Color.Gray.ToArgb(), CellPanel.colorDotsAndLines.Color.ToArgb());
        }
    }
}
