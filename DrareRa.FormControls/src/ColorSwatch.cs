/*
 * Paints a gray checkerboard and then SelectedColor over it, so a partly transparent color shows
 * the pattern through. A click opens a ColorPickerDialog seeded with the current color, and
 * choosing OK stores the new color.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DrareRa.ColorPicker;

namespace DrareRa.FormControls
{
    /// <summary>
    /// Displays four quadrants of a given color.
    /// </summary>
    public partial class ColorSwatch : UserControl
    {
        private Color selectedColor;

        /// <summary>
        /// Color to display in quadrants.
        /// </summary>
        public Color SelectedColor
        {
            get { return selectedColor; }
            // Setting the color invalidates the control, so it repaints with the new color.
            set { selectedColor = value; Invalidate(); }
        }

        /// <summary>
        /// Displays four quadrants of a given color.
        /// </summary>
        public ColorSwatch()
        {
            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.FillRectangle(new HatchBrush(HatchStyle.LargeCheckerBoard, Color.LightGray, Color.Gray), new Rectangle(0, 0, Width, Height));
            // The solid fill covers the whole control; only the color's alpha lets the
            // checkerboard underneath show.
            e.Graphics.FillRectangle(new SolidBrush(SelectedColor), new Rectangle(0, 0, Width, Height));

            base.OnPaint(e);
        }

        private void ColorSwatch_Click(object sender, EventArgs e)
        {
            ColorPickerDialog dlg_color = new ColorPickerDialog();
            dlg_color.OldColor = SelectedColor;

            if (dlg_color.ShowDialog() == DialogResult.OK)
            {
                SelectedColor = dlg_color.SelectedColor;
                // BackColor is also changed to the chosen color.
                BackColor = SelectedColor;
            }

            // The dialog is disposed whether it was accepted or cancelled.
            dlg_color.Dispose();
        }
    }
}
