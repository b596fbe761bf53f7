namespace DrareRa.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Videos {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Videos() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DrareRa.Resources.Videos", typeof(Videos).Assembly);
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
        
        public static string DirectX_Completed {
            get {
                return ResourceManager.GetString("DirectX_Completed", resourceCulture);
            }
        }
        
        public static string DirectX_DirectXUpdateWarning {
            get {
                return ResourceManager.GetString("DirectX_DirectXUpdateWarning", resourceCulture);
            }
        }
        
        public static string DirectX_Downloading {
            get {
                return ResourceManager.GetString("DirectX_Downloading", resourceCulture);
            }
        }
        
        public static string DirectX_Installing {
            get {
                return ResourceManager.GetString("DirectX_Installing", resourceCulture);
            }
        }
        
        public static string DirectX_NoDirectXWarning {
            get {
                return ResourceManager.GetString("DirectX_NoDirectXWarning", resourceCulture);
            }
        }
        
        public static string Video_AutoSelect {
            get {
                return ResourceManager.GetString("Video_AutoSelect", resourceCulture);
            }
        }
        
        public static string Video_MakeThumb {
            get {
                return ResourceManager.GetString("Video_MakeThumb", resourceCulture);
            }
        }
        
        public static string Video_Requirement {
            get {
                return ResourceManager.GetString("Video_Requirement", resourceCulture);
            }
        }
        
        public static string Video_ThumbnailsDisabled {
            get {
                return ResourceManager.GetString("Video_ThumbnailsDisabled", resourceCulture);
            }
        }
        
        public static string VideoControls_Aspect {
            get {
                return ResourceManager.GetString("VideoControls_Aspect", resourceCulture);
            }
        }
        
        public static string VideoControls_AudioCodec {
            get {
                return ResourceManager.GetString("VideoControls_AudioCodec", resourceCulture);
            }
        }
        
        public static string VideoControls_End {
            get {
                return ResourceManager.GetString("VideoControls_End", resourceCulture);
            }
        }
        
        public static string VideoControls_Mute {
            get {
                return ResourceManager.GetString("VideoControls_Mute", resourceCulture);
            }
        }
        
        public static string VideoControls_Pause {
            get {
                return ResourceManager.GetString("VideoControls_Pause", resourceCulture);
            }
        }
        
        public static string VideoControls_Play {
            get {
                return ResourceManager.GetString("VideoControls_Play", resourceCulture);
            }
        }
        
        public static string VideoControls_RefreshList {
            get {
                return ResourceManager.GetString("VideoControls_RefreshList", resourceCulture);
            }
        }
        
        public static string VideoControls_Repeat {
            get {
                return ResourceManager.GetString("VideoControls_Repeat", resourceCulture);
            }
        }
        
        public static string VideoControls_Resolution {
            get {
                return ResourceManager.GetString("VideoControls_Resolution", resourceCulture);
            }
        }
        
        public static string VideoControls_Start {
            get {
                return ResourceManager.GetString("VideoControls_Start", resourceCulture);
            }
        }
        
        public static string VideoControls_Stop {
            get {
                return ResourceManager.GetString("VideoControls_Stop", resourceCulture);
            }
        }
        
        public static string VideoControls_Unmute {
            get {
                return ResourceManager.GetString("VideoControls_Unmute", resourceCulture);
            }
        }
        
        public static string VideoControls_UnsupportedVideo {
            get {
                return ResourceManager.GetString("VideoControls_UnsupportedVideo", resourceCulture);
            }
        }
        
        public static string VideoControls_VideoCodec {
            get {
                return ResourceManager.GetString("VideoControls_VideoCodec", resourceCulture);
            }
        }
        
        public static string VideoControls_VideoInfo {
            get {
                return ResourceManager.GetString("VideoControls_VideoInfo", resourceCulture);
            }
        }
        
        public static string VideoControls_Volume {
            get {
                return ResourceManager.GetString("VideoControls_Volume", resourceCulture);
            }
        }
        
        public static string VideoStream_BadStream {
            get {
                return ResourceManager.GetString("VideoStream_BadStream", resourceCulture);
            }
        }
        
        public static string VideoStream_NewStream {
            get {
                return ResourceManager.GetString("VideoStream_NewStream", resourceCulture);
            }
        }
        
        public static string VideoStream_Stream {
            get {
                return ResourceManager.GetString("VideoStream_Stream", resourceCulture);
            }
        }
        
        public static string VideoStream_VideoStream {
            get {
                return ResourceManager.GetString("VideoStream_VideoStream", resourceCulture);
            }
        }
        
        public static string VLC_Completed {
            get {
                return ResourceManager.GetString("VLC_Completed", resourceCulture);
            }
        }
        
        public static string VLC_Downloading {
            get {
                return ResourceManager.GetString("VLC_Downloading", resourceCulture);
            }
        }
        
        public static string VLC_Installing {
            get {
                return ResourceManager.GetString("VLC_Installing", resourceCulture);
            }
        }
        
        public static string VLC_VLCDownloadWarning {
            get {
                return ResourceManager.GetString("VLC_VLCDownloadWarning", resourceCulture);
            }
        }
    }
}
