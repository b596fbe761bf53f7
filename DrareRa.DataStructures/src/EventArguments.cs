/*
 * Declares the handler signatures for the program's events; each delegate returns nothing and
 * receives the sender plus an argument object.
 */
using System;

namespace DrareRa.DataStructures
{
    public delegate void viewClosedHandler(Object sender, EventArgs e);

    public delegate void EventTriggerHandler(Object sender, EventArgs e);

    public delegate void ItemEventHandler(Object sender, ServiceItemEventArgs e);

    public delegate void SongEventHandler(Object sender, SongEventArgs e);

    public delegate void DisplayVerseHandler(Object sender, VerseEventArgs e);
}
