// Stand-in for the Infralution WPF localization library (not served on NuGet), written from its callers.
namespace Infralution.Localization.Wpf
{
    /// <summary>
    /// Only the static refresh that CultureManager calls. No XAML here uses a Resx markup
    /// extension, so none is provided; resource extensions would register with <see cref="MarkupManager"/>.
    /// </summary>
    public static class ResxExtension
    {
        static readonly MarkupExtensionManager markupManager = new MarkupExtensionManager(40);

        public static MarkupExtensionManager MarkupManager => markupManager;

        /// <summary>
        /// Refreshes every target of the Resx extensions, e.g. after the UI culture changes.
        /// </summary>
        public static void UpdateAllTargets()
        {
            markupManager.UpdateAllTargets();
        }
    }
}
