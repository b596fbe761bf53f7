/*
 * Pairs an alert's text with its AlertStyle, storing both exactly as given without validation.
 */
using System.Windows.Forms;

namespace DrareRa.DataStructures
{
    public class AlertSettings
    {
        public string Text { get; set; }
        public AlertStyle Style { get; set; }

        public AlertSettings(string text, AlertStyle style)
        {
            Text = text;
            Style = style;
        }
    }
}
