using DrareRa.DataStructures.Database.Songs;
using System;
using System.Collections.Generic;
using System.Xml;

namespace DrareRa.ImportExportResources
{
    /// <summary>
    /// Class for reading ZIONWorx databases.
    /// </summary>
    class ReadZionworx
    {
        #region Reading

        public static void ReadDatabase(string filename, string outputDirectory)
        {
            XmlTextReader reader = new XmlTextReader(filename);
            // With no resolver, the reader does not fetch external resources such as DTDs
            // referenced by the file.
            reader.XmlResolver = null;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "ROW")
                {
                    // Titles starts empty, so only the non-empty Title1 and Title2 values end up
                    // in it.
                    Song song = new Song()
                    {
                        Titles = new List<Song.Title>()
                    };

                    // Steps through the ROW's attributes; reader.Name and reader.Value then refer
                    // to the current attribute.
                    while (reader.MoveToNextAttribute())
                    {
                        switch (reader.Name)
                        {
                            case "Title1":
                            case "Title2":
                                if (reader.Value != "")
                                {
                                    song.Titles.Add(new Song.Title(reader.Value));
                                }
                                break;
                            case "Lyrics":
                                List<Verse> words = new List<Verse>();
                                // Blank lines split the lyrics into verses numbered from 1. Inside
                                // a verse, empty lines are removed and the rest are joined with
                                // <br/>. Example: "A\nB\n\nC" gives verse 1 "A<br/>B" and verse 2
                                // "C".
                                string[] parts = reader.Value.Split(new string[] { "\r\n\r\n", "\n\n" }, StringSplitOptions.RemoveEmptyEntries);
                                for (int i=0; i<parts.Length; i++)
                                {
                                    Verse w = new Verse(SongVerseTypes.Verse, i + 1);
                                    var xx = parts[i].Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                                    w.Lines = string.Join("<br/>", xx);
                                    words.Add(w);
                                }
                                song.Words = words;
                                break;
                            case "Writer":
                                // "A & B and C" gives three music authors. Parts are not trimmed,
                                // and empty parts are dropped.
                                var authors = reader.Value.Split(new string[] { " & ", " and " }, StringSplitOptions.RemoveEmptyEntries);
                                for (int i=0; i<authors.Length; i++)
                                {
                                    song.Authors.Add(new Song.Author(authors[i], SongAuthorType.Music));
                                }
                                break;
                            case "Copyright":
                                song.Copyright = reader.Value;
                                break;
                            case "Keywords":
                                song.Keywords = reader.Value;
                                break;
                        }
                    }
                }
            }
            reader.Close();
        }

        #endregion
    }
}
