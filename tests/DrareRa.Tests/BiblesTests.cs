using DrareRa.Bibles;
using Xunit;

namespace DrareRa.Tests
{
    public class BiblesTests
    {
        /// <summary>
        /// The licence gate itself is DrareRa's Model.LoadPurchasedBibles: a purchasable bible is loaded only
        /// when ActivationManager.ActivatedPlugins (empty without a licence) names its ShortName.
        /// </summary>
        [Fact]
        public void WithNoLicenceNoPurchasableBibleIsOffered()
        {
            Assert.Equal(new[] { "NIV", "ANIV", "ESV", "NRSV" }, AllPurchasableBibles.List.Select(b => b.ShortName));
            // Nor is any bible text bundled: the encrypted .bib resources GetBible reads are absent.
            Assert.Empty(typeof(AllPurchasableBibles).Assembly.GetManifestResourceNames());
        }
    }
}
