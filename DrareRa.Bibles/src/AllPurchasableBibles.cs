/*
 * Offers one shared list with one instance of each of the four purchasable translations, in NIV,
 * ANIV, ESV, NRSV order.
 */
using System.Collections.Generic;

namespace DrareRa.Bibles
{
    public static class AllPurchasableBibles
    {
        public static List<IPurchasableBible> List { get; private set; } = new List<IPurchasableBible>()
        {
            new NIVBible(),
            new ANIVBible(),
            new ESVBible(),
            new NRSVBible()
        };
    }
}
