/*
 * Names the kinds of edit an event can report: update, rename, add or delete.
 */
namespace DrareRa.DataStructures
{
    public enum EditEventType
    {
        Update,
        Rename,
        Add,
        Delete
    }
}
