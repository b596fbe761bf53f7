/*
 * Pairs a piece of alert text with the style it is shown in; the constructor sets both and the
 * properties stay writable.
 */
namespace DrareRa.DataStructures.FW2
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
