using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace DrareRa.DataStructures
{
    /// <summary>
    /// Text helpers for the song and bible data: the program stamp written into songs, search
    /// text without punctuation, and text that XML can hold.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// The product name and version, e.g. "DrareRa V3.1.0.0", as songs record it in createdIn
        /// and modifiedIn.
        /// </summary>
        public static string AssemblyString
        {
            get
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                return assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product + " V" + assembly.GetName().Version;
            }
        }

        /// <summary>
        /// Keeps letters, digits and white space, so text can be matched word by word and used in
        /// a search pattern. Line breaks are kept only with keepLineBreaks; otherwise each run of
        /// white space becomes one space. Example: "Amazing Grace! (How sweet)" gives
        /// "Amazing Grace How sweet".
        /// </summary>
        public static string StripIllegalSearchChars(string text, bool keepLineBreaks = false)
        {
            if (!keepLineBreaks)
                text = Regex.Replace(text, @"\s+", " ");
            return Regex.Replace(text, @"[^\p{L}\p{N}\s]", "");
        }

        /// <summary>
        /// Removes the characters that XML 1.0 cannot hold, such as control characters, keeping
        /// valid surrogate pairs. Null (such as an empty title row) gives "".
        /// </summary>
        public static string CleanInvalidXmlChars(this string text)
        {
            if (text == null)
                return "";
            var builder = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                if (XmlConvert.IsXmlChar(text[i]))
                    builder.Append(text[i]);
                else if (i + 1 < text.Length && XmlConvert.IsXmlSurrogatePair(text[i + 1], text[i]))
                    builder.Append(text[i]).Append(text[++i]);
            }
            return builder.ToString();
        }
    }
}
