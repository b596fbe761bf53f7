/*
 * Event data for an edit to a database item: its index string, the kind of edit, and an optional
 * new index that stays null unless assigned.
 */
using System;

namespace DrareRa.DataStructures
{
    public class DatabaseItemEventArgs : EventArgs
    {
        public string ItemIndex { get; set; }
        public EditEventType EventType { get; set; }
        public string NewIndex { get; set; }

        public DatabaseItemEventArgs(string itemIndex, EditEventType type)
        {
            ItemIndex = itemIndex;
            EventType = type;
        }
    }
}
