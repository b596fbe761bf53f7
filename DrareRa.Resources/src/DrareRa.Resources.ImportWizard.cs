/*
 * Supplies localized labels, under Export_ and Import_ key prefixes, from the embedded resource
 * set named DrareRa.Resources.ImportWizard. Each property passes its key and the static
 * resourceCulture to a ResourceManager that is built on first use and then reused. Setting Culture
 * changes the text of every later read from this class, and leaving it null defers to the thread's
 * CurrentUICulture.
 */
namespace DrareRa.Resources {
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ImportWizard {
        
        /// <summary>
        /// Cached manager for this class alone. Its base name differs from the other resource
        /// classes, so each class keeps its own instance.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// This culture is independent of the Culture fields in the other resource classes, so
        /// changing one leaves lookups here unaffected.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ImportWizard() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match this assembly's embedded .resources manifest name;
                    // otherwise lookups throw MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DrareRa.Resources.ImportWizard", typeof(ImportWizard).Assembly);
                    resourceMan = temp;
                }
                // Later reads return the stored instance, so construction happens only once.
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                // Applies from the next property read, since no string is cached; null restores
                // thread-culture lookup.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Export_ group of five keys. Each read searches the specific culture, then its neutral
        /// parent, then the neutral resources.
        /// </summary>
        public static string Export_ExportOptions {
            get {
                return ResourceManager.GetString("Export_ExportOptions", resourceCulture);
            }
        }
        
        public static string Export_FontSize {
            get {
                return ResourceManager.GetString("Export_FontSize", resourceCulture);
            }
        }
        
        public static string Export_FullItems {
            get {
                return ResourceManager.GetString("Export_FullItems", resourceCulture);
            }
        }
        
        public static string Export_SongCopyright {
            get {
                return ResourceManager.GetString("Export_SongCopyright", resourceCulture);
            }
        }
        
        public static string Export_VerseNums {
            get {
                return ResourceManager.GetString("Export_VerseNums", resourceCulture);
            }
        }
        
        /// <summary>
        /// Import_ group of seven keys, matched case-sensitively against the resource entries.
        /// </summary>
        public static string Import_AddedSong {
            get {
                return ResourceManager.GetString("Import_AddedSong", resourceCulture);
            }
        }
        
        public static string Import_AddFiles {
            get {
                return ResourceManager.GetString("Import_AddFiles", resourceCulture);
            }
        }
        
        public static string Import_DeleteFiles {
            get {
                return ResourceManager.GetString("Import_DeleteFiles", resourceCulture);
            }
        }
        
        public static string Import_SelectFiles {
            get {
                return ResourceManager.GetString("Import_SelectFiles", resourceCulture);
            }
        }
        
        public static string Import_SelectFormat {
            get {
                return ResourceManager.GetString("Import_SelectFormat", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every getter here, this returns null if no culture in the fallback chain holds the
        /// key.
        /// </summary>
        public static string Import_SongAddedFailed {
            get {
                return ResourceManager.GetString("Import_SongAddedFailed", resourceCulture);
            }
        }
        
        public static string Import_StartImport {
            get {
                return ResourceManager.GetString("Import_StartImport", resourceCulture);
            }
        }
    }
}
