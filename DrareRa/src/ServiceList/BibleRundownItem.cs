using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using DrareRa.Core;
using DrareRa.Core.Interfaces;
using DrareRa.DataStructures;
using DrareRa.DataStructures.CCLI;
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using DrareRa.Managers.Bible;
using DrareRa.Managers.Graphical;
using DrareRa.Model;
using DrareRa.ViewModel;
using Ninject;
using NLog;
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace DrareRa.ServiceList
{
    /// <summary>
    /// Represents an item in a Rundown in a service <see cref="ServiceToDisplay"/> that is a bible text to display
    ///
    /// <![CDATA[Serialized with (MemberlistItemAttributeConverter<T>), <RundownItem>, <RundownItemAttribute>, and <RundownItemConverter>]]>
    /// </summary>
    [Serializable]
    public class BibleRundownItem : RundownItemMultiCue<BibleRundownItemDTO, DataStructures.Database.Bible.Verse, BibleStyle>
    {
        private static ILogger logger = LogManager.GetCurrentClassLogger();
        readonly BiblePassageSettings biblePreferences;

        [NonSerialized]
        private DataStructures.Database.Bible.LegacyBiblePassage passage;
        [NonSerialized]
        private DataStructures.Database.Bible bible;

        int? numberOfVersesToSelect = null;

        [NonSerialized]
        [XmlIgnore]
        private ObservableCollection<BibleVerseVM>? verses;

        public BibleReference Reference => BibleReference.Parse(Data.Index);

        public override BibleStyle DefaultStyle => preferences.Bibles.DefaultStyle;

        public override BibleStyle AggregatedStyle
        {
            get
            {
                // A style that names a bible no longer in the database is cleared before
                // aggregation, so the base style falls through to the default bible instead of a
                // missing one.
                if (Data.Style.BibleToUse is not null && !database.Bibles.ItemExists(Data.Style.BibleToUse))
                {
                    logger.Info("Reseting " + nameof(BibleStyle.BibleToUse) + $" as the specified bible {Data.Style.BibleToUse} is not in the database");
                    Data.Style.BibleToUse = null;
                }

                return base.AggregatedStyle;
            }
        }

        /// <summary>
        /// <br/><strong>Use new CuelistTyped property</strong>
        /// <br/>The verses to display
        /// </summary>

#nullable disable
        [XmlIgnore]
        [Obsolete]
        public DataStructures.Database.Bible.LegacyBiblePassage Passage
        {
            get => passage;
            set => passage = value;
        }
#nullable enable

        public DataStructures.Database.Bible? Bible => bible;
        public int NumberToSelect
        {
            // Falls back from the per-item count to the preference SelectNum, then to 3 when
            // preferences are absent, so an item that never set its own count follows the
            // preference.
            get => numberOfVersesToSelect ?? biblePreferences?.SelectNum ?? 3;
            set => numberOfVersesToSelect = value;
        }

        /// <summary>
        /// Creates a new instance with the bible options specified in <see cref="BibleItem" />
        /// </summary>
        /// <param name="data">
        /// <strong>Must</strong> be a valid <see cref="BibleRundownItemDTO" />
        /// <br/>with a valid location of the bible (do not use this constructor for a byte array)
        /// <br/>valid verse(s)
        /// <br/>and a valid version to use
        /// </param>
        /// <param name="database">
        /// The opened bibles
        /// <br/>Can be <c>null</c> if the database is closed
        /// </param>
        /// <inheritdoc cref="RundownItem{D,T}(D, DataStructures.Database.IDatabase, Preferences)"/>
        public BibleRundownItem(BibleRundownItemDTO data, IDatabase database, Preferences preferences)
            : base(data, database, preferences)
        {
            ItemExists = true;
        }

        public override void RefreshCuelist()
        {
            // Builds the cues from the bible of the item's aggregated style,
            // then replaces the whole cuelist with the passage's verses.
            BiblePassage passage = new(database.Bibles[AggregatedStyle.BibleToUse], BibleReference.Parse(Data.Index));

            Cuelist = Cuelist.Clear().AddRange(passage.Verses);
        }

        /// <summary>
        /// UI ONLY
        /// <br/>The verses one at a time
        /// </summary>
        /// <remarks>Always <b>only</b> returns the text of the bible version the item has as <see cref="Bibles"/></remarks>
        [Obsolete("Use new CuelistTyped property")]
        public ObservableCollection<BibleVerseVM> Verses
        {
            get
            {
                // When the cache is empty, this raises a change notification and still returns
                // null; callers must tolerate null.
                if (verses != null)
                    return verses;

                OnPropertyChanged(nameof(Verses));
                return verses;
            }
        }

        /// <summary>
        /// Extends the passage.
        /// </summary>
        /// <param name="atEnd">If true, will extend the ending reference. Otherwise the beginning.</param>
        /// <param name="numVerses">The number of verses to extend the passage.</param>
        public void ExtendPassage(bool atEnd, int numVerses)
        {
            DataStructures.Database.Bible.Book book = Passage.GetWholePassage();

            //book.Index will possibly be different from parameter bookName parameter if the passage is not in the current bookName order to display
            //(example: Matthew before Mark in some bibles)

            //should always be the same bookName as the whole passage bookName
            //if the passages are split between bookNames, we won't know so just extend the first section

            int beginChapter = book.Chapters.First().Value.Num;
            // Begin and end come from the first and last chapter of the whole passage, so a
            // passage spanning several chapters extends from its true outer edges.
            int beginVerse = book.Chapters.First().Value.ObsoleteVerses.First().Value.Num;

            int endChapter = book.Chapters.Last().Value.Num;
            int endVerse = book.Chapters.Last().Value.ObsoleteVerses.Last().Value.Num;

            // Each loop step moves one verse: a positive count grows the passage and a negative
            // count shrinks it by the absolute value.
            for (int i = 0; i < Math.Abs(numVerses); i++)
                if (numVerses > 0)
                { //if extending the passage, add to the beginning or end by 1 verse each loop
                    //add to end or beginning?
                    if (atEnd)
                    {
                        //if there are still verses in the chapter
                        if (Bible.Books[book.Num].Chapters[endChapter].ObsoleteVerses.Last().Key > endVerse)
                        {
                            endVerse++;
                            Verses.Add(new BibleVerseVM() { Book = book.Index, Chapter = endChapter, Verse = endVerse, Text = Bible.Books[book.Num].Chapters[endChapter].ObsoleteVerses[endVerse].Text });
                        }
                        //otherwise go to the next chapter
                        else if (Bible.Books[book.Num].Chapters.Last().Key > endChapter)
                        {
                            endChapter++;
                            endVerse = 1;
                            Verses.Add(new BibleVerseVM() { Book = book.Index, Chapter = endChapter, Verse = endVerse, Text = Bible.Books[book.Num].Chapters[endChapter].ObsoleteVerses[endVerse].Text });
                        }
                    }
                    else
                    {
                        // Going backwards from verse 1 jumps to the last verse of the previous
                        // chapter; at chapter 1 verse 1 nothing is added.
                        if (beginVerse > 1)
                        {
                            beginVerse--;
                            Verses.Insert(0, new BibleVerseVM() { Book = book.Index, Chapter = beginChapter, Verse = beginVerse, Text = Bible.Books[book.Num].Chapters[beginChapter].ObsoleteVerses[beginVerse].Text });
                        }
                        else if (beginChapter > 1)
                        {
                            beginChapter--;
                            beginVerse = Bible.Books[book.Num].Chapters[beginChapter].ObsoleteVerses.Last().Key;
                            Verses.Insert(0, new BibleVerseVM() { Book = book.Index, Chapter = beginChapter, Verse = beginVerse, Text = Bible.Books[book.Num].Chapters[beginChapter].ObsoleteVerses[beginVerse].Text });
                        }
                    }
                }
                else if (Verses.Count > 1)
                { // if shrinking the passage, remove the first or last item each loop - else do nothing

                    if (atEnd)
                    {
                        Verses.RemoveAt(Verses.Count - 1);
                        endChapter = Verses.Last().Chapter;
                        endVerse = Verses.Last().Verse;
                    }
                    else
                    {
                        Verses.RemoveAt(0);
                        beginChapter = Verses[0].Chapter;
                        beginVerse = Verses[0].Verse;
                    }
                }

            //recalculate the indexString
            Data.Index = $"{book.Index}-{beginChapter}:{beginVerse}-{endChapter}:{endVerse}";

            // The passage is reloaded from the new index before the title is taken from it, so the
            // title reflects the extended range.
            loadPassage();
            Data.Title = Passage.WholePassageName;

            OnPropertyChanged(nameof(Verses));
        }

        public override MultiCue<DataStructures.Database.Bible.Verse>? GetFirstCueTyped()
            => new MultiCue<DataStructures.Database.Bible.Verse>(CuelistTyped.Take(preferences.Bibles.SelectNum));

        public override MultiCue<DataStructures.Database.Bible.Verse>? GetLastCueTyped()
            => new MultiCue<DataStructures.Database.Bible.Verse>(CuelistTyped.TakeLast(preferences.Bibles.SelectNum));

        public override MultiCue<DataStructures.Database.Bible.Verse>? GetNextCue(MultiCue<DataStructures.Database.Bible.Verse> currentCue)
        {
            // The next cue starts after the last verse of the current cue; with SelectNum 3 and
            // current verses at 3–5, the next is 6–8.
            int indexOfLast = Cuelist.IndexOf(currentCue.Cues.LastOrDefault());

            // Return null if there is no next cue
            if (indexOfLast + 1 >= Cuelist.Count)
                return null;

            return new MultiCue<DataStructures.Database.Bible.Verse>(CuelistTyped.Skip(indexOfLast + 1).Take(preferences.Bibles.SelectNum));
        }

        public override MultiCue<DataStructures.Database.Bible.Verse>? GetPreviousCue(MultiCue<DataStructures.Database.Bible.Verse> currentCue)
        {
            int indexOfFirst = Cuelist.IndexOf(currentCue.Cues.FirstOrDefault());

            // Return null if there is no previous cue
            if (indexOfFirst - 1 < 0)
                return null;

            // Steps back SelectNum verses from the first shown verse; with first at index 1 and
            // SelectNum 3, Skip(-2) acts as Skip(0) and yields 0–2, overlapping the current cue.
            return new MultiCue<DataStructures.Database.Bible.Verse>(CuelistTyped.Skip(indexOfFirst - preferences.Bibles.SelectNum).Take(preferences.Bibles.SelectNum));
        }

        public override DisplaySettings BuildDisplaySettings(MultiCue<DataStructures.Database.Bible.Verse>? cue)
        {
            DisplaySettings displaySettings = new()
            {
                Title = Data.Title
            };

            BibleStyle style = AggregatedStyle;

            if (cue is not null)
            {
                // Verses are ordered by their place in the passage so the text reads in order
                // regardless of cue order, also across a chapter break.
                string text = GetVerseText(cue.Cues.OrderBy(v => Cuelist.IndexOf(v)), style);

                List<string> bibleName = new();

                switch (style.Name)
                {
                    case PassageName.WholePassage:
                        bibleName.Add("[bible-wholepassage]");
                        break;
                    case PassageName.Passage:
                        bibleName.Add("[bible-passage]");
                        break;
                }

                if (style.DisplayBibleName.Value || this.Bible!.EnforceCopyright)
                {
                    if (!style.UseShortName.Value)
                        bibleName.Add(" [bible-name]");
                    else
                        bibleName.Add("[bible-shortname]");
                }

                // The tokens collected above are expanded against the passage; an empty result
                // adds no name anywhere.
                string name = TokenManager.FormatForBiblePassage(string.Join(" ", bibleName), Passage);

                if (!string.IsNullOrEmpty(name))
                {
                    switch (style.NamePosition)
                    {
                        case PassageNamePosition.BeforeText:
                            text = name + Environment.NewLine + text;
                            break;
                        case PassageNamePosition.AfterText:
                            text += Environment.NewLine + name;
                            break;
                        case PassageNamePosition.FlyInVerse:
                            // The fly-in name is a separate small layer: a copy of the style,
                            // right-aligned, 12 pt, at the bottom.
                            BibleStyle nameStyle = style with
                            {
                                FontAlignment = System.Windows.TextAlignment.Right,
                                FontSize = 12,
                                VerticalAlignment = System.Windows.VerticalAlignment.Bottom
                            };

                            TextLayerSettings textLayer = new(name, nameStyle)
                            {
                                Level = DataStructures.DisplaySettings.LayerLevel.Text,
                                Margin = new(2)
                            };

                            displaySettings.Layers.Add(textLayer);
                            break;
                    }
                }

                // The main text layer goes after any fly-in name layer in the layer list.
                displaySettings.AddTextLayer(text, style);

                displaySettings.Title += Data.Index;

                displaySettings.SubTitle = "SUBTITLE";
            }

            // The item's own background wins; otherwise the bible default background is used, even
            // when there is no cue.
            displaySettings.AddBackgroundLayer(Data.Background ?? preferences.Bibles.DefaultBackground, preferences.DatabaseLocation);

            return displaySettings;
        }

        public static string GetVerseText(IEnumerable<DataStructures.Database.Bible.Verse> verses, BibleStyle style)
        {
            string text = "";
            foreach (var verse in verses)
            {
                // A verse that already ends with a newline gets no trailing space; every other
                // verse is followed by a single space, including the last.
                text += verse?.ToString(style.VerseNums.Value);

                if (!text.EndsWith(Environment.NewLine))
                    text += " ";
            }

            return text;
        }

        private void loadPassage()
        {
            // Without a loaded bible the passage is left unchanged.
            if (Bible != null)
                Passage = new(Bible, Data.Index, "");
        }
    }
}
