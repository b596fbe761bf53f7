/*
 * WPF markup extension that yields an XmlLanguage for the current CultureManager UI culture; every
 * instance shares one static manager, so UpdateAllTargets acts on them together.
 */
using System.Windows.Markup;
using Infralution.Localization.Wpf;

namespace DrareRa.Languages {

    [MarkupExtensionReturnType(typeof(XmlLanguage))]
    public class UICultureExtension : ManagedMarkupExtension {

        public UICultureExtension() : base(_markupManager) {
        }

        protected override object GetValue() {
            // Turns the UI culture's IETF tag, such as en-US, into the XmlLanguage value WPF
            // expects.
            return XmlLanguage.GetLanguage(CultureManager.UICulture.IetfLanguageTag);
        }

        public static MarkupExtensionManager MarkupManager {
            get {
                return _markupManager;
            }
        }

        static MarkupExtensionManager _markupManager = new MarkupExtensionManager(2);
        /// <summary>
        /// Acts through the shared manager, reaching targets of all instances.
        /// </summary>
        public static void UpdateAllTargets() {
            _markupManager.UpdateAllTargets();
        }

    }
}
