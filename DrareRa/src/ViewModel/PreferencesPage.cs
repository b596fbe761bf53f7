/*
 * Describes a tree of preference pages, each with a type and an ordered list of child pages, with
 * change notification on both. A converter lets the page type enum be shown through the Enums
 * resources.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using CommunityToolkit.Mvvm.ComponentModel;
using DrareRa.Languages;

namespace DrareRa.ViewModel;

public class PreferencesPage : ObservableObject
{
    private ObservableCollection<PreferencesPage> subPages;

    public ObservableCollection<PreferencesPage> SubPages
    {
        get => subPages;        
        set
        {
            if (subPages == value)
                return;
            subPages = value;
            OnPropertyChanged();
        }
    }
    
    private PreferencesPageType pageType;

    public PreferencesPageType PageType
    {
        get => pageType;
        set
        {
            if (pageType == value)
                return;
            pageType = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Starts with an empty child collection, never null, so callers can add subpages at once.
    /// </summary>
    public PreferencesPage(PreferencesPageType type)
    {
        PageType = type;
        SubPages = new ObservableCollection<PreferencesPage>();
    }
}
/// <summary>
/// Passes PreferencesPageType and the Enums resource manager to the base converter, which does the
/// conversion work.
/// </summary>
public class PreferencesPageTypeConverter : ResourceEnumConverter
{
    public PreferencesPageTypeConverter()
        : base(typeof(PreferencesPageType), Enums.ResourceManager)
    {
    }
}
