/*
 * Shows one image on a layer through a ScaledImage, and keeps the image's scale in step with the
 * layer's width.
 */
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.Managers.Images;
using DrareRa.ScreenController.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DrareRa.ScreenController
{
    internal class ImageLayer : Layer
    {
        private readonly ScaledImage layerImage;

        /// <summary>
        /// Loads the bitmap from the image cache by its location and rotates it by the set angle
        /// before passing it on.
        /// </summary>
        public ImageLayer(ImageLayerSettings settings) : this(settings, new TransformedBitmap(ImageCache.GetBitmapImage(settings.ImageLocation), new RotateTransform(settings.Rotation))) { }

        public ImageLayer(ImageLayerSettings settings, ImageSource image) : base(settings)
        {
            layerImage = new ScaledImage()
            {
                Source = image,
                FillType = settings.FillType,
                SizeRatio = SizeRatio
            };
            ContentGrid.Children.Add(layerImage);
        }

        protected override void Layer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            base.Layer_SizeChanged(sender, e);
            // Runs after the base margin update, so the image follows the new width-based ratio.
            layerImage.SizeRatio = SizeRatio;
        }

        public override Layer Clone()
        {
            // Goes through the loading constructor, so a clone reloads the image from the settings
            // rather than reusing an image that was passed in.
            return new ImageLayer((ImageLayerSettings)Settings.Clone());
        }
    }
}
