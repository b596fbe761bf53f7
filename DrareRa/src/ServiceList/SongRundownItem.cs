/*
 * Turns a database song into a list of verse cues and renders one cue at a time. RefreshCuelist
 * looks the song up by Data.Index and can add a title cue first. It then lays out the verses in
 * one of three ways: the custom order named by SelectedVerseOrderName, else the song's default
 * order, else the stored word order. It wraps each verse in a SongVerseDisplayVM.
 * BuildDisplaySettings takes one of those cues and builds the title, subtitle, lyric text layer
 * with per-verse style changes, an optional licence block and the background.
 * SelectedVerseOrderName must hold the wanted name before RefreshCuelist runs, because that is
 * where the order is chosen.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Linq;
using DrareRa.Core;
using DrareRa.DataStructures;
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.Database.Songs;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using DrareRa.Languages;
using DrareRa.ViewModel;

using DrareRa.Core.Utilities;

namespace DrareRa.ServiceList
{
    /// <summary>
    /// A song for presentation
    /// </summary>
    public class SongRundownItem : RundownItemSingleCue<SongRundownItemDTO, SongVerseDisplayVM, SongStyle>
    {
        /// <summary>
        /// The song for this item
        /// </summary>
        public Song Song => database.Songs[Data.Index];

        /// <summary>
        /// Matched by name against song.CustomVerseOrders; null or a name with no match falls back
        /// to the song's default order.
        /// </summary>
        private string selectedVerseOrderName;

        /// <summary>
        /// The currently selected verse order name
        /// </summary>
        public string SelectedVerseOrderName
        {
            get { return selectedVerseOrderName; }
            set 
            { 
                if (selectedVerseOrderName == value)
                {
                    return;
                }
                selectedVerseOrderName = value; 
                OnPropertyChanged();
            }
        }

        public override SongStyle DefaultStyle => preferences.Songs.DefaultStyle;

        public SongRundownItem(SongRundownItemDTO data, IDatabase database, Preferences preferences) : base(data, database, preferences)
        {
        }

        /// <summary>
        /// Once shows the licence only on the first cue, which is the title cue when
        /// IncludeTitleSlide is on; LastVerse shows it only on the last cue; every other value
        /// shows it on all cues.
        /// </summary>
        private bool showSongLicence(LicenseDisplay displayLevel, SongVerseDisplayVM songVerse)
        {
            return displayLevel switch
            {
                LicenseDisplay.None => false,
                LicenseDisplay.Once => songVerse == GetFirstCueTyped(),
                LicenseDisplay.LastVerse => songVerse == GetLastCueTyped(),
                _ => true,
            };
        }

        /// <summary>
        /// Builds an optional header above the lyrics. Example: verse 2 of a song whose
        /// MaxVerseNumber is 4, with verse name, verse number and caps all on, gives the converted
        /// verse name in upper case, a space, "2/4", a newline, then the lyrics. A chorus can only
        /// get its name, never a number.
        /// </summary>
        private string getSelectedLyrics(Verse? selectedVerse, Song song, SongStyle style)
        {
            if (selectedVerse == null) return "";

            string title = "";
            if (selectedVerse.Type == SongVerseTypes.Verse)
            {
                if (style.ShowVerseName.Value)
                {
                    title += ResourceEnumConverter.ConvertToString(SongVerseTypes.Verse) + " ";
                }

                // A verse numbered 0 or less gets no "n/max" part even when numbers are turned on.
                if (style.ShowVerseNumber.Value && selectedVerse.Number > 0)
                {
                    title += selectedVerse.Number + "/" + song.MaxVerseNumber;
                }
            }

            if (style.ShowChorusName.Value && selectedVerse.Type == SongVerseTypes.Chorus)
            {
                title += ResourceEnumConverter.ConvertToString(SongVerseTypes.Chorus) + " ";
            }

            // capitalize the verse/chorus names to differentiate lyrics from title
            if (style.ShowVerseChorusNamesInCaps.Value)
            {
                title = title.ToUpper();
            }

            // Make the lyrics on a new line if something was added.
            if (title != "")
            {
                // The newline is added only when a header was built, so a verse with no header
                // starts straight with its lyrics.
                title += System.Environment.NewLine;
            }

            return title + selectedVerse.Lyrics;
        }

        /// <summary>
        /// Refreshes the cuelist
        /// </summary>
        public override void RefreshCuelist()
        {
            // get the song and create cues for it

            Song song = database.Songs[Data.Index];

            // Starts empty, so a missing song leaves the item with an empty cuelist.
            ImmutableList<ICue> cuelist = ImmutableList.Create<ICue>();

            if (song is not null)
            {
                List<SongVerseDisplayVM> verses = new List<SongVerseDisplayVM>();
                if (preferences.Songs.IncludeTitleSlide)
                {
                    // Uses the content of the song's first title; with no titles FirstOrDefault
                    // gives null.
                    string titleLyric = song.Titles.Select(x => x.Content).FirstOrDefault()!;
                    var titleVerse = new Verse(titleLyric)
                    {
                        IsTitle = true,
                        Lyrics = titleLyric,
                    };
                    var verseItem = new SongVerseDisplayVM(titleVerse, 0, this);
                    verses.Add(verseItem);
                }

                // A custom order whose name matches the selection wins; otherwise ??= takes the
                // default order.
                ObservableCollection<VerseDescriptor>? customOrder = song.CustomVerseOrders.FirstOrDefault(order => order.Name == SelectedVerseOrderName)?.Order;

                customOrder ??= song?.DefaultVerseOrder?.Order;

                if (customOrder == null)
                {
                    var verseDisplaySettings = song!.Words.Select(verse => new SongVerseDisplayVM(verse, 0, this));
                    verses.AddRange(verseDisplaySettings);
                }
                else
                {
                    // The second SongVerseDisplayVM argument counts earlier cues with the same
                    // descriptor text. Example: an order V1 C V2 C gives the first C a 0 and the
                    // second C a 1.
                    List<Verse> orderedVerses = SongParser.Singleton.GetOrderedVerses(song.Words, customOrder);
                    Dictionary<string, int> sameNameCounts = new Dictionary<string, int>();
                    foreach (var verse in orderedVerses)
                    {
                        if (!sameNameCounts.ContainsKey(verse.Descriptor.ToString()))
                        {
                            sameNameCounts.Add(verse.Descriptor.ToString(), 0);
                        }

                        var newItem = new SongVerseDisplayVM(verse, sameNameCounts[verse.Descriptor.ToString()], this);
                        verses.Add(newItem);
                        sameNameCounts[verse.Descriptor.ToString()]++;
                    }
                }

                // Title cue first (if any), then verses in the chosen order.
                cuelist = cuelist.AddRange(verses);

                // Set the item to exist
                ItemExists = true;
            }

            Cuelist = cuelist;
        }

        /// <summary>
        /// With a null selection, only the item title and the background are produced.
        /// </summary>
        public override DisplaySettings BuildDisplaySettings(SongVerseDisplayVM selection)
        {
            Song song = database.Songs[Data.Index];
            SongStyle aggregatedStyle = AggregatedStyle;

            var settings = new DisplaySettings()
            {
                Title = Data.Title,
            };

            if (selection != null)
            {
                // The title becomes the item title, " - ", and the verse's translated title,
                // capitalised. Split on '\n' makes the subtitle the lyrics' first line.
                settings.Title += $" - {selection.Verse.TranslateTitle(capitalize: true)}";
                // temporary mitigations to bring back the subtitle functionality that changes the lyrics 
                settings.SubTitle = selection.Verse.Lyrics.Split('\n')[0];

                // copy the song style so we're not modifying it
                SongStyle selectedVerseStyle = aggregatedStyle with { };

                // A chorus is forced into italics only when the style asks for it.
                if (aggregatedStyle.ForceChorusInItalics.Value && selection.Verse.Type == SongVerseTypes.Chorus)
                {
                    selectedVerseStyle.Italic = true;
                }

                if (selection.Verse.IsTitle)
                {
                    selectedVerseStyle.Italic = true;
                    // A title cue is shown in italics and 6 points larger. Example: font size 40
                    // becomes 46.
                    selectedVerseStyle.FontSize = selectedVerseStyle.FontSize + 6;
                }

                string lyricText = getSelectedLyrics(selection.Verse, song, selectedVerseStyle);
                settings.AddTextLayer(lyricText, selectedVerseStyle);

                // The licence block is drawn over the same frame as the lyric text.
                if (showSongLicence(preferences.Songs.CopyrightDisplay, selection))
                {
                    IFontSettings copyrightFont;

                    // set the selected copyright text style to the same size, alignment as the rest of the song text
                    if (preferences.Songs.LinkSongTextStyleToLicence)
                    {
                        // When linked, the licence text uses the song's own style but takes its
                        // size and both alignments from the licence style. Otherwise the licence
                        // style is used as it is.
                        SongStyle copyrightSelectedStyle = aggregatedStyle with { };

                        copyrightSelectedStyle.FontSize = preferences.Songs.DefaultSongLicenceStyle.FontSize;
                        copyrightSelectedStyle.VerticalAlignment = preferences.Songs.DefaultSongLicenceStyle.VerticalAlignment;
                        copyrightSelectedStyle.FontAlignment = preferences.Songs.DefaultSongLicenceStyle.FontAlignment;

                        copyrightFont = copyrightSelectedStyle;
                    }
                    else
                    {
                        copyrightFont = preferences.Songs.DefaultSongLicenceStyle;
                    }

                    MarginsPercentage copyrightMargins;
                    // Margins are linked separately from the font, so they can come from the song
                    // style while the font comes from the licence style, or the other way round.
                    if (preferences.Songs.LinkSongMarginStyleToLicence)
                    {
                        copyrightMargins = aggregatedStyle.Margins;
                    }
                    else
                    {
                        copyrightMargins = preferences.Songs.DefaultSongLicenceStyle.Margins;
                    }

                    settings.AddCopyrightInformation(song, selection.Verse, preferences.Songs.Licence, copyrightFont, copyrightMargins, preferences.Songs.BuildSongCopyrightToken());
                }
            }

            // The item's own background wins; the songs default is used only when none is set.
            settings.AddBackgroundLayer(Data.Background ?? preferences.Songs.DefaultBackground, preferences.DatabaseLocation);

            return settings;
        }
    }
}
