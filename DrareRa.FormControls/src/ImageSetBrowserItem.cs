/*
 * Paints one selectable tile for an ImageSet: a faded thumbnail of the set's first image inset by
 * MARGIN, the folder name at the top, the image count in bold at the bottom, and a blue border
 * while the tile has focus. A mouse click gives the tile focus, and gaining or losing focus
 * invalidates it so OnPaint redraws the border.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DrareRa.DataStructures;
using DrareRa.Images;

namespace DrareRa.FormControls
{
    public class ImageSetBrowserItem : Control
    {
        private const int MARGIN = 3;

        public ImageSet Set;

        public ImageSetBrowserItem(ImageSet set)
            : base()
        {
            Set = set;
            // Without the Selectable style the Focus() call in OnMouseClick would not make the
            // tile focused, so the border would never appear.
            SetStyle(ControlStyles.Selectable, true);

            Size = new Size(57, 52);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            RectangleF rect = new RectangleF(0, 0, Width, Height);
            RectangleF thmb = new RectangleF(MARGIN, MARGIN, Width - MARGIN * 2, Height - MARGIN * 2);

            // An empty set draws no thumbnail, only its folder name and a count of 0.
            if (Set.ImagesList.Count > 0)
            {
                Image thumbnail = ImageCache.GetThumbnailFade(Set.ImagesList[0].FilePath, 150);
                e.Graphics.DrawImage(thumbnail, thmb);
            }

            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Near;

            e.Graphics.DrawString(Set.FolderName, Font, Brushes.Black, thmb, format);

            format.LineAlignment = StringAlignment.Far;
            // Both strings share the inset rectangle; the count is pushed to its bottom edge and
            // drawn two points larger than the control font.
            e.Graphics.DrawString(Set.ImagesList.Count.ToString(), new Font(this.Font.FontFamily, this.Font.Size + 2, FontStyle.Bold), Brushes.Black, thmb, format);

            if (Focused)
                e.Graphics.DrawRectangle(Pens.DodgerBlue, 0, 0, Width - 1, Height - 1);

        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // The border is drawn only inside OnPaint, so the tile must be repainted whenever its
            // focus changes.
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            Focus();
        }
    }
}
