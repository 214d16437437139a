/*
 * Builds a fixed-size help window: a bold heading above a read-only, vertically scrolling text box
 * that holds the rules and the controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SlitherLink
{
	/// <summary>
	/// The rules and the controls, in a read-only box that scrolls.
	/// </summary>
	public class HelpForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBox1;

		public HelpForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			label1 = new System.Windows.Forms.Label();
			textBox1 = new System.Windows.Forms.TextBox();

			label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			label1.Location = new System.Drawing.Point(8, 8);
			label1.Size = new System.Drawing.Size(224, 24);
			label1.Text = "How to play";

			textBox1.Location = new System.Drawing.Point(8, 40);
			textBox1.Size = new System.Drawing.Size(224, 220);
			textBox1.Multiline = true;
			textBox1.ReadOnly = true;
			textBox1.TabStop = false;
			textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			textBox1.Text = "Draw one closed loop along the dots. It may not cross itself or branch.\r\n\r\n" +
				"A number tells how many of its cell's sides the loop uses. Cells without a number may have any count.\r\n\r\n" +
				"Click a cell to select it, then press the left, up, down or right button below the board to draw or erase that side of the cell. A sunk button shows a side that has a line. Click the cell again to deselect it.\r\n\r\n" +
				"The clock stops when the loop is right, and a fast time enters the highscores (HS menu).\r\n\r\n" +
				"The Game menu has Pause, Replay, Show solution and the new games. Save and Load are in the File menu.";

			Controls.Add(textBox1);
			Controls.Add(label1);

			ClientSize = new System.Drawing.Size(240, 268);
			Text = "Help";
		}
	}
}
