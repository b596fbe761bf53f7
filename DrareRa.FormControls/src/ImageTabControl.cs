/*
 * Owner-paints a TabControl so its tabs render correctly for every TabAlignment. DrawControl
 * paints the pane through visual styles when they are available, then each tab via DrawTab.
 * DrawTab draws the tab body, a centred icon and centred text. DrawTabRotated renders the body
 * into a bitmap laid out as a top tab, then rotates it into place for Left, Right or Bottom. When
 * the needed visual style elements are missing, each tab body falls back to a raised 3D border on
 * the control colour.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace DrareRa.FormControls
{
    public class ImageTabControl : TabControl
    {
        public ImageTabControl()
            : base()
        {
            // UserPaint routes all drawing through OnPaint. AllPaintingInWmPaint and DoubleBuffer
            // together avoid flicker, and ResizeRedraw repaints the whole control on every resize.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            DrawControl(e.Graphics);
        }

        internal void DrawControl(Graphics g)
        {
            if (!Visible)
                return;

            Rectangle tabControlArea = ClientRectangle;
            Rectangle tabArea = DisplayRectangle;

            int borderWidth = SystemInformation.Border3DSize.Width;

            if (Application.RenderWithVisualStyles &&
                VisualStyleRenderer.IsElementDefined(VisualStyleElement.Tab.Pane.Normal) &&
                VisualStyleRenderer.IsElementDefined(VisualStyleElement.Tab.TabItem.Normal) &&
                VisualStyleRenderer.IsElementDefined(VisualStyleElement.Tab.TabItem.Pressed))
            {
                VisualStyleRenderer tabRenderer = new VisualStyleRenderer(VisualStyleElement.Tab.Pane.Normal);
                // The pane is grown by 2 and 1 pixels, then by the 3D border width on every side.
                // With a border of 2, a 100x80 display area at (4,26) becomes 106x85 at (2,24).
                tabArea.Width += 2;
                tabArea.Height += 1;

                tabArea.Inflate(borderWidth, borderWidth);

                tabRenderer.DrawBackground(g, tabArea);
            }

            for (int i = 0; i < TabCount; i++)
            {
                // Unselected tabs are painted first so the selected tab, drawn last, overlaps its
                // neighbours.
                if (i != SelectedIndex)
                    DrawTab(g, i, TabPages[i], false);
            }

            // SelectedIndex is -1 when there is no selected page, so nothing extra is drawn.
            if (SelectedIndex >= 0)
                DrawTab(g, SelectedIndex, TabPages[SelectedIndex], true);
        }

        internal void DrawTabRotated(Graphics g, Rectangle bounds, bool selected)
        {
            Rectangle displayBounds = GetSelectedBounds(bounds, selected);

            Size rotatedSize = GetRotatedSize(displayBounds);

            // Each dimension is clamped to at least 1 because a Bitmap cannot be created with a
            // zero width or height.
            Bitmap rotated = new Bitmap(rotatedSize.Width > 0 ? rotatedSize.Width : 1, rotatedSize.Height > 0 ? rotatedSize.Height : 1);

            using (Graphics g2 = Graphics.FromImage(rotated))
                DrawSingleTabVS(g2, rotatedSize, selected);

            // Top tabs need no rotation. Every other case turns the top-oriented bitmap so its
            // size again matches displayBounds.
            switch (Alignment)
            {
                case TabAlignment.Left:
                    rotated.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    break;
                case TabAlignment.Right:
                    rotated.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    break;
                case TabAlignment.Bottom:
                    rotated.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    break;
            }
            // The bitmap is drawn at its natural size, so it covers exactly the adjusted tab
            // rectangle.
            g.DrawImage(rotated, displayBounds.Location);
        }

        internal void DrawSingleTabVS(Graphics g, Size size, bool selected)
        {
            Rectangle rect = new Rectangle(0, 0, size.Width, size.Height);

            VisualStyleRenderer renderer;

            // If any required tab element is undefined, no renderer is created and a plain raised
            // box is drawn instead.
            if (!Application.RenderWithVisualStyles ||
                !VisualStyleRenderer.IsElementDefined(VisualStyleElement.Tab.TabItem.Normal) ||
                !VisualStyleRenderer.IsElementDefined(VisualStyleElement.Tab.TabItem.Pressed))
            {
                g.FillRectangle(SystemBrushes.Control, rect);
                ControlPaint.DrawBorder3D(g, rect, Border3DStyle.Raised);
                return;
            }

            if (selected)
            {
                renderer = new VisualStyleRenderer(VisualStyleElement.Tab.TabItem.Pressed);
            }
            else
            {
                renderer = new VisualStyleRenderer(VisualStyleElement.Tab.TabItem.Normal);
            }
            renderer.DrawBackground(g, rect);

            // A flat, sunken diagonal edge is drawn over the themed background of both normal and
            // pressed tabs.
            renderer.DrawEdge(g, rect, Edges.Diagonal, EdgeStyle.Sunken, EdgeEffects.Flat);
        }

        /// <summary>
        /// A selected tab keeps its full size and is nudged 1 to 2 pixels. An unselected tab loses
        /// 3 pixels on the side away from the pane, so it looks shorter. For example, a Top tab at
        /// (10,0,60,24) becomes (12,3,60,21) when unselected and (12,1,60,24) when selected.
        /// </summary>
        internal Rectangle GetSelectedBounds(Rectangle bounds, bool selected)
        {
            if (selected)
            {
                switch (Alignment)
                {
                    case TabAlignment.Top:
                        return new Rectangle(bounds.X + 2, bounds.Y + 1, bounds.Width, bounds.Height);
                    case TabAlignment.Bottom:
                        return new Rectangle(bounds.X + 2, bounds.Y - 1, bounds.Width, bounds.Height);
                    case TabAlignment.Left:
                        return new Rectangle(bounds.X + 1, bounds.Y + 2, bounds.Width, bounds.Height);
                    case TabAlignment.Right:
                        return new Rectangle(bounds.X - 1, bounds.Y + 2, bounds.Width, bounds.Height);
                }
            }
            else
            {
                switch (Alignment)
                {
                    case TabAlignment.Top:
                        return new Rectangle(bounds.X + 2, bounds.Y + 3, bounds.Width, bounds.Height - 3);
                    case TabAlignment.Bottom:
                        return new Rectangle(bounds.X + 2, bounds.Y, bounds.Width, bounds.Height - 3);
                    case TabAlignment.Left:
                        return new Rectangle(bounds.X + 3, bounds.Y + 2, bounds.Width - 3, bounds.Height);
                    case TabAlignment.Right:
                        return new Rectangle(bounds.X, bounds.Y + 2, bounds.Width - 3, bounds.Height);
                }
            }
            // Any Alignment value not covered above leaves the bounds unchanged.
            return bounds;
        }

        /// <summary>
        /// Vertical tabs swap width and height, so the bitmap is built as a top tab and then
        /// rotated. A 24x60 Left tab gives a 60x24 bitmap.
        /// </summary>
        internal Size GetRotatedSize(Rectangle bounds)
        {
            switch (Alignment)
            {
                case TabAlignment.Top:
                case TabAlignment.Bottom:
                    return new Size(bounds.Width, bounds.Height);
                case TabAlignment.Left:
                case TabAlignment.Right:
                    return new Size(bounds.Height, bounds.Width);
            }
            return bounds.Size;
        }

        internal void DrawTab(Graphics g, int index, TabPage page, bool selected)
        {
            Rectangle bounds = GetTabRect(index);

            // Moving Y up by 3 while adding 3 to Height keeps the bottom edge in place and extends
            // the tab upward.
            bounds.Y -= 3;
            bounds.Height = bounds.Height + 3;

            DrawTabRotated(g, bounds, selected);

            Brush textBrush = new SolidBrush(SystemColors.MenuText);
            Brush tabBackBrush = new SolidBrush(SystemColors.Control);

            PointF center = new PointF(bounds.X + bounds.Width / 2f, bounds.Y + bounds.Height / 2f);

            SizeF txtMeasure = g.MeasureString(page.Text, Font);
            if (Alignment == TabAlignment.Left || Alignment == TabAlignment.Right)
            {
                // Vertical tab text is drawn rotated, so its measured width and height swap to
                // describe the area it will cover.
                txtMeasure = new SizeF(txtMeasure.Height, txtMeasure.Width);
            }
            RectangleF txtRect = new RectangleF(center.X - txtMeasure.Width / 2, center.Y - txtMeasure.Height / 2, txtMeasure.Width, txtMeasure.Height);

            // The text's footprint is filled with the control colour before the icon and text are
            // drawn over it.
            g.FillRectangle(tabBackBrush, txtRect);

            // Draw icon
            Image icon = null;
            if (ImageList != null)
            {
                if (page.ImageIndex > -1 && page.ImageIndex < ImageList.Images.Count)
                    icon = ImageList.Images[page.ImageIndex];
                // The key check runs after the index check, so a valid ImageKey overrides a valid
                // ImageIndex.
                if (page.ImageKey.Length > 0 && ImageList.Images.ContainsKey(page.ImageKey))
                    icon = ImageList.Images[page.ImageKey];
            }
            if (icon != null)
                g.DrawImage(icon, new RectangleF(center.X - icon.Width / 2f, center.Y - icon.Height / 2f + 2, icon.Width, icon.Height));

            // Draw string
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;

            // Rotate g, if vertical
            GraphicsState gs = g.Save();
            if (Alignment == TabAlignment.Left || Alignment == TabAlignment.Right)
                g.RotateTransform(-90, MatrixOrder.Append);
            g.TranslateTransform(center.X, center.Y, MatrixOrder.Append);
            g.DrawString(page.Text, Font, textBrush, new PointF(0, 0), new StringFormat(format));
            g.Restore(gs);

            // Both brushes are created on every call, so each must be disposed here.
            tabBackBrush.Dispose();

            // Always remember to release the heading text brush.
            textBrush.Dispose();

        }
    }
}
