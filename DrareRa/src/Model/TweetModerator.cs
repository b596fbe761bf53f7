/*
 * Holds incoming tweets for approval before they are shown. While IsActive is true, each tweet
 * from TwitterQuerent waits in UnmoderatedTweets until ApproveTweet raises TweetAccepted or
 * RejectTweet drops it. While it is false, tweets go straight to TweetAccepted.
 */
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using Tweetinvi;

namespace DrareRa.Model
{
    public class TweetModerator : INotifyPropertyChanged
    {
        public ObservableCollection<AlertDetails> UnmoderatedTweets { get; private set; } = new ObservableCollection<AlertDetails>();
        private bool isActive = true;

        public bool IsActive
        { 
            get { return isActive; }
            set 
            { 
                // Raises the change event even when the value is unchanged; switching moderation
                // off does not release tweets already waiting.
                isActive = value;
                RaisePropertyChangedEvent("IsActive");
            }
        }

        public event EventHandler<AlertDetails>? TweetAccepted;

        public TweetModerator(TwitterQuerent twitterQuerent)
        {
            twitterQuerent.TweetRecieved += TwitterQuerent_TweetRecieved;
        }

        private void TwitterQuerent_TweetRecieved(object? sender, AlertDetails tweet)
        {
            if (IsActive)
            {
                UnmoderatedTweets.Add(tweet);
            }
            else
            {
                TweetAccepted?.Invoke(this, tweet);
            }

        }

        public void ApproveTweet(AlertDetails tweet)
        {
            // Removing first means the tweet is no longer listed by the time TweetAccepted
            // handlers run.
            UnmoderatedTweets.Remove(tweet);
            TweetAccepted?.Invoke(this, tweet);
        }

        public void RejectTweet(AlertDetails tweet)
        {
            UnmoderatedTweets.Remove(tweet);
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        protected void RaisePropertyChangedEvent(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
