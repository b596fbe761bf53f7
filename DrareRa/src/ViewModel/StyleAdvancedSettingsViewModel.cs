using System;
using DrareRa.DataStructures.Settings;

namespace DrareRa.ViewModel
{
    /// <summary>
    /// Base for style editors. Subclasses raise StyleChanged or StyleChangedRequiringListRefresh
    /// through the protected helpers.
    /// </summary>
    public abstract class StyleAdvancedSettingsViewModel : BaseViewModel
    {
        // Shows a close button unlike the style preview
        // This basically allows a standalone window to show settings
        public bool ShowStandaloneAdvancedSettings;

        public event EventHandler? StyleChanged;

        public event EventHandler? StyleChangedRequiringListRefresh;

        protected void onStyleChanged()
        {
            // Safe with no subscribers, because of the null-conditional call.
            StyleChanged?.Invoke(this, new EventArgs());
        }

        protected void onStyleChangedRequiringListRefresh()
        {
            StyleChangedRequiringListRefresh?.Invoke(this, new EventArgs());
        }

        public abstract void SetStyle(Style style);

        public abstract void UpdateStyle(Style style);
    }
}
