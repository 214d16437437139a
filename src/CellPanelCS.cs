/*
 * A preview-only counterpart of the board cell, used by the colour scheme dialog. It paints dots,
 * edges, a clue number and a selection fill in the same way, but has no click handling. Its
 * statics are separate from CellPanel's, so previewing a scheme leaves the board's pens and
 * brushes alone. Right-hand borders apply past Location.X 191 and bottom borders past Location.Y
 * 70; in the dialog's grid, these are the cells at X 195 and Y 75.
 */
using System.Windows.Forms;
using System.Drawing;

namespace SlitherLink
{
    public class CellPanelCS : Panel
    {
        /// <summary>
        /// These are shared by every preview cell; ColorSchemeForm changes the Color of these
        /// objects in place when a scheme is picked.
        /// </summary>
        public static Pen colorDotsAndLines = new Pen(Color.Gray);
        public static SolidBrush colorValueCellText = new SolidBrush(Color.Black);
        public static SolidBrush colorSelected = new SolidBrush(Color.BlanchedAlmond);
        public static Font valueFont = new System.Drawing.Font("Tahoma", 20F, FontStyle.Regular);
        public int x, y;
        public int info;
        public static Form1 form1;
        /// <summary>
        /// The background is applied lazily: each cell copies it into its own BackColor when it
        /// next paints.
        /// </summary>
        public static Color backColor;
        public bool hasInfo = false;
        public bool isSelected = false;
        public bool upLink = false;
        public bool downLink = false;
        public bool rightLink = false;
        public bool leftLink = false;

        public CellPanelCS(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // When the static colour differs, the cell adopts it and stops. Assigning BackColor
            // makes the control repaint, and that second pass finds the colours equal and draws
            // the content, so a scheme change costs two paints per cell.
            if (CellPanelCS.backColor != this.BackColor)
            {
                this.BackColor = CellPanelCS.backColor;
                return;
            }
            base.OnPaint(e);

            // Each 1 by 1 outline covers a 2 by 2 pixel dot.
            e.Graphics.DrawRectangle(colorDotsAndLines, 0, 0, 1, 1);

            e.Graphics.DrawRectangle(colorDotsAndLines, 0, this.Width, 1, 1);

            e.Graphics.DrawRectangle(colorDotsAndLines, this.Height, 0, 1, 1);

            e.Graphics.DrawRectangle(colorDotsAndLines, this.Height, this.Width, 1, 1);

            if (this.Location.X > 191)
            {
                if (this.Location.Y > 70)
                {
                    e.Graphics.DrawRectangle(colorDotsAndLines, this.Width - 2, this.Height - 2, 1, 1);
                }
            }
            if (this.Location.X > 191)
            {
                e.Graphics.DrawRectangle(colorDotsAndLines, this.Width - 2, 0, 1, 1);
            }

            if (this.Location.Y > 70)
            {
                e.Graphics.DrawRectangle(colorDotsAndLines, 0, this.Height - 2, 1, 1);
            }

            // Fill insets match the board cell: 2 pixels left and top, plus 2 more on any side
            // with its own border. A 32 by 32 cell at 195,75 is therefore filled from 2,2 with
            // size 28 by 28.
            if (isSelected)
            {
                if (this.Location.X > 191)
                {
                    if (this.Location.Y > 70)
                    {
                        e.Graphics.FillRectangle(colorSelected, 2, 2, this.Width - 4, this.Height - 4);
                    }
                    else
                    {
                        e.Graphics.FillRectangle(colorSelected, 2, 2, this.Width - 4, this.Height - 2);
                    }
                }
                else if (this.Location.Y > 70)
                {
                    e.Graphics.FillRectangle(colorSelected, 2, 2, this.Width - 2, this.Height - 4);
                }
                else
                {
                    e.Graphics.FillRectangle(colorSelected, 2, 2, this.Width - 2, this.Height - 2);
                }
            }

            if (hasInfo)
            {
                int w = e.Graphics.MeasureString("" + info, valueFont).ToSize().Width;
                int h = e.Graphics.MeasureString("" + info, valueFont).ToSize().Height;

                if (this.Location.X > 191)
                {
                    if (this.Location.Y > 70)
                    {
                        e.Graphics.DrawString("" + info, valueFont, colorValueCellText, (this.Width - w - 2) / 2, (this.Height - h - 2) / 2);
                    }
                    else
                    {
                        e.Graphics.DrawString("" + info, valueFont, colorValueCellText, (this.Width - w - 2) / 2, (this.Height - h) / 2);
                    }
                }
                else if (this.Location.Y > 70)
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

            // Right and bottom lines are drawn only by cells past the thresholds; elsewhere those
            // flags paint nothing.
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
                if (this.Location.Y > 70)
                {
                    e.Graphics.DrawRectangle(colorDotsAndLines, 0, this.Height - 2, this.Width, 1);
                }
            }
        }
    }

}
