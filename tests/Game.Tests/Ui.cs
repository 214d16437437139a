using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using SlitherLink;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Runs Form1 as Main does, behind its demo check, and puts the demo mark and the files under
    /// \Program Files\SlitherLink back as they were found.
    /// </summary>
    public abstract class Ui : IDisposable
    {
        public const string Dir = "\\Program Files\\SlitherLink\\";
        private readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        private readonly Dictionary<string, object> mark;
        private readonly List<Timer> timers = new List<Timer>();
        protected Form1 form;

        protected Ui()
        {
            foreach (string name in new[] { "highscore.txt", "settings.txt" })
                files[name] = File.Exists(Dir + name) ? File.ReadAllBytes(Dir + name) : null;
            RegistryKey rk = Registry.ClassesRoot.OpenSubKey("jbsl");
            if (rk != null)
            {
                mark = rk.GetValueNames().ToDictionary(n => n, n => rk.GetValue(n));
                rk.Close();
            }
            SetMark(null);
        }

        public void Dispose()
        {
            foreach (Timer t in timers) t.Dispose();
            if (form != null) form.Dispose();
            foreach (var f in files)
                if (f.Value == null) File.Delete(Dir + f.Key);
                else File.WriteAllBytes(Dir + f.Key, f.Value);
            SetMark(mark);
        }

        /// <summary>Replaces the demo's first-run mark; null removes it.</summary>
        protected static void SetMark(IDictionary<string, object> values)
        {
            Registry.ClassesRoot.DeleteSubKeyTree("jbsl", false);
            if (values == null) return;
            RegistryKey rk = Registry.ClassesRoot.CreateSubKey("jbsl");
            foreach (var v in values) rk.SetValue(v.Key, v.Value);
            rk.Close();
        }

        protected static void WriteFile(string name, params object[] lines)
        {
            Directory.CreateDirectory(Dir);
            File.WriteAllLines(Dir + name, lines.Select(l => l.ToString()));
        }

        /// <summary>Starts Form1 and answers the demo notice; the text it showed is returned.</summary>
        protected string Start()
        {
            string notice = null;
            Answer(f => notice = Press(f, "OK"));
            form = new Form1();
            form.Show();
            Application.DoEvents();
            return notice;
        }

        /// <summary>
        /// Acts on the next modal dialog, from a timer as a person at the screen would.
        /// </summary>
        protected void Answer(Action<Form> act)
        {
            Timer t = new Timer { Interval = 50 };
            timers.Add(t);
            t.Tick += (s, e) =>
            {
                foreach (Form f in new ArrayList(Application.OpenForms))
                    if (f.Modal && f.Visible)
                    {
                        t.Stop();
                        act(f);
                        return;
                    }
            };
            t.Start();
        }

        protected static void Choose(Form f, string item)
        {
            ComboBox box = All(f).OfType<ComboBox>().Single();
            box.SelectedIndex = box.FindStringExact(item);
        }

        /// <summary>Clicks the button with that text and returns the dialog's other text.</summary>
        protected static string Press(Form f, string button)
        {
            // A message box draws its text itself and keeps it in a field of its own.
            FieldInfo message = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            string text = message != null ? (string)message.GetValue(f) : f.Text;
            All(f).OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
            return text;
        }

        protected static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c)) yield return d;
            }
        }

        protected void Menu(string handler)
        {
            Call(handler, null, EventArgs.Empty);
        }

        protected void Call(string method, params object[] args)
        {
            typeof(Form1).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        protected T Field<T>(string name)
        {
            return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(form);
        }

        /// <summary>Which of the cell's up, down, left and right sides Board.key holds.</summary>
        protected static bool[] KeySides(int x, int y)
        {
            var sides = new[] { new[] { x, y, x + 1, y }, new[] { x, y + 1, x + 1, y + 1 }, new[] { x, y, x, y + 1 }, new[] { x + 1, y, x + 1, y + 1 } };
            return sides.Select(s => Board.key.Cast<PointPair>().Any(k => k.p1.X == s[0] && k.p1.Y == s[1] && k.p2.X == s[2] && k.p2.Y == s[3])).ToArray();
        }

        /// <summary>A new game of the first shape, unflipped, with every number shown.</summary>
        protected void NewEasy()
        {
            BoardTemplates.r = new Draws();
            Menu("mnuGameEasy_Click");
        }

        /// <summary>Selects the cell that has the line as a side and presses that arrow.</summary>
        protected void Draw(PointPair p)
        {
            int x = p.p1.X, y = p.p1.Y;
            string direction;
            if (p.p2.Y == y)
                direction = y < Board.size ? "up" : "down";
            else
                direction = x < Board.size ? "left" : "right";
            if (direction == "down") y--;
            if (direction == "right") x--;
            if (!Cell(x, y).isSelected) Click(Cell(x, y));
            Click(Arrow(direction));
        }

        protected static void Click(Control c)
        {
            c.GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }

        protected CellPanel[] Cells => form.Controls.OfType<CellPanel>().ToArray();

        protected CellPanel Cell(int x, int y) => Cells.Single(c => c.x == x && c.y == y);

        protected ButtonPanel Arrow(string direction) => form.Controls.OfType<ButtonPanel>().Single(b => b.direction == direction);
    }
}

namespace Game.Tests
{
    /// <summary>A Random whose draws are given: the ones passed, then 0.</summary>
    public class Draws : Random
    {
        private readonly Queue<int> draws;
        public int firstMax;

        public Draws(params int[] draws)
        {
            this.draws = new Queue<int>(draws);
        }

        public override int Next(int maxValue)
        {
            if (firstMax == 0) firstMax = maxValue;
            return draws.Count > 0 ? draws.Dequeue() : 0;
        }
    }
}
