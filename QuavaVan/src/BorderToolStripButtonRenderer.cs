/*
 * Draws a one-pixel border around toolbar buttons, split buttons and drop-down buttons, on top of
 * the standard professional rendering. Each background override lets the base renderer paint first
 * and then calls renderButtonBorder, so the border lies over the normal background. Any exception
 * is logged through Logger.Log2 and does not escape the paint call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuavaVan
{
    class BorderToolStripButtonRenderer : ToolStripProfessionalRenderer
    {
        private const int borderThickness = 1;

        /// <summary>
        /// Fills four edge strips between the item bounds and a rectangle inset by borderThickness.
        /// For a 40x20 item the inset is (1,1,38,18), which gives top (0,0,40,1), right
        /// (39,0,1,19), left (0,0,1,20) and bottom (0,19,40,1). Enabled items get the WindowFrame
        /// brush and disabled ones the InactiveBorder brush.
        /// </summary>
        private void renderButtonBorder(ToolStripItemRenderEventArgs e)
        {
            Graphics g = e.Graphics;
            ToolStrip ts = e.ToolStrip;
            ToolStripItem tsi = e.Item;
            Rectangle r = new Rectangle(borderThickness, borderThickness, e.Item.Width - 2 * borderThickness, e.Item.Height - 2 * borderThickness);
            Brush b = ((tsi.Enabled) ? SystemBrushes.WindowFrame : SystemBrushes.InactiveBorder);
            Rectangle topEdge = new Rectangle(0, 0, e.Item.Width, r.Top);
            g.FillRectangle(b, topEdge);
            Rectangle rightEdge = new Rectangle(r.Right, 0, e.Item.Width - r.Right, r.Bottom);
            g.FillRectangle(b, rightEdge);
            Rectangle leftEdge = new Rectangle(0, 0, r.Left, e.Item.Height);
            g.FillRectangle(b, leftEdge);
            Rectangle bottomEdge = new Rectangle(0, r.Bottom, e.Item.Width, e.Item.Height - r.Bottom);
            g.FillRectangle(b, bottomEdge);
        }

        protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
        {
            try
            {
                base.OnRenderSplitButtonBackground(e);
                renderButtonBorder(e);
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            try
            {
                base.OnRenderButtonBackground(e);
                renderButtonBorder(e);
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
        {
            try
            {
                base.OnRenderDropDownButtonBackground(e);
                renderButtonBorder(e);
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }
    }
}
