/*
 * Image that picks its WPF Stretch mode from a FillType and, in Center mode, sizes itself to its
 * source times SizeRatio. Changes to either property and every render-size change run the same
 * private updateLayout, which does nothing until the control has a nonzero ActualWidth.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DrareRa.Managers.Images;

namespace DrareRa.ScreenController.Controls;

public class ScaledImage : Image
{
    public static readonly DependencyProperty FillTypeProperty = DependencyProperty.Register(nameof(FillType), typeof(ImageFillType), typeof(ScaledImage), new UIPropertyMetadata(ImageFillType.ScaleToFit, new PropertyChangedCallback(fillTypeChanged)));

    public ImageFillType FillType
    {
        get { return (ImageFillType)GetValue(FillTypeProperty); }
        set { SetValue(FillTypeProperty, value); }
    }

    /// <summary>
    /// Shared change callback for FillType and SizeRatio; both properties are registered on
    /// ScaledImage, so d is this type.
    /// </summary>
    private static void fillTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var image = d as ScaledImage;
        image.updateLayout();
    }

    public static readonly DependencyProperty SizeRatioProperty = DependencyProperty.Register(nameof(SizeRatio), typeof(double), typeof(ScaledImage), new PropertyMetadata(1d, new PropertyChangedCallback(fillTypeChanged)));

    public double SizeRatio
    {
        get { return (double)GetValue(SizeRatioProperty); }
        set { SetValue(SizeRatioProperty, value); }
    }

    public ScaledImage() : base()
    {
        // Before the first layout ActualWidth is 0, so this call has no effect; the first real
        // pass comes from OnRenderSizeChanged.
        updateLayout();
    }

    private void updateLayout()
    {
        if (ActualWidth is not 0)
        {
            VerticalAlignment = VerticalAlignment.Center;
            HorizontalAlignment = HorizontalAlignment.Center;
            // Center and ScaleToFit both map to Uniform and differ only in the explicit size set
            // below; Custom is treated like StretchToFill.
            switch (FillType)
            {
                case ImageFillType.Center:
                    Stretch = Stretch.Uniform;
                    break;
                case ImageFillType.CropToFill:
                    Stretch = Stretch.UniformToFill;
                    break;
                case ImageFillType.ScaleToFit:
                    Stretch = Stretch.Uniform;
                    break;
                case ImageFillType.StretchToFill:
                case ImageFillType.Custom:
                    Stretch = Stretch.Fill;
                    break;
            }

            // Runs WPF's layout pass so the new Stretch takes effect before Width and Height are
            // set.
            UpdateLayout();

            // Center fixes the size to the source scaled by SizeRatio, e.g. a 800x600 source at
            // 0.5 becomes 400x300; every other mode clears the size with NaN so it follows the
            // container.
            if (FillType == ImageFillType.Center && Source is not null)
            {
                Width = SizeRatio * Source.Width;
                Height = SizeRatio * Source.Height;
            }
            else
            {
                Width = double.NaN;
                Height = double.NaN;
            }
        }
    }

    protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
    {
        // Reapplies the mode whenever the rendered size changes, which is also what first lets
        // updateLayout get past its zero-width guard.
        updateLayout();
        base.OnRenderSizeChanged(sizeInfo);
    }
}
