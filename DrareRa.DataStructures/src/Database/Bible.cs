using System;
using System.ComponentModel;
using NLog;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using System.Xml;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Diagnostics;
using DrareRa.PluginAPI;

namespace DrareRa.DataStructures.Database
{
    public class Bible : DatabaseItem
    {
        /// <summary>
        /// Typographic quote marks that cleanXmlFile uses in place of named quote entities.
        /// </summary>
        private const string quoteDoubleLeft = "“";
        private const string quoteDoubleRight = "”";
        private const string quoteSingleLeft = "‘";
        private const string quoteSingleRight = "’";

        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The books of the Bible, keyed by their number.
        /// </summary>
        public Dictionary<int, Book> Books { get; set; }

        /// <summary>
        /// The book with that name's number (Genesis is 1); throws KeyNotFoundException if absent.
        /// </summary>
        public Book this[BookName book] => Books[(int)book];

        private string name = "";
        /// <summary>
        /// Gets the full name of the Bible. For example, King James Bible.
        /// </summary >
        public override string Name //Full name of the bible
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// Sets the full name of the Bible
        /// </summary>
        public void SetName(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Gets an initial-letter based short name for the Bible. For example, KJB for King James Bible.
        /// </summary>
        public string ShortName //An initial-based shortname of the bible, for example kjb
        {
            get
            {
                if (!string.IsNullOrEmpty(shortName))
                    return shortName;
                // A name without spaces is returned as it is. Otherwise the first letter of each
                // word is used: "King James Bible" gives "KJB". Repeated spaces are ignored, and
                // an empty name gives "".
                if (!Name.Contains(" "))
                    return Name;
                return string.Join("", Name.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s[0].ToString()));
            }
        }

        private string shortName = "";
        /// <summary>
        /// Sets a short name for the Bible. For example, KJB for King James Bible.
        /// </summary>
        public void SetShortName(string name)
        {
            shortName = name;   
        }

        /// <summary>
        /// Gets a short name for the Bible. For example, KJB for King James Bible.
        /// </summary>
        public string GetShortName()
        {
            return shortName;
        }

        /// <summary>
        /// Gets a boolean value indicating whether the copyright must be clearly displayed when the text of the Bible is show. 
        /// </summary>
        public bool EnforceCopyright { get; set; }

        public string ID { get; set; } = "";
        /// <summary>
        /// Gets the copyright of the Bible.
        /// </summary>
        public string Copyright { get; set; } = "";

        public string Description { get; set; } = "";

        /// <summary>
        /// The bible file name. For example, KJB.ZEF
        /// </summary>
        public string Filename { get; set; } = "";
        public string Version { get; set; } = "0.0.0.0";

        public int FileSize { get; set; }
        public bool IsPurchased { get; set; }

        public Bible()
        {
            Books = new Dictionary<int, Book>();

            this.name = "";
            this.Filename = "";
        }
        #region Bible Import

        #region Bible Import Supporter Functions
        /// <summary>
        /// Reads the bible files and returns the bible
        /// </summary>
        /// <param name="directory">Directory where the bible resides</param>
        /// <param name="filename">The actual file name of the bible</param>
        public static Bible Read(string directory, string filename)
        {
            // The extension check is case-sensitive, so ".XML" goes to the default branch and
            // throws. directory must end with a path separator, because the path is built by plain
            // concatenation.
            var fileInfo = new System.IO.FileInfo(directory + filename);
            switch (fileInfo.Extension)
            {
                case ".xml":
                    return readXmlBible(XDocument.Load(directory + filename), directory, filename);

                // ".xmm" files are parsed exactly like ".xml" files.
                case ".xmm":
                    return readXmlBible(XDocument.Load(directory + filename), directory, filename);

                case ".zip":
                    return readZipBible(directory, filename);

                default:
                    throw new System.IO.FileFormatException();
            }

        }

        /// <summary>
        /// Reads bibles files in the xml format. Converts the xml file into the series of Bible object.
        /// </summary>
        /// <param name="xmlFile">The xml file to be converted</param>
        /// <param name="directory">The directory in which the xml file resides</param>
        /// <param name="filename">The actual name of the file</param>
        /// <returns>The converted bible</returns>
        private static Bible readXmlBible(XDocument xmlFile, string directory, string filename)
        {
            // The format is decided by the name of the root element. Any other root name causes a
            // FileFormatException.
            foreach (var bibleElement in xmlFile.Elements())
            {
                switch (bibleElement.Name.LocalName)
                {
                    case "XMLBIBLE":
                    case "xmlbible":
                    case "x":
                        return readZefaniaXml(bibleElement, directory, filename);

                    case "bible":
                        return ReadOpenSongBible(bibleElement, directory, filename);
                }
            }
            throw new System.IO.FileFormatException();

        }

        /// <summary>
        /// Reads bibles files in the zip format. Zip bibles are not supported, so this always throws.
        /// </summary>
        /// <param name="directory">The directory in which the xml file resides</param>
        /// <param name="filename">The actual name of the file</param>
        private static Bible readZipBible(string directory, string filename)
        {
            // Opening and inspecting the archive can throw I/O or XML errors before the
            // FileFormatException below is reached.
            getZipType(directory, filename);
            throw new System.IO.FileFormatException();
        }

        /// <summary>
        /// Determines the type of the zip bible
        /// </summary>
        /// <param name="directory">The directory in which the xml file resides</param>
        /// <param name="filename">The actual name of the file</param>
        /// <returns>The tyep of the zip file</returns>
        private static string getZipType(string directory, string filename)
        {
            // The first matching entry decides the type. Each inspected entry is read whole into
            // memory. "" means no known type was found.
            using (var zipStream = new FileStream(directory + filename, FileMode.Open))
            {
                using (var archive = new ZipArchive(zipStream, ZipArchiveMode.Read))
                {
                    foreach (var entry in archive.Entries)
                    {
                        if (entry.FullName.ToLower().EndsWith(".xml"))
                        {
                            using (var xmlStream = entry.Open())
                            {
                                var xml = "";
                                using (var reader = new StreamReader(xmlStream, Encoding.UTF8))
                                {
                                    xml = reader.ReadToEnd();
                                }
                                // The text is cleaned first, because the replaced entity names are
                                // not among the five that XML predefines, and parsing would fail
                                // on them.
                                xml = cleanXmlFile(xml);
                                switch (XDocument.Parse(xml, LoadOptions.PreserveWhitespace).Root.Name.LocalName.ToLower())
                                {
                                    case ("crossway-bible"):
                                        return "crossway-bible";

                                    case ("biblicadocument"):
                                        return "biblicadocument";

                                }
                            }
                        }
                        if (entry.FullName.ToLower().EndsWith(".txt") && entry.FullName.ToLower().EndsWith("_t.txt"))
                        {
                            using (var txtStream = entry.Open())
                            {
                                var xml = "";
                                using (var reader = new StreamReader(txtStream, Encoding.UTF8))
                                {
                                    xml = reader.ReadToEnd();
                                }
                                // A tagged text entry is recognised only by this exact marker at
                                // the very start.
                                if (xml.StartsWith("<ASCII-WIN>"))
                                {
                                    return "biblicadocument-tagged";
                                }
                            }
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Validate the Bible object
        /// </summary>
        private static Bible validate(Bible bible, string filename)
        {
            #region Validate Name
            if (string.IsNullOrEmpty(bible.Name))
                bible.name = filename.Remove(filename.LastIndexOf('.'));
            #endregion

            #region Validate Number of Test and index
            if (bible.Books.Count == 0)
            {
                throw new FileFormatException("Bible contains no books");
            }

            // Maps each book Index to its Num, which is also its key in Books. An empty Index is
            // never recorded.
            var indices = new Dictionary<string, int>();
            foreach (var tempBook in bible.Books.Values)
            {
                // First attempt for a duplicate index: give both books the index of the alias list
                // whose entry matches their lowercased name, and skip any index that is already
                // taken.
                if (indices.ContainsKey(tempBook.Index))
                {
                    //If indexes[book.Index] does not have the Number field set properly, swap with the correct order
                    var wrongIndex = indices[tempBook.Index];
                    indices.Remove(tempBook.Index);
                    var bookNames = Book.BookNames;
                    for (int i = 0; i < bookNames.Count; i++)
                    {
                        if (bookNames[i].Contains(bible.Books[wrongIndex].Name.ToLower()) && !indices.ContainsKey(bookNames[i][3]))
                        {
                            bible.Books[wrongIndex].Index = bookNames[i][3];
                        }
                        if (bookNames[i].Contains(tempBook.Name.ToLower()) && !indices.ContainsKey(bookNames[i][3]))
                        {
                            tempBook.Index = bookNames[i][3];
                        }
                    }
                    if (!String.IsNullOrEmpty(bible.Books[wrongIndex].Index))
                        indices.Add(bible.Books[wrongIndex].Index, wrongIndex);

                }
                // Second attempt: give both books the index of the standard list entry chosen by
                // book number.
                if (indices.ContainsKey(tempBook.Index))
                {
                    //If indexes[book.Index] does not have the Number field set properly, swap with the correct order
                    var wrongIndex = indices[tempBook.Index];
                    indices.Remove(tempBook.Index);
                    var bookNames = Book.BookNames;
                    bible.Books[wrongIndex].Index = bookNames[bible.Books[wrongIndex].Num][3];
                    tempBook.Index = bookNames[tempBook.Num-1][3];
                    if (!String.IsNullOrEmpty(bible.Books[wrongIndex].Index))
                        indices.Add(bible.Books[wrongIndex].Index, wrongIndex);

                }
                // Third attempt: give both books the standard index chosen by the stored key and
                // by the book number.
                if (indices.ContainsKey(tempBook.Index))
                {
                    //If indexes[book.Index] does not have the Number field set properly, swap with the correct order
                    var wrongIndex = indices[tempBook.Index];
                    indices.Remove(tempBook.Index);
                    var bookNames = Book.BookNames;
                    bible.Books[wrongIndex].Index = bookNames[wrongIndex][3];
                    tempBook.Index = bookNames[tempBook.Num][3];
                    if (!String.IsNullOrEmpty(bible.Books[wrongIndex].Index))
                        indices.Add(bible.Books[wrongIndex].Index, wrongIndex);

                }
                // If all three attempts still leave a duplicate, loading fails with a
                // FormatException.
                if (indices.ContainsKey(tempBook.Index))
                {
                    //If all else fails throw an exepction
                    throw new FormatException(String.Format("Multiple books with the index '{0}'", tempBook.Index));
                }
                if (!String.IsNullOrEmpty(tempBook.Index))
                    indices.Add(tempBook.Index, tempBook.Num);

            }
            #endregion

            return bible;
        }

        /// <summary>
        /// Returns a book number, or 0 when nothing matches. This Bible's own names, indices and
        /// numbers are tried first, and the comparison is exact and case-sensitive. The standard
        /// list is used only after that.
        /// </summary>
        public int MatchBook(string name)
        {
            foreach (Book book in this.Books.Values)
            {
                if (book.Name == name || book.Index == name || book.Num.ToString() == name)
                    return book.Num;
            }
            return Bible.matchBook(name);
        }

        /// <summary>
        /// Tries to match the verse text with a number in Bible's book, depending on the text of the book.
        /// The text has to exactly match with a book name in the index
        /// </summary>
        private static int matchBook(string name)
        {
            var bookNames = Book.BookNames;
            for (int i = 0; i < bookNames.Count; i++)
            {
                if (bookNames[i].Contains(name))
                    return i + 1;
            }
            return 0;
        }

        #endregion

        #region Plugin Bible Convert
        /// <summary>
        /// Creates a bible from a plugin bible
        /// </summary>
        public static Bible FromPluginBible(PluginBible plugin)
        {
            Bible bible = new Bible();
            bible.SetName(plugin.Name);
            bible.SetShortName(plugin.ShortName);

            bible.Copyright = plugin.Copyright;
            bible.Description = plugin.Description;
            bible.EnforceCopyright = plugin.EnforceCopyright;


            foreach (PluginBible.Book b in plugin.Books)
            {
                Book book = new Book(b.Num, b.Name, b.Index);

                foreach (PluginBible.Chapter c in b.Chapters)
                {
                    Chapter chapter = new Chapter(c.Num);

                    foreach (PluginBible.Verse v in c.Verses)
                    {
                        Verse verse = new Verse(v.Num);
                        verse.Text = v.Text;
                        chapter.Verses.Add(verse.Num, verse);
                    }
                    book.Chapters.Add(chapter.Num, chapter);
                }
                bible.Books.Add(book.Num, book);
            }
            return bible;
        }
        #endregion

        #region OpenSong XML Bible Format

        /// <summary>
        /// Reads the OpenSong bible files and returns the bible
        /// </summary>
        /// <param name="directory">Directory where the bible resides</param>
        /// <param name="filename">The actual file name of the bible</param>
        public static Bible ReadOpenSongBible(XElement element, string directory, string filename)
        {
            // FileSize is in whole KiB, rounded down: 1500 bytes gives 1. The name starts out as
            // the filename without its extension, and a "translation" or "name" attribute replaces
            // it.
            var bible = new Bible() { Filename = filename, FileSize = (int)(new System.IO.FileInfo(directory + filename).Length / 1024), ID = filename };
            bible.name = filename.Remove(filename.LastIndexOf('.'));

            String localName;
            #region Read the attributes
            foreach (XAttribute att in element.Attributes())
            {
                localName = att.Name.LocalName;
                switch (localName)
                {
                    case ("translation"):
                    case ("name"):
                        bible.name = att.Value;
                        break;
                }
            }
            #endregion

            #region Read the content
            foreach (var bookElement in element.Elements())
            {
                localName = bookElement.Name.LocalName;
                switch (localName)
                {
                    case ("b"):
                    case ("book"):

                        var bookName = "";
                        var bookNumber = 0;
                        #region Parse the attributes
                        foreach (XAttribute att in bookElement.Attributes())
                        {
                            switch (att.Name.LocalName)
                            {
                                case ("n"):
                                case ("name"):
                                    bookName = att.Value;
                                    var bookNames = Book.BookNames;
                                    // Every alias list is checked. If more than one list contains
                                    // the name, the last match sets the number.
                                    for (int i = 0; i < bookNames.Count; i++)
                                    {
                                        if (bookNames[i].Contains(att.Value.ToLower()))
                                            bookNumber = i + 1;
                                    }

                                    // An unrecognised book name takes the next free position by
                                    // count. That number can clash with a recognised book read
                                    // later, and the clash is then reported as a duplicate book.
                                    if (bookNumber == 0)
                                    {
                                        bookNumber = bible.Books.Count + 1;
                                    }
                                    break;
                            }

                        }
                        #endregion 
                        var book = new Book(bookNumber) { Name = bookName };
                        foreach (var chapterElement in bookElement.Elements())
                        {
                            switch (chapterElement.Name.LocalName)
                            {
                                case ("c"):
                                case ("chapter"):

                                    var chapterNumber = 0;
                                    #region Parse the attributes
                                    foreach (XAttribute att in chapterElement.Attributes())
                                    {
                                        switch (att.Name.LocalName)
                                        {
                                            case ("n"):
                                            case ("number"):
                                                // A chapter or verse with no number attribute gets
                                                // 0. A non-numeric value throws FormatException from
                                                // Int32.Parse.
                                                chapterNumber = Int32.Parse(att.Value);
                                                break;
                                        }

                                    }
                                    #endregion

                                    var chapter = new Chapter(chapterNumber);


                                    foreach (var verseElement in chapterElement.Elements())
                                    {
                                        switch (verseElement.Name.LocalName)
                                        {
                                            case ("v"):
                                            case ("verse"):

                                                var verseNumber = 0;
                                                #region Parse the attributes
                                                foreach (XAttribute att in verseElement.Attributes())
                                                {
                                                    switch (att.Name.LocalName)
                                                    {
                                                        case ("n"):
                                                        case ("number"):
                                                            verseNumber = Int32.Parse(att.Value);
                                                            break;
                                                    }

                                                }
                                                #endregion

                                                var verse = new Verse(verseNumber);
                                                // Value joins all nested text, so markup inside a
                                                // verse is flattened.
                                                verse.Text = verseElement.Value;

                                                if (chapter.Verses.ContainsKey(verse.Num))
                                                {
                                                    throw new FormatException("Two verses with the same number found in this chapter");
                                                }
                                                chapter.Verses.Add(verse.Num, verse);
                                                break;
                                        }
                                    }

                                    if (book.Chapters.ContainsKey(chapter.Num))
                                    {
                                        throw new FormatException("Two chapters with the same number found in this book");
                                    }
                                    book.Chapters.Add(chapter.Num, chapter);
                                    break;
                            }
                        }

                        if (bible.Books.ContainsKey(book.Num))
                        {
                            throw new FormatException("Two books with the same number found in this bible");
                        }
                        bible.Books.Add(book.Num, book);
                        break;
                }


            }
            #endregion

            bible = validate(bible, filename);
            return bible;
        }
        #endregion

        #region Zefania XML bible format
        /// <summary>
        /// Removes line breaks and tabs from the string and replaces named entities with their characters.
        /// </summary>
        /// <param name="file">String to be parsed</param>
        /// <returns>Parsed string without any newline or tab</returns>
        private static string cleanXmlFile(string file)
        {
            // Line breaks are removed rather than turned into spaces, so text split across source
            // lines is joined directly. The ellipsis forms use non-breaking spaces so the dots
            // stay together when text wraps. "&ellipsis;" cannot match inside "&ellipsis4;",
            // because the digit comes before the semicolon.
            return file.Replace("\n", "")
                .Replace("\r", "")
                .Replace("\t", "")
                .Replace("&emdash;", "—")
                .Replace("&endash;", "–")
                .Replace("&ldblquot", quoteDoubleLeft)
                .Replace("&rdblquot;", quoteDoubleRight)
                .Replace("&lquot;", quoteSingleLeft)
                .Replace("&rquot;", quoteSingleRight)
                .Replace("&apos;", "'")
                .Replace("&ellipsis;", "\u00A0.\u00A0.\u00A0.")
                .Replace("&ellipsis4;", ".\u00A0.\u00A0.\u00A0.")
                .Replace("&emacron;", "ē");
        }

        /// <summary>
        /// Reads the Zefania File (as an XElement) and returns the bible.
        /// </summary>
        /// <param name="bibleElement">The XML element that contains the zeafnia file.</param>
        /// <param name="directory">The directory where the file resides</param>
        /// <param name="filename">The name of the file</param>
        private static Bible readZefaniaXml(XElement bibleElement, string directory, string filename)
        {
            // The Zefania reader sets the short name straight from "identifier", which replaces
            // the initials that ShortName would otherwise derive.
            var bible = new Bible() { Filename = filename, FileSize = (int)(new System.IO.FileInfo(directory + filename).Length / 1024), ID = filename };
            #region Load Bible Header
            foreach (XAttribute att in bibleElement.Attributes())
            {
                if (att.Name.LocalName.ToLower() == "version")
                {
                    bible.Version = att.Value;
                }
            }
            foreach (var node in bibleElement.Elements())
            {
                // Zefania element names are accepted in uppercase, lowercase or abbreviated form.
                // Other elements are ignored.
                switch (node.Name.LocalName)
                {
                    case ("information"):
                    case ("INFORMATION"):
                    case ("i"):
                        foreach (var subnode in node.Elements())
                        {
                            switch (subnode.Name.LocalName)
                            {
                                case ("title"):
                                    bible.name = subnode.Value;
                                    break;
                                case ("rights"):
                                    bible.Copyright = subnode.Value;
                                    break;
                                case ("description"):
                                    bible.Description = subnode.Value;
                                    break;
                                case ("identifier"):
                                    bible.shortName = subnode.Value;
                                    break;

                            }
                        }
                        break;
                    case ("biblebook"):
                    case ("BIBLEBOOK"):
                    case ("b"):
                        var book = zefaniaConvertBookElement(node);
                        if (bible.Books.ContainsKey(book.Num))
                        {
                            throw new FormatException("Two books with the same number found in this bible");
                        }
                        bible.Books.Add(book.Num, book);
                        break;
                }
            }

            #endregion


            #region Validation

            bible = validate(bible, filename);


            #endregion

            return bible;
        }


        /// <summary>
        /// Convert the element (an XElement) into the series of Book objects (that includes somes Chapter and Verse objects).
        /// </summary>
        private static Book zefaniaConvertBookElement(XElement bookElement)
        {
            #region Load Book Attributes
            var number = 0;
            var bookName = "";
            var shortName = "";
            foreach (XAttribute att in bookElement.Attributes())
            {
                switch (att.Name.LocalName)
                {
                    case ("bnumber"):
                        number = Int32.Parse(att.Value);
                        break;
                    case ("bname"):
                        bookName = att.Value;
                        break;
                    case ("bsname"):
                        shortName = att.Value.ToLower();
                        break;
                }
            }
            // bsname is lowercased so that it can be compared with the lowercase aliases. An empty
            // bsname falls back to the standard index.
            var book = new Book(number, bookName, shortName); ;
            #endregion
            logger.Debug("Importing chapters from {bookName}", bookName);
            #region Load all the chapters
            foreach (var node in bookElement.Elements())
            {
                switch (node.Name.LocalName)
                {
                    case ("CHAPTER"):
                    case ("chapter"):
                    case ("c"):
                        var chapter = zefaniaConvertChapterElement(node);
                        if (book.Chapters.ContainsKey(chapter.Num))
                        {
                            throw new FormatException("Two verses with the same number found in this chapter");
                        }
                        book.Chapters.Add(chapter.Num, chapter);
                        break;
                }

            }
            #endregion
            return book;
        }


        /// <summary>
        /// Convert the element (an XElement) into the series of Chapter object (including the Verse objects).
        /// </summary>
        private static Chapter zefaniaConvertChapterElement(XElement chapterElement)
        {
            #region Load Chapter Attributes
            var number = 0;
            foreach (XAttribute attribute in chapterElement.Attributes())
            {
                if (attribute.Name.LocalName == "cnumber")
                {
                    number = Int32.Parse(attribute.Value);
                }
            }
            var chapter = new Chapter(number);
            #endregion
            #region Parse child nodes
            foreach (var child in chapterElement.Elements())
            {
                switch (child.Name.LocalName)
                {
                    case ("VERS"):
                    case ("vers"):
                    case ("v"):
                        var verse = zefaniaConvertVerseElement(child);
                        if (chapter.Verses.ContainsKey(verse.Num))
                        {
                            throw new FormatException
                                    ("Two verses with the same number found in this bible (Chapter:" + number.ToString()
                                    + ", Verse:" + verse.Num.ToString() + ")");
                        }
                        chapter.Verses.Add(verse.Num, verse);
                        break;
                    // Captions, media, prologs and remarks are skipped, so they never appear in
                    // verse text.
                    case ("CAPTION"):
                    case ("caption"):
                    case ("ca"):
                    case ("MEDIA"):
                    case ("media"):
                    case ("m"):
                    case ("PROLOG"):
                    case ("prolog"):
                    case ("p"):
                    case ("REMARK"):
                    case ("remark"):
                    case ("r"):
                        break;

                }
            }
            #endregion

            return chapter;
        }


        /// <summary>
        /// Convert the element (an XElement) into a series of Verse objects.
        /// </summary>
        private static Verse zefaniaConvertVerseElement(XElement verseElement)
        {
            #region Load Verse Attributes
            var number = 0;
            foreach (XAttribute attribute in verseElement.Attributes())
            {
                switch (attribute.Name.LocalName)
                {
                    case ("vnumber"):
                    case ("v"):
                        number = Int32.Parse(attribute.Value);
                        break;
                }
            }
            #endregion
            #region Parse child nodes
            // A verse with no vnumber or v attribute gets number 0. A second such verse in the
            // same chapter is reported as a duplicate.
            return new Verse(number) { Text = zefaniaNodeItemsToString(verseElement.Nodes()) };
            #endregion
        }


        /// <summary>
        /// Loop through the elements of the node searching for elements that need to be formated. 
        /// For example br and style elements.
        /// </summary>
        private static string zefaniaNodeItemsToString(IEnumerable<XNode> nodes)
        {
            var returnString = "";
            foreach (var node in nodes)
            {
                switch (node.NodeType)
                {
                    case (XmlNodeType.Element):
                        var element = node as XElement;
                        switch (element.Name.LocalName)
                        {
                            case ("BR"):
                            case ("br"):
                                returnString += zefaniaBreakToString(element);
                                break;

                            case ("s"):
                            case ("st"):
                            case ("STYLE"):
                            case ("style"):
                                returnString += zefaniaStyleToString(element);
                                break;

                            case ("g"):
                            case ("gr"):
                            case ("GRAM"):
                            case ("gram"):
                                returnString += zefaniaNodeItemsToString(element.Nodes());
                                break;

                            case ("n"):
                            case ("NOTE"):
                            case ("note"):
                                break;

                            case ("XREF"):
                            case ("xref"):
                            case ("xr"):
                                break;

                            case ("SUP"):
                                returnString += zefaniaNodeItemsToString(element.Nodes());
                                break;

                            case ("DIV"):
                            case ("div"):
                                returnString += zefaniaNodeItemsToString(element.Nodes());
                                break;

                        }
                        break;
                    case (XmlNodeType.Text):
                        returnString += (node as XText).Value;
                        break;
                }
            }
            // A single pass: a period followed by two spaces keeps two spaces, and other double
            // spaces become one. For example, "end.  Next" stays as it is and "a  b" becomes "a
            // b". Four spaces in a row become two.
            returnString = returnString.Replace(".  ", ".   ").Replace("  ", " ");
            return returnString;
        }

        /// <summary>
        /// Converts styles in the Zefania format to DrareRa's version 3.2 string.
        /// </summary>
        private static string zefaniaStyleToString(XElement styleElement)
        {
            foreach (XAttribute attribute in styleElement.Attributes())
            {
                switch (attribute.Name.LocalName)
                {
                    case ("css"):
                    case ("fs"):
                    case ("id"):
                        break;
                }
            }
            return zefaniaNodeItemsToString(styleElement.Nodes());
        }


        /// <summary>
        /// Converts break elements in the Zefania format to DrareRa's version 3.2 string.
        /// </summary>
        private static string zefaniaBreakToString(XElement elementInVerse)
        {
            var stringToAppend = Environment.NewLine;
            var multiplyNumber = 1;
            foreach (var attribute in elementInVerse.Attributes())
            {
                switch (attribute.Name.LocalName)
                {
                    case ("art"):
                        switch (attribute.Value)
                        {
                            case ("x-p"):
                                stringToAppend = Environment.NewLine + Environment.NewLine;
                                break;

                            case ("x-nl"):
                            default:
                                stringToAppend = Environment.NewLine;
                                break;
                        }
                        break;
                    case ("count"):
                        multiplyNumber = Int32.Parse(attribute.Value);
                        break;
                }
            }
            var returnString = "";
            for (int i = 0; i < multiplyNumber; i++)
            {
                returnString += stringToAppend;
            }
            return returnString;
        }
        #endregion
        #region Bible Passage
        /// <summary>
        /// Represents a portion of a Bible book. 
        /// Passage can have any number of verses.
        /// </summary>
        public class LegacyBiblePassage
        {

            /// <summary>
            /// The verses without selections. For example, if a verse 1:1-7:1 only contained 1:1-2:4 and 7:1, WholeVerse would contain 1:1-7:1.
            /// </summary>
            public string WholeVerse { get; set; }
            /// <summary>
            /// All or selected number of verses.
            /// </summary>
            public string Verse { get; set; }

            /// <summary>
            /// The Bible containing the verses.
            /// </summary>
            public Bible Bible { get; set; }
            public string BibleName { get { return Bible.Name; } }
            public string BibleShortName { get { return Bible.ShortName; } }

            /// <summary>
            /// Gets the name of the book as given by the Bible, or the first part of the verse if no book matches.
            /// </summary>
            public string BookName
            {
                // The book part is whatever comes before the first ':' or '-'.
                get
                {
                    var bits = this.WholeVerse.Split(new char [] {':', '-'}, StringSplitOptions.RemoveEmptyEntries);
                    if (bits.Count() == 0)
                    {
                        return "";
                    }
                    int bookNumber = this.Bible.MatchBook(bits[0]);
                    // The range check assumes book keys run from 1 to Count. A Bible with gaps in
                    // its numbering can pass this test and still miss in the indexer.
                    if (this.Bible.Books.Count >= bookNumber && bookNumber > 0)
                    {
                        return this.Bible.Books[bookNumber].Name;
                    }
                    // When no book matches, the raw text from the reference is shown instead.
                    return bits[0];
                }
            }

            /// <summary>
            /// Creates a new Bible passage, seeting the verse and Bible that contains the passage.
            /// </summary>
            /// <param name="bible"></param>
            /// <param name="verse"></param>
            /// <param name="wholeVerse"></param>
            public LegacyBiblePassage(Bible bible, string verse, string wholeVerse = "")
            {
                this.Verse = verse;
                // An empty wholeVerse means the passage starts fully selected, with WholeVerse
                // equal to Verse.
                if (wholeVerse == "")
                {
                    this.WholeVerse = this.Verse;
                }
                else
                {
                    this.WholeVerse = wholeVerse;
                }
                this.Bible = bible;
            }

            /// <summary>
            /// Rewrites Verse as a list of ranges picked from WholeVerse. WholeVerse must look like
            /// "book-chapter:verse-chapter:verse", which splits into five parts. Each entry in
            /// selection is a zero-based position counted only over verses that exist in that
            /// range, not a verse number. An empty selection, or a book that MatchBook cannot find,
            /// returns early and leaves Verse unchanged.
            /// </summary>
            public void SelectVerses(List<int> selection)
            {
                var newVerse = "";
                var verses = this.WholeVerse.Split(new char[] { ':', '-', ',' }, StringSplitOptions.RemoveEmptyEntries);
                var bookNumber = this.Bible.MatchBook(verses[0]);
                newVerse = verses[0] + "-";
                if (bookNumber == 0 || selection.Count == 0)
                {
                    return;
                }
                #region Figure out new verse.
                var skipped = 0;
                var chapter = 0;
                var verse = 0;
                var fullVerse = 0;
                var versesCount = 0;
                var lastC = 0;
                var lastV = 0;

                // Worked example: WholeVerse "John-3:16-3:18" with selection {0,2} gives
                // "John-3:16-3:16,3:18-3:18", and {0,1,2} gives "John-3:16-3:18". A run of
                // neighbouring selected verses writes only its start; the end is written when the
                // first unselected verse follows it, or after the loop.
                chapter = Int32.Parse(verses[1]);
                for (; chapter <= Int32.Parse(verses[3]); chapter++)
                {
                    if (this.Bible.Books[bookNumber].Chapters.ContainsKey(chapter))
                    {

                        // Every chapter after the first starts its scan at verse 0, so a verse
                        // keyed 0 is included if the chapter has one.
                        verse = (chapter == Int32.Parse(verses[1])) ? Int32.Parse(verses[2]) : 0;
                        // In every chapter but the last, the scan ends at the key of the last
                        // inserted verse. This relies on verses being added in ascending order.
                        for (; verse <= ((chapter == Int32.Parse(verses[3])) ? Int32.Parse(verses[4]) : this.Bible.Books[bookNumber].Chapters[chapter].Verses.Last().Key); verse++)
                        {
                            // fullVerse only advances on verses that exist, so selection positions
                            // skip over gaps in the numbering.
                            if (this.Bible.Books[bookNumber].Chapters[chapter].Verses.ContainsKey(verse)) //this check makes sure that not every verse in the bible has to be included in the outline.
                            {
                                // skipped counts the verses seen since the last selected one. A
                                // value of 1 means the verse just before was selected, so the open
                                // run must be closed before anything else is written.
                                if (selection.Contains(fullVerse))
                                {
                                    //if the next verse is selected and it hasn't been indicated yet
                                    if (versesCount == 0)
                                    {
                                        newVerse += chapter.ToString() + ":" + verse.ToString();
                                        versesCount++;
                                    }
                                    //if the verse has been skipped 
                                    else if (skipped > 1)
                                    {
                                        newVerse += "," + chapter.ToString() + ":" + verse.ToString();
                                        versesCount++;
                                    }
                                    lastC = chapter;
                                    lastV = verse;
                                    skipped = 0;
                                }
                                //if the next verse is not selected and it's not the first verse
                                else if (skipped == 1 && versesCount > 0)
                                {
                                    newVerse += "-" + lastC.ToString() + ":" + lastV.ToString();
                                    versesCount++;
                                }
                                skipped++;
                                fullVerse++;
                            }
                        }
                    }
                }
                //If there are an odd number of verses selected, one more must be added the the find verse so that the closing dash has an open dash and is not counted into 4.
                //For example, 1:1-2:2-2:3 is more than 4 therefore counts to a val verse number. 1:1-2:2 has 4, therefor does not produce error
                if (versesCount % 2 == 1)
                    newVerse += "-" + lastC.ToString() + ":" + lastV.ToString();
                #endregion
                this.Verse = newVerse;
            }

            /// <summary>
            /// Returns a Book that only contains the whole passage
            /// </summary>
            public Book GetWholePassage()
            {
                return getPassage(WholeVerse);
            }

            /// <summary>
            /// Returns a Book that only contains the passage
            /// </summary>
            public Book GetPassage()
            {
                return getPassage(this.Verse);
            }

            /// <summary>
            /// Converts the final verse in the form of a string into a Book Object
            /// </summary>
            /// <param name="verse"></param>
            private Book getPassage(string verse)
            {
                try
                {
                    // Splits only on the first dash, so dashes inside the chapter and verse part
                    // stay for the segment split below.
                    var verses = verse.Split(new char[] { '-' }, 2, StringSplitOptions.RemoveEmptyEntries);
                    var currentChapter = 0;
                    var bookNumber = this.Bible.MatchBook(verses[0]); ;
                    if (bookNumber == 0)
                    {
                        return new Book(0);
                    }
                    // Every comma segment must split into four parts on ':' and '-': start
                    // chapter, start verse, end chapter, end verse.
                    verses = verses[1].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    var bookPassage = new Book(this.Bible.Books[bookNumber].Num, this.Bible.Books[bookNumber].Name, this.Bible.Books[bookNumber].Index);
                    Chapter chapterPassage = null;
                    for (int i = 0; i < verses.Length; i++)
                    {
                        var verseBits = verses[i].Split(new char[] { ':', '-' }, StringSplitOptions.RemoveEmptyEntries);
                        for (int chapter = Int32.Parse(verseBits[0]); chapter <= Int32.Parse(verseBits[2]); chapter++)
                        {
                            // A segment that stays in the current chapter keeps adding to the same
                            // chapterPassage. A chapter is stored only when a higher chapter
                            // starts, or after the loop.
                            if (chapter > currentChapter)
                            {
                                if (chapterPassage != null)
                                {
                                    bookPassage.Chapters.Add(chapterPassage.Num, chapterPassage);
                                }
                                chapterPassage = new Chapter(chapter);
                                currentChapter = chapter;
                            }
                            // For every chapter but the last, the range runs up to the chapter's
                            // verse count. Together with the start at 0 for later chapters, this
                            // assumes verse numbers follow the chapter's count. A verse number
                            // with no entry is skipped.
                            for (int verseNum = (chapter == Int32.Parse(verseBits[0])) ? Int32.Parse(verseBits[1]) : 0; verseNum <= ((chapter == Int32.Parse(verseBits[2])) ? Int32.Parse(verseBits[3]) : this.Bible.Books[bookNumber].Chapters[chapter].Verses.Count); verseNum++)
                            {
                                if (this.Bible.Books[bookNumber].Chapters[chapter].Verses.ContainsKey(verseNum))
                                    chapterPassage.Verses.Add(verseNum, this.Bible.Books[bookNumber].Chapters[chapter].Verses[verseNum]);
                            }
                        }
                    }
                    if (chapterPassage != null)
                    {
                        bookPassage.Chapters.Add(chapterPassage.Num, chapterPassage);
                    }
                    return bookPassage;

                }
                catch (IndexOutOfRangeException)
                {
                    Bible.logger.Error("Bible passage out of range {verse}", verse);
                    return new Book(0);
                }

            }

            /// <summary>
            /// Returns the text of the first verse of the passage
            /// </summary>
            public string FirstVerse
            {
                // Builds the whole passage on every read. It returns "" when the passage is empty
                // or could not be resolved.
                get
                {
                    var passage = this.GetPassage();
                    if (passage.Chapters.Count > 0 && passage.Chapters.First().Value.Verses.Count > 0)
                        return passage.Chapters.First().Value.Verses.First().Value.Text;
                    return "";
                }
            }

            public string PassageName
            {
                get { return BookName + " " + PassageVerses; }
            }
            public string WholePassageName
            {
                get { return BookName + " " + WholePassageVerses; }
            }

            /// <summary>
            /// Gets the verse without the Book
            /// </summary>
            public string PassageVerses
            {
                get
                {
                    return BuildVersesName(Verse);
                }
            }
            public string WholePassageVerses
            {
                get
                {
                    return BuildVersesName(WholeVerse);
                }
            }
            /// <summary>
            /// Builds a display reference without the book name. The first segment must split into
            /// five parts, including the book, and later segments into four. Examples:
            /// "John-3:16-3:18" becomes "3:16-18", and "John-3:16-3:16,3:18-3:18" becomes
            /// "3:16,18". A book name that itself contains ':' or '-' changes the part count and
            /// causes an ArgumentException.
            /// </summary>
            public static string BuildVersesName(string verse)
            {
                var verses = verse.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (verses.Count() == 0)
                {
                    return "";
                }
                var firstBits = verses[0].Split(new char[] { ':', '-' }, StringSplitOptions.RemoveEmptyEntries);
                if (firstBits.Length != 5) //should always be 5
                {
                    throw new ArgumentException("Bible verse is not in a valid format: " + verse, "verse");
                }
                string name;
                // The chapter is written only once when the range stays in one chapter. A range of
                // a single verse collapses to "chapter:verse".
                if (firstBits[1] == firstBits[3])
                {
                    if (firstBits[2] == firstBits[4])
                    {
                        name = firstBits[1] + ":" + firstBits[2];
                    }
                    else
                    {
                        name = firstBits[1] + ":" + firstBits[2] + "-" + firstBits[4];
                    }
                }
                else
                {
                    name = firstBits[1] + ":" + firstBits[2] + "-" + firstBits[3] + ":" + firstBits[4];
                }
                var currentChapter = firstBits[1];
                if (verses.Length > 1)
                {
                    for (int i = 1; i < verses.Length; i++)
                    {
                        string[] bits = verses[i].Split(new char[] { ':', '-' }, StringSplitOptions.RemoveEmptyEntries);
                        name += ",";
                        if (bits.Length != 4) //should always be 4
                        {
                            throw new ArgumentException("Bible verse is not in a valid format: " + verse, "verse");
                        }
                        if (bits[0] == bits[2])
                        {
                            // Later segments leave out the chapter when it matches the previous
                            // segment's chapter. For example, ",18" follows "3:16".
                            if (bits[2] == currentChapter)
                            {
                                if (bits[1] == bits[3])
                                {
                                    name += bits[1];
                                }
                                else
                                {
                                    name += bits[1] + "-" + bits[3];
                                }
                            }
                            else
                            {
                                if (bits[1] == bits[3])
                                {
                                    name += bits[0] + ":" + bits[1];
                                }
                                else
                                {
                                    name += bits[0] + ":" + bits[1] + "-" + bits[3];
                                }
                            }
                        }
                        else
                        {
                            name += bits[0] + ":" + bits[1] + "-" + bits[2] + ":" + bits[3];
                        }
                        // This tracks the start chapter of the segment just written, which the
                        // next segment is compared against.
                        currentChapter = bits[0];
                    }
                }
                return name;
            }
        }
        #endregion

        #region Bible Classes
        /// <summary>
        /// Represents a Bible book. 
        /// For example, Mathew, etc..
        /// </summary>
        public class Book
        {
            /// <summary>
            /// List of chapters
            /// </summary>
            public Dictionary<int, Chapter> Chapters { get; set; }

            public Chapter this[int chapter] => Chapters[chapter];

            /// <summary>
            /// Represents the number of the book
            /// </summary>
            public int Num { get; private set; }

            private string name = "";
            /// <summary>
            /// The name of the book. The name is the same as the name specified in BookNames list at the index specified by num - 1.
            /// Setting name to something not empty overwrites this, thus the book name will no longer get the name from the list but rather from the set value.
            /// </summary>
            public string Name //Full name of the book
            {
                // An empty stored name falls back to the standard display name for Num. With no
                // stored name, a Num outside 1 to 66 throws IndexOutOfRangeException, so reading
                // Name on a Book(0) throws.
                get
                {
                    if (String.IsNullOrEmpty(name))
                    {
                        if (Num > 0 && Num <= Book.BookNames.Count)
                        {
                            return Book.BookNames[Num - 1][1];
                        }
                        else
                        {
                            throw new IndexOutOfRangeException("Bible book number out of range: " + Num.ToString());
                        }
                    }
                    return name;
                }
                set
                {
                    name = value;
                }
            }

            private string index;
            /// <summary>
            /// The index of the book. The index is the same as the index specified in BookNames list at the index specified by num - 1.
            /// Setting name to something not empty overwrites this, thus the book index will no longer get the name from the list but rather from the set value.
            /// </summary>
            public string Index //A short version of the name of the book, for example 1cor
            {
                // The same fallback as Name, but using position 3 of the list. Assigning "" brings
                // the fallback back.
                get
                {
                    if (String.IsNullOrEmpty(index))
                    {
                        if (Num > 0 && Num <= Book.BookNames.Count)
                        {
                            return Book.BookNames[Num - 1][3];
                        }
                        else
                        {
                            throw new IndexOutOfRangeException("Bible book number out of range: " + Num.ToString());
                        }
                    }
                    return index;
                }
                set
                {
                    index = value;
                }
            }
            /// <summary>
            /// A collection of lists of strings, one for every bible book. 
            /// Every list contains the number, the full name, and the lowercase names and abbreviations of the book; the fourth item is its index. 
            /// The list is arranged in canonical order, 
            /// thus, there are 39 Old Testament books followed by 27 New Testament Books. 
            /// </summary>
            public static List<List<String>> BookNames
            {
                // A new list is built on every read, so callers keep it in a local variable inside
                // loops. Position 0 is the number and position 1 is the display name. Position 3
                // is the index that validation and the Index fallback use. Every list has at least
                // four entries.
                get
                {
                    return new List<List<string>>
                    {
                        new List<string>{"1" , "Genesis" , "genesis" , "gen"},
                        new List<string>{"2" , "Exodus" , "exodus" , "exo", "exod"},
                        new List<string>{"3" , "Leviticus" , "leviticus" , "lev" , "levi"},
                        new List<string>{"4" , "Numbers" , "numbers" , "num" , "numb"},
                        new List<string>{"5" , "Deuteronomy" , "deuteronomy" , "deu" , "deut"},

                        new List<string>{"6" , "Joshua" , "joshua" , "jos" , "josh"},
                        new List<string>{"7" , "Judges" , "judges" , "jug", "judg"},
                        new List<string>{"8" , "Ruth" , "ruth" , "rut"},
                        new List<string>{"9" , "1 Samuel" , "1samuel" , "1sa" , "1sam", "samuel1" , "sa1" , "sam1" , "1 samuel"},
                        new List<string>{"10" , "2 Samuel" , "2samuel" , "2sa" , "2sam", "samuel2" , "sa2" , "sam2" , "2 samuel"},
                        new List<string>{"11" , "1 Kings" , "1kings" , "1ki" , "1kin", "kings1" , "ki1" , "kin1" , "1 kings", "1kgs"},
                        new List<string>{"12" , "2 Kings" , "2kings" , "2ki" , "2kin", "kings2" , "ki2" , "kin2" , "2 kings", "2kgs"},
                        new List<string>{"13" , "1 Chronicles" , "1chronicles" , "1ch" , "1chr", "chronicles1" , "ch1" , "chr1" , "1 chronicles"},
                        new List<string>{"14" , "2 Chronicles" , "2chronicles" , "2ch" , "2chr", "chronicles2" , "ch2" , "chr2" , "2 chronicles"},
                        new List<string>{"15" , "Ezra" , "ezra" , "ezr"},
                        new List<string>{"16" , "Nehemiah" , "nehemiah" , "neh", "nehe"},
                        new List<string>{"17" , "Esther" , "esther" , "est", "esth"},
                        new List<string>{"18" , "Job" , "job" , "job"},
                        new List<string>{"19" , "Psalm" , "psalm" , "psa" , "Psalms" , "psalms" , "psal" , "pslm" , "ps"},

                        new List<string>{"20" , "Proverbs", "proverbs" , "pro" , "prov"},
                        new List<string>{"21" , "Ecclesiastes" , "ecclesiastes" , "ecc" , "eccl"},
                        new List<string>{"22" , "Song of Songs" , "songofsongs" , "song of songs" , "son", "sos", "Song of Solomon" , "song of solomon" , "songofsolomon" , "song" },
                        new List<string>{"23" , "Isaiah" , "isaiah" , "isa" , "isai"},
                        new List<string>{"24" , "Jeremiah" , "jeremiah" , "jer" , "jere"},
                        new List<string>{"25" , "Lamentations" , "lamentations" , "lam" , "lame"},
                        new List<string>{"26" , "Ezekiel" , "ezekiel" , "eze" , "ezek"},
                        new List<string>{"27" , "Daniel" , "daniel" , "dan" , "dani"},
                        new List<string>{"28" , "Hosea" , "hosea" , "hos" , "hose"},
                        new List<string>{"29" , "Joel" , "joel" , "joe"},
                        new List<string>{"30" , "Amos" , "amos" , "amo"},
                        new List<string>{"31" , "Obadiah" , "obadiah" , "oba", "obad"},
                        new List<string>{"32" , "Jonah" , "jonah" , "jon" , "jona"},
                        new List<string>{"33" , "Micah" , "micah" , "mic" , "mica"},
                        new List<string>{"34" , "Nahum" , "nahum" , "nah" , "nahu"},
                        new List<string>{"35" , "Habakkuk" , "habakkuk" , "hab" , "haba"},
                        new List<string>{"36" , "Zephaniah" , "zephaniah" , "zep", "zeph"},
                        new List<string>{"37" , "Haggai" , "haggai" , "hag", "hagg"},
                        new List<string>{"38" , "Zechariah" , "zechariah" , "zec" , "zech"},
                        new List<string>{"39" , "Malachi" , "malachi", "mal" , "mala"},

                        new List<string>{"40" , "Matthew" , "matthew" , "mat" , "matt"},
                        new List<string>{"41" , "Mark" , "mark" , "mar"},
                        new List<string>{"42" , "Luke" , "luke" , "luk"},
                        new List<string>{"43" , "John" , "john" , "joh"},
                        new List<string>{"44" , "Acts" , "acts" , "act"},
                        new List<string>{"45" , "Romans" , "romans" , "rom" , "roma", "roman"},
                        new List<string>{"46" , "1 Corinthians" , "1corinthians" , "1co" , "1cor","corinthians1" , "co1" , "cor1" , "1 corinthians"},
                        new List<string>{"47" , "2 Corinthians" , "2corinthians" , "2co" , "2cor","corinthians2" , "co2" , "cor2" , "2 corinthians"},
                        new List<string>{"48" , "Galatians" , "galatians" , "gal" , "galations", "gala", "galat"},
                        new List<string>{"49" , "Ephesians" , "ephesians" , "eph" , "ephe"},

                        new List<string>{"50" , "Philippians" , "philippians" , "phil" , "phi","phili"},
                        new List<string>{"51" , "Colossians" , "colossians" , "col" , "colo"},
                        new List<string>{"52" , "1 Thessalonians" , "1thessalonians" , "1th","1the" , "thessalonians1" , "th1", "the1", "1 thessalonians", "1thess" , "1thes"},
                        new List<string>{"53" , "2 Thessalonians" , "2thessalonians" , "2th","2the" , "thessalonians2" , "th2", "the2", "2 thessalonians", "2thess" , "2thes"},
                        new List<string>{"54" , "1 Timothy" , "1timothy" , "1ti" , "1tim","timothy1" , "ti1" , "tim1" , "1 timothy"},
                        new List<string>{"55" , "2 Timothy" , "2timothy" , "2ti" , "2tim","timothy2" , "ti2" , "tim2" , "2 timothy"},
                        new List<string>{"56" , "Titus" , "titus" , "tit" , "titu"},
                        new List<string>{"57" , "Philemon" , "philemon" , "phlm" , "phl", "phile"},
                        new List<string>{"58" , "Hebrews" , "hebrews" , "heb" , "hebr"},
                        new List<string>{"59" , "James" , "james" , "jam" , "jas", "jame" , "jams"},

                        new List<string>{"60" , "1 Peter" , "1peter" , "1pe" , "1pet", "peter1" , "pe1" , "pet1" , "1 peter"},
                        new List<string>{"61" , "2 Peter" , "2peter" , "2pe" , "2pet", "peter2" , "pe2" , "pet2" , "2 peter"},
                        new List<string>{"62" , "1 John" , "1john" , "1jo" , "1joh", "john1" , "jo1" , "joh1" , "1 john"},
                        new List<string>{"63" , "2 John" , "2john" , "2jo" , "2joh", "john2" , "jo2" , "joh2" , "2 john"},
                        new List<string>{"64" , "3 John" , "3john" , "3jo" , "3joh", "john3" , "jo3" , "joh3" , "3 john"},
                        new List<string>{"65" , "Jude" , "jude" , "jud"},
                        new List<string>{"66" , "Revelation", "revelation" , "rev" , "reve"}


                    };

                }
            }

            override public string ToString()
            {
                return Name;
            }

            /// <summary>
            /// Both fields are set to "" so that Name and Index use the standard list until they
            /// are given real values.
            /// </summary>
            private Book()
            {
                this.Chapters = new Dictionary<int, Chapter>();
                this.Num = 0;

                this.Name = "";
                this.Index = "";
            }

            /// <summary>
            /// Creates a new book, setting its number and creating chapters
            /// </summary>
            /// <param name="num"></param>
            public Book(int num) : this()
            {
                this.Num = num;
            }

            public Book(int num, string name, string index)
                : this(num)
            {
                this.Name = name;
                this.Index = index;
            }
        }

        /// <summary>
        /// Represents a Bible Chapter. For example, Mathew 1, etc... 
        /// </summary>
        public class Chapter
        {
            /// <summary>
            /// A list of verses in the Bible chapter;
            /// </summary>
            public Dictionary<int, Verse> Verses { get; set; }

            public Verse this[int verse] => Verses[verse];

            /// <summary>
            /// The number of the chapter
            /// </summary>
            public int Num { get; private set; }

            private Chapter()
            {
                this.Verses = new Dictionary<int, Verse>();

                Num = 0;
            }

            /// <summary>
            /// Creates a new Bible Chapter, setting its number
            /// </summary>
            /// <param name="num"></param>
            public Chapter(int num)
                : this()
            {
                this.Num = num;
            }
        }

        /// <summary>
        /// Represents a Bible verse. For example, Mathew 1:1, etc... 
        /// </summary>
        public class Verse
        {
            /// <summary>
            /// The text of the verse
            /// </summary>
            public string Text { get; set; }

            /// <summary>
            /// The number of the verse
            /// </summary>
            public int Num { get; private set; }

            /// <summary>
            /// Creates a new empty verse
            /// </summary>
            /// <param name="num">The verse number</param>
            public Verse(int num)
            {
                this.Text = "";
                this.Num = num;
            }

            /// <summary>
            /// Creates a new verse with text
            /// </summary>
            /// <param name="num">The verse number</param>
            /// <param name="text">The verse text (if any)</param>
            public Verse(int num, string text):this(num)
            {
                this.Text = text;
            }

            /// <summary>
            /// Converts the verse to a string
            /// </summary>
            /// <returns>The verse string INCLUDING the verse number</returns>
            override public string ToString()
            {
                return Num.ToString() + " " + Text;
            }

            /// <summary>
            /// Converts the verse to a string
            /// </summary>
            /// <param name="showNum">Determines whether to include or exclude the verse number</param>
            public string ToString(bool showNum)
            {
                return showNum ? this.ToString() : Text;
            }
        }
        #endregion
    }
}
#endregion
