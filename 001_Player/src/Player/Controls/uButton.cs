/*
 * Draws a flat button: each paint outlines the control in gray and draws its text centred both
 * ways, wrapping at word breaks, across the client area. A text change calls Invalidate and the
 * ResizeRedraw style repaints on resize, so the caption stays centred.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Player.Controls
{
    /// <summary>
    /// A flat handset button: its text centred on its back colour, with a thin border.
    /// </summary>
    public class uButton : UserControl
    {
        public uButton()
        {
            this.BackColor = Color.LightGray;
            this.Size = new Size(240, 32);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Width - 1 and Height - 1 keep the right and bottom edges of the outline inside the
            // control.
            e.Graphics.DrawRectangle(Pens.Gray, 0, 0, Width - 1, Height - 1);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
