/*
 * A panel that acts as an arrow button. It paints one of two bitmaps according to its up flag.
 * When clicked, it calls the Form1 arrow handler named by its direction string. toggle flips the
 * flag and repaints. Other code may set up directly, but must then call Invalidate itself for the
 * picture to change.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SlitherLink
{
    public class ButtonPanel : Panel
    {
        public bool up = true;
        public string direction;
        private Bitmap upImage;
        private Bitmap downImage;
        private Form1 f1;

        public ButtonPanel(Bitmap upImage, Bitmap downImage,string direction, Form1 f1)
        {
            this.upImage = upImage;
            this.downImage = downImage;
            this.direction = direction;
            this.f1 = f1;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (up)
            {
                // Both bitmaps are drawn unscaled from the top-left corner, so the panel must be
                // at least as large as each bitmap to show it whole.
                e.Graphics.DrawImage(upImage, 0, 0);
            }
            else
            {
                e.Graphics.DrawImage(downImage, 0, 0);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // direction must be exactly "left", "right", "down" or "up", or a click does nothing.
            if (direction == "left")
            {
                f1.btnLeft_Click(this, e);
            }
            else if (direction == "right")
            {
                f1.btnRight_Click(this, e);
            }
            else if (direction == "down")
            {
                f1.btnDown_Click(this, e);
            }
            else if (direction == "up")
            {
                f1.btnUp_Click(this, e);
            }
        }

        public void toggle()
        {
            up = !up;
            this.Invalidate();
        }
    }
}
