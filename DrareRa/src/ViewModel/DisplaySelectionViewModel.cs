/*
 * Drives a display picker. It lists the enabled screens, draws them scaled into a canvas whose
 * size the view supplies, and tracks the chosen output as one string, SelectedScreen. That string
 * holds either a screen's device name or a custom rectangle written as "[left;top;width;height]".
 * DisplayBounds turns it into a Rect, and the Bound* properties read or rewrite one field of that
 * Rect at a time in screen coordinates. The Content* properties map the same values to canvas
 * units using the scale and offsets stored by the ScreenLayout getter, so they reflect the most
 * recent evaluation of ScreenLayout.
 */
using DrareRa.DataStructures;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using NLog;

namespace DrareRa.ViewModel
{
    public class DisplaySelectionViewModel : BaseViewModel
    {
        private static readonly Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Filled once, on first read, so screens enabled later are missing from this list, whereas
        /// DisplayBounds queries EnabledScreens afresh each time.
        /// </summary>
        private List<Screen> screens;
        public List<Screen> Screens
        {
            get
            {
                return screens ??= Screen.EnabledScreens();
            }
        }

        /// <summary>
        /// Holds a screen's position and size in canvas units, plus a 1-based number that matches
        /// the digit shown by IdentifyMonitorsCommand.
        /// </summary>
        public struct ScreenLayoutInfo
        {
            public Rect Bounds { get; set; }
            public int Number { get; set; }
            public string Name { get; set; }
        }

        public List<ScreenLayoutInfo> ScreenLayout
        {
            get
            {

                // These defaults give a 1-by-1 area when no screen is enabled, keeping the width
                // and height used for scaling above zero.
                double Left = 0, Right = 1, Top = 0, Bottom = 1;

                if (Screens.Count > 0)
                {
                    Left = Screens[0].MonitorArea.Left;
                    Right = Screens[0].MonitorArea.Right;
                    Top = Screens[0].MonitorArea.Top;
                    Bottom = Screens[0].MonitorArea.Bottom;

                    // Grows the box to the union of all monitor areas, so Left or Top ends up
                    // negative whenever some screen's area starts at a negative coordinate.
                    for (int i = 1; i < Screens.Count; i++)
                    {
                        Left = Screens[i].MonitorArea.Left < Left ? Screens[i].MonitorArea.Left : Left;
                        Right = Screens[i].MonitorArea.Right > Right ? Screens[i].MonitorArea.Right : Right;
                        Top = Screens[i].MonitorArea.Top < Top ? Screens[i].MonitorArea.Top : Top;
                        Bottom = Screens[i].MonitorArea.Bottom > Bottom ? Screens[i].MonitorArea.Bottom : Bottom;
                    }
                }

                double actualWidth = Right - Left;
                double actualHeight = Bottom - Top;

                // Takes the larger ratio so the whole union fits the canvas on both axes, then
                // centres it along the axis with spare room. Example: two 1920x1080 screens side
                // by side form a 3840x1080 union. On a 400x200 canvas the ratios are 9.6 and 5.4,
                // so scale is 9.6, offsetX is 0 and offsetY is -(1920 - 1080) / 2 = -420.
                scale = actualWidth / CanvasWidth > actualHeight / CanvasHeight ? actualWidth / CanvasWidth : actualHeight / CanvasHeight;
                offsetX = Left - ((CanvasWidth * scale - (Right - Left)) / 2);
                offsetY = Top - ((CanvasHeight * scale - (Bottom - Top)) / 2);

                var layout = new List<ScreenLayoutInfo>();

                // Continuing the example, the second screen at X 1920, Y 0 maps to a canvas
                // rectangle at (200, 43.75) sized 200 by 112.5.
                for (int i = 0; i < Screens.Count; i++)
                {
                    layout.Add(new ScreenLayoutInfo()
                    {
                        Bounds = new Rect((Screens[i].MonitorArea.X - offsetX) / scale, (Screens[i].MonitorArea.Y - offsetY) / scale, Screens[i].MonitorArea.Width / scale, Screens[i].MonitorArea.Height / scale),
                        Number = i + 1,
                        Name = Screens[i].DeviceName
                    });
                }

                return layout;
            }
        }

        /// <summary>
        /// Written only by the ScreenLayout getter and read by the Content* properties; all three
        /// stay zero until ScreenLayout has been evaluated.
        /// </summary>
        private double scale, offsetX, offsetY;
        private double canvasWidth;
        public double CanvasWidth
        {
            get
            {
                return canvasWidth;
            }
            set
            {
                if (canvasWidth == value) return;

                canvasWidth = value;
                OnPropertyChanged();
                // A new canvas size changes the scale, so the view is told to re-read
                // ScreenLayout, and that read also refreshes the stored scale and offsets.
                OnPropertyChanged("ScreenLayout");
            }
        }

        private double canvasHeight;
        public double CanvasHeight
        {
            get
            {
                return canvasHeight;
            }
            set
            {
                if (canvasHeight == value) return;

                canvasHeight = value;
                OnPropertyChanged();
                OnPropertyChanged("ScreenLayout");
            }
        }

        private string? selectedScreen;
        public string SelectedScreen
        {
            get
            {
                return selectedScreen;
            }
            set
            {
                // Equal values return early, so the long notification list below is only raised on
                // a real change.
                if (selectedScreen == value) return;

                selectedScreen = value;
                OnPropertyChanged();
                OnPropertyChanged("DisplayBounds");

                OnPropertyChanged("BoundLeft");
                OnPropertyChanged("BoundTop");
                OnPropertyChanged("BoundWidth");
                OnPropertyChanged("BoundHeight");

                OnPropertyChanged("ContentLeft");
                OnPropertyChanged("ContentTop");
                OnPropertyChanged("ContentWidth");
                OnPropertyChanged("ContentHeight");
                OnPropertyChanged("UseCustomDisplay");
            }
        }

        public Rect DisplayBounds
        {
            get
            {
                var result = new Rect();

                // A leading '[' marks a custom rectangle; anything else is treated as a device
                // name.
                if (SelectedScreen.StartsWith("["))
                {
                    //Custom Display
                    try
                    {
                        var values = SelectedScreen.Trim('[', ']').Split(';');

                        // Each of the four parts must parse as an integer, so a missing part or a
                        // fractional value ends in the catch and yields an empty Rect.
                        result = new Rect((double)int.Parse(values[0]), (double)int.Parse(values[1]), (double)int.Parse(values[2]), (double)int.Parse(values[3]));
                    }
                    catch (Exception ex)
                    {
                        logger.Warn("Could not read custom display settings", SelectedScreen, ex);
                        return new Rect();
                    }
                }
                else
                {
                    //System Display
                    foreach (var screen in Screen.EnabledScreens())
                    {
                        if (screen.DeviceName == SelectedScreen)
                            result = screen.MonitorArea;
                    }
                }

                return result;
            }
            set
            {
                // Writing any Rect turns the selection into a custom display, even when it equals
                // a screen's own area.
                SelectedScreen = "[" + value.Left.ToString() + ";" + value.Top.ToString() + ";" + value.Width.ToString() + ";" + value.Height.ToString() + "]";
            }
        }

        public bool UseCustomDisplay
        {
            get
            {
                return SelectedScreen.StartsWith("[");
            }
        }

        public double BoundLeft
        {
            get
            {
                return DisplayBounds.Left;
            }
            set
            {
                // Otherwise the new left is rounded and the other three parts are copied from
                // DisplayBounds. Setting this while a device name is selected therefore switches
                // to a custom rectangle holding that screen's area with the new left edge.
                if (DisplayBounds.Left == value) return;

                SelectedScreen = "[" + Math.Round(value).ToString() + ";" + DisplayBounds.Top.ToString() + ";" + DisplayBounds.Width.ToString() + ";" + DisplayBounds.Height.ToString() + "]";

                OnPropertyChanged();
            }
        }
        public double ContentLeft
        {
            get
            {
                // This is the inverse of the ScreenLayout mapping: screen X minus offsetX, divided
                // by scale.
                return (BoundLeft - offsetX) / scale;
            }
            set
            {
                // Converts canvas units to screen units: with scale 9.6 and offsetX 0, a canvas
                // left of 200 becomes a bound of 1920.
                BoundLeft = Math.Round(value * scale + offsetX);
            }
        }

        public double BoundTop
        {
            get
            {
                return DisplayBounds.Top;
            }
            set
            {
                if (DisplayBounds.Top == value) return;

                SelectedScreen = "[" + DisplayBounds.Left.ToString() + ";" + Math.Round(value).ToString() + ";" + DisplayBounds.Width.ToString() + ";" + DisplayBounds.Height.ToString() + "]";

                OnPropertyChanged();
            }
        }
        public double ContentTop
        {
            get
            {
                return (BoundTop - offsetY) / scale;
            }
            set
            {
                // Does the same conversion vertically: with scale 9.6 and offsetY -420, a canvas
                // top of 43.75 becomes 0.
                BoundTop = Math.Round(value * scale + offsetY);
            }
        }

        public double BoundWidth
        {
            get
            {
                return DisplayBounds.Width;
            }
            set
            {
                if (DisplayBounds.Width == value) return;

                SelectedScreen = "[" + DisplayBounds.Left.ToString() + ";" + DisplayBounds.Top.ToString() + ";" + Math.Round(value).ToString() + ";" + DisplayBounds.Height.ToString() + "]";

                OnPropertyChanged();
            }
        }
        public double ContentWidth
        {
            get
            {
                // Sizes are only divided by scale, with no offset, because an offset cancels out
                // between two edges.
                return BoundWidth / scale;
            }
            set
            {
                BoundWidth = Math.Round(value * scale);
            }
        }

        public double BoundHeight
        {
            get
            {
                return DisplayBounds.Height;
            }
            set
            {
                if (DisplayBounds.Height == value) return;

                SelectedScreen = "[" + DisplayBounds.Left.ToString() + ";" + DisplayBounds.Top.ToString() + ";" + DisplayBounds.Width.ToString() + ";" + Math.Round(value).ToString() + "]";

                OnPropertyChanged();
            }
        }
        public double ContentHeight
        {
            get
            {
                return BoundHeight / scale;
            }
            set
            {
                BoundHeight = Math.Round(value * scale);
            }
        }

        public DisplaySelectionViewModel()
        {
            // Selects the first enabled screen; when there is none, SelectedScreen becomes null.
            SelectedScreen = Screens.FirstOrDefault()?.DeviceName;
        }

        private ICommand? selectScreenCommand;
        public ICommand SelectScreenCommand
        {
            get
            {
                // The parameter is stored directly as SelectedScreen, so it may be a device name
                // or a bracketed custom rectangle.
                return selectScreenCommand ?? (selectScreenCommand = new RelayCommand<string>(
                    (screen) =>
                    {
                        SelectedScreen = screen;
                    }));
            }
        }

        private async Task PutTaskDelay()
        {
            await Task.Delay(2000);
        }

        private ICommand? identifyMonitorsCommand;
        public ICommand IdentifyMonitorsCommand
        {
            get
            {
                return identifyMonitorsCommand ?? (identifyMonitorsCommand = new RelayCommand(
                   async () =>
                   {
                       var windows = new List<Window>();

                       // Shows one borderless, transparent, topmost window per screen, displaying
                       // the same 1-based index that ScreenLayout assigns, so canvas tiles can be
                       // matched to physical monitors. Hit testing is turned off on each window
                       // and its text.
                       for (int i = 0; i < Screens.Count; i++)
                       {
                           var window = new Window
                           {
                               AllowsTransparency = true,
                               Background = System.Windows.Media.Brushes.Transparent,
                               IsHitTestVisible = false,
                               Topmost = true,
                               WindowStyle = WindowStyle.None,
                               Content = new System.Windows.Controls.TextBlock(new System.Windows.Documents.Run((i + 1).ToString()))
                               {
                                   FontSize = 256,
                                   HorizontalAlignment = HorizontalAlignment.Center,
                                   VerticalAlignment = VerticalAlignment.Center,
                                   Foreground = System.Windows.Media.Brushes.White,
                                   IsHitTestVisible = false
                               },
                               Left = Screens[i].MonitorArea.Left,
                               Top = Screens[i].MonitorArea.Top,
                               Width = Screens[i].MonitorArea.Width,
                               Height = Screens[i].MonitorArea.Height
                           };

                           window.Show();
                           windows.Add(window);
                       }

                       // The windows stay up for the two-second delay while the awaiting command
                       // leaves the UI thread free; afterwards every window created here is
                       // closed.
                       await PutTaskDelay();

                       foreach (var window in windows)
                           window.Close();
                   }));
            }
        }



    }
}
