/*
 * Builds a MigraDoc document from a service list and renders it to PDF or RTF. The constructor
 * creates a one-section document whose footer shows an image written to a temporary PNG. The
 * caller then sets styles with SetupStandardStyles, adds a title and items through AddServiceItem,
 * which can expand songs through AddSong and AddSongVerse, saves with SavePdf or SaveRTF, and
 * finally calls Cleanup to delete the temporary images. Paragraphs refer to styles by name, and
 * the custom names used by the item methods are only added in SetupStandardStyles.
 */
using System.IO;
using System.Collections.Generic;

using FW = DrareRa.DataStructures;

using PdfSharp.Pdf;

using MigraDoc.RtfRendering;
using MigraDoc.Rendering;
using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Tables;

namespace DrareRa.ImportExportResources
{
    /// <summary>
    /// http://www.pdfsharp.com/PDFsharp/index.php?option=com_content&task=view&id=79&Itemid=11
    /// </summary>
    public class PdfExport
    {
        /// <summary>
        /// Built up across calls; every Add method appends to its last section.
        /// </summary>
        MigraDoc.DocumentObjectModel.Document document;
        FW::SongDatabase songDatabase;
        FW::BibleDatabase bibleDatabase;
        /// <summary>
        /// Paths of temporary image files written for the document, kept so Cleanup can delete them
        /// after rendering.
        /// </summary>
        List<string> images;

        public PdfExport()
        {
            document = CreateDocument();
            document.UseCmykColor = true;

            images = new List<string>();

            //header/footer image
            string temp = Path.GetTempFileName();
            // GetTempFileName creates an empty file; it is deleted and ".png" appended so the
            // saved image has a PNG extension and the empty placeholder does not remain.
            File.Delete(temp);
            temp += ".png";
            DrareRa.Resources.Images.SplashScreen.Save(temp, System.Drawing.Imaging.ImageFormat.Png);

            // The image is attached by path to the footer of the only section existing at this
            // point, so the file must stay on disk until rendering and is removed by Cleanup
            // instead of here.
            MigraDoc.DocumentObjectModel.Shapes.Image makerImage = document.LastSection.Footers.Primary.AddImage(temp);
            images.Add(temp);
            makerImage.Height = "1cm";
            makerImage.LockAspectRatio = true;
            makerImage.RelativeVertical = MigraDoc.DocumentObjectModel.Shapes.RelativeVertical.Line;
            makerImage.RelativeHorizontal = MigraDoc.DocumentObjectModel.Shapes.RelativeHorizontal.Margin;
            // The image is 1 cm high with its aspect ratio kept, sits at the bottom right of the
            // margin, and text flows through it.
            makerImage.Top = MigraDoc.DocumentObjectModel.Shapes.ShapePosition.Bottom;
            makerImage.Left = MigraDoc.DocumentObjectModel.Shapes.ShapePosition.Right;
            makerImage.WrapFormat.Style = MigraDoc.DocumentObjectModel.Shapes.WrapStyle.Through;
        }

        /// <summary>
        /// The databases are needed by AddServiceItem for full song items; the parameterless
        /// constructor leaves both null.
        /// </summary>
        public PdfExport(FW.SongDatabase songDB, FW.BibleDatabase bibleDB)
            : this()
        {
            songDatabase = songDB;
            bibleDatabase = bibleDB;
        }

        public void Cleanup()
        {
            foreach(string temp in images)
            {
                if(File.Exists(temp))
                {
                    // Delete failures are swallowed so one locked file does not stop the others
                    // from being removed.
                    try
                    {
                        File.Delete(temp);
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
        }

        public void SaveRTF(string filename)
        {
            RtfDocumentRenderer rtfRenderer = new RtfDocumentRenderer();
            rtfRenderer.Render(document, filename, null);

            // Opens the written file in its associated application once rendering finishes.
            System.Diagnostics.Process.Start(filename);
        }

        public void SavePdf(string filename)
        {
            // The true argument requests Unicode text; RenderDocument must run before PdfDocument
            // can be saved.
            PdfDocumentRenderer renderer = new PdfDocumentRenderer(true, PdfFontEmbedding.Default);
            renderer.Document = document;
            renderer.RenderDocument();
            renderer.PdfDocument.Save(filename);

            System.Diagnostics.Process.Start(filename);
        }

        private static Document CreateDocument()
        {
            Document document = new Document();
            document.Info.Author = "DrareRa";

            Section section = document.AddSection();

            return document;
        }

        public void SetupStandardStyles(int baseFontSize)
        {
            Style style = document.Styles["Normal"];
            style.Font.Name = "Verdana";
            style.ParagraphFormat.SpaceBefore = 6;
            style.Font.Size = baseFontSize;

            style = document.Styles["Heading1"];
            style.Font.Name = "Tahoma";
            style.Font.Size = document.Styles["Normal"].Font.Size + 12;
            style.Font.Bold = true;
            // Heading1 starts a new page; AddTitle uses it.
            style.ParagraphFormat.PageBreakBefore = true;
            style.ParagraphFormat.SpaceAfter = 6;

            style = document.Styles["Heading2"];
            style.Font.Size = document.Styles["Normal"].Font.Size + 6;
            style.Font.Bold = true;
            style.ParagraphFormat.PageBreakBefore = false;
            style.ParagraphFormat.SpaceAfter = 0;
            style.ParagraphFormat.SpaceBefore = 18;

            style = document.Styles["Heading3"];
            style.Font.Size = document.Styles["Normal"].Font.Size + 4;
            style.Font.Bold = true;
            style.Font.Italic = true;
            style.ParagraphFormat.SpaceBefore = 6;

            style = document.Styles["Header"];
            style.ParagraphFormat.AddTabStop("16cm", TabAlignment.Right);

            style = document.Styles["Footer"];
            style.ParagraphFormat.AddTabStop("8cm", TabAlignment.Center);

            style = document.Styles.AddStyle("Subheading", "Normal");
            style.Font.Italic = true;
            style.Font.Size = document.Styles["Normal"].Font.Size + 1;
            style.ParagraphFormat.SpaceBefore = 0;

            style = document.Styles.AddStyle("ItemName", "Normal");
            style.Font.Bold = true;

            style = document.Styles.AddStyle("ItemNote", "Normal");
            style.Font.Italic = true;
            style.ParagraphFormat.SpaceBefore = 0;

            style = document.Styles.AddStyle("Copyright", "Normal");
            // Two points below Normal, truncated to int and passed through Helper.Clamp with
            // bounds 0 and 9999; a base of 8 gives 6.
            style.Font.Size = FW::Helper.Clamp((int)(document.Styles["Normal"].Font.Size - 2), 0, 9999);
            style.ParagraphFormat.Alignment = ParagraphAlignment.Right;
            style.ParagraphFormat.SpaceBefore = 0;

            style = document.Styles.AddStyle("SongVerse", "Normal");
            style.ParagraphFormat.SpaceBefore = document.Styles["Normal"].Font.Size * 1.2;

            // Based on SongVerse, so it inherits that spacing and adds a 30 point indent and
            // italics.
            style = document.Styles.AddStyle("SongChorus", "SongVerse");
            style.ParagraphFormat.LeftIndent = 30;
            style.Font.Italic = true;
        }

        public void StartNewSection()
        {
            Section nSection = document.AddSection();
        }

        public void AddSong(FW::Song song, bool verseNames, PDFSettings.CopyrightPosition copyright, string copyrightToken)
        {
            Section section = document.LastSection;

            Paragraph title = section.AddParagraph();
            title.Style = "Heading2";
            title.AddFormattedText(song.Titles[0].Content, TextFormat.Bold);

            if (copyright == PDFSettings.CopyrightPosition.Top)
            {
                Paragraph copyrightPara = section.AddParagraph();
                string copyrightString = copyrightToken;
                copyrightPara.AddFormattedText(FW::TokenManager.FormatForSong(copyrightString, song));
                copyrightPara.Style = "Subheading";
            }

            List<FW::Song.Verse> Verses = new List<FW::Song.Verse>();
            Verses.AddRange(song.GetAllVerses());
            bool found = false;

            // Each name merges the lines of every remaining verse whose Name or NameNoPart
            // matches, so parts of one verse print together. Matches are removed from the pool,
            // and i-- keeps the loop from skipping the element that shifts into the freed index.
            foreach (string vName in song.VerseOrder)
            {
                //Create a new verse object to hold just the verse name and lines
                FW::Song.Verse nVerse = new FW::Song.Verse(vName);
                found = false;

                //Cycle through all of the verses looking for this one
                for (int i = 0; i < Verses.Count; i++)
                {
                    //if we found this verse in the verses list
                    if (Verses[i].NameNoPart == vName || Verses[i].Name == vName)
                    {
                        //add the lines from the verse we found to the new verse
                        nVerse.Lines.AddRange(Verses[i].Lines);

                        //found it, remove to make searching easier
                        Verses.RemoveAt(i--);
                        found = true;
                    }
                }

                // A name with no remaining match, because it repeats in the order or no such verse
                // exists, prints only its heading. For order v1 c v2 c, the chorus lyrics print at
                // the first c and the second c prints just its title.
                if (!found)
                {
                    AddSongVerse(section, nVerse, verseNames, true);
                }
                else
                {
                    AddSongVerse(section, nVerse, verseNames);
                }
            }

            //Go through all of the other verses and add them to the end
            foreach (FW::Song.Verse verse in Verses)
            {
                AddSongVerse(section, verse, verseNames);
            }

            if (copyright == PDFSettings.CopyrightPosition.Bottom)
            {
                Paragraph copyrightPara = section.AddParagraph();
                // The template is built from localized phrases holding token names, which
                // FormatForSong fills in from the song.
                string copyrightString = "[" + string.Format(DrareRa.Resources.LangStrings.Copyright_By, "song-authors-general") + "]" +
                                                    "[, " + string.Format(DrareRa.Resources.LangStrings.Copyright_WordsBy, "song-authors-words") + "]" +
                                                    "[, " + string.Format(DrareRa.Resources.LangStrings.Copyright_MusicBy, "song-authors-music") + "]" +
                                                    "[ © song-copyright]";
                copyrightPara.AddFormattedText(FW::TokenManager.FormatForSong(copyrightString, song));
                copyrightPara.Style = "Copyright";
            }
        }

        /// <summary>
        /// The heading is bold when includeName is set, and plain when only titleOnly is set. A
        /// line break follows only when includeName is set and titleOnly is not, and the lyrics are
        /// appended in every case.
        /// </summary>
        private void AddSongVerse(Section section, FW::Song.Verse verse, bool includeName, bool titleOnly = false)
        {
            Paragraph paragraph = section.AddParagraph();

            //Set the paragraph format
            if (verse.Type == FW::Song.VerseTypes.Chorus)
            {
                paragraph.Style = "SongChorus";
            }
            else
            {
                paragraph.Style = "SongVerse";
            }

            //Add the title
            if (includeName)
            {
                paragraph.AddFormattedText(verse.TranslateTitle(true), TextFormat.Bold);
            }
            else if (titleOnly)
            {
                paragraph.AddFormattedText(verse.TranslateTitle(true));
            }

            if (!titleOnly)
            {
                //add the new line if we had the title
                if (includeName)
                {
                    paragraph.AddFormattedText("\n");
                }
            }

            //add the lyrics
            paragraph.AddFormattedText(verse.Lyrics);
        }

        /// <summary>
        /// With FullItems, existing songs expand to full lyrics and Bible items print their name
        /// plus a paragraph containing item.Index. Every other case falls through to a name line
        /// and an optional note, styled Heading2 and Subheading when full and ItemName and ItemNote
        /// otherwise.
        /// </summary>
        public void AddServiceItem(FW::ServiceItem item, PDFSettings settings, string copyrightToken)
        {
            if (settings.FullItems)
            {
                switch (item.Type)
                {
                    case FW::ServiceItemTypes.Song:
                        // A song that does not exist falls through to the name-only output below.
                        if (item.ItemExists)
                        {
                            AddSong(songDatabase[item.Index], settings.VerseNums, settings.Copyright, copyrightToken);
                            return;
                        }
                        break;
                    case FW::ServiceItemTypes.BibleVerse:
                        {
                            Paragraph name = document.LastSection.AddParagraph();
                            name.AddFormattedText(item.Name);
                            name.Style = "Heading2";

                            Paragraph verse = document.LastSection.AddParagraph();
                            verse.AddFormattedText(item.Index);
                            return;
                        }
                }
            }

            Paragraph para = document.LastSection.AddParagraph();
            para.AddFormattedText(item.Name);
            para.Style = (settings.FullItems ? "Heading2" : "ItemName");

            // A null or empty note adds no paragraph.
            if(item.Note != null && item.Note!="")
            {
                Paragraph note = document.LastSection.AddParagraph();
                note.AddFormattedText(item.Note);
                note.Style = (settings.FullItems ? "Subheading" : "ItemNote");
            }
        }

        public void AddTitle(string title)
        {
            Paragraph para = document.LastSection.AddParagraph();
            para.AddFormattedText(title);
            para.Style = "Heading1";
        }

        /// <summary>
        /// Per-export options passed by value to AddServiceItem and on to AddSong.
        /// </summary>
        public struct PDFSettings
        {
            public bool FullItems;
            public bool VerseNums;
            public CopyrightPosition Copyright;

            /// <summary>
            /// The StringValue attributes supply the strings the dialog shows, and the dialog maps
            /// both ways through StringEnum.
            /// </summary>
            public enum CopyrightPosition
            {
                [FW::StringValue("None", "ExportCopyrightPosition_None")]
                None = 0,
                [FW::StringValue("Top", "ExportCopyrightPosition_Top")]
                Top = 1,
                [FW::StringValue("Bottom", "ExportCopyrightPosition_Bottom")]
                Bottom = 2,
            }
        }
    }
}
