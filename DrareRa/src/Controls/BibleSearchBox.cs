/*
 * Lists the Bibles from the model's BibleDatabase as radio-style sections and keeps the checked
 * item and the box's BibleSearchSettings in step. generateListSections turns settings into checked
 * items, and ListSection_SelectionChanged turns checked items back into settings. Two flags stop
 * each direction from re-triggering the other while it runs. Selecting an item raises an event
 * carrying its index and the chosen Bible key.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.Settings;
using DrareRa.Events;
using DrareRa.Helpers;
using DrareRa.Model;

namespace DrareRa.Controls;

public class BibleSearchBox : SearchTextBox<BibleSearch>
{
    /// <summary>
    /// The default style key of this box (its generic base type), for Themes/Generic.xaml.
    /// </summary>
    public static readonly Type ThemeStyleKey = typeof(SearchTextBox<BibleSearch>);

    /// <summary>
    /// Set while the list is rebuilt, so selection changes caused by the rebuild are not written
    /// back into SearchSettings.
    /// </summary>
    private bool loadingSections;
    /// <summary>
    /// Set while SearchSettings is assigned, so the list is not rebuilt from the settings still
    /// being produced.
    /// </summary>
    private bool changingSections;

    public BibleSearchBox()
    {
        loadingSections = false;
        changingSections = false;

        SectionsStyle = SectionsStyles.RadioBoxStyle;
    }

    protected override void generateListSections()
    {
        if (changingSections) return;

        loadingSections = true;
        var sections = new ObservableCollection<CheckedListItem>();

        var settings = SearchSettings as BibleSearchSettings;

        var index = 0;
        foreach (var item in DrareRaApp.Model.BibleDatabase.Items)
        {
            sections.Add(new()
            {
                Id = index,
                Value = item.Key,
                Name = item.Value.Name,

                IsChecked = settings?.SelectedBible == item.Key
            });

            index++;
        }

        SectionsList = sections;
        loadingSections = false;
    }

    protected override void ListSection_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        base.ListSection_SelectionChanged(sender, e);

        if (loadingSections) return;

        changingSections = true;

        var settings = new BibleSearchSettings();

        foreach (var item in SectionsList)
        {
            // Settings are rebuilt from scratch each time. The last checked item wins, and if none
            // is checked, SelectedBible keeps its default.
            if (item.IsChecked) settings.SelectedBible = item.Value;
        }

        SearchSettings = settings;

        changingSections = false;
    }

    protected override void RaiseItemSelectedEvent()
    {
        if (string.IsNullOrEmpty(SelectedIndex)) return;

        BibleSelectedEventArgs selectedBibleEventArgs = new(ItemSelectedEvent)
        {
            BibleIndex = SelectedIndex,
            BibleKey = (SearchSettings as BibleSearchSettings).SelectedBible
        };
        RaiseEvent(selectedBibleEventArgs);
    }
}
