/*
 * Declares the handler signature for events that carry LiveChangedEventArgs, receiving the sender
 * and those arguments.
 */
using DrareRa.DataStructures.DisplaySettings;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;


namespace DrareRa.Controls
{
    public delegate void LiveChangedEventHandler(object sender, LiveChangedEventArgs e);
	
}
