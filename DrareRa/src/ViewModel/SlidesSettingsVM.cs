using DrareRa.DataStructures.Settings;
using System;

namespace DrareRa.ViewModel
{
    public class SlidesSettingsVM : BaseViewModel
    {
        private SlideSettings slideSettings;

        private SlideStyle defaultStyle;
        /// <summary>
        /// The default style that will be applied to songs
        /// </summary>
        public SlideStyle DefaultStyle
        {
            get
            {
                // Works on a clone of the stored default, so edits stay in this view model until
                // UpdateSettings writes them back.
                return defaultStyle ?? (defaultStyle = (SlideStyle)slideSettings.DefaultStyle.Clone());
            }
            set
            {
                if (defaultStyle == value) { return; }
                defaultStyle = value;
                OnPropertyChanged("DefaultStyle");
            }
        }

        private BackgroundSettings defaultBackground;
        /// <summary>
        /// The default background that will be applied to songs
        /// </summary>
        public BackgroundSettings DefaultBackground
        {
            get
            {
                // Like DefaultStyle, a copy of the stored background is returned and edited, so
                // changes stay in this view model until UpdateSettings writes them back.
                return defaultBackground ?? (defaultBackground = SongSettingsVM.CopyOf(slideSettings.DefaultBackground));
            }
            set
            {
                if (defaultBackground == value) { return; }
                defaultBackground = value;
                OnPropertyChanged("DefaultBackground");
            }
        }

        private TimeSpan defaultTime;
        /// <summary>
        /// The default time that will be applied to slides
        /// </summary>
        public TimeSpan DefaultTime
        {
            get
            {
                return defaultTime;
            }
            set
            {
                if (defaultTime == value) { return; }
                defaultTime = value;
                OnPropertyChanged("DefaultTime");
            }
        }

        public SlidesSettingsVM(SlideSettings settings)
            : base()
        {
            slideSettings = settings;
            // Time is copied at construction, so later changes to the settings object are not seen
            // here.
            defaultTime = settings.DefaultTime;
        }

        /// <summary>
        /// Update the settings with the properties in this VM
        /// </summary>
        public void UpdateSettings()
        {
            // Writes back all three values together; calling it without changes still replaces the
            // stored style with the cloned one.
            slideSettings.DefaultBackground = DefaultBackground;
            slideSettings.DefaultStyle = DefaultStyle;
            slideSettings.DefaultTime = DefaultTime;
        }
    }
}
