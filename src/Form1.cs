/*
 * Runs a Slitherlink puzzle game in one window. Each new or loaded game fills a grid of CellPanel
 * controls from the static Board data. The four ButtonPanel arrows toggle one side of the selected
 * cell. Each toggle is mirrored into the neighbouring cell and into Board.links, then checked as a
 * possible solution. A one-second timer counts the playing time. On a solved board, fast times go
 * into a three-place table per board size. The table, the colour settings and saved games are
 * plain text files read back line by line in the order written. The gameRunning flag gates the
 * arrow clicks and the menu items, and Form1_Load must run before any board is built.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace SlitherLink
{
    /// <summary>
    /// Main window; it owns the cell grid, the arrow buttons, the timer and the pause overlay, and
    /// keeps the highscore table in static fields.
    /// </summary>
    public class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Name of the active colour scheme; it is handed to ColorSchemeForm and written as the
        /// first line of settings.txt.
        /// </summary>
        private string currScheme = "Default";
        private System.Windows.Forms.MenuItem mnuFile;
        private System.Windows.Forms.MenuItem mnuFileExit;
        private System.Windows.Forms.MenuItem mnuGame;
        private System.Windows.Forms.MenuItem mnuGameHard;
        private System.Windows.Forms.MenuItem mnuGameMedium;
        private System.Windows.Forms.MenuItem mnuGameEasy;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem mnuGameSolve;
        private System.Windows.Forms.MenuItem mnuSettings;
        private System.Windows.Forms.MenuItem mnuHigh;
        private System.Windows.Forms.MenuItem mnuHelp;
        private System.Windows.Forms.MenuItem mnuSettingsColor;
        private System.Windows.Forms.MenuItem mnuHighClear;
        private System.Windows.Forms.MenuItem menuItem7;
        private System.Windows.Forms.MenuItem mnuHighShow;
        private System.Windows.Forms.MenuItem mnuHelpHelp;
        private System.Windows.Forms.MenuItem mnuHelpAbout;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem mnuGameReplay;
        private System.Windows.Forms.Panel pausePanel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem mnuGamePause;

        /// <summary>
        /// Highscore names, three per board size: E for 7x7, M for 9x9 and H for the rest, as
        /// checkHigh chooses them; slot 1 is the fastest.
        /// </summary>
        private static string hsE1name = "<Name>";
        private static string hsE2name = "<Name>";
        private static string hsE3name = "<Name>";
        private static string hsM1name = "<Name>";
        private static string hsM2name = "<Name>";
        private static string hsM3name = "<Name>";
        private static string hsH1name = "<Name>";
        private static string hsH2name = "<Name>";
        private static string hsH3name = "<Name>";
        /// <summary>
        /// Highscore times in seconds for the names above; 0 marks an empty slot, and checkHigh
        /// treats any time as beating it.
        /// </summary>
        private static int hsE1time = 0;
        private static int hsE2time = 0;
        private static int hsE3time = 0;
        private static int hsM1time = 0;
        private static int hsM2time = 0;
        private static int hsM3time = 0;
        private static int hsH1time = 0;
        private static int hsH2time = 0;
        private static int hsH3time = 0;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem mnuGameLoad;
        private System.Windows.Forms.MenuItem mnuFileSave;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        /// <summary>
        /// Elapsed playing time in seconds; timer1 adds one per tick, new games and replays reset
        /// it to 0, and save and load carry it in the game file.
        /// </summary>
        private int seconds = 0;
        /// <summary>
        /// True only while a game can be played; arrow clicks are ignored and the Save, Replay and
        /// Solve items are disabled while it is false, which covers both pausing and finishing.
        /// </summary>
        public bool gameRunning = false;

        public Form1()
        {
            InitializeComponent();
        }

        protected override void Dispose( bool disposing )
        {
            base.Dispose( disposing );
        }

        /// <summary>
        /// Builds the menus, the time labels, the one-second timer and the pause overlay; the cells
        /// and arrow buttons are added later in code, not here.
        /// </summary>
        private void InitializeComponent() {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mnuFile = new System.Windows.Forms.MenuItem();
            this.mnuFileExit = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.mnuGameLoad = new System.Windows.Forms.MenuItem();
            this.mnuFileSave = new System.Windows.Forms.MenuItem();
            this.mnuGame = new System.Windows.Forms.MenuItem();
            this.mnuGameSolve = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mnuGameReplay = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.mnuGamePause = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.mnuGameHard = new System.Windows.Forms.MenuItem();
            this.mnuGameMedium = new System.Windows.Forms.MenuItem();
            this.mnuGameEasy = new System.Windows.Forms.MenuItem();
            this.mnuSettings = new System.Windows.Forms.MenuItem();
            this.mnuSettingsColor = new System.Windows.Forms.MenuItem();
            this.mnuHigh = new System.Windows.Forms.MenuItem();
            this.mnuHighClear = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.mnuHighShow = new System.Windows.Forms.MenuItem();
            this.mnuHelp = new System.Windows.Forms.MenuItem();
            this.mnuHelpHelp = new System.Windows.Forms.MenuItem();
            this.mnuHelpAbout = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.lblTime = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer();
            this.pausePanel = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mnuFile);
            this.mainMenu1.MenuItems.Add(this.mnuGame);
            this.mainMenu1.MenuItems.Add(this.mnuSettings);
            this.mainMenu1.MenuItems.Add(this.mnuHigh);
            this.mainMenu1.MenuItems.Add(this.mnuHelp);
            // 
            // mnuFile
            // 
            this.mnuFile.MenuItems.Add(this.mnuFileExit);
            this.mnuFile.MenuItems.Add(this.menuItem4);
            this.mnuFile.MenuItems.Add(this.mnuGameLoad);
            this.mnuFile.MenuItems.Add(this.mnuFileSave);
            this.mnuFile.Text = "File";
            this.mnuFile.Popup += new System.EventHandler(this.mnuFile_Popup);
            // 
            // mnuFileExit
            // 
            this.mnuFileExit.Text = "Exit";
            this.mnuFileExit.Click += new System.EventHandler(this.mnuFileExit_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "-";
            // 
            // mnuGameLoad
            // 
            this.mnuGameLoad.Text = "Load game...";
            this.mnuGameLoad.Click += new System.EventHandler(this.mnuGameLoad_Click);
            // 
            // mnuFileSave
            // 
            this.mnuFileSave.Text = "Save game...";
            this.mnuFileSave.Click += new System.EventHandler(this.mnuFileSave_Click);
            // 
            // mnuGame
            // 
            this.mnuGame.MenuItems.Add(this.mnuGameSolve);
            this.mnuGame.MenuItems.Add(this.menuItem1);
            this.mnuGame.MenuItems.Add(this.mnuGameReplay);
            this.mnuGame.MenuItems.Add(this.menuItem2);
            this.mnuGame.MenuItems.Add(this.mnuGamePause);
            this.mnuGame.MenuItems.Add(this.menuItem3);
            this.mnuGame.MenuItems.Add(this.mnuGameHard);
            this.mnuGame.MenuItems.Add(this.mnuGameMedium);
            this.mnuGame.MenuItems.Add(this.mnuGameEasy);
            this.mnuGame.Text = "Game";
            this.mnuGame.Popup += new System.EventHandler(this.mnuGame_Popup);
            // 
            // mnuGameSolve
            // 
            this.mnuGameSolve.Text = "Show solution";
            this.mnuGameSolve.Click += new System.EventHandler(this.mnuGameSolve_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "-";
            // 
            // mnuGameReplay
            // 
            this.mnuGameReplay.Text = "Replay current game";
            this.mnuGameReplay.Click += new System.EventHandler(this.mnuGameReplay_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "-";
            // 
            // mnuGamePause
            // 
            this.mnuGamePause.Text = "Pause game";
            this.mnuGamePause.Click += new System.EventHandler(this.mnuGamePause_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "-";
            // 
            // mnuGameHard
            // 
            this.mnuGameHard.Text = "New hard";
            this.mnuGameHard.Click += new System.EventHandler(this.mnuGameHard_Click);
            // 
            // mnuGameMedium
            // 
            this.mnuGameMedium.Text = "New medium";
            this.mnuGameMedium.Click += new System.EventHandler(this.mnuGameMedium_Click);
            // 
            // mnuGameEasy
            // 
            this.mnuGameEasy.Text = "New easy";
            this.mnuGameEasy.Click += new System.EventHandler(this.mnuGameEasy_Click);
            // 
            // mnuSettings
            // 
            this.mnuSettings.MenuItems.Add(this.mnuSettingsColor);
            this.mnuSettings.Text = "Settings";
            // 
            // mnuSettingsColor
            // 
            this.mnuSettingsColor.Text = "Color scheme...";
            this.mnuSettingsColor.Click += new System.EventHandler(this.mnuSettingsColor_Click);
            // 
            // mnuHigh
            // 
            this.mnuHigh.MenuItems.Add(this.mnuHighClear);
            this.mnuHigh.MenuItems.Add(this.menuItem7);
            this.mnuHigh.MenuItems.Add(this.mnuHighShow);
            this.mnuHigh.Text = "HS";
            // 
            // mnuHighClear
            // 
            this.mnuHighClear.Text = "Clear highscores";
            this.mnuHighClear.Click += new System.EventHandler(this.mnuHighClear_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Text = "-";
            // 
            // mnuHighShow
            // 
            this.mnuHighShow.Text = "Show highscores";
            this.mnuHighShow.Click += new System.EventHandler(this.mnuHighShow_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.MenuItems.Add(this.mnuHelpHelp);
            this.mnuHelp.MenuItems.Add(this.mnuHelpAbout);
            this.mnuHelp.Text = "Help";
            // 
            // mnuHelpHelp
            // 
            this.mnuHelpHelp.Text = "Help...";
            this.mnuHelpHelp.Click += new System.EventHandler(this.mnuHelpHelp_Click);
            // 
            // mnuHelpAbout
            // 
            this.mnuHelpAbout.Text = "About...";
            this.mnuHelpAbout.Click += new System.EventHandler(this.mnuHelpAbout_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(154, 248);
            this.label1.Size = new System.Drawing.Size(38, 16);
            this.label1.Text = "Time:";
            // 
            // lblTime
            // 
            this.lblTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular);
            this.lblTime.Location = new System.Drawing.Point(184, 248);
            this.lblTime.Size = new System.Drawing.Size(48, 16);
            this.lblTime.Text = "0:00:00";
            this.lblTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // pausePanel
            // 
            this.pausePanel.BackColor = System.Drawing.Color.RosyBrown;
            this.pausePanel.Controls.Add(this.label2);
            this.pausePanel.Location = new System.Drawing.Point(16, 16);
            this.pausePanel.Size = new System.Drawing.Size(208, 208);
            this.pausePanel.Visible = false;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Bold);
            this.label2.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label2.Location = new System.Drawing.Point(8, 72);
            this.label2.Size = new System.Drawing.Size(192, 80);
            this.label2.Text = "GAME PAUSED";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Slitherlink games|*.slink";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.FileName = "doc1";
            this.saveFileDialog1.Filter = "Slitherlink games|*.slink";
            this.Controls.Add(this.pausePanel);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.label1);
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Menu = this.mainMenu1;
            this.Text = "SlitherLink";
            this.Load += new System.EventHandler(this.Form1_Load);

        }

        /// <summary>
        /// Entry point; the message loop runs until Application.Exit is called from the Exit item
        /// or after the demo has expired.
        /// </summary>
        static void Main() 
        {
			Application.Run(new Form1());
		}

		private void mnuFileExit_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		/// <summary>
		/// Load handler. CellPanel.form1 is set before any cell exists, and the random generator is
		/// seeded before any board is generated.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{
            CellPanel.form1 = this;
            // The cast keeps only the low 32 bits of the tick count, which is enough for a seed
            // that changes from one run to the next.
            BoardTemplates.r= new Random((int)DateTime.Now.Ticks);
            // The arrow buttons are created once and outlive every board, because clearOldBoard
            // removes CellPanel controls only.
            createButtons();
            
            // readSettings sets the CellPanel colours and, on success, the form BackColor, which
            // every new cell copies.
            this.readSettings();
            readHighscore();
            // Lets the window paint before any demo message box appears over it.
            Application.DoEvents();

            // doDemo runs only when V.v() returns true.
            if (V.v()) doDemo();
		}

        /// <summary>
        /// Limits play to the easy size and keeps a first-run time stamp in a registry key under
        /// HKEY_CLASSES_ROOT. On the first run it creates the key and announces seven days. On
        /// later runs the stamp is checked: a missing OpenAction value, a stamp older than seven
        /// days, or any failure while reading it ends the program through expired. Otherwise the
        /// time left is shown.
        /// </summary>
        private void doDemo()
        {
            mnuGameMedium.Enabled = false;
            mnuGameHard.Enabled= false;
            this.Text = "SlitherLink - DEMO";


            RegistryKey rk = Registry.ClassesRoot.OpenSubKey("jbsl");
            if (rk == null)
            {
                rk = Registry.ClassesRoot.CreateSubKey("jbsl");
                rk.SetValue("Default","JBSL file");
                // Stores the current tick count as a decimal string; the later check reads it back
                // with long.Parse.
                rk.SetValue("OpenAction",DateTime.Now.Ticks.ToString());
                rk.Close();
                MessageBox.Show("This demo version will expire in 7 days","SlitherLink",MessageBoxButtons.OK,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);
            }
            else
            {
                // Check for values
                string[] values = rk.GetValueNames();
                // if none are available then we are expired
                if (values == null)
                {
                    expired();
                }
                else
                {
                    // Check for openaction value
                    bool found = false;
                    // The value name is compared case-insensitively, so OpenAction is found
                    // whatever its letter case.
                    for (int i=0;i<values.Length;i++)
                        if (values[i].ToLower().Equals("openaction")) found = true;

                    if (!found)
                    {
                        rk.Close();
                        expired();
                    }
                    else
                    {
                        try
                        {
                            string wt = (string)rk.GetValue("OpenAction");
                            long li = long.Parse(wt);
                            
                            // Ticks are 100 ns units, so 7*24*3600*1000*1000*10 is
                            // 6,048,000,000,000, that is, seven days. The leading (long) cast
                            // makes the whole product 64-bit, since it exceeds int. The check
                            // expires the demo when the stamp lies before now minus seven days.
                            if (new DateTime(DateTime.Now.Ticks-(long)7*24*3600*1000*1000*10).Ticks>li)
                            {
                                rk.Close();
                                expired();
                            }
                            else
                            {
                                // Example: for a stamp T and a current time of T plus 2 days 3
                                // hours, after is T plus 7 days, so the message reads 4 days, 21
                                // hours and 0 minutes.
                                long after = li+(long)7*24*3600*1000*1000*10;
                                System.TimeSpan ts = new System.TimeSpan((long)after-DateTime.Now.Ticks);
                                string days = ts.Days.ToString();
                                string hours = ts.Hours.ToString();
                                string mins = ts.Minutes.ToString();
                                MessageBox.Show("This demo version will expire in:\n\n" + days + " days, " + hours + " hours and " + mins +" minutes","SlitherLink",MessageBoxButtons.OK,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);
                                rk.Close();
                            }
                        }
                        catch (Exception)
                        {
                            // error of some kind
                            rk.Close();
                            expired();
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Tells the user the demo period is over and queues the exit; control returns to the
        /// caller, so Form1_Load finishes before the application closes.
        /// </summary>
        private void expired()
        {
            MessageBox.Show("This demo version has expired\n\nVisit www.puzzlegames.example to purchase the full version.","SlitherLink",MessageBoxButtons.OK,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);
            // Exiting waits for the message loop: under Mono, closing the form inside its own Load
            // makes the Show that raised Load fail.
            this.BeginInvoke(new MethodInvoker(Application.Exit));
        }

        /// <summary>
        /// Adds the four arrow buttons in a row below the board: left at x 8, up at 40, down at 72
        /// and right at 104, all at y 240. Each has a raised and a sunk image loaded from embedded
        /// resources. The resource names must match the embedded names exactly, including the
        /// SlitherLink prefix. The direction string and this form are passed to each ButtonPanel.
        /// </summary>
        private void createButtons()
        {
            System.Drawing.Bitmap imgUp = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("SlitherLink.btnLeft.png"));
            System.Drawing.Bitmap imgDown = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("SlitherLink.btnLeftSunk.png"));
            ButtonPanel bp = new SlitherLink.ButtonPanel(imgUp,imgDown,"left",this);
            bp.Size = new System.Drawing.Size(23,24);
            bp.Location = new System.Drawing.Point(8,240);
            Controls.Add(bp);
            // Keeps the button above the other controls at the bottom of the window.
            bp.BringToFront();


            imgUp = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("SlitherLink.btnRight.png"));
            imgDown = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("SlitherLink.btnRightSunk.png"));
            bp = new SlitherLink.ButtonPanel(imgUp,imgDown,"right",this);
            bp.Size = new System.Drawing.Size(23,24);
            bp.Location = new Point(104,240);
            Controls.Add(bp);
            bp.BringToFront();

            imgUp = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("SlitherLink.btnUp.png"));
            imgDown = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("SlitherLink.btnUpSunk.png"));
            bp = new SlitherLink.ButtonPanel(imgUp,imgDown,"up",this);
            bp.Size = new System.Drawing.Size(23,24);
            bp.Location = new Point(40,240);
            Controls.Add(bp);
            bp.BringToFront();

            imgUp = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("SlitherLink.btnDown.png"));
            imgDown = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("SlitherLink.btnDownSunk.png"));
            bp = new SlitherLink.ButtonPanel(imgUp,imgDown,"down",this);
            bp.Size = new System.Drawing.Size(23,24);
            bp.Location = new Point(72,240);
            Controls.Add(bp);
            bp.BringToFront();

        }

        /// <summary>
        /// Removes every cell panel of the previous board while leaving the labels, the arrow
        /// buttons and the pause panel in place.
        /// </summary>
        private void clearOldBoard()
        {
            // Each Dispose takes the cell out of Controls, so the walk runs from the end.
            for (int i = this.Controls.Count - 1; i >= 0; i--)
                if (this.Controls[i].GetType().Equals(typeof(SlitherLink.CellPanel)))
                    this.Controls[i].Dispose();

            // Processes pending paint messages so the emptied area is redrawn before the new cells
            // are added.
            Application.DoEvents();
        }

        /// <summary>
        /// Starts a new 7x7 game. It first clears any pause state and the old cells, then generates
        /// the board. It then builds one cell per grid position with its hint, and finally starts
        /// the clock.
        /// </summary>
        private void mnuGameEasy_Click(object sender, System.EventArgs e)
        {
            pausePanel.Visible = false;
            mnuGamePause.Text = "Pause game";
            clearOldBoard();
            // The size is set before Board.generate, and the loops below read Board.hints and
            // Board.hasHint for every x and y below it.
            Board.size=7;
            

            Board.generate();
            CellPanel cp = null;
            // Largest hint font for the largest cells; medium and hard use 15 and 10 points.
            CellPanel.valueFont = new Font("Tahoma",20,FontStyle.Regular);
            for  (int x = 0; x<Board.size; x++)
            {
                for  (int y = 0; y<Board.size; y++)
                {
                    cp = new CellPanel(x,y);
                    cp.BackColor = this.BackColor;
                    cp.hasInfo = Board.hasHint[x][y];
                    cp.info = Board.hints[x][y];

                    
                    // Position and size
                    cp.Location = new Point(14+30*x,14+30*y);
                    // Only the last column or row passes 191. Here x = 5 gives 164 and x = 6 gives
                    // 194, so only the cell at x = 6 grows to 32 pixels and ends at 226; the same
                    // holds for y.
                    if (cp.Location.X > 191 &&
                        cp.Location.Y > 191)
                        cp.Size = new System.Drawing.Size(32,32);
                    else if (cp.Location.X > 191)
                        cp.Size = new System.Drawing.Size(32,30);
                    else if (cp.Location.Y > 191)
                        cp.Size = new System.Drawing.Size(30,32);
                    else
                        cp.Size = new System.Drawing.Size(30,30);

                    // Add to front
                    Controls.Add(cp);
                    // Brings the cell above the pause panel, which stays hidden until a pause
                    // brings it back to the front.
                    cp.BringToFront();
                
                }
            }
            // Resets the buttons, the time and the clock only after every cell has been added.
            startGame();
        }

        /// <summary>
        /// Starts a new 9x9 game in the same steps as the easy game, with 25-pixel cells from
        /// offset 6 and a 15-point font.
        /// </summary>
        private void mnuGameMedium_Click(object sender, System.EventArgs e)
        {
            pausePanel.Visible = false;
            mnuGamePause.Text = "Pause game";
            clearOldBoard();
            Board.size=9;

            Board.generate();
            CellPanel cp = null;
            CellPanel.valueFont = new Font("Tahoma",15,FontStyle.Regular);
            for  (int x = 0; x<Board.size; x++)
            {
                for  (int y = 0; y<Board.size; y++)
                {
                    cp = new CellPanel(x,y);
                    cp.BackColor = this.BackColor;
                    cp.hasInfo = Board.hasHint[x][y];
                    cp.info = Board.hints[x][y];
                    
                    // Position and size
                    cp.Location = new Point(6+25*x,6+25*y);
                    // For example, x = 7 gives 181 and x = 8 gives 206, so only the ninth column
                    // or row is widened to 27 pixels.
                    if (cp.Location.X > 191 &&
                        cp.Location.Y > 191)
                        cp.Size = new System.Drawing.Size(27,27);
                    else if (cp.Location.X > 191)
                        cp.Size = new System.Drawing.Size(27,25);
                    else if (cp.Location.Y > 191)
                        cp.Size = new System.Drawing.Size(25,27);
                    else
                        cp.Size = new System.Drawing.Size(25,25);

                    // Add to front
                    Controls.Add(cp);
                    cp.BringToFront();
                }
            }
            startGame();
        }

        /// <summary>
        /// Starts a new 11x11 game in the same steps, with 20-pixel cells from offset 9 and a
        /// 10-point font.
        /// </summary>
        private void mnuGameHard_Click(object sender, System.EventArgs e)
        {
            pausePanel.Visible = false;
            mnuGamePause.Text = "Pause game";
            clearOldBoard();
            Board.size=11;


            Board.generate();
            CellPanel cp = null;
            CellPanel.valueFont = new Font("Tahoma",10,FontStyle.Regular);
            for  (int x = 0; x<Board.size; x++)
            {
                for  (int y = 0; y<Board.size; y++)
                {
                    cp = new CellPanel(x,y);
                    cp.BackColor = this.BackColor;
                    cp.hasInfo = Board.hasHint[x][y];
                    cp.info = Board.hints[x][y];
                    
                    // Position and size
                    cp.Location = new Point(9+20*x,9+20*y);
                    // For example, x = 9 gives 189 and x = 10 gives 209, so only the eleventh
                    // column or row is widened to 22 pixels.
                    if (cp.Location.X > 191 &&
                        cp.Location.Y > 191)
                        cp.Size = new System.Drawing.Size(22,22);
                    else if (cp.Location.X > 191)
                        cp.Size = new System.Drawing.Size(22,20);
                    else if (cp.Location.Y > 191)
                        cp.Size = new System.Drawing.Size(20,22);
                    else
                        cp.Size = new System.Drawing.Size(20,20);

                    // Add to front
                    Controls.Add(cp);
                    cp.BringToFront();
                }
            }
            startGame();
        }

        /// <summary>
        /// Raises all arrow buttons, resets the clock display and the seconds, and enables the
        /// timer and input. It is shared by all three new-game items.
        /// </summary>
        private void startGame()
        {
            foreach (Control c in Controls)
                if (c.GetType().Equals(typeof(SlitherLink.ButtonPanel)))
                {
                    ((ButtonPanel)c).up = true;
                    c.Invalidate();
                }

            lblTime.Text = "0:00:00";
            // Repaints the reset time label before the timer starts.
            Application.DoEvents();
            seconds = 0;
            timer1.Enabled = true;
            gameRunning = true;
        }

        /// <summary>
        /// Ends play: it raises the arrow buttons, removes the selection highlight and stops the
        /// clock. The cells keep their drawn sides, so the final board stays visible.
        /// </summary>
        private void stopGame()
        {
            foreach (Control c in Controls)
                if (c.GetType().Equals(typeof(SlitherLink.ButtonPanel)))
                {
                    ((ButtonPanel)c).up = true;
                    c.Invalidate();
                }
                else if (c.GetType().Equals(typeof(CellPanel)) &&
                    ((CellPanel)c).isSelected)
                {
                    ((CellPanel)c).isSelected = false;
                    c.Invalidate();
                }

            timer1.Enabled = false;
            gameRunning = false;

        }

        /// <summary>
        /// Toggles the left side of the selected cell. A cell (x,y) has corners (x,y), (x+1,y),
        /// (x,y+1) and (x+1,y+1), with y growing downwards. Its left side is therefore the link
        /// (x,y)-(x,y+1). The sender must be a ButtonPanel, because it is cast to one.
        /// </summary>
        public void btnLeft_Click(object sender, System.EventArgs e)
        {
            // Clicks while paused, finished or before any game are ignored.
            if (!gameRunning) return;

            foreach (Control c in Controls)
            {
                if (c.GetType().Equals(typeof(SlitherLink.CellPanel)))
                {
                    SlitherLink.CellPanel cp = (CellPanel)c;
                    // Only the first selected cell found is changed, since the loop breaks after
                    // handling it.
                    if (cp.isSelected)
                    {
                        ((ButtonPanel)sender).toggle();

                        // Set link value
                        cp.leftLink = !cp.leftLink;

                        // Update link board
                        if (cp.leftLink)
                            Board.addLink(new PointPair(new Point(cp.x,cp.y),new Point(cp.x,cp.y+1)));
                        else
                            Board.removeLink(new PointPair(new Point(cp.x,cp.y),new Point(cp.x,cp.y+1)));

                        // Update next cell
                        int coordX = cp.x;
                        int coordY = cp.y;
                        cp.Invalidate();
                        // The cell at x-1 shares this side as its right side, so its rightLink
                        // flips too; for x = 0 no such cell exists and only this cell changes.
                        // Keeping both flags equal lets checkSolution count sides per cell.
                        foreach (Control c2 in Controls)
                            if (c2.GetType().Equals(typeof(SlitherLink.CellPanel)) &&
                                ((CellPanel)c2).x == coordX-1 &&
                                ((CellPanel)c2).y == coordY)
                            {
                                ((CellPanel)c2).rightLink = !((CellPanel)c2).rightLink;
                                c2.Invalidate();
                            }

                        cp.Invalidate();
                        // Paints the change before the solution check, which may open a dialog.
                        Application.DoEvents();

                        // Check the solution
                        checkSolution();
                        // Leaves the loop after one cell; the nested walk over Controls has
                        // already finished by this point.
                        break;
                    }

                }
            }
        }

        /// <summary>
        /// Tests whether the links drawn so far solve the puzzle. Board must report a single loop
        /// without crossings. Then every hinted cell must have exactly as many set sides as its
        /// hint. For example, a hint of 3 with up, left and down set passes, but with only two
        /// sides set the method returns and play continues. On success the clock stops and the time
        /// is either announced or entered as a highscore.
        /// </summary>
        private void checkSolution()
        {
            if (!Board.hasCrossings(Board.links) &&
                Board.isLoop())
            {
                // This is a solution. 
                // Now make sure that the hints are correct
                foreach (Control c in Controls)
                    if (c.GetType().Equals(typeof(SlitherLink.CellPanel)))
                    {
                        CellPanel cp = (CellPanel)c;
                        if (cp.hasInfo)
                        {
                            int num = 0;
                            if (cp.upLink) num++;
                            if (cp.downLink) num++;
                            if (cp.leftLink) num++;
                            if (cp.rightLink) num++;

                            // The hint check uses the flags of each cell, not Board.links, so it
                            // depends on both being updated together.
                            if (num != cp.info) return;
                        }
                    }

                stopGame();
                // checkHigh shows its own name dialog, so the congratulation message appears only
                // when the time did not enter the table.
                if (!checkHigh())
                    MessageBox.Show("CONGRATULATIONS\n\nYour time was:\n" + lblTime.Text);
                else
                    saveHighscore();
            }
        }

        /// <summary>
        /// Writes all 18 highscore lines, a name followed by its time, in the order easy 1 to 3,
        /// medium 1 to 3, hard 1 to 3. The folder path starts at the root of the current drive and
        /// is created when it is missing. A write error is ignored and the table in memory stays as
        /// it is.
        /// </summary>
        private static void saveHighscore()
        {
            if (!Directory.Exists("\\Program Files"))
                Directory.CreateDirectory("\\Program Files");
            if (!Directory.Exists("\\Program Files\\SlitherLink"))
                Directory.CreateDirectory("\\Program Files\\SlitherLink");

            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter("\\Program Files\\SlitherLink\\highscore.txt");
                sw.WriteLine(hsE1name);
                sw.WriteLine(hsE1time);
                sw.WriteLine(hsE2name);
                sw.WriteLine(hsE2time);
                sw.WriteLine(hsE3name);
                sw.WriteLine(hsE3time);
                sw.WriteLine(hsM1name);
                sw.WriteLine(hsM1time);
                sw.WriteLine(hsM2name);
                sw.WriteLine(hsM2time);
                sw.WriteLine(hsM3name);
                sw.WriteLine(hsM3time);
                sw.WriteLine(hsH1name);
                sw.WriteLine(hsH1time);
                sw.WriteLine(hsH2name);
                sw.WriteLine(hsH2time);
                sw.WriteLine(hsH3name);
                sw.WriteLine(hsH3time);

                sw.Flush();
            }
            catch (Exception)
            {
            }
            finally
            {
                if (sw!=null) sw.Close();
            }
        
        }

        /// <summary>
        /// Reads the highscore file in the order saveHighscore writes it; a missing file keeps the
        /// defaults. A bad or short file stops at the first line that fails to parse. Slots read
        /// before that point keep their new values and the rest keep their old ones.
        /// </summary>
        private void readHighscore()
        {
            if (!File.Exists("\\Program Files\\SlitherLink\\highscore.txt"))
                return;

            StreamReader sr = null;
            try
            {
                sr = new StreamReader("\\Program Files\\SlitherLink\\highscore.txt");
                hsE1name = sr.ReadLine();
                hsE1time = int.Parse(sr.ReadLine());
                hsE2name = sr.ReadLine();
                hsE2time = int.Parse(sr.ReadLine());
                hsE3name = sr.ReadLine();
                hsE3time = int.Parse(sr.ReadLine());
                hsM1name = sr.ReadLine();
                hsM1time = int.Parse(sr.ReadLine());
                hsM2name = sr.ReadLine();
                hsM2time = int.Parse(sr.ReadLine());
                hsM3name = sr.ReadLine();
                hsM3time = int.Parse(sr.ReadLine());
                hsH1name = sr.ReadLine();
                hsH1time = int.Parse(sr.ReadLine());
                hsH2name = sr.ReadLine();
                hsH2time = int.Parse(sr.ReadLine());
                hsH3name = sr.ReadLine();
                hsH3time = int.Parse(sr.ReadLine());

            }
            catch (Exception)
            {
            }
            finally
            {
                if (sr!=null) sr.Close();
            }
        }

        /// <summary>
        /// Decides whether the current time enters the table for the board size and, if it does,
        /// asks for a name and inserts it. Size 7 uses the easy slots, 9 the medium ones, and any
        /// other size the hard ones. Returns false when no slot is won. A time equal to an existing
        /// one goes below it, because all comparisons are strict.
        /// </summary>
        private bool checkHigh()
        {
            NewHighscoreForm nhf = new NewHighscoreForm();
            string name = "";
            int size = Board.size;
            if (size == 7)
            {
                // The time is rejected only when the third slot is filled and not beaten; an empty
                // third slot (0) admits any time.
                if (this.seconds>=hsE3time &&
                    hsE3time>0)
                    return false;

                nhf.ShowDialog();
                name = nhf.name;

                // Example: easy times 50, 80 and 0 with 70 seconds. The first slot is not beaten,
                // but 70 < 80, so the table becomes 50, 70 and 80 and the old second entry moves
                // down.
                if (seconds < hsE1time ||
                    hsE1time == 0)
                {
                    hsE3time = hsE2time;
                    hsE3name = hsE2name;
                    hsE2time = hsE1time;
                    hsE2name = hsE1name;
                    hsE1time = seconds;
                    hsE1name = name;
                }
                else if (seconds < hsE2time ||
                    hsE2time == 0)
                {
                    hsE3time = hsE2time;
                    hsE3name = hsE2name;
                    hsE2time = seconds;
                    hsE2name = name;
                }
                else
                {
                    hsE3time = seconds;
                    hsE3name = name;
                }


            }
            else if (size == 9)
            {
                if (this.seconds>=hsM3time &&
                    hsM3time>0)
                    return false;

                nhf.ShowDialog();
                name = nhf.name;

                if (seconds < hsM1time ||
                    hsM1time == 0)
                {
                    hsM3time = hsM2time;
                    hsM3name = hsM2name;
                    hsM2time = hsM1time;
                    hsM2name = hsM1name;
                    hsM1time = seconds;
                    hsM1name = name;
                }
                else if (seconds < hsM2time ||
                    hsM2time == 0)
                {
                    hsM3time = hsM2time;
                    hsM3name = hsM2name;
                    hsM2time = seconds;
                    hsM2name = name;
                }
                else
                {
                    hsM3time = seconds;
                    hsM3name = name;
                }
            }
            else
            {
                if (this.seconds>=hsH3time &&
                    hsH3time>0)
                    return false;

                
                nhf.ShowDialog();
                name = nhf.name;

                if (seconds < hsH1time ||
                    hsH1time == 0)
                {
                    hsH3time = hsH2time;
                    hsH3name = hsH2name;
                    hsH2time = hsH1time;
                    hsH2name = hsH1name;
                    hsH1time = seconds;
                    hsH1name = name;
                }
                else if (seconds < hsH2time ||
                    hsH2time == 0)
                {
                    hsH3time = hsH2time;
                    hsH3name = hsH2name;
                    hsH2time = seconds;
                    hsH2name = name;
                }
                else
                {
                    hsH3time = seconds;
                    hsH3name = name;
                }
            }
            return true;
        }


        /// <summary>
        /// Toggles the right side of the selected cell, the link (x+1,y)-(x+1,y+1), and the
        /// matching left side of the cell at x+1.
        /// </summary>
        public void btnRight_Click(object sender, System.EventArgs e)
        {
            if (!gameRunning) return;
            foreach (Control c in Controls)
            {
                if (c.GetType().Equals(typeof(SlitherLink.CellPanel)))
                {
                    SlitherLink.CellPanel cp = (CellPanel)c;
                    if (cp.isSelected)
                    {
                        ((ButtonPanel)sender).toggle();

                        // Set link value
                        cp.rightLink = !cp.rightLink;

                        // Update link board
                        if (cp.rightLink)
                            Board.addLink(new PointPair(new Point(cp.x+1,cp.y),new Point(cp.x+1,cp.y+1)));
                        else
                            Board.removeLink(new PointPair(new Point(cp.x+1,cp.y),new Point(cp.x+1,cp.y+1)));

                        // Update next cell
                        int coordX = cp.x;
                        int coordY = cp.y;
                        // For the last column there is no cell at x+1, so only the selected cell
                        // changes.
                        foreach (Control c2 in Controls)
                            if (c2.GetType().Equals(typeof(SlitherLink.CellPanel)) &&
                                ((CellPanel)c2).x == coordX+1 &&
                                ((CellPanel)c2).y == coordY)
                            {
                                ((CellPanel)c2).leftLink = !((CellPanel)c2).leftLink;
                                c2.Invalidate();
                            }
                        cp.Invalidate();
                        Application.DoEvents();

                        // Check the solution
                        checkSolution();

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Toggles the top side of the selected cell, the link (x,y)-(x+1,y), and the bottom side
        /// of the cell at y-1 above it.
        /// </summary>
        public void btnUp_Click(object sender, System.EventArgs e)
        {
            if (!gameRunning) return;
            foreach (Control c in Controls)
            {
                if (c.GetType().Equals(typeof(SlitherLink.CellPanel)))
                {
                     SlitherLink.CellPanel cp = (CellPanel)c;
                     if (cp.isSelected)
                    {
                        ((ButtonPanel)sender).toggle();

                        // Set link value
                        cp.upLink = !cp.upLink;

                        // Update link board
                        if (cp.upLink)
                            Board.addLink(new PointPair(new Point(cp.x,cp.y),new Point(cp.x+1,cp.y)));
                        else
                            Board.removeLink(new PointPair(new Point(cp.x,cp.y),new Point(cp.x+1,cp.y)));

                        // Update next cell
                        int coordX = cp.x;
                        int coordY = cp.y;
                        // For the top row no cell has y-1, so only the selected cell changes.
                        foreach (Control c2 in Controls)
                            if (c2.GetType().Equals(typeof(SlitherLink.CellPanel)) &&
                                ((CellPanel)c2).x == coordX &&
                                ((CellPanel)c2).y == coordY-1)
                            {
                                ((CellPanel)c2).downLink = !((CellPanel)c2).downLink;
                                c2.Invalidate();
                            }
                        cp.Invalidate();
                        Application.DoEvents();
                        // Check the solution
                        checkSolution();

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Toggles the bottom side of the selected cell, the link (x,y+1)-(x+1,y+1), and the top
        /// side of the cell at y+1 below it.
        /// </summary>
        public void btnDown_Click(object sender, System.EventArgs e)
        {
            if (!gameRunning) return;
            foreach (Control c in Controls)
            {
                if (c.GetType().Equals(typeof(SlitherLink.CellPanel)))
                {
                    SlitherLink.CellPanel cp = (CellPanel)c;
                    if (cp.isSelected)
                    {
                        ((ButtonPanel)sender).toggle();

                        // Set link value
                        cp.downLink = !cp.downLink;

                        // Update link board
                        if (cp.downLink)
                            Board.addLink(new PointPair(new Point(cp.x,cp.y+1),new Point(cp.x+1,cp.y+1)));
                        else
                            Board.removeLink(new PointPair(new Point(cp.x,cp.y+1),new Point(cp.x+1,cp.y+1)));

                        // Update next cell
                        int coordX = cp.x;
                        int coordY = cp.y;
                        // For the bottom row no cell has y+1, so only the selected cell changes.
                        foreach (Control c2 in Controls)
                            if (c2.GetType().Equals(typeof(SlitherLink.CellPanel)) &&
                                ((CellPanel)c2).x == coordX &&
                                ((CellPanel)c2).y == coordY+1)
                            {
                                ((CellPanel)c2).upLink = !((CellPanel)c2).upLink;
                                c2.Invalidate();
                            }
                        cp.Invalidate();
                        Application.DoEvents();


                        // Check the solution
                        checkSolution();

                        break;
                    }
                }
            }
        }



        /// <summary>
        /// Shows the stored solution: every cell's sides are replaced by the edges found in
        /// Board.key, and the game is then stopped. Board.links is left as it was; only the cell
        /// flags show the key.
        /// </summary>
        private void mnuGameSolve_Click(object sender, System.EventArgs e)
        {
            Application.DoEvents();

            ArrayList key = Board.key;
            foreach (Control c in Controls)
            {
                if (c.GetType().Equals(typeof(SlitherLink.CellPanel)))
                {
                    SlitherLink.CellPanel cp = (CellPanel)c;
                    // The old state is kept so only cells whose drawing actually changes are
                    // repainted.
                    bool wasSelected = cp.isSelected;
                    bool wasUp = cp.upLink;
                    bool wasDown = cp.downLink;
                    bool wasLeft = cp.leftLink;
                    bool wasRight = cp.rightLink;

                    cp.isSelected=false;
                    cp.upLink=false;
                    cp.downLink=false;
                    cp.leftLink=false;
                    cp.rightLink=false;


                    int coordX = cp.x;
                    int coordY = cp.y;
                    // A key edge may list its corners in either order, so each side is matched
                    // both ways. Example: for cell (2,3), the edge (3,3)-(3,4) meets the
                    // right-side test with x+1 = 3, y = 3 and y+1 = 4.
                    for (int i = 0; i < key.Count; i++)
                    {
                        PointPair pp = (PointPair)key[i];
                        if ((pp.p1.X==coordX && 
                            pp.p2.X==coordX+1 && 
                            pp.p1.Y==coordY && 
                            pp.p2.Y==coordY ) ||
                            (pp.p1.X==coordX+1 && 
                            pp.p2.X==coordX && 
                            pp.p1.Y==coordY && 
                            pp.p2.Y==coordY)) cp.upLink = true;

                        if ((pp.p1.X==coordX && 
                            pp.p2.X==coordX+1 && 
                            pp.p1.Y==coordY+1 && 
                            pp.p2.Y==coordY+1) ||
                            (pp.p1.X==coordX+1 && 
                            pp.p2.X==coordX && 
                            pp.p1.Y==coordY+1 && 
                            pp.p2.Y==coordY+1)) cp.downLink = true;

                        if ((pp.p1.X==coordX && 
                            pp.p2.X==coordX && 
                            pp.p1.Y==coordY && 
                            pp.p2.Y==coordY+1) ||
                            (pp.p1.X==coordX && 
                            pp.p2.X==coordX && 
                            pp.p1.Y==coordY+1 && 
                            pp.p2.Y==coordY)  ) cp.leftLink = true;

                        if ((pp.p1.X==coordX+1 && 
                            pp.p2.X==coordX+1 && 
                            pp.p1.Y==coordY && 
                            pp.p2.Y==coordY+1) ||
                            (pp.p1.X==coordX+1 && 
                            pp.p2.X==coordX+1 && 
                            pp.p1.Y==coordY+1 && 
                            pp.p2.Y==coordY)  ) cp.rightLink = true;
                    }

                    if (cp.upLink != wasUp ||
                        cp.downLink != wasDown ||
                        cp.leftLink != wasLeft ||
                        cp.rightLink != wasRight ||
                        cp.isSelected != wasSelected)
                    {
                        cp.Invalidate();
                    }
                }
                else if(c.GetType().Equals(typeof(SlitherLink.ButtonPanel)))
                {
                    ((ButtonPanel)c).up=true;
                    // Raises any sunk arrow button so no direction looks active after the solution
                    // is shown.
                    c.Invalidate();
                }
            }
            
            stopGame();
        }

        /// <summary>
        /// Opens the colour dialog with the current scheme. On OK it copies the dialog's colours
        /// from CellPanelCS into the form and the CellPanel statics, recolours the pause overlay,
        /// repaints every cell and saves the settings. The drawing colours are set through their
        /// Color property, so the existing CellPanel objects are updated rather than replaced.
        /// </summary>
        private void mnuSettingsColor_Click(object sender, System.EventArgs e)
        {
            Application.DoEvents();
            ColorSchemeForm csf = new ColorSchemeForm(this.currScheme);
            if (csf.ShowDialog() == DialogResult.OK)
            {
                this.currScheme = csf.currScheme;
                this.BackColor = CellPanelCS.backColor;
                CellPanel.backColor = CellPanelCS.backColor;
                CellPanel.colorDotsAndLines.Color = CellPanelCS.colorDotsAndLines.Color;
                CellPanel.colorSelected.Color = CellPanelCS.colorSelected.Color;
                CellPanel.colorValueCellText.Color = CellPanelCS.colorValueCellText.Color;
                this.pausePanel.BackColor = CellPanel.backColor;
                this.label2.ForeColor = CellPanel.colorDotsAndLines.Color;
                foreach (Control c in Controls)
                    if (c.GetType().Equals(typeof(SlitherLink.CellPanel)))
                    {
                        ((CellPanel)c).BackColor = CellPanel.backColor;
                        c.Invalidate();
                    }
                Application.DoEvents();

                saveSettings();
            }
        }

        /// <summary>
        /// Loads the scheme name and four colours, stored as ARGB integers, from settings.txt. A
        /// missing file sets the built-in white, gray, light gray and black scheme. Any failure
        /// while parsing falls back to the same scheme.
        /// </summary>
        private void readSettings()
        {
            if (!File.Exists("\\Program Files\\SlitherLink\\settings.txt"))
            {
                this.currScheme = "Default";
                CellPanel.backColor = Color.White;
                CellPanel.colorDotsAndLines.Color = Color.Gray;
                CellPanel.colorSelected.Color = Color.LightGray;
                CellPanel.colorValueCellText.Color= Color.Black;
                return;
            }
            StreamReader sr = null;
            try
            {
                sr = new StreamReader("\\Program Files\\SlitherLink\\settings.txt");
                this.currScheme = sr.ReadLine();
                // FromArgb reads the signed 32-bit value ToArgb wrote; opaque white, for example,
                // is stored as -1.
                CellPanel.backColor = Color.FromArgb(int.Parse(sr.ReadLine()));
                this.BackColor = CellPanel.backColor;
                CellPanel.colorDotsAndLines.Color = Color.FromArgb(int.Parse(sr.ReadLine()));
                CellPanel.colorSelected.Color = Color.FromArgb(int.Parse(sr.ReadLine()));
                CellPanel.colorValueCellText.Color= Color.FromArgb(int.Parse(sr.ReadLine()));
            }
            catch (Exception)
            {
                this.currScheme = "Default";
                CellPanel.backColor = Color.White;
                CellPanel.colorDotsAndLines.Color = Color.Gray;
                CellPanel.colorSelected.Color = Color.LightGray;
                CellPanel.colorValueCellText.Color= Color.Black;
            }
            finally
            {
                if (sr!=null) sr.Close();
            }
            

        }

        /// <summary>
        /// Writes the scheme name and the four colours in the exact order readSettings reads them
        /// back. Errors are ignored, so the new colours then last only for this run.
        /// </summary>
        private void saveSettings()
        {
            if (!Directory.Exists("\\Program Files"))
                Directory.CreateDirectory("\\Program Files");
            if (!Directory.Exists("\\Program Files\\SlitherLink"))
                Directory.CreateDirectory("\\Program Files\\SlitherLink");

			StreamWriter sw = null;
            try
            {
                sw = new StreamWriter("\\Program Files\\SlitherLink\\settings.txt");
                sw.WriteLine(this.currScheme);
                sw.WriteLine(CellPanel.backColor.ToArgb());
                sw.WriteLine(CellPanel.colorDotsAndLines.Color.ToArgb());
                sw.WriteLine(CellPanel.colorSelected.Color.ToArgb());
                sw.WriteLine(CellPanel.colorValueCellText.Color.ToArgb());
                sw.Flush();

            }
            catch (Exception)
            {
            }
            finally
            {
                if (sw!=null) sw.Close();
            }
    

        }

        /// <summary>
        /// Runs once per second, from the 1000 ms interval, while the timer is enabled.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            seconds++;
            displayTime();
        }

        /// <summary>
        /// Splits the seconds into h:mm:ss. For example, 3725 gives 1 hour, (3725 - 3600) / 60 = 2
        /// minutes and 5 seconds, which is shown as 1:02:05. The hours are not padded.
        /// </summary>
        private void displayTime()
        {
            long hours = seconds/3600;
            long minutes = (seconds-hours*3600)/60;
            long secs = seconds-hours*3600-minutes*60;
            string time = hours + ":"+to2(minutes)+":"+to2(secs);
            lblTime.Text=time;
        }

        /// <summary>
        /// Pads a value to two digits: 5 becomes "05" and 0 becomes "00". Minutes and seconds here
        /// are always 0 to 59.
        /// </summary>
        private string to2(long l)
        {
            if (l.ToString().Length == 2) return l.ToString();
            return "0"+l;
        }

        private void mnuHighShow_Click(object sender, System.EventArgs e)
        {
            // The dialog takes all nine names first, then all nine times, in the easy, medium,
            // hard order.
            HighscoreForm hs = new HighscoreForm(hsE1name,hsE2name,hsE3name,hsM1name,hsM2name,hsM3name,hsH1name,hsH2name,hsH3name,hsE1time,hsE2time,hsE3time,hsM1time,hsM2time,hsM3time,hsH1time,hsH2time,hsH3time);
            hs.ShowDialog();
        }

        /// <summary>
        /// Restarts the current puzzle. It clears Board.links and every cell's sides and selection,
        /// raises the buttons and restarts the clock at zero. The hints and Board.key stay, so the
        /// same puzzle is played again.
        /// </summary>
        private void mnuGameReplay_Click(object sender, System.EventArgs e)
        {
            Application.DoEvents();
            // The timer is stopped first so no tick lands between resetting seconds and restarting
            // the clock.
            timer1.Enabled = false;
            Board.links.Clear();

            foreach (Control c in Controls)
            {
                if (c.GetType().Equals(typeof(SlitherLink.CellPanel)))
                {
                    SlitherLink.CellPanel cp = (CellPanel)c;
                    cp.downLink = false;
                    cp.isSelected=false;
                    cp.leftLink = false;
                    cp.rightLink = false;
                    cp.upLink = false;
                    cp.Invalidate();
                }
                else if(c.GetType().Equals(typeof(SlitherLink.ButtonPanel)))
                {
                    ((ButtonPanel)c).up = true;
                    c.Invalidate();
                }
            }
            seconds = 0;
            lblTime.Text="0:00:00";
            timer1.Enabled = true;
        }

       

        /// <summary>
        /// Refreshes the Game menu before it opens. Replay and Solve need a running game. The pause
        /// item is disabled only when it reads Pause game with no game running, so Resume game
        /// stays available while paused.
        /// </summary>
        private void mnuGame_Popup(object sender, System.EventArgs e)
        {
            mnuGameReplay.Enabled = this.gameRunning;
            mnuGameSolve.Enabled =this.gameRunning;

            if (this.mnuGamePause.Text.Equals("Pause game") &&
                !this.gameRunning)
                mnuGamePause.Enabled=false;
            else
                mnuGamePause.Enabled=true;
        }

        private void mnuHighClear_Click(object sender, System.EventArgs e)
        {
            Application.DoEvents();
            // Button2 makes No the default answer.
            if (MessageBox.Show("Really clear highscores?","SlitherLink",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2) ==
                DialogResult.Yes)
            {
                hsE1name = "<Name>";
                hsE2name = "<Name>";
                hsE3name = "<Name>";
                hsM1name = "<Name>";
                hsM2name = "<Name>";
                hsM3name = "<Name>";
                hsH1name = "<Name>";
                hsH2name = "<Name>";
                hsH3name = "<Name>";
                hsE1time = 0;
                hsE2time = 0;
                hsE3time = 0;
                hsM1time = 0;
                hsM2time = 0;
                hsM3time = 0;
                hsH1time = 0;
                hsH2time = 0;
                hsH3time = 0;
                saveHighscore();
            }
        }

        /// <summary>
        /// The menu text serves as the pause state: Pause game means running and Resume game means
        /// paused.
        /// </summary>
        private void mnuGamePause_Click(object sender, System.EventArgs e)
        {
            Application.DoEvents();
            if (mnuGamePause.Text.Equals("Pause game"))
                pauseGame(true);
            else
                pauseGame(false);
        }

        /// <summary>
        /// Pausing covers the board with the overlay in the current colours and brings it to the
        /// front. It also stops the timer and clears gameRunning, so arrow clicks and Save are
        /// blocked. Resuming reverses all three steps.
        /// </summary>
        private void pauseGame(bool pause)
        {
            if (pause)
            {
                this.pausePanel.BackColor = CellPanel.backColor;
                this.label2.ForeColor = CellPanel.colorDotsAndLines.Color;
                pausePanel.Visible = true;
                pausePanel.BringToFront();
                timer1.Enabled = false;
                gameRunning = false;
                mnuGamePause.Text = "Resume game";
            }
            else
            {
                pausePanel.Visible = false;
                timer1.Enabled = true;
                gameRunning = true;
                mnuGamePause.Text = "Pause game";
            }
        }

        private void mnuHelpHelp_Click(object sender, System.EventArgs e)
        {
            new HelpForm().ShowDialog();
        }

        private void mnuHelpAbout_Click(object sender, System.EventArgs e)
        {
            new AboutForm().ShowDialog();
        }

        /// <summary>
        /// Writes the game as one value per line. The file holds the size and the seconds, then a
        /// hint and a hasHint for each cell, with x in the outer loop. Then come the key count and
        /// four coordinates per key edge, and finally the links count and four coordinates per
        /// link. A 7x7 board with 20 key edges and 5 links gives 2 + 98 + 1 + 80 + 1 + 20 = 202
        /// lines.
        /// </summary>
        private void mnuFileSave_Click(object sender, System.EventArgs e)
        {
            if (this.saveFileDialog1.ShowDialog()==DialogResult.OK)
            {
                StreamWriter sw = null;
                try
                {
                    sw = new StreamWriter(this.saveFileDialog1.FileName);
                    sw.WriteLine(Board.size.ToString());
                    sw.WriteLine(this.seconds.ToString());
                    for  (int i=0;i<Board.size;i++)
                        for  (int q=0;q<Board.size;q++)
                        {
                            sw.WriteLine(Board.hints[i][q].ToString());
                            // bool.ToString writes True or False, which bool.Parse accepts on
                            // load.
                            sw.WriteLine(Board.hasHint[i][q].ToString());
                        }
                    sw.WriteLine(Board.key.Count.ToString());
                    PointPair pp=null;
                    for  (int i=0;i<Board.key.Count;i++)
                    {
                        pp = ((PointPair)Board.key[i]);
                        sw.WriteLine(pp.p1.X.ToString());
                        sw.WriteLine(pp.p1.Y.ToString());
                        sw.WriteLine(pp.p2.X.ToString());
                        sw.WriteLine(pp.p2.Y.ToString());
                    }

                    if (Board.links == null)
                        sw.WriteLine("0");
                    else
                    {
                        sw.WriteLine(Board.links.Count.ToString());
                        pp = null;
                        for  (int i=0;i<Board.links.Count;i++)
                        {
                            pp = ((PointPair)Board.links[i]);
                            sw.WriteLine(pp.p1.X.ToString());
                            sw.WriteLine(pp.p1.Y.ToString());
                            sw.WriteLine(pp.p2.X.ToString());
                            sw.WriteLine(pp.p2.Y.ToString());
                        }
                    }

                    sw.Flush();
                }
                catch (Exception)
                {
                    // The file may already hold a partial game when this message appears.
                    MessageBox.Show("Failed to save game","SlitherLink");
                }
                finally
                {
                    if (sw!=null)
                        sw.Close();
                }
            }
        }

        private void mnuFile_Popup(object sender, System.EventArgs e)
        {
            // Save is offered only while a game is running, which rules out paused and finished
            // games.
            mnuFileSave.Enabled = this.gameRunning;
        }

        /// <summary>
        /// Loads a game written by the save item. The current game is torn down before reading, so
        /// a failed load leaves an empty board with nothing running. The file is read in the order
        /// it was saved. Only on success are the cells rebuilt with their hints and drawn sides,
        /// and the clock resumes from the saved seconds.
        /// </summary>
        private void mnuGameLoad_Click(object sender, System.EventArgs e)
        {
            if (this.openFileDialog1.ShowDialog()==DialogResult.OK)
            {
                bool error=false;
                stopGame();
                if (Board.key!=null) Board.key.Clear();
                if (Board.links!=null) Board.links.Clear();
                clearOldBoard();
                StreamReader sr = null;
                try
                {
                    sr = new StreamReader(this.openFileDialog1.FileName);
                    // The size from the file sizes the new hint arrays; the layout below treats
                    // any size other than 7 or 9 as hard.
                    Board.size = int.Parse(sr.ReadLine());
                    Board.hints = new int[Board.size][];
                    Board.hasHint = new bool[Board.size][];
                    this.seconds = int.Parse(sr.ReadLine());
                    for  (int i=0;i<Board.size;i++)
                    {
                        Board.hints[i] = new int[Board.size];
                        Board.hasHint[i] = new bool[Board.size];
                        for  (int q=0;q<Board.size;q++)
                        {
                            Board.hints[i][q] = int.Parse(sr.ReadLine());
                            Board.hasHint[i][q] = bool.Parse(sr.ReadLine());
                        }
                    }
                    int num = int.Parse(sr.ReadLine());
                    if (Board.key==null) Board.key = new ArrayList();
                    int x1,x2,y1,y2;
                    for  (int i=0;i<num;i++)
                    {
                        x1 = int.Parse(sr.ReadLine());
                        y1 = int.Parse(sr.ReadLine());
                        x2 = int.Parse(sr.ReadLine());
                        y2 = int.Parse(sr.ReadLine());
                        Board.key.Add(new PointPair(new Point(x1,y1),new Point(x2,y2)));
                    }
                    // The number of player links follows the key edges; 0 means no sides were
                    // drawn.
                    num = int.Parse(sr.ReadLine());
                    if (Board.links==null) Board.links = new ArrayList();
                    for  (int i=0;i<num;i++)
                    {
                        x1 = int.Parse(sr.ReadLine());
                        y1 = int.Parse(sr.ReadLine());
                        x2 = int.Parse(sr.ReadLine());
                        y2 = int.Parse(sr.ReadLine());
                        Board.links.Add(new PointPair(new Point(x1,y1),new Point(x2,y2)));
                    }
                }
                catch (Exception)
                {
                    // The flag lets the finally block skip building cells from partly read data.
                    error = true;
                    MessageBox.Show("Failed to load game","SlitherLink");
                }
                finally
                {
                    if (sr!=null) sr.Close();
                    if (!error)
                    {
                        pausePanel.Visible = false;
                        mnuGamePause.Text = "Pause game";
                        // Offset, cell size and font match the new-game methods: 14 and 30 for 7,
                        // 6 and 25 for 9, and 9 and 20 otherwise.
                        int offset=0;
                        int dim=0;
                        if (Board.size==7) 
                        {
                            CellPanel.valueFont = new Font("Tahoma",20,FontStyle.Regular);
                            offset = 14;
                            dim = 30;
                        }
                        else if (Board.size==9) 
                        {
                            CellPanel.valueFont = new Font("Tahoma",15,FontStyle.Regular);
                            offset = 6;
                            dim = 25;
                        }
                        else 
                        {
                            CellPanel.valueFont = new Font("Tahoma",10,FontStyle.Regular);
                            offset = 9;
                            dim = 20;
                        }
                        CellPanel cp = null;
                        ArrayList links = Board.links;
                        for  (int x = 0; x<Board.size; x++)
                        {
                            for  (int y = 0; y<Board.size; y++)
                            {
                                cp = new CellPanel(x,y);
                                cp.BackColor = this.BackColor;
                                cp.hasInfo = Board.hasHint[x][y];
                                cp.info = Board.hints[x][y];
                    
                                // Position and size
                                cp.Location = new Point(offset+dim*x,offset+dim*y);
                                // Only the last column or row passes 191 for the three known
                                // sizes, and it gets two extra pixels as on a new board.
                                if (cp.Location.X > 191 &&
                                    cp.Location.Y > 191)
                                    cp.Size = new System.Drawing.Size(dim+2,dim+2);
                                else if (cp.Location.X > 191)
                                    cp.Size = new System.Drawing.Size(dim+2,dim);
                                else if (cp.Location.Y > 191)
                                    cp.Size = new System.Drawing.Size(dim,dim+2);
                                else
                                    cp.Size = new System.Drawing.Size(dim,dim);

                                // Add to front
                                Controls.Add(cp);


                                // Set the values
                                int coordX = x;
                                int coordY = y;
                                // The cell sides are rebuilt from Board.links, each edge matched
                                // in either corner order, so neighbouring cells get matching
                                // flags.
                                for (int i = 0; i < links.Count; i++)
                                {
                                    PointPair pp = (PointPair)links[i];
                                    if ((pp.p1.X==coordX && 
                                        pp.p2.X==coordX+1 && 
                                        pp.p1.Y==coordY && 
                                        pp.p2.Y==coordY ) ||
                                        (pp.p1.X==coordX+1 && 
                                        pp.p2.X==coordX && 
                                        pp.p1.Y==coordY && 
                                        pp.p2.Y==coordY)) cp.upLink = true;

                                    if ((pp.p1.X==coordX && 
                                        pp.p2.X==coordX+1 && 
                                        pp.p1.Y==coordY+1 && 
                                        pp.p2.Y==coordY+1) ||
                                        (pp.p1.X==coordX+1 && 
                                        pp.p2.X==coordX && 
                                        pp.p1.Y==coordY+1 && 
                                        pp.p2.Y==coordY+1)) cp.downLink = true;

                                    if ((pp.p1.X==coordX && 
                                        pp.p2.X==coordX && 
                                        pp.p1.Y==coordY && 
                                        pp.p2.Y==coordY+1) ||
                                        (pp.p1.X==coordX && 
                                        pp.p2.X==coordX && 
                                        pp.p1.Y==coordY+1 && 
                                        pp.p2.Y==coordY)  ) cp.leftLink = true;

                                    if ((pp.p1.X==coordX+1 && 
                                        pp.p2.X==coordX+1 && 
                                        pp.p1.Y==coordY && 
                                        pp.p2.Y==coordY+1) ||
                                        (pp.p1.X==coordX+1 && 
                                        pp.p2.X==coordX+1 && 
                                        pp.p1.Y==coordY+1 && 
                                        pp.p2.Y==coordY)  ) cp.rightLink = true;
                                }


                                cp.BringToFront();
                                


                
                            }
                        }
                        // Raises the arrow buttons, as startGame would.
                        foreach (Control c in Controls)
                            if (c.GetType().Equals(typeof(SlitherLink.ButtonPanel)))
                        {
                            ((ButtonPanel)c).up = true;
                            c.Invalidate();
                        }
                        // Shows the restored time before the timer resumes counting from it.
                        this.displayTime();
                        Application.DoEvents();
                        timer1.Enabled = true;
                        gameRunning = true;
                    }
                }
            }
        }
    }
}
