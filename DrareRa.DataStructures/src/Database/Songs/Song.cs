/*
 * Holds one song's metadata and lyrics as a DatabaseItem, and builds several views on demand from
 * the stored lists. The constructor runs ClearSong, which resets the metadata to empty strings and
 * fresh lists and stamps the times and assembly fields, then adds one blank title. Name, the
 * primary songbook fields, AllLyrics and the Authors properties are recomputed from Titles,
 * Songbooks, Words and Authors on each read, but AllLyricsSearchString is cached. RenumberVerses
 * rewrites verse numbers in Words and replaces DefaultVerseOrder to match them. The nested structs
 * are read-only value records for titles, authors, songbooks, themes and tempo.
 */
using DrareRa.Core.Utilities;
using DrareRa.DataStructures.Database;
using DrareRa.Languages;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace DrareRa.DataStructures.Database.Songs
{
    public class Song : DatabaseItem
    {
        public string CreatedIn { get; set; }
        public string ModifiedIn { get; set; }
        public List<Author> Authors { get; set; }
        public string Copyright { get; set; }
        public string CcliNo { get; set; }
        public string Variant { get; set; }
        public string Publisher { get; set; }
        public string Released { get; set; }
        public string Key { get; set; }
        public Tempo TempoData { get; set; }

        public List<Theme> Themes { get; set; }
        public List<Songbook> Songbooks { get; set; }
        /// <summary>
        /// With no songbooks both of these return an empty string, otherwise they read the first
        /// entry, so list order decides which songbook is primary.
        /// </summary>
        public string PrimarySongbookName => Songbooks.Count > 0 ? Songbooks[0].Name : "";
        public string PrimarySongbookEntry => Songbooks.Count > 0 ? Songbooks[0].Entry : "";
        public string Transposition { get; set; }
        public string Version { get; set; }
        public string Keywords { get; set; }
        public List<string> Comments { get; set; }
        public string Filename { get; set; }
        NamedVerseOrder? defaultVerseOrder;
        public NamedVerseOrder? DefaultVerseOrder { get => defaultVerseOrder!; set => defaultVerseOrder = value!; }
        public List<Verse> Words { get; set; }
        private DateTime dateModified;
        public DateTime DateModified
        {
            get { return dateModified; }
            set { dateModified = value; }
        }

        public List<Title> Titles { get; set; }
        /// <summary>
        /// Returns an empty string when Titles is empty, and also while the constructor's blank
        /// title is still first.
        /// </summary>
        public override string Name
        {
            get => (Titles.Count > 0) ? Titles[0].Content : "";
        }
        public ImmutableList<NamedVerseOrder> CustomVerseOrders { get; set; } = ImmutableList<NamedVerseOrder>.Empty;


        public Song()
        {
            ClearSong();
            Titles.Add(new Title(""));
        }
        /// <summary>
        /// Sets LastChecked and DateModified to the current time, sets CreatedIn and ModifiedIn to
        /// Helper.AssemblyString, and drops the search cache. Filename, DefaultVerseOrder and
        /// CustomVerseOrders are left unchanged. Titles ends up empty, so Name is empty until a
        /// title is added.
        /// </summary>
        public void ClearSong()
        {
            LastChecked = DateTime.Now;
            this.Titles = new List<Title>();
            this.Authors = new List<Author>();
            this.DateModified = DateTime.Now;
            this.CreatedIn = Helper.AssemblyString;
            this.ModifiedIn = Helper.AssemblyString;
            this.Copyright = "";
            this.CcliNo = "";
            this.Variant = "";
            this.Publisher = "";
            this.Released = "";
            this.Words = new List<Verse>();
            this.Themes = new List<Theme>();
            this.Songbooks = new List<Songbook>();
            this.Key = "";
            this.Transposition = "";
            this.TempoData = new Tempo("");
            this.Version = "";
            this.Keywords = "";
            this.Comments = new List<string>();
            this.allLyricsSearchStringCache = null;
        }

        /// <summary>
        /// Filled on the first read of AllLyricsSearchString and cleared only by ClearSong, so
        /// edits to Words after that read do not show in the cached string.
        /// </summary>
        private string? allLyricsSearchStringCache = null;
        public string AllLyricsSearchString
        {
            get
            {
                if (this.allLyricsSearchStringCache == null)
                {
                    var lyrics = AllLyrics;
                    lyrics = Helper.StripIllegalSearchChars(lyrics, true);
                    this.allLyricsSearchStringCache = lyrics;
                    return lyrics;
                }
                return this.allLyricsSearchStringCache;
            }
        }
        /// <summary>
        /// Joins each verse's ToString with a blank line between them, in stored Words order rather
        /// than any verse order. An empty Words gives an empty string.
        /// </summary>
        public string AllLyrics => String.Join(Environment.NewLine + Environment.NewLine, Words.Select(delegate (Verse a) { return a.ToString(); }));

        public override string ToString()
        {
            return this.Name;
        }


        /// <summary>
        /// Numbers each verse within its own type in list order, so Verse, Chorus, Verse gives
        /// Verse 1, Chorus 1, Verse 2. Later parts share their verse's number. The default order is then
        /// rebuilt from the first parts.
        /// </summary>
        public void RenumberVerses()
        {
            // Counters start at zero for the five types seeded here, and a verse whose type is not
            // one of these keys makes the lookup below throw KeyNotFoundException.
            var nums = new Dictionary<SongVerseTypes, int>
            {
                [SongVerseTypes.Bridge] = 0,
                [SongVerseTypes.Chorus] = 0,
                [SongVerseTypes.Ending] = 0,
                [SongVerseTypes.PreChorus] = 0,
                [SongVerseTypes.Verse] = 0,
            };

            var words = this.Words;
            var names = new List<string>();
            foreach (var verse in words)
            {
                // A later part (PartNum above 1) reuses its type's current count once that type
                // has been numbered, otherwise the count is incremented first. Example: Verse part
                // 1, Verse part 2, Chorus part 1, Verse part 1 get 1, 1, 1, 2, and a leading
                // Chorus part 2 with no earlier chorus gets 1.
                verse.Number = (verse.PartNum > 1 && nums[verse.Type] > 0) ? nums[verse.Type] : ++nums[verse.Type];

                names.Add(verse.Name);
            }
            this.Words = words;
            // Only verses whose PartNum is 1 get an entry, in Words order, so later parts have no
            // entry of their own.
            this.DefaultVerseOrder = new NamedVerseOrder(Words.Where(v => v.PartNum == 1).Select(v => v.Descriptor), true);
        }

        /// <summary>
        /// When allTypes is true the type argument is ignored and every author is listed. Names are
        /// joined with commas and LangStrings.Word_and before the last one: one author gives "A",
        /// two give "A and B", three give "A, B and C", and none gives an empty string.
        /// </summary>
        public string AuthorsAsString(SongAuthorType type, bool allTypes = false)
        {
            List<Author> authorsList;
            if (allTypes) { authorsList = Authors; }
            else { authorsList = GetAuthorsByType(type); }
            string authors = "";
            if (authorsList.Count > 0)
            {
                authors = authorsList[0].Content;
            }
            if (authorsList.Count > 1)
            {
                for (int i = 1; i < authorsList.Count - 1; i++)
                {
                    authors += ", " + authorsList[i].Content;
                }
                authors += " " + LangStrings.Word_and + " " + authorsList[authorsList.Count - 1].Content;
            }
            return authors;
        }

        /// <summary>
        /// Returns a new list in the original order, so adding to it does not change Authors.
        /// </summary>
        public List<Author> GetAuthorsByType(SongAuthorType type)
        {
            var typeAuthors = new List<Author>();
            foreach (Author author in this.Authors)
            {
                if (author.Type == type) { typeAuthors.Add(author); }
            }
            return typeAuthors;
        }


        public string AuthorsGeneral => AuthorsAsString(SongAuthorType.General);
        public string AuthorsWords => AuthorsAsString(SongAuthorType.Words);
        public string AuthorsMusic => AuthorsAsString(SongAuthorType.Music);
        public string AuthorsTranslation => AuthorsAsString(SongAuthorType.Translation);

        /// <summary>
        /// Each piece is trimmed and appended as a General author, and existing Authors are not
        /// cleared first. Example: "A &amp; B, C" adds A, B and C. The " and " separator is
        /// case-sensitive, and a piece holding only spaces still becomes an author with empty
        /// content.
        /// </summary>
        public void SetMultipleAuthors(string authors)
        {
            string[] list = authors.Split(new string[] { "&", " and ", ";", "," }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < list.Length; i++)
            {
                Author author = new Author(list[i].Trim(), SongAuthorType.General);
                this.Authors.Add(author);
            }
        }

        /// <summary>
        /// Only Verse-type entries count. An unnumbered verse never wins because comparing a null
        /// number with max is false, and with no numbered verses the result is 0.
        /// </summary>
        public int MaxVerseNumber
        {
            get
            {
                int max = 0;
                foreach (var verse in Words)
                {
                    if ((verse.Type == SongVerseTypes.Verse)
                        && (verse.Number > max)
                        )
                    {
                        max = verse.Number!.Value;
                    }
                }

                return max;
            }
        }


        #region Child Types
        public struct Title
        {
            public readonly string Content;
            public readonly string Lang;
            public readonly bool Original;

            public Title(string content, string lang, bool original)
            {
                this.Content = content;
                this.Lang = lang;
                this.Original = original;
            }
            public Title(string content) : this(content, "", false) { }
        }

        public struct Author
        {
            public readonly string Content;
            public readonly SongAuthorType Type;
            public readonly string Lang;

            public Author(string content, SongAuthorType type, string lang)
            {
                // A null content is stored as an empty string, so Content is never null.
                this.Content = content ?? "";
                this.Type = type;
                this.Lang = lang;
            }
            public Author(string content, SongAuthorType type) : this(content, type, "") { }
            public Author(string content) : this(content, SongAuthorType.General) { }
        }

        public struct Songbook
        {
            public readonly string Name;
            public readonly string Entry;

            public Songbook(string name, string entry)
            {
                this.Name = name;
                this.Entry = entry;
            }
            public Songbook(string name) : this(name, "") { }
        }

        public struct Theme
        {
            public readonly string Content;
            public readonly string Lang;

            public Theme(string content, string lang)
            {
                this.Content = content;
                this.Lang = lang;
            }
            public Theme(string content) : this(content, "") { }
        }

        public struct Tempo
        {
            public enum TempoType
            {
                BPM,
                Text
            }
            public readonly TempoType Type;
            public readonly string Content;

            public Tempo(string content, TempoType type)
            {
                this.Content = content;
                this.Type = type;
            }
            /// <summary>
            /// The type comes from the content: text that int.TryParse accepts, such as "120",
            /// gives BPM, while "Moderato" or the empty string used by ClearSong gives Text.
            /// </summary>
            public Tempo(string content)
            {
                this.Content = content;
                this.Type = (int.TryParse(content, out _)) ? TempoType.BPM : TempoType.Text;
            }
        }

        #endregion
    }
}
