/*
 * Edits four margin values in text boxes and converts them to and from a WPF Thickness. SetMargin
 * fills the boxes, GetMargin parses them back, and all four boxes share one key filter plus
 * handlers that raise MarginsChanged on Enter or focus loss unless Loading is true.
 */
using System;
using System.Windows.Forms;
using DrareRa.DataStructures;
using System.Globalization;

namespace DrareRa.FormControls
{
    public partial class MarginSettings : UserControl
    {
        public event EventTriggerHandler MarginsChanged;

        /// <summary>
        /// While true, the Enter and Leave handlers raise no MarginsChanged; callers can set it
        /// too.
        /// </summary>
        public bool Loading;

        public MarginSettings()
        {
            InitializeComponent();
            Loading = false;
        }

        public void SetMargin(System.Windows.Thickness thickness)
        {
            Loading = true;
            txtBx_left.Text = thickness.Left.ToString();
            txtBx_right.Text = thickness.Right.ToString();
            txtBx_top.Text = thickness.Top.ToString();
            txtBx_bottom.Text = thickness.Bottom.ToString();
            Loading = false;
        }

        public System.Windows.Thickness GetMargin()
        {
            try
            {
                // Empty boxes count as 0; Thickness takes left, top, right, bottom in that order.
                return new System.Windows.Thickness(double.Parse(txtBx_left.Text == "" ? "0" : txtBx_left.Text),
                                  double.Parse(txtBx_top.Text == "" ? "0" : txtBx_top.Text),
                                  double.Parse(txtBx_right.Text == "" ? "0" : txtBx_right.Text),
                                  double.Parse(txtBx_bottom.Text == "" ? "0" : txtBx_bottom.Text));
            }
            catch (Exception)
            {
                // One unparsable box, such as "1.2.3", zeroes all four sides, not only its own.
                return new System.Windows.Thickness(0);
            }
        }

        private void txtBx_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Lets through digits, backspace (8), the first character of the culture's decimal
            // separator and, via the inner check, of its negative sign.
            if (!Char.IsDigit(e.KeyChar) && e.KeyChar != 8 &&
                !e.KeyChar.Equals(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray()[0]))
            {
                if (e.KeyChar.Equals(CultureInfo.CurrentCulture.NumberFormat.NegativeSign.ToCharArray()[0]))
                {
                    return;
                }
                
                e.Handled = true;
            }
        }

        private void txtBx_top_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && MarginsChanged != null && !Loading)
            {
                // The sender is the text box where Enter was released, not this control.
                MarginsChanged(sender, new EventArgs());
            }
        }

        private void txtBx_top_Leave(object sender, EventArgs e)
        {
            if (MarginsChanged != null && !Loading)
            {
                MarginsChanged(sender, new EventArgs());
            }
        }
    }
}
