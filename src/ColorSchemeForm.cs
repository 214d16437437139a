/*
 * A dialog that lets the user pick one of ten built-in colour schemes and previews it on sample
 * cells. On load it fills the combo box, selects the scheme named by currScheme, then builds
 * twenty-one CellPanelCS cells in seven columns and three rows. Every selection writes the
 * scheme's colours into the shared CellPanelCS statics, records its name in currScheme and
 * repaints the cells. OK and Cancel only set DialogResult, and currScheme is the value the form
 * exposes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SlitherLink
{
    public class ColorSchemeForm : Form
    {
        private ComboBox comboBox1;
        /// <summary>
        /// This is overwritten on every selection, so after Cancel it still holds the last scheme
        /// previewed; only DialogResult tells OK from Cancel. The CellPanelCS statics likewise keep
        /// the last previewed colours.
        /// </summary>
        public string currScheme;
        private Label label1;
        private Button button1;
        private Button button2;
        private Label label2;
        private Label label3;

        /// <summary>
        /// InitializeComponent runs before currScheme is stored, which works because nothing reads
        /// currScheme until the Load event.
        /// </summary>
        public ColorSchemeForm(string currScheme)
        {
            this.InitializeComponent();
            this.currScheme = currScheme;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out only the fixed controls. The combo box stays empty, and the area above y 115
        /// stays bare, until the Load handler adds schemes and preview cells.
        /// </summary>
        private void InitializeComponent()
        {
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();

            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 248);
            this.label3.Size = new System.Drawing.Size(208, 24);
            this.label3.Text = "Press OK to save changes.";

            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 200);
            this.label2.Size = new System.Drawing.Size(208, 48);
            this.label2.Text = "Select a color scheme in the drop down menu above. The example will be automatically updated. ";
            
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(152, 160);
            this.button1.Size = new System.Drawing.Size(72, 24);
            this.button1.Text = "Cancel";
            this.button1.Click += new System.EventHandler(this.button1_Click);

            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(72, 160);
            this.button2.Size = new System.Drawing.Size(72, 24);
            this.button2.Text = "OK";
            this.button2.Click += new System.EventHandler(this.button2_Click);

            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 115);
            this.label1.Size = new System.Drawing.Size(72, 16);
            this.label1.Text = "Scheme:";
            
            // 
            // comboBox1
            // 
            this.comboBox1.Location = new System.Drawing.Point(15, 134);
            this.comboBox1.Size = new System.Drawing.Size(210, 21);
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
           
            // 
            // ColorSchemeForm
            // 
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox1);
            
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Text = "Color scheme";
            this.Load += new System.EventHandler(this.ColorSchemeForm_Load);
        }

        /// <summary>
        /// Runs when the form is first shown, after the constructor has stored currScheme, so the
        /// lookup below sees the caller's value.
        /// </summary>
        private void ColorSchemeForm_Load(object sender, EventArgs e)
        {
            // Schemes are listed in this order. Default must stay first because the fallback below
            // picks index 0.
            ColorScheme defaultScheme = new ColorScheme(Color.White,  Color.Gray,  Color.Black, Color.LightGray, "Default");
            comboBox1.Items.Add(defaultScheme);
            ColorScheme brick = new ColorScheme(Color.FromArgb(194, 191, 165), Color.FromArgb(128, 1, 0), Color.FromArgb(0, 0, 0), Color.FromArgb(176, 116, 64), "Brick");
            comboBox1.Items.Add(brick);
            ColorScheme desert = new ColorScheme(Color.FromArgb(213, 204, 187), Color.FromArgb(1, 128, 128), Color.FromArgb(0, 0, 0), Color.FromArgb(132, 189, 170), "Desert");
            comboBox1.Items.Add(desert);
            ColorScheme eggplant = new ColorScheme(Color.FromArgb(144, 176, 168), Color.FromArgb(131, 75, 131), Color.FromArgb(0, 0, 0), Color.FromArgb(93, 121, 121), "Eggplant");
            comboBox1.Items.Add(eggplant);
            ColorScheme maple = new ColorScheme(Color.FromArgb(230, 216, 174), Color.FromArgb(128, 0, 0), Color.FromArgb(0, 0, 0), Color.FromArgb(192, 156, 56), "Maple");
            comboBox1.Items.Add(maple);
            ColorScheme marine = new ColorScheme(Color.FromArgb(136, 192, 184), Color.FromArgb(1, 14, 133), Color.FromArgb(0, 0, 0), Color.FromArgb(23, 177, 190), "Marine");
            comboBox1.Items.Add(marine);
            ColorScheme plum = new ColorScheme(Color.FromArgb(168, 152, 144), Color.FromArgb(73, 65, 97), Color.FromArgb(0, 0, 0), Color.FromArgb(158, 130, 182), "Plum");
            comboBox1.Items.Add(plum);
            ColorScheme rainyDay = new ColorScheme(Color.FromArgb(131, 153, 177), Color.FromArgb(79, 102, 126), Color.FromArgb(0, 0, 0), Color.FromArgb(128, 180, 208), "Rainy day");
            comboBox1.Items.Add(rainyDay);
            ColorScheme rose = new ColorScheme(Color.FromArgb(207, 175, 183), Color.FromArgb(159, 97, 113), Color.FromArgb(0, 0, 0), Color.FromArgb(215, 203, 207), "Rose");
            comboBox1.Items.Add(rose);
            ColorScheme wheat = new ColorScheme(Color.FromArgb(222, 222, 160), Color.FromArgb(128, 128, 0), Color.FromArgb(0, 0, 0), Color.FromArgb(200, 176, 72), "Wheat");
            comboBox1.Items.Add(wheat);

            // Set the combobox to display the current colorscheme
            for (int i = 0; i < comboBox1.Items.Count; i++)
            {
                // currScheme must match a name exactly, case included. Otherwise the first
                // scheme, Default, is selected below. Setting SelectedIndex raises
                // comboBox1_SelectedIndexChanged, which applies the statics and sets currScheme
                // while no preview cell exists yet.
                if (comboBox1.Items[i].ToString().Equals(currScheme))
                {
                    comboBox1.SelectedIndex = i;
                    break;
                }
            }
            // SelectedIndex is still -1 here only if no name matched. A null currScheme also ends
            // up here, since Equals(null) is false for every name.
            if (comboBox1.SelectedIndex < 0)
                comboBox1.SelectedIndex = 0;
            // Draw the colorscheme by directly calling Application.DoEvents. (panels are not yet added to the form)
            Application.DoEvents();

            // Create an example panel with the colorscheme    
            ColorScheme cs = (ColorScheme)comboBox1.SelectedItem;
            // Replaces the shared static font with a new one of the same face and size, disposing
            // the old instance; because the field is static, this happens on every load of the
            // dialog.
            CellPanelCS.valueFont.Dispose();
            CellPanelCS.valueFont = new System.Drawing.Font("Tahoma", 20F, FontStyle.Regular);
            // Repeats the colour assignments comboBox1_SelectedIndexChanged made for the selected
            // scheme. The cells created below read these statics only when they paint.
            CellPanelCS.backColor = cs.backColor;
            CellPanelCS.colorDotsAndLines.Color = cs.dotLineColor;
            CellPanelCS.colorSelected.Color = cs.selectedColor;
            CellPanelCS.colorValueCellText.Color = cs.textColor;

            // Sample cells sit on a 30 pixel pitch from 15,15, giving columns at X 15 to 195 and
            // rows at Y 15, 45 and 75. Their constructor coordinates are all 0,0; only Location
            // decides how each one paints.
            CellPanelCS cp = new CellPanelCS(0, 0);
            cp.hasInfo = true;
            cp.info = 3;
            cp.upLink = true;
            cp.downLink = true;
            cp.leftLink = true;
            cp.rightLink = false;
            cp.Location = new System.Drawing.Point(15, 15);
            cp.Size = new System.Drawing.Size(30, 30);
            Controls.Add(cp);
            cp.BringToFront();
            cp = new CellPanelCS(0, 0);
            cp.hasInfo = false;
            cp.info = 3;
            cp.upLink = true;
            cp.downLink = false;
            cp.leftLink = false;
            cp.rightLink = true;
            cp.Location = new System.Drawing.Point(45, 15);
            cp.Size = new System.Drawing.Size(30, 30);
            Controls.Add(cp);
            cp.BringToFront();
            cp = new CellPanelCS(0, 0);
            cp.hasInfo = false;
            cp.info = 3;
            cp.upLink = false;
            cp.downLink = true;
            cp.leftLink = true;
            cp.rightLink = true;
            cp.Location = new System.Drawing.Point(75, 15);
            cp.Size = new System.Drawing.Size(30, 30);
            Controls.Add(cp);
            cp.BringToFront();
            cp = new CellPanelCS(0, 0);
            cp.hasInfo = true;
            cp.info = 2;
            cp.upLink = true;
            cp.downLink = false;
            cp.leftLink = true;
            cp.rightLink = false;
            cp.Location = new System.Drawing.Point(105, 15);
            cp.Size = new System.Drawing.Size(30, 30);
            Controls.Add(cp);
            cp.BringToFront();
            cp = new CellPanelCS(0, 0);
            cp.hasInfo = true;
            cp.info = 2;
            cp.upLink = true;
            cp.downLink = true;
            cp.leftLink = false;
            cp.rightLink = false;
            cp.Location = new System.Drawing.Point(135, 15);
            cp.Size = new System.Drawing.Size(30, 30);
            Controls.Add(cp);
            cp.BringToFront();
            cp = new CellPanelCS(0, 0);
            cp.hasInfo = false;
            cp.info = 3;
            cp.upLink = true;
            cp.downLink = false;
            cp.leftLink = false;
            cp.rightLink = true;
            cp.Location = new System.Drawing.Point(165, 15);
            cp.Size = new System.Drawing.Size(30, 30);
            Controls.Add(cp);
            cp.BringToFront();
            cp = new CellPanelCS(0, 0);
            cp.hasInfo = true;
            cp.info = 3;
            cp.upLink = true;
            cp.downLink = true;
            cp.leftLink = false;
            cp.rightLink = true;
            cp.Location = new System.Drawing.Point(195, 15);
            // The last column is 32 pixels wide. At X 195 the cell passes the X 191 test in
            // CellPanelCS and draws its right border at Width - 2 = 30, so the two extra pixels
            // hold that border.
            cp.Size = new System.Drawing.Size(32, 30);
            Controls.Add(cp);
            cp.BringToFront();
            cp = new CellPanelCS(0, 0);
            cp.hasInfo = false;
            cp.info = 3;
            cp.upLink = true;
            cp.downLink = false;
            cp.leftLink = false;
            cp.rightLink = true;
            cp.Location = new System.Drawing.Point(15, 45);
            cp.Size = new System.Drawing.Size(30, 30);
            Controls.Add(cp);
            cp.BringToFront();
            cp = new CellPanelCS(0, 0);
            cp.hasInfo = true;
            cp.info = 2;
            cp.upLink = false;
            cp.downLink = true;
            cp.leftLink = true;
            cp.rightLink = false;
            cp.Location = new System.Drawing.Point(45, 45);
            cp.Size = new System.Drawing.Size(30, 30);
            Controls.Add(cp);
            cp.BringToFront();
            cp = new CellPanelCS(0, 0);
            cp.hasInfo = true;
            cp.info = 1;
            cp.upLink = true;
            cp.downLink = false;
            cp.leftLink = false;
            cp.rightLink = false;
            cp.Location = new System.Drawing.Point(75, 45);
            cp.Size = new System.Drawing.Size(30, 30);
            Controls.Add(cp);
            cp.BringToFront();
            cp = new CellPanelCS(0, 0);
            cp.hasInfo = false;
            cp.info = 2;
            cp.upLink = false;
            cp.downLink = true;
            cp.leftLink = false;
            cp.rightLink = true;
            cp.Location = new System.Drawing.Point(105, 45);
            cp.Size = new System.Drawing.Size(30, 30);
            Controls.Add(cp);
            cp.BringToFront();
            cp = new CellPanelCS(0, 0);
            cp.hasInfo = false;
            cp.info = 3;
            cp.upLink = true;
            cp.downLink = false;
            cp.leftLink = true;
            cp.rightLink = false;
            cp.Location = new System.Drawing.Point(135, 45);
            cp.Size = new System.Drawing.Size(30, 30);
            Controls.Add(cp);
            cp.BringToFront();
            cp = new CellPanelCS(0, 0);
            cp.hasInfo = true;
            cp.info = 1;
            cp.upLink = true;
            cp.downLink = false;
            cp.leftLink = false;
            cp.rightLink = false;
            cp.Location = new System.Drawing.Point(165, 45);
            cp.Size = new System.Drawing.Size(30, 30);
            Controls.Add(cp);
            cp.BringToFront();
            cp = new CellPanelCS(0, 0);
            cp.hasInfo = true;
            cp.info = 1;
            cp.upLink = true;
            cp.downLink = false;
            cp.leftLink = false;
            cp.rightLink = false;
            cp.Location = new System.Drawing.Point(195, 45);
            cp.Size = new System.Drawing.Size(32, 30);
            // This is the only cell created selected, so the preview shows the scheme's selection
            // colour.
            cp.isSelected = true;
            Controls.Add(cp);
            cp.BringToFront();
            cp = new CellPanelCS(0, 0);
            cp.hasInfo = true;
            cp.info = 0;
            cp.upLink = false;
            cp.downLink = false;
            cp.leftLink = false;
            cp.rightLink = false;
            cp.Location = new System.Drawing.Point(15, 75);
            // The last row is 32 pixels tall for the same reason: Y 75 passes the Y 70 test, and
            // the bottom border sits at Height - 2 = 30.
            cp.Size = new System.Drawing.Size(30, 32);
            Controls.Add(cp);
            cp.BringToFront();
            cp = new CellPanelCS(0, 0);
            cp.hasInfo = false;
            cp.info = 2;
            cp.upLink = true;
            cp.downLink = false;
            cp.leftLink = false;
            cp.rightLink = true;
            cp.Location = new System.Drawing.Point(45, 75);
            cp.Size = new System.Drawing.Size(30, 32);
            Controls.Add(cp);
            cp.BringToFront();
            cp = new CellPanelCS(0, 0);
            cp.hasInfo = false;
            cp.info = 1;
            cp.upLink = false;
            cp.downLink = true;
            cp.leftLink = true;
            cp.rightLink = true;
            cp.Location = new System.Drawing.Point(75, 75);
            cp.Size = new System.Drawing.Size(30, 32);
            Controls.Add(cp);
            cp.BringToFront();
            cp = new CellPanelCS(0, 0);
            cp.hasInfo = true;
            cp.info = 2;
            cp.upLink = true;
            cp.downLink = false;
            cp.leftLink = true;
            cp.rightLink = false;
            cp.Location = new System.Drawing.Point(105, 75);
            cp.Size = new System.Drawing.Size(30, 32);
            Controls.Add(cp);
            cp.BringToFront();
            cp = new CellPanelCS(0, 0);
            cp.hasInfo = false;
            cp.info = 3;
            cp.upLink = false;
            cp.downLink = false;
            cp.leftLink = false;
            cp.rightLink = false;
            cp.Location = new System.Drawing.Point(135, 75);
            cp.Size = new System.Drawing.Size(30, 32);
            Controls.Add(cp);
            cp.BringToFront();
            cp = new CellPanelCS(0, 0);
            cp.hasInfo = true;
            cp.info = 0;
            cp.upLink = false;
            cp.downLink = false;
            cp.leftLink = false;
            cp.rightLink = false;
            cp.Location = new System.Drawing.Point(165, 75);
            cp.Size = new System.Drawing.Size(30, 32);
            Controls.Add(cp);
            cp.BringToFront();
            cp = new CellPanelCS(0, 0);
            cp.hasInfo = false;
            cp.info = 0;
            cp.upLink = false;
            cp.downLink = false;
            cp.leftLink = false;
            cp.rightLink = false;
            cp.Location = new System.Drawing.Point(195, 75);
            // The corner cell is 32 by 32 and passes both tests. With no clue, no links and no
            // selection, it shows only its dots.
            cp.Size = new System.Drawing.Size(32, 32);
            Controls.Add(cp);
            cp.BringToFront();
        }

        /// <summary>
        /// Setting DialogResult on a form shown with ShowDialog closes it and returns that value;
        /// the colours already written to the statics are not undone.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Accepts the most recently selected scheme, whose name is already in currScheme.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Applies the selected scheme by changing the Color of the existing shared pen and
        /// brushes, so every CellPanelCS picks it up without new objects. backColor takes effect
        /// through each cell's own paint check.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            ColorScheme cs = (ColorScheme)comboBox1.SelectedItem;
            CellPanelCS.backColor = cs.backColor;
            CellPanelCS.colorDotsAndLines.Color = cs.dotLineColor;
            CellPanelCS.colorSelected.Color = cs.selectedColor;
            CellPanelCS.colorValueCellText.Color = cs.textColor;
            
            // currScheme follows whatever is selected; when Load falls back to index 0, the stored
            // name is replaced by Default.
            currScheme = cs.name;
            // Processes pending window messages before the cells are invalidated.
            Application.DoEvents();
            // Only CellPanelCS controls are invalidated. Each then repaints twice: once to adopt
            // the new background and once to draw its content.
            foreach (Control c in Controls)
            {
                if (c.GetType().Equals(typeof(CellPanelCS)))
                {
                    c.Invalidate();
                }
            }
        }
    }
}
