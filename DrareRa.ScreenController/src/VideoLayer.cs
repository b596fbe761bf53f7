/*
 * A layer whose background is a video brush from a shared VideoManager, looked up by a (uri,
 * purpose) key built from its settings and display type. Construction registers a player for that
 * key. Fading changes the player's volume, not the layer's visuals. Colour adjustments are sent to
 * the manager and copied into the settings, so clones keep them.
 */
using NLog;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.Managers.Videos;
using static DrareRa.Managers.Videos.VideoManager;

namespace DrareRa.ScreenController;

public class VideoLayer : Layer
{
    #region Logging

    private static Logger logger = LogManager.GetCurrentClassLogger();

    #endregion

    private bool allowFade;
    private DisplayTypes displayType;
    private (string uri, VideoManager.VideoPurpose purpose) videoKey;
    private VideoManager videoManager;

    public VideoLayer(VideoLayerSettings settings, DisplayTypes displayType, VideoManager videoManager) : base(settings)
    {
        // The manager is needed right away to create the player and the brush.
        if (videoManager == null)
            throw new ArgumentNullException(nameof(videoManager), "Cannot play video without a valid VideoManager");

        this.displayType = displayType;
        this.videoManager = videoManager;

        videoKey = settings.BuildVideoKey(displayType);
        videoManager.CreateAndAddVideoPlayer(settings.VideoDisplayArgs, videoKey.purpose);
        var vidBrush = videoManager.TryGetVideoBrush(videoKey, settings.FillType);
        Background = vidBrush;
        logger.Info("Video {video} added to {display} display", settings.VideoDisplayArgs.VideoLocation, displayType);
        allowFade = true;
    }

    /// <summary>
    /// A clone runs the constructor again, so it registers another player through
    /// CreateAndAddVideoPlayer for the same key.
    /// </summary>
    public override Layer Clone() => new VideoLayer((VideoLayerSettings)Settings.Clone(), displayType, videoManager);

    public override async Task FadeInAsync(double seconds, double delay)
    {
        // The seconds and delay arguments are not used; the player's own volume fade runs only
        // when a player exists for the key.
        if (allowFade && videoManager.GetVideoPlayer(videoKey) != null)
        {
            await videoManager.GetVideoPlayer(videoKey).VolumeFadeInAsync();
        }
    }

    public override async Task FadeOutAsync(double seconds, double delay)
    {
        if (allowFade && videoManager.GetVideoPlayer(videoKey) != null)
        {
            await videoManager.GetVideoPlayer(videoKey).VolumeFadeOutAsync();
        }
    }

    public void UpdateColourAdjustment(float brightness, float contrast, float saturation)
    {
        videoManager.UpdateColourAdjustment(videoKey, brightness, contrast, saturation);
        // The manager is updated even if the settings are of another type; only VideoLayerSettings
        // get the new values stored.
        if (Settings is not VideoLayerSettings settings) return;
        settings.VideoDisplayArgs.Brightness = brightness;
        settings.VideoDisplayArgs.Contrast = contrast;
        settings.VideoDisplayArgs.Saturation = saturation;
    }
}
