using Microsoft.Win32;
using NetOffice.OfficeApi.Enums;
using NetOffice.PowerPointApi;
using NetOffice.PowerPointApi.Enums;
using System;
using System.Collections.Generic;
using System.IO;
using DrareRa.Logging;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Media.Imaging;
using System.Linq;

namespace DrareRa.PowerPoint
{
    public abstract class PowerpointController
    {
        private static Application application = null;
        private static Dictionary<string, PresentationInfo> presentations = new Dictionary<string, PresentationInfo>();

        public static event EventHandler ReturnFocus;

        public static nint ViewHandle;
        public static RearWindow RearWindow = new RearWindow();

        public static event SlideEventHandler OnSlideChanged;

        public delegate void SlideEventHandler(object sender, SlideEventArgs e);

        static PowerpointController()
        {
            LoadApp();
        }

        public class SlideData : IDisposable
        {
            private string thumbnailPath;

            public string ThumbnailPath
            {
                get
                {
                    if (string.IsNullOrEmpty(thumbnailPath)) {
                        thumbnailPath = GenerateSlideImage(this.Filename, this.Number, false);
                    }
                    return thumbnailPath;
                }
            }

            public int Number { get; set; }
            public int Parts { get; set; }
            public string Name { get; set; }
            public string Notes { get; set; }
            public string Filename { get; set; }

            public void Dispose()
            {
                if (string.IsNullOrEmpty(thumbnailPath)) return;
                if (!System.IO.File.Exists(thumbnailPath)) return;
                try
                {
                    System.IO.File.Delete(thumbnailPath);
                }
                catch (System.IO.IOException ex)
                {
                    Logger.WriteLog(Logger.LogLevel.ERROR, "Exception disposing of SlideData for " + thumbnailPath, ex);
                }
            }
        }

        public class SlideEventArgs : EventArgs
        {
            public int SlideNumber { get; set; }
            public int SlideStep { get; set; }
            public string Path { get; set; }

            public SlideEventArgs(string path, int number, int step)
            {
                Path = path;
                SlideNumber = number;
                SlideStep = step;
            }
        }

        public static void LoadApp()
        {
            try
            {
                if (!PowerpointController.CheckPowerPointAutomation()) return;
                if (application != null) return;
                application = new Application();
                application.SlideShowNextSlideEvent += application_SlideShowNextSlideEvent;
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                powerpointExists = false;
            }
        }

        internal static void CallReturnFocus(object sender, EventArgs e)
        {
            if (ReturnFocus != null) ReturnFocus(sender, e);
        }

        static void application_SlideShowNextSlideEvent(SlideShowWindow Wn)
        {
            try
            {
                if (OnSlideChanged == null) return;
                if (PowerpointController.GetVersionNum() > 11)
                {
                    OnSlideChanged(Wn.View, new SlideEventArgs(Wn.Presentation.FullName, Wn.View.Slide.SlideNumber, Wn.View.GetClickIndex() + 1));
                }
                else
                {
                    OnSlideChanged(Wn.View, new SlideEventArgs(Wn.Presentation.FullName, Wn.View.Slide.SlideNumber, 1));
                }
            }
            catch (System.Runtime.InteropServices.COMException)
            { }
        }

        public static void LoadPresentation(string filename)
        {
#if DEBUG
            Logger.WriteLog(Logger.LogLevel.DEBUG, "Trying to load PPT " + filename);
            Logger.WriteLog(Logger.LogLevel.DEBUG, "Open PPTs: " + presentations.Keys.Count);
#endif
            if (!PowerpointController.CheckPowerPointAutomation()) return;
            LoadApp();
            if (presentations.ContainsKey(filename)) return;
            try
            {
                Logger.WriteLog(Logger.LogLevel.INFO, "Loading PPT " + filename);
                var tempFilename = Path.GetTempPath() + "FWWorkingCopy_" + Path.GetFileNameWithoutExtension(filename) + "_" + Guid.NewGuid().ToString("D") + Path.GetExtension(filename);
                File.Copy(filename, tempFilename);
                Logger.WriteLog(Logger.LogLevel.DEBUG, "Copied PPT to " + tempFilename);
                var info = new PresentationInfo(filename, application.Presentations.Open(tempFilename, MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoFalse));
                info.WorkingCopyFilename = tempFilename;

                info.Presentation.SlideShowSettings.ShowType = PpSlideShowType.ppShowTypeWindow;
                info.Presentation.SlideShowSettings.ShowWithAnimation = MsoTriState.msoTrue;
                info.Presentation.SlideShowSettings.AdvanceMode = PpSlideShowAdvanceMode.ppSlideShowManualAdvance;
                info.Presentation.SlideShowSettings.StartingSlide = 1;
                info.Presentation.SlideShowSettings.EndingSlide = info.Presentation.Slides.Count;
                if (PowerpointController.GetVersionNum() > 9)
                    info.Presentation.SlideShowSettings.ShowScrollbar = MsoTriState.msoFalse;

                if (PowerpointController.GetVersionNum() > 13)
                {
                    info.Presentation.SlideShowSettings.ShowMediaControls = MsoTriState.msoFalse;
                    info.Presentation.SlideShowSettings.ShowPresenterView = MsoTriState.msoFalse;
                }

                info.Window = info.Presentation.SlideShowSettings.Run();

                foreach (KeyValuePair<IntPtr, string> handle in OpenWindowGetter.GetOpenWindows())
                {
                    IntPtr pointer = handle.Key;
                    string title = handle.Value;

                    if (title.Contains(Path.GetFileNameWithoutExtension(info.WorkingCopyFilename).Replace(" ", "")))
                    {
                        if (title.Contains("PowerPoint"))
                        {
                            info.Handle = pointer.ToInt32();
                            break;
                        }
                    }

                }

                if (info.Handle == 0)
                {
                    Logger.WriteLog(Logger.LogLevel.ERROR, "Could not get PPT handle for file " + filename + " with working copy at " + info.WorkingCopyFilename + " trying second time");
                    System.Threading.Thread.Sleep(1000);
                    foreach (KeyValuePair<IntPtr, string> handle in OpenWindowGetter.GetOpenWindows())
                    {
                        IntPtr pointer = handle.Key;
                        string title = handle.Value;

                        if (title.Contains(Path.GetFileNameWithoutExtension(info.WorkingCopyFilename).Replace(" ", "")))
                        {
                            if (title.Contains("PowerPoint"))
                            {
                                info.Handle = pointer.ToInt32();
                                break;
                            }
                        }

                    }
                    if (info.Handle == 0)
                    {
                        var open = "";
                        foreach (KeyValuePair<IntPtr, string> handle in OpenWindowGetter.GetOpenWindows())
                        {
                            IntPtr pointer = handle.Key;
                            string title = handle.Value;
                            open += string.Format("{0}: {1}{2}", pointer, title, Environment.NewLine);
                        }
                        Logger.WriteLog(Logger.LogLevel.INFO, "Open windows are: "+Environment.NewLine+open);
                        info.Close();
                        return;
                    }
                }

                info.WindowStyleTemp = Win32.GetWindowLongPtr(new IntPtr(info.Handle), Win32.WindowLongFlags.GWL_STYLE);
                Win32.RECT rect = new Win32.RECT();
                Win32.GetWindowRect(new IntPtr(info.Handle), ref rect);
                info.WindowRectTemp = rect;
                Win32.SetParent(info.Handle, info.Panel.Handle.ToInt32());

                // I would use HideTitleMenuWindow, but uses the style information to determine if it should use PostMessage
                Win32.SetWindowLongPtr(new System.Runtime.InteropServices.HandleRef(info.Window, new IntPtr(info.Handle)), Win32.WindowLongFlags.GWL_STYLE, new IntPtr(Win32.WindowStylesChild));
                info.SetWindowLocation();
                info.GoToSlide(1, true);
                presentations.Add(filename, info);
                PowerpointController.CallReturnFocus(info.Panel, new EventArgs());
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                Logger.WriteLog(Logger.LogLevel.ERROR, "Could not load PPT" + e);
            }
        }

        public static void ShowFile(string filename)
        {
            if (!PowerpointController.CheckPowerPointAutomation()) return;
            LoadPresentation(filename);
        }

        public static void ClosePowerPoint()
        {
            if (presentations.Count > 0)
            {
                foreach (KeyValuePair<string, PresentationInfo> info in presentations)
                {
                    try
                    {
                        info.Value.Close();
                    }
                    catch (System.Runtime.InteropServices.COMException)
                    { }
                }
                presentations.Clear();
            }

            if (application != null)
            {
                try
                {
                    try
                    {
                        if (application.Presentations.Count == 0)
                        {
                            application.Quit();
                        }
                    }
                    catch (System.Runtime.InteropServices.COMException)
                    { }
                }
                finally
                {
                    try
                    {
                        application.DisposeChildInstances();
                    }
                    catch (System.Runtime.InteropServices.COMException) { }
                    try
                    {
                        application.Dispose();
                    }
                    catch (System.Runtime.InteropServices.COMException) { }
                    application = null;
                }
            }
        }

        public static List<SlideData> GetSlideData(string filename, bool reloaded = false)
        {
            List<SlideData> data = new List<SlideData>();
            try
            {
                if (!PowerpointController.CheckPowerPointAutomation()) return data;
                LoadPresentation(filename);
                if (presentations.ContainsKey(filename))
                {
                    for (int i = 1; i <= presentations[filename].Presentation.Slides.Count; i++)
                    {
                        data.Add(new SlideData()
                        {
                            Filename = filename,
                            Name = ((_Slide)(presentations[filename].Presentation.Slides[i])).Shapes.HasTitle == MsoTriState.msoTrue ? ((_Slide)(presentations[filename].Presentation.Slides[i])).Shapes.Title.TextFrame.TextRange.Text : "",
                            Number = ((_Slide)(presentations[filename].Presentation.Slides[i])).SlideNumber,
                            Parts = PowerpointController.CalculateSteps(presentations[filename].Presentation.Slides[i])
                        });
                    }
                    Logger.WriteLog(Logger.LogLevel.INFO, "Slide data loaded for " + presentations[filename].Presentation.Slides.Count + " slides in " + filename);
                }
                else
                {
                    data.Add(new SlideData()
                    {
                        Filename = "",
                        Name = "PowerPoint failed respond to DrareRa",
                        Number = 0,
                        Parts = 1
                    });
                }
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                Logger.WriteLog(Logger.LogLevel.ERROR, "Getting slide data. Error talking to PowerPoint, restarting PowerPoint");
                PowerpointController.ClosePresentation(filename);
                if (!reloaded) return GetSlideData(filename, true);
                throw;
            }
            return data;
        }

        public static string GenerateSlideImage(string filename, int number, bool reloaded = false)
        {
            try
            {
                if (filename == "") return "";
                if (!PowerpointController.CheckPowerPointAutomation()) return "";
                LoadPresentation(filename);
                if (!presentations.ContainsKey(filename)) return "";
                if (presentations[filename].Presentation.Slides.Count < number) return "";
                if (number <= 0) return "";

                var locstring = Path.GetTempFileName();
                File.Delete(locstring);

                presentations[filename].Presentation.Slides[number].Export(locstring + ".jpg", "JPG", 320, (int)(presentations[filename].Presentation.PageSetup.SlideHeight / presentations[filename].Presentation.PageSetup.SlideWidth * 320));

                return locstring + ".jpg";

            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                Logger.WriteLog(Logger.LogLevel.ERROR, "Exception generating image. Restarting PowerPoint", ex);
                PowerpointController.ClosePresentation(filename);
                if (!reloaded) return PowerpointController.GenerateSlideImage(filename, number, true);
                throw;
            }
        }

        public static int CalculateSteps(Slide slide)
        {
            int steps = 1;

            if (PowerpointController.GetVersionNum() > 9)
            {
                foreach (Effect effect in slide.TimeLine.MainSequence)
                {
                    if (effect.Timing.TriggerType == MsoAnimTriggerType.msoAnimTriggerOnPageClick)
                        steps++;
                }
            }

            return steps;
        }

        public static double CalculateTransitionDuration(Slide slide, int step)
        {
            int steps = 0;
            double duration = 0;
            double lastduration = 0;

            if (PowerpointController.GetVersionNum() > 9)
            {
                foreach (Effect effect in slide.TimeLine.MainSequence)
                {
                    if (effect.Timing.TriggerType == MsoAnimTriggerType.msoAnimTriggerOnPageClick)
                    {
                        steps++;
                        duration += lastduration;
                        lastduration = 0;
                    }

                    if (steps == step)
                    {
                        switch (effect.Timing.TriggerType)
                        {
                            case MsoAnimTriggerType.msoAnimTriggerAfterPrevious:
                            case MsoAnimTriggerType.msoAnimTriggerOnPageClick:
                                duration += lastduration;
                                lastduration = effect.Timing.Duration + effect.Timing.TriggerDelayTime;
                                break;
                            case MsoAnimTriggerType.msoAnimTriggerWithPrevious:
                                lastduration = (lastduration > (effect.Timing.Duration + effect.Timing.TriggerDelayTime) ? lastduration : effect.Timing.Duration + effect.Timing.TriggerDelayTime);
                                break;
                        }
                    }
                }
            }
            duration += lastduration;

            return duration;
        }

        private static bool powerpointExists = false;
        private static bool powerpointExistsChecked = false;

        public static bool CheckPowerPointAutomation()
        {
            if (!powerpointExistsChecked)
            {
                var key = Registry.ClassesRoot.OpenSubKey("PowerPoint.Application");
                if (key != null)
                {
                    key.Close();
                    powerpointExists = true;
                }
                else
                {
                    powerpointExists = false;
                }
                powerpointExistsChecked = true;
            }
            return powerpointExists;
        }

        public static void ClosePresentation(string filename)
        {
            if (presentations.ContainsKey(filename))
            {
                presentations[filename].Close();
                presentations.Remove(filename);
            }
        }

        public static PresentationInfo GetPresentationInfo(string filename)
        {
            if (!PowerpointController.CheckPowerPointAutomation()) return null;
            LoadPresentation(filename);
            if (presentations.ContainsKey(filename))
            {
                return presentations[filename];
            }
            return null;
        }

        public static string GetVersion()
        {
            LoadApp(); var version = "";
            if (application != null) version = ((_Application)(application)).Version;
            return version;
        }

        public static int GetVersionNum()
        {
            switch (GetVersion())
            {
                case "9.0":
                    return 9;
                case "10.0":
                    return 10;
                case "11.0":
                    return 11;
                case "12.0":
                    return 12;
                case "14.0":
                    return 14;
                case "15.0":
                    return 15;
                default:
                    return 0;
            }
        }

        public static System.Windows.Media.Imaging.BitmapImage DrawOnStep(string thumbnailPath, int step)
        {
            if (string.IsNullOrEmpty(thumbnailPath)) return null;

            BitmapImage result = new BitmapImage();
            Bitmap canvas = (Bitmap)Image.FromFile(thumbnailPath);

            if (canvas.PixelFormat == PixelFormat.Format1bppIndexed ||
                canvas.PixelFormat == PixelFormat.Format4bppIndexed ||
                canvas.PixelFormat == PixelFormat.Format8bppIndexed)
            {
                using (MemoryStream memory = new MemoryStream())
                {
                    canvas.Save(memory, ImageFormat.Jpeg);
                    canvas.Dispose();
                    using (var img = Bitmap.FromStream(memory)) canvas = new Bitmap(img);
                }
            }

            Graphics graph = Graphics.FromImage(canvas);
            graph.FillEllipse(Brushes.White, new RectangleF(canvas.Width - 30, 10, 20, 20));
            graph.DrawEllipse(new Pen(Color.Teal, 3), new RectangleF(canvas.Width - 30, 10, 20, 20));
            graph.DrawString(step.ToString(), new System.Drawing.Font("Ariel", 14, FontStyle.Bold, GraphicsUnit.Pixel), Brushes.Teal, new PointF(canvas.Width - 30 + 4, 11));

            using (MemoryStream memory = new MemoryStream())
            {
                canvas.Save(memory, ImageFormat.Png);
                memory.Position = 0;
                result.BeginInit();
                result.StreamSource = memory;
                result.CacheOption = BitmapCacheOption.OnLoad;
                result.EndInit();
            }
            graph.Dispose();
            canvas.Dispose();
            return result;
        }
    }
}
