/*
 * Carries the previous and new selected time for TimePicker's bubbling SelectedTimeChanged routed
 * event.
 */
using System;
using System.Windows;

namespace DrareRa.Controls
{
    public class TimeSelectedChangedRoutedEventArgs : RoutedEventArgs
    {
        public TimeSpan NewTime { get; set; }
        public TimeSpan OldTime { get; set; }

        public TimeSelectedChangedRoutedEventArgs(RoutedEvent routedEvent) : base(routedEvent)
        {

        }
    }
}
