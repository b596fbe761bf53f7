// Stand-in for the Infralution WPF localization library (not served on NuGet), written from its callers.

namespace Infralution.Localization.Wpf
{
    /// <summary>
    /// Keeps weak references to the markup extensions of one kind so their targets can all be
    /// refreshed, for example after the interface culture changes.
    /// </summary>
    public class MarkupExtensionManager
    {
        readonly List<WeakReference> extensions = new List<WeakReference>();
        readonly int cleanupInterval;
        int registrationsSinceCleanup;

        /// <summary>
        /// Creates a manager that drops collected or target-less extensions after every
        /// <paramref name="cleanupInterval"/> registrations.
        /// </summary>
        public MarkupExtensionManager(int cleanupInterval)
        {
            this.cleanupInterval = cleanupInterval;
        }

        /// <summary>
        /// Asks each live extension to set its targets to its current value.
        /// </summary>
        public void UpdateAllTargets()
        {
            ManagedMarkupExtension[] live;
            lock (extensions)
            {
                live = extensions.Select(w => w.Target as ManagedMarkupExtension).Where(e => e != null).ToArray();
            }
            foreach (var extension in live)
                extension.UpdateTargets();
        }

        internal void RegisterExtension(ManagedMarkupExtension extension)
        {
            lock (extensions)
            {
                if (++registrationsSinceCleanup >= cleanupInterval)
                {
                    extensions.RemoveAll(w => !(w.Target is ManagedMarkupExtension e) || !e.IsTargetAlive);
                    registrationsSinceCleanup = 0;
                }
                extensions.Add(new WeakReference(extension));
            }
        }
    }
}
