using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace DrareRa.Resources
{
    public class CultureNames
    {
        private String cultureName;
        private String nativeName;

        #region Properties
        public String CultureName { get { return cultureName; } }
        public String NativeName { get { return nativeName; } }
        #endregion

        #region Constructors
        public CultureNames(String name, String nativeName)
        {
            this.cultureName = name;
            this.nativeName = nativeName;
        }
        #endregion

        /// <summary>
        /// Gets a list of the available Cultures by
        /// looking for resource DLLs in the executing assembly's directory.
        /// </summary>
        /// <returns>ReadOnlyCollection of CultureInfo</returns>
        public static ReadOnlyCollection<CultureInfo> GetAvailableCultures()
        {
            return GetAvailableCultures(Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Gets a list of the available Cultures by
        /// looking for resource DLLs in the specified assembly's directory.
        /// </summary>
        /// <returns>ReadOnlyCollection of CultureInfo</returns>
        public static ReadOnlyCollection<CultureInfo> GetAvailableCultures(Assembly asm)
        {
            List<CultureInfo> result = new List<CultureInfo>();

            // Satellite folders are searched next to the assembly file, not the working directory.
            string rootLocalFolder = Path.GetDirectoryName(asm.Location);
            string assemblyname = asm.GetName().Name;

            //Add en-US
            CultureInfo ci = new CultureInfo("en-US");
            // en-US is always listed first, since the neutral resources live in the main assembly
            // and have no satellite folder; an en-US folder would add it a second time.
            result.Add(ci);

            List<string> dirs = new List<string>(Directory.GetDirectories(rootLocalFolder));
            foreach (string dir in dirs)
            {
                DirectoryInfo di = new DirectoryInfo(dir);

                // Only subfolders holding a satellite assembly named after this assembly count as
                // installed languages; other subfolders are skipped.
                if (di.GetFiles(assemblyname + ".resources.dll").Length > 0)
                {
                    try
                    {
                        // The folder name is read as a culture name, so a folder named "de-DE"
                        // yields German (Germany); a name that is not a valid culture throws
                        // ArgumentException and the folder is ignored.
                        CultureInfo info = CultureInfo.GetCultureInfo(di.Name);
                        if (info != null)
                        {
                            result.Add(info);
                        }
                    }
                    catch (ArgumentException)
                    { }
                }
            }
            return result.AsReadOnly();
        }
    }
}
