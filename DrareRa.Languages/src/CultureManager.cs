/*
 * Holds the application's UI culture for WPF localization, lazily seeded from the current thread's
 * UI culture. Setting a new culture assigns it to the current thread, optionally copies it into
 * the thread's formatting culture, calls UpdateAllTargets on UICultureExtension and ResxExtension,
 * then raises UICultureChanged.
 */
using System;
using System.Globalization;
using System.Threading;
using Infralution.Localization.Wpf;

namespace DrareRa.Languages
{
    public static class CultureManager
    {
        static CultureInfo? uiCulture;

        public static CultureInfo UICulture
        {
            get => uiCulture ??= Thread.CurrentThread.CurrentUICulture;

            set
            {
                // Comparing against the getter rather than the field seeds the cache first, so
                // assigning the thread's existing culture does nothing and raises no event.
                if (value == UICulture) return;

                uiCulture = value;

                Thread.CurrentThread.CurrentUICulture = value;

                if (SynchronizeThreadCulture)
                    SetThreadCulture(value);

                UICultureExtension.UpdateAllTargets();
                ResxExtension.UpdateAllTargets();

                UICultureChanged?.Invoke(null, EventArgs.Empty);
            }
        }


        static bool synchronizeThreadCulture = true;
        public static bool SynchronizeThreadCulture
        {
            get => synchronizeThreadCulture;
            set
            {
                synchronizeThreadCulture = value;

                // Turning sync on applies the current UI culture at once; turning it off leaves
                // the thread culture unchanged.
                if (value)
                    SetThreadCulture(UICulture);
            }
        }

        private static void SetThreadCulture(CultureInfo value)
        {
            // A neutral culture is replaced by a specific one created from its name before it
            // becomes the thread's formatting culture.
            Thread.CurrentThread.CurrentCulture = value.IsNeutralCulture ? CultureInfo.CreateSpecificCulture(value.Name) : value;
        }


        public static event EventHandler? UICultureChanged;
    }

}
