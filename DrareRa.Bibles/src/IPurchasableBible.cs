/*
 * Every purchasable translation implements this contract: display names, a store link, its legal
 * statements, and GetBible to load the text.
 */
using DrareRa.DataStructures.Database;
using System.Collections.Generic;

namespace DrareRa.Bibles
{
    public interface IPurchasableBible
    {
        string LongName { get; }
        string ShortName { get; }
        string PurchaseLink { get; }
        Bible GetBible();
        IEnumerable<DisplayStatement> GetStatements();
    }
}
