/*
 * Dialog with a name box and an OK button. Pressing OK, or Enter through AcceptButton, copies the
 * typed text into name and closes the dialog with an OK result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SlitherLink
{
	/// <summary>
	/// Asks for the player's name after a time that enters the highscores. Form1.checkHigh reads
	/// name once the dialog closes.
	/// </summary>
	public class NewHighscoreForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Button button1;
		public string name = "";

		public NewHighscoreForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			label1 = new System.Windows.Forms.Label();
			textBox1 = new System.Windows.Forms.TextBox();
			button1 = new System.Windows.Forms.Button();

			label1.Location = new System.Drawing.Point(8, 8);
			label1.Size = new System.Drawing.Size(224, 32);
			label1.Text = "New highscore! Please enter your name:";

			textBox1.Location = new System.Drawing.Point(8, 48);
			textBox1.Size = new System.Drawing.Size(224, 21);

			button1.Location = new System.Drawing.Point(160, 80);
			button1.Size = new System.Drawing.Size(72, 24);
			button1.Text = "OK";
			button1.Click += new System.EventHandler(this.button1_Click);

			Controls.Add(button1);
			Controls.Add(textBox1);
			Controls.Add(label1);

			AcceptButton = button1;
			ClientSize = new System.Drawing.Size(240, 268);
			Text = "New highscore";
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// name stays empty if the dialog is closed any other way.
			name = textBox1.Text;
			DialogResult = DialogResult.OK;
		}
	}
}
