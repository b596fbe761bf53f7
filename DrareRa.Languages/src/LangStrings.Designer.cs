namespace DrareRa.Languages {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class LangStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LangStrings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DrareRa.Languages.LangStrings", typeof(LangStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ComingSoon {
            get {
                return ResourceManager.GetString("ComingSoon", resourceCulture);
            }
        }
        
        public static string Copyright_By {
            get {
                return ResourceManager.GetString("Copyright_By", resourceCulture);
            }
        }
        
        public static string Copyright_MusicBy {
            get {
                return ResourceManager.GetString("Copyright_MusicBy", resourceCulture);
            }
        }
        
        public static string Copyright_TranslationBy {
            get {
                return ResourceManager.GetString("Copyright_TranslationBy", resourceCulture);
            }
        }
        
        public static string Copyright_WordsBy {
            get {
                return ResourceManager.GetString("Copyright_WordsBy", resourceCulture);
            }
        }
        
        public static string Folder_Documents {
            get {
                return ResourceManager.GetString("Folder_Documents", resourceCulture);
            }
        }
        
        public static string FormatSingle {
            get {
                return ResourceManager.GetString("FormatSingle", resourceCulture);
            }
        }
        
        public static string JumpList_HideDisplay {
            get {
                return ResourceManager.GetString("JumpList_HideDisplay", resourceCulture);
            }
        }
        
        public static string TextContextMenu_Copy {
            get {
                return ResourceManager.GetString("TextContextMenu_Copy", resourceCulture);
            }
        }
        
        public static string TextContextMenu_Cut {
            get {
                return ResourceManager.GetString("TextContextMenu_Cut", resourceCulture);
            }
        }
        
        public static string TextContextMenu_Delete {
            get {
                return ResourceManager.GetString("TextContextMenu_Delete", resourceCulture);
            }
        }
        
        public static string TextContextMenu_NoSpellingSuggestion {
            get {
                return ResourceManager.GetString("TextContextMenu_NoSpellingSuggestion", resourceCulture);
            }
        }
        
        public static string TextContextMenu_Paste {
            get {
                return ResourceManager.GetString("TextContextMenu_Paste", resourceCulture);
            }
        }
        
        public static string TextContextMenu_SelectAll {
            get {
                return ResourceManager.GetString("TextContextMenu_SelectAll", resourceCulture);
            }
        }
        
        public static string TextContextMenu_Undo {
            get {
                return ResourceManager.GetString("TextContextMenu_Undo", resourceCulture);
            }
        }
        
        public static string Word_Add {
            get {
                return ResourceManager.GetString("Word_Add", resourceCulture);
            }
        }
        
        public static string Word_After {
            get {
                return ResourceManager.GetString("Word_After", resourceCulture);
            }
        }
        
        public static string Word_Alerts {
            get {
                return ResourceManager.GetString("Word_Alerts", resourceCulture);
            }
        }
        
        public static string Word_and {
            get {
                return ResourceManager.GetString("Word_and", resourceCulture);
            }
        }
        
        public static string Word_Background {
            get {
                return ResourceManager.GetString("Word_Background", resourceCulture);
            }
        }
        
        public static string Word_Basher {
            get {
                return ResourceManager.GetString("Word_Basher", resourceCulture);
            }
        }
        
        public static string Word_Before {
            get {
                return ResourceManager.GetString("Word_Before", resourceCulture);
            }
        }
        
        public static string Word_Bible {
            get {
                return ResourceManager.GetString("Word_Bible", resourceCulture);
            }
        }
        
        public static string Word_Bibles {
            get {
                return ResourceManager.GetString("Word_Bibles", resourceCulture);
            }
        }
        
        public static string Word_Black {
            get {
                return ResourceManager.GetString("Word_Black", resourceCulture);
            }
        }
        
        public static string Word_Bottom {
            get {
                return ResourceManager.GetString("Word_Bottom", resourceCulture);
            }
        }
        
        public static string Word_Brightness {
            get {
                return ResourceManager.GetString("Word_Brightness", resourceCulture);
            }
        }
        
        public static string Word_Clear {
            get {
                return ResourceManager.GetString("Word_Clear", resourceCulture);
            }
        }
        
        public static string Word_Colour {
            get {
                return ResourceManager.GetString("Word_Colour", resourceCulture);
            }
        }
        
        public static string Word_Contrast {
            get {
                return ResourceManager.GetString("Word_Contrast", resourceCulture);
            }
        }
        
        public static string Word_Crossfade {
            get {
                return ResourceManager.GetString("Word_Crossfade", resourceCulture);
            }
        }
        
        public static string Word_Current {
            get {
                return ResourceManager.GetString("Word_Current", resourceCulture);
            }
        }
        
        public static string Word_Custom {
            get {
                return ResourceManager.GetString("Word_Custom", resourceCulture);
            }
        }
        
        public static string Word_Database {
            get {
                return ResourceManager.GetString("Word_Database", resourceCulture);
            }
        }
        
        public static string Word_Default {
            get {
                return ResourceManager.GetString("Word_Default", resourceCulture);
            }
        }
        
        public static string Word_Display {
            get {
                return ResourceManager.GetString("Word_Display", resourceCulture);
            }
        }
        
        public static string Word_Down {
            get {
                return ResourceManager.GetString("Word_Down", resourceCulture);
            }
        }
        
        public static string Word_Download {
            get {
                return ResourceManager.GetString("Word_Download", resourceCulture);
            }
        }
        
        public static string Word_Edit {
            get {
                return ResourceManager.GetString("Word_Edit", resourceCulture);
            }
        }
        
        public static string Word_Error {
            get {
                return ResourceManager.GetString("Word_Error", resourceCulture);
            }
        }
        
        public static string Word_Exported {
            get {
                return ResourceManager.GetString("Word_Exported", resourceCulture);
            }
        }
        
        public static string Word_General {
            get {
                return ResourceManager.GetString("Word_General", resourceCulture);
            }
        }
        
        public static string Word_Gradient {
            get {
                return ResourceManager.GetString("Word_Gradient", resourceCulture);
            }
        }
        
        public static string Word_Header {
            get {
                return ResourceManager.GetString("Word_Header", resourceCulture);
            }
        }
        
        public static string Word_Height {
            get {
                return ResourceManager.GetString("Word_Height", resourceCulture);
            }
        }
        
        public static string Word_Image {
            get {
                return ResourceManager.GetString("Word_Image", resourceCulture);
            }
        }
        
        public static string Word_Images {
            get {
                return ResourceManager.GetString("Word_Images", resourceCulture);
            }
        }
        
        public static string Word_In {
            get {
                return ResourceManager.GetString("Word_In", resourceCulture);
            }
        }
        
        public static string Word_Label {
            get {
                return ResourceManager.GetString("Word_Label", resourceCulture);
            }
        }
        
        public static string Word_Left {
            get {
                return ResourceManager.GetString("Word_Left", resourceCulture);
            }
        }
        
        public static string Word_Length {
            get {
                return ResourceManager.GetString("Word_Length", resourceCulture);
            }
        }
        
        public static string Word_Licence {
            get {
                return ResourceManager.GetString("Word_Licence", resourceCulture);
            }
        }
        
        public static string Word_Logo {
            get {
                return ResourceManager.GetString("Word_Logo", resourceCulture);
            }
        }
        
        public static string Word_Margins {
            get {
                return ResourceManager.GetString("Word_Margins", resourceCulture);
            }
        }
        
        public static string Word_Media {
            get {
                return ResourceManager.GetString("Word_Media", resourceCulture);
            }
        }
        
        public static string Word_None {
            get {
                return ResourceManager.GetString("Word_None", resourceCulture);
            }
        }
        
        public static string Word_Note {
            get {
                return ResourceManager.GetString("Word_Note", resourceCulture);
            }
        }
        
        public static string Word_Notes {
            get {
                return ResourceManager.GetString("Word_Notes", resourceCulture);
            }
        }
        
        public static string Word_Out {
            get {
                return ResourceManager.GetString("Word_Out", resourceCulture);
            }
        }
        
        public static string Word_Outline {
            get {
                return ResourceManager.GetString("Word_Outline", resourceCulture);
            }
        }
        
        public static string Word_Position {
            get {
                return ResourceManager.GetString("Word_Position", resourceCulture);
            }
        }
        
        public static string Word_Reflected {
            get {
                return ResourceManager.GetString("Word_Reflected", resourceCulture);
            }
        }
        
        public static string Word_Repeat {
            get {
                return ResourceManager.GetString("Word_Repeat", resourceCulture);
            }
        }
        
        public static string Word_Report {
            get {
                return ResourceManager.GetString("Word_Report", resourceCulture);
            }
        }
        
        public static string Word_Right {
            get {
                return ResourceManager.GetString("Word_Right", resourceCulture);
            }
        }
        
        public static string Word_Separate {
            get {
                return ResourceManager.GetString("Word_Separate", resourceCulture);
            }
        }
        
        public static string Word_Shadow {
            get {
                return ResourceManager.GetString("Word_Shadow", resourceCulture);
            }
        }
        
        public static string Word_Size {
            get {
                return ResourceManager.GetString("Word_Size", resourceCulture);
            }
        }
        
        public static string Word_Slides {
            get {
                return ResourceManager.GetString("Word_Slides", resourceCulture);
            }
        }
        
        public static string Word_Song {
            get {
                return ResourceManager.GetString("Word_Song", resourceCulture);
            }
        }
        
        public static string Word_Songs {
            get {
                return ResourceManager.GetString("Word_Songs", resourceCulture);
            }
        }
        
        public static string Word_SongTitle {
            get {
                return ResourceManager.GetString("Word_SongTitle", resourceCulture);
            }
        }
        
        public static string Word_SongTitles {
            get {
                return ResourceManager.GetString("Word_SongTitles", resourceCulture);
            }
        }
        
        public static string Word_Stage {
            get {
                return ResourceManager.GetString("Word_Stage", resourceCulture);
            }
        }
        
        public static string Word_Streams {
            get {
                return ResourceManager.GetString("Word_Streams", resourceCulture);
            }
        }
        
        public static string Word_Style {
            get {
                return ResourceManager.GetString("Word_Style", resourceCulture);
            }
        }
        
        public static string Word_Styling {
            get {
                return ResourceManager.GetString("Word_Styling", resourceCulture);
            }
        }
        
        public static string Word_Timing {
            get {
                return ResourceManager.GetString("Word_Timing", resourceCulture);
            }
        }
        
        public static string Word_Top {
            get {
                return ResourceManager.GetString("Word_Top", resourceCulture);
            }
        }
        
        public static string Word_Trim {
            get {
                return ResourceManager.GetString("Word_Trim", resourceCulture);
            }
        }
        
        public static string Word_Up {
            get {
                return ResourceManager.GetString("Word_Up", resourceCulture);
            }
        }
        
        public static string Word_Update {
            get {
                return ResourceManager.GetString("Word_Update", resourceCulture);
            }
        }
        
        public static string Word_Version {
            get {
                return ResourceManager.GetString("Word_Version", resourceCulture);
            }
        }
        
        public static string Word_Video {
            get {
                return ResourceManager.GetString("Word_Video", resourceCulture);
            }
        }
        
        public static string Word_Videos {
            get {
                return ResourceManager.GetString("Word_Videos", resourceCulture);
            }
        }
        
        public static string Word_Whole {
            get {
                return ResourceManager.GetString("Word_Whole", resourceCulture);
            }
        }
        
        public static string Word_Width {
            get {
                return ResourceManager.GetString("Word_Width", resourceCulture);
            }
        }
    }
}
