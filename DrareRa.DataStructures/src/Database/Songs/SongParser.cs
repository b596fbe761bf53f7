/*
 * Converts between plain-text lyrics and lists of Verse, and resolves verse orders against those
 * lists. ParseSong splits the text into blocks at blank lines and tests the first line of each
 * block against the header patterns built in the constructor. A block with no header becomes the
 * next part of the previous verse. UnparseSong goes the other way: it expands a song's
 * DefaultVerseOrder through GetOrderedVerses and writes a repeated verse as its header alone.
 * DescribeText labels every line as header, content or blank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;
using System.Collections.Immutable;
namespace DrareRa.DataStructures.Database.Songs
{
    public class SongParser
    {
        /// <summary>
        /// The prefix allows leading spaces or tabs, an optional "Repeat" and the punctuation # { }
        /// [ ] ( ). The suffix allows an optional number, up to two part letters and closing
        /// punctuation before the end of the line. Example: "[Chorus 2b]" and "Repeat Chorus" both
        /// match the chorus pattern.
        /// </summary>
        string numberRegex = @"(?<number>\d*)";
        string partRegex = @"(?<part>[a-z]{0,2})";
        string whitespaceRegex = @"( |\t)*";
        string repeatRegex = $@"(Repeat)?";
        string headerPermittedPuctuationRegex = @"[#{}\[\]\(\)]*";
        string headerRegexPrefix => $@"^{whitespaceRegex}{repeatRegex}{whitespaceRegex}{headerPermittedPuctuationRegex}";
        string headerRegexSuffix => $@"{whitespaceRegex}{numberRegex}{whitespaceRegex}{partRegex}{whitespaceRegex}{headerPermittedPuctuationRegex}$";
        Regex verseRegex;
        Regex chorusRegex;
        Regex preChorusRegex;
        Regex bridgeRegex;
        Regex endingRegex;
        
        
        public record SongOrderParseResult (ImmutableList<Verse> Verses, ImmutableList<VerseDescriptor> Order);

        public SongParser()
        {

            // Every letter after the first is optional, so "V", "Vs" and "Verse" all match, and
            // case is ignored. Bridge also accepts "Tag", and ending also accepts "Outro" and its
            // shortenings.
            verseRegex = new Regex($@"{headerRegexPrefix}(Ve?r?s?e?){headerRegexSuffix}", RegexOptions.IgnoreCase);
            chorusRegex = new Regex(@$"^{headerRegexPrefix}(Ch?o?r?u?s?){headerRegexSuffix}", RegexOptions.IgnoreCase);
            preChorusRegex = new Regex(@$"^{headerRegexPrefix}(Pr?e?-?C?h?o?r?u?s?){headerRegexSuffix}", RegexOptions.IgnoreCase);
            bridgeRegex = new Regex(@$"^{headerRegexPrefix}(Br?i?d?g?e?|Tag){headerRegexSuffix}", RegexOptions.IgnoreCase);
            endingRegex = new Regex(@$"^{headerRegexPrefix}(En?d?i?n?g?|Ou?t?r?o?){headerRegexSuffix}", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// The order is taken from all parsed verses before those with IsHeaderOnly are dropped, so
        /// a bare header line such as a repeated chorus still adds an order entry.
        /// </summary>
        public SongOrderParseResult ParseSongAndGetOrder(string input)
        {
            var verses = ParseSong(input);
            var order = GetVerseOrder(verses);
            return new SongOrderParseResult(
                verses.Where(v => !v.IsHeaderOnly).ToImmutableList(), 
                order.ToImmutableList()
                );
        }
        /// <summary>
        /// The five header patterns are built once in the constructor, and the parse methods keep
        /// their other data in locals.
        /// </summary>
        public static SongParser Singleton = new SongParser();
        
        public List<Verse> ParseSong(string input)
        {
            input = input.Replace("\r\n", "\n");
            var verses = new List<Verse>();

            // A block break is a leading newline or a line holding only whitespace. Because \s
            // also matches newlines, several blank lines in a row act as one break.
            var verseBreakRegex = new Regex(@"^\n|\n\s*\n");
            var verseStrings = verseBreakRegex.Split(input);

            Verse? currentVerse = null;

            foreach(var verseString in verseStrings)
            {
                if (string.IsNullOrWhiteSpace(verseString)) { continue; }
                
                StringReader versestringReader= new StringReader(verseString);
                var header = versestringReader.ReadLine();
                var lines = versestringReader.ReadToEnd();
                // Only the first line of a block is tried as a header. The rest of the block
                // becomes the lyrics, and SetLyrics is skipped when that rest is blank.
                var descriptor = ParseVerseHeader(header);

                if (descriptor.IsValid)
                {
                    var verse = new Verse(descriptor);

                    if (!String.IsNullOrWhiteSpace(lines)) { verse.SetLyrics(lines.Split('\n')); }
                    verses.Add(verse);
                    currentVerse = verse;
                }
                else
                {
                    // A block with no recognised header keeps all of its lines, including the
                    // first, as lyrics. Before any header it becomes an unnumbered Verse. After a
                    // header it takes the current verse's type and number with the next part, so
                    // "Chorus 1", lyrics, a blank line and more lyrics gives Chorus 1 followed by
                    // a later part of Chorus 1.
                    Verse? verse;
                    if (currentVerse == null)
                    {
                        verse = new Verse(SongVerseTypes.Verse, null, "a", "");
                    }
                    else
                    {
                        verse = new Verse(currentVerse.Type, currentVerse.Number, "a", "");
                        verse.Part = VerseDescriptor.PartIntToString(currentVerse.PartNum + 1);
                    }
                    verse.SetLyrics(verseString.Split('\n'));
                    verses.Add(verse);
                    currentVerse = verse;
                }


            }

            return verses;
        }

        public VerseDescriptor ParseVerseHeader(string input)
        {
            if (string.IsNullOrWhiteSpace(input)) { return new VerseDescriptor(); }

            Match match;
            SongVerseTypes type = SongVerseTypes.Verse;
            int? number = null;
            // The patterns are tried in the order chorus, pre-chorus, bridge, ending, verse, and
            // the first match sets the type. That match then supplies the number and part groups.
            if ((match = chorusRegex.Match(input)).Success)
            {
                type = SongVerseTypes.Chorus;
            }
            else if ((match = preChorusRegex.Match(input)).Success)
            {
                type = SongVerseTypes.PreChorus;
            }
            else if ((match = bridgeRegex.Match(input)).Success)
            {
                type = SongVerseTypes.Bridge;
            }
            else if ((match = endingRegex.Match(input)).Success)
            {
                type = SongVerseTypes.Ending;
            }
            else if ((match = verseRegex.Match(input)).Success)
            {
                type = SongVerseTypes.Verse;
            }
            else
            {
                return new VerseDescriptor();
            }

            // A missing number or 0 leaves the number null, so "Verse" and "Verse 0" are both
            // unnumbered, while "Verse 3b" gives number 3 and part "b". A missing part defaults to
            // "a".
            if (int.TryParse(match.Groups["number"].Value, out int n))
            {
                if (n > 0) { number = n; }
            }
            string part = match.Groups["part"].Value;
            if (string.IsNullOrEmpty(part)) { part = "a"; }


            return new VerseDescriptor(type, number, part, true);
        }

        public List<VerseDescriptor> ParseVerseHeaders(IEnumerable<string> input)
        {
            return input.Select(header => ParseVerseHeader(header)).ToList();
        }

        public List<LineDescriptor> DescribeText(string input)
        {
            var descriptors = new List<LineDescriptor>();
            if (String.IsNullOrEmpty(input)) { return descriptors; }

            input = input.Replace("\r\n", "\n");

            // Unlike the pattern in ParseSong, this one has a capture group, and Regex.Split
            // inserts captured text into its result. So "A\n\nB" splits into "A", "" and "B",
            // which gives Content, Blank and Content. "A\n\n\nB" splits into "A", "\n" and "B",
            // which gives Content, Blank, Blank and Content. Either way the count matches the
            // number of lines.
            var verseBreakRegex = new Regex(@"^\n|\n\n(\n*)");
            var verseStrings = verseBreakRegex.Split(input);
            // Content lines take the type of the most recent header, even across later blocks, and
            // the type starts as Verse.
            var currentVerseType = SongVerseTypes.Verse;

            foreach (var verseString in verseStrings)
            {
                var lines = verseString.Split('\n');
                //Is this line a verse header
                VerseDescriptor vd = ParseVerseHeader(lines.First());
                if (vd.IsValid)
                {
                    descriptors.Add(new LineDescriptor(LineType.Header, vd.Type));
                    currentVerseType = vd.Type;
                }
                else if(lines.First() == "")
                {
                    descriptors.Add(new LineDescriptor(LineType.Blank));
                }
                else
                {
                    descriptors.Add(new LineDescriptor(LineType.Content, currentVerseType));
                }

                // Lines after the first are never tested as headers: an empty line is Blank and
                // any other line is Content.
                foreach (var lyrics in lines.Skip(1))
                {
                    if (lyrics == "")
                    {
                        descriptors.Add(new LineDescriptor(LineType.Blank));
                    }
                    else
                    {
                        descriptors.Add(new LineDescriptor(LineType.Content, currentVerseType));
                    }
                }
            }
            return descriptors;
        }

        /// <summary>
        /// Each block is written followed by a blank line, and the trailing line breaks are trimmed
        /// at the end. A first part (part "a" or empty) always writes its long-form header. Its
        /// lyrics, like a later part's, are written only if no earlier verse had an equal
        /// Descriptor, or if it is unnumbered and no earlier verse had the same Descriptor and
        /// lyrics. So Verse 1, Chorus 1, Verse 2, Chorus 1 writes the second chorus as a header
        /// alone.
        /// </summary>
        public string UnparseSong(Song song)
        {
            string lyrics = String.Empty;
            var orderedWords = GetOrderedVerses(song);

            HashSet<Verse> verses = new HashSet<Verse>();

            foreach (Verse verse in orderedWords)
            {
                bool isDuplicateType = verses.Any(v => v.Descriptor == verse.Descriptor);
                bool isDupblicateVerse = verses.Any(v => v.Descriptor == verse.Descriptor && v.Lyrics == verse.Lyrics);

                //if first part, add title
                if (verse.Part == "a" || String.IsNullOrEmpty(verse.Part)) 
                {
                    lyrics += verse.Descriptor.ToString(VerseDescriptorFormat.Long);
                    if (!isDuplicateType || (verse.Number == null && !isDupblicateVerse)) 
                    {
                        lyrics += Environment.NewLine + verse.ToString();
                    }
                    lyrics += Environment.NewLine + Environment.NewLine;
                }
                //if part and not dupe, write lyrics
                else if(!isDuplicateType || (verse.Number == null && !isDupblicateVerse))
                {
                    lyrics += verse.ToString();
                    lyrics += Environment.NewLine + Environment.NewLine;
                }

                verses.Add(verse);

            }
            return lyrics.TrimEnd(new char[] { '\r', '\n' });
        }

        
        /// <summary>
        /// gets a song's verse order, ensuring that it's valid (in case the song was edited on a thirdparty program)
        /// </summary>
        public List<Verse> GetOrderedVerses(Song song)
        {
            // A missing or empty default order falls back to a copy of Words in stored order.
            if(song.DefaultVerseOrder?.Order?.Count > 0)
            {
                return GetOrderedVerses(song.Words, song.DefaultVerseOrder.Order);
            }
            else
            {
                return [.. song.Words];
            }

        }
        /// <summary>
        /// A numbered descriptor adds every verse with that type and number, sorted by PartNum,
        /// each time it appears, and adds nothing if no verse matches. An unnumbered descriptor
        /// takes the next unused unnumbered verse of its type. Example: unnumbered Verse, Chorus,
        /// Verse with the order Verse, Chorus, Chorus gives the first verse, the chorus, the chorus
        /// again, and then the second verse, which is appended as unused.
        /// </summary>
        public List<Verse> GetOrderedVerses(List<Verse> verses, IEnumerable<VerseDescriptor> order, bool shouldAppendUnusedUnnumberedVerses = true)
        {
            List<Verse> outputVerses = [];

            var s = new UnusedVerseSelector(verses);

            foreach (VerseDescriptor descriptor in order)
            {
                if (descriptor.Number == null)
                {
                    var toAdd = s.GetVerse(descriptor.Type);
                    outputVerses.AddRange(toAdd);
                }
                else
                {
                    var temp = verses
                        .Where(v => v.Descriptor.Type == descriptor.Type && v.Descriptor.Number == descriptor.Number)
                        .OrderBy(v => v.PartNum);

                    outputVerses.AddRange(temp);
                }
            }

            if (shouldAppendUnusedUnnumberedVerses)
            {
                outputVerses.AddRange(s.UnusedUnnumberedVerses);
            }
            return outputVerses;
        }

        /// <summary>
        /// Only verses with PartNum of 1 or less get an entry, so the later parts that ParseSong
        /// makes have none.
        /// </summary>
        public List<VerseDescriptor> GetVerseOrder(List<Verse> verses)
        {
            return verses.Where(verse => verse.PartNum <= 1).Select(verse => verse.Descriptor).ToList();
        }        

        /// <summary>
        /// Keeps one queue per type of unnumbered verses, plus the list of unnumbered verses that
        /// no descriptor has used yet.
        /// </summary>
        private class UnusedVerseSelector(List<Verse> verses)
        {
            public List<Verse> UnusedUnnumberedVerses { get; private set; } =
                new(verses.Where(v => v.Number == null));
            private Dictionary<SongVerseTypes, Queue<Verse>> unnumberedVerseQueues = new()
            {
                [SongVerseTypes.Verse] = new(verses.Where(v => v.Type == SongVerseTypes.Verse && v.Number == null)),
                [SongVerseTypes.Chorus] = new(verses.Where(v => v.Type == SongVerseTypes.Chorus && v.Number == null)),
                [SongVerseTypes.PreChorus] = new(verses.Where(v => v.Type == SongVerseTypes.PreChorus && v.Number == null)),
                [SongVerseTypes.Bridge] = new(verses.Where(v => v.Type == SongVerseTypes.Bridge && v.Number == null)),
                [SongVerseTypes.Ending] = new(verses.Where(v => v.Type == SongVerseTypes.Ending && v.Number == null)),
            };

            Dictionary<SongVerseTypes, IEnumerable<Verse>> fallbackVerses = GetFallbackSequences(verses).ToDictionary(pair => pair.Key, pair => pair.Value);


            /// <summary>
            /// Dequeues one verse and then each queued verse right after it with PartNum above 1,
            /// so a verse comes out together with its later parts. When the queue is empty the
            /// type's fallback sequence is reused, and a type with no verses gives an empty list.
            /// Each returned verse is removed from the unused list.
            /// </summary>
            public List<Verse> GetVerse(SongVerseTypes type)
            {
                var verses = new List<Verse>();
                var q = unnumberedVerseQueues[type];

                if (q.Count > 0)
                {
                    verses.Add(q.Dequeue());
                    while (q.Count > 0 && q.Peek().PartNum > 1)
                    {
                        verses.Add(q.Dequeue());
                    }
                }
                else if (fallbackVerses.ContainsKey(type))
                {
                    verses.AddRange(fallbackVerses[type]);
                }

                foreach (var verse in verses)
                {
                    UnusedUnnumberedVerses.Remove(verse);
                }

                return verses;
            }
        }

        /// <summary>
        /// gets the first verse for every type, along with its subsequent parts
        /// </summary>
        private static IEnumerable<KeyValuePair<SongVerseTypes, IEnumerable<Verse>>> GetFallbackSequences(IEnumerable<Verse> verses)
        {

            foreach (SongVerseTypes type in Enum.GetValues(typeof(SongVerseTypes)))
            {
                // The first verse of the type is taken whether or not it is numbered. The later
                // parts are the following same-type verses with PartNum above 1, up to the first
                // one that is not a later part. A type with no verses yields no pair.
                var verse = verses.FirstOrDefault(v => v.Type == type);
                if (verse is not null)
                {
                    var others = verses.Where(v => v.Type == type).Skip(1).TakeWhile(v => v.PartNum > 1);
                    yield return new KeyValuePair<SongVerseTypes, IEnumerable<Verse>>(type, others.Prepend(verse));
                }
            }
        }
    }
}
