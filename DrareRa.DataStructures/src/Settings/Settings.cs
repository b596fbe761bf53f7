/*
 * Defines the settings data for the program: plain option classes whose defaults come from
 * constructors or property initializers, a `Colour` type, and background and style types. `Colour`
 * converts between byte RGBA, WPF and System.Drawing colours, HSV and hex text, and compares by
 * channel value. The background types also compare by value, and turn themselves into layer
 * settings through `GetLayerSettings`. The image background resolves its path against the database
 * location first and gives null when the file is not an image. The style types copy themselves
 * through copy constructors that chain to their base, and `Clone` calls those constructors. A few
 * classes have a method that puts a default back when a value is zero or null.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using DrareRa.Managers.Images;
using DrareRa.Core.Utilities;
using DrareRa.DataStructures.Database;
using DrareRa.Languages;
using DrareRa.DataStructures.DisplaySettings;

namespace DrareRa.DataStructures.Settings
{
    // The following classes are used to handle translation of Enum types for those of the 
    // ResourceEnum category

    public class BasherModesConverter : ResourceEnumConverter
    {
        /// <summary>
        /// Each converter below only pairs one enum type with the shared `Enums` resource manager.
        /// All lookup behaviour lives in `ResourceEnumConverter`.
        /// </summary>
        public BasherModesConverter() : base(typeof(BasherModes), Enums.ResourceManager)
        { }
    }
    public class LicenceTypeConverter : ResourceEnumConverter
    {
        public LicenceTypeConverter() : base(typeof(LicenceType), Enums.ResourceManager)
        { }
    }
    public class PassageNameConverter : ResourceEnumConverter
    {
        public PassageNameConverter() : base(typeof(PassageName), Enums.ResourceManager)
        { }
    }
    public class PassageNamePositionConverter : ResourceEnumConverter
    {
        public PassageNamePositionConverter() : base(typeof(PassageNamePosition), Enums.ResourceManager)
        { }
    }
    public class LicenseDisplayConverter : ResourceEnumConverter
    {
        public LicenseDisplayConverter() : base(typeof(LicenseDisplay), Enums.ResourceManager)
        { }
    }
    public class SongSearchOptionsConverter : ResourceEnumConverter
    {
        public SongSearchOptionsConverter() : base(typeof(SongSearchOptions), Enums.ResourceManager)
        { }
    }
    public class AlertColoursConverter : ResourceEnumConverter
    {
        public AlertColoursConverter() : base(typeof(AlertColours), Enums.ResourceManager)
        { }
    }
    public class AlertTypesConverter : ResourceEnumConverter
    {
        public AlertTypesConverter() : base(typeof(AlertTypes), Enums.ResourceManager)
        { }
    }


    // BASIC MODE
    public class BasicMode
    {
        /// <summary>
        /// `Enabled` is the master switch. The Hide and Disable flags below have no effect on their
        /// own; they take effect only through the read-only properties that AND them with
        /// `Enabled`.
        /// </summary>
        public bool Enabled { set; get; }

        public bool HideTransitions { set; get; }
        public bool HideBackgrounds { set; get; }
        public bool HideStyling { set; get; }
        public bool HideUserManagement { set; get; }


        public bool DisablePreferences { get; set; }


        /// <summary>
        /// For example, with `Enabled` false and `HideTransitions` true, `TransitionsHidden` is
        /// false. Callers should read these combined properties, not the raw flags.
        /// </summary>
        public bool TransitionsHidden { get { return Enabled && HideTransitions; } }
        public bool BackgroundsHidden { get { return Enabled && HideBackgrounds; } }
        public bool StylingHidden { get { return Enabled && HideStyling; } }
        public bool UserManagementHidden { get { return Enabled && HideUserManagement; } }

        public bool PreferencesDisabled { get { return Enabled && DisablePreferences; } }


        /// <summary>
        /// All four Hide flags start true, so switching `Enabled` on hides transitions,
        /// backgrounds, styling and user management at once. `DisablePreferences` keeps its default
        /// of false, so `PreferencesDisabled` stays false until it is set.
        /// </summary>
        public BasicMode()
        {
            HideTransitions = true;
            HideBackgrounds = true;
            HideStyling = true;
            HideUserManagement = true;
        }
    }

    // BIBLE PASSAGE SETTINGS
    public class BiblePassageSettings
    {
        public bool SearchKeywords { get; set; }

        /// <summary>
        /// Starts at 3. `PopulateNullsWithDefaultValues` treats a value of 0 as unset.
        /// </summary>
        public int SelectNum { get; set; }
        
        public BibleStyle DefaultStyle { set; get; }
        public BackgroundSettings DefaultBackground { get; set; }

        public BiblePassageSettings()
        {
            SearchKeywords = false;
            SelectNum = 3;

            // The nested `Font = { ... }`, `Shadow = { ... }` and `Outline = { ... }` initializers
            // set properties on objects the new `BibleStyle` already holds; they do not create new
            // ones. This relies on `Font`, and its `Shadow` and `Outline`, being non-null after
            // construction. The result is black text with a white outline of size 1, no shadow, 2%
            // margins, and the passage name at the bottom.
            DefaultStyle = new BibleStyle
            {
                Margins = new MarginsPercentage(2),

                NamePosition = PassageNamePosition.Bottom,
                VerseNums = true,
                Name = PassageName.Current,
                Font =
                    {
                        FontColour = Colour.FromRgb(0, 0, 0),
                        Shadow =
                            {
                                Enabled = false
                            },
                        Outline =
                            {
                                Enabled = true,
                                Colour = Colour.FromRgb(255, 255, 255),
                                Size = 1
                            }
                    }
            };
            // The gradient type keeps its default of `Linear`. The two points share y = 0.5 and
            // differ only in x (0 to 0.10), so the grey-to-white change runs horizontally over a
            // short span.
            DefaultBackground = new GradientBackgroundSettings
            {
                Colour1 = Colour.FromRgb(180, 180, 180),
                Colour2 = Colour.FromRgb(255, 255, 255),
                Point1 = new Point(0, 0.5),
                Point2 = new Point(0.10, 0.5)
            };
        }

        /// <summary>
        /// Only `SelectNum` is checked: 0 becomes 3. Negative values and all other properties are
        /// left as they are.
        /// </summary>
        public void PopulateNullsWithDefaultValues()
        {
            if (SelectNum == 0) SelectNum = 3;
        }
    }
    public class BibleSearchSettings : ISearchSettings
    {
        /// <summary>
        /// Starts as an empty string, so it is null only if null is assigned.
        /// </summary>
        public string SelectedBible
        {
            get;
            set;
        } = "";
    }

    [Serializable]
    public class BibleStyle : TextStyle
    {
        /// <summary>
        /// Bible version stuff
        /// </summary>
        public string BibleToUse { get; set; }

        public bool VerseNums { get; set; }

        public PassageName Name { get; set; }
        public PassageNamePosition NamePosition { get; set; }
        public bool DisplayBibleName { get; set; }
        public bool UseShortName { get; set; }

        /// <summary>
        /// Defaults for a new Bible style: verse numbers shown, Bible name shown in its short form,
        /// the current passage name placed at the bottom, and no Bible chosen yet.
        /// </summary>
        public BibleStyle()
        {
            BibleToUse = "";
            VerseNums = true;
            DisplayBibleName = true;
            Name = PassageName.Current;
            NamePosition = PassageNamePosition.Bottom;
            UseShortName = true;
        }
        /// <summary>
        /// The base constructor copies the `TextStyle` part, then the six Bible fields are copied
        /// here. A new field added to this class must also be copied here, or `Clone` will drop it.
        /// </summary>
        public BibleStyle(BibleStyle baseStyle) : base(baseStyle)
        {
            BibleToUse = baseStyle.BibleToUse;
            VerseNums = baseStyle.VerseNums;
            DisplayBibleName = baseStyle.DisplayBibleName;
            Name = baseStyle.Name;
            NamePosition = baseStyle.NamePosition;
            UseShortName = baseStyle.UseShortName;
        }

        /// <summary>
        /// Cloneable
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // The result is a `BibleStyle` typed as `object`, so callers must cast it back.
            return new BibleStyle(this);
        }
    }

    [Serializable]
    public class Colour
    {
        /// <summary>
        /// Each channel is a byte from 0 to 255, and `A` is alpha.
        /// </summary>
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        /// <summary>
        /// The parameterless constructor gives opaque white, (255, 255, 255, 255).
        /// </summary>
        public Colour()
        {
            A = 255;
            R = 255;
            G = 255;
            B = 255;
        }
        /// <summary>
        /// Copies all four channels of the WPF colour, alpha included.
        /// </summary>
        public static Colour FromColor(System.Windows.Media.Color color)
        {
            return new Colour { A = color.A, B = color.B, G = color.G, R = color.R };
        }
        public static Colour FromRgb(byte r, byte g, byte b)
        {
            return new Colour { A = 255, R = r, G = g, B = b};
        }
        public static Colour FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Colour { A = a, R = r, G = g, B = b };
        }
        /// <summary>
        /// Builds a WPF colour from all four channels. `ToDrawingColor` below does the same for
        /// System.Drawing.
        /// </summary>
        public Color ToColor()
        {
            return Color.FromArgb(A, R, G, B);
        }
        public System.Drawing.Color ToDrawingColor()
        {
            return System.Drawing.Color.FromArgb(A, R, G, B);
        }
        public static Colour FromDrawingColor(System.Drawing.Color color)
        {
            return new Colour { A = color.A, B = color.B, R = color.R, G = color.G };
        }

        /// <summary>
        /// Expects `h` in degrees (0 to 360) and `s` and `v` from 0 to 1. Alpha stays 255 from the
        /// constructor. When `s` is effectively zero the result is grey: all three channels are `v
        /// * 255`, and hue is ignored.
        /// </summary>
        public static Colour FromHsv(double h, double s, double v)
        {
            Colour c = new Colour();

            if (Math.Abs(s) < double.Epsilon)
            {
                c.R = (byte)(v * 255);
                c.G = (byte)(v * 255);
                c.B = (byte)(v * 255);
                return c;
            }

            // Without this case, h = 360 would give sector 6 and fall to the default branch, which
            // for ff = 0 yields (v, p, v), a magenta. Mapping 360 to 0 yields (v, p, p), the same
            // red as h = 0.
            double hTmp = h == 360 ? 0 : h / 60;
            int i = (int)Math.Truncate(hTmp);
            double ff = hTmp - i;
            double p = v * (1.0 - s);
            double q = v * (1.0 - (s * ff));
            double t = v * (1.0 - (s * (1.0 - ff)));

            // `i` picks which sixth of the hue circle `h` lies in, and `ff` is how far into that
            // sixth. For example, h = 120, s = 1, v = 1 gives hTmp = 2, i = 2, ff = 0, p = 0, t =
            // 0, so (r, g, b) = (0, 1, 0), which is pure green. The default branch covers sector
            // 5.
            double r, g, b;
            switch (i)
            {
                case 0:
                    r = v;
                    g = t;
                    b = p;
                    break;
                case 1:
                    r = q;
                    g = v;
                    b = p;
                    break;
                case 2:
                    r = p;
                    g = v;
                    b = t;
                    break;
                case 3:
                    r = p;
                    g = q;
                    b = v;
                    break;
                case 4:
                    r = t;
                    g = p;
                    b = v;
                    break;
                default:
                    r = v;
                    g = p;
                    b = q;
                    break;
            }
            // The byte cast truncates rather than rounds: v = 0.5 gives 127, not 128.
            c.R = (byte)(r * 255);
            c.G = (byte)(g * 255);
            c.B = (byte)(b * 255);
            return c;
        }
        /// <summary>
        /// Same as `FromHsv`, but replaces the fixed alpha of 255 with `a`.
        /// </summary>
        public static Colour FromAhsv(byte a, double h, double s, double v)
        {
            Colour c = FromHsv(h, s, v);
            c.A = a;
            return c;
        }

        /// <summary>
        /// The result of `ConvertToHsv`. `H` is in degrees [0, 360), `S` and `V` are from 0 to 1,
        /// and `A` holds the raw 0–255 alpha unscaled.
        /// </summary>
        public class HsvColour
        {
            public double A { get; set; }
            public double H { get; set; }
            public double S { get; set; }
            public double V { get; set; }
        }

        /// <summary>
        /// Works on the raw 0–255 channels. Saturation is the channel spread divided by the largest
        /// channel, and hue depends on which channel is largest. For example, (255, 128, 0) gives
        /// max 255, delta 255, s = 1, h = (128 − 0) / 255 × 60 ≈ 30.1, and V = 1.
        /// </summary>
        public HsvColour ConvertToHsv()
        {
            double min;
            double max;
            double delta;
            double h = 0;

            min = Math.Min(Math.Min(R, G), B);
            max = Math.Max(Math.Max(R, G), B);
            delta = max - min;

            double s;
            // Black has max 0. Setting s to 0 here avoids dividing by zero.
            if (Math.Abs(max) < double.Epsilon)
            {
                s = 0;
            }
            else
            {
                s = delta / max;
            }

            // Greys have delta 0. Hue is fixed at 0 so the division by delta below never runs for
            // them.
            if (Math.Abs(s) < double.Epsilon)
            {
                h = 0;
            }
            else
            {
                // Byte subtraction is done in int and then divided by the double delta, so
                // negative differences survive. When two channels tie for max, the earlier branch
                // wins, with R checked first.
                if (R == max)
                    h = (G - B) / delta;
                else if (G == max)
                    h = 2 + (B - R) / delta;
                else if (B == max)
                    h = 4 + (R - G) / delta;

                h *= 60;
                // A negative hue appears when R is largest and B exceeds G. For example, (255, 0,
                // 128) gives about −30.1, which wraps to about 329.9.
                if (h < 0)
                    h += 360;

            }

            return new HsvColour { A = A, H = h, S = s, V = max / 255 };

        }

        /// <summary>
        /// For comparison of colours
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static bool operator == (Colour x, Colour y)
        {
            // Two nulls, or the same instance, are equal. Exactly one null is unequal. Otherwise
            // the values are compared through `Equals`, so two distinct instances with the same
            // channels compare equal.
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            if (x is null || y is null)
            {
                return false;
            }

            return x.Equals(y);
        }

        /// <summary>
        /// For comparison of colours
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static bool operator !=(Colour x, Colour y)
        {
            return !(x == y);
        }

        /// <summary>
        /// Besides another `Colour`, a WPF `Color` is accepted. It is converted through `FromColor`
        /// and compared channel by channel, so opaque white equals `Colors.White`.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is Color)
            {
                return Equals(FromColor((Color) obj));
            }

            return obj is Colour && Equals((Colour) obj);
        }

        /// <summary>
        /// Equal only when all four channels match, alpha included.
        /// </summary>
        protected bool Equals(Colour other)
        {
            return A == other.A && R == other.R && G == other.G && B == other.B;
        }

        /// <summary>
        /// Hashes the same four channels that `Equals` compares, so equal colours hash alike.
        /// `unchecked` lets the multiply-and-XOR wrap on overflow.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = A.GetHashCode();
                hashCode = (hashCode*397) ^ R.GetHashCode();
                hashCode = (hashCode*397) ^ G.GetHashCode();
                hashCode = (hashCode*397) ^ B.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Writes each channel as two uppercase hex digits, with alpha first when requested. For
        /// example, `FromRgb(255, 128, 0)` gives "#FFFF8000" with alpha and "#FF8000" without.
        /// </summary>
        public string ToHexColor(bool alphaChannel)
        {
            return string.Format("#{0}{1}{2}{3}", alphaChannel ? A.ToString("X2") : string.Empty, R.ToString("X2")
                , G.ToString("X2"), B.ToString("X2"));
        }
    }

    /// <summary>
    /// Remembers a file browser's folder and zoom level.
    /// </summary>
    public class FileBrowserState
    {
        /// <summary>
        /// Values
        /// </summary>
        public string Folder { set; get; }
        public double Zoom { set; get; }

        public FileBrowserState(string folder, double zoom)
        {
            Folder = folder;
            Zoom = zoom;
        }
        /// <summary>
        /// The parameterless form gives an empty folder and a zoom of 75.
        /// </summary>
        public FileBrowserState() : this("", 75)
        { }

    }
    /// <summary>
    /// Each initializer uses the parameterless constructor, so every browser starts at zoom 75.
    /// Folders beginning with "...\" are stored as written, and nothing in this class expands them.
    /// The two importer folders are read from the user's Documents path when the instance is
    /// created.
    /// </summary>
    public class FileBrowserStates
    {
        /// <summary>
        /// Values
        /// </summary>
        public FileBrowserState MediaForeground { get; set; } = new FileBrowserState { Folder = @"...\Media\" };
        public FileBrowserState MediaBackground { get; set; } = new FileBrowserState{ Folder = @"...\Media\Backgrounds\" };
        public FileBrowserState Powerpoint { get; set; } = new FileBrowserState { Folder = @"...\" };
        public FileBrowserState SongImporter { get; set; } = new FileBrowserState { Folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) };
        public FileBrowserState BibleImporter { get; set; } = new FileBrowserState { Folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) };

    }


    /// <summary>
    /// Because `FontSettings` is a record, equality is generated over all nine fields, and
    /// `Colour`, `OutlineSettings` and `ShadowSettings` each compare by value. The explicit copy
    /// constructor, also used by `with` expressions, copies the references of `FontColour`,
    /// `Outline` and `Shadow`. A copy therefore shares those objects with the original, and
    /// changing one changes both.
    /// </summary>
    [Serializable]
    public record FontSettings
    {
        private string _mFontFamily;
        private bool _mBold;
        private bool _mItalic;
        private float _mFontSize;
        private TextAlignment _mFontAlignment;
        private Colour _mFontColour;
        private VerticalAlignment _mVerticalAlignment;
        private OutlineSettings _mOutline;
        private ShadowSettings _mShadow;


        /// <summary>
        /// Values
        /// </summary>
        public string FontFamily { get { return _mFontFamily; } set { _mFontFamily = value; } }
        public bool Bold { get { return _mBold; } set { _mBold = value; } }
        public bool Italic { get { return _mItalic; } set { _mItalic = value; } }
        public float FontSize { get { return _mFontSize; } set { _mFontSize = value; } }
        public TextAlignment FontAlignment { get { return _mFontAlignment; } set { _mFontAlignment = value; } }
        public Colour FontColour { get { return _mFontColour; } set { _mFontColour = value; } }
        public VerticalAlignment VerticalAlignment { get { return _mVerticalAlignment; } set { _mVerticalAlignment = value; } }
        public OutlineSettings Outline { get { return _mOutline; } set { _mOutline = value; } }
        public ShadowSettings Shadow { get { return _mShadow; } set { _mShadow = value; } }

        protected FontSettings(FontSettings original)
        {
            this._mFontFamily = original._mFontFamily;
            this._mBold = original._mBold;
            this._mItalic = original._mItalic;
            this._mFontSize = original._mFontSize;
            this._mFontAlignment = original._mFontAlignment;
            this._mFontColour = original._mFontColour;
            this._mVerticalAlignment = original._mVerticalAlignment;
            this._mOutline = original._mOutline;
            this._mShadow = original._mShadow;
        }

        /// <summary>
        /// Defaults are Calibri at size 24, opaque white, an enabled black outline of size 3, and
        /// an enabled shadow. Both alignments keep their zero enum values, which are `Left` and
        /// `Top`.
        /// </summary>
        public FontSettings()
        {
            _mFontFamily = "Calibri";
            _mFontSize = 24;

            _mFontColour = new Colour();
            _mOutline = new OutlineSettings();
            _mShadow = new ShadowSettings();
        }
    }

    [Serializable]
    public class GradientBackgroundSettings : BackgroundSettings
    {
        /// <summary>
        /// The default is a vertical linear gradient from a brighter blue at (0.5, 0) to a darker
        /// blue at (0.5, 1).
        /// </summary>
        public Colour Colour1 { get; set; } = Colour.FromRgb(0, 83, 231);
        public Colour Colour2 { get; set; } = Colour.FromRgb(0, 29, 81);
        public GradientType TypeOfGradient { get; set; } = GradientType.Linear;
        public Point Point1 { get; set; } = new Point(0.5, 0.0);
        public Point Point2 { get; set; } = new Point(0.5, 1.0);
        public bool Reflected { get; set; } = false;

        public GradientBackgroundSettings() { }

        /// <summary>
        /// Compares all six gradient properties. Colours compare by channel value and points by
        /// coordinates.
        /// </summary>
        protected bool Equals(GradientBackgroundSettings other)
        {
            return Point2.Equals(other.Point2) && Point1.Equals(other.Point1) && Reflected.Equals(other.Reflected) && TypeOfGradient == other.TypeOfGradient && Colour1.Equals(other.Colour1) && Colour2.Equals(other.Colour2);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type, so an instance of a derived type never equals
            // a plain `GradientBackgroundSettings`.
            if (obj.GetType() != GetType()) return false;
            return Equals((GradientBackgroundSettings)obj);
        }

        /// <summary>
        /// Folds the same six properties used by `Equals`. `Reflected` contributes 32 or 1, and the
        /// gradient type its integer value.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = 0;
                hashCode = (hashCode * 397) ^ Point2.GetHashCode();
                hashCode = (hashCode * 397) ^ Point1.GetHashCode();
                hashCode = (hashCode * 397) ^ (Reflected ? 32 : 1);
                hashCode = (hashCode * 397) ^ (int)TypeOfGradient;
                hashCode = (hashCode * 397) ^ Colour1.GetHashCode();
                hashCode = (hashCode * 397) ^ Colour2.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// `databaseLocation` is not used here. The gradient values are copied onto a new layer at
        /// background level, and the colour objects are passed by reference.
        /// </summary>
        public override LayerSettings GetLayerSettings(string databaseLocation)
        {
            return new GradientLayerSettings
            {
                Level = LayerLevel.Background,
                GradColor1 = Colour1,
                GradColor2 = Colour2,
                Point1 = Point1,
                Point2 = Point2,
                TypeOfGradient = TypeOfGradient,
                Reflected = Reflected
            };
        }
    }
    [Serializable]
    public class ImageBackgroundSettings : BackgroundSettings
    {
        /// <summary>
        /// Stored as given. `GetLayerSettings` resolves it against the database location.
        /// </summary>
        public string ImagePath { get; set; } = "";
        public ImageFillType FillType { get; set; }

        public ImageBackgroundSettings() { }

        /// <summary>
        /// Equal when the path strings match exactly (ordinal, case-sensitive) and the fill types
        /// match.
        /// </summary>
        protected bool Equals(ImageBackgroundSettings other)
        {
            return string.Equals(ImagePath, other.ImagePath) && FillType == other.FillType;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((ImageBackgroundSettings)obj);
        }

        /// <summary>
        /// A null path contributes 1, so hashing never dereferences null.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = 0;
                hashCode = (hashCode * 397) ^ (ImagePath != null ? ImagePath.GetHashCode() : 1);
                hashCode = (hashCode * 397) ^ (int)FillType;
                return hashCode;
            }
        }

        /// <summary>
        /// The stored path is turned into a file location using the database location. An empty
        /// result, or a file `ImageHelper` does not accept, is logged and gives null, so callers
        /// must handle a null layer. Otherwise the layer carries the resolved location and this
        /// fill type.
        /// </summary>
        public override LayerSettings GetLayerSettings(string databaseLocation)
        {
            string fileLoc = FileSystemUtilities.PathFromDatabaseRelative(ImagePath, databaseLocation);
            if (string.IsNullOrEmpty(fileLoc) || !ImageHelper.IsImage(fileLoc, true, false))
            {
                _logger.Info("Image background is not an image " + ImagePath);
                return null;
            }

            return new ImageLayerSettings(fileLoc)
            {
                FillType = FillType
            };
        }
        /// <summary>
        /// One logger shared by all instances of this class.
        /// </summary>
        private static NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
    }
    /// <summary>
    /// Adds nothing to `MediaStyle`. It exists so that `Clone` returns an `ImageStyle` and not a
    /// plain `MediaStyle`.
    /// </summary>
    [Serializable]
    public class ImageStyle : MediaStyle
    {
        public ImageStyle()
        {
        }

        public ImageStyle(ImageStyle style) : base(style)
        { }

        public override object Clone()
        {
            return new ImageStyle(this);
        }
    }

    /// <summary>
    /// Licence details shown with content. Only `ToString` gives them meaning.
    /// </summary>
    public class LicenceSettings
    {
        public int Number { get; set; }

        public LicenceType Type { get; set; }

        public string Custom { get; set; } = "";


        /// <summary>
        /// For CCLI, the localized licence label is joined to the number by a space; a number of
        /// 12345 ends in " 12345". For `Custom`, the custom text is returned, or "" if null. Any
        /// other type gives "".
        /// </summary>
        public override string ToString()
        {
            switch (Type)
            {
                case LicenceType.CCLI:
                    return BasicView.License_CCLNo + " " + Number;
                case LicenceType.Custom:
                    return Custom ?? "";
                default:
                    return "";
            }
        }
    }
    /// <summary>
    /// Saved layout of the main window. It starts maximised, with the transitions and backgrounds
    /// panels open and the low-priority backgrounds panel closed.
    /// </summary>
    public class MainWindowLayout
    {
        public bool Maximised { get; set; } = true;
        public bool TransitionsOpen { get; set; } = true;
        public bool BackgroundsOpen { get; set; } = true;
        public bool LowPriorityBackgroundsOpen { get; set; } = false;

        public double TransitionsRowHeight { get; set; } = 2;
        public double ServiceListRowHeight { get; set; } = 3;
        public double BackgroundRowHeight { get; set; } = 1;
        public double ItemDisplayRowHeight { get; set; } = 2;

        public double LeftColumnWidth { get; set; } = 2;
        public double CentreColumnWidth { get; set; } = 3;
        public double RightColumnWidth { get; set; } = 3;
    }
    /// <summary>
    /// Each media kind gets its own default style and its own background instance, so editing one
    /// does not change the others. Each background changes only the gradient type, to solid, and
    /// `Colour1`, to black. The other properties keep the `GradientBackgroundSettings` defaults.
    /// </summary>
    public class MediaSettings
    {
        public ImageStyle DefaultImageStyle { get; set; } = new ImageStyle();
        public BackgroundSettings DefaultImageBackground { get; set; } = new GradientBackgroundSettings
            { 
                TypeOfGradient = GradientType.Solid, Colour1 = Colour.FromRgb(0, 0, 0) 
            };

        public VideoStyle DefaultVideoStyle { get; set; } = new VideoStyle();
        public BackgroundSettings DefaultVideoBackground { get; set; } = new GradientBackgroundSettings
            { 
                TypeOfGradient = GradientType.Solid, Colour1 = Colour.FromRgb(0, 0, 0) 
            };
        public bool BackgroundVideoVolumeEnabled { get; set; }

        public StreamStyle DefaultStreamStyle { get; set; } = new StreamStyle();
        public BackgroundSettings DefaultStreamBackground { get; set; } = new GradientBackgroundSettings
            { 
                TypeOfGradient = GradientType.Solid, Colour1 = Colour.FromRgb(0, 0, 0) 
            };

        public VideoPreviewLevels VideoPreviewLevel { get; set; } = VideoPreviewLevels.Full;
    }

    /// <summary>
    /// The `XmlInclude` attributes let `XmlSerializer` write and read an image, video or stream
    /// style wherever a `MediaStyle` is declared.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(ImageStyle))]
    [XmlInclude(typeof(VideoStyle))]
    [XmlInclude(typeof(StreamStyle))]
    public class MediaStyle : Style
    {
        public ImageFillType FillType { get; set; }
        public int Rotation { get; set; }

        public MediaStyle()
        {
        }

        /// <summary>
        /// Copies the base `Style` part, then `FillType` and `Rotation`.
        /// </summary>
        public MediaStyle(MediaStyle style) : base(style)
        {
            FillType = style.FillType;
            Rotation = style.Rotation;
        }


        /// <summary>
        /// Subclasses override this so the copy keeps their runtime type.
        /// </summary>
        public override object  Clone()
        {
            return new MediaStyle(this);
        }

        /// <summary>
        /// Compares the base `Style` part and `FillType`. `GetHashCode` below combines the same
        /// two.
        /// </summary>
        protected bool Equals(MediaStyle other)
        {
            return base.Equals(other) && FillType == other.FillType;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the same runtime type, so an `ImageStyle` never equals a `VideoStyle` with
            // the same values.
            if (obj.GetType() != GetType()) return false;
            return Equals((MediaStyle)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (base.GetHashCode() * 397) ^ (int)FillType;
            }
        }
    }
    /// <summary>
    /// The default is an enabled black outline of size 3.
    /// </summary>
    [Serializable]
    public class OutlineSettings
    {
        public bool Enabled { get; set; } = true;
        public Colour Colour { get; set; } = Colour.FromRgb(0, 0, 0);
        public double Size { get; set; } = 3;

        public OutlineSettings() { }
        /// <summary>
        /// The copy shares the original's `Colour` object, not a fresh one.
        /// </summary>
        public OutlineSettings(OutlineSettings baseSettings)
        {
            Colour = baseSettings.Colour;
            Enabled = baseSettings.Enabled;
            Size = baseSettings.Size;
        }

        /// <summary>
        /// Needs the exact same type. Colours compare by channel value, and `Size` uses exact
        /// double equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType()) return false;
            OutlineSettings os = (OutlineSettings)obj;
            return os.Enabled == Enabled && os.Colour.Equals(Colour) && os.Size == Size;
        }

        /// <summary>
        /// Combines the same three properties as `Equals`. A null colour contributes 1.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = (Enabled ? 79 : 1);
                hashCode = (hashCode*397) ^ (Colour != null ? Colour.GetHashCode() : 1);
                hashCode = (hashCode * 397) ^ Size.GetHashCode();
                return hashCode;
            }
        }
    }

    /// <summary>
    /// Settings for the remote display, with a communication port that defaults to 3000.
    /// </summary>
    public class RemoteDisplaySettings
    {
        public string Version { set; get; }
        public bool StartMaximised { set; get; }
        public int CommPort { get; set; }

        public RemoteDisplaySettings()
        {
            StartMaximised = false;
            CommPort = 3000;

            CheckForNulls();
        }

        public void CheckForNulls()
        {
            if (Version == null) Version = "0.0.0.0";
            if (CommPort == 0) CommPort = 3000;
        }

        /// <summary>
        /// Unlike `CheckForNulls`, this always overwrites the port with 3000, even when a port is
        /// already set.
        /// </summary>
        public void AddDefaults()
        {
            CommPort = 3000;
        }
    }
    /// <summary>
    /// The default is an enabled black shadow with size 3, blur 5 and direction −35.
    /// </summary>
    [Serializable]
    public class ShadowSettings
    {
        public bool Enabled { get; set; } = true;
        public Colour Colour { get; set; } = Colour.FromRgb(0, 0, 0);
        public double Size { get; set; } = 3;
        public double Blur { get; set; } = 5;
        public int Direction { get; set; } = -35;

        public ShadowSettings() { }
        /// <summary>
        /// Copies all five values. The `Colour` object is shared with the original.
        /// </summary>
        public ShadowSettings(ShadowSettings baseSettings)
        {
            Blur = baseSettings.Blur;
            Colour = baseSettings.Colour;
            Direction = baseSettings.Direction;
            Enabled = baseSettings.Enabled;
            Size = baseSettings.Size;
        }

        /// <summary>
        /// Needs the exact same type and compares all five properties, with exact double equality
        /// for `Size` and `Blur`.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType()) return false;
            ShadowSettings os = (ShadowSettings)obj;
            return os.Enabled == Enabled && os.Colour.Equals(Colour) && os.Size == Size && os.Blur == Blur && os.Direction == Direction;
        }

        /// <summary>
        /// Combines the same five properties as `Equals`. A null colour contributes 1.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = (Enabled ? 33 : 1);
                hashCode = (hashCode * 397) ^ (Colour != null ? Colour.GetHashCode() : 1);
                hashCode = (hashCode * 397) ^ Size.GetHashCode();
                hashCode = (hashCode * 397) ^ Blur.GetHashCode();
                hashCode = (hashCode * 397) ^ Direction.GetHashCode();
                return hashCode;
            }
        }
    }

    // SLIDE SETTINGS
    public class SlideSettings
    {
        public SlideSetOrder SlideSetOrder { set; get; }
        
        /// <summary>
        /// `XmlSerializer` does not write a `TimeSpan` as a usable value, so this property is
        /// skipped and `DefaultTimeTicks` carries it instead. The default of 12 seconds is stored
        /// as 120,000,000 ticks of 100 ns each.
        /// </summary>
        [XmlIgnore]
        public TimeSpan DefaultTime { set; get; } = new TimeSpan(0, 0, 12);
        /// <summary>
        /// Reading or writing this property goes straight through to `DefaultTime`, so the two
        /// always agree.
        /// </summary>
        public long DefaultTimeTicks
        {
            get { return DefaultTime.Ticks; }
            set { DefaultTime = new TimeSpan(value); }
        }

        /// <summary>
        /// Here `Font` is replaced with a new `FontSettings`, unlike the Bible default, which edits
        /// the existing one. The result is bold white 48-point text centred both ways, with 10%
        /// margins, an enabled black shadow and a black outline of size 3.
        /// </summary>
        public SlideStyle DefaultStyle { set; get; } = new SlideStyle
        {
            Margins = new MarginsPercentage(10),

            Font = new FontSettings
                {
                    FontAlignment = TextAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    FontSize = 48,
                    Bold = true,
                    FontColour = Colour.FromColor(Colors.White),
                    Shadow = new ShadowSettings
                    {
                        Blur = 5,
                        Size = 3,
                        Direction = -35
                    },
                    Outline = new OutlineSettings
                    {
                        Enabled = true,
                        Colour = Colour.FromColor(Colors.Black),
                        Size = 3
                    }
                }
        };
        /// <summary>
        /// A radial green gradient centred at (0.5, 0.5), running from a brighter green to a darker
        /// green toward (1, 1).
        /// </summary>
        public BackgroundSettings DefaultBackground { get; set; } = new GradientBackgroundSettings
        {
            Colour1 = Colour.FromRgb(0, 100, 0),
            Colour2 = Colour.FromRgb(0, 51, 0),
            Point1 = new Point(0.50, 0.50),
            Point2 = new Point(1.00, 1.00),
            TypeOfGradient = GradientType.Radial,
        };
        
    }
    /// <summary>
    /// Adds nothing to `TextStyle`. `Clone` keeps the `SlideStyle` type through the copy
    /// constructor.
    /// </summary>
    [Serializable]
    public class SlideStyle : TextStyle
    {
        public SlideStyle()
        {
        }

        public SlideStyle(SlideStyle style) : base(style)
        { }

        public override object Clone()
        {
            return new SlideStyle(this);
        }
    }


    /// <summary>
    /// Selects which song fields a search covers. Only titles and songbooks are on by default.
    /// </summary>
    public class SongSearchSettings : ISearchSettings
    {
        public bool Titles { set; get; } = true;
        public bool Lyrics { set; get; }
        public bool Authors { set; get; }
        public bool Songbooks { set; get; } = true;
        public bool Themes { set; get; }
        public bool Web { set; get; }
    }
}
