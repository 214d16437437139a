/*
 * Checks the demo limit, which rests on a tick count stored as the OpenAction value of the jbsl
 * key under the classes root. Tests seed that key through SetMark before Start, and Start returns
 * the notice shown at startup. A first run writes the mark and leaves only the easy game enabled.
 * A later run counts down from seven days, and an old or unreadable mark closes the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Game.Tests
{
    public class DemoTests : Ui
    {
        private static Dictionary<string, object> MarkDaysAgo(int days)
        {
            // The mark is the DateTime tick count of the given number of days ago, stored as a
            // decimal string next to a Default value.
            return new Dictionary<string, object> { { "Default", "JBSL file" }, { "OpenAction", (DateTime.Now.Ticks - TimeSpan.FromDays(days).Ticks).ToString() } };
        }

        [Fact]
        public void FirstRunWritesTheMarkAndLimitsTheGame()
        {
            long before = DateTime.Now.Ticks;
            Assert.Equal("This demo version will expire in 7 days", Start());

            RegistryKey rk = Registry.ClassesRoot.OpenSubKey("jbsl");
            // The first run stores the current ticks, so the value lies between the times read
            // before and after Start.
            Assert.InRange(long.Parse((string)rk.GetValue("OpenAction")), before, DateTime.Now.Ticks);
            rk.Close();
            Assert.EndsWith(" - DEMO", form.Text);
            Assert.False(Field<MenuItem>("mnuGameMedium").Enabled);
            Assert.False(Field<MenuItem>("mnuGameHard").Enabled);
            Assert.True(Field<MenuItem>("mnuGameEasy").Enabled);
        }

        [Fact]
        public void LaterRunShowsTheTimeLeft()
        {
            SetMark(MarkDaysAgo(2));
            // A mark two days old leaves 7 - 2 = 5 days minus the seconds already passed, shown as
            // 4 days, 23 hours and some minutes.
            Assert.StartsWith("This demo version will expire in:\n\n4 days, 23 hours and ", Start());
            Assert.True(form.Visible);
        }

        [Fact]
        public void OldMarkEndsTheDemo()
        {
            // Eight days is past the seven-day limit, so after the notice the form is no longer
            // open.
            SetMark(MarkDaysAgo(8));
            string notice = null;
            notice = Start();
            Assert.StartsWith("This demo version has expired", notice);
            Assert.DoesNotContain(form, Application.OpenForms.Cast<Form>());
        }

        [Fact]
        public void UnreadableMarkEndsTheDemo()
        {
            // A mark that does not parse as ticks is treated like an expired one.
            SetMark(new Dictionary<string, object> { { "OpenAction", "soon" } });
            string notice = null;
            notice = Start();
            Assert.StartsWith("This demo version has expired", notice);
        }
    }
}
