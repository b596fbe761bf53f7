using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DrareRa.DataStructures.Settings;
using DrareRa.Languages;
using DrareRa.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace DrareRa.ViewModel
{
    /// <summary>
    /// Provides all data a <see cref="ForegroundStyleEditView"/> will display, and provides all commands for the editor to interact with the app.
    /// </summary>
    public class ForegroundStyleEditorViewModel : ObservableObject
    {
        /// <summary>
        /// Occurs when the parent list of the style being edited needs to be refreshed due to custom settings that affect it.
        /// </summary>
        public event EventHandler? ListRefreshRequested;

        /// <summary>
        /// Gets a list of fonts that are available to the applicaiton.
        /// </summary>
        public IList<CachedFont> Fonts => CachedFont.FontsList;

        /// <summary>
        /// Gets or sets the style that the editor is currently editing, or null if no style is being edited.
        /// </summary>
        public TextStyle? Style
        {
            get => style;
            set
            {
                if (style == value) return;
                style = value;
                setStyle(style);
                OnPropertyChanged();  // This is needed to get the get to fire after setting
                OnPropertyChanged(nameof(EdittingStyle));
            }
        }
        private TextStyle? style;


        /// <summary>
        /// Gets or sets the default style that the editor uses.
        /// </summary>
        public TextStyle? DefaultStyle
        {
            get => defaultStyle;
            set
            {
                if (defaultStyle == value) return;
                defaultStyle = value;
                OnPropertyChanged();
            }
        }
        private TextStyle? defaultStyle;


        /// <summary>
        /// Gets a value indicating if the editor is currently editing a style.
        /// </summary>
        public bool EdittingStyle
        {
            // This is derived from Style, so any Style assignment changes it. The Style setter
            // raises its notification.
            get => Style != null;
            // Starting an edit works on a clone of DefaultStyle rather than on DefaultStyle
            // itself. If DefaultStyle is null, Style stays null, so the editor remains in the
            // not-editing state.
            set => Style = value == true ? (TextStyle?)DefaultStyle?.Clone() : null;
        }

        /// <summary>
        /// Gets the name of the style that the editor is currently editing.
        /// </summary>
        public string StyleName
        {
            get
            {
                // Both "not editing" and "editing the default" show the default label. Only a
                // custom style being edited shows the custom label.
                if (EdittingStyle == false || EditingDefault == true) return LangStrings.Word_Default;
                else return LangStrings.Word_Custom;
            }
        }

        /// <summary>
        /// Gets the text for the button that either starts or stops editing, based on if <see cref="EdittingStyle"/> is true or false.
        /// </summary>
        public string ClearEditButtonText
        {
            get
            {
                if (EdittingStyle == false || EditingDefault == true) return LangStrings.Word_Edit;
                else return LangStrings.Word_Clear;
            }
        }

        /// <summary>
        /// Gets or sets a list of recent colours that the editor uses for a colour picker.
        /// </summary>
        public ObservableCollection<Colour> RecentColours
        {
            get => recentColours;
            set
            {
                if (recentColours == value) return;
                recentColours = value;
                OnPropertyChanged();
            }
        }
        private ObservableCollection<Colour> recentColours;



        /// <summary>
        /// Gets or sets the fill colour of the style.
        /// </summary>
        public Colour FillColour
        {
            get => fillColour;
            set
            {
                if (fillColour == value) return;
                fillColour = value;
                OnPropertyChanged();
            }
        }
        private Colour fillColour;



        /// <summary>
        /// Gets or sets the font family of the style.
        /// </summary>
        public CachedFont? FontFamily
        {
            get => fontFamily;
            set
            {
                if (fontFamily == value) return;
                fontFamily = value;
                OnPropertyChanged();
                // Both commands' CanExecute read FontFamily's typefaces, so the buttons must
                // re-query them whenever the family changes.
                ToggleBoldCommand.NotifyCanExecuteChanged();
                ToggleItalicCommand.NotifyCanExecuteChanged();
            }
        }
        private CachedFont? fontFamily;


        /// <summary>
        /// Gets or sets the font size of the style.
        /// </summary>
        public double FontSize
        {
            get => fontSize;
            set
            {
                if (fontSize == value) return;
                fontSize = value;
                OnPropertyChanged();
            }
        }
        private double fontSize;



        /// <summary>
        /// Gets or sets a value indicating if the text will ne bold.
        /// </summary>
        public bool Bold
        {
            get => bold;
            set
            {
                if (bold == value) return;
                bold = value;
                OnPropertyChanged();
            }
        }
        private bool bold;


        /// <summary>
        /// Gets or sets a value indicating if the text will be in italic.
        /// </summary>
        public bool Italic
        {
            get => italic;
            set
            {
                if (italic == value) return;
                italic = value;
                OnPropertyChanged();
            }
        }
        private bool italic;


        /// <summary>
        /// Gets or sets a value indicating if the border of the text will be displayed.
        /// </summary>
        public bool OutlineEnabled
        {
            get => outlineEnabled;
            set
            {
                if (outlineEnabled == value) return;
                outlineEnabled = value;
                OnPropertyChanged();
            }
        }
        private bool outlineEnabled;


        /// <summary>
        /// Gets or sets the outline colour of the style.
        /// </summary>
        public Colour OutlineColour
        {
            get => outlineColour;
            set
            {
                if (outlineColour == value) return;
                outlineColour = value;
                OnPropertyChanged();
            }
        }
        private Colour outlineColour;

        


        /// <summary>
        /// Gets or sets the outline size of the outline applied to the text height.
        /// </summary>
        public double OutlineSize
        {
            get => outlineSize;
            set
            {
                if (outlineSize == value) return;
                outlineSize = value;
                OnPropertyChanged();
            }
        }
        private double outlineSize;


        /// <summary>
        /// Gets or sets a value indicating if the drop shadow of the text will be displayed.
        /// </summary>
        public bool ShadowEnabled
        {
            get => shadowEnabled;
            set
            {
                if (shadowEnabled == value) return;
                shadowEnabled = value;
                OnPropertyChanged();
            }
        }
        private bool shadowEnabled;


        /// <summary>
        /// Gets or sets the drop shadow colour of the text.
        /// </summary>
        public Colour ShadowColour
        {
            get => shadowColour;
            set
            {
                if (shadowColour == value) return;
                shadowColour = value;
                OnPropertyChanged();
            }
        }
        private Colour shadowColour;


        /// <summary>
        /// Gets or sets the angle of the shadow direction in degrees, with 0 degrees being right, and positive degrees being clockwise.
        /// </summary>
        public int ShadowAngle
        {
            get => shadowAngle;
            set
            {
                if (shadowAngle == value) return;
                shadowAngle = value;
                OnPropertyChanged();
            }
        }
        private int shadowAngle;



        /// <summary>
        /// Gets or sets the distance that the drop shadow will be directed away from the text (as a percentage of height of the font).
        /// </summary>
        public double ShadowDistance
        {
            get => shadowDistance;
            set
            {
                if (shadowDistance == value) return;
                shadowDistance = value;
                OnPropertyChanged();
            }
        }
        private double shadowDistance;


        /// <summary>
        /// Gets or sets the size of the blur applied to the shadow. A blur of zero degrees will leave the shadow crisp.
        /// </summary>
        public double ShadowBlur
        {
            get => shadowBlur;
            set
            {
                if (shadowBlur == value) return;
                shadowBlur = value;
                OnPropertyChanged();
            }
        }
        private double shadowBlur;


        /// <summary>
        /// Gets or sets the view model of a <see cref="MarginsControl"/> to edit the margins of the style.
        /// </summary>
        public MarginControlViewModel MarginsViewModel
        {
            get => marginsViewModel;
            set
            {
                if (marginsViewModel == value) return;
                marginsViewModel = value;
                OnPropertyChanged();
            }
        }
        private MarginControlViewModel marginsViewModel;


        /// <summary>
        /// Gets or sets the vertical alignment of the text.
        /// </summary>
        public VerticalAlignment VerticalAlignment
        {
            get => verticalAlignment;
            set
            {
                if (verticalAlignment == value) return;
                verticalAlignment = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(TextPositioning));
            }
        }
        private VerticalAlignment verticalAlignment;


        /// <summary>
        /// Gets or sets the horizontal alignment of the text.
        /// </summary>
        public TextAlignment TextAlignment
        {
            get => textAlignment;
            set
            {
                if (textAlignment == value) return;
                textAlignment = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(TextPositioning));
            }
        }
        private TextAlignment textAlignment;


        /// <summary>
        /// Gets or sets the text positioning of the text, which is an aggregate of <see cref="TextAlignment"/> and <see cref="VerticalAlignment"/>, simplifying to something that is more presentational for a user.
        /// </summary>
        public TextPositioning TextPositioning
        {
            get
            {
                // Only Right and Center are matched horizontally, and only Bottom and Center
                // vertically. Any other alignment, such as Justify or Stretch, is shown as left or
                // top.
                if (VerticalAlignment == VerticalAlignment.Bottom && TextAlignment == TextAlignment.Right)
                    return ViewModel.TextPositioning.BottomRight;
                else if (VerticalAlignment == VerticalAlignment.Bottom && TextAlignment == TextAlignment.Center)
                    return ViewModel.TextPositioning.BottomCenter;
                else if (VerticalAlignment == VerticalAlignment.Bottom)
                    return ViewModel.TextPositioning.BottomLeft;
                else if (VerticalAlignment == VerticalAlignment.Center && TextAlignment == TextAlignment.Right)
                    return ViewModel.TextPositioning.MiddleRight;
                else if (VerticalAlignment == VerticalAlignment.Center && TextAlignment == TextAlignment.Center)
                    return ViewModel.TextPositioning.MiddleCenter;
                else if (VerticalAlignment == VerticalAlignment.Center)
                    return ViewModel.TextPositioning.MiddleLeft;
                else if (TextAlignment == TextAlignment.Right)
                    return ViewModel.TextPositioning.TopRight;
                else if (TextAlignment == TextAlignment.Center)
                    return ViewModel.TextPositioning.TopCenter;
                else
                    return ViewModel.TextPositioning.TopLeft;
            }
            set
            {
                // Each assignment raises TextPositioning separately. Between the two lines,
                // listeners can see a mixed position, for example the new horizontal alignment
                // with the old vertical one.
                switch (value)
                {
                    case ViewModel.TextPositioning.TopLeft:
                        TextAlignment = TextAlignment.Left;
                        VerticalAlignment = VerticalAlignment.Top;
                        break;
                    case ViewModel.TextPositioning.TopCenter:
                        TextAlignment = TextAlignment.Center;
                        VerticalAlignment = VerticalAlignment.Top;
                        break;
                    case ViewModel.TextPositioning.TopRight:
                        TextAlignment = TextAlignment.Right;
                        VerticalAlignment = VerticalAlignment.Top;
                        break;
                    case ViewModel.TextPositioning.MiddleLeft:
                        TextAlignment = TextAlignment.Left;
                        VerticalAlignment = VerticalAlignment.Center;
                        break;
                    case ViewModel.TextPositioning.MiddleCenter:
                        TextAlignment = TextAlignment.Center;
                        VerticalAlignment = VerticalAlignment.Center;
                        break;
                    case ViewModel.TextPositioning.MiddleRight:
                        TextAlignment = TextAlignment.Right;
                        VerticalAlignment = VerticalAlignment.Center;
                        break;
                    case ViewModel.TextPositioning.BottomLeft:
                        TextAlignment = TextAlignment.Left;
                        VerticalAlignment = VerticalAlignment.Bottom;
                        break;
                    case ViewModel.TextPositioning.BottomCenter:
                        TextAlignment = TextAlignment.Center;
                        VerticalAlignment = VerticalAlignment.Bottom;
                        break;
                    case ViewModel.TextPositioning.BottomRight:
                        TextAlignment = TextAlignment.Right;
                        VerticalAlignment = VerticalAlignment.Bottom;
                        break;
                }
            }
        }


        /// <summary>
        /// Gets or sets a value indicating if the text will be wrapped, or shrunk to fit on screen. This can't be true while AutoSize is true, where it will be disabled, but will maintained its value.
        /// </summary>
        public bool TextWrap
        {
            get => textWrap;
            set
            {
                if (textWrap == value) return;
                textWrap = value;
                OnPropertyChanged();
                // AutoSize is notified because its getter depends on TextWrap. Outside style
                // loading, the AutoSize case then writes the masked value to Style.AutoSize.
                // Switching wrap on therefore stores false in the style while the field keeps its
                // value.
                OnPropertyChanged(nameof(AutoSize));
            }
        }
        private bool textWrap;

        /// <summary>
        /// Gets or sets a value indicating if the text be automatically scaled to its largest size, or if will use the font size and size itself to the text. This can't be true while <see cref="TextWrap"/> is true, where it will be disabled, but will maintained its value.
        /// </summary>
        public bool AutoSize
        {
            // This reads false while TextWrap is on, but the stored autoSize is kept. Turning
            // TextWrap off again brings back the earlier AutoSize choice.
            get => !TextWrap && autoSize;
            set
            {
                // This compares against the raw field rather than the masked getter. A value set
                // while TextWrap is on is still remembered.
                if (autoSize == value) return;
                autoSize = value;
                OnPropertyChanged();
            }
        }
        private bool autoSize;


        /// <summary>
        /// Gets or sets a value indicating if th edittor is currently editing the default style. If this is true, the editor still directly refrences the defaultStyle, and changes will be reflected in the external default style.
        /// </summary>
        public bool EditingDefault
        {
            get => editingDefault;
            set
            {
                if (editingDefault == value) return;
                editingDefault = value;
                OnPropertyChanged();
            }
        }
        private bool editingDefault;


        /// <summary>
        /// Gets or sets the view model of <see cref="StyleAdvancedSettingsControl"/>, which is used to edit advanced settings of a style with an item type that has been added with the editor.
        /// </summary>
        public StyleAdvancedSettingsViewModel? AdvancedSettingsVM
        {
            get => advancedSettingsVM;
            set
            {
                if (advancedSettingsVM == value) return;

                // Disconnect commands
                if (advancedSettingsVM != null) advancedSettingsVM.StyleChanged -= advancedSettingsVM_StyleChanged;
                if (advancedSettingsVM != null) advancedSettingsVM.StyleChangedRequiringListRefresh -= advancedSettingsVM_StyleChangedRequiringListRefresh;

                advancedSettingsVM = value;
                // Connect commands
                if (advancedSettingsVM != null) advancedSettingsVM.StyleChanged += advancedSettingsVM_StyleChanged;
                if (advancedSettingsVM != null) advancedSettingsVM.StyleChangedRequiringListRefresh += advancedSettingsVM_StyleChangedRequiringListRefresh;

                OnPropertyChanged();
                // Both flags are derived from AdvancedSettingsVM and have no setter of their own,
                // so they must be raised here.
                OnPropertyChanged(nameof(ShowExtraMenu));
                OnPropertyChanged(nameof(ShowStandaloneAdvancedSettings));
            }
        }
        private StyleAdvancedSettingsViewModel? advancedSettingsVM;


        /// <summary>
        /// Gets a value indicating if the extra options menu should be displayed.
        /// </summary>
        public bool ShowExtraMenu => AdvancedSettingsVM != null && !ShowStandaloneAdvancedSettings;

        /// <summary>
        /// Gets a value indicating if the advanced settings for a stylle should be displayedm if there is a styles with an item type that has been added with the editor. 
        /// </summary>
        public bool ShowStandaloneAdvancedSettings => AdvancedSettingsVM?.ShowStandaloneAdvancedSettings == true;

        /// <summary>
        /// Initializes a new instance of the <see cref="ForegroundStyleEditorViewModel"/> class.
        /// </summary>
        public ForegroundStyleEditorViewModel()
        {
            MarginsViewModel = new MarginControlViewModel();
            RecentColours = new ObservableCollection<Colour>()
            {
                Colour.FromColor(Colors.Purple),
                Colour.FromColor(Colors.Green),
                Colour.FromColor(Colors.Blue),
                Colour.FromColor(Colors.Pink),
                Colour.FromColor(Colors.Brown),
                Colour.FromColor(Colors.Red),
                Colour.FromColor(Colors.LightBlue),
                Colour.FromColor(Colors.Teal),
                Colour.FromColor(Colors.Orange),
                Colour.FromColor(Colors.LightGreen),
                Colour.FromColor(Colors.Magenta),
                Colour.FromColor(Colors.Yellow)
            };

            // The view model listens to its own changes. This handler is what copies every editor
            // property into Style.
            PropertyChanged += ForegroundStyleEditorViewModel_PropertyChanged;
            // Margins live in a separate view model, so their changes are relayed through their
            // own handler.
            MarginsViewModel.PropertyChanged += MarginsViewModel_PropertyChanged;

            // StyleName and ClearEditButtonText are localised strings read from getters with no
            // backing field. They must be re-raised when the UI culture changes.
            CultureManager.UICultureChanged += CultureManager_UICultureChanged;
        }

        private void CultureManager_UICultureChanged(object? sender, EventArgs e)
        {
            OnPropertyChanged(nameof(StyleName));
            OnPropertyChanged(nameof(ClearEditButtonText));
        }


        /// <summary>
        /// Gets a command to set <see cref="FillColour"/> from a colour parameter to use as a binding to a button in UI.
        /// </summary>
        public ICommand SetFillColourCommand => setFillColourCommand ??= new RelayCommand<Colour>((Colour c) => FillColour = c);
        private ICommand? setFillColourCommand;


        /// <summary>
        /// Gets a command to set <see cref="OutlineColour"/> from a colour parameter to use as a binding to a button in UI.
        /// </summary>
        public ICommand SetOutlineColourCommand => setOutlineColourCommand ??= new RelayCommand<Colour>((Colour c) => OutlineColour = c);
        private ICommand? setOutlineColourCommand;


        /// <summary>
        /// Gets a command to set <see cref="ShadowColour"/> from a colour parameter to use as a binding to a button in UI.
        /// </summary>
        public ICommand SetShadowColourCommand => setShadowColourCommand ??= new RelayCommand<Colour>((Colour c) => ShadowColour = c);
        private ICommand? setShadowColourCommand;



        /// <summary>
        /// Gets a command to toggle <see cref="Bold"/> on the currently selected font. This takes no parameters but can execute when <see cref="FontFamily"/> has both weights that are bold and weights that are normal (so that we don't accidentally remove weights that may be useful).
        /// </summary>
        public RelayCommand ToggleBoldCommand => toggleBoldCommand ??= new RelayCommand(() => { }, () =>
        {
            // Enabled only when the family has both a Normal weight and some other weight. A
            // family with a single kind of weight cannot be toggled.
            return FontFamily != null && FontFamily.Font.FamilyTypefaces.Any((f) => f.Weight != FontWeights.Normal) && FontFamily.Font.FamilyTypefaces.Any((f) => f.Weight == FontWeights.Normal);
        });
        private RelayCommand? toggleBoldCommand;


        /// <summary>
        /// Gets a command to toggle <see cref="Italic"/> on the currently selected font. This takes no parameters but can execute when <see cref="FontFamily"/> has both stylies that are italic and styles that are normal (so that we don't accidentally remove styles that may be useful).
        /// </summary>
        public RelayCommand ToggleItalicCommand => toggleItalicCommand ??= new RelayCommand(() =>
        {
        }, () =>
        {
            // Enabled only when the family has both Normal and non-normal styles.
            return FontFamily != null && FontFamily.Font.FamilyTypefaces.Any((f) => f.Style != FontStyles.Normal) && FontFamily.Font.FamilyTypefaces.Any((f) => f.Style == FontStyles.Normal);
        });
        private RelayCommand? toggleItalicCommand;

        /// <summary>
        /// Gets a command to add a colour to <see cref="RecentColours"/>.
        /// </summary>
        public ICommand AddRecentColourCommand => addRecentColourCommand ??= new RelayCommand<Colour>((Colour c) =>
        {
            // Remove colour or last recent (to have space to put back last recent). We use this so the colour doesn't exist more than once, to keep it by most recent if it exists
            RecentColours.Remove(RecentColours.Contains(c) ? c : RecentColours.Last());
            // Index 0 is the most recent colour.
            RecentColours.Insert(0, c);
        });
        private ICommand? addRecentColourCommand;


        /// <summary>
        /// Gets a command to set preset values for shadow settings.
        /// </summary>
        /// <remarks>If "1", <see cref="ShadowEnabled"/> is set to <see langword="false"/>.<br/>
        /// If "2", <see cref="ShadowEnabled"/> is set to <see langword="true"/>, with an angle of <see langword="-35"/>, a blur of <see langword="5"/>, and a distance of <see langword="3"/>.<br/>
        /// If "3", <see cref="ShadowEnabled"/> is set to <see langword="true"/>, with an angle of <see langword="-145"/>, a blur of <see langword="0"/>, and a distance of <see langword="4"/>.<br/>
        /// If "4", <see cref="ShadowEnabled"/> is set to <see langword="true"/>, with an angle of <see langword="165"/>, a blur of <see langword="7"/>, and a distance of <see langword="7"/>.<br/>
        /// If "5", <see cref="ShadowEnabled"/> is set to <see langword="true"/>, with an angle of <see langword="0"/>, a blur of <see langword="10"/>, and a distance of <see langword="0"/>.<br/>
        /// </remarks>
        public ICommand SetShadowPresetCommand => setShadowPresetCommand ??= new RelayCommand<string>((string preset) =>
        {
            // An unknown preset string changes nothing. Each assignment below raises its own
            // change, so the style is updated field by field.
            switch (preset)
            {
                case "1":
                    // Even when the shadow is turned off, the angle, blur and distance are set.
                    // Turning the shadow back on later shows those values.
                    ShadowEnabled = false;
                    ShadowAngle = -35;
                    ShadowBlur = 5;
                    ShadowDistance = 3;
                    break;
                case "2":
                    ShadowEnabled = true;
                    ShadowAngle = -35;
                    ShadowBlur = 5;
                    ShadowDistance = 3;
                    break;
                case "3":
                    ShadowEnabled = true;
                    ShadowAngle = -145;
                    ShadowBlur = 0;
                    ShadowDistance = 4;
                    break;
                case "4":
                    ShadowEnabled = true;
                    ShadowAngle = 165;
                    ShadowBlur = 7;
                    ShadowDistance = 7;
                    break;
                case "5":
                    ShadowEnabled = true;
                    ShadowAngle = 0;
                    ShadowBlur = 10;
                    ShadowDistance = 0;
                    break;
            }
        });
        private ICommand? setShadowPresetCommand;


        /// <summary>
        /// Gets a command to set preset values for outline settings.
        /// </summary>
        /// <remarks>
        /// If "1", <see cref="OutlineEnabled"/> is set to <see langword="false"/>. <br/>
        /// If "2", <see cref="OutlineEnabled"/> is set to <see langword="true"/>, with <see cref="OutlineSize"/> set to <see langword="2"/>.<br/>
        /// If "3", <see cref="OutlineEnabled"/> is set to <see langword="true"/>, with <see cref="OutlineSize"/> set to <see langword="4"/>.<br/>
        /// If "4", <see cref="OutlineEnabled"/> is set to <see langword="true"/>, with <see cref="OutlineSize"/> set to <see langword="6"/>.<br/>
        /// If "5", <see cref="OutlineEnabled"/> is set to <see langword="true"/>, with <see cref="OutlineSize"/> set to <see langword="8"/>.<br/>
        /// </remarks>
        public ICommand SetOutlinePresetCommand => setOutlinePresetCommand ??= new RelayCommand<string>((string preset) =>
        {
            // An unrecognised preset string leaves the outline untouched.
            switch (preset)
            {
                case "1":
                    // Turning the outline off still resets the size to 1, which becomes the
                    // starting size if the outline is re-enabled.
                    OutlineEnabled = false;
                    OutlineSize = 1;
                    break;
                case "2":
                    OutlineEnabled = true;
                    OutlineSize = 2;
                    break;
                case "3":
                    OutlineEnabled = true;
                    OutlineSize = 4;
                    break;
                case "4":
                    OutlineEnabled = true;
                    OutlineSize = 6;
                    break;
                case "5":
                    OutlineEnabled = true;
                    OutlineSize = 8;
                    break;
            }
        });
        private ICommand? setOutlinePresetCommand;


        private bool applyingStyle;  // Prevent the property changed event from applying to much when the style is set
        private void ForegroundStyleEditorViewModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // setStyle assigns every editor property one after another, and each assignment raises
            // PropertyChanged. This guard stops those loads from being written back into Style and
            // from raising a Style change for each one. It also stops the FontFamily case from
            // recalculating Bold and Italic over the values just loaded from the style.
            if (applyingStyle) return;
            switch (e.PropertyName)
            {
                case nameof(Bold):
                    Style!.Font.Bold = Bold;
                    // Raising Style re-enters this handler with the name "Style". No case matches
                    // that name, so the notification does not loop.
                    OnPropertyChanged(nameof(Style));  // So the settings viewmodels are updated
                    break;

                case nameof(FillColour):
                    Style!.Font.FontColour = FillColour;
                    OnPropertyChanged(nameof(Style));
                    break;

                case nameof(FontFamily):
                    // Setting Bold and Italic here re-enters this handler through their own cases,
                    // so Style.Font is updated for them too.
                    FontFamily? ff = FontFamily!.Font;
                    Style!.Font.FontFamily = CachedFont.GetFamilyName(ff);
                    // Bold is kept only if the new family has at least one non-normal weight. It
                    // is forced on when every typeface in the family is non-normal. For example, a
                    // family with Normal and Bold faces keeps the current Bold value. A family
                    // with only Normal faces gives false. A family with only Bold faces gives
                    // true.
                    Bold = ff.FamilyTypefaces.Any((ff) => ff.Weight != FontWeights.Normal) && Bold || ff.FamilyTypefaces.All((ff) => ff.Weight != FontWeights.Normal);
                    // Italic follows the same rule over typeface styles. It is kept when an italic
                    // or oblique face exists, and forced on when no Normal style exists.
                    Italic = ff.FamilyTypefaces.Any((ff) => ff.Style != FontStyles.Normal) && Italic || ff.FamilyTypefaces.All((ff) => ff.Style != FontStyles.Normal);
                    OnPropertyChanged(nameof(Style));
                    break;

                case nameof(FontSize):
                    // The style stores the size as a float, so double precision beyond float range
                    // is lost when it is written back.
                    Style!.Font.FontSize = (float)FontSize;
                    OnPropertyChanged(nameof(Style));
                    break;

                case nameof(Italic):
                    Style!.Font.Italic = Italic;
                    OnPropertyChanged(nameof(Style));
                    break;

                case nameof(OutlineEnabled):
                    Style!.Font.Outline.Enabled = OutlineEnabled;
                    OnPropertyChanged(nameof(Style));
                    break;

                case nameof(OutlineColour):
                    Style!.Font.Outline.Colour = OutlineColour;
                    OnPropertyChanged(nameof(Style));
                    break;

                case nameof(OutlineSize):
                    Style!.Font.Outline.Size = OutlineSize;
                    OnPropertyChanged(nameof(Style));
                    break;

                case nameof(ShadowEnabled):
                    Style!.Font.Shadow.Enabled = ShadowEnabled;
                    OnPropertyChanged(nameof(Style));
                    break;

                case nameof(ShadowColour):
                    Style!.Font.Shadow.Colour = ShadowColour;
                    OnPropertyChanged(nameof(Style));
                    break;

                case nameof(ShadowAngle):
                    Style!.Font.Shadow.Direction = ShadowAngle;
                    OnPropertyChanged(nameof(Style));
                    break;

                case nameof(ShadowDistance):
                    Style!.Font.Shadow.Size = ShadowDistance;
                    OnPropertyChanged(nameof(Style));
                    break;

                case nameof(ShadowBlur):
                    Style!.Font.Shadow.Blur = ShadowBlur;
                    OnPropertyChanged(nameof(Style));
                    break;

                case nameof(TextAlignment):
                    Style!.Font.FontAlignment = TextAlignment;
                    OnPropertyChanged(nameof(Style));
                    break;

                case nameof(VerticalAlignment):
                    Style!.Font.VerticalAlignment = VerticalAlignment;
                    OnPropertyChanged(nameof(Style));
                    break;

                case nameof(TextWrap):
                    Style!.Wrap = TextWrap;
                    OnPropertyChanged(nameof(Style));
                    break;

                case nameof(AutoSize):
                    Style!.AutoSize = AutoSize;
                    OnPropertyChanged(nameof(Style));
                    break;

                // The Clear/Edit button text and the style name depend on EdittingStyle, but
                // nothing else notifies them when editing starts or stops.
                case nameof(EdittingStyle):
                    OnPropertyChanged(nameof(Style));
                    OnPropertyChanged(nameof(ClearEditButtonText));
                    OnPropertyChanged(nameof(StyleName));
                    break;
            }
        }

        private void MarginsViewModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (applyingStyle) return;
            // Only whole-margin replacement is copied into the style. Other property changes on
            // the margins view model are ignored.
            if (e.PropertyName == nameof(MarginControlViewModel.Margins))
            {
                Style!.Margins = MarginsViewModel.Margins;
                OnPropertyChanged(nameof(Style));
            }
        }

        private void advancedSettingsVM_StyleChanged(object? sender, EventArgs e)
        {
            OnPropertyChanged(nameof(Style));
        }

        private void advancedSettingsVM_StyleChangedRequiringListRefresh(object? sender, EventArgs e)
        {
            // The style is re-raised first, so dependent views update before the parent list
            // refreshes.
            OnPropertyChanged(nameof(Style));

            ListRefreshRequested?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Sets the style of the editor. Sets all properites of the editor to represent the style.
        /// </summary>
        /// <param name="style">The style to set settings from.</param>
        private void setStyle(DrareRa.DataStructures.Settings.Style? style)
        {
            // A null style, or one that is not a TextStyle, returns at once. All editor properties
            // then keep their previous values.
            if (style is not TextStyle ForegroundStyle) return;
            // This must be set before the first property assignment and cleared only after the
            // last one. Otherwise the loads are pushed back into the style being read.
            applyingStyle = true;

            Bold = ForegroundStyle.Font.Bold;
            Italic = ForegroundStyle.Font.Italic;
            FontSize = ForegroundStyle.Font.FontSize;
            // This is null when the style's family name matches no cached font. The bold and
            // italic commands then report that they cannot execute.
            FontFamily = Fonts.FirstOrDefault((CachedFont font) => CachedFont.GetFamilyName(font.Font) == ForegroundStyle.Font.FontFamily);
            FillColour = ForegroundStyle.Font.FontColour;
            OutlineEnabled = ForegroundStyle.Font.Outline.Enabled;
            OutlineColour = ForegroundStyle.Font.Outline.Colour;
            OutlineSize = ForegroundStyle.Font.Outline.Size;
            ShadowEnabled = ForegroundStyle.Font.Shadow.Enabled;
            ShadowColour = ForegroundStyle.Font.Shadow.Colour;
            ShadowDistance = ForegroundStyle.Font.Shadow.Size;
            ShadowAngle = ForegroundStyle.Font.Shadow.Direction;
            ShadowBlur = ForegroundStyle.Font.Shadow.Blur;
            TextAlignment = ForegroundStyle.Font.FontAlignment;
            VerticalAlignment = ForegroundStyle.Font.VerticalAlignment;
            MarginsViewModel.Margins = ForegroundStyle.Margins;
            // TextWrap is loaded before AutoSize. Because AutoSize is stored unmasked, the style's
            // own AutoSize flag survives even when wrap is on.
            TextWrap = ForegroundStyle.Wrap;
            AutoSize = ForegroundStyle.AutoSize;

            // The advanced settings view model is given the same style, so both editors show one
            // style.
            if (AdvancedSettingsVM != null)
                AdvancedSettingsVM.SetStyle(ForegroundStyle);

            applyingStyle = false;
        }


        /// <summary>
        /// Gets a command to set the settings of the <see cref="DefaultStyle"/> to the settings of the currently edited style <see cref="Style"/>, and to close editing.
        /// </summary>
        public ICommand SetAsDefaultCommand => setAsDefaultCommand ??= new RelayCommand(() =>
        {
            // These read the backing fields. If no style is being edited, or no default is set,
            // nothing changes.
            if (style is not TextStyle fgStyle || defaultStyle is not TextStyle defStyle) return;


            // Only font, margins, wrap and auto-size are copied here. The rest of the default
            // style is left alone, apart from what the advanced settings view model updates.
            defStyle.Font = fgStyle.Font;
            defStyle.Margins = fgStyle.Margins;
            defStyle.Wrap = fgStyle.Wrap;
            defStyle.AutoSize = fgStyle.AutoSize;

            if(AdvancedSettingsVM != null)
                AdvancedSettingsVM.UpdateStyle(defStyle);

            // This sets Style to null, ending the edit. The default label and Edit button then
            // show.
            EdittingStyle = false;
        });
        private ICommand? setAsDefaultCommand;



        /// <summary>
        /// Gets a command to set all of item types of the editor (if it is a setting with an item type) to the settings of the currently edited style <see cref="Style"/>.
        /// </summary>
        public ICommand ApplyToAllCommand => applyToAllCommandCommand ??= new RelayCommand(() =>
        {
            // The style is applied to every item whose runtime type matches the selected service
            // item.
            DrareRaApp.Model.SetAllItemStyle(DrareRaApp.Model.SelectedServiceItem!.GetType(), Style!);
        });
        private ICommand? applyToAllCommandCommand;
    }
}
