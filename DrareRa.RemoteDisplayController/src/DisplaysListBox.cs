/*
 * A list box that draws each DisplayInfoMessage item as a three-line row. The row shows an icon
 * chosen by chassis code, a bold user and host line, the IP address and port, and the resolution.
 * The constructor fixes the row height from the font, and OnDrawItem paints the background, the
 * selection and the text.
 */
namespace DrareRa.RemoteDisplayController
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Net;
    using System.Windows.Forms;
    using DrareRa.Resources;

    internal class DisplaysListBox : ListBox
    {
        /// <summary>
        /// Redeclares DrawMode only to hide it from the property grid. Reads and writes go straight
        /// to the base.
        /// </summary>
        [DefaultValue(DrawMode.OwnerDrawVariable)]
        [Browsable(false)]
        public new DrawMode DrawMode
        {
            get
            {
                return base.DrawMode;
            }

            set
            {
                base.DrawMode = value;
            }
        }

        /// <summary>
        /// A read-only view of the base row height. OnDrawItem uses it to push the text past the
        /// icon.
        /// </summary>
        [Browsable(false)]
        private new int ItemHeight
        {
            get
            {
                return base.ItemHeight;
            }
        }

        public DisplaysListBox()
        {
            // OwnerDrawFixed gives every row the same height and sends all painting to OnDrawItem.
            this.DrawMode = DrawMode.OwnerDrawFixed;
            
            // Three font-height lines plus 6 px, for example 45 px for a 13 px font. It is set on
            // base because this class's ItemHeight has no setter.
            base.ItemHeight = this.Font.Height * 3 + 6;
        }
        
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            Font displayFont = e.Font;

            // The background is filled only when the list has items, so an empty list gets no row
            // fill.
            if (this.Items != null && this.Items.Count > 0)
            {
                if (e.State.HasFlag(DrawItemState.Selected))
                {
                    e.Graphics.FillRectangle(Brushes.DodgerBlue, e.Bounds);

                    // A dashed focus outline, shrunk by 1 px so its right and bottom edges stay
                    // inside the row.
                    if (this.Focused)
                    {
                        Pen p = new Pen(Color.DarkBlue, 1);
                        p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

                        Rectangle rect = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1);
                        e.Graphics.DrawRectangle(p, rect);
                    }
                }
                else
                {
                    e.Graphics.FillRectangle(Brushes.White, e.Bounds);
                }
            }

            Brush fontBrush = Brushes.Black;

            // e.Index can be -1 when there is no item to draw. The range check skips the icon and
            // text in that case.
            if (this.Items.Count > e.Index && e.Index >= 0)
            {
                // Items must hold DisplayInfoMessage objects. Any other type makes this cast
                // throw.
                DisplayInfoMessage displayInfo = (DisplayInfoMessage)this.Items[e.Index];

                Image image;
                // The four portable chassis kinds map to the laptop image. Everything else,
                // including unknown codes, maps to the computer image.
                switch ((SystemType.ChassisTypes)displayInfo.ChassisType)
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
                                
                // The icon is a square as tall as the row, placed at the row's left edge.
                Rectangle iconRect = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Height, e.Bounds.Height);
                e.Graphics.DrawImage(image, iconRect);

                // Text starts ItemHeight px in, which equals the icon width. The 2000 px width
                // stops wrapping.
                Rectangle textRect = new System.Drawing.Rectangle(e.Bounds.X + this.ItemHeight, e.Bounds.Y + 3, 2000, e.Bounds.Height);
                e.Graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                e.Graphics.DrawString(string.Format(RemoteDisplay.Remote_PCName, displayInfo.UserName, displayInfo.HostName), new System.Drawing.Font(displayFont, FontStyle.Bold), fontBrush, textRect);
                textRect = new System.Drawing.Rectangle(e.Bounds.X + this.ItemHeight, e.Bounds.Y + displayFont.Height + 3, 2000, e.Bounds.Height);
                // The long address becomes dotted IPv4 text through the IPAddress constructor, and
                // a tab separates it from the port.
                e.Graphics.DrawString(RemoteDisplay.Remote_IP + ": " + new IPAddress(displayInfo.IpAddress).ToString() + "\t" + RemoteDisplay.Remote_Port + ": " + displayInfo.Port, displayFont, fontBrush, textRect);
                textRect = new Rectangle(e.Bounds.X + this.ItemHeight, e.Bounds.Y + displayFont.Height * 2 + 3, 2000, e.Bounds.Height);
                // The third line sits two font heights below the first.
                e.Graphics.DrawString(RemoteDisplay.Remote_Resolution + ": " + displayInfo.DisplayWidth + "x" + displayInfo.DisplayHeight, displayFont, fontBrush, textRect);
            }
        }        
    }
}
