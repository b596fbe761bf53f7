/*
 * A layer that shows a PowerPoint presentation by linking the presentation's overlay window to the
 * layer's content grid through an owner handle and a window handle. It also drives the
 * presentation to the slide and step named in its settings. The constructor stores the controller
 * and the handles, then applies the settings instantly. SetNewSettings looks up the presentation
 * by filename through the controller, goes to the slide and steps backward or forward until the
 * step matches. Size changes relink the overlay, and Dispose unlinks it.
 */
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.Libraries.PowerPoint;
using NLog;
using System;
using System.Windows;
using System.Windows.Media;

namespace DrareRa.ScreenController
{
    internal class PowerPointLayer : Layer
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        private nint ownerHandle;
        private nint windowHandle;
        private PresentationInfo? presentationInfo;
        private PowerpointController controller;

        public PowerPointLayer(PowerPointLayerSettings settings, PowerpointController controller, nint ownerHandle, nint windowHandle)
            : base(settings)
        {
            this.controller = controller;
            this.ownerHandle = ownerHandle;
            this.windowHandle = windowHandle;
            Background = new SolidColorBrush(Colors.Transparent);

            SetNewSettings(settings, true);
        }

        public override Layer Clone()
        {
            // Only the settings are cloned; the copy shares the same controller and window
            // handles.
            return new PowerPointLayer((PowerPointLayerSettings)Settings.Clone(), controller, ownerHandle, windowHandle);
        }

        protected override void Layer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The overlay is relinked only when both dimensions exceed 1, so a collapsed or
            // unmeasured layer leaves it as it is.
            if (ActualHeight > 1 && ActualWidth > 1)
            {
                try
                {
                    base.Layer_SizeChanged(sender, e);
                    // If no presentation was loaded, presentationInfo is null and this throws; the
                    // catch below only logs a warning.
                    presentationInfo!.OverlayWF.LinkToObject(ContentGrid, ownerHandle, windowHandle);
                }
                catch (Exception ex)
                {
                    logger.Warn(ex, "Could not change layer display size");
                }
            }
        }

        public override void Dispose()
        {
            if (presentationInfo != null)
            {
                // The overlay is unlinked only if a presentation was found when the settings were
                // last applied.
                presentationInfo.OverlayWF.UnlinkObject();
            }

            base.Dispose();
        }

        public bool IsThisTheSamePresentationAsMine(PowerPointLayerSettings settings)
        {
            // Compares, with ==, the info the controller holds for that filename against the info
            // this layer holds.
            return controller.GetPresentationInfo(settings.Filename) == presentationInfo;
        }

        public void SetNewSettings(PowerPointLayerSettings settings, bool instant = false, bool reloaded = false)
        {
            // The settings are stored even when the guard below skips moving the slide.
            Settings = settings;

            // Slide is 1-based and Step must be 0 or more; otherwise PowerPoint is not touched.
            if (settings.Slide >= 1 && settings.Step >= 0 && PowerpointController.DoesPowerPointExist())
            {
                try
                {
                    logger.Debug("SetNewSettings: settings.Filename='" + settings.Filename + "'");
                    presentationInfo = controller.GetPresentationInfo(settings.Filename);
                    if (presentationInfo != null)
                    {
                        if (presentationInfo.GoToSlide(settings.Slide, instant))
                        {
                            // Steps back until SlideStep is at most Step - 1, stopping at 0, so a
                            // Step of 0 or 1 rewinds to the start of the slide.
                            while (presentationInfo.SlideStep > settings.Step - 1 && presentationInfo.SlideStep > 0)
                            {
                                presentationInfo.Previous();
                            }

                            // Advances with Next(false) to one short of the target SlideStep of
                            // Step - 1, leaving the last move to Next(true). For example, Step 4
                            // from SlideStep 0 calls Next(false) twice to reach 2, then Next(true)
                            // below reaches 3.
                            while (presentationInfo.SlideStep + 1 < settings.Step - 1 && presentationInfo.SlideStep < presentationInfo.TotalSlideSteps)
                            {
                                presentationInfo.Next(false);
                            }

                            // Both forward moves stop at TotalSlideSteps, so a Step beyond the
                            // slide's end stops at its last step.
                            if (presentationInfo.SlideStep + 1 == settings.Step - 1 && presentationInfo.SlideStep < presentationInfo.TotalSlideSteps) presentationInfo.Next(true);
                        }
                    }
                    else
                    {
                        logger.Warn("Going to slide but PowerPoint not loaded");
                    }
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    logger.Warn(ex, "Going to slide. Error talking to PowerPoint, restarting PowerPoint");
                    // The presentation is closed and the whole call retried once with reloaded
                    // set; a second COM failure is rethrown to the caller.
                    controller.ClosePresentation(settings.Filename);
                    if (!reloaded)
                    {
                        SetNewSettings(settings, instant, true);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }
    }
}
