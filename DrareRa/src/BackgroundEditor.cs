/*
 * Lets the user define a background as a solid colour, a two-colour gradient or an image or video
 * file, one kind per tab, and turns whichever tab is selected into data. BuildBackgroundLayers
 * produces layer settings and GetSettings produces a BackgroundSettings object, while
 * ApplySettings pushes such an object back into the controls. Every control change is routed to
 * TriggerStyleChanged, which raises styleChanged unless Loading is true. ApplySettings sets
 * Loading for its whole run, so changes made while Loading is true are not reported. The media tab
 * keeps selectedImage and selectedVideo, filled from the file selector by file extension, and a
 * popup hosting MediaBackgroundSettings supplies the fill type and video player.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DrareRa.DataStructures;
using System.Drawing;
using DrareRa.FormControls;
using DrareRa.Resources;
using System.Linq;

namespace DrareRa
{
    public partial class BackgroundEditor : UserControl
    {
        #region VARIABLES
        /// <summary>
        /// Set by fileSelector1_selectedFileChanged. Choosing an image clears this to "", and
        /// choosing a video clears selectedImage, so after a recognised file at most one of the two
        /// is non-empty.
        /// </summary>
        public string selectedVideo;
        public string selectedImage;
        /// <summary>
        /// While true, TriggerStyleChanged does not raise styleChanged; ApplySettings holds it true
        /// while it fills the controls.
        /// </summary>
        public bool Loading;
        public List<PictureBox> PreviousImages = new List<PictureBox>();
        public int lastPicturebox = 6;
        /// <summary>
        /// WPF gradient editor shown inside elementHost1. It receives Type and Reflected from the
        /// combo box and check box, and supplies StartPosition and EndPosition to the gradient
        /// settings.
        /// </summary>
        private FormControls.GradientSetupWPF gradientSetupWPF1;
        /// <summary>
        /// Lower-case extensions with the leading dot, compared with FileInfo.Extension after
        /// ToLower, so "Photo.JPG" yields ".jpg" and matches.
        /// </summary>
        public static string[] IMAGETYPES = new string[] {
            ".jpg",
            ".jpeg",
            ".png",
            ".tif",
            ".gif",
            ".bmp"
        };

        /// <summary>
        /// Consulted only when the extension is not in IMAGETYPES.
        /// </summary>
        public static string[] VIDEOTYPES = new string[] {
            ".mpg",
            ".mpeg",
            ".avi",
            ".flv",
            ".mp4",
            ".mkv",
            ".wmv",
            ".mov"
        };

        /// <summary>
        /// Backing delegate for the styleChanged event; it is null while there are no subscribers.
        /// </summary>
        private EventHandler styleChangedHandlers;
        private ToolStripDropDown mediaBackgroundSettingsDropDown;
        private ToolStripControlHost optionsBoxHost;
        private MediaBackgroundSettings mediaBackgroundSettings1;
        /// <summary>
        /// Lets the options button toggle the popup. mediaBackgroundSettings_Closed resets it
        /// whenever the popup closes, including closes done by AutoClose.
        /// </summary>
        private bool mediaBackgroundSettingsIsOpen;
        #endregion
        #region PROPERTIES
        /// <summary>
        /// Both accessors use a compare-exchange loop. Each pass builds a new delegate from the
        /// current one and stores it only if the field still holds the value that was read,
        /// retrying otherwise, so two concurrent subscriptions cannot overwrite each other.
        /// </summary>
        public event EventHandler styleChanged
        {
            add
            {
                EventHandler eh;
                EventHandler eh2 = this.styleChangedHandlers;
            	do
            	{
                	eh = eh2;
                	EventHandler eh3 = (EventHandler)System.Delegate.Combine(eh, value);
                	eh2 = System.Threading.Interlocked.CompareExchange(ref this.styleChangedHandlers, eh3, eh);
            	}
            	while ((object)eh2 != (object)eh);
            }
            remove
            {
                 EventHandler eh;
                EventHandler eh2 = this.styleChangedHandlers;
            	do
            	{
                	eh = eh2;
                	EventHandler eh3 = (EventHandler)System.Delegate.Remove(eh, value);
                	eh2 = System.Threading.Interlocked.CompareExchange(ref this.styleChangedHandlers, eh3, eh);
            	}
            	while ((object)eh2 != (object)eh);
            }
        }

        /// <summary>
        /// Forwarded to the file selector; GetSettings and ApplySettings use it as the base for
        /// converting media paths to and from relative form.
        /// </summary>
        [System.ComponentModel.DefaultValue(@".\")]
        public string DatabaseFolder
        {
            get
            {
                return this.fileSelector1.DatabaseFolder;
            }
            set
            {
                this.fileSelector1.DatabaseFolder = value;
            }
        }

        public string LastFolder
        {
            get
            {
                return this.fileSelector1.LastFolder(true);
            }
        }
        #endregion

        /// <summary>
        /// gradientSetupWPF1 must exist before the combo box selection is set, because setting
        /// SelectedIndex fires cmboBx_gradientType_SelectedIndexChanged, which writes
        /// gradientSetupWPF1.Type.
        /// </summary>
        public BackgroundEditor()
        {
            InitializeComponent();

            this.gradientSetupWPF1 = new GradientSetupWPF();
            this.elementHost1.Child = this.gradientSetupWPF1;
            this.gradientSetupWPF1.StyleChanged += styleChanged_Click;

            tabCtrl_styleBackground.SelectedIndex = 0;
            cmboBx_gradientType.SelectedIndex = 0;
            label3.Text = LangStrings.Word_Colour;
            this.ckBx_reflected.Text = LangStrings.Word_Reflected;
            label2.Text = LangStrings.Word_Colour + " 2";
            label1.Text = LangStrings.Word_Colour + " 1";
            // The designer's "Linear"/"Radial" items are replaced by the string values of
            // GradientType in enum order. Clearing drops the selection, so index 0 is selected
            // again afterwards.
            cmboBx_gradientType.Items.Clear();
            foreach (GradientType value in Enum.GetValues(typeof(GradientType)))
            {
                this.cmboBx_gradientType.Items.Add(StringEnum.GetStringValue(value));
            }
            cmboBx_gradientType.SelectedIndex = 0;
            this.Loading = false;
            // Images are added in the same order as the ImageIndex values 0, 1 and 2 given to the
            // tabs below; clearing the tab texts leaves only the icons.
            this.backgroundTypeImages.Images.Add(ResourcesManager.ColourBackground);
            this.backgroundTypeImages.Images.Add(ResourcesManager.GradientBackground);
            this.backgroundTypeImages.Images.Add(ResourcesManager.MediaBackground);
            this.tabStyleBackground_solidColor.ImageIndex = 0;
            this.tabStyleBackground_gradient.ImageIndex = 1;
            this.tabStyleBackground_media.ImageIndex = 2;
            this.tabStyleBackground_solidColor.Text = "";
            this.tabStyleBackground_gradient.Text = "";
            this.tabStyleBackground_media.Text = "";

            this.mediaBackgroundSettings1 = new MediaBackgroundSettings();
            this.mediaBackgroundSettings1.Name = "shadowEditor1";
            this.mediaBackgroundSettings1.SettingsChanged += this.TriggerStyleChanged;

            // Wraps the settings control in a ToolStripControlHost so a ToolStripDropDown can show
            // it as a popup next to the file selector.
            this.optionsBoxHost = new ToolStripControlHost(this.mediaBackgroundSettings1);
            this.optionsBoxHost.Margin = Padding.Empty;

            this.mediaBackgroundSettingsDropDown = new ToolStripDropDown();
            this.mediaBackgroundSettingsDropDown.Padding = new Padding(1);
            // Keeps the popup at least as large as the hosted settings control.
            this.mediaBackgroundSettingsDropDown.MinimumSize = this.mediaBackgroundSettings1.Size;
            this.mediaBackgroundSettingsDropDown.AutoClose = true;
            this.mediaBackgroundSettingsDropDown.DropShadowEnabled = false;
            this.mediaBackgroundSettingsDropDown.Closed += this.mediaBackgroundSettings_Closed;
            this.mediaBackgroundSettingsDropDown.DropShadowEnabled = true;
            this.mediaBackgroundSettingsDropDown.Items.Add(this.optionsBoxHost);
        }

        public void SetMediaFolder(string directory)
        {
            this.fileSelector1.OpenDirectory(directory);
        }

        /// <summary>
        /// Returns at most one layer, always at LayerLevel.BOTTOM, built from the selected tab. An
        /// unselected gradient type, a media tab with no file, or no matching tab all give an empty
        /// list.
        /// </summary>
        public List<LayerSettings> BuildBackgroundLayers()
        {
            System.Collections.Generic.List<DrareRa.DataStructures.LayerSettings> layers = new System.Collections.Generic.List<DrareRa.DataStructures.LayerSettings>();
            if (this.tabCtrl_styleBackground.SelectedTab == this.tabStyleBackground_solidColor)
            {
                // A solid colour is expressed as a gradient whose two colours are equal, with
                // BackgroundColor set to the same colour.
                DrareRa.DataStructures.GradientLayerSettings gradientLayerSettings = new DrareRa.DataStructures.GradientLayerSettings(DrareRa.DataStructures.Colour.FromDrawingColor(this.swatch_solidColor.SelectedColor), DrareRa.DataStructures.Colour.FromDrawingColor(this.swatch_solidColor.SelectedColor));
                gradientLayerSettings.BackgroundColor = Helper.ConvertDrawingColorToMediaColor(this.swatch_solidColor.SelectedColor);
                gradientLayerSettings.Level = DrareRa.DataStructures.LayerLevel.BOTTOM;
                layers.Add(gradientLayerSettings);
            	return layers;
            }
            if (this.tabCtrl_styleBackground.SelectedTab == this.tabStyleBackground_gradient)
            {
                if (this.cmboBx_gradientType.SelectedIndex > -1)
                {
                    DrareRa.DataStructures.GradientLayerSettings gradientLayerSettings2 = new DrareRa.DataStructures.GradientLayerSettings(DrareRa.DataStructures.Colour.FromDrawingColor(this.swatch_gradient1.SelectedColor), DrareRa.DataStructures.Colour.FromDrawingColor(this.swatch_gradient2.SelectedColor));
                    // The gradient type is recovered from the displayed item text via StringEnum,
                    // the reverse of how the constructor filled the list.
                    gradientLayerSettings2.TypeOfGradient = (GradientType)StringEnum.GetEnumFromString(typeof(GradientType), this.cmboBx_gradientType.SelectedItem.ToString());
                    gradientLayerSettings2.Level = DrareRa.DataStructures.LayerLevel.BOTTOM;
                    gradientLayerSettings2.Reflected = this.ckBx_reflected.Checked;
                    gradientLayerSettings2.Point1 = this.gradientSetupWPF1.StartPosition;
                    gradientLayerSettings2.Point2 = this.gradientSetupWPF1.EndPosition;
                    layers.Add(gradientLayerSettings2);
                }
                return layers;
            }
            if (this.tabCtrl_styleBackground.SelectedTab == this.tabStyleBackground_media)
            {
                // An image takes precedence over a video if both fields happen to be non-empty.
                if (!string.IsNullOrEmpty(this.selectedImage))
                {
                    DrareRa.DataStructures.ImageLayerSettings imageLayerSettings = new DrareRa.DataStructures.ImageLayerSettings(this.selectedImage);
                    imageLayerSettings.Level = DrareRa.DataStructures.LayerLevel.BOTTOM;
                    imageLayerSettings.FillType = this.mediaBackgroundSettings1.FillType;
                    layers.Add(imageLayerSettings);
                }
                else if (!string.IsNullOrEmpty(this.selectedVideo))
                {
                    DrareRa.DataStructures.VideoLayerSettings videoLayerSettings = new DrareRa.DataStructures.VideoLayerSettings(this.selectedVideo);
                    // Video backgrounds are always muted and looped.
                    videoLayerSettings.Volume = 0;
                    videoLayerSettings.Loop = true;
                    videoLayerSettings.Level = DrareRa.DataStructures.LayerLevel.BOTTOM;
                    videoLayerSettings.FillType = this.mediaBackgroundSettings1.FillType;
                    videoLayerSettings.VideoPlayer = this.mediaBackgroundSettings1.VideoPlayer;
                    layers.Add(videoLayerSettings);
                }
                return layers;
            }
            return layers;
        }

        private void tabCtrl_styleBackgroundType_SelectedIndexChanged(object sender, EventArgs e)
        {
            TriggerStyleChanged(sender, e);
        }

        private void cmboBx_gradientType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Maps by position: index 0 gives Linear and 1 gives Radial. Any other index, such as
            // -1 after Items.Clear, leaves the preview type unchanged but still raises
            // styleChanged.
            switch (cmboBx_gradientType.SelectedIndex)
            {
                case 0:
                    gradientSetupWPF1.Type = GradientType.Linear;
                    break;
                case 1:
                    gradientSetupWPF1.Type = GradientType.Radial;
                    break;
                default:
                    break;
            }

            this.TriggerStyleChanged(sender, e);
        }

        /// <summary>
        /// Shared handler for the colour swatches' Click events and for
        /// gradientSetupWPF1.StyleChanged.
        /// </summary>
        private void styleChanged_Click(object sender, EventArgs e)
        {
            TriggerStyleChanged(sender, e);
        }

        /// <summary>
        /// Mirrors BuildBackgroundLayers, but media paths are stored relative to DatabaseFolder. A
        /// media tab with no file yields an ImageBackgroundSettings holding only the fill type, and
        /// no matching tab yields a default SolidBackgroundSettings.
        /// </summary>
        public BackgroundSettings GetSettings()
        {
            if (this.tabCtrl_styleBackground.SelectedTab == this.tabStyleBackground_solidColor)
            {
                return new SolidBackgroundSettings()
                {
                    Colour = Colour.FromDrawingColor(this.swatch_solidColor.SelectedColor)
                };
            }
            if (this.tabCtrl_styleBackground.SelectedTab == this.tabStyleBackground_gradient)
            {
                return new GradientBackgroundSettings()
                {
                    Colour1 = Colour.FromDrawingColor(this.swatch_gradient1.SelectedColor),
                    Colour2 = Colour.FromDrawingColor(this.swatch_gradient2.SelectedColor),
                    TypeOfGradient = (GradientType)StringEnum.GetEnumFromString(typeof(GradientType), this.cmboBx_gradientType.SelectedItem.ToString()),
                    Reflected = this.ckBx_reflected.Checked,
                    Point1 = this.gradientSetupWPF1.StartPosition,
                    Point2 = this.gradientSetupWPF1.EndPosition
                };
            }
            if (this.tabCtrl_styleBackground.SelectedTab == this.tabStyleBackground_media)
            {
                if (!string.IsNullOrEmpty(this.selectedImage))
                {
                    return new ImageBackgroundSettings
                    {
                        ImagePath = DrareRa.DataStructures.Helper.PathToDatabaseRelative(this.selectedImage, this.DatabaseFolder),
                        FillType = this.mediaBackgroundSettings1.FillType
                    };
                }
                if (!string.IsNullOrEmpty(this.selectedVideo))
                {
                    return new VideoBackgroundSettings
                    {
                        VideoPath = DrareRa.DataStructures.Helper.PathToDatabaseRelative(this.selectedVideo, this.DatabaseFolder),
                        FillType = this.mediaBackgroundSettings1.FillType,
                        Player = this.mediaBackgroundSettings1.VideoPlayer
                    };
                }
                return new ImageBackgroundSettings
                {
                    FillType = this.mediaBackgroundSettings1.FillType
                };
            }
            return new SolidBackgroundSettings();
        }

        /// <summary>
        /// Selects the tab that matches settings.Type and casts settings to the corresponding
        /// subclass, so Type and the runtime class must agree. A Type not listed in the switch
        /// leaves every control unchanged.
        /// </summary>
        public void ApplySettings(BackgroundSettings settings)
        {
            this.Loading = true;
            switch (settings.Type)
            {
                case BackgroundType.IMAGE:
                    {
                        this.tabCtrl_styleBackground.SelectedTab = this.tabStyleBackground_media;
                        ImageBackgroundSettings backgroundSettings = (ImageBackgroundSettings)settings;
                        this.mediaBackgroundSettings1.FillType = backgroundSettings.FillType;
                        // Relative paths are resolved against DatabaseFolder before the file
                        // selector opens them.
                        this.fileSelector1.OpenFile(DrareRa.DataStructures.Helper.PathFromDatabaseRelative(backgroundSettings.ImagePath, this.DatabaseFolder));
                        break;
                    }
                case BackgroundType.VIDEO:
                    {
                        this.tabCtrl_styleBackground.SelectedTab = this.tabStyleBackground_media;
                        VideoBackgroundSettings backgroundSettings2 = (VideoBackgroundSettings)settings;
                        this.mediaBackgroundSettings1.FillType = backgroundSettings2.FillType;
                        this.mediaBackgroundSettings1.VideoPlayer = backgroundSettings2.Player;
                        this.fileSelector1.OpenFile(DrareRa.DataStructures.Helper.PathFromDatabaseRelative(backgroundSettings2.VideoPath, this.DatabaseFolder));
                        break;
                    }
                case BackgroundType.SOLID:
                    {
                        this.tabCtrl_styleBackground.SelectedTab = this.tabStyleBackground_solidColor;
                        this.swatch_solidColor.SelectedColor = ((SolidBackgroundSettings)settings).Colour.ToDrawingColor();
                        break;
                    }
                case BackgroundType.GRADIENT:
                    {
                        this.tabCtrl_styleBackground.SelectedTab = this.tabStyleBackground_gradient;
                        GradientBackgroundSettings backgroundSettings3 = (GradientBackgroundSettings)settings;
                        this.swatch_gradient1.SelectedColor = backgroundSettings3.Colour1.ToDrawingColor();
                        this.swatch_gradient2.SelectedColor = backgroundSettings3.Colour2.ToDrawingColor();
                        // Selects the item by the enum's string value, which matches the items the
                        // constructor added.
                        this.cmboBx_gradientType.SelectedItem = StringEnum.GetStringValue(backgroundSettings3.TypeOfGradient);
                        this.ckBx_reflected.Checked = backgroundSettings3.Reflected;
                        this.gradientSetupWPF1.StartPosition = backgroundSettings3.Point1;
                        this.gradientSetupWPF1.EndPosition = backgroundSettings3.Point2;
                        break;
                    }
            }
            this.Loading = false;
        }

        /// <summary>
        /// Updates the preview first, then reports the change.
        /// </summary>
        private void ckBx_reflected_CheckedChanged(object sender, EventArgs e)
        {
            this.gradientSetupWPF1.Reflected = this.ckBx_reflected.Checked;
            this.styleChanged_Click(sender, e);
        }

        /// <summary>
        /// The kind of file is decided by extension alone; for example "clip.MP4" gives ".mp4" and
        /// sets selectedVideo. A file in neither list leaves both fields as they were, but
        /// styleChanged is still raised.
        /// </summary>
        private void fileSelector1_selectedFileChanged(object sender, EventArgs e)
        {
            string file = ((FileSelector.SelectedFileChangedEventArgs)e).FileLocation;
            if (BackgroundEditor.IMAGETYPES.Contains(new FileInfo(file).Extension.ToLower()))
            {
                this.selectedImage = file;
                this.selectedVideo = "";
            }
            else if (BackgroundEditor.VIDEOTYPES.Contains(new FileInfo(file).Extension.ToLower()))
            {
                this.selectedVideo = file;
                this.selectedImage = "";
            }
            this.TriggerStyleChanged(sender, e);
        }

        /// <summary>
        /// Runs for every kind of close, so the flag stays in step even when the user clicks
        /// elsewhere and AutoClose hides the popup.
        /// </summary>
        private void mediaBackgroundSettings_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            this.mediaBackgroundSettingsIsOpen = false;
        }

        /// <summary>
        /// Acts as a toggle. A second click hides the popup and raises styleChanged so that
        /// settings edited in it are reported; hiding also fires Closed, which resets the flag.
        /// </summary>
        private void fileSelector_Options(object sender, EventArgs e)
        {
            if (this.mediaBackgroundSettingsIsOpen)
            {
                this.mediaBackgroundSettingsDropDown.Hide();
                TriggerStyleChanged(sender, e);
                return;
            }

            // Anchors the popup at the file selector's right edge minus one pixel, lifted by the
            // settings height and offset by 22 pixels, then converted to screen coordinates. For
            // example, a selector at (0, 0) with width 505 and a settings height of 200 gives the
            // client point (504, -178).
            this.mediaBackgroundSettingsDropDown.Show(this.PointToScreen(new Point(this.fileSelector1.Location.X + this.fileSelector1.Size.Width - 1, this.fileSelector1.Location.Y + 22 - this.mediaBackgroundSettings1.Height)));
            this.mediaBackgroundSettingsIsOpen = true;
        }

        /// <summary>
        /// Single exit point for change notifications; it does nothing when there are no
        /// subscribers or while Loading is true.
        /// </summary>
        private void TriggerStyleChanged(object sender, EventArgs e)
        {
            if (styleChangedHandlers != null && !Loading)
            {
                styleChangedHandlers(sender, e);
            }
        }
    }
}
