using DrareRa.Core;
using DrareRa.Core.Utilities;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using DrareRa.Languages;
using DrareRa.Managers.Images;
using DrareRa.ServiceList;

using NLog;

using System;
using System.ComponentModel;
using System.IO;

namespace DrareRa.ServiceList
{
    /// <summary>
    /// Represents an item in a service list that is an image to display
    /// </summary>
    [Serializable]
    public class ImageServiceItem : ServiceItem
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Index is stored relative to the database location and resolved here on each read.
        /// </summary>
        [XmlIgnore]
        public string? AbsolutePath => FileSystemUtilities.PathFromDatabaseRelative(Index, DrareRaApp.Model.CurrentSettings.DatabaseLocation);

        public ImageServiceItem(string name, string index)
            : base(name, index)
        {
            PropertyChanged += ImageServiceItem_PropertyChanged;
        }

        public ImageServiceItem() : this(string.Format(BasicView.AltText_NewObject, ResourceEnumConverter.ConvertToString(ServiceItemTypes.Image)), "") { }

        #region methods

        public override void Reload()
        {
        }

        protected override bool checkItemExists()
        {
            // A web URL counts as existing without a file check; an empty index never exists.
            return !string.IsNullOrEmpty(Index) && (File.Exists(AbsolutePath) || WebUtilities.UriIsWebBased(Index));
        }

        public override DisplaySettings BuildDisplaySettings(object subItem)
        {
            // A style of another type than ImageStyle throws here; null takes the default.
            ImageStyle itemStyle = (ImageStyle)Style ?? DrareRaApp.Model.CurrentSettings.Media.DefaultImageStyle;

            DisplaySettings displaySettings = new()
            {
                Title = Title
            };

            string? path = AbsolutePath;

            // the image itself
            if (!string.IsNullOrEmpty(path) && (ImageHelper.IsImage(path, strict: true) || ImageHelper.IsImageURL(path)))
                displaySettings.AddForegroundImage(path, itemStyle);
            else
                logger.Info($"Image item {Index} doesn't exist so not adding an image layer");

            // background
            if (Background != null)
            {
                displaySettings.AddBackgroundLayer(Background, DrareRaApp.Model.CurrentSettings.DatabaseLocation);
            }
            else
            {
                displaySettings.AddBackgroundLayer(DrareRaApp.Model.CurrentSettings.Media.DefaultImageBackground, DrareRaApp.Model.CurrentSettings.DatabaseLocation);
            }

            return displaySettings;
        }

        /// <summary>
        /// An image is a single slide, so navigation always returns Index and the item is always
        /// both first and last.
        /// </summary>
        public override object SelectNextSubItem(object currentSubItem, bool wrapSelection) => Index;

        public override object SelectPreviousSubItem(object currentSubItem, bool wrapSelection) => Index;

        public override object SelectFirstSubItem() => Index;

        public override object SelectLastSubItem() => Index;

        public override bool IsLastItem(object subItem) => true;

        public override bool IsFirstItem(object subItem) => true;

        #endregion methods

        private void ImageServiceItem_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // update the absolute path if the index has changed
            if (e.PropertyName == nameof(Index))
                OnPropertyChanged(nameof(AbsolutePath));
        }
    }
}
