/*
 * Holds the state of one opened presentation: its COM objects, its slideshow window handles, and
 * the WinForms panel and overlay that host the slideshow. The constructor builds the panel and
 * overlay on the WPF application dispatcher, and every panel resize stretches the slideshow window
 * to fill it. Next, Previous and GoToSlide move through clicks and slides with wrap-around, using
 * click-level calls only when the controller reports a version above 11. Close restores the
 * slideshow window from WindowStyleTemp, SlideShowHandles.Parent and WindowRectTemp. It then saves
 * the presentation if it is writable, closes it, and disposes the panel and overlay on the
 * dispatcher.
 */
using System.Runtime.InteropServices;

using DrareRa.Core;

using NetOffice.OfficeApi.Enums;
using NetOffice.PowerPointApi;
using NetOffice.PowerPointApi.Enums;

using NLog;

namespace DrareRa.Libraries.PowerPoint {
    public class PresentationInfo {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        public string Filename { get; set; }
        public string WorkingCopyFilename { get; set; }
        /// <summary>
        /// Each entry is disposed in Close.
        /// </summary>
        public List<PowerpointController.SlideData> Slides { get; set; }
        public Presentation Presentation { get; set; }
        /// <summary>
        /// Starts with all handles at IntPtr.Zero; SetWindowLocation and Close act on its Handle.
        /// </summary>
        public PPTHandle SlideShowHandles { get; set; }
        public Panel Panel { get; set; }
        public SlideShowWindow Window { get; set; }
        /// <summary>
        /// Close writes this back as the slideshow window's GWL_STYLE.
        /// </summary>
        public IntPtr WindowStyleTemp { get; set; }
        /// <summary>
        /// Close moves the slideshow window back to this rectangle.
        /// </summary>
        public Win32.RECT WindowRectTemp { get; set; }
        public PowerpointOverlayWF OverlayWF { get; set; }

        private PowerpointController powerpointController { get; }

        public PresentationInfo(PowerpointController controller, string filename, Presentation pres) {
            this.powerpointController = controller;
            this.Filename = filename;
            this.Presentation = pres;
            this.SlideShowHandles = new PPTHandle();
            // Invoke is synchronous, so the panel and overlay exist on the WPF UI thread when the
            // constructor returns.
            System.Windows.Application.Current.Dispatcher.Invoke(() => {
                Panel = new Panel();
                Panel.Dock = DockStyle.Fill;
                Panel.BackColor = System.Drawing.Color.Black;

                // Every resize of the panel re-fits the slideshow window to it.
                Panel.SizeChanged += PPTPanel_SizeChanged;

                OverlayWF = new(controller);
                OverlayWF.LinkPanel(Panel);
            });
        }

        private void PPTPanel_SizeChanged(object? sender, EventArgs e) {
            SetWindowLocation();
        }

        public void SetWindowLocation() {
            // Sizes plus borders, gets around weird auto-resize stuff by being 1 px larger on each side
            if (Panel != null) {
                // A panel of 800x600 places the window at (-1,-1) sized 802x602, so its edges sit
                // one pixel outside the panel on each side; it is shown at the top of the z-order
                // without activation.
                Win32.SetWindowPos(SlideShowHandles.Handle, Win32.HWND_TOP, -1, -1, Panel.Width + 2, Panel.Height + 2, Win32.SetWindowPosFlags.SHOWWINDOW | Win32.SetWindowPosFlags.SWP_NOACTIVATE);
            }
        }

        public void Close() {
            try {
                // Release slide data
                if (Slides != null) {
                    foreach (PowerpointController.SlideData slide in this.Slides) {
                        slide.Dispose();
                    }
                }

                // Give the handle back
                if (Window != null) {
                    // The original style is restored first, then the window goes back to its
                    // original parent and rectangle, and only after that is the Window COM wrapper
                    // disposed.
                    Win32.SetWindowLongPtr(new HandleRef(Window, this.SlideShowHandles.Handle), Win32.WindowLongFlags.GWL_STYLE, this.WindowStyleTemp);
                    Win32.SetParent(this.SlideShowHandles.Handle, this.SlideShowHandles.Parent);
                    Win32.MoveWindow(this.SlideShowHandles.Handle, this.WindowRectTemp.X, this.WindowRectTemp.Y, this.WindowRectTemp.Width, this.WindowRectTemp.Height, true);

                    Window.Dispose();
                }
            } catch (System.Runtime.InteropServices.COMException e) {
                logger.Warn(e, "Exception closing PresentationInfo");
            } finally {
                if (Presentation != null) {
                    try {
                        // Saves only when the presentation is not read-only, then closes it in
                        // both cases.
                        if (Presentation.ReadOnly == MsoTriState.msoFalse) {
                            Presentation.Save();
                        }

                        Presentation.Close();
                    } catch (System.Runtime.InteropServices.COMException e) {
                        logger.Warn(e, "Exception closing PPT");
                    } finally {
                        // Release the COM wrapper
                        Presentation.Dispose();
                    }
                }
                // Panel and overlay were created on the dispatcher in the constructor, so they are
                // disposed there too.
                System.Windows.Application.Current.Dispatcher.Invoke(() => {
                    if (Panel != null)
                        Panel.Dispose();

                    if (OverlayWF != null)
                        OverlayWF.Dispose();
                });
            }
        }

        /// <summary>
        /// Slide numbers are 1-based. The result is false only when PowerPoint is not running; an
        /// out-of-range number or the current slide is a no-op that still returns true, so with 10
        /// slides, 11 returns true without moving.
        /// </summary>
        public bool GoToSlide(int number, bool instant = false) {
            if (PowerpointController.DoesPowerPointExist()) {
                if (Window.Presentation.Slides.Count >= number && number > 0 && Window.View.Slide.SlideIndex != number) {
                    if (instant == true) {
                        // First hold on to the settings so they can be restored
                        // Then do the reset
                        // This is the only way to overcome the PowerPoint slide transition settings from delaying the transition 
                        PpEntryEffect entryEffect = Window.Presentation.Slides[number].SlideShowTransition.EntryEffect;

                        Window.Presentation.Slides[number].SlideShowTransition.EntryEffect = PpEntryEffect.ppEffectNone;

                        // Above version 13 the transition Duration is also zeroed for the jump and
                        // then restored.
                        if (powerpointController.GetVersionAsInteger() > 13) {
                            var duration = Window.Presentation.Slides[number].SlideShowTransition.Duration;
                            Window.Presentation.Slides[number].SlideShowTransition.Duration = 0;
                            Window.View.GotoSlide(number);
                            Window.Presentation.Slides[number].SlideShowTransition.Duration = duration;
                        } else {
                            Window.View.GotoSlide(number);
                        }

                        Window.Presentation.Slides[number].SlideShowTransition.EntryEffect = entryEffect;
                    } else {
                        // msoTrue passes ResetSlide, so the target slide's animations start from
                        // the beginning.
                        Window.View.GotoSlide(number, MsoTriState.msoTrue);
                        // PIA fails to get 'current click effect index'
                        // this is used to determine if slide's animations are done playing if FirstAnimationIsAutomatic
                        // doesn't matter in PowerPoint 11 since there are only a few slide animation types
                        if(powerpointController.GetVersionAsInteger() > 11 && Window.View.FirstAnimationIsAutomatic()) {
                            // hack to ensure slide auto-animation is played if it exists
                            // this effectively restarts the slide click indexing hopefully without actually clicking
                            Window.View.Previous();
                            Window.View.Next();
                        }
                    }
                }

                return true;
            } else {
                return false;
            }
        }

        public void Next(bool wait = true) {
            if (!PowerpointController.DoesPowerPointExist()) return;
            if (Window.Presentation == null) return;

            // If clicks remain on the current slide, the next click is played; on the last slide
            // the show wraps to slide 1, so slide 5 of 5 with no clicks left goes to slide 1.
            if (powerpointController.GetVersionAsInteger() > 11 && Window.View.GetClickIndex() < Window.View.GetClickCount()) {
                // Called before Next with the index of the click about to play.
                powerpointController.CalculateTransitionDuration(Window.View.Slide, Window.View.GetClickIndex() + 1);
                Window.View.Next();
            } else if (Window.View.Slide.SlideIndex == Window.Presentation.Slides.Count) {
                GoToSlide(1, false);
            } else {
                GoToSlide(Window.View.Slide.SlideIndex + 1, false);
            }
        }

        public void Previous() {
            if (!PowerpointController.DoesPowerPointExist()) return;
            if (Window.Presentation == null) return;

            // If a click has been played, it steps back one click; on slide 1 the show wraps to
            // the last slide.
            if(powerpointController.GetVersionAsInteger() > 11 && Window.View.GetClickIndex() > 0) {
                Window.View.Previous();
            } else if (Window.View.Slide.SlideIndex == 1) {
                GoToSlide(Window.Presentation.Slides.Count, false);
            } else {
                GoToSlide(Window.View.Slide.SlideIndex - 1, false);
            }
        }

        public void GotoStep(int step) {
            // Does nothing on version 11 or earlier.
            if (powerpointController.GetVersionAsInteger() > 11)
                Window.View.GotoClick(step);
        }

        public int TotalSlideSteps {
            get { 
                // Version 11 or earlier reports 0 steps, so callers see no click-level progress.
                if(powerpointController.GetVersionAsInteger() > 11)
                    return Window.View.GetClickCount();
                else return 0;
            }
        }

        public int SlideStep {
            get {
                if (powerpointController.GetVersionAsInteger() > 11)
                    return Window.View.GetClickIndex();
                else return 0;
            }
        }
    }
}
