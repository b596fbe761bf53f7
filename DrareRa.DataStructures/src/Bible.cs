/*
 * Loads a bible from a file into a tree of books, chapters and verses, and resolves text
 * references against that tree. Read picks a parser from the file extension and, for XML, from the
 * first element whose name is one of three format markers. The chosen parser reopens the file and
 * walks it forward once with an XmlTextReader, appending to Books in document order. MatchBook
 * turns a book name, short name or number into a position in Books, with the BookNames table as
 * fallback. BiblePassage keeps reference strings such as 'John:3:16-3:18' and uses MatchBook to
 * copy the named verses out of the loaded Bible or to build display labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;

namespace DrareRa.DataStructures
{
    /// <summary>
    /// Root of the loaded data. Books keeps the order in which the parser met the books, so a
    /// position in Books is not a book number; MatchBook maps names to positions.
    /// </summary>
    public class Bible
    {
        public List<Book> Books { get; set; }
        /// <summary>
        /// Set from a Zefania title element, or from the file name without its extension for
        /// OpenSong files.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Holds only the file name passed to Read, without the directory.
        /// </summary>
        public string Filename { get; set; }

        /// <summary>
        /// Starts with an empty list and empty strings so the properties are non-null before a
        /// parser fills them.
        /// </summary>
        public Bible()
        {
            Books = new List<Book>();
            Name = "";
            Filename = "";
        }

        /// <summary>
        /// Reads a bible file depending on it's type
        /// </summary>
        /// <param name="directory">The directory of the bible file</param>
        /// <param name="filename">The filename of the bible file</param>
        /// <returns>The initialized bible structure</returns>
        public static Bible Read(string directory, string filename)
        {
            // The path is built by plain concatenation, so directory must end with a path
            // separator, or be empty for a relative name. The extension match below is
            // case-sensitive, so '.XML' falls through to the exception.
            FileInfo fi = new FileInfo(directory + filename);
            switch (fi.Extension)
            {
                // An XML file is probed first to decide which parser reads it.
                case ".xml":
                    // we have 3 options - Zefania, OpenSong, OSIS
                    XmlTextReader tr = new XmlTextReader(directory + filename);
                    // With no resolver set, the reader does not fetch external DTDs or entities
                    // that the file refers to.
                    tr.XmlResolver = null;
                    // Checks elements in document order, root first, and stops at the first whose
                    // lower-cased name is a marker. If the root is not a marker, a later element
                    // can still decide: a nested <bible> element sends the file to the OpenSong
                    // reader.
                    while (tr.Read())
                    {
                        switch (tr.NodeType)
                        {
                            case XmlNodeType.Element:
                                switch (tr.Name.ToLower())
                                {
                                    case "xmlbible":
                                        // The probe reader is closed before the chosen parser
                                        // opens the same file again with its own reader.
                                        tr.Close();
                                        return ReadZefaniaXML(directory, filename);
                                    case "bible":
                                        tr.Close();
                                        return ReadOpenSongBible(directory, filename);
                                    case "osis":
                                        tr.Close();
                                        return ReadOSISBible(directory, filename);
                                }
                                break;
                        }
                    }
                    // No marker element was found: leave the switch and end in the
                    // FileFormatException below.
                    tr.Close();
                    break;

                case ".txt":
                    return ReadTextBible(directory, filename);

                // .xmm files skip the probe and always go to the OpenSong parser.
                case ".xmm":
                    // read as an OpenSong bible
                    return ReadOpenSongBible(directory, filename);
            }

            // Reached for unknown extensions and for XML files without a recognised marker
            // element.
            throw new FileFormatException();
        }

        #region Format Loading
        /// <summary>
        /// Builds a Bible from Zefania XML in one forward pass. Each biblebook element becomes a
        /// Book, its chapter elements become Chapters and their vers elements become Verses, all
        /// appended in document order. Element names are compared lower-cased, but attribute names
        /// are compared exactly, so only lowercase bnumber, bname, bsname, cnumber and vnumber are
        /// read.
        /// </summary>
        private static Bible ReadZefaniaXML(string directory, string filename)
        {
            Bible bible = new Bible();
            bible.Filename = filename;
            XmlTextReader tr = new XmlTextReader(directory + filename);
            tr.XmlResolver = null;

            // The finally block closes the reader even when an XmlException or a FormatException
            // from Int32.Parse escapes.
            try
            {
                while (tr.Read())
                {
                    switch (tr.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (tr.Name.ToLower())
                            {
                                // A title element anywhere sets Name, and the last one seen wins.
                                // ReadElementContentAsString consumes the element up to its end
                                // tag.
                                case "title":
                                    bible.Name = tr.ReadElementContentAsString();
                                    break;
                                case "biblebook":
                                    // Book
                                    Book book = new Book();
                                    // A do-while is used because the reader starts on the element
                                    // itself. That first pass matches no attribute name, and
                                    // MoveToNextAttribute then walks the attributes. A missing
                                    // bnumber leaves Num at 0; a non-numeric one makes Int32.Parse
                                    // throw.
                                    do
                                    {
                                        switch (tr.Name)
                                        {
                                            case "bnumber":
                                                    book.Num = Int32.Parse(tr.Value); 
                                                break;
                                            case "bname":
                                                book.Name = tr.Value;
                                                break;
                                            case "bsname":
                                                book.Index = tr.Value;
                                                break;
                                        }
                                    } while (tr.MoveToNextAttribute());

                                    // Reads forward until the biblebook end tag. The first Read
                                    // also moves the reader off the attribute it was left on.
                                    // Chapter elements are collected at any depth inside the book.
                                    while (!(tr.NodeType == XmlNodeType.EndElement && tr.Name.ToLower() == "biblebook"))
                                    {
                                        tr.Read();
                                        switch (tr.NodeType)
                                        {
                                            case XmlNodeType.Element:
                                                switch (tr.Name.ToLower())
                                                {
                                                    case "chapter":
                                                        // Chapter
                                                        Chapter ch = new Chapter();
                                                        // A plain while is enough here: MoveToNextAttribute
                                                        // returns false at once when chapter has no
                                                        // attributes, and Num stays 0.
                                                        while (tr.MoveToNextAttribute())
                                                        {
                                                            switch (tr.Name)
                                                            {
                                                                case "cnumber":
                                                                ch.Num = Int32.Parse(tr.Value);
                                                                    break;
                                                            }
                                                        }

                                                        // The same pattern one level down, ending at the
                                                        // chapter end tag.
                                                        while (!(tr.NodeType == XmlNodeType.EndElement && tr.Name.ToLower() == "chapter"))
                                                        {
                                                            tr.Read();
                                                            switch (tr.NodeType)
                                                            {
                                                                case XmlNodeType.Element:
                                                                    switch (tr.Name.ToLower())
                                                                    {
                                                                        case "vers":
                                                                            Verse verse = new Verse();
                                                                            while (tr.MoveToNextAttribute())
                                                                            {
                                                                                switch (tr.Name)
                                                                                {
                                                                                    case "vnumber":
                                                                                        verse.Num = Int32.Parse(tr.Value);
                                                                                        break;
                                                                                }
                                                                            }
                                                                            // Steps at least once past the vers start tag and
                                                                            // stops on the first node that is text, an end tag,
                                                                            // or not named 'vers'. For <VERS
                                                                            // vnumber="3">abc</VERS> that is the text node,
                                                                            // giving Num 3 and Text "abc". If the content begins
                                                                            // with a child element, the reader stops on that
                                                                            // element, whose Value is empty.
                                                                            do
                                                                            {
                                                                                tr.Read();
                                                                            } while (tr.NodeType != XmlNodeType.Text && tr.NodeType != XmlNodeType.EndElement && tr.Name == "vers");
                                                                            verse.Text = tr.Value;
                                                                            ch.Verses.Add(verse);
                                                                            break;
                                                                    }
                                                                    break;
                                                            }
                                                        }
                                                        // Chapters are appended in file order. BiblePassage
                                                        // later indexes Chapters by chapter number minus
                                                        // one, so that lookup only lines up when the file
                                                        // lists chapters from 1 without gaps.
                                                        book.Chapters.Add(ch);
                                                        break;
                                                }
                                                break;
                                        }
                                    }
                                    // Book order in Books follows the file, whatever Num each book
                                    // has.
                                    bible.Books.Add(book);
                                    break;
                            }
                            break;
                    }
                }
            }
            finally
            {
                tr.Close();
            }
            return bible;
        }

        private static Bible ReadTextBible(string directory, string filename)
        {
            throw new FileLoadException();
        }

        /// <summary>
        /// The same single-pass walk as ReadZefaniaXML, using the OpenSong element names b, c and
        /// v. Each of these carries its name or number in an attribute called 'n'.
        /// </summary>
        private static Bible ReadOpenSongBible(string directory, string filename)
        {
            Bible bible = new Bible();
            bible.Filename = filename;
            XmlTextReader tr = new XmlTextReader(directory + filename);
            tr.XmlResolver = null;
            // Through Read the file name always ends in .xml or .xmm, so a dot exists; for
            // example, 'sample.xmm' gives the Name 'sample'.
            bible.Name = filename.Remove( filename.LastIndexOf('.') );

            try
            {
                while (tr.Read())
                {
                    switch (tr.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (tr.Name.ToLower())
                            {
                                case "b":
                                    // Book
                                    Book book = new Book();
                                    while (tr.MoveToNextAttribute())
                                    {
                                        switch (tr.Name)
                                        {
                                            // OpenSong books carry only a name, so Num is derived
                                            // from the BookNames table. The lower-cased name is
                                            // compared exactly with every entry of each row.
                                            case "n":
                                                book.Name = tr.Value;
                                                // Find the book number that matches
                                                var names = Book.BookNames;
                                                // The loop does not stop on a hit, so the last
                                                // matching row wins. For example, 'Jud' becomes
                                                // 'jud', which is found in row 7 (Judges) and row 65
                                                // (Jude), giving Num 65.
                                                for (int i = 0; i < names.Count; i++)
                                                {
                                                    if (names[i].Contains(book.Name.ToLower()))
                                                    {
                                                        book.Num = i + 1;
                                                    }
                                                }
                                                // still no num
                                                if (book.Num == 0)
                                                {
                                                    // A name that matches no row gets its position in
                                                    // the file; an unknown third book gets 3. That
                                                    // number can equal the number of a book that was
                                                    // matched from the table.
                                                    book.Num = bible.Books.Count + 1;
                                                }
                                                break;
                                        }
                                    }

                                    // Reads the book body up to its end tag, collecting c elements
                                    // at any depth.
                                    while (!(tr.NodeType == XmlNodeType.EndElement && tr.Name.ToLower() == "b"))
                                    {
                                        tr.Read();
                                        switch (tr.NodeType)
                                        {
                                            case XmlNodeType.Element:
                                                switch (tr.Name.ToLower())
                                                {
                                                    case "c":
                                                        // Chapter
                                                        Chapter ch = new Chapter();
                                                        while (tr.MoveToNextAttribute())
                                                        {
                                                            switch (tr.Name)
                                                            {
                                                                case "n":
                                                                    // A missing n leaves the chapter at 0. A non-numeric
                                                                    // n throws from Int32.Parse, and the finally below
                                                                    // still closes the reader.
                                                                    ch.Num = Int32.Parse(tr.Value);
                                                                    break;
                                                            }
                                                        }

                                                        while (!(tr.NodeType == XmlNodeType.EndElement && tr.Name.ToLower() == "c"))
                                                        {
                                                            tr.Read();
                                                            switch (tr.NodeType)
                                                            {
                                                                case XmlNodeType.Element:
                                                                    switch (tr.Name.ToLower())
                                                                    {
                                                                        case "v":
                                                                            Verse verse = new Verse();
                                                                            while (tr.MoveToNextAttribute())
                                                                            {
                                                                                switch (tr.Name)
                                                                                {
                                                                                    case "n":
                                                                                        verse.Num = Int32.Parse(tr.Value);
                                                                                        break;
                                                                                }
                                                                            }
                                                                            // The same one-step text pickup as the Zefania
                                                                            // reader: <v n="2">abc</v> becomes Num 2, Text
                                                                            // "abc".
                                                                            do
                                                                            {
                                                                                tr.Read();
                                                                            } while (tr.NodeType != XmlNodeType.Text && tr.NodeType != XmlNodeType.EndElement && tr.Name == "v");
                                                                            verse.Text = tr.Value;
                                                                            ch.Verses.Add(verse);
                                                                            break;
                                                                    }
                                                                    break;
                                                            }
                                                        }
                                                        book.Chapters.Add(ch);
                                                        break;
                                                }
                                                break;
                                        }
                                    }
                                    // Books keep file order here as well.
                                    bible.Books.Add(book);
                                    break;
                            }
                            break;
                    }
                }
            }
            finally
            {
                tr.Close();
            }

            return bible;
        }

        private static Bible ReadOSISBible(string directory, string filename)
        {
            throw new FileLoadException();
        }
        #endregion

        /// <summary>
        /// Returns the index of the book in Books. It matches the stored name, the short name or
        /// the number as text, all compared exactly. As a fallback it looks the name up in the
        /// standard name list and returns the index of the book in Books with that number.
        /// Returns -1 when nothing matches.
        /// </summary>
        public int MatchBook(string name)
        {
            // Name and Index are read through the Book getters, so a book stored without names is
            // compared by its standard name and short form. A book with Num 1 and no stored names
            // matches 'Genesis', 'gen' or '1'. The first matching position is returned.
            for (int i = 0; i < Books.Count; i++)
            {
                if (Books[i].Name == name || Books[i].Index == name || Books[i].Num.ToString() == name)
                {
                    return i;
                }
            }

            // failsafe
            var names = Book.BookNames;
            // List.Contains compares whole entries case-sensitively, so 'matt' finds row 40 but
            // 'Matt' finds nothing. Rows are tried in table order, and the first row whose number
            // is present in Books wins: 'jud' gives Judges when it is loaded and Jude otherwise.
            for (int i = 0; i < names.Count; i++)
            {
                if (names[i].Contains(name))
                {
                    // i + 1 is the book number of row i, and FindIndex turns it into a position in
                    // Books.
                    int found = Books.FindIndex(b => b.Num == i + 1);
                    if (found != -1)
                    {
                        return found;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// A book and its chapters. An empty stored name or index falls back to the BookNames row
        /// for Num.
        /// </summary>
        public class Book
        {
            public List<Chapter> Chapters { get; set; }
            private string name = "";
            public int Num { get; set; }
            public string Name
            {
                get
                {
                    // The fallback takes the display name in column 1 of row Num - 1, which needs
                    // Num between 1 and 66. With Num 0 the index is -1 and the list throws
                    // ArgumentOutOfRangeException.
                    if (name == "")
                    {
                        return Bible.Book.BookNames[Num - 1][1];
                    }
                    return name;
                }
                set
                {
                    name = value;
                }
            }
            private string index = "";
            public string Index
            {
                get
                {
                    if (index == "")
                    {
                        // Column 3 is the first short form after the lowercase name, for example
                        // 'gen' for Num 1 and '1sa' for Num 9. The same 1 to 66 range applies.
                        return Bible.Book.BookNames[Num - 1][3];
                    }
                    return index;
                }
                set
                {
                    index = value;
                }
            }
            /// <summary>
            /// Builds a new 66-row table on every read, so the callers that search it in a loop
            /// keep one copy in a local. Row i holds book number i + 1: column 0 is that number as
            /// text, column 1 the display name, and later columns are lowercase aliases plus a few
            /// capitalised forms. The shortest rows have four entries, so only columns 0 to 3 exist
            /// in every row.
            /// </summary>
            public static List<List<string>> BookNames
            {
                get
                {
                    List<List<string>> booksNames = new List<List<string>>();

                    booksNames.Add((new string[] { "1", "Genesis", "genesis", "gen" }).ToList());
                    booksNames.Add((new string[] { "2", "Exodus", "exodus", "exo", "exod" }).ToList());
                    booksNames.Add((new string[] { "3", "Leviticus", "leviticus", "lev", "levi" }).ToList());
                    booksNames.Add((new string[] { "4", "Numbers", "numbers", "num", "numb" }).ToList());
                    booksNames.Add((new string[] { "5", "Deuteronomy", "deuteronomy", "deu", "deut" }).ToList());
                    booksNames.Add((new string[] { "6", "Joshua", "joshua", "jos", "josh" }).ToList());
                    booksNames.Add((new string[] { "7", "Judges", "judges", "jud", "judg" }).ToList());
                    booksNames.Add((new string[] { "8", "Ruth", "ruth", "rut" }).ToList());
                    booksNames.Add((new string[] { "9", "1 Samuel", "1samuel", "1sa", "1sam", "samuel1", "sa1", "sam1", "1 samuel" }).ToList());
                    booksNames.Add((new string[] { "10", "2 Samuel", "2samuel", "2sa", "2sam", "samuel2", "sa2", "sam2", "2 samuel" }).ToList());
                    booksNames.Add((new string[] { "11", "1 Kings", "1kings", "1ki", "1kin", "kings1", "ki1", "kin1", "1 kings", "1kgs" }).ToList());
                    booksNames.Add((new string[] { "12", "2 Kings", "2kings", "2ki", "2kin", "kings2", "ki2", "kin2", "2 kings", "2kgs" }).ToList());
                    booksNames.Add((new string[] { "13", "1 Chronicles", "1chronicles", "1ch", "1chr", "chronicles1", "ch1", "chr1", "1 chronicles" }).ToList());
                    booksNames.Add((new string[] { "14", "2 Chronicles", "2chronicles", "2ch", "2chr", "chronicles2", "ch2", "chr2", "2 chronicles" }).ToList());
                    booksNames.Add((new string[] { "15", "Ezra", "ezra", "ezr" }).ToList());
                    booksNames.Add((new string[] { "16", "Nehemiah", "nehemiah", "neh", "nehe" }).ToList());
                    booksNames.Add((new string[] { "17", "Esther", "esther", "est", "esth" }).ToList());
                    booksNames.Add((new string[] { "18", "Job", "job", "job" }).ToList());
                    booksNames.Add((new string[] { "19", "Psalm", "psalm", "psa", "Psalms", "psalms", "psal", "pslm", "ps" }).ToList());
                    booksNames.Add((new string[] {"20", "Proverbs", "proverbs", "pro", "prov"}).ToList());
                    booksNames.Add((new string[] {"21", "Ecclesiastes", "ecclesiastes", "ecc", "eccl"}).ToList());
                    booksNames.Add((new string[] {"22", "Song of Songs", "songofsongs", "song of songs", "son", "sos", "Song of Solomon", "song of solomon", "songofsolomon", "song" }).ToList());
                    booksNames.Add((new string[] { "23", "Isaiah", "isaiah", "isa", "isai" }).ToList());
                    booksNames.Add((new string[] { "24", "Jeremiah", "jeremiah", "jer", "jere" }).ToList());
                    booksNames.Add((new string[] { "25", "Lamentations", "lamentations", "lam", "lame" }).ToList());
                    booksNames.Add((new string[] { "26", "Ezekiel", "ezekiel", "eze", "ezek" }).ToList());
	                booksNames.Add((new string[] { "27", "Daniel", "daniel", "dan", "dani"}).ToList());
                    booksNames.Add((new string[] {"28", "Hosea", "hosea", "hos", "hose"}).ToList());
                    booksNames.Add((new string[] {"29", "Joel", "joel", "joe"}).ToList());
	                booksNames.Add((new string[] {"30", "Amos", "amos", "amo"}).ToList());
	                booksNames.Add((new string[] {"31", "Obadiah", "obadiah", "oba", "obad"}).ToList());
                    booksNames.Add((new string[] {"32", "Jonah", "jonah", "jon", "jona"}).ToList());
	                booksNames.Add((new string[] {"33", "Micah", "micah", "mic", "mica"}).ToList());
	                booksNames.Add((new string[] {"34", "Nahum", "nahum", "nah", "nahu"}).ToList());
                    booksNames.Add((new string[] { "35", "Habakkuk", "habakkuk", "hab", "haba" }).ToList());
                    booksNames.Add((new string[] { "36", "Zephaniah", "zephaniah", "zep", "zeph" }).ToList());
	                booksNames.Add((new string[] {"37", "Haggai", "haggai", "hag", "hagg"}).ToList());
	                booksNames.Add((new string[] {"38", "Zechariah", "zechariah", "zec", "zech"}).ToList());
	                booksNames.Add((new string[] {"39", "Malachi", "malachi", "mal", "mala"}).ToList());
	                booksNames.Add((new string[] {"40", "Matthew", "matthew", "mat", "matt"}).ToList());
	                booksNames.Add((new string[] {"41", "Mark", "mark", "mar"}).ToList());
                    booksNames.Add((new string[] { "42", "Luke", "luke", "luk" }).ToList());
                    booksNames.Add((new string[] { "43", "John", "john", "joh" }).ToList());
                    booksNames.Add((new string[] { "44", "Acts", "acts", "act" }).ToList());
                    booksNames.Add((new string[] { "45", "Romans", "romans", "rom", "roma", "roman" }).ToList());
                    booksNames.Add((new string[] { "46", "1 Corinthians", "1corinthians", "1co", "1cor", "corinthians1", "co1", "cor1", "1 corinthians" }).ToList());
                    booksNames.Add((new string[] { "47", "2 Corinthians", "2corinthians", "2co", "2cor", "corinthians2", "co2", "cor2", "2 corinthians" }).ToList());
                    booksNames.Add((new string[] { "48", "Galatians", "galatians", "gal", "galations", "gala", "galat" }).ToList());
                    booksNames.Add((new string[] {"49", "Ephesians", "ephesians", "eph", "ephe"}).ToList());
	                booksNames.Add((new string[] {"50", "Philippians", "philippians", "phil", "phi", "phili"}).ToList());
	                booksNames.Add((new string[] {"51", "Colossians", "colossians", "col", "colo"}).ToList());
                    booksNames.Add((new string[] { "52", "1 Thessalonians", "1thessalonians", "1th", "1the", "thessalonians1", "th1", "the1", "1 thessalonians", "1thess", "1thes" }).ToList());
                    booksNames.Add((new string[] { "53", "2 Thessalonians", "2thessalonians", "2th", "2the", "thessalonians2", "th2", "the2", "2 thessalonians", "2thess", "2thes" }).ToList());
                    booksNames.Add((new string[] { "54", "1 Timothy", "1timothy", "1ti", "1tim", "timothy1", "ti1", "tim1", "1 timothy" }).ToList());
                    booksNames.Add((new string[] { "55", "2 Timothy", "2timothy", "2ti", "2tim", "timothy2", "ti2", "tim2", "2 timothy" }).ToList());
                    booksNames.Add((new string[] { "56", "Titus", "titus", "tit", "titu" }).ToList());
	                booksNames.Add((new string[] {"57", "Philemon", "philemon", "phlm", "phl", "phile"}).ToList());
                    booksNames.Add((new string[] { "58", "Hebrews", "hebrews", "heb", "hebr" }).ToList());
                    booksNames.Add((new string[] { "59", "James", "james", "jam", "jas", "jame", "jams" }).ToList());
                    booksNames.Add((new string[] { "60", "1 Peter", "1peter", "1pe", "1pet", "peter1", "pe1", "pet1", "1 peter" }).ToList());
                    booksNames.Add((new string[] { "61", "2 Peter", "2peter", "2pe", "2pet", "peter2", "pe2", "pet2", "2 peter" }).ToList());
                    booksNames.Add((new string[] { "62", "1 John", "1john", "1jo", "1joh", "john1", "jo1", "joh1", "1 john" }).ToList());
                    booksNames.Add((new string[] { "63", "2 John", "2john", "2jo", "2joh", "john2", "jo2", "joh2", "2 john" }).ToList());
                    booksNames.Add((new string[] { "64", "3 John", "3john", "3jo", "3joh", "john3", "jo3", "joh3", "3 john" }).ToList());
                    booksNames.Add((new string[] {"65", "Jude", "jude", "jud"}).ToList());
                    booksNames.Add((new string[] {"66", "Revelation", "revelation", "rev", "reve"}).ToList());

                    return booksNames;
                }
            }

            /// <summary>
            /// Name and Index are set to empty through their setters, so the getters use the table
            /// until real values arrive.
            /// </summary>
            public Book()
            {
                Chapters = new List<Chapter>();
                Num = 0;
                Name = "";
                Index = "";
            }
            /// <summary>
            /// Gives a book whose Name and Index come from the table row for num.
            /// </summary>
            public Book(int num)
                : this()
            {
                Num = num;
            }
            /// <summary>
            /// Passing an empty name or index keeps the table fallback for that property.
            /// </summary>
            public Book(int num, string name, string index)
                : this(num)
            {
                Name = name;
                Index = index;
            }
        }

        /// <summary>
        /// Num comes from the file; nothing here ties it to the chapter's position in a book's
        /// list.
        /// </summary>
        public class Chapter
        {
            public List<Verse> Verses { get; set; }
            public int Num { get; set; }

            public Chapter()
            {
                Verses = new List<Verse>();
                Num = 0;
            }
            public Chapter(int num)
                : this()
            {
                Num = num;
            }
        }

        /// <summary>
        /// A value type, so adding a Verse to another list, as getPassage does, stores a copy, and
        /// changes to one copy do not reach the other.
        /// </summary>
        public struct Verse
        {
            public string Text { get; set; }
            public int Num { get; set; }

            public Verse(int num, string text)
                : this()
            {
                Text = text;
                Num = num;
            }

            public override string ToString()
            {
                // For example, Num 16 and Text "abc" give "16 abc".
                return Num + " " + Text;
            }

            public string ToString(bool showNum) {
                if (showNum) {
                    return ToString();
                }
                // With showNum false, only the text is returned, without the number.
                return Text;
            }
        }

        /// <summary>
        /// A reference into a Bible kept as two strings. WholeVerse is the full range, and Verse is
        /// either that same range or a subset built from a selection. Both use the tokens book,
        /// start chapter, start verse, end chapter and end verse, separated by ':' or '-', as in
        /// 'John:3:16-3:18'. Verse may add further 'c:v-c:v' ranges after commas.
        /// </summary>
        public class BiblePassage
        {
            public string WholeVerse { get; set; }
            public string Verse { get; set; }
            public Bible Bible { get; set; }
            public string BibleName { get { return Bible.Name; } }
            public string BookName
            {
                get
                {
                    // Only the token before the first ':' or '-' is used, so a book name
                    // containing either character is split there. A name that MatchBook cannot
                    // find is returned as written: 'Foo:1:1-1:2' gives 'Foo'.
                    string[] breakDown = WholeVerse.Split(new char[] { ':', '-' }, StringSplitOptions.RemoveEmptyEntries);
                    int bookNum = Bible.MatchBook(breakDown[0]);
                    if (bookNum == -1)
                    {
                        return breakDown[0];
                    }
                    return Bible.Books[bookNum].Name;
                }
            }

            public BiblePassage(Bible bible, string verse, string wholeVerse = "")
            {
                Verse = verse;
                // An empty or omitted wholeVerse makes the passage cover exactly verse.
                if ( wholeVerse == "" )
                {
                    WholeVerse = Verse;
                }
                else
                {
                    WholeVerse = wholeVerse;
                }
                Bible = bible;
            }
            /// <summary>
            /// Narrows verse to the entries of selection, which are zero-based offsets into the
            /// verses of the range, counted across chapters. Consecutive selected verses merge into
            /// one 'c:v-c:v' section, and sections are joined by commas. If the book is not found,
            /// Verse keeps the whole text.
            /// </summary>
            public BiblePassage(Bible bible, string verse, List<int> selection)
            {
                WholeVerse = verse;
                Bible = bible;
                string newName = "";
                // Splitting on ',' as well still leaves the first five tokens as for a plain
                // range, so only the first range of verse is walked.
                string[] breakDown = verse.Split(new char[] { ':', '-', ',' }, StringSplitOptions.RemoveEmptyEntries);
                int bookNum = Bible.MatchBook(breakDown[0]);
                newName = breakDown[0] + "-";
                if (bookNum == -1)
                {
                    Verse = verse;
                }
                else
                {
                    // consecOffs counts the verses walked since the last selected one: 1 means the
                    // previous verse was selected, and more than 1 means a gap. nameSections
                    // counts the start and end marks written so far. saveI and saveJ hold the
                    // zero-based chapter and verse of the last selected verse.
                    int consecOffs = 0;
                    int i = 0, j = 0;
                    // this will move through all of the verses now
                    int vNumTot = 0;
                    int nameSections = 0;

                    int saveI = 0;
                    int saveJ = 0;

                    // all verses will be added exactly as before - the before and after are Inclusive
                    for (i = Int32.Parse(breakDown[1]) - 1; i <= Int32.Parse(breakDown[3]) - 1; i++)
                    {
                        // if i is the first chapter, use verse value as beggining
                        // otherwise use the entire chapter
                        // same for the last chapter adding the number on the end in place of the full verses
                        for (j = (i == Int32.Parse(breakDown[1]) - 1 ? Int32.Parse(breakDown[2]) - 1 : 0);
                            j < (i == Int32.Parse(breakDown[3]) - 1 ? Int32.Parse(breakDown[4]) : Bible.Books[bookNum].Chapters[i].Verses.Count);
                            j++)
                        {
                            // The loops walk zero-based chapter i and verse j. The first chapter
                            // starts at its start verse, and the last chapter ends after its end
                            // verse, since j < end verse keeps the end inclusive. Chapters in
                            // between run to their Verses.Count, with Chapters indexed by chapter
                            // number minus one. vNumTot numbers the walked verses 0, 1, 2 and so
                            // on.
                            if (selection.Contains(vNumTot))
                            {
                                // The first selected verse opens the first section, with no comma.
                                if (nameSections == 0)
                                {
                                    newName += (i + 1) + ":" + (j + 1);
                                    nameSections++;
                                }
                                else if (consecOffs > 1)
                                {
                                    // A selected verse after a gap opens a new section. A selected
                                    // verse right after another (consecOffs 1) writes nothing and
                                    // extends the open section.
                                    newName += "," + (i + 1) + ":" + (j + 1);
                                    nameSections++;
                                }
                                saveI = i;
                                saveJ = j;

                                consecOffs = 0;
                            }
                            else if (consecOffs == 1 && nameSections > 0)
                            {
                                // The first unselected verse after a selected one closes the open
                                // section at the last selected position.
                                newName += "-" + (saveI + 1) + ":" + (saveJ + 1);
                                nameSections++;
                            }
                            consecOffs++;

                            vNumTot++;
                        }
                    }
                    // An odd count means the last section is still open, which happens when the
                    // selection reaches the end of the range. For WholeVerse 'John:3:16-3:18' and
                    // selection {0, 2}: offset 0 opens 'John-3:16', offset 1 closes it with
                    // '-3:16', offset 2 opens ',3:18', and this step closes it, giving
                    // 'John-3:16-3:16,3:18-3:18'.
                    if ( nameSections % 2 == 1 )
                    {
                        newName += "-" + (saveI + 1) + ":" + (saveJ + 1);
                    }
                }
                // With an empty selection nothing is appended, so Verse is just the book token
                // followed by '-'.
                Verse = newName;
            }

            /// <summary>
            /// GetWholePassage resolves the full range through getPassage, and GetPassage resolves
            /// the possibly narrowed one.
            /// </summary>
            public Bible.Book GetWholePassage()
            {
                return getPassage(WholeVerse);
            }
            public Bible.Book GetPassage()
            {
                return getPassage(Verse);
            }

            /// <summary>
            /// Copies the verses named by a reference string into a new Book that carries the
            /// source book's number, name and index. It returns an empty Book when the book token
            /// is not found. Chapter and verse numbers minus one index Chapters and Verses
            /// directly, so a range past the loaded data throws ArgumentOutOfRangeException.
            /// </summary>
            private Bible.Book getPassage(string verse)
            {
                // assume that we're working in the original bible
                string[] sections = verse.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // Only the first section carries the book token.
                string[] breakDown = sections[0].Split(new char[] { ':', '-' }, StringSplitOptions.RemoveEmptyEntries);
                int bookNum = Bible.MatchBook(breakDown[0]);
                if (bookNum == -1)
                {
                    return new Book();
                }
                Book addBible = new Book(Bible.Books[bookNum].Num, Bible.Books[bookNum].Name, Bible.Books[bookNum].Index);

                for (int s = 0; s < sections.Length; s++)
                {
                    if (s > 0)
                    {
                        // Later sections have no book token, so the first section's book is
                        // prefixed to keep the token positions: '3:18-3:18' becomes
                        // 'John:3:18-3:18', which splits to [John, 3, 18, 3, 18].
                        breakDown = (breakDown[0] + ":" + sections[s]).Split(new char[] { ':', '-' }, StringSplitOptions.RemoveEmptyEntries);
                    }
                    // all verses will be added exactly as before - the before and after are Inclusive
                    for (int i = Int32.Parse(breakDown[1]) - 1; i <= Int32.Parse(breakDown[3]) - 1; i++)
                    {
                        int last = addBible.Chapters.Count - 1;
                        // Reuses the last result chapter when it has the same number.
                        // 'John:3:16-3:16,3:18-3:18' therefore yields one chapter 3 holding verses
                        // 16 and 18, not two chapter 3 entries.
                        Chapter ch = (last >= 0 && addBible.Chapters[last].Num == i + 1) ? addBible.Chapters[last] : new Chapter(i + 1);
                        // if i is the first chapter, use verse value as beggining
                        // otherwise use the entire chapter
                        // same for the last chapter adding the number on the end in place of the full verses
                        for (int j = (i == Int32.Parse(breakDown[1]) - 1 ? Int32.Parse(breakDown[2]) - 1 : 0);
                            j < (i == Int32.Parse(breakDown[3]) - 1 ? Int32.Parse(breakDown[4]) : Bible.Books[bookNum].Chapters[i].Verses.Count);
                            j++)
                        {
                            // j is the zero-based verse position, so verse 16 is Verses[15].
                            ch.Verses.Add(Bible.Books[bookNum].Chapters[i].Verses[j]);
                        }
                        // Contains uses reference equality here, because Chapter does not override
                        // Equals. A reused chapter is therefore not added twice, while a new one
                        // is added.
                        if (!addBible.Chapters.Contains(ch))
                        {
                            addBible.Chapters.Add(ch);
                        }
                    }
                }
                return addBible;
            }

            /// <summary>
            /// For example, BookName 'John' and verses '3:16,18' give 'John 3:16,18'.
            /// </summary>
            public string PassageName { get { return BookName + " " + PassageVerses; } }
            public string WholePassageName { get { return BookName + " " + WholePassageVerses; } }
            public string PassageVerses
            {
                get
                {
                    return BuildVersesName( Verse );
                }
            }
            public string WholePassageVerses {
                get
                {
                    return BuildVersesName(WholeVerse);
                }
            }

            /// <summary>
            /// Turns a reference string into a short chapter:verse label without the book. The
            /// first section has the book as token 0, so its numbers sit at positions 1 to 4. Later
            /// sections have no book, so theirs sit at positions 0 to 3.
            /// </summary>
            public static string BuildVersesName(string verse)
            {
                // Each section needs all its tokens. A first section with fewer than five, such as
                // 'John:3:16', makes the array index throw IndexOutOfRangeException.
                string[] breakDown = verse.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                string[] brokenDown = breakDown[0].Split(new char[] { ':', '-' }, StringSplitOptions.RemoveEmptyEntries);
                string[] brokenDown2;

                string newVersesName;
                // The same chapter and verse give 'c:v', the same chapter only gives 'c:v-v', and
                // anything else gives 'c:v-c:v'. For example, 'John:3:16-3:16' gives '3:16' and
                // 'John:3:16-4:2' gives '3:16-4:2'.
                if ( brokenDown[1] == brokenDown[3] )
                {
                    if (brokenDown[2] == brokenDown[4])
                    {
                        newVersesName = brokenDown[1] + ":" + brokenDown[2];
                    }
                    else
                    {
                        newVersesName = brokenDown[1] + ":" + brokenDown[2] + "-" + brokenDown[4];
                    }
                }
                else
                {
                    newVersesName = brokenDown[1] + ":" + brokenDown[2] + "-" + brokenDown[3] + ":" + brokenDown[4];
                }

                // Despite its name, this holds a chapter number: the start chapter of the previous
                // section, used to drop a repeated chapter.
                string lastVerseNum = brokenDown[1];

                if (breakDown.Length > 1)
                {
                    for (int i = 1; i < breakDown.Length; i++)
                    {
                        brokenDown2 = breakDown[i].Split(new char[] { ':', '-' }, StringSplitOptions.RemoveEmptyEntries);
                        newVersesName += ",";
                        // For a single-chapter section whose chapter equals the previous section's
                        // start chapter, only verse numbers are written. After '3:16', the section
                        // '3:18-3:18' adds ',18' and '3:18-3:20' adds ',18-20'. Otherwise the
                        // chapter is written once, as in ',4:1' or ',4:1-5'.
                        if ( brokenDown2[0] == brokenDown2[2] )
                        {
                            if (brokenDown2[2] == lastVerseNum)
                            {
                                if ( brokenDown2[1] == brokenDown2[3] )
                                    newVersesName += brokenDown2[1];
                                else
                                    newVersesName += brokenDown2[1] + "-" + brokenDown2[3];
                                // no need for CV before - implied
                            }
                            else if (brokenDown2[1] == brokenDown2[3])
                            {
                                // CV after, same CV for V (verse)
                                newVersesName += brokenDown2[0] + ":" + brokenDown2[1];
                            }
                            else
                            {
                                // add only 1 chapter - because they're the same!
                                newVersesName += brokenDown2[0] + ":" + brokenDown2[1] + "-" + brokenDown2[3];
                            }
                        }
                        else
                        {
                            // A section spanning chapters is always written in full, as in
                            // ',4:1-5:3'.
                            newVersesName += brokenDown2[0] + ":" + brokenDown2[1] + "-" + brokenDown2[2] + ":" + brokenDown2[3];
                        }
                        lastVerseNum = brokenDown2[0];
                    }
                }
                
                // For example, 'John-3:16-3:16,3:18-3:18' returns '3:16,18'.
                return newVersesName;
            }
        }
    }
}
