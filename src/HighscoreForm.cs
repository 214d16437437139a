using System;
using System.Drawing;
using System.Windows.Forms;

namespace SlitherLink
{
	/// <summary>
	/// Shows the three places of Easy, Medium and Hard, each with its name and time. A time of 0
	/// is an empty place.
	/// </summary>
	public class HighscoreForm : System.Windows.Forms.Form
	{
		public HighscoreForm(string e1name, string e2name, string e3name, string m1name, string m2name, string m3name, string h1name, string h2name, string h3name,
			int e1time, int e2time, int e3time, int m1time, int m2time, int m3time, int h1time, int h2time, int h3time)
		{
			InitializeComponent();
			addGroup("Easy", 8, new string[] {e1name, e2name, e3name}, new int[] {e1time, e2time, e3time});
			addGroup("Medium", 92, new string[] {m1name, m2name, m3name}, new int[] {m1time, m2time, m3time});
			addGroup("Hard", 176, new string[] {h1name, h2name, h3name}, new int[] {h1time, h2time, h3time});
		}

		private void InitializeComponent()
		{
			ClientSize = new System.Drawing.Size(240, 268);
			Text = "Highscores";
		}

		/// <summary>
		/// A bold title, then a row a place: its number and name, and its time as the clock shows
		/// it (3725 s reads 1:02:05).
		/// </summary>
		private void addGroup(string title, int top, string[] names, int[] times)
		{
			Label label = new System.Windows.Forms.Label();
			label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
			label.Location = new System.Drawing.Point(8, top);
			label.Size = new System.Drawing.Size(224, 16);
			label.Text = title;
			Controls.Add(label);
			for (int i = 0; i < 3; i++)
			{
				label = new System.Windows.Forms.Label();
				label.Location = new System.Drawing.Point(16, top + 20 + 18 * i);
				label.Size = new System.Drawing.Size(152, 16);
				label.Text = (i + 1) + ". " + names[i];
				Controls.Add(label);

				label = new System.Windows.Forms.Label();
				label.Location = new System.Drawing.Point(168, top + 20 + 18 * i);
				label.Size = new System.Drawing.Size(64, 16);
				label.Text = String.Format("{0}:{1:00}:{2:00}", times[i] / 3600, times[i] / 60 % 60, times[i] % 60);
				Controls.Add(label);
			}
		}
	}
}
