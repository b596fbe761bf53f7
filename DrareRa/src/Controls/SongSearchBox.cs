/*
 * A song search box that shows one checkbox row per searchable field and keeps those rows and
 * SearchSettings in step. generateListSections builds the rows from the current
 * SongSearchSettings, and ListSection_SelectionChanged turns the ticked rows back into a new
 * settings object. Two flags keep each direction from setting off the other. When a result is
 * picked, the raised event carries the song along with the title and verse that best match the
 * typed text.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using DrareRa.DataStructures.Settings;
using DrareRa.Events;
using DrareRa.Helpers;
using DrareRa.Languages;
using DrareRa.Model;

namespace DrareRa.Controls;

public class SongSearchBox() : SearchTextBox<SongSearch>() {

    /// <summary>
    /// The default style key of this box (its generic base type), for Themes/Generic.xaml.
    /// </summary>
    public static readonly Type ThemeStyleKey = typeof(SearchTextBox<SongSearch>);

    /// <summary>
    /// Set while the rows are rebuilt, so ListSection_SelectionChanged returns before writing any
    /// settings back.
    /// </summary>
    private bool loadingSections = false;
    /// <summary>
    /// Set while new settings are being built and assigned, so generateListSections does not
    /// rebuild the rows the user is ticking.
    /// </summary>
    private bool changingSections = false;

    protected override void generateListSections() {
        if (changingSections) return;
        loadingSections = true;

        // Null when the settings are not SongSearchSettings; then Titles, Lyrics and Songbooks
        // start ticked and Authors and Themes start unticked.
        var currentSettings = SearchSettings as SongSearchSettings;

        ObservableCollection<CheckedListItem> list = [
            new() {
                // Id holds the enum value, so ListSection_SelectionChanged can map each row back
                // to its setting.
                Id = (int)SongSearchOptions.Titles,
                Name = ResourceEnumConverter.ConvertToString(SongSearchOptions.Titles),
                IsChecked = currentSettings?.Titles ?? true
            },
            new() {
                Id = (int)SongSearchOptions.Authors,
                Name = ResourceEnumConverter.ConvertToString(SongSearchOptions.Authors),
                IsChecked = currentSettings?.Authors ?? false
            },
            new() {
                Id = (int)SongSearchOptions.Lyrics,
                Name = ResourceEnumConverter.ConvertToString(SongSearchOptions.Lyrics),
                IsChecked = currentSettings?.Lyrics ?? true
            },
            new() {
                Id = (int)SongSearchOptions.Themes,
                Name = ResourceEnumConverter.ConvertToString(SongSearchOptions.Themes),
                IsChecked = currentSettings?.Themes ?? false
            },
            new() {
                Id = (int)SongSearchOptions.Songbooks,
                Name = ResourceEnumConverter.ConvertToString(SongSearchOptions.Songbooks),
                IsChecked = currentSettings?.Songbooks ?? true
            },
        ];

        SectionsList = list;

        loadingSections = false;
    }

    protected override void ListSection_SelectionChanged(object sender, SelectionChangedEventArgs e) {
        base.ListSection_SelectionChanged(sender, e);
        if (loadingSections) return;

        changingSections = true;

        var newSettings = new SongSearchSettings();

        // Without SongSearchSettings, the copy starts from the default values of the new instance.
        var currentSettings = SearchSettings as SongSearchSettings ?? newSettings;

        // Copying every field first keeps fields with no row, such as Web, at their current value.
        newSettings.Titles = currentSettings.Titles;
        newSettings.Authors = currentSettings.Authors;
        newSettings.Lyrics = currentSettings.Lyrics;
        newSettings.Themes = currentSettings.Themes;
        newSettings.Songbooks = currentSettings.Songbooks;
        newSettings.Web = currentSettings.Web;
        
        // Rows are matched by Id; any Id outside the five handled cases changes nothing.
        foreach (var item in SectionsList) {
            switch ((SongSearchOptions)item.Id) {
                case SongSearchOptions.Titles:
                    newSettings.Titles = item.IsChecked; break;

                case SongSearchOptions.Authors:
                    newSettings.Authors = item.IsChecked; break;

                case SongSearchOptions.Lyrics:
                    newSettings.Lyrics = item.IsChecked; break;

                case SongSearchOptions.Themes:
                    newSettings.Themes = item.IsChecked; break;

                case SongSearchOptions.Songbooks:
                    newSettings.Songbooks = item.IsChecked; break;
            }
        }


        SearchSettings = newSettings;
        changingSections = false;
    }

    protected override void RaiseItemSelectedEvent() {
        // Nothing is raised while no result is selected.
        if (string.IsNullOrEmpty(SelectedIndex)) return;
        // SearchController works out the best-matching title and verse for the selected song from
        // the current text.
        var fwArg = new SongSelectedEventArgs(ItemSelectedEvent) {
            SongIndex = SelectedIndex,
            MatchedTitleIndex = SearchController.FindBestMatchedTitle(SelectedIndex, Text),
            AutoVerseItem = SearchController.FindBestMatchedVerse(SelectedIndex, Text)
        };
        RaiseEvent(fwArg);
    }

}
