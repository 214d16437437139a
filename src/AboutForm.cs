using System;
using System.Drawing;
using System.Windows.Forms;

namespace SlitherLink
{
	/// <summary>
	/// Summary description for about.
	/// </summary>
	public class AboutForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		/// <summary>
		/// Set as the form's Menu, but no items are ever added to it.
		/// </summary>
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Label label6;

		public AboutForm()
		{	
			// Without this call every label field stays null and the window opens empty.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			label1 = new System.Windows.Forms.Label();
			label2 = new System.Windows.Forms.Label();
			label3 = new System.Windows.Forms.Label();
			label4 = new System.Windows.Forms.Label();
			label5 = new System.Windows.Forms.Label();
			label6 = new System.Windows.Forms.Label();
			label7 = new System.Windows.Forms.Label();
			label8 = new System.Windows.Forms.Label();
			mainMenu1 = new System.Windows.Forms.MainMenu();

			label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
			label1.Location = new System.Drawing.Point(8, 8);
			label1.Size = new System.Drawing.Size(224, 32);
			label1.Text = "SlitherLink";

			label2.Location = new System.Drawing.Point(8, 56);
			label2.Size = new System.Drawing.Size(224, 40);
			label2.Text = "A puzzle game for Windows Mobile from Talvalor Software";

			label3.Location = new System.Drawing.Point(8, 96);
			label3.Size = new System.Drawing.Size(224, 24);
			label3.Text = "For more information, please visit:";

			label4.Location = new System.Drawing.Point(24, 120);
			label4.Size = new System.Drawing.Size(168, 16);
			label4.Text = "http://www.jobrosoftware.example";

			label5.Location = new System.Drawing.Point(24, 168);
			label5.Size = new System.Drawing.Size(168, 16);
			label5.Text = "support@jobrosoftware.example";

			label6.Location = new System.Drawing.Point(8, 144);
			label6.Size = new System.Drawing.Size(224, 24);
			label6.Text = "or send an e-mail to:";
			label6.ParentChanged += new System.EventHandler(this.label6_ParentChanged);

			label7.Location = new System.Drawing.Point(8, 232);
			label7.Size = new System.Drawing.Size(224, 16);
			label7.Text = "Copyright (c) 2005-2006 Talvalor Software";

			label8.Location = new System.Drawing.Point(8, 248);
			label8.Size = new System.Drawing.Size(224, 16);
			label8.Text = "All rights reserved";

			Controls.Add(label8);
			Controls.Add(label7);
			Controls.Add(label5);
			Controls.Add(label6);
			Controls.Add(label4);
			Controls.Add(label3);
			Controls.Add(label2);
			Controls.Add(label1);

			ClientSize = new System.Drawing.Size(240, 268);
			Menu = mainMenu1;
			Text = "About";
		}
		#endregion

		private void label6_ParentChanged(object sender, System.EventArgs e)
		{
		
		}
	}
}
