/*
 * Supplies localized display strings, looked up by fixed keys, from the embedded resource set
 * named DrareRa.Resources.Enums. Every string property calls the shared ResourceManager getter,
 * which builds the manager on first use and then reuses it. Each lookup passes the static
 * resourceCulture as the culture, so setting Culture changes the language of every later read from
 * this class. Leaving it null lets the calling thread's CurrentUICulture decide. Each key joins a
 * group prefix and a member name with an underscore and is spelled exactly like its property.
 */
namespace DrareRa.Resources {
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Enums {
        
        /// <summary>
        /// Cached manager shared by all lookups in this class. It stays null until the
        /// ResourceManager getter first runs and is never reset, so one instance serves the rest of
        /// the process.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture passed to every GetString call. It is null by default, and then ResourceManager
        /// uses the current thread's CurrentUICulture at the moment of each lookup. Because the
        /// field is static, one assignment affects lookups on all threads.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// All members are static, so the class needs no instances. The internal constructor stops
        /// code in other assemblies from creating one, and the attribute silences the analysis
        /// warning that it is never called.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Enums() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            // Lazy creation: the manager is built on the first read and stored, so the resource
            // metadata is only touched once something is actually looked up.
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the manifest name of the embedded .resources file
                    // in this class's assembly. If no resources are found under it, lookups throw
                    // MissingManifestResourceException rather than returning null. Satellite
                    // assemblies for other cultures are located relative to this same assembly.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DrareRa.Resources.Enums", typeof(Enums).Assembly);
                    resourceMan = temp;
                }
                // Later reads skip construction and return the stored instance, which also keeps
                // the manager's own per-culture resource set cache alive between lookups.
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
                // Returns whatever was last assigned, or null if nothing has been, in which case
                // lookups follow CurrentUICulture.
                return resourceCulture;
            }
            set {
                // Takes effect on the next property read, because no string is cached here and
                // each getter asks the ResourceManager again. Assigning null restores the
                // thread-culture behaviour.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Each getter does a fresh lookup by key. For example, with Culture set to fr-FR the
        /// manager tries the fr-FR resources, then fr, then the neutral resources, and returns the
        /// first match. If no level holds the key, it returns null.
        /// </summary>
        public static string AlertColour_BlackTie {
            get {
                // Keys are matched case-sensitively, because IgnoreCase keeps its default of
                // false, so this literal must equal the resource entry exactly.
                return ResourceManager.GetString("AlertColour_BlackTie", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key literal repeats the property name as written. Renaming only the property or only
        /// the resource entry makes this return null instead of text.
        /// </summary>
        public static string AlertColour_BlueBuletin {
            get {
                return ResourceManager.GetString("AlertColour_BlueBuletin", resourceCulture);
            }
        }
        
        public static string AlertColour_MorningSunrise {
            get {
                return ResourceManager.GetString("AlertColour_MorningSunrise", resourceCulture);
            }
        }
        
        public static string AlertColour_RedLetter {
            get {
                return ResourceManager.GetString("AlertColour_RedLetter", resourceCulture);
            }
        }
        
        /// <summary>
        /// Start of the AlertSettings group of four keys. As elsewhere, the returned text may
        /// differ per culture while the key stays fixed.
        /// </summary>
        public static string AlertSettings_Banner {
            get {
                return ResourceManager.GetString("AlertSettings_Banner", resourceCulture);
            }
        }
        
        public static string AlertSettings_Flag {
            get {
                return ResourceManager.GetString("AlertSettings_Flag", resourceCulture);
            }
        }
        
        public static string AlertSettings_NewsTicker {
            get {
                return ResourceManager.GetString("AlertSettings_NewsTicker", resourceCulture);
            }
        }
        
        public static string AlertSettings_Toaster {
            get {
                return ResourceManager.GetString("AlertSettings_Toaster", resourceCulture);
            }
        }
        
        /// <summary>
        /// AuthorType group of four keys. Each is read independently, so a translation that lacks
        /// just one key falls back to the neutral text for that key only.
        /// </summary>
        public static string AuthorType_General {
            get {
                return ResourceManager.GetString("AuthorType_General", resourceCulture);
            }
        }
        
        public static string AuthorType_Music {
            get {
                return ResourceManager.GetString("AuthorType_Music", resourceCulture);
            }
        }
        
        public static string AuthorType_Translation {
            get {
                return ResourceManager.GetString("AuthorType_Translation", resourceCulture);
            }
        }
        
        public static string AuthorType_Words {
            get {
                return ResourceManager.GetString("AuthorType_Words", resourceCulture);
            }
        }
        
        /// <summary>
        /// BasherModes group of five keys. The prefix is only a naming convention inside the
        /// resource table and plays no part in how the lookup runs.
        /// </summary>
        public static string BasherModes_Alert {
            get {
                return ResourceManager.GetString("BasherModes_Alert", resourceCulture);
            }
        }
        
        public static string BasherModes_Bible {
            get {
                return ResourceManager.GetString("BasherModes_Bible", resourceCulture);
            }
        }
        
        public static string BasherModes_Default {
            get {
                return ResourceManager.GetString("BasherModes_Default", resourceCulture);
            }
        }
        
        public static string BasherModes_Note {
            get {
                return ResourceManager.GetString("BasherModes_Note", resourceCulture);
            }
        }
        
        public static string BasherModes_StageAlert {
            get {
                return ResourceManager.GetString("BasherModes_StageAlert", resourceCulture);
            }
        }
        
        /// <summary>
        /// BasicTransitionType group of ten keys, from Cover to Zoom. The values are localized text
        /// that changes with Culture, so they cannot serve as stable identifiers for comparison.
        /// </summary>
        public static string BasicTransitionType_Cover {
            get {
                return ResourceManager.GetString("BasicTransitionType_Cover", resourceCulture);
            }
        }
        
        public static string BasicTransitionType_Fade {
            get {
                return ResourceManager.GetString("BasicTransitionType_Fade", resourceCulture);
            }
        }
        
        public static string BasicTransitionType_Flip {
            get {
                return ResourceManager.GetString("BasicTransitionType_Flip", resourceCulture);
            }
        }
        
        public static string BasicTransitionType_None {
            get {
                return ResourceManager.GetString("BasicTransitionType_None", resourceCulture);
            }
        }
        
        public static string BasicTransitionType_Push {
            get {
                return ResourceManager.GetString("BasicTransitionType_Push", resourceCulture);
            }
        }
        
        public static string BasicTransitionType_Random {
            get {
                return ResourceManager.GetString("BasicTransitionType_Random", resourceCulture);
            }
        }
        
        public static string BasicTransitionType_Split {
            get {
                return ResourceManager.GetString("BasicTransitionType_Split", resourceCulture);
            }
        }
        
        public static string BasicTransitionType_Uncover {
            get {
                return ResourceManager.GetString("BasicTransitionType_Uncover", resourceCulture);
            }
        }
        
        public static string BasicTransitionType_Wipe {
            get {
                return ResourceManager.GetString("BasicTransitionType_Wipe", resourceCulture);
            }
        }
        
        public static string BasicTransitionType_Zoom {
            get {
                return ResourceManager.GetString("BasicTransitionType_Zoom", resourceCulture);
            }
        }
        
        /// <summary>
        /// ExportCopyrightPosition group of three keys. The None entry is an ordinary key with its
        /// own text, like Top and Bottom.
        /// </summary>
        public static string ExportCopyrightPosition_Bottom {
            get {
                return ResourceManager.GetString("ExportCopyrightPosition_Bottom", resourceCulture);
            }
        }
        
        public static string ExportCopyrightPosition_None {
            get {
                return ResourceManager.GetString("ExportCopyrightPosition_None", resourceCulture);
            }
        }
        
        public static string ExportCopyrightPosition_Top {
            get {
                return ResourceManager.GetString("ExportCopyrightPosition_Top", resourceCulture);
            }
        }
        
        /// <summary>
        /// GradientType group of two keys. A null result means the key is absent from every culture
        /// in the fallback chain, not that the manager failed to load.
        /// </summary>
        public static string GradientType_Linear {
            get {
                return ResourceManager.GetString("GradientType_Linear", resourceCulture);
            }
        }
        
        public static string GradientType_Radial {
            get {
                return ResourceManager.GetString("GradientType_Radial", resourceCulture);
            }
        }

        /// <summary>
        /// ImageFillType group of four keys, each resolved through the same cached manager and the
        /// same Culture as every other property here.
        /// </summary>
        public static string ImageFillType_Center {
            get {
                return ResourceManager.GetString("ImageFillType_Center", resourceCulture);
            }
        }
        
        public static string ImageFillType_CropFill {
            get {
                return ResourceManager.GetString("ImageFillType_CropFill", resourceCulture);
            }
        }
        
        public static string ImageFillType_ScaleFit {
            get {
                return ResourceManager.GetString("ImageFillType_ScaleFit", resourceCulture);
            }
        }
        
        public static string ImageFillType_StretchFill {
            get {
                return ResourceManager.GetString("ImageFillType_StretchFill", resourceCulture);
            }
        }
        
        /// <summary>
        /// ImageSetOrder group of three keys.
        /// </summary>
        public static string ImageSetOrder_Alphabetical {
            get {
                return ResourceManager.GetString("ImageSetOrder_Alphabetical", resourceCulture);
            }
        }
        
        public static string ImageSetOrder_LastCreated {
            get {
                return ResourceManager.GetString("ImageSetOrder_LastCreated", resourceCulture);
            }
        }
        
        public static string ImageSetOrder_LastModified {
            get {
                return ResourceManager.GetString("ImageSetOrder_LastModified", resourceCulture);
            }
        }
        
        /// <summary>
        /// LicenceType group of two keys; the key text, including its upper-case part, must match
        /// the resource entry exactly.
        /// </summary>
        public static string LicenceType_CCLI {
            get {
                return ResourceManager.GetString("LicenceType_CCLI", resourceCulture);
            }
        }
        
        public static string LicenceType_None {
            get {
                return ResourceManager.GetString("LicenceType_None", resourceCulture);
            }
        }
        
        /// <summary>
        /// PassageName group of three keys.
        /// </summary>
        public static string PassageName_Current {
            get {
                return ResourceManager.GetString("PassageName_Current", resourceCulture);
            }
        }
        
        public static string PassageName_None {
            get {
                return ResourceManager.GetString("PassageName_None", resourceCulture);
            }
        }
        
        public static string PassageName_Whole {
            get {
                return ResourceManager.GetString("PassageName_Whole", resourceCulture);
            }
        }
        
        /// <summary>
        /// PassageNamePosition group of three keys. PassageName_None and PassageNamePosition_After
        /// share a leading word but are distinct keys, because the whole string is matched.
        /// </summary>
        public static string PassageNamePosition_After {
            get {
                return ResourceManager.GetString("PassageNamePosition_After", resourceCulture);
            }
        }
        
        public static string PassageNamePosition_Before {
            get {
                return ResourceManager.GetString("PassageNamePosition_Before", resourceCulture);
            }
        }
        
        public static string PassageNamePosition_Bottom {
            get {
                return ResourceManager.GetString("PassageNamePosition_Bottom", resourceCulture);
            }
        }
        
        /// <summary>
        /// SongSearchOptions group of five keys.
        /// </summary>
        public static string SongSearchOptions_Authors {
            get {
                return ResourceManager.GetString("SongSearchOptions_Authors", resourceCulture);
            }
        }
        
        public static string SongSearchOptions_Lyrics {
            get {
                return ResourceManager.GetString("SongSearchOptions_Lyrics", resourceCulture);
            }
        }
        
        public static string SongSearchOptions_Songbooks {
            get {
                return ResourceManager.GetString("SongSearchOptions_Songbooks", resourceCulture);
            }
        }
        
        public static string SongSearchOptions_Themes {
            get {
                return ResourceManager.GetString("SongSearchOptions_Themes", resourceCulture);
            }
        }
        
        public static string SongSearchOptions_Titles {
            get {
                return ResourceManager.GetString("SongSearchOptions_Titles", resourceCulture);
            }
        }
        
        /// <summary>
        /// TimeType group of two keys.
        /// </summary>
        public static string TimeType_Clock {
            get {
                return ResourceManager.GetString("TimeType_Clock", resourceCulture);
            }
        }
        
        public static string TimeType_Timer {
            get {
                return ResourceManager.GetString("TimeType_Timer", resourceCulture);
            }
        }
        
        /// <summary>
        /// TransitionLevel group of three keys.
        /// </summary>
        public static string TransitionLevel_All {
            get {
                return ResourceManager.GetString("TransitionLevel_All", resourceCulture);
            }
        }
        
        public static string TransitionLevel_Background {
            get {
                return ResourceManager.GetString("TransitionLevel_Background", resourceCulture);
            }
        }
        
        public static string TransitionLevel_Foreground {
            get {
                return ResourceManager.GetString("TransitionLevel_Foreground", resourceCulture);
            }
        }
        
        /// <summary>
        /// TransitionType group of twenty-eight keys, the largest in this class.
        /// TransitionType_Fade and BasicTransitionType_Fade are separate entries with separate
        /// translations, so editing one leaves the other unchanged.
        /// </summary>
        public static string TransitionType_Fade {
            get {
                return ResourceManager.GetString("TransitionType_Fade", resourceCulture);
            }
        }
        
        public static string TransitionType_FlipDown {
            get {
                return ResourceManager.GetString("TransitionType_FlipDown", resourceCulture);
            }
        }
        
        public static string TransitionType_FlipLeft {
            get {
                return ResourceManager.GetString("TransitionType_FlipLeft", resourceCulture);
            }
        }
        
        public static string TransitionType_FlipRight {
            get {
                return ResourceManager.GetString("TransitionType_FlipRight", resourceCulture);
            }
        }
        
        public static string TransitionType_FlipUp {
            get {
                return ResourceManager.GetString("TransitionType_FlipUp", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Fly entries run in eight directions, each with its own key, so every one needs its
        /// own entry in each translated resource set.
        /// </summary>
        public static string TransitionType_FlyDown {
            get {
                return ResourceManager.GetString("TransitionType_FlyDown", resourceCulture);
            }
        }
        
        public static string TransitionType_FlyDownLeft {
            get {
                return ResourceManager.GetString("TransitionType_FlyDownLeft", resourceCulture);
            }
        }
        
        public static string TransitionType_FlyDownRight {
            get {
                return ResourceManager.GetString("TransitionType_FlyDownRight", resourceCulture);
            }
        }
        
        public static string TransitionType_FlyLeft {
            get {
                return ResourceManager.GetString("TransitionType_FlyLeft", resourceCulture);
            }
        }
        
        public static string TransitionType_FlyRight {
            get {
                return ResourceManager.GetString("TransitionType_FlyRight", resourceCulture);
            }
        }
        
        public static string TransitionType_FlyUp {
            get {
                return ResourceManager.GetString("TransitionType_FlyUp", resourceCulture);
            }
        }
        
        public static string TransitionType_FlyUpLeft {
            get {
                return ResourceManager.GetString("TransitionType_FlyUpLeft", resourceCulture);
            }
        }
        
        public static string TransitionType_FlyUpRight {
            get {
                return ResourceManager.GetString("TransitionType_FlyUpRight", resourceCulture);
            }
        }
        
        public static string TransitionType_None {
            get {
                return ResourceManager.GetString("TransitionType_None", resourceCulture);
            }
        }
        
        /// <summary>
        /// The four Split keys pair an axis with In or Out, and each is looked up on its own.
        /// </summary>
        public static string TransitionType_SplitHorizIn {
            get {
                return ResourceManager.GetString("TransitionType_SplitHorizIn", resourceCulture);
            }
        }
        
        public static string TransitionType_SplitHorizOut {
            get {
                return ResourceManager.GetString("TransitionType_SplitHorizOut", resourceCulture);
            }
        }
        
        public static string TransitionType_SplitVertIn {
            get {
                return ResourceManager.GetString("TransitionType_SplitVertIn", resourceCulture);
            }
        }
        
        public static string TransitionType_SplitVertOut {
            get {
                return ResourceManager.GetString("TransitionType_SplitVertOut", resourceCulture);
            }
        }
        
        /// <summary>
        /// The eight Wipe keys follow the same direction pattern as the Fly keys but are separate
        /// entries.
        /// </summary>
        public static string TransitionType_WipeDown {
            get {
                return ResourceManager.GetString("TransitionType_WipeDown", resourceCulture);
            }
        }
        
        public static string TransitionType_WipeDownLeft {
            get {
                return ResourceManager.GetString("TransitionType_WipeDownLeft", resourceCulture);
            }
        }
        
        public static string TransitionType_WipeDownRight {
            get {
                return ResourceManager.GetString("TransitionType_WipeDownRight", resourceCulture);
            }
        }
        
        public static string TransitionType_WipeLeft {
            get {
                return ResourceManager.GetString("TransitionType_WipeLeft", resourceCulture);
            }
        }
        
        public static string TransitionType_WipeRight {
            get {
                return ResourceManager.GetString("TransitionType_WipeRight", resourceCulture);
            }
        }
        
        public static string TransitionType_WipeUp {
            get {
                return ResourceManager.GetString("TransitionType_WipeUp", resourceCulture);
            }
        }
        
        public static string TransitionType_WipeUpLeft {
            get {
                return ResourceManager.GetString("TransitionType_WipeUpLeft", resourceCulture);
            }
        }
        
        public static string TransitionType_WipeUpRight {
            get {
                return ResourceManager.GetString("TransitionType_WipeUpRight", resourceCulture);
            }
        }
        
        public static string TransitionType_ZoomIn {
            get {
                return ResourceManager.GetString("TransitionType_ZoomIn", resourceCulture);
            }
        }
        
        public static string TransitionType_ZoomOut {
            get {
                return ResourceManager.GetString("TransitionType_ZoomOut", resourceCulture);
            }
        }
        
        /// <summary>
        /// VerseTypes group of five keys.
        /// </summary>
        public static string VerseTypes_Bridge {
            get {
                return ResourceManager.GetString("VerseTypes_Bridge", resourceCulture);
            }
        }
        
        public static string VerseTypes_Chorus {
            get {
                return ResourceManager.GetString("VerseTypes_Chorus", resourceCulture);
            }
        }
        
        public static string VerseTypes_Ending {
            get {
                return ResourceManager.GetString("VerseTypes_Ending", resourceCulture);
            }
        }
        
        public static string VerseTypes_PreChorus {
            get {
                return ResourceManager.GetString("VerseTypes_PreChorus", resourceCulture);
            }
        }
        
        public static string VerseTypes_Verse {
            get {
                return ResourceManager.GetString("VerseTypes_Verse", resourceCulture);
            }
        }
        
        /// <summary>
        /// VideoPlayers group of five keys. The suffixes are used as they stand in both the
        /// property and key names.
        /// </summary>
        public static string VideoPlayers_Auto {
            get {
                return ResourceManager.GetString("VideoPlayers_Auto", resourceCulture);
            }
        }
        
        public static string VideoPlayers_EVR {
            get {
                return ResourceManager.GetString("VideoPlayers_EVR", resourceCulture);
            }
        }
        
        public static string VideoPlayers_NativeWPF {
            get {
                return ResourceManager.GetString("VideoPlayers_NativeWPF", resourceCulture);
            }
        }
        
        public static string VideoPlayers_VLC {
            get {
                return ResourceManager.GetString("VideoPlayers_VLC", resourceCulture);
            }
        }
        
        /// <summary>
        /// Last member. A new key needs a matching property with the same literal and an entry in
        /// the neutral resource set; otherwise the property returns null.
        /// </summary>
        public static string VideoPlayers_VMR9 {
            get {
                return ResourceManager.GetString("VideoPlayers_VMR9", resourceCulture);
            }
        }
    }
}
