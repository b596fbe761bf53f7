// Stand-in for the Infralution WPF localization library (not served on NuGet), written from its callers.
using System.Windows;
using System.Windows.Markup;

namespace Infralution.Localization.Wpf
{
    /// <summary>
    /// A markup extension whose targets a <see cref="MarkupExtensionManager"/> can refresh: it
    /// remembers the objects and properties it was applied to and sets them again on request.
    /// </summary>
    public abstract class ManagedMarkupExtension : MarkupExtension
    {
        readonly MarkupExtensionManager manager;
        readonly List<WeakReference> targetObjects = new List<WeakReference>();
        readonly List<WeakReference> targetProperties = new List<WeakReference>();
        bool registered;

        protected ManagedMarkupExtension(MarkupExtensionManager manager)
        {
            this.manager = manager ?? throw new ArgumentNullException(nameof(manager));
        }

        /// <summary>
        /// Records the target, registers with the manager and returns the current value. Inside a
        /// template the target is not yet a DependencyObject, so the extension itself is returned to
        /// be evaluated again for each instance.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (serviceProvider?.GetService(typeof(IProvideValueTarget)) is IProvideValueTarget target)
            {
                if (target.TargetObject != null && !(target.TargetObject is DependencyObject) && target.TargetProperty is DependencyProperty)
                    return this;
                if (target.TargetObject is DependencyObject && target.TargetProperty is DependencyProperty)
                {
                    lock (targetObjects)
                    {
                        targetObjects.Add(new WeakReference(target.TargetObject));
                        targetProperties.Add(new WeakReference(target.TargetProperty));
                    }
                    if (!registered)
                    {
                        registered = true;
                        manager.RegisterExtension(this);
                    }
                }
            }
            return GetValue();
        }

        /// <summary>
        /// True while at least one target object has not been collected.
        /// </summary>
        public bool IsTargetAlive
        {
            get
            {
                lock (targetObjects)
                    return targetObjects.Any(w => w.IsAlive);
            }
        }

        /// <summary>
        /// Sets every live target property to the current value, on the target's own thread.
        /// </summary>
        public void UpdateTargets()
        {
            var pairs = new List<KeyValuePair<DependencyObject, DependencyProperty>>();
            lock (targetObjects)
            {
                for (int i = 0; i < targetObjects.Count; i++)
                {
                    if (targetObjects[i].Target is DependencyObject obj && targetProperties[i].Target is DependencyProperty dp)
                        pairs.Add(new KeyValuePair<DependencyObject, DependencyProperty>(obj, dp));
                }
            }
            foreach (var pair in pairs)
            {
                if (pair.Key.CheckAccess())
                    pair.Key.SetValue(pair.Value, GetValue());
                else
                    pair.Key.Dispatcher.Invoke(new Action(() => pair.Key.SetValue(pair.Value, GetValue())));
            }
        }

        /// <summary>
        /// The value to give the targets now.
        /// </summary>
        protected abstract object GetValue();
    }
}
