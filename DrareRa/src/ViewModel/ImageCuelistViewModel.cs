/*
 * Drives the image cue editor by keeping a MarginControlViewModel whose margins show where the
 * selected image sits on screen. The margins come from the image's pixel size after rotation, its
 * fill type and the display's screen ratio. They are recomputed when the screen ratio changes and
 * when Rotate turns the image, and Rotate also rebuilds the model's preview. A Rundown change on
 * the model is passed on as a ServiceListExported notification.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DrareRa.Core.Utilities;
using DrareRa.DataStructures;
using DrareRa.DataStructures.Settings;
using DrareRa.Managers;
using DrareRa.Managers.Images;
using DrareRa.Model;
using DrareRa.ServiceList;
using DrareRa.Windows;
using NLog;
using NSubstitute;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DrareRa.ViewModel
{
    public partial class ImageCuelistViewModel : GenericCuelistViewModel<ImageRundownItemDTO, ImageRundownItem, DefaultCue, DefaultCue, ImageStyle>
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        public bool ServiceListExported => Model.Rundown.IsExported;
        [ObservableProperty] private MarginControlViewModel marginControlVM;

        /// <summary>
        /// Read straight from the display controller, so updateMargins sees a new screen ratio even
        /// before MarginControlVM.AspectRatio is updated.
        /// </summary>
        public double AspectRatio { get => Model.DisplaysController.ScreenRatio; }
        public ICommand DisplayPreferencesCommand { get; }

        public ImageCuelistViewModel() : this(Substitute.For<IModel>())
        { }
        public ImageCuelistViewModel(IModel model) : base(model)
        {
            // Edit boxes are hidden, snapping is on and the bounds are -45 on every side, which
            // leaves room for the negative margins that the Adjust case of updateMargins produces.
            MarginControlVM = new(model)
            {
                ShowEditBoxes = false,
                BoundsPercentage = new(-45, -45, -45, -45),
                AspectRatio = Model.DisplaysController.ScreenRatio,
                SnapEnabled = true
            };

            Model.DisplaysController.PropertyChanged += DisplaysController_PropertyChanged;
            MarginControlVM.PropertyChanged += MarginControlVM_PropertyChanged;

            DisplayPreferencesCommand = new RelayCommand(displayPreferences);
        }

        protected override void ItemToDisplay_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            string propertyName = e.PropertyName ?? "";

            switch (propertyName)
            {
                default:
                    break;
            }
        }
        private void MarginControlVM_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            string propertyName = e.PropertyName ?? "";
        }

        protected override void Model_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Rundown":
                    OnPropertyChanged("ServiceListExported");
                    break;
                default:
                    break;
            }
        }

        private void DisplaysController_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "ScreenRatio":
                    // updateMargins already uses the new ratio through AspectRatio; the margin
                    // control's own ratio and the AspectRatio binding are refreshed after it.
                    updateMargins();
                    MarginControlVM.AspectRatio = Model.DisplaysController.ScreenRatio;
                    OnPropertyChanged("AspectRatio");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns without change when no item is shown or ImageCache yields no bitmap. The bitmap
        /// is rotated first, so a 1000x500 image turned 90 degrees gives an image ratio of 0.5
        /// rather than 2.
        /// </summary>
        private void updateMargins()
        {
            ImageRundownItem? item = ItemToDisplay;

            if (item == null)
                return;

            var image = ImageCache.GetBitmapImage(FileSystemUtilities.PathFromDatabaseRelative(item.Data.Index, Model.CurrentSettings.DatabaseLocation));

            if (image == null)
                return;

            var rotated = new TransformedBitmap(image, new RotateTransform(((MediaStyle)item.Data.Style).Rotation!.Value));
            var imageAspectRatio = ((double)rotated.PixelWidth / (double)rotated.PixelHeight);

            switch (((MediaStyle)item.Data.Style).FillType)
            {
                // Adjust puts negative margins on the overflowing axis: an image ratio of 2.0 on a
                // 1.6 screen gives (1 - 1.25) * 50 = -12.5 left and right, and a ratio of 1.0
                // gives (1 - 1.6) * 50 = -30 top and bottom.
                case ImageFillType.Adjust:
                    if (imageAspectRatio > AspectRatio)
                        MarginControlVM.Margins = new((1 - (imageAspectRatio / AspectRatio)) * 50, 0, (1 - (imageAspectRatio / AspectRatio)) * 50, 0);
                    else
                        MarginControlVM.Margins = new(0, (1 - (AspectRatio / imageAspectRatio)) * 50, 0, (1 - (AspectRatio / imageAspectRatio)) * 50);
                    break;
                // Fit puts positive margins on the short axis: a ratio of 1.0 on a 1.6 screen
                // gives (1 - 0.625) * 50 = 18.75 left and right, and a ratio of 2.0 gives (1 -
                // 0.8) * 50 = 10 top and bottom.
                case ImageFillType.Fit:
                    if (imageAspectRatio < AspectRatio)
                        MarginControlVM.Margins = new((1 - (imageAspectRatio / AspectRatio)) * 50, 0, (1 - (imageAspectRatio / AspectRatio)) * 50, 0);
                    else
                        MarginControlVM.Margins = new(0, (1 - (AspectRatio / imageAspectRatio)) * 50, 0, (1 - (AspectRatio / imageAspectRatio)) * 50);
                    break;
                case ImageFillType.Fill:
                    MarginControlVM.Margins = new(0);
                    break;
                case ImageFillType.Original:
                    // Uses Width and Height in device-independent units rather than pixels,
                    // measured against 1280 and 1280 divided by the screen ratio; a width of 640
                    // gives 50 - 25 = 25 on the left and on the right.
                    MarginControlVM.Margins = new(50 - ((rotated.Width / 1280) * 50), 50 - ((rotated.Height / (1280 / AspectRatio)) * 50), 50 - ((rotated.Width / 1280) * 50), 50 - ((rotated.Height / (1280 / AspectRatio)) * 50));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Opens preferences on the Performance page and calls Model.UpdateSettings once ShowDialog
        /// returns.
        /// </summary>
        private void displayPreferences()
        {
            var viewModel = new PreferencesWindowViewModel(Model);
            viewModel.SelectPage(PreferencesPageType.Performance);
            ViewModelLocator.DialogService.ShowDialog<DrareRa.Windows.PreferencesWindow>(this, viewModel);
            Model.UpdateSettings();
        }


        /// <summary>
        /// The toolkit generates a RotateCommand from this attribute. Rotation steps through 0, 90,
        /// 180 and 270 and then wraps to 0, after which the margins are recomputed for the new
        /// orientation and the preview is rebuilt.
        /// </summary>
        [RelayCommand]
        public void Rotate()
        {
            ImageRundownItem? item = ItemToDisplay;

            if (item == null)
                return;

            ((MediaStyle)item.Data.Style).Rotation = ((MediaStyle)item.Data.Style).Rotation + 90 >= 360 ? 0 : ((MediaStyle)item.Data.Style).Rotation + 90;

            updateMargins();
            Model.RebuildPreview();
        }
    }
}
