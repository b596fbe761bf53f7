/*
 * Shows text alerts in four styles on a WPF user control: a news ticker bar along one edge, a
 * banner bar along the other, and flag and toaster panels that slide in from the side and from the
 * bottom. DisplayAlert routes each AlertSettings by its style's AlertType to a display method.
 * That method builds a TextBlock, colours it and its container by AlertColour, and chains two
 * animations, one bringing the alert into view and one taking it out. Each style keeps a
 * critical-zone flag that is set while its entry runs. An alert that arrives then is parked in the
 * single queuedAlert slot, which all styles share, and is replayed through DisplayAlert when an
 * entry (banner, ticker) or a full cycle (flag, toaster) finishes. Per-style counters track alerts
 * still on screen so each bar slides away when its last alert leaves, and all sizes scale by
 * sizeRatio, recomputed from the control width.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using DrareRa.Managers.Utilities;
using DrareRa.Managers.Images;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using DrareRa.ScreenController.Properties;

namespace DrareRa.ScreenController
{
    /// <summary>
    /// Interaction logic for AlertControl.xaml
    /// </summary>
    public partial class AlertControl : UserControl
    {
        #region Constructor

        /// <summary>
        /// Starts with every alert container hidden and binds the ticker and banner margin
        /// animations to their borders by name, so that their storyboards can later be begun
        /// against this control's name scope.
        /// </summary>
        public AlertControl()
        {
            InitializeComponent();

            bdr_BannerAlertBorder.Visibility = Visibility.Hidden;
            grd_FlagAlert.Visibility = Visibility.Hidden;
            grd_ToasterAlert.Visibility = Visibility.Hidden;
            bdr_TickerAlertBorder.Visibility = Visibility.Hidden;

            Storyboard.SetTargetName(tickerAlertBarAnimation, bdr_TickerAlertBorder.Name);
            Storyboard.SetTargetProperty(tickerAlertBarAnimation, new PropertyPath(MarginProperty));

            // Each storyboard holds its one margin animation, whose From and To are rewritten by
            // the show and hide methods before every Begin.
            tickerAlertBarStoryboard.Children.Add(tickerAlertBarAnimation);

            Storyboard.SetTargetName(bannerAlertBarAnimation, bdr_BannerAlertBorder.Name);
            Storyboard.SetTargetProperty(bannerAlertBarAnimation, new PropertyPath(MarginProperty));

            bannerAlertBarStoryboard.Children.Add(bannerAlertBarAnimation);
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Moves every bar and panel to its off-screen resting place, using the current grid row
        /// heights and the tallest text line the bars may need.
        /// </summary>
        private void initialiseAlertPositions()
        {
            // Before the first layout pass the sizes are zero, and the offsets below would be
            // computed from zero, so nothing is moved.
            if (ActualWidth <= 0 || ActualHeight <= 0)
            {
                return;
            }

            // Measures a bold sample at the largest style size (5), with unbounded space, to get
            // the line height a bar needs at most.
            TextBlock alertText = new TextBlock { Text = "Gg", FontSize = convertStyleSizeToActualSize(5), FontWeight = FontWeights.Bold };
            alertText.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

            double textHeight = alertText.DesiredSize.Height;

            // Pushes the ticker down by one text line plus the height of row 3, with an equal
            // negative bottom margin so its size is unchanged, and pushes the banner up by the
            // same line plus row 0. With a 70-high line and a 40-high row 3, the ticker sits 110
            // below its resting place.
            bdr_TickerAlertBorder.Margin = new Thickness(0, textHeight + grd_Main.RowDefinitions[3].ActualHeight, 0, (-textHeight) - grd_Main.RowDefinitions[3].ActualHeight);
            bdr_BannerAlertBorder.Margin = new Thickness(0, (-textHeight) - grd_Main.RowDefinitions[0].ActualHeight, 0, textHeight + grd_Main.RowDefinitions[0].ActualHeight);

            // Parks the flag panel one width to the right and the toaster panel one height below,
            // which are the start positions their show animations use.
            grd_FlagAlert.Margin = new Thickness(grd_FlagAlert.ActualWidth, 0, -grd_FlagAlert.ActualWidth, 0);
            grd_ToasterAlert.Margin = new Thickness(0, grd_ToasterAlert.ActualHeight, 0, -grd_ToasterAlert.ActualHeight);

            // Both open flags start true, so the first run here slides both empty bars out; later
            // runs only hide bars that hold no alerts.
            HideHideableAlertBars();
        }

        /// <summary>
        /// Maps a style size of 1 to 5 onto a font size of 20, 30, 40, 50 or 60 times sizeRatio,
        /// clamped to the two font-size constants. For example, size 3 on a control 1920 wide
        /// (ratio 1.5) gives 40 × 1.5 = 60.
        /// </summary>
        private double convertStyleSizeToActualSize(int styleSize)
        {
            // Any other size throws rather than being clamped, so a bad Style.Size surfaces from
            // whichever display method converts it first.
            if (styleSize < 1 || styleSize > 5)
            {
                throw new ArgumentOutOfRangeException("styleSize", styleSize, "styleSize must be between 1 and 5 (inclusive)");
            }
            return MathsUtilities.Clamp(((styleSize - 1) * 10 + 20) * sizeRatio, MINIMUM_FONT_SIZE, MAXIMUM_FONT_SIZE);
        }

        #endregion

        #region Events

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // All pixel sizes scale by this ratio: a control 1280 wide gives 1 and one 1920 wide
            // gives 1.5. Only elements and thicknesses built after the change use the new ratio.
            sizeRatio = ActualWidth / 1280;
        }

        /// <summary>
        /// Called by parent window to display a new alert in the message bar.
        /// </summary>
        /// <param name="settings">The text and style of the message.</param>
        public void DisplayAlert(AlertSettings settings)
        {
            // AlertType values other than the four handled ones fall through, and the alert is not
            // shown.
            switch (settings.Style.AlertType)
            {
                case AlertTypes.NewsTicker:
                    DisplayTickerAlert(settings);
                    break;
                case AlertTypes.Banner:
                    diplayBannerAlert(settings);
                    break;
                case AlertTypes.Toaster:
                    DisplayToasterAlert(settings, true);
                    break;
                case AlertTypes.Flag:
                    DisplayFlagAlert(settings);
                    break;
            }
        }

        /// <summary>
        /// Hide the alert bars only if no alert is being displayed in them
        /// </summary>
        public void HideHideableAlertBars()
        {
            // A bar is hidden only when it is open and its counter is zero; the open flag keeps a
            // hide animation from restarting on a bar that is already sliding away.
            if (bannerAlertBarOpen && bannerAlertsOnScreen == 0)
            {
                HideBannerAlertBar();
            }

            if (tickerAlertBarOpen && tickerAlertsOnScreen == 0)
            {
                HideTickerAlertBar();
            }
        }

        /// <summary>
        /// Hide both alert bars and drop any queued alert
        /// </summary>
        public void HideAllAlertBars()
        {
            // Hides both bars whatever their counters say; ticker text still scrolling is removed
            // by its own exit handler, which checks tickerAlertBarOpen.
            HideBannerAlertBar();
            HideTickerAlertBar();
            // With the shared slot cleared, nothing waiting is replayed when the current entry
            // animations finish.
            queuedAlert = null;
        }

        /// <summary>
        /// Display a new alert in the banner bar.
        /// </summary>
        /// <param name="settings">The text and style of the message.</param>
        private void diplayBannerAlert(AlertSettings settings)
        {
            // The bar is opened before the critical-zone check, so an alert that only gets queued
            // still brings the bar into view.
            ShowBannerAlertBar();

            // While the previous banner text is still scrolling in, this alert replaces whatever
            // sits in queuedAlert, so only the latest waiting alert survives.
            if (bannerAlertInCriticalZone)
            {
                queuedAlert = settings;
                return;
            }

            // Scroll speed is a tenth of the canvas width per second, and padding is a scaled
            // 50-pixel gap before and after the text.
            double spacing = can_BannerAlert.ActualWidth / 10;
            double padding = 50 * sizeRatio; // Automatically add padding to alerts

            // Content comes from createInlines, so Tweet alerts get a logo image and an author run
            // inside the banner text.
            TextBlock alertText = new TextBlock();
            alertText.Inlines.AddRange(createInlines(settings));

            alertText.FontSize = convertStyleSizeToActualSize(settings.Style.Size);
            alertText.FontWeight = FontWeights.Bold;

            alertText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            alertText.HorizontalAlignment = HorizontalAlignment.Left;

            // Each colour scheme sets the text brush, the canvas background and the top and bottom
            // border. AlertColour values not listed here leave the previous alert's background and
            // border in place.
            switch (settings.Style.AlertColour)
            {
                case AlertColours.MorningSunrise:
                    alertText.Foreground = new SolidColorBrush(Color.FromRgb(255, 255, 247));
                    can_BannerAlert.Background = new LinearGradientBrush(Color.FromArgb(220, 0xE2, 0xC7, 0x76), Color.FromArgb(220, 0xFF, 0x98, 0x00), 90);
                    bdr_BannerAlertBorder.BorderBrush = new SolidColorBrush(Color.FromArgb(220, 0xFF, 0xE8, 0x3A));
                    bdr_BannerAlertBorder.BorderThickness = new Thickness(0, 3 * sizeRatio, 0, 3 * sizeRatio);
                    break;
                case AlertColours.BlackTie:
                    alertText.Foreground = System.Windows.Media.Brushes.Black;
                    can_BannerAlert.Background = new SolidColorBrush(Color.FromArgb(220, 0xFF, 0xFF, 0xFF));
                    bdr_BannerAlertBorder.BorderBrush = System.Windows.Media.Brushes.Black;
                    bdr_BannerAlertBorder.BorderThickness = new Thickness(0, 6 * sizeRatio, 0, 6 * sizeRatio);
                    break;
                case AlertColours.BlueBulletin:
                    alertText.Foreground = new SolidColorBrush(Color.FromRgb(243, 247, 254));
                    can_BannerAlert.Background = new SolidColorBrush(Color.FromArgb(220, 0x64, 0x95, 0xED));
                    bdr_BannerAlertBorder.BorderBrush = new SolidColorBrush(Color.FromRgb(0x29, 0x56, 0xB2));
                    bdr_BannerAlertBorder.BorderThickness = new Thickness(0, 3 * sizeRatio, 0, 3 * sizeRatio);
                    break;
                case AlertColours.RedLetter:
                    alertText.Foreground = System.Windows.Media.Brushes.Firebrick;
                    can_BannerAlert.Background = new SolidColorBrush(Color.FromArgb(220, 0xF4, 0xA6, 0xA6));
                    bdr_BannerAlertBorder.BorderBrush = System.Windows.Media.Brushes.Firebrick;
                    bdr_BannerAlertBorder.BorderThickness = new Thickness(0, 3 * sizeRatio, 0, 3 * sizeRatio);
                    break;
                case AlertColours.Transparent:
                    alertText.Foreground = System.Windows.Media.Brushes.White;
                    can_BannerAlert.Background = System.Windows.Media.Brushes.Transparent;
                    bdr_BannerAlertBorder.BorderBrush = System.Windows.Media.Brushes.Transparent;
                    bdr_BannerAlertBorder.BorderThickness = new Thickness(0);
                    break;
            }

            can_BannerAlert.Children.Add(alertText);

            // A unique name is registered for each text block in the name scope, so alerts on
            // screen together do not clash.
            alertText.Name = "bannerAlertText_" + Guid.NewGuid().ToString("N");
            alertText.RegisterName(alertText.Name, alertText);

            // Measure the size of the alert text
            alertText.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            // Measured with unbounded space, DesiredSize.Width is the full single-line width that
            // both animations below use.
            double alertTextSize = alertText.DesiredSize.Width;
            // NaN returns the canvas to automatic height, undoing the fixed height that was pinned
            // when the previous last alert left.
            can_BannerAlert.Height = double.NaN;

            // A fresh TranslateTransform per alert lets each text move along X independently of
            // the others on the same canvas.
            alertText.RenderTransform = new TranslateTransform();

            /* First animation scrolls text in from the right until it is fully visible */
            DoubleAnimation txtTxtDisplayAnimation = new DoubleAnimation();
            // The entry distance is From minus To, which is 3 × padding + text width, so dividing
            // by spacing keeps the speed at spacing pixels per second. On a 1280-wide canvas at
            // ratio 1 with 400-pixel text, this is 550 / 128 ≈ 4.3 seconds.
            txtTxtDisplayAnimation.Duration = new Duration(TimeSpan.FromSeconds((padding + alertTextSize + padding + padding) / spacing));
            // Start and end are measured from can_TickerAlert's width: the text begins one padding
            // beyond the right edge and stops when its right end is two paddings inside it.
            txtTxtDisplayAnimation.From = can_TickerAlert.ActualWidth + padding;
            txtTxtDisplayAnimation.To = can_TickerAlert.ActualWidth - (padding + alertTextSize + padding);
            txtTxtDisplayAnimation.RepeatBehavior = new RepeatBehavior(1);

            /* Second animation scrolls text off to the left */
            DoubleAnimation labelDisplayAnimation = new DoubleAnimation();
            // The exit runs a fixed 10 seconds whatever the text length and ends one padding past
            // the left edge, so longer texts leave faster.
            labelDisplayAnimation.Duration = new Duration(TimeSpan.FromSeconds(10));
            labelDisplayAnimation.From = can_TickerAlert.ActualWidth - (padding + alertTextSize + padding);
            labelDisplayAnimation.To = -alertTextSize - padding;
            labelDisplayAnimation.RepeatBehavior = new RepeatBehavior(1);

            // Entry completion hands over to the exit animation, reports the alert as displayed,
            // and frees the banner for the next alert.
            txtTxtDisplayAnimation.Completed += delegate (object sender, EventArgs eArgs)
            {
                alertText.RenderTransform.BeginAnimation(TranslateTransform.XProperty, labelDisplayAnimation);
                AlertDisplayed?.Invoke();
                // Cleared before the queue is replayed; otherwise a queued banner alert would just
                // be parked again.
                bannerAlertInCriticalZone = false;
                if (queuedAlert != null)
                {
                    // The slot is emptied before dispatch because DisplayAlert may fill it again.
                    AlertSettings nextAlert = queuedAlert;
                    queuedAlert = null;
                    DisplayAlert(nextAlert);
                }
            };

            labelDisplayAnimation.Completed += delegate (object sender, EventArgs eArgs)
            {
                // When the last banner text leaves an open bar, its current height is fixed so the
                // bar keeps its size while it slides out instead of collapsing.
                if (bannerAlertBarOpen && bannerAlertsOnScreen == 1)
                {
                    can_BannerAlert.Height = can_BannerAlert.ActualHeight;
                }
                can_BannerAlert.Children.Remove(alertText);
                bannerAlertsOnScreen--;

                // Only an open bar with no text left is hidden; another alert still scrolling
                // keeps it up.
                if (bannerAlertBarOpen && bannerAlertsOnScreen == 0)
                {
                    HideBannerAlertBar();
                }
            };

            alertText.RenderTransform.BeginAnimation(TranslateTransform.XProperty, txtTxtDisplayAnimation);

            // The zone flag and counter are set after the entry begins; every increment here is
            // matched by the decrement in the exit handler.
            bannerAlertInCriticalZone = true;
            bannerAlertsOnScreen++;
        }

        /// <summary>
        /// Slides the banner border from its current margin to zero over half a second, easing out.
        /// Does nothing when the bar is already marked open.
        /// </summary>
        public void ShowBannerAlertBar()
        {
            if (!bannerAlertBarOpen)
            {
                Storyboard.SetTargetName(bannerAlertBarAnimation, bdr_BannerAlertBorder.Name);
                Storyboard.SetTargetProperty(bannerAlertBarAnimation, new PropertyPath(MarginProperty));
                bannerAlertBarStoryboard.Children.Add(bannerAlertBarAnimation);

                bannerAlertBarAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.5)); ;
                bannerAlertBarAnimation.From = bdr_BannerAlertBorder.Margin;
                bannerAlertBarAnimation.To = new Thickness(0, 0, 0, 0);
                bannerAlertBarAnimation.EasingFunction = new CubicEase { EasingMode = System.Windows.Media.Animation.EasingMode.EaseOut };

                // The border is made visible before the storyboard begins, because the constructor
                // hid it.
                bdr_BannerAlertBorder.Visibility = Visibility.Visible;
                bannerAlertBarStoryboard.Begin(this);
                // Marked open at once, not when the slide ends, so repeated calls during the
                // animation are ignored.
                bannerAlertBarOpen = true;
            }
        }

        /// <summary>
        /// Slides the banner up off screen, by the canvas height plus row 0, over half a second,
        /// easing in. Ignored when already closed.
        /// </summary>
        public void HideBannerAlertBar()
        {
            if (!bannerAlertBarOpen)
            {
                return;
            }

            bannerAlertBarAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.5)); ;
            bannerAlertBarAnimation.From = can_BannerAlert.Margin;
            bannerAlertBarAnimation.To = new Thickness(0, -can_BannerAlert.ActualHeight - grd_Main.RowDefinitions[0].ActualHeight, 0, can_BannerAlert.ActualHeight + grd_Main.RowDefinitions[0].ActualHeight);
            bannerAlertBarAnimation.EasingFunction = new CubicEase { EasingMode = System.Windows.Media.Animation.EasingMode.EaseIn };
            bannerAlertBarStoryboard.Begin(this);
            // Marked closed immediately, so a DisplayAlert call during the slide reopens the bar
            // through ShowBannerAlertBar.
            bannerAlertBarOpen = false;
        }

        /// <summary>
        /// Called by parent window to display a new alert in the message bar.
        /// </summary>
        /// <param name="settings">The text and style of the message.</param>
        public void DisplayTickerAlert(AlertSettings settings)
        {

            // Same flow as diplayBannerAlert but on the ticker canvas. It differs in a small
            // upward text offset, in exit handling that checks whether the bar is still open, and
            // in also showing an attached image in the toaster.
            ShowTickerAlertBar();

            // Queuing uses the one queuedAlert slot shared with every other style, so a ticker
            // alert waiting here can be replaced by any later alert.
            if (tickerAlertInCriticalZone)
            {
                queuedAlert = settings;
                return;
            }

            double spacing = can_TickerAlert.ActualWidth / 10;
            double padding = 50 * sizeRatio; // Automatically add padding to alerts

            TextBlock alertText = new TextBlock();
            alertText.Inlines.AddRange(createInlines(settings));

            alertText.FontSize = convertStyleSizeToActualSize(settings.Style.Size);
            alertText.FontWeight = FontWeights.Bold;
            // Lifts the text by two scaled pixels within the bar.
            alertText.Margin = new Thickness(0, -2 * sizeRatio, 0, 0);

            alertText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            alertText.HorizontalAlignment = HorizontalAlignment.Left;

            switch (settings.Style.AlertColour)
            {
                case AlertColours.MorningSunrise:
                    alertText.Foreground = new SolidColorBrush(Color.FromRgb(255, 255, 247));
                    can_TickerAlert.Background = new LinearGradientBrush(Color.FromArgb(220, 0xE2, 0xC7, 0x76), Color.FromArgb(220, 0xFF, 0x98, 0x00), 90);
                    bdr_TickerAlertBorder.BorderBrush = new SolidColorBrush(Color.FromArgb(220, 0xFF, 0xE8, 0x3A));
                    bdr_TickerAlertBorder.BorderThickness = new Thickness(0, 3 * sizeRatio, 0, 3 * sizeRatio);
                    break;
                case AlertColours.BlackTie:
                    alertText.Foreground = System.Windows.Media.Brushes.Black;
                    can_TickerAlert.Background = new SolidColorBrush(Color.FromArgb(220, 0xFF, 0xFF, 0xFF));
                    bdr_TickerAlertBorder.BorderBrush = System.Windows.Media.Brushes.Black;
                    bdr_TickerAlertBorder.BorderThickness = new Thickness(0, 6 * sizeRatio, 0, 6 * sizeRatio);
                    break;
                case AlertColours.BlueBulletin:
                    alertText.Foreground = new SolidColorBrush(Color.FromRgb(243, 247, 254));
                    can_TickerAlert.Background = new SolidColorBrush(Color.FromArgb(220, 0x64, 0x95, 0xED));
                    bdr_TickerAlertBorder.BorderBrush = new SolidColorBrush(Color.FromRgb(0x29, 0x56, 0xB2));
                    bdr_TickerAlertBorder.BorderThickness = new Thickness(0, 3 * sizeRatio, 0, 3 * sizeRatio);
                    break;
                case AlertColours.RedLetter:
                    alertText.Foreground = System.Windows.Media.Brushes.Firebrick;
                    can_TickerAlert.Background = new SolidColorBrush(Color.FromArgb(220, 0xF4, 0xA6, 0xA6));
                    bdr_TickerAlertBorder.BorderBrush = System.Windows.Media.Brushes.Firebrick;
                    bdr_TickerAlertBorder.BorderThickness = new Thickness(0, 3 * sizeRatio, 0, 3 * sizeRatio);
                    break;
                case AlertColours.Transparent:
                    alertText.Foreground = System.Windows.Media.Brushes.White;
                    can_TickerAlert.Background = System.Windows.Media.Brushes.Transparent;
                    bdr_TickerAlertBorder.BorderBrush = System.Windows.Media.Brushes.Transparent;
                    bdr_TickerAlertBorder.BorderThickness = new Thickness(0);
                    break;
            }

            can_TickerAlert.Children.Add(alertText);

            alertText.Name = "TickerAlertText_" + Guid.NewGuid().ToString("N");
            alertText.RegisterName(alertText.Name, alertText);

            // Measure the size of the alert text
            alertText.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            double alertTextSize = alertText.DesiredSize.Width;
            can_TickerAlert.Height = double.NaN;

            alertText.RenderTransform = new TranslateTransform();

            /* First animation scrolls text in from the right until it is fully visible */
            DoubleAnimation txtTxtDisplayAnimation = new DoubleAnimation();
            // Same timing rule as the banner: the entry lasts (3 × padding + width) / spacing
            // seconds, followed by a fixed 10-second exit.
            txtTxtDisplayAnimation.Duration = new Duration(TimeSpan.FromSeconds((padding + alertTextSize + padding + padding) / spacing));
            txtTxtDisplayAnimation.From = can_TickerAlert.ActualWidth + padding;
            txtTxtDisplayAnimation.To = can_TickerAlert.ActualWidth - (padding + alertTextSize + padding);
            txtTxtDisplayAnimation.RepeatBehavior = new RepeatBehavior(1);

            /* Second animation scrolls text off to the left */
            DoubleAnimation labelDisplayAnimation = new DoubleAnimation();
            labelDisplayAnimation.Duration = new Duration(TimeSpan.FromSeconds(10));
            labelDisplayAnimation.From = can_TickerAlert.ActualWidth - (padding + alertTextSize + padding);
            labelDisplayAnimation.To = -alertTextSize - padding;
            labelDisplayAnimation.RepeatBehavior = new RepeatBehavior(1);

            txtTxtDisplayAnimation.Completed += delegate (object sender, EventArgs eArgs)
            {
                ((TranslateTransform)alertText.RenderTransform).BeginAnimation(TranslateTransform.XProperty, labelDisplayAnimation);
                AlertDisplayed?.Invoke();

                tickerAlertInCriticalZone = false;

                // The queued alert is replayed only while the bar is open. After the bar was
                // hidden, a waiting alert stays in the slot until another completion dispatches it
                // or HideAllAlertBars clears it.
                if (tickerAlertBarOpen && queuedAlert != null)
                {
                    AlertSettings nextAlert = queuedAlert;
                    queuedAlert = null;
                    DisplayAlert(nextAlert);
                }
            };

            labelDisplayAnimation.Completed += delegate (object sender, EventArgs eArgs)
            {
                // Once the bar has been closed, for example by HideAllAlertBars, the text is just
                // removed and counted off, without pinning the height or hiding the bar again.
                if (!tickerAlertBarOpen)
                {
                    can_TickerAlert.Children.Remove(alertText);
                    tickerAlertsOnScreen--;
                    return;
                }
                // The last text leaving fixes the canvas height so the bar does not collapse while
                // it slides away.
                if (tickerAlertsOnScreen == 1)
                {
                    can_TickerAlert.Height = can_TickerAlert.ActualHeight;
                }
                can_TickerAlert.Children.Remove(alertText);
                tickerAlertsOnScreen--;

                if (tickerAlertBarOpen && tickerAlertsOnScreen == 0)
                {
                    HideTickerAlertBar();
                }
            };

            ((TranslateTransform)alertText.RenderTransform).BeginAnimation(TranslateTransform.XProperty, txtTxtDisplayAnimation);

            tickerAlertInCriticalZone = true;
            tickerAlertsOnScreen++;

            // When settings.Image is not the empty string, the image also appears in the toaster;
            // raiseEvent false leaves AlertDisplayed to this ticker alert alone.
            if (settings.Image != "")
            {
                DisplayToasterAlert(settings, false);
            }
        }

        /// <summary>
        /// Slides the ticker border back to zero margin over half a second, starting from
        /// can_TickerAlert's margin. Does nothing when already open.
        /// </summary>
        public void ShowTickerAlertBar()
        {
            if (tickerAlertBarOpen)
            {
                return;
            }

            tickerAlertBarAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.5)); ;
            tickerAlertBarAnimation.From = can_TickerAlert.Margin;
            tickerAlertBarAnimation.To = new Thickness(0, 0, 0, 0);
            tickerAlertBarAnimation.EasingFunction = new CubicEase { EasingMode = System.Windows.Media.Animation.EasingMode.EaseOut };

            // Made visible first because the constructor hid the border.
            bdr_TickerAlertBorder.Visibility = Visibility.Visible;
            tickerAlertBarStoryboard.Begin(this);
            tickerAlertBarOpen = true;
        }

        /// <summary>
        /// Slides the ticker down below the control, by the canvas height plus row 3, easing in;
        /// the open flag turns false at once.
        /// </summary>
        public void HideTickerAlertBar()
        {
            if (!tickerAlertBarOpen)
            {
                return;
            }

            tickerAlertBarAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.5)); ;
            tickerAlertBarAnimation.From = can_TickerAlert.Margin;
            tickerAlertBarAnimation.To = new Thickness(0, can_TickerAlert.ActualHeight + grd_Main.RowDefinitions[3].ActualHeight, 0, -can_TickerAlert.ActualHeight - grd_Main.RowDefinitions[3].ActualHeight);
            tickerAlertBarAnimation.EasingFunction = new CubicEase { EasingMode = System.Windows.Media.Animation.EasingMode.EaseIn };
            tickerAlertBarStoryboard.Begin(this);
            tickerAlertBarOpen = false;
        }

        /// <summary>
        /// Shows a wrapped plain-text flag that slides in from the right, stays about five seconds,
        /// slides back, and then frees the next alert. The critical zone covers the whole cycle, so
        /// only one flag is on screen at a time.
        /// </summary>
        public void DisplayFlagAlert(AlertSettings settings)
        {
            if (flagAlertInCriticalZone)
            {
                queuedAlert = settings;
                return;
            }

            // Uses settings.Text directly, so Tweet alerts appear here without the logo or author
            // that createInlines adds.
            TextBlock alertText = new TextBlock();
            alertText.Text = settings.Text;

            alertText.FontSize = convertStyleSizeToActualSize(settings.Style.Size);
            alertText.FontWeight = FontWeights.Bold;
            alertText.TextWrapping = TextWrapping.Wrap;
            alertText.VerticalAlignment = System.Windows.VerticalAlignment.Top;

            switch (settings.Style.AlertColour)
            {
                case AlertColours.MorningSunrise:
                    alertText.Foreground = new SolidColorBrush(Color.FromRgb(255, 255, 247));
                    grd_FlagAlert.Background = new LinearGradientBrush(Color.FromArgb(220, 0xE2, 0xC7, 0x76), Color.FromArgb(220, 0xFF, 0x98, 0x00), 90);
                    grd_FlagAlertBorder.BorderBrush = new SolidColorBrush(Color.FromArgb(220, 0xFF, 0xE8, 0x3A));
                    grd_FlagAlertBorder.BorderThickness = new Thickness(2 * sizeRatio, 2 * sizeRatio, 0 * sizeRatio, 2 * sizeRatio);
                    break;
                case AlertColours.BlackTie:
                    alertText.Foreground = System.Windows.Media.Brushes.Black;
                    grd_FlagAlert.Background = new SolidColorBrush(Color.FromArgb(220, 0xFF, 0xFF, 0xFF));
                    grd_FlagAlertBorder.BorderBrush = System.Windows.Media.Brushes.Black;
                    grd_FlagAlertBorder.BorderThickness = new Thickness(4 * sizeRatio, 4 * sizeRatio, 0 * sizeRatio, 4 * sizeRatio);
                    break;
                case AlertColours.BlueBulletin:
                    alertText.Foreground = new SolidColorBrush(Color.FromRgb(243, 247, 254));
                    grd_FlagAlert.Background = new SolidColorBrush(Color.FromArgb(220, 0x64, 0x95, 0xED));
                    grd_FlagAlertBorder.BorderBrush = new SolidColorBrush(Color.FromRgb(0x29, 0x56, 0xB2));
                    grd_FlagAlertBorder.BorderThickness = new Thickness(2 * sizeRatio, 2 * sizeRatio, 0 * sizeRatio, 2 * sizeRatio);
                    break;
                case AlertColours.RedLetter:
                    alertText.Foreground = System.Windows.Media.Brushes.Firebrick;
                    grd_FlagAlert.Background = new SolidColorBrush(Color.FromArgb(220, 0xF4, 0xA6, 0xA6));
                    grd_FlagAlertBorder.BorderBrush = System.Windows.Media.Brushes.Firebrick;
                    grd_FlagAlertBorder.BorderThickness = new Thickness(2 * sizeRatio, 2 * sizeRatio, 0 * sizeRatio, 2 * sizeRatio);
                    break;
                case AlertColours.Transparent:
                    alertText.Foreground = System.Windows.Media.Brushes.White;
                    grd_FlagAlert.Background = System.Windows.Media.Brushes.Transparent;
                    grd_FlagAlertBorder.BorderBrush = System.Windows.Media.Brushes.Transparent;
                    grd_FlagAlertBorder.BorderThickness = new Thickness(0);
                    break;
            }

            // Measured at the panel's width with unbounded height, so wrapping decides the height
            // the panel is given.
            alertText.Measure(new Size(grd_FlagAlert.ActualWidth, double.PositiveInfinity));
            // Kept hidden while its height and content change, then shown just before the slide
            // starts.
            grd_FlagAlert.Visibility = Visibility.Hidden;
            grd_FlagAlert.Height = alertText.DesiredSize.Height;
            grd_FlagAlert.Children.Add(alertText);

            alertText.Name = "FlagAlertText_" + Guid.NewGuid().ToString("N");
            alertText.RegisterName(alertText.Name, alertText);

            // The two margin animations are fields reused for every flag, so their targets, values
            // and handlers are set afresh on each call.
            Storyboard.SetTargetName(displayFlagAlertBarAnimation, grd_FlagAlert.Name);
            Storyboard.SetTargetProperty(displayFlagAlertBarAnimation, new PropertyPath(FrameworkElement.MarginProperty));

            displayFlagAlertBarAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.75));
            // Enters from a margin one panel width to the right, after a 0.25-second delay, taking
            // 0.75 seconds.
            displayFlagAlertBarAnimation.From = new Thickness(grd_FlagAlert.ActualWidth, 0, -grd_FlagAlert.ActualWidth, 0);
            displayFlagAlertBarAnimation.To = new Thickness(0, 0, 0, 0);
            displayFlagAlertBarAnimation.BeginTime = TimeSpan.FromSeconds(0.25);
            displayFlagAlertBarAnimation.RepeatBehavior = new RepeatBehavior(1);
            displayFlagAlertBarAnimation.EasingFunction = new CubicEase { EasingMode = System.Windows.Media.Animation.EasingMode.EaseOut };

            Storyboard.SetTargetName(hideFlagAlertBarAnimation, grd_FlagAlert.Name);
            Storyboard.SetTargetProperty(hideFlagAlertBarAnimation, new PropertyPath(FrameworkElement.MarginProperty));

            hideFlagAlertBarAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.75));
            hideFlagAlertBarAnimation.From = new Thickness(0, 0, 0, 0);
            hideFlagAlertBarAnimation.To = new Thickness(grd_FlagAlert.ActualWidth, 0, -grd_FlagAlert.ActualWidth, 0);
            // The hide is started from the show handler and waits 5 seconds before sliding the
            // panel out.
            hideFlagAlertBarAnimation.BeginTime = TimeSpan.FromSeconds(5);
            hideFlagAlertBarAnimation.RepeatBehavior = new RepeatBehavior(1);
            displayFlagAlertBarAnimation.EasingFunction = new CubicEase { EasingMode = System.Windows.Media.Animation.EasingMode.EaseOut };

            // Declaring the handler as null first lets the delegate refer to itself and
            // unsubscribe after one run. Without that, handlers from earlier flags would stay on
            // the shared animation and fire again, removing text and decrementing counters more
            // than once.
            EventHandler ondisplayFlagAlertBarAnimation_Completed = null;
            ondisplayFlagAlertBarAnimation_Completed = delegate (object sender, EventArgs eArgs)
            {
                displayFlagAlertBarAnimation.Completed -= ondisplayFlagAlertBarAnimation_Completed;
                grd_FlagAlert.BeginAnimation(FrameworkElement.MarginProperty, hideFlagAlertBarAnimation);
            };
            displayFlagAlertBarAnimation.Completed += ondisplayFlagAlertBarAnimation_Completed;

            EventHandler onhideFlagAlertBarAnimation_Completed = null;
            onhideFlagAlertBarAnimation_Completed = delegate (object sender, EventArgs eArgs)
            {
                // Removes this flag's text, reports it displayed, frees the zone and replays any
                // queued alert.
                hideFlagAlertBarAnimation.Completed -= onhideFlagAlertBarAnimation_Completed;
                grd_FlagAlert.Children.Remove(alertText);
                AlertDisplayed?.Invoke();

                flagAlertInCriticalZone = false;
                flagAlertsOnScreen--;

                if (queuedAlert != null)
                {
                    AlertSettings nextAlert = queuedAlert;
                    queuedAlert = null;
                    DisplayAlert(nextAlert);
                }
            };
            hideFlagAlertBarAnimation.Completed += onhideFlagAlertBarAnimation_Completed;

            // Shown only now, after its height, content and animations are ready.
            grd_FlagAlert.Visibility = Visibility.Visible;
            grd_FlagAlert.BeginAnimation(FrameworkElement.MarginProperty, displayFlagAlertBarAnimation);

            flagAlertInCriticalZone = true;
            flagAlertsOnScreen++;
        }

        /// <summary>
        /// Shows a toaster panel rising from the bottom, holding either the alert text or, when an
        /// image is given, only the image. raiseEvent decides whether AlertDisplayed fires when the
        /// panel leaves.
        /// </summary>
        public void DisplayToasterAlert(AlertSettings settings, bool raiseEvent)
        {
            // While a toaster is up, this call goes to queuedAlert, including the image half of a
            // ticker alert. When replayed, DisplayAlert routes it by its AlertType rather than
            // back here.
            if (toasterAlertInCriticalZone)
            {
                queuedAlert = settings;
                return;
            }

            TextBlock alertText = new TextBlock();

            alertText.FontSize = convertStyleSizeToActualSize(settings.Style.Size);
            alertText.FontWeight = FontWeights.Bold;
            alertText.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            alertText.TextWrapping = TextWrapping.Wrap;
            // Bottom padding takes row 4's height.
            alertText.Padding = new Thickness(10, 0, 10, grd_Main.RowDefinitions[4].ActualHeight);
            alertText.Inlines.AddRange(createInlines(settings));

            switch (settings.Style.AlertColour)
            {
                case AlertColours.MorningSunrise:
                    alertText.Foreground = new SolidColorBrush(Color.FromRgb(255, 255, 247));
                    bdr_ToasterAlertBorder.Background = new LinearGradientBrush(Color.FromArgb(220, 0xE2, 0xC7, 0x76), Color.FromArgb(220, 0xFF, 0x98, 0x00), 90);
                    bdr_ToasterAlertBorder.BorderBrush = new SolidColorBrush(Color.FromArgb(220, 0xFF, 0xE8, 0x3A));
                    bdr_ToasterAlertBorder.BorderThickness = new Thickness(2 * sizeRatio, 2 * sizeRatio, 2 * sizeRatio, 0 * sizeRatio);
                    break;
                case AlertColours.BlackTie:
                    alertText.Foreground = System.Windows.Media.Brushes.Black;
                    bdr_ToasterAlertBorder.Background = new SolidColorBrush(Color.FromArgb(220, 0xFF, 0xFF, 0xFF));
                    bdr_ToasterAlertBorder.BorderBrush = System.Windows.Media.Brushes.Black;
                    bdr_ToasterAlertBorder.BorderThickness = new Thickness(4 * sizeRatio, 4 * sizeRatio, 4 * sizeRatio, 0 * sizeRatio);
                    break;
                case AlertColours.BlueBulletin:
                    alertText.Foreground = new SolidColorBrush(Color.FromRgb(243, 247, 254));
                    bdr_ToasterAlertBorder.Background = new SolidColorBrush(Color.FromArgb(220, 0x64, 0x95, 0xED));
                    bdr_ToasterAlertBorder.BorderBrush = new SolidColorBrush(Color.FromRgb(0x29, 0x56, 0xB2));
                    bdr_ToasterAlertBorder.BorderThickness = new Thickness(2 * sizeRatio, 2 * sizeRatio, 2 * sizeRatio, 0 * sizeRatio);
                    break;
                case AlertColours.RedLetter:
                    alertText.Foreground = System.Windows.Media.Brushes.Firebrick;
                    bdr_ToasterAlertBorder.Background = new SolidColorBrush(Color.FromArgb(220, 0xF4, 0xA6, 0xA6));
                    bdr_ToasterAlertBorder.BorderBrush = System.Windows.Media.Brushes.Firebrick;
                    bdr_ToasterAlertBorder.BorderThickness = new Thickness(2 * sizeRatio, 2 * sizeRatio, 2 * sizeRatio, 2 * sizeRatio);
                    break;
                case AlertColours.Transparent:
                    alertText.Foreground = System.Windows.Media.Brushes.White;
                    bdr_ToasterAlertBorder.Background = System.Windows.Media.Brushes.Transparent;
                    bdr_ToasterAlertBorder.BorderBrush = System.Windows.Media.Brushes.Transparent;
                    bdr_ToasterAlertBorder.BorderThickness = new Thickness(0);
                    break;
            }

            // textHeight plus paddingHeight is how far the panel rises into view, and the panel is
            // made 1.3 times that sum tall.
            double textHeight;
            double paddingHeight;
            if (settings.Image != "")
            {
                Image image = new Image();
                // Image branch: the bitmap from ImageCache is measured at the toaster border's
                // width, its height becomes textHeight, and the padding adds the ticker border's
                // height and row 4. The text block is not added in this branch, so only the image
                // shows.
                image.Source = ImageCache.GetBitmapSourceFromURL(settings.Image);
                image.Measure(new Size(bdr_ToasterAlertBorder.ActualWidth, double.PositiveInfinity));
                textHeight = image.DesiredSize.Height;
                paddingHeight = bdr_TickerAlertBorder.ActualHeight + grd_Main.RowDefinitions[4].ActualHeight;

                grd_ToasterAlert.Visibility = Visibility.Hidden;
                grd_ToasterAlert.Height = (textHeight + paddingHeight) * 1.3;
                // The image is painted as the image border's background, one border width wide and
                // textHeight tall, aligned to the top.
                bdr_ToasterAlertImageBorder.Background = new ImageBrush { ImageSource = ImageCache.GetBitmapSourceFromURL(settings.Image), ViewportUnits = BrushMappingMode.Absolute, Viewport = new Rect(0, 0, bdr_ToasterAlertBorder.ActualWidth, textHeight), AlignmentY = AlignmentY.Top };
            }
            else
            {
                // Text branch: the wrapped text measured at the panel width sets textHeight, with
                // no extra padding.
                alertText.Measure(new Size(grd_ToasterAlert.ActualWidth, double.PositiveInfinity));
                textHeight = alertText.DesiredSize.Height;
                paddingHeight = 0;

                grd_ToasterAlert.Visibility = Visibility.Hidden;
                grd_ToasterAlert.Height = (textHeight + paddingHeight) * 1.3;

                // A fully transparent brush clears any image left by an earlier image toaster.
                bdr_ToasterAlertImageBorder.Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));

                grd_ToasterAlert.Children.Add(alertText);

                alertText.Name = "ToasterAlertText_" + Guid.NewGuid().ToString("N");
                alertText.RegisterName(alertText.Name, alertText);
            }

            Storyboard.SetTargetName(displayToasterAlertBarAnimation, grd_ToasterAlert.Name);
            Storyboard.SetTargetProperty(displayToasterAlertBarAnimation, new PropertyPath(FrameworkElement.MarginProperty));

            displayToasterAlertBarAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.75));
            // With textHeight 100 and padding 0, Height is 130, so the panel starts with top
            // margin 130 and rises to top margin 30, a lift of 100.
            displayToasterAlertBarAnimation.From = new Thickness(0, grd_ToasterAlert.Height, 0, -grd_ToasterAlert.Height);
            displayToasterAlertBarAnimation.To = new Thickness(0, grd_ToasterAlert.Height - textHeight - paddingHeight, 0, -(grd_ToasterAlert.Height - textHeight - paddingHeight));
            displayToasterAlertBarAnimation.BeginTime = TimeSpan.FromSeconds(0.25);
            displayToasterAlertBarAnimation.RepeatBehavior = new RepeatBehavior(1);
            // ElasticEase with three oscillations makes the panel overshoot and bounce before it
            // settles at the To margin.
            displayToasterAlertBarAnimation.EasingFunction = new ElasticEase { EasingMode = System.Windows.Media.Animation.EasingMode.EaseOut, Oscillations = 3, Springiness = 6 };

            Storyboard.SetTargetName(hideToasterAlertBarAnimation, grd_ToasterAlert.Name);
            Storyboard.SetTargetProperty(hideToasterAlertBarAnimation, new PropertyPath(FrameworkElement.MarginProperty));

            hideToasterAlertBarAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.75));
            hideToasterAlertBarAnimation.From = new Thickness(0, grd_ToasterAlert.Height - textHeight - paddingHeight, 0, -(grd_ToasterAlert.Height - textHeight - paddingHeight));
            hideToasterAlertBarAnimation.To = new Thickness(0, grd_ToasterAlert.Height, 0, -grd_ToasterAlert.Height);
            // The hide waits 10 seconds after the show finishes, then drops the panel back to its
            // start margin over 0.75 seconds.
            hideToasterAlertBarAnimation.BeginTime = TimeSpan.FromSeconds(10);
            hideToasterAlertBarAnimation.RepeatBehavior = new RepeatBehavior(1);
            hideToasterAlertBarAnimation.EasingFunction = new CubicEase { EasingMode = System.Windows.Media.Animation.EasingMode.EaseIn };

            // Self-removing handlers, as in DisplayFlagAlert, keep the shared animation fields
            // from firing closures left by earlier toasters.
            EventHandler ondisplayToasterAlertBarAnimation_Completed = null;
            ondisplayToasterAlertBarAnimation_Completed = delegate (object sender, EventArgs eArgs)
            {
                displayToasterAlertBarAnimation.Completed -= ondisplayToasterAlertBarAnimation_Completed;
                grd_ToasterAlert.BeginAnimation(FrameworkElement.MarginProperty, hideToasterAlertBarAnimation);
            };
            displayToasterAlertBarAnimation.Completed += ondisplayToasterAlertBarAnimation_Completed;

            EventHandler onhideToasterAlertBarAnimation_Completed = null;
            onhideToasterAlertBarAnimation_Completed = delegate (object sender, EventArgs eArgs)
            {
                hideToasterAlertBarAnimation.Completed -= onhideToasterAlertBarAnimation_Completed;
                grd_ToasterAlert.Children.Remove(alertText);
                // A toaster shown for a ticker's image passes false, so that alert is reported
                // only once, by the ticker.
                if (raiseEvent)
                {
                    AlertDisplayed?.Invoke();
                }

                toasterAlertInCriticalZone = false;
                toasterAlertsOnScreen--;

                if (queuedAlert != null)
                {
                    AlertSettings nextAlert = queuedAlert;
                    queuedAlert = null;
                    DisplayAlert(nextAlert);
                }
            };
            hideToasterAlertBarAnimation.Completed += onhideToasterAlertBarAnimation_Completed;

            // Detaching any running margin clock first lets the local margin set next take effect,
            // so the panel starts from below even if an earlier toaster animation still holds the
            // property.
            grd_ToasterAlert.ApplyAnimationClock(FrameworkElement.MarginProperty, null);
            grd_ToasterAlert.Margin = displayToasterAlertBarAnimation.From.Value;
            grd_ToasterAlert.Visibility = Visibility.Visible;
            grd_ToasterAlert.BeginAnimation(FrameworkElement.MarginProperty, displayToasterAlertBarAnimation);

            toasterAlertInCriticalZone = true;
            toasterAlertsOnScreen++;
        }

        #endregion

        /// <summary>
        /// Any size change of the main grid parks every bar and panel again for the new row
        /// heights.
        /// </summary>
        private void grd_Main_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            initialiseAlertPositions();
        }

        #region Private Variables

        /// <summary>
        /// Stays 1 until the first size change; read by every size and thickness computation.
        /// </summary>
        double sizeRatio = 1;

        /// <summary>
        /// Starts true so that the first initialiseAlertPositions slides the bar away as if it had
        /// been open.
        /// </summary>
        bool tickerAlertBarOpen = true;
        Storyboard tickerAlertBarStoryboard = new Storyboard();
        ThicknessAnimation tickerAlertBarAnimation = new ThicknessAnimation();

        /// <summary>
        /// True from the start of a ticker entry scroll until it completes; while it is true, new
        /// ticker alerts are queued.
        /// </summary>
        bool tickerAlertInCriticalZone;
        /// <summary>
        /// Ticker texts still on the canvas: incremented when one starts and decremented when its
        /// exit ends.
        /// </summary>
        int tickerAlertsOnScreen;


        bool bannerAlertBarOpen = true;
        Storyboard bannerAlertBarStoryboard = new Storyboard();
        ThicknessAnimation bannerAlertBarAnimation = new ThicknessAnimation();

        /// <summary>
        /// Banner counterparts of the two ticker fields above, with the same rules.
        /// </summary>
        bool bannerAlertInCriticalZone;
        int bannerAlertsOnScreen;


        /// <summary>
        /// Shared by every flag alert; DisplayFlagAlert rewrites them on each call.
        /// </summary>
        ThicknessAnimation displayFlagAlertBarAnimation = new ThicknessAnimation();
        ThicknessAnimation hideFlagAlertBarAnimation = new ThicknessAnimation();

        /// <summary>
        /// The flag zone stays true for the whole show-and-hide cycle, not just the entry.
        /// </summary>
        bool flagAlertInCriticalZone;
        int flagAlertsOnScreen;


        ThicknessAnimation displayToasterAlertBarAnimation = new ThicknessAnimation();
        ThicknessAnimation hideToasterAlertBarAnimation = new ThicknessAnimation();

        bool toasterAlertInCriticalZone;
        int toasterAlertsOnScreen;

        /// <summary>
        /// One slot shared by all four styles: a newer waiting alert replaces an older one, and
        /// whichever style finishes first replays it.
        /// </summary>
        AlertSettings queuedAlert;

        /// <summary>
        /// Bounds used by convertStyleSizeToActualSize to clamp scaled font sizes.
        /// </summary>
        const float MINIMUM_FONT_SIZE = 0.05f;
        const float MAXIMUM_FONT_SIZE = 35790;

        #endregion

        /// <summary>
        /// Invoked with no arguments once an alert counts as shown: when a banner or ticker text
        /// has fully scrolled in, or when a flag or a raising toaster has slid away.
        /// </summary>
        public Action AlertDisplayed;

        /// <summary>
        /// Builds the inline content for banner, ticker and toaster text from the alert's
        /// ContentType.
        /// </summary>
        private List<Inline> createInlines(AlertSettings settings)
        {
            List<Inline> lstReturn = new List<Inline>();

            // Content types not listed yield an empty list, and the alert then shows no text.
            switch (settings.ContentType)
            {
                case AlertContentType.Normal:
                case AlertContentType.Quick:
                case AlertContentType.SMS:
                    lstReturn.Add(new Run(settings.Text));
                    break;
                // Tweet content is a logo image at 0.85 of the font size, then the author in
                // italics after an @, then ': ' and the text.
                case AlertContentType.Tweet:
                    Image imgTwitter = new Image();
                    imgTwitter.Height = convertStyleSizeToActualSize(settings.Style.Size) * 0.85;
                    // BlueBulletin and BlackTie get the white logo, MorningSunrise and RedLetter
                    // the blue one; Transparent sets no source, so no logo appears.
                    switch (settings.Style.AlertColour)
                    {
                        case AlertColours.BlueBulletin:
                        case AlertColours.BlackTie:
                            imgTwitter.Source = ImageHelper.ConvertBitmapToBitmapSource(Properties.Resources.TwitterLogoWhite);
                            break;
                        case AlertColours.MorningSunrise:
                        case AlertColours.RedLetter:
                            imgTwitter.Source = ImageHelper.ConvertBitmapToBitmapSource(Properties.Resources.TwitterLogoBlue);
                            break;
                    }
                    imgTwitter.Height = convertStyleSizeToActualSize(settings.Style.Size) * 0.85;
                    lstReturn.Add(new InlineUIContainer(imgTwitter));
                    lstReturn.Add(new Italic(new Run("@" + settings.Author)));
                    lstReturn.Add(new Run(": " + settings.Text));
                    break;
            }

            return lstReturn;
        }

        /// <summary>
        /// Wraps the image at settings.Image, loaded through ImageCache, as a single inline
        /// element.
        /// </summary>
        private List<Inline> createImageInlines(AlertSettings settings)
        {
            List<Inline> lstReturn = new List<Inline>();
            Image imgImage = new Image();
            imgImage.Source = ImageCache.GetBitmapSourceFromURL(settings.Image);
            lstReturn.Add(new InlineUIContainer(imgImage));
            return lstReturn;
        }
    }
}
