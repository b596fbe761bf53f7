/*
 * Runs the alert queue. New alerts go into PendingAlerts, and one at a time the first becomes
 * LiveAlert and is sent to the displays controller. When the display reports it has finished, the
 * live alert is put back at the end of the queue if it has shows left or repeats forever;
 * otherwise it goes into a history capped at five items. Tweet alerts accepted by the moderator
 * join the same queue at the front. IsActive gates the cycle: turning it on shows the next alert
 * and turning it off hides the alert bars.
 */
using System.Linq;
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;

namespace DrareRa.Model
{
    public partial class Alerter : ObservableObject
    {
        [ObservableProperty]
        private AlertDetails liveAlert;
        public ObservableCollection<AlertDetails> PendingAlerts { get; set; }
        public ObservableCollection<AlertDetails> HistoricalAlerts { get; set; }
        public TwitterQuerent TwitterQuerent { get; set; } = new TwitterQuerent();
        public TweetModerator TweetModerator { get; set; }
        [ObservableProperty]
        private bool isActive = true;




        public Alerter()
        {
            PendingAlerts = new ObservableCollection<AlertDetails>();
            HistoricalAlerts = new ObservableCollection<AlertDetails>();
            TweetModerator = new TweetModerator(this.TwitterQuerent);
            // This subscription routes every accepted tweet alert through AddAlert, so it lands at
            // the front of the pending queue.
            TweetModerator.TweetAccepted += TweetModerator_TweetAccepted;
        }

        #region Display
        /// <summary>
        /// Calls the correct method to complete displaying an alert
        /// </summary>
        public void onPresentationAlertControl_AlertDisplayed()
        {
            // While inactive, the finished alert stays in LiveAlert and nothing advances until
            // OnIsActiveChanged runs the cycle again.
            if (IsActive)
                displayNextAlert();
        }

        /// <summary>
        /// Moves the live alert to the historical list and grabs the next pending alert to display
        /// </summary>
        private void displayNextAlert()
        {
            if (LiveAlert != null)
            {
                AlertDetails lastAlert = LiveAlert;
                LiveAlert = null;

                // Example: an alert added with count 2 shows once, drops to 1 and is requeued at
                // the back, then after its second show drops to 0 and goes to history. A count of
                // -1 is never decremented.
                if (!lastAlert.DisplayInfinitely)
                    lastAlert.RemainingDisplayCount--;

                if (lastAlert.RemainingDisplayCount > 0 || lastAlert.DisplayInfinitely)
                {
                    PendingAlerts.Add(lastAlert);
                }
                else
                {
                    // The newest finished alert goes first, and the loop trims from the tail so at
                    // most five remain.
                    HistoricalAlerts.Insert(0, lastAlert);
                    while (HistoricalAlerts.Count > 5)
                    {
                        HistoricalAlerts.RemoveAt(5);
                    }
                }
            }

            // The next alert comes from the front of the queue. If the queue is empty, LiveAlert
            // stays null, which lets AddAlert restart the cycle later.
            if (PendingAlerts.Count > 0)
            {
                AlertDetails newAlert = PendingAlerts.First();
                // If there is no displays controller, the null-conditional skips the call, but the
                // alert still becomes live.
                DrareRaApp.Model.DisplaysController?.DisplayAlert(newAlert.AlertSettings, false);
                LiveAlert = newAlert;
                PendingAlerts.Remove(newAlert);
            }
        }
        #endregion
        #region Add new alert
        /// <summary>
        /// Adds an alert to the correct queue to display
        /// </summary>
        public void AddAlert(AlertDetails settings)
        {


            // Tweet alerts jump to the front of the queue, while every other alert waits at the
            // back.
            if (settings.AlertSettings.ContentType == DataStructures.DisplaySettings.AlertContentType.Tweet)
            {
                PendingAlerts.Insert(0, settings);

                // Even with IsActive false, a DisplayImmediately tweet advances the queue once. It
                // shows itself because it was just put first, and the current live alert is
                // retired as if it had finished.
                if (settings.DisplayImmediately && !IsActive)
                {
                    displayNextAlert();
                }
            }
            else
            {
                PendingAlerts.Add(settings);
            }

            // The cycle starts only when nothing is live; otherwise the new alert waits for the
            // next display-finished callback.
            if (IsActive && LiveAlert == null)
            {
                displayNextAlert();
            }
        }

        public void AddStageAlert(AlertDetails settings)
        {
            // Stage alerts bypass both queues and the show count, and are passed to the display
            // with the flag true.
            DrareRaApp.Model.DisplaysController.DisplayAlert(settings.AlertSettings, true);
        }
        #endregion

        #region Events

        private void TweetModerator_TweetAccepted(object sender, AlertDetails tweetAlert)
        {
            this.AddAlert(tweetAlert);
        }

        partial void OnIsActiveChanged(bool value)
        {
            if (IsActive)
                displayNextAlert();
            else
                DrareRaApp.Model.DisplaysController.HideAlertBars();
        }

        #endregion
    }
}
