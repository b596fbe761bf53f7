/*
 * Holds one song verse as a VerseDescriptor plus its text. The Type, Number and Part setters each
 * replace the immutable descriptor with a `with` copy. Setting Name swaps in a descriptor parsed
 * from a header such as "v2b". Text goes in through Lyrics or SetLyrics, which normalise line
 * breaks to Environment.NewLine. It comes out through ToString, which Lyrics and IsHeaderOnly both
 * read, and TranslateTitle builds a display title from the localised type text, number and part.
 */
using DrareRa.DataStructures.Database.Songs;
using NLog;
using System;
using System.Linq;
using System.Xml.Linq;

namespace DrareRa.DataStructures.Database.Songs
{
    /// <summary>
    /// Object to hold verse information
    /// </summary>
    public record Verse
    {
        /// <summary>
        /// Each setter copies the descriptor, so new Verse(Chorus, 2) ends as Chorus, 2, part "a".
        /// Part is stored as given, not lowercased, and a Number of 0 is not rejected because
        /// `with` skips the VerseDescriptor constructor.
        /// </summary>
        public Verse(SongVerseTypes verseType, int? number = null, string part = "a", string lines = "")
        {
            this.Part = part;
            Number = number;
            Type = verseType;
            Lines = lines;
        }

        /// <summary>
        /// Lines stays null here; ToString treats that as empty text.
        /// </summary>
        public Verse(VerseDescriptor descriptor)
        {
            Descriptor = descriptor;
        }

        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public string Lang;
        private string lines;
        private bool isTitle = false;
        private VerseDescriptor descriptor = new();

        /// <summary>
        /// Reads as type letter, number and part, e.g. "C2a". Writing parses the header, throws
        /// ArgumentException if it is invalid, and replaces Type, Number and Part at once.
        /// </summary>
        public string Name
        {
            get
            {
                return descriptor.ToString(VerseDescriptorFormat.Part);
            }
            set
            {
                descriptor = new VerseDescriptor(value);
            }
        }

        public string NameNoPart
        {
            get
            {
                return descriptor.ToString();
            }
        }

        public VerseDescriptor Descriptor
        {
            get
            {
                return descriptor;
            }
            private set
            {
                descriptor = value;
            }
        }

        public SongVerseTypes Type
        {
            get
            {
                return descriptor.Type;
            }
            set
            {
                descriptor = descriptor with { Type = value };
            }
        }

        public int? Number
        {
            get
            {
                return descriptor.Number;
            }
            set
            {
                descriptor = descriptor with { Number = value };
            }
        }

        /// <summary>
        /// PartAsInt never returns null, so Value cannot throw: "a" gives 1, "ab" gives 28, and no
        /// part gives 0.
        /// </summary>
        public int PartNum
        {
            get
            {
                return descriptor.PartAsInt.Value;
            }
        }

        public string Part
        {
            get
            {
                return descriptor.Part;
            }
            set
            {
                descriptor = descriptor with { Part = value };
            }
        }

        /// <summary>
        /// True when the rendered text is empty or whitespace, including when Lines is null.
        /// </summary>
        public bool IsHeaderOnly
        {
            get
            {
                return string.IsNullOrWhiteSpace(this.Lyrics);
            }
        }

        public string Title
        {
            get
            {
                return TranslateTitle(false);
            }
        }

        /// <summary>
        /// Number 2 and Part "b" give "&lt;type&gt; 2-B". With no number only the part is added
        /// ("&lt;type&gt; B"), and a number must be positive to appear. Title passes false, so it
        /// shows only type and number.
        /// </summary>
        public string TranslateTitle(bool includePart = true)
        {
            string lyricName = Languages.ResourceEnumConverter.ConvertToString(this.Type);
            if (Number != null && Number > 0 && PartNum > 0 && includePart)
                lyricName = lyricName + " " + Number + "-" + Part.ToString().ToUpper();
            else if (Number != null && Number > 0)
                lyricName = lyricName + " " + Number;
            else if (PartNum > 0 && includePart)
                lyricName = lyricName + " " + Part.ToString().ToUpper();
            return lyricName;
        }

        

        public string Lines
        {
            get
            {
                return lines;
            }
            set
            {
                lines = value;
            }
        }

        public string Lyrics
        {
            get
            {
                return ToString();
            }
            set
            {
                // Strips carriage returns and splits on \n, so "a\r\nb" becomes two lines rejoined
                // with Environment.NewLine; value must not be null.
                string[] result = value.Replace("\r", "").Split(new string[] { "\n" }, StringSplitOptions.None);
                SetLyrics(result);
            }
        }

        public bool IsTitle
        {
            get
            {
                return isTitle;
            }
            set
            {
                isTitle = value;
            }
        }

        public override string ToString()
        {
            try
            {
                // Widening ".  " first means the single-pass collapse leaves two spaces after a
                // full stop: ".  x" becomes ".   x" then ".  x", while "a  b" becomes "a b".
                string content = ((Lines ?? "").Replace("<br/>", Environment.NewLine));
                return content.Replace(".  ", ".   ").Replace("  ", " ");
            }
            catch (System.Xml.XmlException ex)
            {
                logger.Error(ex, "Error converting verse to string {lines}", Lines);
                return "Verse could not be read";
            }
        }

        private string lyricsElementToString(XElement linesElement)
        {
            string result = "";
            foreach (var node in linesElement.Nodes())
            {
                switch (node.NodeType)
                {
                    case System.Xml.XmlNodeType.Text:
                        result += (node as XText).Value;
                        break;
                    case System.Xml.XmlNodeType.Element:
                        var el = node as XElement;
                        switch (el.Name.LocalName)
                        {
                            case "chord":
                                //ignore for now
                                break;
                            case "br":
                                result += Environment.NewLine;
                                break;
                            default:
                                result += lyricsElementToString(el);
                                break;
                        }
                        break;
                }
            }
            return result;
        }

        public void SetLyrics(string[] lines)
        {
            this.Lines = string.Join(Environment.NewLine, lines);
        }
    }
}
