/*
 * Keeps songs as XML files in the database's Songs folder and converts between those files and
 * Song objects, plugging into the base database through the overridden load, create, rename,
 * delete and list hooks. Read walks the root song element, its properties and its lyrics, matching
 * names by local name only and filling a Song that starts from ClearSong defaults. Save does the
 * reverse with an XmlWriter in UTF-16, choosing a file name first when the song has none. Loading
 * and saving log certain XML and file errors instead of throwing, while ImportSong copies an
 * outside file in and hands it to AddItem.
 */
using DrareRa.DataStructures.Database.Songs;
using DrareRa.Core.Utilities;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace DrareRa.DataStructures.Database
{
    /// <summary>
    /// Each song is one .xml file in FullDatabasePath, and the file name is the key the base class
    /// passes to each override below.
    /// </summary>
    public class SongDatabase : BaseDatabase<Song>
    {

        public override string DatabaseSubFolder
        {
            get
            {
                return "Songs";
            }
        }

        public SongDatabase()
        {
            
        }

        /// <summary>
        /// Checks the file directly on disk, independent of whatever the base class has already
        /// loaded into memory.
        /// </summary>
        public override bool ItemExistsOnDisk(string name)
        {
            return File.Exists(Path.Combine(FullDatabasePath, name));
        }

        /// <summary>
        /// Loads a song from disk
        /// </summary>
        /// <param name="filename">The name of the file</param>
        /// <returns>The song with the specified file name</returns>
        protected override Song? loadItemFromDisk(string filename)
        {
            // Both handled exception types fall through to return null; exceptions of any other
            // type propagate to the caller.
            try
            {
                return Read(Path.Combine(FullDatabasePath, filename));
            }
            catch (XmlException ex)
            {
                // The file is read again as UTF-16 (Encoding.Unicode), the encoding Save writes,
                // only to pick out the line the parser complained about for the log.
                string[] fileLines = File.ReadAllLines(Path.Combine(FullDatabasePath, filename), Encoding.Unicode);
                // XmlException.LineNumber is 1-based and is 0 when no position is known, so it is
                // shifted down by one and checked against the line count; e.g. LineNumber 3 in a
                // 10-line file logs fileLines[2], while 0 or 11 logs "Out of range".
                string offendingLine = fileLines.Length >= ex.LineNumber && ex.LineNumber > 0 ? fileLines[ex.LineNumber - 1] : "Out of range";
                logger.Info("XML Error reading song", new Dictionary<string, object>
                {
                    { "filename", filename },
                    { "offendingLineNumber", ex.LineNumber },
                    { "offendingLine", offendingLine }
                }, ex);
            }
            catch (IOException ex)     // File could not be accessed
            {
                logger.Warn("Song file could not be accessed", "filename", filename, ex);
            }
            // Reached only after one of the handled exceptions, telling the caller nothing was
            // loaded for this file name.
            return null;
        }

        /// <summary>
        /// One static NLog logger named after this class, shared by every SongDatabase instance.
        /// </summary>
        static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Read a song from a file
        /// </summary>
        /// <param name="filePath">The filepath of the song to read</param>
        /// <returns>The song read from the file</returns>
        public Song Read(string filePath)
        {
            Song song = new Song();

            // Load the song object with default values just in case some vital elements are missing from the song XML
            song.ClearSong();
            // Only the file name is kept, not the directory, matching the names the database uses
            // as keys and that Save joins back onto a folder.
            song.Filename = Path.GetFileName(filePath);

            // Malformed XML makes XDocument.Load throw XmlException; Read does not catch it,
            // loadItemFromDisk does.
            var xmlDoc = XDocument.Load(filePath);
            // An XML document has exactly one root, so this loop sees one element; comparing
            // LocalName accepts that root with or without a namespace.
            foreach (var songElement in xmlDoc.Elements())
            {
                if (songElement.Name.LocalName == "song")
                {
                    // Read the attributes in the <song> element (document-level)

                    foreach (var attribute in songElement.Attributes())
                    {
                        // Attribute names are matched case-sensitively, and any name not listed is
                        // skipped.
                        switch (attribute.Name.LocalName)
                        {
                            case "createdIn":
                                song.CreatedIn = attribute.Value;
                                break;
                            case "modifiedIn":
                                song.ModifiedIn = attribute.Value;
                                break;
                            case "modifiedDate":
                                // A modifiedDate that DateTime.TryParse rejects, such as an empty
                                // string, becomes the current time rather than failing the load;
                                // the yyyy-MM-ddTHH:mm:ss form Save writes parses back.
                                if (DateTime.TryParse(attribute.Value, out DateTime dateModified))
                                    song.DateModified = dateModified;
                                else
                                    song.DateModified = DateTime.Now;
                                break;
                            case "version":
                                var version = attribute.Value;
                                break;
                            default:
                                continue;
                        }
                    }

                    // Additional containers
                    foreach (var element in songElement.Elements())
                    {
                        // Only properties and lyrics are read, in whatever order they appear; any
                        // other child of the song element is ignored.
                        switch (element.Name.LocalName)
                        {
                            // PROPERTIES CONTAINS MOST OF THE SIMPLE SONG METADATA
                            case "properties":
                                foreach (var propertyElement in element.Elements())
                                {
                                    // Property names are matched exactly and unknown ones skipped;
                                    // a repeated single-value property keeps the last value read,
                                    // while list properties such as titles accumulate.
                                    switch (propertyElement.Name.LocalName)
                                    {
                                        // TITLES
                                        case "titles":
                                            foreach (var titleElement in propertyElement.Elements())
                                            {
                                                // Non-title children are skipped; a title without
                                                // lang gets an empty language, and original stays
                                                // false unless the attribute parses as a bool.
                                                if (titleElement.Name.LocalName == "title")
                                                {
                                                    // get all the required information
                                                    var titleLang = "";
                                                    var titleIsOriginal = false;

                                                    foreach (var titleAttrib in titleElement.Attributes())
                                                    {
                                                        switch (titleAttrib.Name.LocalName)
                                                        {
                                                            case "lang":
                                                                titleLang = titleAttrib.Value;
                                                                break;
                                                            case "original":
                                                                // bool.TryParse ignores case and yields false on
                                                                // failure, so both "true" and the "True" that Save
                                                                // writes give true, while "yes" gives false.
                                                                bool.TryParse(titleAttrib.Value, out titleIsOriginal);
                                                                break;
                                                        }
                                                    }
                                                    // Value concatenates all descendant text, so any
                                                    // markup inside a title is flattened into plain
                                                    // text.
                                                    song.Titles.Add(new Song.Title(titleElement.Value, titleLang, titleIsOriginal));
                                                }
                                            }
                                            break;
                                        // AUTHORS
                                        case "authors":
                                            foreach (var authorElement in propertyElement.Elements())
                                            {
                                                if (authorElement.Name.LocalName == "author")
                                                {
                                                    // Get the necessary information regarding each author
                                                    var authorLang = "";
                                                    // An author with no type attribute, or a type other
                                                    // than words, music or translation (compared
                                                    // case-sensitively), becomes General; Save omits the
                                                    // type for General authors, so this round-trips.
                                                    var authorType = SongAuthorType.General;

                                                    foreach (var authorAttrib in authorElement.Attributes())
                                                    {
                                                        switch (authorAttrib.Name.LocalName)
                                                        {
                                                            case "lang":
                                                                authorLang = authorAttrib.Value;
                                                                break;
                                                            case "type":
                                                                switch (authorAttrib.Value)
                                                                {
                                                                    case "words":
                                                                        authorType = SongAuthorType.Words;
                                                                        break;
                                                                    case "music":
                                                                        authorType = SongAuthorType.Music;
                                                                        break;
                                                                    case "translation":
                                                                        authorType = SongAuthorType.Translation;
                                                                        break;
                                                                    default:
                                                                        authorType = SongAuthorType.General;
                                                                        break;
                                                                }
                                                                break;
                                                        }
                                                    }
                                                    song.Authors.Add(new Song.Author(authorElement.Value, authorType, authorLang));
                                                }
                                            }
                                            break;
                                        // COMMENTS
                                        case "comments":
                                            foreach (var commentElement in propertyElement.Elements())
                                            {
                                                if (commentElement.Name.LocalName == "comment")
                                                {
                                                    song.Comments.Add(commentElement.Value);
                                                }
                                            }
                                            break;
                                        // COPYRIGHT
                                        case "copyright":
                                            // Single-value properties take the element's full
                                            // text; when the element is absent the ClearSong
                                            // default stays.
                                            song.Copyright = propertyElement.Value;
                                            break;
                                        // CCLI NO
                                        case "ccliNo":
                                            song.CcliNo = propertyElement.Value;
                                            break;
                                        // KEY
                                        case "key":
                                            song.Key = propertyElement.Value;
                                            break;
                                        // TRANSPOSITION
                                        case "transposition":
                                            song.Transposition = propertyElement.Value;
                                            break;
                                        // TEMPO
                                        case "tempo":
                                            // A tempo without a type attribute is treated as text.
                                            // Enum.TryParse here is case-sensitive and matches the
                                            // member names Save writes with
                                            // TempoData.Type.ToString().
                                            var tempoEnum = Song.Tempo.TempoType.Text;

                                            foreach (var tempoAttrib in propertyElement.Attributes())
                                            {
                                                if (tempoAttrib.Name.LocalName == "type")
                                                {
                                                    Enum.TryParse(tempoAttrib.Value, out tempoEnum);
                                                }
                                            }
                                            song.TempoData = new Song.Tempo(propertyElement.Value, tempoEnum);
                                            break;
                                        // VARIANT
                                        case "variant":
                                            song.Variant = propertyElement.Value;
                                            break;
                                        // PUBLISHER
                                        case "publisher":
                                            song.Publisher = propertyElement.Value;
                                            break;
                                        // RELEASEDATE -- STANDARD
                                        case "releaseDate":
                                            // releaseDate and released both fill Released; Save
                                            // only ever writes releaseDate.
                                            song.Released = propertyElement.Value;
                                            break;
                                        // RELEASEDATE -- ALTERNATIVE
                                        case "released":
                                            song.Released = propertyElement.Value;
                                            break;
                                        // DEFAULT VERSE ORDER
                                        case "verseOrder":
                                            // Splitting on spaces with empty entries dropped turns
                                            // "v1  c v2" (two spaces) into [v1, c, v2] before
                                            // ParseVerseHeaders converts the headers to
                                            // descriptors; the result is flagged as the default
                                            // order and left unnamed.
                                            var defaultVerseOrder = SongParser.Singleton.ParseVerseHeaders(propertyElement.Value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList());

                                            song.DefaultVerseOrder = new NamedVerseOrder(defaultVerseOrder, true);
                                            break;

                                        // CUSTOM VERSE ORDERS
                                        case "customVerseOrders":
                                            // Every child element counts as one custom order
                                            // whatever its element name, and its name attribute
                                            // becomes the order's name; Save writes these as
                                            // customVerseOrder elements.
                                            foreach(var customOrderElement in propertyElement.Elements())
                                            {
                                                var orderName = customOrderElement.Attribute("name").Value;

                                                var customOrderStrings = customOrderElement.Value.Split(' ').ToList();
                                                var parsedOrder = SongParser.Singleton.ParseVerseHeaders(customOrderStrings);

                                                // The collection returned by Add is stored back into
                                                // CustomVerseOrders, so each iteration builds on the
                                                // previous result.
                                                song.CustomVerseOrders = song.CustomVerseOrders.Add(new NamedVerseOrder(orderName, parsedOrder));
                                            }
                                            break;
                                        // CUSTOM VERSION
                                        case "customVersion":
                                            // customVersion and version both set Version; Save
                                            // writes only a version element.
                                            song.Version = propertyElement.Value;
                                            break;
                                        // VERSION FORMAT
                                        case "version":
                                            song.Version = propertyElement.Value;
                                            break;
                                        // KEYWORDS
                                        case "keywords":
                                            song.Keywords = propertyElement.Value;
                                            break;
                                        // SONGBOOKS (entry is the song number in that book)
                                        case "songbooks":
                                            foreach (var bookElement in propertyElement.Elements())
                                            {
                                                if (bookElement.Name.LocalName == "songbook")
                                                {
                                                    // Missing entry or name attributes stay empty
                                                    // strings, and Save in turn omits empty ones, so an
                                                    // absent attribute stays absent after a save.
                                                    var entry = "";
                                                    var name = "";

                                                    // get entry
                                                    foreach (var bookAttrib in bookElement.Attributes())
                                                    {
                                                        switch (bookAttrib.Name.LocalName)
                                                        {
                                                            case "entry":
                                                                entry = bookAttrib.Value;
                                                                break;
                                                            case "name":
                                                                name = bookAttrib.Value;
                                                                break;
                                                        }
                                                    }
                                                    song.Songbooks.Add(new Song.Songbook(name, entry));
                                                }
                                            }
                                            break;
                                        // THEMES
                                        case "themes":
                                            foreach (var themeElement in propertyElement.Elements())
                                            {
                                                if (themeElement.Name.LocalName == "theme")
                                                {
                                                    var lang = "";
                                                    foreach (var themeAttrib in themeElement.Attributes())
                                                    {
                                                        if (themeAttrib.Name.LocalName == "lang")
                                                        {
                                                            lang = themeAttrib.Value;
                                                        }
                                                    }
                                                    song.Themes.Add(new Song.Theme(themeElement.Value, lang));
                                                }
                                            }
                                            break;
                                    }
                                }
                                break;

                            // LYRICS
                            case "lyrics":
                                foreach (var verseElement in element.Elements())
                                {
                                    // Each verse element becomes one Verse appended to Words in
                                    // file order; other children of lyrics are skipped.
                                    if (verseElement.Name.LocalName == "verse")
                                    {
                                        string preHeader = "";
                                        var lang = "";

                                        foreach (var verseAttrib in verseElement.Attributes())
                                        {
                                            switch (verseAttrib.Name.LocalName)
                                            {
                                                case "name":
                                                    preHeader = verseAttrib.Value;
                                                    break;
                                                case "lang":
                                                    lang = verseAttrib.Value;
                                                    break;
                                            }
                                        }

                                        VerseDescriptor descriptor;
                                        try
                                        {
                                            // A name the VerseDescriptor constructor rejects with
                                            // ArgumentException does not abort the load: it is
                                            // logged and the default descriptor is used. A verse
                                            // without a name attribute passes an empty string
                                            // here.
                                            descriptor = new VerseDescriptor(preHeader);
                                        }
                                        catch (ArgumentException ex)
                                        {
                                            logger.Warn(ex, "Error parsing verse header in song {fileName} from database. Using default header instead\r\n", filePath);

                                            descriptor = new VerseDescriptor();
                                        }

                                        // Lang is empty when the verse has no lang attribute.
                                        Verse verse = new Verse(descriptor) { Lang = lang };

                                        // Load the contents of the verse object
                                        foreach (var linesElement in verseElement.Elements())
                                        {
                                            // Multiple linesElements will exist if it's a chorus (one for each synched part)
                                            if (linesElement.Name.LocalName == "lines")
                                            {
                                                // Lines are divided up into:
                                                // Text node
                                                // <br/>

                                                var lineString = "";

                                                // Only direct Text nodes and br elements (name
                                                // compared case-insensitively) are kept, br becoming
                                                // the literal string <br/>; text inside any other
                                                // child element, and CDATA sections, whose node type
                                                // is not Text, contribute nothing.
                                                if (linesElement.Nodes().Count() > 0)
                                                {
                                                    lineString += string.Join("", from node in linesElement.Nodes()
                                                                                  where node.NodeType == System.Xml.XmlNodeType.Text || (node as XElement)?.Name.LocalName.ToLower() == "br"
                                                                                  select node.NodeType == System.Xml.XmlNodeType.Text
                                                                                  ? ((XText)node).Value : "<br/>");
                                                }

                                                // With carriage returns removed, only \n is left for
                                                // the indent handling below to deal with.
                                                lineString = lineString.Replace("\r", "");

                                                // Trim whitespace
                                                var whitespaceTrimmableString = lineString.TrimStart('\n');
                                                // The indent is measured on the first line: leading
                                                // newlines are dropped, then the leading spaces of
                                                // what remains are counted.
                                                lineString = whitespaceTrimmableString.TrimStart(' ');

                                                var additionalTrimmedWhitespace = whitespaceTrimmableString.Length - lineString.Length;

                                                // Example: "\n      A<br/>\n      B\n    " loses its
                                                // leading \n and 6 spaces, so unnecessaryIndent is
                                                // "\n" plus 6 spaces; removing it gives "A<br/>B\n
                                                // ", which TrimEnd below cuts to "A<br/>B". With no
                                                // indent at all, unnecessaryIndent is just "\n" and
                                                // every remaining newline is removed.
                                                var unnecessaryIndent = "\n" + whitespaceTrimmableString.Substring(0, additionalTrimmedWhitespace);

                                                lineString = lineString.Replace(unnecessaryIndent, "");

                                                // Trim excess line breaks from the end
                                                lineString = lineString.TrimEnd(' ', '\n');

                                                // Several lines elements in one verse are appended
                                                // with no separator between them.
                                                verse.Lines += lineString;
                                            }
                                        }
                                        song.Words.Add(verse);
                                    }
                                }
                                break;
                        }
                    }
                }
            }

            // Returned even when no song root matched, in which case it holds only the ClearSong
            // defaults and the file name.
            return song;
        }

        /// <summary>
        /// Saves the song to disk, creating a new file if one does not already exist.
        /// </summary>
        /// <param name="song">The song to save.</param>
        /// <param name="directory">The directory to save the song to.</param>
        public void Save(Song song, string directory)
        {
            // A name is chosen only when the song has none, so a song that already has one
            // overwrites its file. Example: Name "Morning Hymn" with first author "Choir" gives
            // "Morning Hymn (Choir)", which is passed with ".xml" to GenerateUniqueFileName.
            if (string.IsNullOrEmpty(song.Filename))
            {
                var songName = FileSystemUtilities.StripIllegalPathChars(song.Name);
                if (string.IsNullOrEmpty(songName))
                {
                    // Used when Name is empty or consists only of characters StripIllegalPathChars
                    // removes.
                    songName = "Untitled";
                }

                if (song.Authors.Count > 0)
                {
                    songName +=
                        " (" +
                        FileSystemUtilities.StripIllegalPathChars(song.Authors[0].Content) +
                        ")";
                }

                // Filename is set on the song outside the try block, so it stays set even if
                // writing fails below.
                song.Filename = FileSystemUtilities.GenerateUniqueFileName(directory, songName, ".xml");
            }

            try
            {
                // Creating the folder first allows saving into a database folder that does not
                // exist yet.
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                // UTF-16 output; loadItemFromDisk reads files back with the same encoding when it
                // logs an XML error.
                XmlWriterSettings settings = new XmlWriterSettings
                {
                    Indent = true,
                    Encoding = Encoding.Unicode
                };

                // Both stamps change on the caller's song before anything is written, so they stay
                // updated even if the write then fails.
                song.ModifiedIn = Helper.AssemblyString;
                song.DateModified = DateTime.Now;

                using XmlWriter writer = XmlWriter.Create(directory + "\\" + song.Filename, settings);
                // The writer, whose path joins directory and Filename with a backslash, is a using
                // declaration: it is disposed, flushing and closing the file, when the try block
                // exits, including through an exception.
                writer.WriteStartDocument();

                // Elements written below without a namespace fall in this default namespace; Read
                // ignores namespaces and compares local names only.
                writer.WriteStartElement("song", "http://openlyrics.info/namespace/2009/song");
                writer.WriteAttributeString("version", "0.8");

                // createdIn is written as stored, while modifiedIn and modifiedDate carry the
                // stamps set above; the date is local time with no time-zone part.
                writer.WriteAttributeString("createdIn", song.CreatedIn);
                writer.WriteAttributeString("modifiedIn", song.ModifiedIn);
                writer.WriteAttributeString("modifiedDate", song.DateModified.ToString("yyyy-MM-ddTHH:mm:ss"));

                // <properties> element
                writer.WriteStartElement("properties");
                // titles is always written, even for a song without titles; the other property
                // containers appear only when they have content.
                writer.WriteStartElement("titles");

                foreach (var title in song.Titles)
                {
                    writer.WriteStartElement("title");

                    // original is written only when true, as "True", and lang only when non-empty,
                    // so defaults are expressed by leaving the attribute out.
                    if (title.Original)
                        writer.WriteAttributeString("original", title.Original.ToString());
                    if (title.Lang != "")
                        writer.WriteAttributeString("lang", title.Lang);
                    
                    writer.WriteString(title.Content.CleanInvalidXmlChars());

                    writer.WriteEndElement();
                }

                writer.WriteEndElement();

                // authors
                if (song.Authors.Count > 0)
                {
                    writer.WriteStartElement("authors");

                    foreach (var author in song.Authors)
                    {
                        writer.WriteStartElement("author");
                        // General authors get no type attribute, which Read maps back to General.
                        if (author.Type != SongAuthorType.General)
                        {
                            var type = "";
                            switch (author.Type)
                            {
                                case SongAuthorType.Words:
                                    type = "words";
                                    break;
                                case SongAuthorType.Music:
                                    type = "music";
                                    break;
                                case SongAuthorType.Translation:
                                    type = "translation";
                                    break;
                            }

                            writer.WriteAttributeString("type", type);
                        }

                        if (author.Lang != "")
                            writer.WriteAttributeString("lang", author.Lang);

                        writer.WriteString(author.Content.CleanInvalidXmlChars());

                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                }

                // Each single-value property is written only when non-empty; on reading, an absent
                // element leaves the ClearSong default.
                if (song.Copyright != "")
                    writer.WriteElementString("copyright", song.Copyright);

                if (song.CcliNo != "")
                    writer.WriteElementString("ccliNo", song.CcliNo);

                // Released always goes out as releaseDate, even when it was read from a released
                // element.
                if (song.Released != "")
                    writer.WriteElementString("releaseDate", song.Released);

                if (song.Transposition != "")
                    writer.WriteElementString("transposition", song.Transposition);

                // The tempo type is written as the enum member name, the form Read's Enum.TryParse
                // expects.
                if (song.TempoData.Content != "")
                {
                    writer.WriteStartElement("tempo");
                    writer.WriteAttributeString("type", song.TempoData.Type.ToString());
                    
                    writer.WriteString(song.TempoData.Content.CleanInvalidXmlChars());
                    
                    writer.WriteEndElement();
                }

                if (song.Key != "")
                    writer.WriteElementString("key", song.Key);

                if (song.Variant != "")
                    writer.WriteElementString("variant", song.Variant);

                if (song.Publisher != "")
                    writer.WriteElementString("publisher", song.Publisher);

                // Version goes out as a version element inside properties, separate from the
                // version attribute on song.
                if(song.Version != "")
                    writer.WriteElementString("version", song.Version);

                if (song.Keywords != "")
                    writer.WriteElementString("keywords", song.Keywords);

                // A missing default order or Order makes the null-conditional chain compare null >
                // 0, which is false, so nothing is written; ToString joins the descriptors with
                // spaces, matching Read's split.
                if (song.DefaultVerseOrder?.Order?.Count > 0)
                    writer.WriteElementString("verseOrder", song.DefaultVerseOrder?.ToString());

                // Each custom order becomes a customVerseOrder element whose name attribute and
                // space-joined descriptors Read parses back.
                if(song.CustomVerseOrders?.Count > 0)
                {
                    writer.WriteStartElement("customVerseOrders");
                    
                    foreach(var order in song.CustomVerseOrders)
                    {
                        writer.WriteStartElement("customVerseOrder");
                        writer.WriteAttributeString("name", order.Name);
                        writer.WriteString(string.Join(" ", order.Order.Select(verse => verse.ToString())));

                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }

                // Songbooks
                if (song.Songbooks.Count > 0)
                {
                    writer.WriteStartElement("songbooks");
                    foreach (var songbook in song.Songbooks)
                    {
                        writer.WriteStartElement("songbook");

                        // Empty name and entry are omitted; Read restores them as empty strings.
                        if (songbook.Name != "")
                            writer.WriteAttributeString("name", songbook.Name);

                        if (songbook.Entry != "")
                            writer.WriteAttributeString("entry", songbook.Entry);

                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }

                // Themes
                if (song.Themes.Count > 0)
                {
                    writer.WriteStartElement("themes");
                    foreach (var theme in song.Themes)
                    {
                        writer.WriteStartElement("theme");

                        if (theme.Lang != "")
                            writer.WriteAttributeString("lang", theme.Lang);

                        writer.WriteString(theme.Content.CleanInvalidXmlChars());

                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }


                // Comments
                if (song.Comments.Count > 0)
                {
                    writer.WriteStartElement("comments");

                    foreach (var comment in song.Comments)
                    {
                        writer.WriteElementString("comment", comment);
                    }

                    writer.WriteEndElement();
                }

                // Closes properties; lyrics follows as its sibling under song.
                writer.WriteEndElement();
                // End of <properties>

                // <lyrics> element

                writer.WriteStartElement("lyrics");

                // A song with no verses still gets one placeholder verse v1 containing Blank
                // Verse, so lyrics is never written empty.
                if (song.Words.Count > 0)
                {
                    foreach (var verse in song.Words)
                    {
                        writer.WriteStartElement("verse");
                        // Written as the name attribute that Read turns back into a
                        // VerseDescriptor.
                        writer.WriteAttributeString("name", verse.Name);

                        if (verse.Lang != "")
                            writer.WriteAttributeString("lang", verse.Lang);

                        writer.WriteStartElement("lines");

                        if (verse.Lines != "")
                        {
                            // "\r\n", "\r" and "\n" are all turned into "\n" so one split
                            // handles all of them. Example: "A\nB" is written as A<br/>B, with
                            // no br after the last line.
                            var lines = verse.Lines.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');

                            for (int i = 0; i < lines.Length; i++)
                            {
                                var line = lines[i];

                                bool isLastLine = (i == (lines.Length - 1));

                                writer.WriteString(line);
                                if (!isLastLine)
                                {
                                    // WriteElementString with a null value writes an empty <br />
                                    // element, which Read turns back into the <br/> marker.
                                    writer.WriteElementString("br", null);
                                }
                            }
                        }
                        else
                        {
                            // An empty verse is saved with the text Blank Verse, so it loads back
                            // with that text rather than empty.
                            writer.WriteString("Blank Verse");
                        }

                        // Closes lines, then verse.
                        writer.WriteEndElement();
                        writer.WriteEndElement();

                    }
                }
                else
                {
                    writer.WriteStartElement("verse");
                    writer.WriteAttributeString("name", "v1");

                    // WriteRaw emits the lines element as literal markup without escaping, inside
                    // the verse element opened above.
                    writer.WriteRaw("<lines>Blank Verse</lines>");

                    writer.WriteEndElement();
                }

                // Closes lyrics, then the song root.
                writer.WriteEndElement();
                writer.WriteEndElement();

                writer.WriteEndDocument();
            }
            catch (XmlException ex)
            {
                // Only XmlException, FileNotFoundException and DirectoryNotFoundException are
                // caught and logged; other failures, such as denied access, propagate to the
                // caller.
                logger.Info(ex, $"XML exception reading song {song.Filename}");
            }
            catch (FileNotFoundException ex)
            {
                logger.Info(ex, $"Song not found {song.Filename}");
            }
            catch (DirectoryNotFoundException ex)
            {
                logger.Warn(ex, $"Song directory not found {song.Filename}");
            }
        }

        /// <summary>
        /// Saves a blank song under a new unique file name and returns that name.
        /// </summary>
        protected override string createNewItem()
        {
            // If the new Song has no file name, Save picks one in FullDatabasePath and stores it
            // on the song, and that name is what this returns.
            var song = new Song();
            Save(song, FullDatabasePath);
            return song.Filename;
        }

        protected override bool renameItem(string filename, string newFilename)
        {
            // These paths are plain concatenations, which name a file inside the folder only when
            // FullDatabasePath ends with a separator. The file moves before the cached song is
            // renamed, so a failed Move leaves the in-memory Filename unchanged.
            File.Move(FullDatabasePath + filename, FullDatabasePath + newFilename);
            Items[filename].Filename = newFilename;
            // Always true when reached; failures surface as exceptions from File.Move or the Items
            // lookup.
            return true;
        }

        protected override bool deleteItem(string filename)
        {
            // File.Delete does not throw for a missing file, so this reports true in that case
            // too; other failures throw.
            File.Delete(FullDatabasePath + filename);
            return true;
        }

        /// <summary>
        /// Imports a song to the database
        /// </summary>
        /// <param name="filename">The file to import</param>
        /// <returns>The file name of the imported song in the database, or an empty string if it was not imported</returns>
        public string ImportSong(string filename)
        {
            var songInfo = new FileInfo(filename);

            string dbFilename = "";
            if (songInfo.Exists)
            {
                // The source's extension is dropped and ".xml" used instead, so the stored copy is
                // named as XML whatever the source file was called.
                dbFilename = Path.GetFileNameWithoutExtension(songInfo.Name);

                dbFilename = FileSystemUtilities.GenerateUniqueFileName(FullDatabasePath, dbFilename, ".xml");

                // Copy throws if a file of that name already exists, since overwriting is not
                // requested.
                File.Copy(songInfo.FullName, FullDatabasePath + dbFilename);

                // When the base class rejects the file, the copy is removed so no unregistered
                // file is left in the folder.
                if (!AddItem(dbFilename))
                {
                    File.Delete(FullDatabasePath + dbFilename);
                    return "";
                }
            }
            else
            {
                return "";
            }
            return dbFilename;
        }

        protected override IEnumerable<FileSystemInfo> getListCompatibleFiles()
        {
            // Only .xml files directly in the folder are listed; subfolders are not searched.
            var dir = new DirectoryInfo(FullDatabasePath);
            return dir.GetFiles("*.xml");
        }
    }
}
