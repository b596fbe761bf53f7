/*
 * Builds an editable snapshot of the stored song settings. Plain values are copied into fields
 * when the object is constructed. The default style, background and licence view model are created
 * from the stored objects on first read instead. UpdateSettings then assigns every value back, the
 * lazily made objects included, and finally asks the licence view model to save its own values.
 */
using System.Xml.Serialization;
using DrareRa.DataStructures.Settings;

namespace DrareRa.ViewModel
{
    /// <summary>
    /// Edits a working copy of the song settings. Nothing is written back to SongSettings until
    /// UpdateSettings is called.
    /// </summary>
    public class SongSettingsVM : BaseViewModel
    {
        private SongSettings songSettings;

        private SongStyle defaultStyle;
        public SongStyle DefaultStyle
        {
            // The first read clones the stored style, so edits made to the returned object stay
            // out of SongSettings until UpdateSettings assigns it back. Setting the property to
            // null makes the next read clone the stored style again.
            get => defaultStyle
                ?? (defaultStyle = (SongStyle)songSettings.DefaultStyle.Clone());
            set
            {
                if (defaultStyle == value)
                    return;

                defaultStyle = value;
                OnPropertyChanged(nameof(DefaultStyle));
            }
        }

        private BackgroundSettings defaultBackground;
        public BackgroundSettings DefaultBackground
        {
            // Like the style, the background falls back to a copy of the stored object, so changes
            // made inside it are isolated.
            get => defaultBackground
                ?? (defaultBackground = CopyOf(songSettings.DefaultBackground));
            set
            {
                if (defaultBackground == value)
                    return;

                defaultBackground = value;
                OnPropertyChanged(nameof(DefaultBackground));
            }
        }

        /// <summary>
        /// Makes a deep copy by writing the object to XML in memory and reading it back, and
        /// returns null for a null source. Only members that XmlSerializer writes survive the round
        /// trip, and the rest take the new object's defaults. Building the serializer throws for
        /// types XmlSerializer cannot handle.
        /// </summary>
        internal static T CopyOf<T>(T source) where T : class
        {
            if (source == null)
                return null;
            var serializer = new XmlSerializer(typeof(T));
            using var stream = new System.IO.MemoryStream();
            serializer.Serialize(stream, source);
            // Rewinds to the start so Deserialize reads the XML that Serialize has just written.
            stream.Position = 0;
            return (T)serializer.Deserialize(stream);
        }

        private bool saveSongOnQuickEdit;
        public bool SaveSongOnQuickEdit
        {
            get => saveSongOnQuickEdit;
            set
            {
                if (saveSongOnQuickEdit == value)
                    return;

                saveSongOnQuickEdit = value;
                OnPropertyChanged(nameof(SaveSongOnQuickEdit));
            }
        }

        private bool includeTitleSlide;
        public bool IncludeTitleSlide
        {
            get => includeTitleSlide;
            set
            {
                if (includeTitleSlide == value)
                    return;

                includeTitleSlide = value;
                OnPropertyChanged(nameof(IncludeTitleSlide));
            }
        }

        private bool enableSearchWeb;
        public bool EnableSearchWeb
        {
            get => enableSearchWeb;
            set
            {
                if (enableSearchWeb == value)
                    return;

                enableSearchWeb = value;
                OnPropertyChanged(nameof(EnableSearchWeb));
            }
        }

        private LicenseDisplay copyrightDisplay;
        public LicenseDisplay CopyrightDisplay
        {
            get => copyrightDisplay;
            set
            {
                if (copyrightDisplay == value)
                    return;

                copyrightDisplay = value;
                OnPropertyChanged(nameof(CopyrightDisplay));
            }
        }

        private float copyrightFontSize;
        public float CopyrightFontSize
        {
            get => copyrightFontSize;
            set
            {
                if (copyrightFontSize == value)
                    return;

                copyrightFontSize = value;
                OnPropertyChanged(nameof(CopyrightFontSize));
            }
        }

        private LicenceSettingsVM licence;
        public LicenceSettingsVM Licence
        {
            // The licence view model is built on first read around the stored licence settings,
            // and it keeps its own working values until its UpdateSettings runs.
            get => licence
                ?? (licence = new(songSettings.Licence));
            set
            {
                if (licence == value)
                    return;

                licence = value;
                OnPropertyChanged(nameof(Licence));
            }
        }

        private string songCopyrightToken;
        public string SongCopyrightToken
        {
            get => songCopyrightToken;
            set
            {
                if (songCopyrightToken == value)
                    return;

                songCopyrightToken = value;
                OnPropertyChanged(nameof(SongCopyrightToken));
            }
        }

        public SongSettingsVM(SongSettings settings)
        {
            songSettings = settings;
            this.saveSongOnQuickEdit = settings.SaveSongOnQuickEdit;
            this.includeTitleSlide = settings.IncludeTitleSlide;
            this.enableSearchWeb = settings.Search.Web;
            this.copyrightDisplay = settings.CopyrightDisplay;
            // Unlike the lines above, this goes through the property setter, so it raises a change
            // notification during construction whenever the stored size differs from zero.
            this.CopyrightFontSize = settings.CopyrightFontSize;
            // The token is built from the stored settings for display, and saved again through
            // SaveSongCopyrightToken.
            this.songCopyrightToken = settings.BuildSongCopyrightToken();
        }

        public void UpdateSettings()
        {
            // Reading DefaultBackground and DefaultStyle here creates their copies if the editor
            // never touched them, so SongSettings then holds equal copies in place of the objects
            // it had before.
            songSettings.DefaultBackground = this.DefaultBackground;
            songSettings.DefaultStyle = this.DefaultStyle;
            songSettings.SaveSongOnQuickEdit = this.SaveSongOnQuickEdit;
            songSettings.IncludeTitleSlide = this.IncludeTitleSlide;
            songSettings.Search.Web = this.EnableSearchWeb;
            songSettings.CopyrightDisplay = this.CopyrightDisplay;
            songSettings.CopyrightFontSize = this.CopyrightFontSize;
            // The edited token text goes back through SaveSongCopyrightToken rather than being
            // assigned, because the constructor built it from the stored settings.
            songSettings.SaveSongCopyrightToken(this.SongCopyrightToken);
            // Reading Licence creates its view model if needed, so the licence settings are
            // written back even when the licence page was never opened.
            this.Licence.UpdateSettings();
        }
    }
}
