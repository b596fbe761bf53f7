namespace DrareRa.DataStructures
{
    /// <summary>
    /// Defines how a background image is scaled to fit the display window.
    /// </summary>
    public enum ImageFillType
    {
        /// <summary>
        /// Defines the option to fit the image to the width and it may not go past 
        /// the height of the window.
        /// </summary>
        [StringValue("Scale To Fit", "ImageFillType_ScaleFit")]
        ScaleToFit,

        /// <summary>
        /// Defines the option to fit the window with no major stretching but some 
        /// of the image may be cut off.
        /// </summary>
        [StringValue("Crop To Fill", "ImageFillType_CropFill")]
        CropToFill,

        /// <summary>
        /// Defines the option to stretch the image to fit the window.
        /// </summary>
        [StringValue("Stretch To Fill", "ImageFillType_StretchFill")]
        StretchToFill,

        /// <summary>
        /// Defines the option to set the image to the original size and center it 
        /// within the window.
        /// </summary>
        [StringValue("Center", "ImageFillType_Center")]
        Center
    }

    /// <summary>
    /// Defines the transition type.
    /// </summary>
    public enum TransitionType
    {
        [StringValue("None", "TransitionType_None")]
        None,
        [StringValue("Fade", "TransitionType_Fade")]
        Fade,
        [StringValue("Zoom In", "TransitionType_ZoomIn")]
        ZoomIn,
        [StringValue("Zoom Out", "TransitionType_ZoomOut")]
        ZoomOut,
        [StringValue("Fly Left", "TransitionType_FlyLeft")]
        FlyLeft,
        [StringValue("Fly Right", "TransitionType_FlyRight")]
        FlyRight,
        [StringValue("Fly Down", "TransitionType_FlyDown")]
        FlyDown,
        [StringValue("Fly Up", "TransitionType_FlyUp")]
        FlyUp
    }

    /// <summary>
    /// Defines the different copyright licenses.
    /// </summary>
    public enum LicenceType
    {
        /// <summary>
        /// Defines that no license will be displayed for the song.
        /// </summary>
        [StringValue("None", "LicenceType_None")]
        None,

        /// <summary>
        /// Defines that CCLI will be displayed for the song with the song number.
        /// </summary>
        [StringValue("CCLI", "LicenceType_CCLI")]
        CCLI
    }

    /// <summary>
    /// Defines the way a bible verse passage is displayed.
    /// </summary>
    public enum PassageName
    {
        /// <summary>
        /// To hide the passage name from the congregation but still display the 
        /// bible version.
        /// </summary>
        [StringValue("None", "PassageName_None")]
        None,

        /// <summary>
        /// Represents the whole passage among other verses, including whichever 
        /// version of the bible is selected to be used.
        /// </summary>
        [StringValue("Whole", "PassageName_Whole")]
        Whole,

        /// <summary>
        /// Displays only the name of the currently displaying verse in the passage.
        /// </summary>
        [StringValue("Current", "PassageName_Current")]        
        Current,
    }

    /// <summary>
    /// Defines the type of gradient being displayed.
    /// </summary>
    public enum GradientType
    {
        [StringValue("Linear", "GradientType_Linear")]
        Linear,
        [StringValue("Radial", "GradientType_Radial")]
        Radial
    }

    /// <summary>
    /// Defines the position in which the bibles passage name is displayed.
    /// </summary>
    public enum PassageNamePosition
    {
        /// <summary>
        /// Displays the bible name before the verse.
        /// </summary>
        [StringValue("Before", "PassageNamePosition_Before")]
        Before,

        /// <summary>
        /// Displays the bible name after the verse.
        /// </summary>
        [StringValue("After", "PassageNamePosition_After")]
        After,

        /// <summary>
        /// Displays the bible name at the bottom.
        /// </summary>
        [StringValue("Bottom", "PassageNamePosition_Bottom")]
        Bottom,
    }

    /// <summary>
    /// Defines the various states of a display window.
    /// </summary>
    public enum DisplayState
    {
        /// <summary>
        /// Used to make the display of a window black.
        /// </summary>
        Black,

        /// <summary>
        /// Used to display the logo only on the liturgy.
        /// </summary>
        Logo,

        /// <summary>
        /// Defines that the background is being displayed on the liturgy.
        /// </summary>
        Background,

        /// <summary>
        /// Defines that all words that are being displayed are to appear.
        /// </summary>
        Words,
    }

    /// <summary>
    /// Represents various constants for the type of layer.
    /// </summary>
    public enum LayerType
    {
        /// <summary>
        /// Defines the text type of display.
        /// </summary>
        Text,
        /// <summary>
        /// Defines the image type of display.
        /// </summary>
        Image,
        /// <summary>
        /// Defines the video type of display.
        /// </summary>
        Video,
        /// <summary>
        /// Defines the gradient type of display.
        /// </summary>
        Gradient,
        /// <summary>
        /// Defines that no displayable type exists.
        /// </summary>
        None
    }

    /// <summary>
    /// Represents the different levels of displayable surfaces.
    /// </summary>
    public enum LayerLevel
    {
        /// <summary>
        /// The background surface.
        /// </summary>
        Background,
        /// <summary>
        /// The foreground surface.
        /// </summary>
        Foreground
    }

    /// <summary>
    /// Represents the different types of window displays.
    /// </summary>
    public enum DisplayType
    {
        /// <summary>
        /// Represents the preview.
        /// </summary>
        Preview,
        /// <summary>
        /// Represents the live view.
        /// </summary>
        Live,
    }
}
