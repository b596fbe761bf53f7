/*
 * A display that reserves a top band and/or a right band of its content grid around the scaled
 * presentation. It puts the current slide title in the top band, the next slide's text in the
 * right band, and a clock where both bands exist. Configuration and margin messages arrive through
 * WeakReferenceMessenger. Changes to the configuration, the grid size or the presentation size
 * each rerun the layout and rebuild the clock, title and next-title layers. TopSpace and
 * RightSpace return the fractions of grid height and width left over after fitting the
 * presentation's aspect ratio, and all placement is derived from them.
 */
using CommunityToolkit.Mvvm.Messaging;
using DrareRa.DataStructures;
using DrareRa.DataStructures.Settings;
using DrareRa.DataStructures.DisplaySettings;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DrareRa.ScreenController;

public class StageDisplay : Display, IStageDisplay
{
    #region Properties

    private TextLayer title;
    private TextLayer nextTitle;
    private DigitalTimeLayer clock;
    private AlertControl stageAlerts;
    /// <summary>
    /// Default configuration used until the first StageConfigMessage replaces it.
    /// </summary>
    private StageConfig config = new();

    /// <exclude />
    private string titleText = null;

    /// <exclude />
    private string titleNextText = null;

    #endregion

    #region Objects

    public StageDisplay()
    {
        stageAlerts = new AlertControl();
        // Layers are later inserted at Count - 1, just before the grid's last child, so
        // stageAlerts, added here as the last child, stays on top of them.
        ContentGrid.Children.Add(stageAlerts);

        SetStageLayout();

        titleNextText = "";
        titleText = "";

        // The handler uses r, the recipient, instead of capturing this, and the weak registration
        // does not keep the display alive.
        WeakReferenceMessenger.Default.Register<StageDisplay, StageConfigMessage>(this, (r, m) =>
        {
            r.ConfigureStageDisplay(m);
        });

        WeakReferenceMessenger.Default.Register<StageDisplay, SetStageMarginsMessage>(this, (r, m) =>
        {
            r.SetStageDisplayMargins(m);
        });

        ContentGrid.SizeChanged += ContentGrid_SizeChanged;

        IsStageDisplay = true;
    }

    private void ContentGrid_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
    {
        SetStageLayout();
        UpdateClock();
        UpdateTitle();
        UpdateNextTitle();
    }

    public override void SetPresentationDisplaySize(SetPresentationDisplayScreenMessage msg)
    {
        base.SetPresentationDisplaySize(msg);
        SetStageLayout();
        UpdateClock();
        UpdateTitle();
        UpdateNextTitle();
    }

    public override async Task ApplySettings(ApplySettingsMessage msg)
    {
        await base.ApplySettings(msg);

        // Both flags may be set, in which case both titles are updated. The preview text is the
        // title, a blank line, then the subtitle.
        if (msg.Type.HasFlag(DisplayTypes.Live))
        {
            SetSlideTitle(msg.DisplaySettings.Title);
        }

        if (msg.Type.HasFlag(DisplayTypes.Preview))
        {
            SetSlideNextTitle(msg.DisplaySettings.Title + Environment.NewLine + Environment.NewLine + msg.DisplaySettings.SubTitle);
        }
    }

    #endregion

    #region Stage configurations

    public void SetStageLayout()
    {
        // Skips layout until the grid has a real size; before the first layout pass ActualHeight
        // and ActualWidth are 0.
        if (ContentGrid.ActualHeight <= 1 || ContentGrid.ActualWidth <= 1) return;

        var topSpace = TopSpace() * ContentGrid.ActualHeight;
        var rightSpace = RightSpace() * ContentGrid.ActualWidth;

        // With any configured margin, the presentation is pushed to the bottom-left, leaving its
        // space at the top and right. Otherwise the leftover space is split evenly. For example, a
        // 1920x1080 grid with a 4:3 presentation gets RightSpace 0.25, which gives 240 on each
        // side.
        if (config.TopMargin > 0 || config.RightMargin > 0)
        {
            displayGrid.Margin = new System.Windows.Thickness(0, topSpace, rightSpace, 0);
        }
        else
        {
            // Both horizontal and vertical space available: place in middle
            displayGrid.Margin = new System.Windows.Thickness(rightSpace / 2, topSpace / 2, rightSpace / 2, topSpace / 2);
        }
    }

    /// <summary>
    /// Example: a 1920x1080 grid, TopMargin 0.2, RightMargin 0.25 and a 16:9 presentation leave
    /// 1440x864. That is 1.667 wide, narrower than 1.778, so the else branch gives 1 -
    /// 1440*1080/1920/1080 = 0.25. The presentation fills 1440 wide by 810 high, leaving 270 at the
    /// top.
    /// </summary>
    public double TopSpace()
    {
        var presentationSize = GetPresentationDisplaySize();
        // Returns the configured margin when any size is zero, which avoids dividing by zero.
        if (ContentGrid.ActualHeight == 0 || ContentGrid.ActualWidth == 0 || presentationSize.X == 0 || presentationSize.Y == 0) return config.TopMargin;

        if (((ContentGrid.ActualWidth) * (1 - config.RightMargin)) / (ContentGrid.ActualHeight * (1 - config.TopMargin)) > (presentationSize.X / presentationSize.Y))
        {
            // Presentation aspect ratio is wider than stage aspect ratio
            return config.TopMargin;
        }
        else
        {
            // Scales the available width to the presentation's height (width × Y / X) and takes
            // the unused fraction of the grid height.
            return 1 - (ContentGrid.ActualWidth * (1 - config.RightMargin) * presentationSize.Y) / presentationSize.X / ContentGrid.ActualHeight;
        }
    }

    public double RightSpace()
    {
        var presentationSize = GetPresentationDisplaySize();
        // Falls back to the configured margin when sizes are not yet usable.
        if (ContentGrid.ActualWidth <= 1 || ActualHeight <= 1 || presentationSize.X <= 0 || presentationSize.Y <= 0) return config.RightMargin;

        // Example: a 1920x1080 grid with no margins and a 1024x768 presentation has a ratio of
        // 1.778 against 1.333. The result is 1 - 1080*1024/768/1920 = 0.25, so the presentation is
        // 1440 wide.
        if (((ContentGrid.ActualWidth) * (1 - config.RightMargin)) / (ContentGrid.ActualHeight * (1 - config.TopMargin)) > (presentationSize.X / presentationSize.Y))
        {
            // Presentation aspect ratio is wider than stage aspect ratio
            return 1 - (ContentGrid.ActualHeight * (1 - config.TopMargin) * presentationSize.X) / presentationSize.Y / ContentGrid.ActualWidth;
        }
        else
        {
            return config.RightMargin;
        }
    }

    public void SetSlideTitle(string title)
    {
        titleText = title;
        UpdateTitle();
    }

    public void SetSlideNextTitle(string title)
    {
        titleNextText = title;
        UpdateNextTitle();
    }

    /// <summary>
    /// The clock is rebuilt on every call. The old one is removed and disposed, and a new one is
    /// created only when both margins are positive, so it sits in the corner where the top and
    /// right bands meet.
    /// </summary>
    public void UpdateClock()
    {
        var R = RightSpace();
        var T = TopSpace();
        if (clock != null)
        {
            ContentGrid.Children.Remove(clock);
            clock.Dispose();
        }
        if (config.TopMargin > 0 && config.RightMargin > 0)
        {
            clock = new DigitalTimeLayer(new TimeLayerSettings
            {
                Margin = new MarginsPercentage(100 - R * 90, T * 10, R * 10, 100 - T * 90),
                TextFont = new FontSettings
                {
                    FontSize = 72,
                    FontAlignment = System.Windows.TextAlignment.Center, 
                    VerticalAlignment = System.Windows.VerticalAlignment.Center
                },
                Wrap = false,
            });
            ContentGrid.Children.Insert(ContentGrid.Children.Count - 1, clock);
        }
    }

    /// <summary>
    /// The title is shown only when there is a top band. Its margins are derived from the current
    /// RightSpace and TopSpace fractions.
    /// </summary>
    public void UpdateTitle()
    {
        var R = RightSpace();
        var T = TopSpace();
        if (title != null)
        {
            ContentGrid.Children.Remove(title);

        }
        if (config.TopMargin > 0)
        {
            title = new TextLayer(new TextLayerSettings
            {
                TextContents = titleText,
                Margin = new MarginsPercentage(R * 10, T * 10, R * 110, 100 - T * 90),
                TextFont = new FontSettings
                {
                    FontSize = 72,
                    VerticalAlignment = System.Windows.VerticalAlignment.Center
                }
            });
            ContentGrid.Children.Insert(ContentGrid.Children.Count - 1, title);
        }
    }

    /// <summary>
    /// The next-slide text is shown only when there is a right band. It is prefixed with "Next:" on
    /// its own line.
    /// </summary>
    public void UpdateNextTitle()
    {
        var R = RightSpace();
        var T = TopSpace();
        if (nextTitle != null)
        {
            ContentGrid.Children.Remove(nextTitle);
        }
        if (config.RightMargin > 0)
        {
            nextTitle = new TextLayer(new TextLayerSettings
            {
                TextContents = "Next:" + '\n' + titleNextText,
                Margin = new MarginsPercentage(100 - R * 90, T * 110, R * 10, T * 10),
                TextFont = new FontSettings
                {
                    VerticalAlignment = System.Windows.VerticalAlignment.Center,
                    FontAlignment = System.Windows.TextAlignment.Center
                }
            });
            ContentGrid.Children.Insert(ContentGrid.Children.Count - 1, nextTitle);
        }
    }

    /// <summary>
    /// The new configuration also decides IsStageDisplay, which controls where stage alerts go.
    /// Everything is then relaid out.
    /// </summary>
    public void ConfigureStageDisplay(StageConfigMessage msg)
    {
        this.config = msg.Configuration;
        IsStageDisplay = msg.Configuration.Enabled;

        SetStageLayout();
        UpdateClock();
        UpdateTitle();
        UpdateNextTitle();
    }

    public override void DisplayAlert(DisplayAlertMessage msg)
    {
        // Stage alerts go to the dedicated overlay only while stage display is enabled; every
        // other alert uses the base display behaviour.
        if (msg.StageAlert && IsStageDisplay)
        {
            stageAlerts.DisplayAlert(msg.Alert);
        }
        else
        {
            base.DisplayAlert(msg);
        }
    }

    public void SetStageDisplayMargins(SetStageMarginsMessage msg)
    {
        // Stores the margins in the base class field and applies them with setMargins, then
        // recomputes the stage layout on top.
        marginsTemp = msg.Margins;
        setMargins();
        SetStageLayout();
    }

    /// <summary>
    /// Empty on purpose in effect: general margin messages are ignored, so this display's margins
    /// change only through SetStageMarginsMessage.
    /// </summary>
    public override void SetMargins(SetMarginsMessage msg)
    {
    }

    #endregion
}
