/*
 * Reads songs from an EasyWorship 6 SQLite database, one joined row per ReadSong call. Initialise
 * opens Songs.db in the chosen file's folder and attaches SongWords.db beside it. It then opens a
 * forward-only reader over songs joined to their words, and counts the same join for progress.
 * ReadSong fills a Song from the current row, strips the RTF lyrics with a reused RichTextBox and
 * splits them into verses like the EasyWorship 2009 reader. The reader, and with it the
 * connection, is closed at the last counted row, when no row is left, or on an error.
 */
using DrareRa.DataStructures.Database.Songs;

using NLog;

using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.Sqlite;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Media.Imaging;

namespace DrareRa.ImportExportResources;

public class ReadEasyWorship6 : ISongImportFormat
{
    private static Logger logger = LogManager.GetCurrentClassLogger();
    private static readonly BitmapSource image = new BitmapImage(new Uri("pack://application:,,,/DrareRa.ImportExportResources;component/Images/EasyWorship6.png"));

    public string Name => "EasyWorship 6";

    public BitmapSource Icon => image;

    public string Filter => "EasyWorship song database (Songs.DB)|Songs.db";

    public bool MultipleFiles => true;

    public float Progress { get; private set; }

    public bool Completed { get; private set; }

    public bool Initialised { get; private set; }

    private string outputDirectory;

    /// <summary>
    /// Opened with CommandBehavior.CloseConnection, so closing it also closes the connection.
    /// </summary>
    private SqliteDataReader dataReader;
    private int currentSong;
    /// <summary>
    /// Counts joined rows, not songs: a song with several Word rows is counted, and read, once per
    /// row.
    /// </summary>
    private long songCount;

    private RichTextBox rtfBox; //For stripping rtf

    public List<string> GetDefaultFiles()
    {
        List<string> defaults = new List<string>();
        if (File.Exists("C:\\Users\\Public\\Documents\\Softouch\\EasyWorship\\Default\\v6.1\\Databases\\Data\\Songs.DB"))
        {
            defaults.Add("C:\\Users\\Public\\Documents\\Softouch\\EasyWorship\\Default\\v6.1\\Databases\\Data\\Songs.DB");
        }

        return defaults;
    }

    public bool Initialise(string filename, string outputDirectory)
    {
        this.outputDirectory = outputDirectory;


        string dir = Path.GetDirectoryName(filename);
        // Both file names are fixed; only the directory of the chosen file is used.
        string dbString = $"Data Source={Path.Combine(dir, "Songs.db")};";
        var connection = new SqliteConnection(dbString);

        var attachCommand = new SqliteCommand(null, connection)
        {
            CommandText = "ATTACH @songWordsPath AS SongWordsDB"
        };
        // The path goes in as a parameter. ATTACH must run before the other commands because both
        // name SongWordsDB.
        attachCommand.Parameters.AddWithValue("@songWordsPath", Path.Combine(dir, "SongWords.db"));
        var command = new SqliteCommand(null, connection)
        {
            CommandText = @"SELECT title, author, copyright, administrator, reference_number, words
                                            FROM song
                                            JOIN SongWordsDB.Word ON song.rowid = SongWordsDB.Word.song_id;"
        };


        var countCommand = new SqliteCommand(null, connection)
        {
            CommandText = @"SELECT count(*)
                                                 FROM song
                                                 JOIN SongWordsDB.Word ON song.rowid = SongWordsDB.Word.song_id;"
        };
        try
        {

            connection.Open();

            attachCommand.ExecuteNonQuery();
            dataReader = command.ExecuteReader(CommandBehavior.CloseConnection);

            // Uses the same join as the reader, so it matches the number of rows Read returns.
            songCount = (long)countCommand.ExecuteScalar();


        }
        catch
        {
            // On any failure the connection is closed and the exception rethrown, leaving
            // Initialised as it was.
            if (connection.State != ConnectionState.Closed)
            {
                connection.Close();
            }

            throw;
        }

        rtfBox = new RichTextBox();

        currentSong = 0;
        Completed = false;

        Initialised = true;
        return true;
    }

    public Song ReadSong()
    {
        // Failures outside the inner catch, such as from Read itself, close the reader and its
        // connection, then are rethrown.
        try
        {
            if (dataReader.Read())
            {
                //Start reading
                currentSong++;

                Song song = new Song();

                // Errors while filling this song are logged. The partly filled song is still
                // returned and counted for progress.
                try
                {
                    song.ClearSong();
                    song.CreatedIn = song.CreatedIn + " " + Name + " Importer";

                    //Meta data
                    song.Titles.Add(new Song.Title(dataReader.GetString(0)));
                    song.Authors.Add(new Song.Author(dataReader.GetString(1)));
                    song.Copyright = dataReader.GetString(2);
                    if (!dataReader.IsDBNull(3))
                    {
                        song.Publisher = dataReader.GetString(3);
                    }
                    // A NULL administrator or reference number leaves the cleared value in place.
                    if (!dataReader.IsDBNull(4))
                    {
                        song.CcliNo = dataReader.GetString(4);
                    }
                    song.Comments.Add("Imported from EasyWorship 6");
                    //The lyrics straight from the rtf are: 
                    string rtfSongText = dataReader.GetString(5);

                    rtfSongText = stripRtf(rtfSongText);



                    var verses = Regex.Split(rtfSongText, $"(\r\n){{2}}|(\n){{2}}|(\r){{2}}", RegexOptions.ExplicitCapture);


                    List<Verse> verseList = new();


                    //Line by line
                    for (int i = 0; i < verses.Length; i++)
                    {
                        string verse = verses[i];

                        var lines = Regex.Split(verse, $"(\r\n)|(\n)|(\r)", RegexOptions.ExplicitCapture);

                        var header = lines[0];
                        //If verse has descriptor in the verse
                        if (Regex.Match(header, "(verse|pre-chorus|chorus|bridge|end|ending|tag|intro|introduction|bridge)( [0-9])*", RegexOptions.IgnoreCase).Success && ReadEasyWorship.IsVerseHeading(header))
                        {
                            //Then pass the rest of the lines
                            List<string> lines2 = new(lines);
                            lines2.RemoveAt(0);
                            lines = lines2.ToArray();
                        }

                        var descriptor = SongParser.Singleton.ParseVerseHeader(header.Trim());

                        Verse latestVerse;
                        if (descriptor.IsValid)
                        {
                            latestVerse = new Verse(descriptor);
                        }
                        else
                        {
                            latestVerse = new Verse(SongVerseTypes.Verse, null, "a", ""); //single dummy
                        }

                        latestVerse.SetLyrics(lines);

                        verseList.Add(latestVerse);
                        // Words gets the same list after every block, so if a later block throws,
                        // the returned song keeps the verses already added.
                        song.Words = verseList;

                        song.RenumberVerses();

                    }



                }
                catch (Exception ex)
                {
                    logger.Warn(ex, "Exception importing song");
                }

                #region Set Progress
                // For example, the second of four rows gives 0.5. Reaching songCount closes the
                // reader at once instead of waiting for Read to return false.
                Progress = (float)currentSong / (float)songCount;
                if (currentSong == songCount)
                {
                    Completed = true;
                    dataReader.Close();
                }
                #endregion

                return song;

            }
            else
            {
                Completed = true;
                dataReader.Close();
                // Null tells the caller no row was left, for example when the join is empty.
                return null;
            }

        }
        catch
        {
            //Stop reading
            dataReader.Close();
            throw;
        }
    }

    private string stripRtf(string rtf)
    {
        //Use windows forms rich text box to parse the text
        try
        {
            // Invalid RTF throws ArgumentException, and the raw text is kept so the song still
            // imports.
            rtfBox.Rtf = rtf;
            return rtfBox.Text;
        }
        catch (ArgumentException ex)
        {
            logger.Warn(ex, "Error stripping RTF from EasyWorship6");
            return rtf;
        }
    }
}
