/*
 * Names a verse by type, an optional positive number and an optional part of one or two lowercase
 * letters, and converts that name to and from text. Instances come from the typed constructor, the
 * header-parsing constructor, or record `with` copies (which Verse uses) that skip both
 * constructors' checks and lowercasing. ToString renders short or long forms, while PartAsInt and
 * PartIntToString map parts to and from 1 to 702. Record equality compares every field, isValid
 * included.
 */
using DrareRa.DataStructures.Database.Songs;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace DrareRa.DataStructures.Database.Songs
{
    /// <summary>
    /// Represents the naming convention for a verse within a song.
    /// </summary>
    public record VerseDescriptor
    {
        private const int CHAR_OFFSET = 96; // ASCII values for lowercase letters start at 97

        private readonly bool isValid = false;
        private readonly SongVerseTypes type;
        private readonly int? number = null;
        private readonly string part = null;

        public bool IsValid => isValid;
        public SongVerseTypes Type { get => type; init => type = value; }
        public int? Number { get => number; init => number = value; }
        public string Part { get => part; init => part = value; }


        private char TypeFirstLetter
        {
            get
            {
                return Type.ToString().FirstOrDefault();
            }
        }
        /// <summary>
        /// Reads the part as base-26 digits relative to 'a': "c" gives 3, "ab" gives 1*26+2 = 28,
        /// "zz" gives 702. Null, empty or longer parts give 0, and uppercase letters give negative
        /// values, so parts are expected lowercase.
        /// </summary>
        public int? PartAsInt
        {
            get
            {
                if (Part?.Length == 1)
                {
                    return Part[0] - 'a' + 1;
                }
                else if (Part?.Length == 2)
                {
                    return (Part[0] - 'a' + 1) * 26 + Part[1] - 'a' + 1;
                }
                return 0;
            }
        }

        /// <summary>
        /// Leaves IsValid false, Type at its first member Verse, and Number and Part null.
        /// </summary>
        public VerseDescriptor()
        {

        }

        /// <summary>
        /// Zero is rejected so that "no number" has the single form null; the part is lowercased.
        /// </summary>
        public VerseDescriptor(SongVerseTypes type, int? number = null, string part = null, bool isValid = true)
        {
            if (number == 0)
            {
                throw new ArgumentException("Verse number shoud not be zero. Use null instead");
            }
            this.Type = type;
            this.Number = number;
            this.Part = part?.ToLower();
            this.isValid = isValid;
        }

        /// <summary>
        /// Creates a new instance of the VerseDescriptor class from a string. e.g.
        /// v1, v1a, v2b, v10c, v100d, v987ab
        /// </summary>
        /// <param name="header"></param>
        /// <exception cref="ArgumentException"></exception>
        public VerseDescriptor(string header)
        {
            if (header.Contains(' '))
            {
                throw new ArgumentException("Verse header must not contain spaces", header);
            }
            if (string.IsNullOrEmpty(header))
            {
                throw new ArgumentException("Verse header must not be empty");
            }

            // One type letter, any digits, then up to two part letters, ignoring case: "C2AB"
            // gives Chorus, 2, "ab".
            string regexPattern = @"^(?<verseType>[a-z])(?<number>\d*)(?<part>[a-z]{0,2})$";
            Regex regex = new(regexPattern, RegexOptions.IgnoreCase);
            if (regex.Match(header) is var match && match.Success)
            {
                // A letter other than V, C, B, E or P still matches the pattern, leaving Type at
                // Verse with IsValid true.
                switch (match.Groups["verseType"].Value.ToUpper())
                {
                    case "V":
                        Type = SongVerseTypes.Verse;
                        break;
                    case "C":
                        Type = SongVerseTypes.Chorus;
                        break;
                    case "B":
                        Type = SongVerseTypes.Bridge;
                        break;
                    case "E":
                        Type = SongVerseTypes.Ending;
                        break;
                    case "P":
                        Type = SongVerseTypes.PreChorus;
                        break;
                    default:
                        break;
                }

                // An empty number, "0", or digits too large for int all give null.
                if (int.TryParse(match.Groups["number"].Value, out int number) && number > 0)
                {
                    this.Number = number;
                }
                else
                {
                    this.Number = null;
                }

                // When there is no part the result is null, so it matches in equality
                // descriptors built with part null.
                this.Part = match.Groups["part"].Length == 0 ? null : match.Groups["part"].Value.ToLower();
                isValid = true;
            }
            else
            {
                throw new ArgumentException("Invalid verse header", header);
            }
        }

        public override string ToString()
        {
            return ToString(VerseDescriptorFormat.Default);
        }

        /// <summary>
        /// Default gives the type's first letter and number, e.g. "C2". Long gives "Chorus 2", and
        /// Part appends the part, so Full gives "Chorus 2a"; a null number adds nothing.
        /// </summary>
        public string ToString(VerseDescriptorFormat format)
        {
            string result = "";
            if (format.HasFlag(VerseDescriptorFormat.Long))
                result += $"{Type}{(Number == null ? "" : " " + Number.ToString())}";
            else
                result += $"{TypeFirstLetter}{Number}";
            
            if (format.HasFlag(VerseDescriptorFormat.Part))
                result += Part;
            
            return result;
        }

        /// <summary>
        /// Inverse of PartAsInt: 28 gives (27 % 26) + 97 = 'b' and 27 / 26 + 96 = 'a', so "ab". 1
        /// gives "a" because a first code of 96 is dropped, 702 gives "zz", and values outside 1 to
        /// 702 give null.
        /// </summary>
        public static string PartIntToString(int partInt)
        {
            if (partInt < 1) return null;
            if (partInt > 702) return null;

            int secondChar = ((partInt - 1) % 26) + (CHAR_OFFSET + 1);
            int firstChar = ((partInt - 1) / 26) + CHAR_OFFSET;
            string secondCharString = ((char)secondChar).ToString();
            return (firstChar > CHAR_OFFSET ? ((char)firstChar).ToString() : "") + secondCharString;
        }

    }

    /// <summary>
    /// Values combine with | and are tested with HasFlag; Full equals 3.
    /// </summary>
    public enum VerseDescriptorFormat
    {
        Default = 0,
        Long = 1,     // Full verse type name and number (e.g. Verse 1)
        Part = 2,     // Includes the part (e.g. V1a)
        Full = Long | Part, // Full verse type name, number, and part (e.g. Verse 1a)
    }
}
