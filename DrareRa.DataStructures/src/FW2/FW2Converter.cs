/*
 * Translates FW2 settings values into the enums and types used by the display settings, settings,
 * image and video manager code. Each method is a static, stateless switch, so the calls share no
 * data and can be made in any order. An enum argument with no matching case, such as an undefined
 * integer cast to the enum, falls to a fixed default instead of throwing. The font methods take
 * strings instead and compare them exactly, so spelling and letter case decide the result.
 */
using System.Windows;
using ImageFillTypes = DrareRa.Managers.Images.ImageFillType;

namespace DrareRa.DataStructures.FW2
{
    public class FW2Converter
    {
        /// <summary>
        /// Linear and Radial map by name, and every other value yields Linear, so a radial gradient
        /// survives only when the source says Radial.
        /// </summary>
        public static DrareRa.DataStructures.DisplaySettings.GradientType ConvertTypeOfGradient(DataStructures.FW2.GradientType gradient)
        {
            switch (gradient)
            {
                case DataStructures.FW2.GradientType.Linear:
                    return DrareRa.DataStructures.DisplaySettings.GradientType.Linear;
                case DataStructures.FW2.GradientType.Radial:
                    return DrareRa.DataStructures.DisplaySettings.GradientType.Radial;
                default:
                    return DrareRa.DataStructures.DisplaySettings.GradientType.Linear;
            }
        }

        /// <summary>
        /// The four fill modes map one to one, and any unlisted value, including an undefined
        /// integer, yields Center.
        /// </summary>
        public static ImageFillTypes ConvertImageFillType(DataStructures.FW2.ImageFillType fill)
        {
            switch (fill)
            {
                case DataStructures.FW2.ImageFillType.Center:
                    return ImageFillTypes.Center;
                case DataStructures.FW2.ImageFillType.CropToFill:
                    return ImageFillTypes.CropToFill;
                case DataStructures.FW2.ImageFillType.ScaleToFit:
                    return ImageFillTypes.ScaleToFit;
                case DataStructures.FW2.ImageFillType.StretchToFill:
                    return ImageFillTypes.StretchToFill;
                default:
                    return ImageFillTypes.Center;
            }
        }

        /// <summary>
        /// EVR, NativeWPF, VLC and VMR9 map by name, and anything else falls back to NativeWPF.
        /// </summary>
        public static DrareRa.Managers.Videos.VideoPlayers ConvertVideoPlayers(DataStructures.FW2.VideoStyle.VideoPlayers player)
        {
            switch (player)
            {
                case DataStructures.FW2.VideoStyle.VideoPlayers.EVR:
                    return DrareRa.Managers.Videos.VideoPlayers.EVR;
                case DataStructures.FW2.VideoStyle.VideoPlayers.NativeWPF:
                    return DrareRa.Managers.Videos.VideoPlayers.NativeWPF;
                case DataStructures.FW2.VideoStyle.VideoPlayers.VLC:
                    return DrareRa.Managers.Videos.VideoPlayers.VLC;
                case DataStructures.FW2.VideoStyle.VideoPlayers.VMR9:
                    return DrareRa.Managers.Videos.VideoPlayers.VMR9;
                default:
                    return DrareRa.Managers.Videos.VideoPlayers.NativeWPF;
            }
        }

        /// <summary>
        /// Reduces a weight string to a bold flag by exact, case-sensitive comparison: "Bold" gives
        /// true, while "bold", "SemiBold", an empty string or null give false.
        /// </summary>
        public static bool ConvertFontWeight(string fontWeight)
        {
            return fontWeight == "Bold";
        }

        /// <summary>
        /// Only the three exact strings match, and any other text returns Left, including
        /// "Justify", a lowercase "center" or null.
        /// </summary>
        public static TextAlignment ConvertFontAlignment(string fontAlignment)
        {
            switch (fontAlignment)
            {
                case "Left":
                    return TextAlignment.Left;
                case "Center":
                    return TextAlignment.Center;
                case "Right":
                    return TextAlignment.Right;
                default:
                    return TextAlignment.Left;
            }
        }

        /// <summary>
        /// Returns true only for the exact string "Italic", so "Oblique", other casing and null all
        /// give false.
        /// </summary>
        public static bool ConvertFontStyle(string fontStyle)
        {
            return fontStyle == "Italic";
        }

        /// <summary>
        /// The FW2 member BlueBuletin is spelled differently from its target BlueBulletin, so a
        /// lookup by member name would not find it. Unlisted values also yield BlueBulletin.
        /// </summary>
        public static DrareRa.DataStructures.Settings.AlertColours ConvertAlertColour(DataStructures.FW2.AlertColours alertColour)
        {
            switch (alertColour)
            {
                case DataStructures.FW2.AlertColours.BlackTie:
                    return DrareRa.DataStructures.Settings.AlertColours.BlackTie;
                case DataStructures.FW2.AlertColours.BlueBuletin:
                    return DrareRa.DataStructures.Settings.AlertColours.BlueBulletin;
                case DataStructures.FW2.AlertColours.MorningSunrise:
                    return DrareRa.DataStructures.Settings.AlertColours.MorningSunrise;
                case DataStructures.FW2.AlertColours.RedLetter:
                    return DrareRa.DataStructures.Settings.AlertColours.RedLetter;
                default:
                    return DrareRa.DataStructures.Settings.AlertColours.BlueBulletin;
            }
        }

        /// <summary>
        /// The four alert styles map by name, and unlisted values give NewsTicker.
        /// </summary>
        public static DrareRa.DataStructures.Settings.AlertTypes ConvertAlertType(DataStructures.FW2.AlertTypes alertType)
        {
            switch (alertType)
            {
                case DataStructures.FW2.AlertTypes.Banner:
                    return DrareRa.DataStructures.Settings.AlertTypes.Banner;
                case DataStructures.FW2.AlertTypes.Flag:
                    return DrareRa.DataStructures.Settings.AlertTypes.Flag;
                case DataStructures.FW2.AlertTypes.NewsTicker:
                    return DrareRa.DataStructures.Settings.AlertTypes.NewsTicker;
                case DataStructures.FW2.AlertTypes.Toaster:
                    return DrareRa.DataStructures.Settings.AlertTypes.Toaster;
                default:
                    return DrareRa.DataStructures.Settings.AlertTypes.NewsTicker;
            }
        }

        /// <summary>
        /// One case here changes its name: FW2 Note becomes Slide. Alert, Bible and StageAlert keep
        /// their names, and unlisted values give Alert.
        /// </summary>
        public static DrareRa.DataStructures.Settings.BasherModes ConvertBasherMode(DataStructures.FW2.BasherModes basherMode)
        {
            switch (basherMode)
            {
                case DataStructures.FW2.BasherModes.Alert:
                    return DrareRa.DataStructures.Settings.BasherModes.Alert;
                case DataStructures.FW2.BasherModes.Bible:
                    return DrareRa.DataStructures.Settings.BasherModes.Bible;
                case DataStructures.FW2.BasherModes.Note:
                    return DrareRa.DataStructures.Settings.BasherModes.Slide;
                case DataStructures.FW2.BasherModes.StageAlert:
                    return DrareRa.DataStructures.Settings.BasherModes.StageAlert;
                default:
                    return DrareRa.DataStructures.Settings.BasherModes.Alert;
            }
        }

        /// <summary>
        /// FWSX, PDF and RTF map by name, and unlisted values give FWSX.
        /// </summary>
        public static DrareRa.DataStructures.Settings.ApplicationSettings.ExportSettings.ExportFormat ConvertExportFormat(DataStructures.FW2.ApplicationSettings.ExportSettings.ExportFormat exportFormat)
        {
            switch (exportFormat)
            {
                case DataStructures.FW2.ApplicationSettings.ExportSettings.ExportFormat.FWSX:
                    return DrareRa.DataStructures.Settings.ApplicationSettings.ExportSettings.ExportFormat.FWSX;
                case DataStructures.FW2.ApplicationSettings.ExportSettings.ExportFormat.PDF:
                    return DrareRa.DataStructures.Settings.ApplicationSettings.ExportSettings.ExportFormat.PDF;
                case DataStructures.FW2.ApplicationSettings.ExportSettings.ExportFormat.RTF:
                    return DrareRa.DataStructures.Settings.ApplicationSettings.ExportSettings.ExportFormat.RTF;
                default:
                    return DrareRa.DataStructures.Settings.ApplicationSettings.ExportSettings.ExportFormat.FWSX;
            }
        }

        /// <summary>
        /// The explicit None case and the default both return None, so an unlisted value is treated
        /// the same as None.
        /// </summary>
        public static DrareRa.DataStructures.Settings.LicenseDisplay ConvertLicenseDisplay(DataStructures.FW2.ApplicationSettings.LicenseDisplay licenseDisplay)
        {
            switch (licenseDisplay)
            {
                case DataStructures.FW2.ApplicationSettings.LicenseDisplay.All:
                    return DrareRa.DataStructures.Settings.LicenseDisplay.All;
                case DataStructures.FW2.ApplicationSettings.LicenseDisplay.First:
                    return DrareRa.DataStructures.Settings.LicenseDisplay.First;
                case DataStructures.FW2.ApplicationSettings.LicenseDisplay.Last:
                    return DrareRa.DataStructures.Settings.LicenseDisplay.Last;
                case DataStructures.FW2.ApplicationSettings.LicenseDisplay.None:
                    return DrareRa.DataStructures.Settings.LicenseDisplay.None;
                default:
                    return DrareRa.DataStructures.Settings.LicenseDisplay.None;
            }
        }

        /// <summary>
        /// Only CCLI is kept. None shares the default branch, so every other value also becomes
        /// None. LicenceSettings.ToFW3 relies on this when it copies a licence.
        /// </summary>
        public static DrareRa.DataStructures.Settings.LicenceType ConvertLicenceType(DataStructures.FW2.LicenceType licenceType)
        {
            switch (licenceType)
            {
                case DataStructures.FW2.LicenceType.CCLI:
                    return DrareRa.DataStructures.Settings.LicenceType.CCLI;
                case DataStructures.FW2.LicenceType.None:
                default:
                    return DrareRa.DataStructures.Settings.LicenceType.None;
            }
        }
    }
}
