/*
 * Declares the handler signature for events carrying TimeSelectedChangedRoutedEventArgs.
 */
using System.Windows;

namespace DrareRa.Controls
{
    public delegate void TimeSelectedChangedEventHandler(object sender, TimeSelectedChangedRoutedEventArgs e);
}
