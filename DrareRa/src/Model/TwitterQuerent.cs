/*
 * Connects to Twitter through Tweetinvi and turns matching tweets into AlertDetails raised by
 * TweetRecieved. Credentials are read from the current user's registry at construction, or saved
 * there after the sign-in started by GetAuthorisationContext and finished by
 * CompleteAuthentication. Start runs on its own thread: it checks reachability and credentials,
 * then loads recent tweets and opens a filtered stream for SearchTerm. Both sources end in
 * raiseTweetRecievedEvent, which forwards on the UI thread only while IsRunning.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using DrareRa.Managers.Images;
using DrareRa.Model;
using Microsoft.Win32;
using NLog;
using NLog.LayoutRenderers;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Tweetinvi;
using Tweetinvi.Events;
using Tweetinvi.Models;
using Tweetinvi.Models.DTO.QueryDTO;
using Tweetinvi.Models.Entities;
using Tweetinvi.Parameters;
using Tweetinvi.Streaming;

namespace DrareRa.Model
{
    public class TwitterQuerent : ObservableObject
    {
        private bool isUpdatingConnectionStatus;
        private static Logger logger = LogManager.GetCurrentClassLogger();
        public event EventHandler<AlertDetails>? TweetRecieved;

        public bool CanConnectToTwitter
        {
            get => canConnectToTwitter;
            set
            {
                if (value == canConnectToTwitter) { return; }
                canConnectToTwitter = value;
                OnPropertyChanged(nameof(CanConnectToTwitter));
            }
        }

        public bool IsUpdatingConnectionStatus
        {
            get { return isUpdatingConnectionStatus; }
            set
            {
                if (value == isUpdatingConnectionStatus) { return; }
                isUpdatingConnectionStatus = value;
                OnPropertyChanged(nameof(IsUpdatingConnectionStatus));
            }
        }

        private bool hasCredentials;
        public bool HasCredentials
        {
            get => hasCredentials;
            set
            {
                if (value == hasCredentials) { return; }
                hasCredentials = value;
                OnPropertyChanged(nameof(HasCredentials));
            }
        }

        private string searchTerm;
        public string SearchTerm
        {
            get => searchTerm;
            set
            {
                // The stream's tracks are replaced, so a running stream is stopped and restarted
                // around the change; setting the term while running therefore launches a new start
                // thread.
                searchTerm = value;

                bool restartRequred = IsRunning;
                if (restartRequred) { Stop(); }
                filteredStream.ClearTracks();
                filteredStream.AddTrack(searchTerm);
                if (restartRequred) { Start(); }

                OnPropertyChanged(nameof(SearchTerm));
                logger.Info("Changed Twitter search term to '" + SearchTerm + "'");
            }
        }

        private bool isRunning;
        public bool IsRunning
        {
            get => isRunning;
            set
            {
                if (value == isRunning) { return; }
                isRunning = value;
                OnPropertyChanged(nameof(IsRunning));
            }
        }
        private string drareRaRegistryKeyName = @"HKEY_CURRENT_USER\SOFTWARE\DrareRa\";
        /// <summary>
        /// Field initialisers run before the constructor body, so the stream exists before the
        /// tweet handler is attached and before SearchTerm can be set.
        /// </summary>
        private IFilteredStream filteredStream = Tweetinvi.Stream.CreateFilteredStream();
        private bool canConnectToTwitter = true;

        public TwitterQuerent()
        {
            loadCredentialsFromRegistry();
            filteredStream.MatchingTweetReceived += new EventHandler<MatchedTweetReceivedEventArgs>(filteredStream_MatchingTweetReceived);
        }

        /// <summary>
        /// First half of the sign-in: the caller must keep the returned context and pass it,
        /// together with the URL received at the callback, to CompleteAuthentication.
        /// </summary>
        public IAuthenticationContext GetAuthorisationContext()
        {
            const string callbackUrl = "https://callback.example/TwitterRegistrationSuccess";

            // Set up your credentials (https://apps.twitter.com)
            var appCredentials = new ConsumerCredentials("YOUR_CONSUMER_KEY", "YOUR_CONSUMER_SECRET");

            // Init the authentication process and return the related `AuthenticationContext`.
            return AuthFlow.InitAuthentication(appCredentials, callbackUrl);
        }

        public void CompleteAuthentication(string callbackUrl, IAuthenticationContext authenticationContext)
        {
            var userCredentials = ((ITwitterCredentials?)null); // Invalid User Credentials

            try
            {
                // On failure nothing is stored and HasCredentials drops to false.
                userCredentials = AuthFlow.CreateCredentialsFromCallbackURL(callbackUrl, authenticationContext);
            }
            catch (Exception ex)
            {
                logger.Warn(ex, "Exception completing Twitter authentication");
                HasCredentials = false;
                return;
            }


            
            // The new credentials become Tweetinvi's application credentials. Both token values
            // are stored under the application's registry key, which Registry.SetValue creates if
            // missing, so loadCredentialsFromRegistry can restore them in a later run.
            Auth.ApplicationCredentials = userCredentials;

            // Save credentials to registry
            Registry.SetValue(drareRaRegistryKeyName, "TwitterAccessToken", userCredentials.AccessToken);
            Registry.SetValue(drareRaRegistryKeyName, "TwitterAccessSecret", userCredentials.AccessTokenSecret);
            HasCredentials = true;
        }

        public void UpdateConnectionStatusInBackground()
        {
            // The flag is set on the calling thread. The probe and both property updates run on a
            // thread-pool thread, so their change notifications arrive off the UI thread.
            IsUpdatingConnectionStatus = true;
            Task.Run(() =>
            {
                CanConnectToTwitter = checkTwitterConnection();
                IsUpdatingConnectionStatus = false;
            });
        }

        private bool checkTwitterConnection()
        {
            // A one-result search: any tweet returned counts as reachable, and null or empty
            // counts as not.
            var result = Tweetinvi.Search.SearchTweets(new SearchTweetsParameters("Twitter")
            {
                MaximumNumberOfResults = 1,
            });

            return result != null && result.Any();
        }

        public void Start()
        {
            logger.Info("Starting Twitter query");
            // Order matters: reachability first, then credential validation, then IsRunning is set
            // before recent tweets load, because raiseTweetRecievedEvent drops tweets while
            // IsRunning is false.
            Thread twitterStreamThread = new Thread(() =>
            {
                try
                {
                    bool isTwitterAccessible = checkTwitterConnection();
                    if (!isTwitterAccessible)
                    {
                        CanConnectToTwitter = false;
                        return;
                    }
                    if (!validateCredentialsOnline())
                    {
                        HasCredentials = false;
                        return;
                    }
                    IsRunning = true;
                    loadRecentTweets();
                    startStream();
                }
                catch (Exception ex)
                {
                    logger.Warn("Error occured loading tweets " + ex);
                    // After stopping the stream the catch returns, but the finally block still
                    // runs.
                    Stop();
                    return;
                }
                finally
                {
                    // Runs whenever the thread leaves, whether by early return, exception or the
                    // stream call returning: IsRunning goes false and reachability is rechecked in
                    // the background.
                    IsRunning = false;
                    UpdateConnectionStatusInBackground();
                    logger.Debug("Exited Twitter stream thread");
                }

            });
            // A background thread does not keep the process alive at exit.
            twitterStreamThread.IsBackground = true;
            twitterStreamThread.Name = "Twitter stream thread";
            twitterStreamThread.IsBackground = true;
            twitterStreamThread.Start();
        }

        public void Stop()
        {
            logger.Info("Stopping Twitter query");
            // Only stops the stream; IsRunning is cleared by the start thread's finally block.
            filteredStream.StopStream();
        }

        private void loadRecentTweets()
        {
            logger.Info("Loading recent tweets with search term '" + SearchTerm + "'");
            // Fetches up to 20 recent matches for the URL-encoded term and passes each through the
            // same path as streamed tweets.
            var parameters = new SearchTweetsParameters(WebUtility.UrlEncode(SearchTerm));
            parameters.SearchType = SearchResultType.Recent;
            parameters.MaximumNumberOfResults = 20;
            var tweetsToDisplay = Tweetinvi.Search.SearchTweets(parameters);

            foreach (var tweet in tweetsToDisplay)
            {
                raiseTweetRecievedEvent(tweet);
            }
        }

        private void startStream()
        {
            logger.Info("Starting Twitter stream with search term '" + SearchTerm + "'");
            // The stream takes the credentials currently held by Tweetinvi's Auth.
            filteredStream.Credentials = Auth.Credentials;
            filteredStream.StartStreamMatchingAnyCondition();
        }

        private bool validateCredentialsOnline()
        {
            // Credentials count as valid when the current account's settings can be fetched.
            var accountSettings = Account.GetCurrentAccountSettings();
            return accountSettings != null;
        }

        private void loadCredentialsFromRegistry()
        {
            // GetValue returns the empty-string default when a value is missing and null when the
            // key is missing; in either case, for either value, HasCredentials stays false.
            string? accessTokenString = Registry.GetValue(drareRaRegistryKeyName, "TwitterAccessToken", "")?.ToString();
            string? accessSecretString = Registry.GetValue(drareRaRegistryKeyName, "TwitterAccessSecret", "")?.ToString();

            if (string.IsNullOrEmpty(accessTokenString)) { return; }
            if (string.IsNullOrEmpty(accessSecretString)) { return; }
            Auth.ApplicationCredentials = new TwitterCredentials("YOUR_CONSUMER_KEY", "YOUR_CONSUMER_SECRET", accessTokenString, accessSecretString);
            HasCredentials = true;
        }

        private void filteredStream_MatchingTweetReceived(object? sender, MatchedTweetReceivedEventArgs args)
        {
            raiseTweetRecievedEvent(args.Tweet);
        }

        private void raiseTweetRecievedEvent(ITweet tweet)
        {
            // The alert carries the tweet text, a default style, the Tweet content type and the
            // author's screen name.
            AlertDetails newTweetAlert = new AlertDetails(new AlertSettings(tweet.Text, new AlertStyle(), DataStructures.DisplaySettings.AlertContentType.Tweet, tweet.CreatedBy.ScreenName), 1);

            // Only the first media item is used, and only if it is a photo. Its URL becomes the
            // alert image, and the image is loaded into the image cache on a thread-pool thread so
            // it is ready when shown.
            if (tweet.Media?.Count > 0)
            {
                IMediaEntity? firstMedia = tweet.Media[0];
                if (firstMedia.MediaType == "photo")
                {
                    newTweetAlert.AlertSettings.Image = firstMedia.MediaURL;

                    Task.Run(() =>
                    {
                        ImageCache.GetBitmapSourceFromURL(firstMedia.MediaURL); // Store in image cache ready for use
                    });
                }
            }

            // Dispatcher.Invoke runs the handlers on the UI thread and blocks the calling stream
            // or start thread until they finish. IsRunning is read there, so tweets are dropped
            // once it is false. With no current Application, nothing is raised.
            Application.Current?.Dispatcher.Invoke(() =>
            {
                if (IsRunning)
                {
                    TweetRecieved?.Invoke(this, newTweetAlert);
                }
            });
        }

    }
}
