/*
 * Draws one connected display as a custom menu item. The item shows an icon chosen by chassis
 * code, a bold user and host line, a fixed status line and the resolution. It has a submenu whose
 * single entry raises DisplayDisconnectRequest. UpdateDisplayInfo swaps in newer data and triggers
 * a repaint.
 */
namespace DrareRa.RemoteDisplayController
{
    using System;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Windows.Forms;
    using DrareRa.DataStructures;
    using DrareRa.Resources;

    public class DisplayMenuItem : System.Windows.Forms.ToolStripMenuItem
    {
        public DisplayInfoMessage DisplayInfo;

        /// <summary>
        /// Raised with the DisplayInfoMessage as the sender, not the menu item, so handlers get the
        /// display's data directly.
        /// </summary>
        public event EventHandler DisplayDisconnectRequest;

        public DisplayMenuItem(DisplayInfoMessage display)
        {
            this.DisplayInfo = display;

            // AutoSize is turned off so the fixed height below is kept.
            this.AutoSize = false;
            // Room for three text lines plus 6 px. For example, a 13 px font gives a 45 px item.
            this.Height = this.Font.Height * 3 + 6;

            this.DropDownItems.Add(new ToolStripMenuItem(RemoteDisplay.Remote_Disconnect, null, this.onDisplayDisconnect_Click));
        }

        private void onDisplayDisconnect_Click(object sender, EventArgs e)
        {
            // With no subscriber the click does nothing.
            if (this.DisplayDisconnectRequest != null) this.DisplayDisconnectRequest(this.DisplayInfo, new EventArgs());
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Brush fontBrush = Brushes.Black;
            // Shifts the origin by minus Bounds, so the rectangles below can use Bounds
            // coordinates and still land inside the item.
            e.Graphics.TranslateTransform(-this.Bounds.X, -this.Bounds.Y);

            // A grey backing shows as a 2 px border at the top and left and a 4 px border at the
            // right and bottom, around the white inset.
            e.Graphics.FillRectangle(SystemBrushes.Control, this.Bounds);

            e.Graphics.FillRectangle(Brushes.White, new System.Drawing.Rectangle(this.Bounds.X + 2, this.Bounds.Y + 2, this.Bounds.Width - 6, this.Bounds.Height - 6));
            // A selected item paints the same inset blue over the white.
            if (this.Selected) e.Graphics.FillRectangle(Brushes.DodgerBlue, new System.Drawing.Rectangle(this.Bounds.X + 2, this.Bounds.Y + 2, this.Bounds.Width - 6, this.Bounds.Height - 6));

            Image image;
            // Portable, laptop, notebook and subnotebook chassis get the laptop image. Every other
            // value, including unknown ones, gets the computer image.
            switch ((SystemType.ChassisTypes)this.DisplayInfo.ChassisType)
            {
                case SystemType.ChassisTypes.Portable:
                case SystemType.ChassisTypes.Laptop:
                case SystemType.ChassisTypes.Notebook:
                case SystemType.ChassisTypes.SubNotebook:
                    image = Images.laptop_gray;
                    break;
                case SystemType.ChassisTypes.Handheld:                    
                case SystemType.ChassisTypes.AllInOne:
                default:
                    image = Images.computer;
                    break;
            }
                        
            // A square icon inset 3 px with sides of Height minus 8. For example, a 45 px item
            // gives a 37 px icon.
            System.Drawing.Rectangle imageRect = new System.Drawing.Rectangle(this.Bounds.X + 3, this.Bounds.Y + 3, this.Bounds.Height - 8, this.Bounds.Height - 8);
            e.Graphics.DrawImage(image, imageRect);

            // Text starts one item height from the left edge, just past the icon. The 2000 px
            // width keeps lines from wrapping.
            System.Drawing.Rectangle textRect = new System.Drawing.Rectangle(this.Bounds.X + this.Height, this.Bounds.Y + 3, 2000, this.Bounds.Height);
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            // Remote_PCName is formatted with the user name first and then the host name, in bold.
            e.Graphics.DrawString(string.Format(RemoteDisplay.Remote_PCName, this.DisplayInfo.UserName, this.DisplayInfo.HostName), new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold), fontBrush, textRect);
            // Each later line moves down one font height from the first.
            textRect = new System.Drawing.Rectangle(this.Bounds.X + this.Height, this.Bounds.Y + this.Font.Height + 3, 2000, this.Bounds.Height);
            // The status always reads connected. No field of DisplayInfo changes it.
            e.Graphics.DrawString(RemoteDisplay.Remote_Status + ": " + RemoteDisplay.Remote_Connected, this.Font, fontBrush, textRect);
            textRect = new Rectangle(this.Bounds.X + this.Height, this.Bounds.Y + this.Font.Height * 2 + 3, 2000, this.Bounds.Height);
            e.Graphics.DrawString(RemoteDisplay.Remote_Resolution + ": " + this.DisplayInfo.DisplayWidth + "x" + this.DisplayInfo.DisplayHeight, this.Font, fontBrush, textRect);
        }

        /// <summary>
        /// Replaces the stored data and invalidates the item, so the next paint shows the new name
        /// and resolution.
        /// </summary>
        public void UpdateDisplayInfo(DisplayInfoMessage displayInfoMessage)
        {
            this.DisplayInfo = displayInfoMessage;
            this.Invalidate();
        }
    }
}
