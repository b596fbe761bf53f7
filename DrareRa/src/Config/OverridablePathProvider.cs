/*
 * Lets the storage folder, temp folder and default database location each be replaced by a path
 * given at construction. Each overridden property returns its stored path when it is neither null
 * nor empty, and otherwise falls back to the base provider's value. An instance built with no
 * arguments therefore behaves exactly like the base provider.
 */
using DrareRa.Core.Config;

namespace DrareRa.Config
{
    /// <summary>
    /// Extends the default path provider with a command line enabled option to use customised
    /// settings and database locations
    /// </summary>
    public class OverridablePathProvider : PathProvider
    {
        private string overridingStorageFolder;
        private string overridingTempFolder;
        private string overridingDefaultDatabaseLocation;

        /// <summary>
        /// Every argument defaults to an empty string, so a caller passes only the paths it wants
        /// to replace. A null or empty argument leaves that location to the base class.
        /// </summary>
        public OverridablePathProvider(string overridingStorageFolder = "", string overridingTempFolder = "", string overridingDefaultDatabaseLocation = "")
        {
            this.overridingStorageFolder = overridingStorageFolder;
            this.overridingTempFolder = overridingTempFolder;
            this.overridingDefaultDatabaseLocation = overridingDefaultDatabaseLocation;
        }

        public override string StorageFolder
        {
            get
            {
                if (!string.IsNullOrEmpty(this.overridingStorageFolder))
                    return this.overridingStorageFolder;

                return base.StorageFolder;
            }
        }

        public override string TempFolder
        {
            get
            {
                if (!string.IsNullOrEmpty(this.overridingTempFolder))
                    return this.overridingTempFolder;

                return base.TempFolder;
            }
        }

        public override string DefaultDatabaseLocation
        {
            get
            {
                if (!string.IsNullOrEmpty(this.overridingDefaultDatabaseLocation))
                    return this.overridingDefaultDatabaseLocation;

                return base.DefaultDatabaseLocation;
            }
        }
    }
}
