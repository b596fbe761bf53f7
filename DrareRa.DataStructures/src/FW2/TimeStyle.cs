/*
 * Converts an FW2 time style into a Settings TimeStyle, passing margins and font through their own
 * ToFW3 and copying auto-size and wrap.
 */
using DrareRa.DataStructures.Settings;
using System.Xml.Serialization;

namespace DrareRa.DataStructures.FW2
{
    [Serializable]
    public class TimeStyle : TextStyle
    {
        public override DrareRa.DataStructures.Settings.Style ToFW3()
        {
            return new DrareRa.DataStructures.Settings.TimeStyle()
            {
                Margins = this.Margins.ToFW3(),
                AutoSize = this.AutoSize,
                Font = this.Font.ToFW3(),
                Wrap = this.Wrap,
            };
        }
    }
}
