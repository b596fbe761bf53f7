/*
 * Holds user-facing messages in a queue and shows them one at a time. Adding to
 * Notifier.PendingNotifications fires its change handler, which starts display if nothing is live.
 * LiveNotificationIndex selects the shown entry, and LiveNotification is derived from it. An
 * eight-second DispatcherTimer moves past auto-closing entries without removing them, while a
 * button click moves the live entry out of the queue into a private history list.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DrareRa.Core.Utilities;
using NLog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace DrareRa.Model
{
    public class Notification
    {
        public NotificationType Type { get; set; }
        public string Message { get; set; }
        public Exception Exception { get; set; }
        public DateTime Time { get; set; }
        public bool AutoClose { get; set; }
        public string Note { get; set; }
        public List<NotificationButtonDescriptor> Buttons { get; } = [];

        /// <summary>
        /// Every notification starts as an auto-closing Info entry with one OK button whose Action
        /// is null, so clicking it only closes the notification.
        /// </summary>
        public Notification(string message)
        {
            Message = message;
            Time = DateTime.Now;
            AutoClose = true;
            Type = NotificationType.Info;
            this.Note = "";

            // default button
            Buttons.Add(new NotificationButtonDescriptor() { Text = "OK" });
        }

        /// <summary>
        /// Chains to the message constructor first, so an error notification ends up with two
        /// buttons, OK then Report, and the Error type; neither button gets an Action here.
        /// </summary>
        public Notification(string message, Exception exception)
            : this(message)
        {
            Exception = exception;
            Type = NotificationType.Error;

            Buttons.Add(new NotificationButtonDescriptor() { Text = "Report" });
        }
    }

    public class NotificationButtonDescriptor
    {
        public string Text { get; set; }
        public Action Action { get; set; }

        /// <summary>
        /// Builds a fresh command on every read and substitutes a no-op when Action is null, so a
        /// button without an Action still gets an executable command.
        /// </summary>
        public RelayCommand CallbackAsCommand
        {
            get { return new(Action ?? (() => { })); }
        }

    }

    public class Notifier : ObservableObject
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        public ObservableCollection<Notification> PendingNotifications { get; set; }
        private DispatcherTimer closeTimer;

        private bool notificationOpen = false;
        public bool NotificationOpen
        {
            get => notificationOpen;
            set
            {
                if (notificationOpen == value) { return; }
                notificationOpen = value;
                OnPropertyChanged("NotificationOpen");
            }
        }

        /// <summary>
        /// Returns null when the index is -1 or has run past the end; the rest of Notifier treats
        /// that as nothing being shown.
        /// </summary>
        public Notification? LiveNotification
        {
            get
            {
                return LiveNotificationIndex >= 0 && LiveNotificationIndex < PendingNotifications.Count ? PendingNotifications[LiveNotificationIndex] : null;
            }
        }

        private int liveNotificationIndex;
        public int LiveNotificationIndex
        {
            get => liveNotificationIndex;
            set
            {
                if (liveNotificationIndex.Equals(value))
                {
                    return;
                }

                // LiveNotification is computed from the index, so both change notifications must
                // be raised together for bindings to refresh.
                liveNotificationIndex = value;
                OnPropertyChanged("LiveNotificationIndex");
                OnPropertyChanged("LiveNotification");
            }
        }

        public bool NotificationTextIsFocused { get; set; }

        private List<Notification> historicNotifications;

        public Notifier()
        {
            PendingNotifications = new ObservableCollection<Notification>();
            this.historicNotifications = new List<Notification>();

            PendingNotifications.CollectionChanged += pendingNotifications_CollectionChanged;

            closeTimer = new DispatcherTimer();
            closeTimer.Tick += new EventHandler(progressToNextNotification);
            closeTimer.Interval = new TimeSpan(0, 0, 8);

            // -1 means no live notification; displayNextNotification advances from here to index
            // 0.
            LiveNotificationIndex = -1;
        }

        private void progressToNextNotification(object? sender, EventArgs e)
        {
            // While the user has focus in the text, the timer is left running, so the close is
            // retried on each eight-second tick.
            if (!NotificationTextIsFocused)
            {
                closeTimer.Stop();
                NotificationOpen = false;
                displayNextNotification();
            }
        }

        private void pendingNotifications_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (Notification n in e.NewItems!) { logger.Debug("Notification Added: " + n.Message); }
                if (LiveNotification == null)
                {
                    // Set one below the new item so that the +1 in displayNextNotification lands
                    // on it. For example, the first item added to an empty list has
                    // NewStartingIndex 0: the index stays -1, then advances to 0 and the item
                    // opens.
                    LiveNotificationIndex = e.NewStartingIndex - 1;
                    displayNextNotification();
                }
            }
        }

        private void displayNextNotification()
        {
            // Advances only if an entry exists after the current index. Otherwise the queue has
            // been walked through and the index resets to -1, so the next open starts again from
            // the first pending entry.
            if (PendingNotifications.Count - 1 > LiveNotificationIndex)
            {
                LiveNotificationIndex = (LiveNotificationIndex + 1).Clamp(0, PendingNotifications.Count - 1);
                if (LiveNotification != null && LiveNotification.AutoClose)
                {
                    closeTimer.Start();
                }
                NotificationOpen = true;
                logger.Info("Notification displayed {notificationMessage}", LiveNotification?.Message);
            }
            else
            {
                LiveNotificationIndex = -1;
            }
        }

        public void OnNotificationClosed()
        {
            displayNextNotification();
        }

        public ICommand OpenNotificationsCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Toggles the panel. When closed, it shows the entry after the current index,
                    // which after a reset is the first pending one. When open, it hides the panel
                    // and stops the auto-close timer without removing anything.
                    if (!NotificationOpen)
                    {
                        displayNextNotification();
                    }
                    else
                    {
                        NotificationOpen = false;
                        closeTimer.Stop();
                    }
                });
            }
        }

        public RelayCommand<NotificationButtonDescriptor> ButtonClickedCommand
        {
            get
            {
                // The button's Action runs before the live notification is removed, so an Action
                // that reads LiveNotification still sees it.
                return new RelayCommand<NotificationButtonDescriptor>((NotificationButtonDescriptor? buttonDescriptor) =>
                {
                    logger.Info("Notification button clicked {notificationButton}", buttonDescriptor?.Text);
                    buttonDescriptor?.Action?.Invoke();

                    CloseNotification();
                });
            }
        }

        private void CloseNotification()
        {
            closeTimer.Stop();
            NotificationOpen = false;

            var notification = LiveNotification;
            if (notification != null)
            {
                // The change handler ignores the Remove event. Decrementing the index makes the
                // following advance land on the item that slid into the removed slot. For example,
                // with [A, B, C] and B live at 1, removal leaves [A, C] and index 0, and
                // displayNextNotification then shows C at 1.
                PendingNotifications.Remove(notification);
                LiveNotificationIndex--;
                this.historicNotifications.Add(notification);
            }

            displayNextNotification();
        }


    }
}
