/*
 * Backs the alerts window by reading and driving the application's shared Alerter, taken from
 * DrareRaApp.Model on every access. Text entered here becomes a new alert that uses the current
 * default alert style. The embedded style editor writes its edits back into that default style
 * through its StyleChanged event. The head of the tweet moderation queue is shown as the next
 * tweet, and its bindings refresh from the queue's CollectionChanged events. Commands add, re-add
 * and delete alerts, run the Twitter login dialog, start or stop querying, and approve or reject
 * the shown tweet after a delay.
 */
using CommunityToolkit.Mvvm.Input;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.Managers.Images;
using DrareRa.Model;
using DrareRa.Windows;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Input;
using System.Windows.Media;

namespace DrareRa.ViewModel;
public class AlertWindowViewModel : BaseViewModel
{
    /// <summary>
    /// Resolved from DrareRaApp.Model on each read, so a replaced model, such as the sample model
    /// built in design mode, is picked up.
    /// </summary>
    public Alerter Alerter => DrareRaApp.Model.Alerter;

    public bool IsPro => DrareRaApp.Model.ActivationManager.IsProUser;

    private String textAlertText;
    public String TextAlertText
    {
        get => textAlertText;
        set
        {
            if (textAlertText == value) return;
            textAlertText = value;
            OnPropertyChanged(nameof(TextAlertText));
        }
    }

    private Int32 textAlertNumber;
    public Int32 TextAlertNumber
    {
        get => textAlertNumber;
        set
        {
            if (textAlertNumber == value) return;
            textAlertNumber = value;
            OnPropertyChanged(nameof(TextAlertNumber));
        }
    }

    private Boolean textAlertInfinite;
    public Boolean TextAlertInfinite
    {
        get => textAlertInfinite;
        set
        {
            if (textAlertInfinite == value) return;
            textAlertInfinite = value;
            OnPropertyChanged(nameof(TextAlertInfinite));
        }
    }

    private Boolean hasUnmoderatedTweets => Alerter.TweetModerator.UnmoderatedTweets.Count > 0;
    /// <summary>
    /// The queue's head is index 0, and an empty queue yields null rather than throwing.
    /// </summary>
    public AlertDetails NextUnmoderatedTweet => hasUnmoderatedTweets ? Alerter.TweetModerator.UnmoderatedTweets[0] : null;
    /// <summary>
    /// Null when there is no tweet or its image path is null or empty; otherwise each read goes
    /// through ImageCache.GetBitmapSourceFromURL with that path.
    /// </summary>
    public ImageSource NextUnmoderatedTweetImage => string.IsNullOrEmpty(NextUnmoderatedTweet?.AlertSettings.Image) ? null : ImageCache.GetBitmapSourceFromURL(NextUnmoderatedTweet.AlertSettings.Image);


    public AlertStyleEditorViewModel AlertStyleEditorVM { get; set; } = new AlertStyleEditorViewModel();

    public AlertWindowViewModel()
    {
        if (IsInDesignMode)
        {
            // Design mode swaps in a sample model before anything below reads DrareRaApp.Model, so
            // the designer shows live, pending and historical alerts; a count of -1 marks an alert
            // with no repeat limit, the same value AddTextAlertCommand uses.
            DrareRaApp.Model = new Model.Model(false, "");

            DrareRaApp.Model.Alerter.LiveAlert = new AlertDetails(new AlertSettings("This alert is currently being displayed", new DataStructures.Settings.AlertStyle()), 3);
            DrareRaApp.Model.Alerter.PendingAlerts.Add(new AlertDetails(new AlertSettings("Can the owner of AB12 G67 please move their car", new DataStructures.Settings.AlertStyle()), -1));
            DrareRaApp.Model.Alerter.PendingAlerts.Add(new AlertDetails(new AlertSettings("Check out my new phone", new DataStructures.Settings.AlertStyle(), AlertContentType.Tweet, "sampleuser.42", @"c:\image.png"), 1));
            DrareRaApp.Model.Alerter.HistoricalAlerts.Add(new AlertDetails(new AlertSettings("Old alert", new DataStructures.Settings.AlertStyle()), 0));
            TextAlertText = "New alert to add next";
        }

        DisplayName = "Alerts";

        // Default repeat count offered for a new text alert.
        TextAlertNumber = 5;

        AlertStyleEditorVM.SetStyle(DrareRaApp.Model.CurrentSettings.DefaultAlertStyle);
        // Subscribing after SetStyle keeps any StyleChanged raised by the initial load from
        // writing the same style straight back.
        AlertStyleEditorVM.StyleChanged += AlertStyleEditorVM_StyleChanged;

        Alerter.TweetModerator.UnmoderatedTweets.CollectionChanged += UnmoderatedTweets_CollectionChanged;
    }

    private void AlertStyleEditorVM_StyleChanged(object sender, EventArgs e)
    {
        var newStyle = AlertStyleEditorVM.GetStyle();
        DrareRaApp.Model.CurrentSettings.DefaultAlertStyle = newStyle;
    }

    /// <summary>
    /// Only a change at the head of the queue alters the displayed tweet, so changes further down
    /// raise nothing. A reset reports index -1 for both indexes, so it is checked by its action.
    /// </summary>
    private void UnmoderatedTweets_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        if (e.Action == NotifyCollectionChangedAction.Reset || e.NewStartingIndex == 0 || e.OldStartingIndex == 0)
        {
            OnPropertyChanged(nameof(NextUnmoderatedTweet));
            OnPropertyChanged(nameof(NextUnmoderatedTweetImage));
        }
    }

    /// <summary>
    /// Stored in addTextAlertCommand so bindings get one instance; the count is -1 when
    /// TextAlertInfinite is set, otherwise TextAlertNumber (for example 5), and the text box is
    /// cleared once the alert is queued.
    /// </summary>
    public ICommand AddTextAlertCommand => addTextAlertCommand ??= new RelayCommand(() =>
    {
        DrareRaApp.Model.Alerter.AddAlert(new AlertDetails(new AlertSettings(TextAlertText, DrareRaApp.Model.CurrentSettings.DefaultAlertStyle),
                                                               TextAlertInfinite ? -1 : TextAlertNumber));
        TextAlertText = "";
    });
    private ICommand addTextAlertCommand;

    /// <summary>
    /// Only alerts still in HistoricalAlerts are re-queued, as a new AlertDetails built from the
    /// same settings through the single-argument constructor, so no count is passed.
    /// </summary>
    public ICommand ReAddAlertCommand => new RelayCommand<AlertDetails>(alert =>
    {
        if (Alerter.HistoricalAlerts.Contains(alert))
        {
            Alerter.AddAlert(new AlertDetails(alert.AlertSettings));
        }
    });

    /// <summary>
    /// Only pending alerts can be removed; the live alert and the history are left as they are.
    /// </summary>
    public ICommand DeleteAlertCommand => new RelayCommand<AlertDetails>(alert =>
    {
        if (Alerter.PendingAlerts.Contains(alert))
        {
            Alerter.PendingAlerts.Remove(alert);
        }
    });

    /// <summary>
    /// The dialog opens on the authorisation URL, and once ShowDialog returns the view model's Url
    /// is read back as the callback URL and passed with the same context to complete
    /// authentication.
    /// </summary>
    public ICommand LogInToTwitterCommand => new RelayCommand(() =>
    {
        var loginVM = new TwitterLoginWindowViewModel();
        var authContext = Alerter.TwitterQuerent.GetAuthorisationContext();
        loginVM.Url = authContext.AuthorizationURL;

        ViewModelLocator.DialogService.ShowDialog<TwitterLoginWindow>(this, loginVM);
        String callbackUrl = loginVM.Url;
        Alerter.TwitterQuerent.CompleteAuthentication(callbackUrl, authContext);
    });

    public ICommand ToggleTwitterQueryCommand => new RelayCommand(() =>
    {
        if (Alerter.TwitterQuerent.IsRunning)
        {
            Alerter.TwitterQuerent.Stop();
            // Clearing raises a Reset, which the collection handler turns into a refresh that
            // shows no tweet.
            Alerter.TweetModerator.UnmoderatedTweets.Clear();
        }
        else
        {
            Alerter.TwitterQuerent.Start();
        }
    });

    /// <summary>
    /// The delay string goes through TimeSpan.Parse, so "00:00:02" waits two seconds and an
    /// unparsable string throws when the command runs; the tweet is captured before the wait.
    /// </summary>
    public ICommand ApproveTweetCommand => new RelayCommand<String>(commandDelay =>
    {
        var tweet = NextUnmoderatedTweet;
        _ = System.Threading.Tasks.Task.Delay(TimeSpan.Parse(commandDelay)).ContinueWith((delayedTask) =>
        {
            // The tweet is read from the head of the queue when the button is pressed, and is
            // approved only if still queued; the call is moved back to the UI thread because the
            // collection is bound to the view.
            Core.DispatcherHelper.UIDispatcher.Invoke(() =>
            {
                if (Alerter.TweetModerator.UnmoderatedTweets.Contains(tweet))
                    Alerter.TweetModerator.ApproveTweet(tweet);
            });
        });
    });

    /// <summary>
    /// Same delayed, capture-then-check flow as approval, ending in RejectTweet.
    /// </summary>
    public ICommand RejectTweetCommand => new RelayCommand<String>(commandDelay =>
    {
        var tweet = NextUnmoderatedTweet;
        _ = System.Threading.Tasks.Task.Delay(TimeSpan.Parse(commandDelay)).ContinueWith((delayedTask) =>
        {
            Core.DispatcherHelper.UIDispatcher.Invoke(() =>
            {
                if (Alerter.TweetModerator.UnmoderatedTweets.Contains(tweet))
                    Alerter.TweetModerator.RejectTweet(tweet);
            });
        });
    });

    public ICommand UpdateTwitterConnectionStatus => new RelayCommand(() =>
    {
        Alerter.TwitterQuerent.UpdateConnectionStatusInBackground();
    });

}
