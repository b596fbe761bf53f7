using DrareRa.Dialogs;
using DrareRa.Languages;
using Microsoft.Win32;
using System.Diagnostics.CodeAnalysis;
using DrareRa.Dialogs.OpenFile;
using Sentry;

namespace DrareRa.ViewModel
{
    /// <summary>
    /// The sections of the preferences accessible to the user.
    /// </summary>
    /// <remarks>The order that these items are declared is presentation order that the view will present.</remarks>
    [System.ComponentModel.TypeConverter(typeof(PreferencesPageTypeConverter))]
    public enum PreferencesPageType
    {
        /// <summary>
        /// The declaration order here decides the order of the pages in the preferences view, so
        /// reordering members changes what the user sees.
        /// </summary>
        General,
        Display,
        StageDisplay,
        Songs,
        Licence,
        Bibles,
        Slides,
        Countdown,
        Alerts,
        Performance,
        Administrator,
        Advanced,
        ClockOverlay,
        ErrorReporting
    }
}
