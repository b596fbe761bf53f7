/*
 * Represents a Bible passage in a service list. It picks a Bible from the database (the style's
 * chosen one, else any available), builds a LegacyBiblePassage from the Index reference, and
 * flattens it into an observable list of verse DTOs. That list drives sub-item navigation, which
 * steps through it in chunks of NumberToSelect, and BuildDisplaySettings, which turns a selected
 * chunk into text layers with an optional passage name. A Style change reloads the Bible and tries
 * to keep the existing verse objects, an Index change rebuilds the passage and drops the cached
 * verses, and ExtendPassage grows or shrinks the range and rewrites Index to match.
 */
using DrareRa.DataStructures;
using DrareRa.DataStructures.Database;
using static DrareRa.DataStructures.Database.Bible;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using DrareRa.Languages;
using NLog;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;

namespace DrareRa.ServiceList
{
    [Serializable]
    public class BibleServiceItem : ServiceItem
    {
        [XmlIgnore]
        public LegacyBiblePassage Passage { get => passage; set => passage = value; }
        /// <summary>
        /// Not serialized: the passage is rebuilt from Index by loadPassage whenever the item
        /// reloads or its Index changes.
        /// </summary>
        [NonSerialized]
        private LegacyBiblePassage passage;

        [XmlIgnore]
        public Bible Bible
        {
            get
            {
                // Loaded lazily on first read, so loadPassage and checkBibleChanged can rely on
                // this getter even before Reload has run.
                if (bible == null)
                {
                    loadBible();
                }

                return bible;
            }
        }
        [NonSerialized]
        private Bible bible;
        /// <summary>
        /// The Bible filename comes from the item's own style if one is set, otherwise from the
        /// default Bible style in settings.
        /// </summary>
        private string bibleToUse => ((BibleStyle)Style ?? DrareRaApp.Model.CurrentSettings.Bibles.DefaultStyle).BibleToUse;

        /// <summary>
        /// Cached verse list; null means stale, and the Verses getter regenerates it on the next
        /// read.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private ObservableCollection<BibleVerseDTO> verses;

        /// <summary>
        /// Chunk size used by the Select*SubItem methods; taken from settings once, when the item
        /// is created.
        /// </summary>
        [XmlIgnore]
        public int NumberToSelect { get; set; } = DrareRaApp.Model.CurrentSettings.Bibles.SelectNum;

        private static Logger logger = LogManager.GetCurrentClassLogger();

        public BibleServiceItem(string name, string index) : base(name, index)
        {
            PropertyChanged += BibleServiceItem_PropertyChanged;

            // Subscribed through WeakEventManager so the shared Bible database does not keep this
            // item alive.
            WeakEventManager<BibleDatabase, DatabaseItemEventArgs>.AddHandler(DrareRaApp.Model.BibleDatabase, "ItemChanged", BibleDatabase_ItemChanged);
            // Runs after both handlers are attached, so the initial load already sees the current
            // database.
            Reload();
        }
        public BibleServiceItem() : this(string.Format(BasicView.AltText_NewObject, ResourceEnumConverter.ConvertToString(ServiceItemTypes.Bible)), "")
        {

        }

        /// <summary>
        /// Bible must load first because loadPassage needs it, and the passage must exist before
        /// verses can be generated from it.
        /// </summary>
        public override void Reload()
        {
            loadBible();
            loadPassage();
            verses = generateVerses();

            OnPropertyChanged(nameof(Verses));
        }

        protected override bool checkItemExists()
        {
            // True if the named Bible exists or if any Bible exists at all, which matches the
            // fallback in loadBible.
            return DrareRaApp.Model.BibleDatabase.ItemExists(bibleToUse) || DrareRaApp.Model.BibleDatabase.Items.Count > 0;
        }

        private void BibleDatabase_ItemChanged(object sender, DatabaseItemEventArgs e)
        {
            // Raises ItemExists only when the answer differs from the cached one, so unrelated
            // database edits stay silent.
            if (itemExistsCache != checkItemExists())
            {
                OnPropertyChanged(nameof(ItemExists));
            }
        }
        private void BibleServiceItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Style))
            {
                // A new style may name a different Bible, so the text may need to come from
                // another translation.
                checkBibleChanged();
            }
            if (e.PropertyName == nameof(Index))
            {
                loadPassage();
                // A new reference makes the old verse list wrong; clearing it makes the next
                // Verses read regenerate from the new passage.
                verses = null;

                OnPropertyChanged(nameof(Verses));
            }
        }

        private void checkBibleChanged()
        {
            if (!string.IsNullOrEmpty(bibleToUse))
            {
                // Reloads only when the resolved Bible's filename differs from the one in use, so
                // re-applying the same style keeps everything in place.
                if (Bible == null || bibleToUse != Bible.Filename)
                {
                    loadBible();
                    loadPassage();

                    // Tries to keep the existing verse objects, which callers may hold as a
                    // selection, by copying only the new translation's text into them.
                    var newVerses = generateVerses();
                    bool shouldGenerateNewVerses = false;

                    // Example: the old list is 3:16, 3:17, 3:18 and the new Bible yields the same
                    // three references, so each old verse gets the new text. If the second
                    // reference differed, the first would already be overwritten before the loop
                    // breaks and the whole list is dropped.
                    if (Verses.Count == newVerses.Count)
                    {
                        for (int i = 0; i < Verses.Count; i++)
                        {
                            if (Verses[i].Book != newVerses[i].Book || Verses[i].Chapter != newVerses[i].Chapter || Verses[i].Verse != newVerses[i].Verse)
                            {
                                logger.Warn("Bible verse has been copied across when they do not match");
                                //different verses, do not copy
                                shouldGenerateNewVerses = true;
                                break;
                            }
                            else
                            {
                                //same verse reference, we can move the text here
                                Verses[i].Text = newVerses[i].Text;
                            }
                        }
                    }
                    else
                    {
                        logger.Warn("Bible verses cannot be copied as they are different lengths");
                        shouldGenerateNewVerses = true;
                    }

                    if (shouldGenerateNewVerses)
                    {
                        // Dropping the cache forces the Verses getter to rebuild the list from the
                        // new passage.
                        verses = null;
                        OnPropertyChanged(nameof(Verses));
                    }
                }
            }
        }

        /// <summary>
        /// subItem is a selection as returned by the Select*SubItem methods. It is re-sorted by
        /// chapter, then verse, before display.
        /// </summary>
        public override DisplaySettings BuildDisplaySettings(object subItem)
        {
            DisplaySettings d = new DisplaySettings() { Title = Title };

            IEnumerable<BibleVerseDTO> selectedVerses = (subItem as IEnumerable)?.OfType<BibleVerseDTO>().OrderBy(x => x.Chapter).ThenBy(x => x.Verse);

            BibleStyle s = (BibleStyle)Style ?? DrareRaApp.Model.CurrentSettings.Bibles.DefaultStyle;

            // If subItem is not enumerable, or there is no passage, only the background layer is
            // added.
            if (selectedVerses != null && Passage != null)
            {
                //Get indexes in tho whole passage
                List<int> indexes = new List<int>();
                // Matches by book, chapter and verse rather than by object identity, so the
                // passage learns where the selection sits within the whole verse list.
                for (int i = 0; i < Verses.Count; i++)
                {
                    if (selectedVerses.Any((BibleVerseDTO verse) => { return verse.Book == Verses[i].Book && verse.Chapter == Verses[i].Chapter && verse.Verse == Verses[i].Verse; }))
                    {
                        indexes.Add(i);
                    }
                }

                //Display name
                Passage.SelectVerses(indexes);
                List<string> verseNames = new List<string>();

                // Picks the naming token: the whole passage or just the selected part. Other
                // values add no name here.
                switch (s.Name)
                {
                    case PassageName.Whole:
                        verseNames.Add("[bible-wholepassage]");
                        break;
                    case PassageName.Current:
                        verseNames.Add("[bible-passage]");
                        break;
                }

                if (s.DisplayBibleName || Bible.EnforceCopyright)
                {
                    if (s.UseShortName)
                    {
                        verseNames.Add("[bible-shortname]");
                    }
                    else
                    {
                        verseNames.Add(" [bible-name]");
                    }
                }

                // TokenManager replaces the bracketed tokens with values taken from the passage.
                var verseText = TokenManager.FormatForBiblePassage(string.Join(" ", verseNames), Passage);

                if (!string.IsNullOrEmpty(verseText))
                {
                    // Before and After put the name into the verse stream as a pseudo-verse
                    // numbered 0. Bottom puts it in its own layer instead.
                    switch (s.NamePosition)
                    {
                        case PassageNamePosition.Before:
                            selectedVerses = selectedVerses.Prepend(new BibleVerseDTO() { Verse = 0, Text = verseText + "\n" });
                            break;
                        case PassageNamePosition.After:
                            selectedVerses = selectedVerses.Append(new BibleVerseDTO() { Verse = 0, Text = "\n" + verseText });
                            break;
                        case PassageNamePosition.Bottom:
                            // A smaller, right-aligned, bottom-anchored copy of the style font,
                            // e.g. a 40pt font gives a 30pt name.
                            FontSettings f = s.Font with { FontAlignment = TextAlignment.Right, FontSize = s.Font.FontSize * 0.75f, VerticalAlignment = VerticalAlignment.Bottom };
                            var titlePart = new TextLayerSettings(verseText, f) { Level = LayerLevel.Foreground, AutoSize = false, Margin = new MarginsPercentage(2) };
                            d.Layers.Add(titlePart);
                            break;
                    }
                }

                // Verse numbers follow the item's own style. When the item has no style this is
                // true, whatever the default style says.
                d.Layers.Add(new BibleTextLayerSettings(selectedVerses, s.Font, (Style as BibleStyle)?.VerseNums ?? true) { Level = LayerLevel.Foreground, Margin = s.Margins, Wrap = s.Wrap, AutoSize = s.AutoSize });


                d.Title += " - " + Passage.PassageName;
                // The subtitle shows the passage's first verse, and the title gets the passage
                // name appended.
                d.SubTitle = Passage.FirstVerse;
            }

            // The background is added in every case, falling back to the default Bible background
            // from settings.
            d.AddBackgroundLayer(Background ?? DrareRaApp.Model.CurrentSettings.Bibles.DefaultBackground, DrareRaApp.Model.CurrentSettings.DatabaseLocation);

            return d;
        }

        /// <summary>
        /// Joins the verses' text, using the style's verse-number setting. A space is added after a
        /// verse only when its text does not already end in a newline.
        /// </summary>
        public string GetSelectedVerses(IEnumerable<BibleVerseDTO> selectedVerses, BibleStyle style)
        {
            string t = "";

            int i = 0;
            foreach (BibleVerseDTO verse in selectedVerses)
            {
                t += verse.ToString(style.VerseNums);
                if (!t.EndsWith(Environment.NewLine))
                {
                    t += " ";
                }

                i++;
            }

            return t;
        }
        /// <summary>
        /// Falls back to the first Bible in the database when the named one is missing. With an
        /// empty database the default entry's null value is taken.
        /// </summary>
        private void loadBible()
        {
            //first load specified bible
            if (DrareRaApp.Model.BibleDatabase.ItemExists(bibleToUse))
            {
                bible = DrareRaApp.Model.BibleDatabase[bibleToUse];
            }
            else
            {
                //then load any available bible
                bible = DrareRaApp.Model.BibleDatabase.Items.FirstOrDefault().Value;
            }
        }
        private void loadPassage()
        {
            // Without a Bible, the previous Passage is left as it is.
            if (Bible != null)
            {
                // Index holds the passage reference string; ExtendPassage writes it as
                // book-chapter:verse-chapter:verse.
                Passage = new LegacyBiblePassage(Bible, Index, "");
            }
        }

        [XmlIgnore]
        public ObservableCollection<BibleVerseDTO> Verses
        {
            get
            {
                // Regenerated lazily after Index or Bible changes. Listeners are told so that
                // bound views pick up the new list.
                if (verses == null)
                {
                    verses = generateVerses();
                    OnPropertyChanged(nameof(Verses));
                }

                return verses;
            }
        }

        /// <summary>
        /// Flattens the passage chapter by chapter, in the order the passage's collections hand
        /// them out, into one list that all index-based navigation uses.
        /// </summary>
        private ObservableCollection<BibleVerseDTO> generateVerses()
        {
            ObservableCollection<BibleVerseDTO> verses = new ObservableCollection<BibleVerseDTO>();

            if (Passage != null)
            {
                Book b = Passage.GetPassage();

                foreach (var chapter in b.Chapters.Values)
                {
                    foreach (var ver in chapter.Verses.Values)
                    {
                        BibleVerseDTO verse = new BibleVerseDTO()
                        {
                            Book = b.Index,
                            Chapter = chapter.Num,
                            Verse = ver.Num,
                            Text = ver.Text
                        };

                        verses.Add(verse);
                    }
                }
                // An empty result, such as a reference outside this Bible, is only logged and
                // yields an empty list.
                if (verses.Count == 0)
                {
                    logger.Warn("Constructed empty passage from " + Passage.Verse + " using " + Bible.Filename);
                }
            }

            return verses;
        }

        /// <summary>
        /// Example: with NumberToSelect 2, five verses and a current selection of v1,v2, the next
        /// index is 2, giving v3,v4. The next call gives v5 alone, and after that the end branch
        /// either wraps or keeps v5.
        /// </summary>
        public override object SelectNextSubItem(object currentSubItem, bool wrapSelection)
        {
            IEnumerable<BibleVerseDTO> currentSubItems = (currentSubItem as IList)?.OfType<BibleVerseDTO>();

            if (currentSubItems == null || currentSubItems.Count() == 0)
            {
                return SelectFirstSubItem();
            }

            List<BibleVerseDTO> selectedSubItems = new List<BibleVerseDTO>();

            BibleVerseDTO endVerse = currentSubItems.Last();
            // A verse not found in the list gives IndexOf -1, so the index is 0 and selection
            // restarts at the first verse.
            var index = Verses.IndexOf(endVerse) + 1;
            if (index > Verses.Count - 1)
            {
                //End
                if (wrapSelection)
                {
                    return SelectFirstSubItem();
                }
                else
                {
                    //do nothing
                    return currentSubItems.ToList();
                }
            }
            // The final chunk may be shorter than NumberToSelect when the list runs out.
            for (int i = index; (i < index + NumberToSelect && i < Verses.Count); i++)
            {
                selectedSubItems.Add(Verses[i]);
            }

            return selectedSubItems;
        }
        public override object SelectPreviousSubItem(object currentSubItem, bool wrapSelection)
        {
            IEnumerable<BibleVerseDTO> currentSubItems = (currentSubItem as IList)?.OfType<BibleVerseDTO>();

            if (currentSubItems == null || currentSubItems.Count() == 0)
            {
                return SelectLastSubItem();
            }

            List<BibleVerseDTO> selectedSubItems = new List<BibleVerseDTO>();

            BibleVerseDTO endVerse = currentSubItems.First();
            // Steps back from the first selected verse. A verse not in the list gives -2, which
            // takes the end branch.
            var index = Verses.IndexOf(endVerse) - 1;
            if (index < 0)
            {
                //End
                if (wrapSelection)
                {
                    return SelectLastSubItem();
                }
                else
                {
                    //do nothing
                    return currentSubItems.ToList();
                }
            }
            // Walks backwards and inserts at the front, so the result stays in reading order: from
            // v5 with chunk 2 it gives v3,v4.
            for (int i = index; (i > index - NumberToSelect && i >= 0); i--)
            {
                selectedSubItems.Insert(0, Verses[i]);
            }

            return selectedSubItems;
        }
        public override object SelectFirstSubItem()
        {
            List<BibleVerseDTO> selectedSubItems = new List<BibleVerseDTO>();

            for (int i = 0; i < NumberToSelect && i < Verses.Count; i++)
            {
                selectedSubItems.Add(Verses[i]);
            }

            return selectedSubItems;
        }
        /// <summary>
        /// The last chunk is sized to line up with the chunks Next produces from the start. Five
        /// verses in chunks of 2 give rem 1, so only v5. Four verses give rem 0, treated as 2, so
        /// v3,v4.
        /// </summary>
        public override object SelectLastSubItem()
        {
            List<BibleVerseDTO> selectedSubItems = new List<BibleVerseDTO>();

            var rem = Verses.Count % NumberToSelect;
            if (rem == 0)
            {
                rem = NumberToSelect;
            }

            for (int i = Math.Max(0, Verses.Count - rem); i < Verses.Count; i++)
            {
                selectedSubItems.Add(Verses[i]);
            }

            return selectedSubItems;
        }
        /// <summary>
        /// True when the selection's final verse is the last verse in the list. An empty list gives
        /// false.
        /// </summary>
        public override bool IsLastItem(object subItem)
        {
            var subItems = subItem as List<BibleVerseDTO>;
            return (subItems.Count > 0 && Verses.IndexOf(subItems.Last()) == Verses.Count - 1);
        }
        public override bool IsFirstItem(object subItem)
        {
            var subItems = subItem as List<BibleVerseDTO>;
            // True when the selection's first verse is the first verse in the list.
            return (subItems.Count > 0 && Verses.IndexOf(subItems.First()) == 0);
        }

        /// <summary>
        /// Positive numVerses adds and negative removes, one verse per step. atEnd chooses which
        /// end. Chapter boundaries are crossed within the same book, and steps past the book's
        /// first or last verse do nothing.
        /// </summary>
        public void ExtendPassage(bool atEnd, int numVerses)
        {
            // The current bounds come from the whole passage and are then updated as each verse is
            // added or removed.
            var b = Passage.GetWholePassage();
            var firstChapter = b.Chapters.First().Value.Num;
            var firstVerse = b.Chapters.First().Value.Verses.First().Value.Num;
            var endChapter = b.Chapters.Last().Value.Num;
            var endVerse = b.Chapters.Last().Value.Verses.Last().Value.Num;

            for (int i = 0; i < Math.Abs(numVerses); i++)
            {
                if (numVerses > 0)
                {
                    //add verses
                    if (atEnd)
                    {
                        // Extends within the chapter while its last verse number is higher, taking
                        // the next number as the next verse.
                        if (Bible.Books[b.Num].Chapters[endChapter].Verses.Last().Key > endVerse)
                        {
                            endVerse++;
                            Verses.Add(new BibleVerseDTO() { Book = b.Index, Chapter = endChapter, Verse = endVerse, Text = Bible.Books[b.Num].Chapters[endChapter].Verses[endVerse].Text });
                        }
                        else if (Bible.Books[b.Num].Chapters.Last().Key > endChapter)
                        {
                            endChapter++;
                            endVerse = 1;
                            Verses.Add(new BibleVerseDTO() { Book = b.Index, Chapter = endChapter, Verse = endVerse, Text = Bible.Books[b.Num].Chapters[endChapter].Verses[endVerse].Text });
                        }
                    }
                    else
                    {
                        // Backwards, it moves to the previous verse, or else to the last verse of
                        // the previous chapter.
                        if (firstVerse > 1)
                        {
                            firstVerse--;
                            Verses.Insert(0, new BibleVerseDTO() { Book = b.Index, Chapter = firstChapter, Verse = firstVerse, Text = Bible.Books[b.Num].Chapters[firstChapter].Verses[firstVerse].Text });
                        }
                        else if (firstChapter > 1)
                        {
                            firstChapter--;
                            firstVerse = Bible.Books[b.Num].Chapters[firstChapter].Verses.Last().Key;
                            Verses.Insert(0, new BibleVerseDTO() { Book = b.Index, Chapter = firstChapter, Verse = firstVerse, Text = Bible.Books[b.Num].Chapters[firstChapter].Verses[firstVerse].Text });
                        }
                    }
                }
                else
                {
                    //remove verses
                    if (Verses.Count > 1)
                    {
                        if (atEnd)
                        {
                            Verses.RemoveAt(Verses.Count - 1);
                            endChapter = Verses.Last().Chapter;
                            endVerse = Verses.Last().Verse;
                        }
                        else
                        {
                            Verses.RemoveAt(0);
                            firstChapter = Verses[0].Chapter;
                            firstVerse = Verses[0].Verse;
                        }
                    }
                }
            }

            // The reference is rebuilt from the final bounds, e.g. first 3:16 and end 3:18 give a
            // chapter:verse part of 3:16-3:18. Then the passage and title are refreshed.
            Index = $"{b.Index}-{firstChapter}:{firstVerse}-{endChapter}:{endVerse}";
            loadPassage();

            Title = Passage.WholePassageName;

            OnPropertyChanged(nameof(Verses));
        }
    }
}
