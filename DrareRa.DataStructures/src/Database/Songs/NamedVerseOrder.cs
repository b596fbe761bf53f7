/*
 * Holds an observable, optionally named sequence of verse descriptors, which can be flagged as a
 * song's default order and is rendered as a space-separated string.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using DrareRa.Core.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace DrareRa.DataStructures.Database.Songs;

public class NamedVerseOrder : ObservableObject
{
    string name;
    public bool IsDefault { get; set; }
    public string Name { get => name; set => SetProperty(ref name, value); }
    /// <summary>
    /// The setter is private, so outside code changes the order by editing this collection rather
    /// than replacing it.
    /// </summary>
    public RangeObservableCollection<VerseDescriptor> Order { get; private set; } = new();

    public NamedVerseOrder()
    {
    }

    public NamedVerseOrder(string name, IEnumerable<VerseDescriptor> initialOrder)
    {
        Name = name;
        Order = new(initialOrder);
    }

    public NamedVerseOrder(IEnumerable<VerseDescriptor> initialOrder, bool isDefault = false)
    {
        IsDefault = isDefault;
        Order = new(initialOrder);
    }

    /// <summary>
    /// Copies into the clone's own fresh collection, so reordering one Order leaves the other
    /// untouched; the descriptors are added without per-item cloning.
    /// </summary>
    public NamedVerseOrder DeepClone()
    {
        var output = new NamedVerseOrder
        {
            IsDefault = IsDefault,
            Name = Name,
        };

        output.Order.AddRange(Order);

        return output;
    }

    public override string ToString()
    {
        return string.Join(" ", Order.Select(verse => verse.ToString()));
    }

    public string ToString(VerseDescriptorFormat format)
    {
        return string.Join(" ", Order.Select(verse => verse.ToString(format)));
    }
}
