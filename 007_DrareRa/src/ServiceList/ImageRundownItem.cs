using DrareRa.Core;
using DrareRa.Core.Utilities;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using DrareRa.Managers.Images;
using DrareRa.ServiceList;

using NLog;

using System;
using System.ComponentModel;
using System.IO;

namespace DrareRa.ServiceList
{
    /// <summary>
    /// Represents an item in a Rundown in a service <see cref="ServiceToDisplay"/> that is an image to display
    ///
    /// <![CDATA[Serialized with <RundownItem>, <RundownItemAttribute>, and <RundownItemConverter>]]>
    /// </summary>
    public class ImageRundownItem : RundownItemDefaultCue<ImageRundownItemDTO, ImageStyle>
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Data.Index is stored relative to the database location and resolved here on each read.
        /// </summary>
        public string? AbsolutePath => FileSystemUtilities.PathFromDatabaseRelative(Data.Index, preferences.DatabaseLocation);

        public override ImageStyle DefaultStyle => preferences.Media.DefaultImageStyle;

        public ImageRundownItem(ImageRundownItemDTO data, DataStructures.Database.IDatabase database, Preferences preferences)
            : base(data, database, preferences)
        {
        }

        #region methods

        public override void RefreshCuelist()
        {
            // Without a database the existence flag and cuelist stay unchanged.
            if (database is null)
                return;

            // A web URL counts as existing without a file check; an empty index never exists.
            ItemExists = !string.IsNullOrEmpty(Data.Index) && (File.Exists(AbsolutePath) || WebUtilities.UriIsWebBased(Data.Index));

            base.RefreshCuelist();
        }

        public override DisplaySettings BuildDisplaySettings(DefaultCue? cue)
        {
            DisplaySettings displaySettings = new()
            {
                Title = Data.Title
            };

            string? path = AbsolutePath;

            // the image itself
            if (!string.IsNullOrEmpty(path) && (ImageHelper.IsImage(path, strict: true) || ImageHelper.IsImageURL(path)))
                displaySettings.AddForegroundImage(path, AggregatedStyle);
            else
                logger.Info($"Image item {Data.Index} doesn't exist so not adding an image layer");

            // background
            if (Data.Background != null)
            {
                displaySettings.AddBackgroundLayer(Data.Background, preferences.DatabaseLocation);
            }
            else
            {
                displaySettings.AddBackgroundLayer(preferences.Media.DefaultImageBackground, preferences.DatabaseLocation);
            }

            return displaySettings;
        }

        #endregion methods

        protected override void Data_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            base.Data_PropertyChanged(sender, e);
            // update the absolute path if the index has changed
            if (e.PropertyName == nameof(ImageRundownItemDTO.Index))
                OnPropertyChanged(nameof(AbsolutePath));
        }
    }
}
