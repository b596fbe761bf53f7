/*
 * Holds one open presentation together with the WinForms panel that hosts its slideshow window and
 * the overlay linked to that panel, and drives slide navigation. Resizing the panel re-fits the
 * slideshow window through SetWindowLocation. Handle, Window and the two saved values are not set
 * here; Close uses the saved style and rectangle to restore the window before ending the show and
 * disposing everything. Navigation checks automation through PowerpointController and branches on
 * its version number for click-step features.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using DrareRa.Logging;
using NetOffice.OfficeApi.Enums;
using NetOffice.PowerPointApi;
using NetOffice.PowerPointApi.Enums;

namespace DrareRa.PowerPoint
{
    public class PresentationInfo
    {
        public string Filename { get; set; }
        public string WorkingCopyFilename { get; set; }
        public Presentation Presentation { get; set; }
        /// <summary>
        /// Window handle, stored as an int and cast to IntPtr, used in every Win32 call on the
        /// slideshow window; 0 until assigned.
        /// </summary>
        public int Handle { get; set; }
        public Panel Panel { get; set; }
        public SlideShowWindow Window { get; set; }
        /// <summary>
        /// Style and rectangle that Close writes back to the window when detaching it from its
        /// parent.
        /// </summary>
        public IntPtr WindowStyleTemp { get; set; }
        public DrareRa.Logging.Win32.RECT WindowRectTemp { get; set; }
        public PowerpointOverlayWF OverlayWF { get; set; }

        public PresentationInfo(string filename, Presentation pres)
        {
            Filename = filename;
            Presentation = pres;
            Handle = 0;

            initPPTPanel();
        }

        #region PPTPanel Functions

        private void initPPTPanel()
        {
            Panel = new Panel();
            Panel.Dock = DockStyle.Fill;
            Panel.BackColor = Color.Black;
            Panel.SizeChanged += new EventHandler(PPTPanel_SizeChanged);

            OverlayWF = new PowerpointOverlayWF();
            OverlayWF.LinkPanel(Panel);
        }

        private void PPTPanel_SizeChanged(object sender, EventArgs e)
        {
            //Set PPT Window size if resized and open
            SetWindowLocation();
        }

        #endregion

        /// <summary>
        /// Changes PowerPoint size to fit the panel if it is the active panel
        /// </summary>
        public void SetWindowLocation()
        {
            // The window is placed at -1,-1 and sized two pixels larger than the panel, so one
            // pixel spills past each edge; an 800x600 panel gives an 802x602 window.
            // SWP_NOACTIVATE keeps the focus where it is.
            if (Panel != null)
            {
                //Important note, we don't want to use pptApplication.Top, Left, Width, and Height
                //PowerPoint likes to mess with those values automatically
                Win32.SetWindowPos(
                        (IntPtr)Handle,
                        Win32.HWND_TOP,
                        -1, -1,
                        Panel.Width + 2, Panel.Height + 2, (Win32.SetWindowPosFlags.SWP_NOACTIVATE |
                                                            Win32.SetWindowPosFlags.SWP_SHOWWINDOW));
            }
        }

        /// <summary>
        /// Close PowerPoint and all related objects
        /// </summary>
        public void Close()
        {
            try
            {
                if (Window != null)
                {
                    // The saved style is restored and the window detached and moved back to its
                    // saved rectangle before the show is exited.
                    Win32.SetWindowLongPtr(new HandleRef(Window, (IntPtr)Handle), Win32.WindowLongFlags.GWL_STYLE, WindowStyleTemp);
                    Win32.SetParent(Handle, 0);
                    Win32.MoveWindow(Handle, WindowRectTemp.X, WindowRectTemp.Y, WindowRectTemp.Width, WindowRectTemp.Height, true);

                    Window.View.Exit();
                }

                if (Presentation != null)
                {
                    Presentation.Close();
                }
            }
            catch (COMException) { }
            finally
            {
                // Runs even when a COM call above fails, so the presentation, panel and overlay
                // are released; other exception types still propagate after this cleanup.
                if (Presentation != null) Presentation.Dispose();
                if (Panel != null) Panel.Dispose();
                if (OverlayWF != null) OverlayWF.Dispose();
            }
        }

        /// <summary>
        /// Function that goes directly to specified slide
        /// </summary>
        /// <param name="number">Slide Number</param>
        /// <returns>True if Slide #number exists; False if it does not exist</returns>
        public bool GoToSlide(int number, bool instant = false)
        {
            // Returns false without moving when automation is unavailable, number is outside
            // 1..Slides.Count, or the show is already on that slide; on a 10-slide deck both
            // GoToSlide(11) and GoToSlide(0) return false.
            if (PowerpointController.CheckPowerPointAutomation() && Window.Presentation.Slides.Count >= number && number > 0 && Window.View.Slide.SlideIndex != number)
            {
                if (instant)
                {
                    //Disable Animation
                    PpEntryEffect savedEntryEffect = Window.Presentation.Slides[number].SlideShowTransition.EntryEffect;
                    Window.Presentation.Slides[number].SlideShowTransition.EntryEffect = PpEntryEffect.ppEffectNone;
                    if (PowerpointController.GetVersionNum() > 13)
                    {
                        float savedDuration = Window.Presentation.Slides[number].SlideShowTransition.Duration;
                        Window.Presentation.Slides[number].SlideShowTransition.Duration = 0;
                        Window.View.GotoSlide(number);
                        Window.Presentation.Slides[number].SlideShowTransition.Duration = savedDuration;
                    }
                    else
                    {
                        Window.View.GotoSlide(number);
                    }
                    //Reset animation
                    Window.Presentation.Slides[number].SlideShowTransition.EntryEffect = savedEntryEffect;
                }
                else
                {
                    Window.View.GotoSlide(number, MsoTriState.msoCTrue);

                    //Powerpoint 2010+ - Go to previous, then next to be able to display animations
                    if (PowerpointController.GetVersionNum() > 11 && Window.View.FirstAnimationIsAutomatic() == true)
                    {
                        Window.View.Previous();
                        Window.View.Next();
                    }
                }
                return true;
            }
            return false;
        }

        public void Next(bool wait = true)
        {
            if (PowerpointController.CheckPowerPointAutomation())
            {
                var presentation = Window.Presentation;

                if (presentation == null)
                {
                    return;
                }

                // Remaining clicks on the current slide are played one at a time on versions above
                // 11; past the last click the show advances a slide, wrapping from the last slide
                // to slide 1.
                if (PowerpointController.GetVersionNum() > 11 && Window.View.GetClickIndex() < Window.View.GetClickCount())
                {
                    // Given the index of the click about to be played, before Next triggers it.
                    PowerpointController.CalculateTransitionDuration(Window.View.Slide, Window.View.GetClickIndex() + 1);
                    Window.View.Next();
                }
                else if (Window.View.Slide.SlideIndex == Window.Presentation.Slides.Count)
                {
                    GoToSlide(1);
                }
                else
                {
                    GoToSlide(Window.View.Slide.SlideIndex + 1);
                }

            }
        }

        public void Previous()
        {
            if (PowerpointController.CheckPowerPointAutomation())
            {
                var presentation = Window.Presentation;

                if (presentation == null)
                {
                    return;
                }

                // Steps back one click while the slide has played clicks; otherwise moves back a
                // slide, wrapping from slide 1 to the last slide.
                if (PowerpointController.GetVersionNum() > 11 && Window.View.GetClickIndex() > 0)
                {
                    Window.View.Previous();
                }
                else if (Window.View.Slide.SlideIndex == 1)
                {
                    GoToSlide(Window.Presentation.Slides.Count);
                }
                else
                {
                    GoToSlide(Window.View.Slide.SlideIndex - 1);
                }

            }
        }

        /// <summary>
        /// Go to a specified Step on the current Slide
        /// </summary>
        /// <param name="step"></param>
        public void GotoStep(int step)
        {
            // Click steps are used only on versions above 11; otherwise GotoStep does nothing and
            // both properties below report 0.
            if (PowerpointController.GetVersionNum() > 11)
                Window.View.GotoClick(step);
        }

        public int TotalSlideSteps
        {
            get
            {
                if (PowerpointController.GetVersionNum() > 11)
                    return Window.View.GetClickCount();
                return 0;
            }
        }

        public int SlideStep
        {
            get
            {
                if (PowerpointController.GetVersionNum() > 11)
                    return Window.View.GetClickIndex();
                return 0;
            }
        }
    }
}
