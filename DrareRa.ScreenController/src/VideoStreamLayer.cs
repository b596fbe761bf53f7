/*
 * A layer that hosts a StreamContentControl for the stream named by the settings' Uri. It passes
 * the control its size ratio, fill type and display type, and clips the grid to its bounds.
 */
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.ScreenController.Controls;
using NLog;
using System;
using System.Windows;

namespace DrareRa.ScreenController;

public class VideoStreamLayer : Layer
{
    #region Logging

    private static Logger logger = LogManager.GetCurrentClassLogger();

    #endregion

    private string videoKey;
    private DisplayTypes displayType;

    /// <exclude />
    private StreamContentControl stream;

    public VideoStreamLayer(VideoStreamLayerSettings settings, DisplayTypes displayType) : base(settings)
    {
        this.displayType = displayType;

        videoKey = settings.Uri;
        stream = new()
        {
            VideoKey = videoKey,
            SizeRatio = SizeRatio,
            FillType = settings.FillType,
            DisplayType = displayType,
        };

        ContentGrid.Children.Add(stream);
        ContentGrid.ClipToBounds = true;
        logger.Info("Video stream added to screen");
    }

    /// <summary>
    /// The base handler runs first so SizeRatio is already recomputed before it is pushed to the
    /// stream control.
    /// </summary>
    protected override void Layer_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        base.Layer_SizeChanged(sender, e);
        stream.SizeRatio = SizeRatio;
    }

    public override Layer Clone() => new VideoStreamLayer((VideoStreamLayerSettings)Settings.Clone(), displayType);
}
