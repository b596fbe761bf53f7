/*
 * Holds one alert's text along with its style, content type, author and image. The text is stored
 * as given and reshaped on every read: line breaks become spaces, and the text is upper-cased when
 * the style asks for capital letters.
 */
using System.Text.RegularExpressions;
using DrareRa.DataStructures.Settings;

namespace DrareRa.DataStructures.DisplaySettings
{
    public class AlertSettings
    {
        #region Variables

        private string text;

        #endregion Variables

        #region Properties

        public string Text
        {
            get
            {
                if (string.IsNullOrEmpty(text)) { return ""; }
                // Each CRLF, lone CR or lone LF becomes a single space, so a two-line alert reads
                // back as "first second".
                string newText = Regex.Replace(text, @"\r\n?|\n", " ");
                newText = Style.CapitalLetters ? newText.ToUpper() : newText;
                return newText;
            }
            set { text = value; }
        }

        public AlertStyle Style { get; set; }

        public AlertContentType ContentType { get; set; }

        public string Image { get; set; }

        public string Author { get; set; }

        #endregion Properties

        public AlertSettings(string text, AlertStyle style, AlertContentType contentType = AlertContentType.Normal, string author = "", string image = "")
        {
            // Only the constructor rejects null. The public setter accepts null, and the getter
            // then returns an empty string.
            if (text == null) { throw new ArgumentException("Alert cannot be null", "text"); }
            Text = text;
            Style = style;
            ContentType = contentType;
            Author = author;
            Image = image;
        }
    }
}
