/*
 * A board cell that paints its corner dots, the edges flagged on it, an optional clue number and a
 * highlight when selected. A click makes it the single selected cell. Colours and font are static
 * and shared by every cell, so changing a shared pen or brush restyles the whole board on its next
 * repaint. Selecting a cell sets each ButtonPanel on the form to show whether that cell's matching
 * edge is linked. The form1 static must be assigned before any click.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SlitherLink
{
    public class CellPanel : Panel
    {
        public static Pen colorDotsAndLines = new Pen(Color.Gray);
        public static SolidBrush colorValueCellText = new SolidBrush(Color.Black);
        public static SolidBrush colorSelected = new SolidBrush(Color.BlanchedAlmond);
        public static Font valueFont = new System.Drawing.Font("Tahoma", 20F, FontStyle.Regular);
        public int x, y;
        /// <summary>
        /// The number is painted only while hasInfo is true; string concatenation turns it into
        /// text, so 0 shows as "0".
        /// </summary>
        public int info;
        public static Form1 form1;
        public static Color backColor;
        public bool hasInfo = false;
        public bool isSelected = false;
        public bool upLink = false;
        public bool downLink = false;
        public bool rightLink = false;
        public bool leftLink = false;

        public CellPanel(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            
            // A 1 by 1 outline covers a 2 by 2 pixel dot, because DrawRectangle extends one pixel
            // past the given width and height; this dot spans pixels 0 to 1 on both axes.
            e.Graphics.DrawRectangle(colorDotsAndLines, 0, 0, 1, 1);

            e.Graphics.DrawRectangle(colorDotsAndLines, 0, this.Width, 1, 1);

            e.Graphics.DrawRectangle(colorDotsAndLines, this.Height, 0, 1, 1);

            e.Graphics.DrawRectangle(colorDotsAndLines, this.Height, this.Width, 1, 1);

            // Only cells whose Location.X exceeds 191 draw right-hand dots, a right line and a
            // narrower fill, and only cells with Location.Y above 191 draw the bottom ones; every
            // other cell paints just its left and top borders.
            if (this.Location.X > 191)
	        {
                if (this.Location.Y > 191)
                {
                    e.Graphics.DrawRectangle(colorDotsAndLines, this.Width - 2, this.Height - 2, 1, 1);
                }
	        }
            if (this.Location.X > 191)
            {
                e.Graphics.DrawRectangle(colorDotsAndLines, this.Width - 2, 0, 1, 1);
            }

            if (this.Location.Y > 191)
            {
                e.Graphics.DrawRectangle(colorDotsAndLines, 0, this.Height - 2, 1, 1);
            }

            // The fill starts at 2,2 so the 2-pixel left and top borders stay visible, and loses 2
            // more pixels on any side with its own border. Width 30 fills x 2 to 29; an edge cell
            // of width 32 also fills x 2 to 29, stopping before its right line at x 30.
            if (isSelected)
            {
                if (this.Location.X > 191)
                {
                    if (this.Location.Y > 191)
                    {
                        e.Graphics.FillRectangle(colorSelected, 2, 2, this.Width - 4, this.Height - 4);
                    }
                    else
                    {
                        e.Graphics.FillRectangle(colorSelected, 2, 2, this.Width - 4, this.Height - 2);
                    }
                }
                else if (this.Location.Y > 191)
                {                    
                    e.Graphics.FillRectangle(colorSelected, 2, 2, this.Width - 2, this.Height - 4);                    
                }
                else
                {
                    e.Graphics.FillRectangle(colorSelected, 2, 2, this.Width - 2, this.Height - 2);
                }
              }

            // The text is centred in the area left after any right or bottom border. With a
            // measured width of 20, an edge cell of width 32 gives x = (32 - 20 - 2) / 2 = 5, the
            // same as (30 - 20) / 2 for an inner cell. Integer division drops the odd pixel.
            if (hasInfo)
            {
                int w = e.Graphics.MeasureString("" + info, valueFont).ToSize().Width;
                int h = e.Graphics.MeasureString("" + info, valueFont).ToSize().Height;
                
                if (this.Location.X > 191)	
		        {
                    if (this.Location.Y > 191)
                    {
                        e.Graphics.DrawString("" + info, valueFont, colorValueCellText, (this.Width - w - 2) / 2, (this.Height - h - 2) / 2);
                    }
                    else
                    {
                        e.Graphics.DrawString("" + info, valueFont, colorValueCellText, (this.Width - w - 2) / 2, (this.Height - h) / 2);
                    }
		        }
                else if (this.Location.Y > 191)
                {
                    e.Graphics.DrawString("" + info, valueFont, colorValueCellText, (this.Width - w) / 2, (this.Height - h - 2) / 2);
                }
                else
                {
                    e.Graphics.DrawString("" + info, valueFont, colorValueCellText, (this.Width - w) / 2, (this.Height - h) / 2);
                }
            }

            if (leftLink)
            {
                e.Graphics.DrawRectangle(colorDotsAndLines, 0, 0, 1, this.Height);
            }
             
            // On a cell not past the 191 threshold on that axis, rightLink and downLink paint
            // nothing; that edge shows only if an adjacent cell paints it as its own left or top
            // line.
            if (rightLink)
            {
                if (this.Location.X > 191)
                {
                    e.Graphics.DrawRectangle(colorDotsAndLines, this.Width - 2, 0, 1, this.Height);
                }
            }

            if (upLink)
            {
                e.Graphics.DrawRectangle(colorDotsAndLines, 0, 0, this.Width, 1);
            }

            if (downLink)
            {
                if (this.Location.Y > 191)
                {
                    e.Graphics.DrawRectangle(colorDotsAndLines, 0, this.Height - 2, this.Width, 1);
                }
            }
        }

        /// <summary>
        /// Returning before base.OnClick means Click subscribers are also skipped while no game
        /// runs.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (!form1.gameRunning )
                return;
            base.OnClick(e);
            // Clicking the already selected cell deselects it and resets every ButtonPanel to its
            // up image.
            if (isSelected)
            {
                isSelected = false;
                foreach (Control c in form1.Controls)
                {
                    // GetType().Equals is an exact type test, so subclasses are skipped; only
                    // controls directly inside form1.Controls are visited.
                    if (c.GetType().Equals(typeof(ButtonPanel)))
                    {
                        ButtonPanel bp = (ButtonPanel)c;
                        bp.up = true;
                        bp.Invalidate();
                    }
                }
            }
            else
            {
                foreach (Control c in form1.Controls)
                {
                    if (c.GetType().Equals(typeof(CellPanel)))
                    {
                        CellPanel cp = (CellPanel)c;
                        if (cp.isSelected)
                        {
                            cp.isSelected = false;
                            cp.Invalidate();
                        }
                    }
                    else if (c.GetType().Equals(typeof(ButtonPanel)))
                    {
                        ButtonPanel bp = (ButtonPanel)c;
                        // A button shows its up image when this cell's matching edge is unlinked,
                        // and its down image when it is linked.
                        if (bp.direction == "up")
                        {
                            bp.up = !upLink;
                        }
                        else if (bp.direction == "down")
                        {
                            bp.up = !downLink;
                        }
                        else if (bp.direction == "left")
                        {
                            bp.up = !leftLink;
                        }
                        else if (bp.direction == "right")
                        {
                            bp.up = !rightLink;
                        }
                        bp.Invalidate();
                    }
                }
                // This is set only after the loop, because the loop clears isSelected on every
                // CellPanel and would otherwise clear this one too.
                isSelected = true;
            }
            this.Invalidate();
        }
    }

}
