/*
 * Mirrors five song-display flags of a SongStyle as bindable properties and keeps the two in step.
 * SetStyle loads the flags from a style, with a guard flag set so that loading does not echo back.
 * After that, each user change to a property raises PropertyChanged, which the class handles
 * itself by writing the flag into the stored style and calling onStyleChanged. UpdateStyle copies
 * the current flags into any style it is given.
 */
using DrareRa.DataStructures.Settings;
using System.ComponentModel;

namespace DrareRa.ViewModel
{
    public class SongAdvancedStyleViewModel : StyleAdvancedSettingsViewModel
    {
        /// <summary>
        /// The style most recently passed to SetStyle, which user edits change directly; it stays
        /// null until SetStyle runs, so SetStyle must come before any property is set.
        /// </summary>
        SongStyle songStyle;

        /// <summary>
        /// True only while SetStyle is copying values in, so the handler ignores the notifications
        /// that copy causes.
        /// </summary>
        bool applyingStyle = false;

        private bool showVerseName;
        public bool ShowVerseName
        {
            get { return showVerseName; }
            set
            {
                if (showVerseName == value) { return; }
                showVerseName = value;
                OnPropertyChanged("ShowVerseName");
            }
        }

        private bool showChorusName;
        public bool ShowChorusName
        {
            get { return showChorusName; }
            set
            {
                if (showChorusName == value) { return; }
                showChorusName = value;
                OnPropertyChanged("ShowChorusName");
            }
        }

        private bool showVerseNum;
        public bool ShowVerseNum
        {
            get { return showVerseNum; }
            set
            {
                if (showVerseNum == value) { return; }
                showVerseNum = value;
                OnPropertyChanged("ShowVerseNum");
            }
        }
        private bool nameInCaps;
        public bool NameInCaps
        {
            get { return nameInCaps; }
            set
            {
                if (nameInCaps == value) { return; }
                nameInCaps = value;
                OnPropertyChanged("NameInCaps");
            }
        }

        private bool chorusInItalics;
        public bool ChorusInItalics
        {
            get { return chorusInItalics; }
            set
            {
                if (chorusInItalics == value) { return; }
                chorusInItalics = value;
                OnPropertyChanged("ChorusInItalics");
            }
        }

        public SongAdvancedStyleViewModel()
        {
            // The class listens to its own notifications, so every setter that really changes a
            // value also writes through to songStyle.
            PropertyChanged += SongAdvancedStyleViewModel_PropertyChanged;

            //We want to show this vm as standalone page
            ShowStandaloneAdvancedSettings = true;
        }

        /// <summary>
        /// Setters return early on an unchanged value, so this runs only for real changes.
        /// </summary>
        void SongAdvancedStyleViewModel_PropertyChanged(
            object sender,
            PropertyChangedEventArgs e)
        {
            if (applyingStyle) { return; }

            switch (e.PropertyName)
            {
                // Property names map to differently named style members, e.g. ShowVerseNum goes to
                // ShowVerseNumber and NameInCaps goes to ShowVerseChorusNamesInCaps.
                case "ShowVerseName":
                    songStyle.ShowVerseName = ShowVerseName;
                    onStyleChanged();
                    break;
                case "ShowChorusName":
                    songStyle.ShowChorusName = ShowChorusName;
                    onStyleChanged();
                    break;
                case "ShowVerseNum":
                    songStyle.ShowVerseNumber = ShowVerseNum;
                    onStyleChanged();
                    break;
                case "NameInCaps":
                    songStyle.ShowVerseChorusNamesInCaps = NameInCaps;
                    onStyleChanged();
                    break;
                case "ChorusInItalics":
                    songStyle.ForceChorusInItalics = ChorusInItalics;
                    onStyleChanged();
                    break;
                default:
                    break;
            }
        }

        public override void SetStyle(Style style)
        {
            // The style must be a SongStyle; if it is not, the cast gives null and the next read
            // throws.
            songStyle = style as SongStyle;
            // Example: if the style has ShowVerseName true and the field is false, the setter
            // still raises its event, but the handler returns early.
            applyingStyle = true;
            ShowVerseName = songStyle.ShowVerseName;
            ShowChorusName = songStyle.ShowChorusName;
            ShowVerseNum = songStyle.ShowVerseNumber;
            NameInCaps = songStyle.ShowVerseChorusNamesInCaps;
            ChorusInItalics = songStyle.ForceChorusInItalics;
            applyingStyle = false;
        }

        /// <summary>
        /// Unlike the handler, this writes into the given style, not songStyle, and does not call
        /// onStyleChanged.
        /// </summary>
        public override void UpdateStyle(Style style)
        {
            (style as SongStyle).ShowVerseName = ShowVerseName;
            (style as SongStyle).ShowChorusName = ShowChorusName;
            (style as SongStyle).ShowVerseNumber = ShowVerseNum;
            (style as SongStyle).ShowVerseChorusNamesInCaps = NameInCaps;
            (style as SongStyle).ForceChorusInItalics = ChorusInItalics;
        }
    }
}
