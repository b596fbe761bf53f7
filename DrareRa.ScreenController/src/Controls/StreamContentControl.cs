/*
 * Hosts a shared video stream from StreamManager, chosen by VideoKey, and applies a FillType to
 * the D3DRenderer it receives as content. Setting VideoKey releases this control's reference to
 * the previous key, fetches the stream for the new one and reruns layout, while unloading releases
 * the current key. updateLayout maps FillType to the renderer's Stretch and, in Center mode, sizes
 * the renderer from the stream size times SizeRatio. For layers flagged Presentation it also
 * reports the control's pixel size to StreamManager. Changes to FillType, SizeRatio or DisplayType
 * and every render-size change rerun it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.Managers.Images;
using DrareRa.Managers.Videos;
using WPFMediaKit.DirectShow.Controls;

namespace DrareRa.ScreenController.Controls;

public class StreamContentControl : ContentControl
{
    public static readonly DependencyProperty FillTypeProperty = DependencyProperty.Register(nameof(FillType), typeof(ImageFillType), typeof(StreamContentControl), new UIPropertyMetadata(ImageFillType.ScaleToFit, new PropertyChangedCallback(fillTypeChanged)));

    public ImageFillType FillType
    {
        get { return (ImageFillType)GetValue(FillTypeProperty); }
        set { SetValue(FillTypeProperty, value); }
    }

    /// <summary>
    /// Shared change callback for FillType, SizeRatio and DisplayType; all three are registered on
    /// StreamContentControl, so d is this type.
    /// </summary>
    private static void fillTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var image = d as StreamContentControl;
        image.updateLayout();
    }

    public static readonly DependencyProperty SizeRatioProperty = DependencyProperty.Register(nameof(SizeRatio), typeof(double), typeof(StreamContentControl), new PropertyMetadata(1d, new PropertyChangedCallback(fillTypeChanged)));

    public double SizeRatio
    {
        get { return (double)GetValue(SizeRatioProperty); }
        set { SetValue(SizeRatioProperty, value); }
    }

    /// <summary>
    /// Defaults to an empty string, which streamChanged treats as no stream: content is cleared and
    /// no reference is taken.
    /// </summary>
    public static readonly DependencyProperty VideoKeyProperty = DependencyProperty.Register(nameof(VideoKey), typeof(string), typeof(StreamContentControl), new PropertyMetadata("", new PropertyChangedCallback(streamChanged)));

    public string VideoKey
    {
        get { return (string)GetValue(VideoKeyProperty); }
        set { SetValue(VideoKeyProperty, value); }
    }

    /// <summary>
    /// Changing the display type reruns layout, since the Presentation flag decides whether the stream
    /// size is pushed.
    /// </summary>
    public static readonly DependencyProperty DisplayTypeProperty = DependencyProperty.Register(nameof(DisplayType), typeof(DisplayTypes), typeof(StreamContentControl), new PropertyMetadata(DisplayTypes.Live, new PropertyChangedCallback(fillTypeChanged)));

    public DisplayTypes DisplayType
    {
        get { return (DisplayTypes)GetValue(DisplayTypeProperty); }
        set { SetValue(DisplayTypeProperty, value); }
    }

    /// <summary>
    /// The old key's reference is dropped before the new stream is requested, and layout runs last
    /// so it sees the new content.
    /// </summary>
    private static void streamChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var container = d as StreamContentControl;

        var oldKey = e.OldValue as string;
        if (!string.IsNullOrEmpty(oldKey))
        {
            StreamManager.DropReference(oldKey, container);
        }

        if (!string.IsNullOrEmpty(container.VideoKey))
        {
            // StreamManager receives this control as the holder of the reference, matching the
            // DropReference calls that later release it.
            container.Content = StreamManager.GetStream(container.VideoKey, container);
        }
        else
        {
            container.Content = null;
        }

        container.updateLayout();
    }

    public StreamContentControl() : base()
    {
        updateLayout();
        // Clipping keeps a CropToFill (UniformToFill) renderer from drawing outside the control's
        // bounds.
        ClipToBounds = true;
        this.Unloaded += StreamContentControl_Unloaded;
    }

    private void StreamContentControl_Unloaded(object sender, RoutedEventArgs e)
    {
        // Uses the current VideoKey; an earlier key was already released when the key changed.
        StreamManager.DropReference(VideoKey, this);
    }

    private void updateLayout()
    {
        // Content that is null or not a D3DRenderer makes the whole method a no-op, as does a zero
        // ActualWidth before the first layout.
        var renderer = Content as D3DRenderer;

        if (ActualWidth is not 0 && renderer is not null)
        {
            if (DisplayType.HasFlag(DisplayTypes.Presentation))
            {
                // Only a layer flagged Presentation pushes its pixel size to the stream; fractions are
                // truncated by the int casts.
                StreamManager.SetStreamSize(VideoKey, (int)ActualWidth, (int)ActualHeight);
            }

            VerticalAlignment = VerticalAlignment.Center;
            HorizontalAlignment = HorizontalAlignment.Center;
            // Same mapping as ScaledImage: Center and ScaleToFit both use Uniform, and Custom
            // behaves like StretchToFill.
            switch (FillType)
            {
                case ImageFillType.Center:
                    renderer.Stretch = Stretch.Uniform;
                    break;
                case ImageFillType.CropToFill:
                    renderer.Stretch = Stretch.UniformToFill;
                    break;
                case ImageFillType.ScaleToFit:
                    renderer.Stretch = Stretch.Uniform;
                    break;
                case ImageFillType.StretchToFill:
                case ImageFillType.Custom:
                    renderer.Stretch = Stretch.Fill;
                    break;
            }

            UpdateLayout();

            // Center mode takes the size from StreamManager for this key, e.g. 1920x1080 at
            // SizeRatio 0.25 gives 480x270; otherwise NaN lets the renderer follow the control.
            if (FillType == ImageFillType.Center && !string.IsNullOrEmpty(VideoKey))
            {
                var size = StreamManager.GetStreamSize(VideoKey);
                renderer.Width = SizeRatio * size.Width;
                renderer.Height = SizeRatio * size.Height;
            }
            else
            {
                renderer.Width = double.NaN;
                renderer.Height = double.NaN;
            }
        }
    }

    protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
    {
        // Rerunning here keeps the Presentation stream size and the renderer's Stretch in step
        // with the control's current size.
        updateLayout();
        base.OnRenderSizeChanged(sizeInfo);
    }
}
