/*
 * Backs the preferences window. It builds a fixed tree of settings pages, wraps the model's
 * current settings in an ApplicationSettingsVM, and creates a child editor view model for each
 * group of options: the logo browser, the display and stage display margins and monitors, and the
 * default styles and backgrounds for the clock overlay, songs, Bibles, slides and countdown. Each
 * child is seeded from Settings, and its PropertyChanged handler copies edited values back into
 * Settings, so Settings holds every pending edit while the window is open. The custom-display
 * setters work by changing the children's monitor selection, so the same handlers keep Settings
 * and the margin aspect ratios in step. SaveCommand calls Settings.UpdateSettings and then asks
 * for the window to close.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using DrareRa.Core.Utilities;
using DrareRa.DataStructures;
using DrareRa.DataStructures.Settings;
using DrareRa.Languages;
using DrareRa.Managers.Images;

namespace DrareRa.ViewModel
{
    public class PreferencesWindowViewModel : BaseViewModel
    {
        #region **Constructor

        /// <summary>
        /// Settings must exist before any child is seeded from it. Each handler is attached right
        /// after its child is created, so later assignments made in this constructor, such as the
        /// restored logo selection, already pass through those handlers.
        /// </summary>
        public PreferencesWindowViewModel()
        {
            // Set up the page and pages
            if (IsInDesignMode) DrareRaApp.Model = new Model.Model(false, "");
            DisplayName = Preferences.Preferences_Preferences;
            // The top-level order fixes the indexes used below: General is 0 and Administrator is
            // 8. ClockOverlay and Licence appear only in the SubPages of Display and Songs.
            Pages = new ObservableCollection<PreferencesPage>
            {
                new PreferencesPage(PreferencesPageType.General),
                new PreferencesPage(PreferencesPageType.Display)
                {
                    SubPages = new ObservableCollection<PreferencesPage>
                    {
                        new PreferencesPage(PreferencesPageType.ClockOverlay)
                    }
                },
                new PreferencesPage(PreferencesPageType.StageDisplay),
                new PreferencesPage(PreferencesPageType.Songs)
                {
                    SubPages = new ObservableCollection<PreferencesPage>
                    {
                        new PreferencesPage(PreferencesPageType.Licence)
                    }
                }, 
                new PreferencesPage(PreferencesPageType.Bibles),
                new PreferencesPage(PreferencesPageType.Slides),
                new PreferencesPage(PreferencesPageType.Countdown),
                new PreferencesPage(PreferencesPageType.Performance),
                new PreferencesPage(PreferencesPageType.Administrator),
                new PreferencesPage(PreferencesPageType.ErrorReporting),
            };

            // Design mode opens the Administrator page, which is index 8 in the list above. At run
            // time General is shown first.
            SelectedPage = Pages[IsInDesignMode ? 8 : 0];

            // Every child handler in this class writes into this wrapper. Nothing here writes to
            // DrareRaApp.Model.CurrentSettings directly.
            Settings = new ApplicationSettingsVM(DrareRaApp.Model.CurrentSettings);

            // Set-up children view models
            LogoBrowserViewModel = new FileBrowserViewModel
            {
                BrowserPath = IsInDesignMode ? @"C:" : @"...\Media\",
                Filter = "Image and video files|*.jpg;*.jpeg;*.png;*.gif;*.bmp;*.tiff;" // Image Files
                         + "*.avi;*.mp4;*.mpg;*.mpeg;*.flv;*.m4v;*.wmv;*.mov;*.3gp;*.mkv"
            };
            // The handler is attached before the saved logo is restored below. If
            // FileBrowserViewModel raises PropertyChanged for SelectedFile, that restore runs the
            // handler, and LogoPath is rebuilt from BrowserPath and SelectedFile.
            LogoBrowserViewModel.PropertyChanged += LogoBrowserViewModel_PropertyChanged;
            // A LogoPath of "Default" means the built-in logo, so there is no file to point the
            // browser at.
            if (!UseDefaultLogo)
            {
                // LogoPath is stored relative to the database location. It is expanded to a full
                // path so its folder and file name can be split apart, and the folder is then
                // turned back into database-relative form for BrowserPath. A null or empty result
                // leaves the browser at its Media folder.
                var fullLogoPath =
                    FileSystemUtilities.PathFromDatabaseRelative(Settings.LogoPath,
                        DrareRaApp.Model.CurrentSettings.DatabaseLocation);

                if (!string.IsNullOrEmpty(fullLogoPath))
                {
                    LogoBrowserViewModel.BrowserPath =
                        FileSystemUtilities.PathToDatabaseRelative(Path.GetDirectoryName(fullLogoPath),
                            DrareRaApp.Model.CurrentSettings.DatabaseLocation);
                    LogoBrowserViewModel.SelectedFile = Path.GetFileName(fullLogoPath);
                }
            }

            // The margin editor's aspect ratio is the display bounds' Width divided by Height. It
            // is computed again whenever the monitor selection changes.
            DisplayMarginVM = new MarginControlViewModel {Margins = Settings.DisplayMargins};
            DisplayMarginVM.PropertyChanged += DisplayMarginVM_PropertyChanged;
            DisplayMarginVM.AspectRatio = Settings.DisplayBounds.Width/Settings.DisplayBounds.Height;

            DisplayMonitorSelectionVM = new DisplaySelectionViewModel {SelectedScreen = Settings.DisplayMonitor};
            DisplayMonitorSelectionVM.PropertyChanged += DisplayMonitorSelectionVM_PropertyChanged;

            // The style and background objects from Settings are handed to the editors as they
            // are. Replacements come back through the Style and Background handlers further down.
            ClockOverlayForegroundStyleVM = new ForegroundStyleEditorViewModel
            {
                EditingDefault = true,
                Style = Settings.ClockOverlayStyle
            };
            ClockOverlayForegroundStyleVM.PropertyChanged += ClockOverlayForegroundStyleVM_PropertyChanged;

            StageDisplayMarginVM = new MarginControlViewModel {Margins = Settings.StageDisplayMargins};
            StageDisplayMarginVM.PropertyChanged += StageDisplayMarginVM_PropertyChanged;
            StageDisplayMarginVM.AspectRatio = Settings.StageDisplayBounds.Width/Settings.StageDisplayBounds.Height;

            StageDisplayMonitorSelectionVM = new DisplaySelectionViewModel
            {
                SelectedScreen = Settings.StageDisplayMonitor
            };
            StageDisplayMonitorSelectionVM.PropertyChanged += StageDisplayMonitorSelectionVM_PropertyChanged;

            // Only the song and Bible editors are given an AdvancedSettingsVM. The clock overlay,
            // slides and countdown editors are created without one.
            SongForegroundStyleVM = new ForegroundStyleEditorViewModel
            {
                AdvancedSettingsVM = new SongAdvancedStyleViewModel(),
                EditingDefault = true,
                Style = Settings.Songs.DefaultStyle,
            };
            SongForegroundStyleVM.PropertyChanged += SongForegroundStyleVM_PropertyChanged;

            SongBackgroundVM = new BackgroundEditorViewModel {Background = Settings.Songs.DefaultBackground};
            SongBackgroundVM.PropertyChanged += SongBackgroundVM_PropertyChanged;

            BibleForegroundStyleVM = new ForegroundStyleEditorViewModel
            {
                AdvancedSettingsVM = new BibleAdvancedStyleViewModel(),
                EditingDefault = true,
                Style = Settings.Bibles.DefaultStyle,
            };
            BibleForegroundStyleVM.PropertyChanged += BibleForegroundStyleVM_PropertyChanged;

            BibleBackgroundVM = new BackgroundEditorViewModel { Background = Settings.Bibles.DefaultBackground };
            BibleBackgroundVM.PropertyChanged += BibleBackgroundVM_PropertyChanged;

            SlidesForegroundStyleVM = new ForegroundStyleEditorViewModel
            {
                EditingDefault = true,
                Style = Settings.Slides.DefaultStyle,
            };
            SlidesForegroundStyleVM.PropertyChanged += SlidesForegroundStyleVM_PropertyChanged;

            SlidesBackgroundVM = new BackgroundEditorViewModel { Background = Settings.Slides.DefaultBackground };
            SlidesBackgroundVM.PropertyChanged += SlidesBackgroundVM_PropertyChanged;

            CountdownForegroundStyleVM = new ForegroundStyleEditorViewModel
            {
                EditingDefault = true,
                Style = Settings.DefaultTimeStyle
            };
            CountdownForegroundStyleVM.PropertyChanged += CountdownForegroundStyleVM_PropertyChanged;

            CountdownBackgroundVM = new BackgroundEditorViewModel { Background = Settings.DefaultTimeBackground };
            CountdownBackgroundVM.PropertyChanged += CountdownBackgroundVM_PropertyChanged;

            // This listens to the BasicMode object itself, not to Settings. So only changes made
            // inside BasicMode re-raise PreferencesEnabled.
            Settings.BasicMode.PropertyChanged += BasicMode_PropertyChanged;
        }

        private ObservableCollection<PreferencesPage> pages;

        #endregion

        #region **Binding Properties

        public ApplicationSettingsVM Settings { get; set; }

        public ObservableCollection<PreferencesPage> Pages
        {
            get
            {
                return pages;
            }
            set
            {
                // This is a reference comparison. Assigning the same collection instance again
                // raises nothing.
                if (pages == value)
                {
                    return;
                }
                pages = value;
                OnPropertyChanged("Pages");
            }
        }

        private PreferencesPage selectedPage;

        /// <summary>
        /// Decides which page the window shows. It is set by the constructor, by SelectPage and by
        /// SelectPageCommand.
        /// </summary>
        public PreferencesPage SelectedPage
        {
            get
            {
                return selectedPage;
            }
            set
            {
                if (selectedPage == value)
                {
                    return;
                }
                selectedPage = value;
                OnPropertyChanged("SelectedPage");
            }
        }

        /// <summary>
        /// Read from the activation manager on every get. This class raises no change notification
        /// for it.
        /// </summary>
        public bool IsPro => DrareRaApp.Model.ActivationManager.IsProUser;

        #endregion

        #region **Commands

        private ICommand saveCommand;

        /// <summary>
        /// Created once and cached in saveCommand. UpdateSettings runs before OnRequestClose, so it
        /// has finished by the time the close is requested. Closing the window by any other route
        /// skips that call.
        /// </summary>
        public ICommand SaveCommand => saveCommand ?? (saveCommand = new RelayCommand(() =>
        {
            Settings.UpdateSettings();
            OnRequestClose();
        }));

        /// <summary>
        /// A new RelayCommand is built on every get. The address to open arrives as the command
        /// parameter.
        /// </summary>
        public ICommand OpenPrivacyPolicyCommand
            => new RelayCommand<string>(WebUtilities.OpenURLinBrowser);

        /// <summary>
        /// Only the top-level Pages are searched, not their SubPages. Single throws unless exactly
        /// one page matches, so pageType must be a top-level type such as General or Songs, not
        /// ClockOverlay or Licence.
        /// </summary>
        public void SelectPage(PreferencesPageType pageType)
            => SelectedPage = Pages.Single(page => page.PageType == pageType);

        /// <summary>
        /// The page tree's selection, which a TreeView cannot bind two-way.
        /// </summary>
        public ICommand SelectPageCommand => new RelayCommand<PreferencesPage>(page => SelectedPage = page);

        #region **General

        /// <summary>
        /// Lists every BasherModes value for a bound selector.
        /// </summary>
        public IEnumerable BasherModesList => Enum.GetValues(typeof(BasherModes)).Cast<BasherModes>();
        public FileBrowserViewModel LogoBrowserViewModel { get; set; }

        /// <summary>
        /// "Default" is the marker for the built-in logo. Setting true stores that marker. Setting
        /// false stores the browser's folder combined with the selected file, or "" when no file is
        /// selected; the getter then reads "" as false, because it is not "Default".
        /// </summary>
        public bool UseDefaultLogo
        {
            get
            {
                return Settings.LogoPath == "Default";
            }
            set
            {
                if (value) Settings.LogoPath = "Default";
                else
                {
                    if (LogoBrowserViewModel.SelectedFile == null) Settings.LogoPath = "";
                    else Settings.LogoPath = FileSystemUtilities.PathCombine(LogoBrowserViewModel.BrowserPath,
                        LogoBrowserViewModel.SelectedFile);
                }
                OnPropertyChanged("UseDefaultLogo");
            }
        }

        /// <summary>
        /// Yields every ImageFillType value, in enum order.
        /// </summary>
        public IEnumerable ImageFillTypes
            =>
                from ImageFillType f in Enum.GetValues(typeof(ImageFillType))
                select f;

        /// <summary>
        /// Only a non-null SelectedFile is written. Clearing the selection leaves LogoPath
        /// unchanged, and a BrowserPath change on its own never touches it.
        /// </summary>
        private void LogoBrowserViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedFile")
            {
                if (LogoBrowserViewModel.SelectedFile == null) return;
                Settings.LogoPath = FileSystemUtilities.PathCombine(LogoBrowserViewModel.BrowserPath,
                    LogoBrowserViewModel.SelectedFile);
            }
        }

        #endregion

        #region **Display

        public MarginControlViewModel DisplayMarginVM { get; private set; }
        public DisplaySelectionViewModel DisplayMonitorSelectionVM { get; private set; }

        /// <summary>
        /// The getter reads Settings.UsesCustomDisplay. The setter stores no flag of its own and
        /// instead changes the monitor selection.
        /// </summary>
        public bool UseCustomDisplay
        {
            get
            {
                return Settings.UsesCustomDisplay;
            }
            set
            {
                // True encodes the current display bounds as "[Left;Top;Width;Height]"; bounds at
                // 0,0 sized 1024 by 768 give "[0;0;1024;768]". False picks the device name of the
                // first enabled screen, which needs at least one enabled screen. Either assignment
                // then runs DisplayMonitorSelectionVM_PropertyChanged.
                DisplayMonitorSelectionVM.SelectedScreen = value
                    ? "["
                    + Settings.DisplayBounds.Left + ";"
                    + Settings.DisplayBounds.Top + ";"
                    + Settings.DisplayBounds.Width + ";"
                    + Settings.DisplayBounds.Height + "]"
                    : Screen.EnabledScreens()[0].DeviceName;
                OnPropertyChanged("UseCustomDisplay");
            }
        }

        /// <summary>
        /// The chosen screen is copied into Settings first, so the DisplayBounds read for the
        /// aspect ratio come after that write. UseCustomDisplay is then raised again, because
        /// switching between a device name and a bracketed bounds string can change its value.
        /// </summary>
        private void DisplayMonitorSelectionVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedScreen")
            {
                Settings.DisplayMonitor = DisplayMonitorSelectionVM.SelectedScreen;
                DisplayMarginVM.AspectRatio = Settings.DisplayBounds.Width/Settings.DisplayBounds.Height;
                OnPropertyChanged("UseCustomDisplay");
            }
        }

        /// <summary>
        /// Only a change reported as "Margins" is copied. Changes to AspectRatio or to other
        /// properties of the editor are ignored here.
        /// </summary>
        private void DisplayMarginVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Margins")
                Settings.DisplayMargins = DisplayMarginVM.Margins;
        }

        #endregion

        #region Overlay Clock

        public ForegroundStyleEditorViewModel ClockOverlayForegroundStyleVM { get; set; }

        private void ClockOverlayForegroundStyleVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Style")
            {
                // The as cast gives null when the editor holds a style that is not a TimeStyle,
                // and that null is what gets stored. The other style handlers below follow the
                // same pattern with their own style types.
                Settings.ClockOverlayStyle = ClockOverlayForegroundStyleVM.Style as TimeStyle;
            }
        }

        #endregion

        #region **Stage Display

        public MarginControlViewModel StageDisplayMarginVM { get; private set; }
        public DisplaySelectionViewModel StageDisplayMonitorSelectionVM { get; private set; }

        /// <summary>
        /// Works like UseCustomDisplay, but for the stage display.
        /// </summary>
        public bool UseCustomStageDisplay
        {
            get
            {
                return Settings.UsesCustomStageDisplay;
            }
            set
            {
                // Built from StageDisplayBounds in the same "[Left;Top;Width;Height]" form; a
                // stage area at 1920,0 sized 1280 by 720 gives "[1920;0;1280;720]". False falls
                // back to the first enabled screen.
                StageDisplayMonitorSelectionVM.SelectedScreen = value
                    ? "["
                    + Settings.StageDisplayBounds.Left + ";"
                    + Settings.StageDisplayBounds.Top + ";"
                    + Settings.StageDisplayBounds.Width + ";"
                    + Settings.StageDisplayBounds.Height + "]"
                    : Screen.EnabledScreens()[0].DeviceName;
                OnPropertyChanged("UseCustomStageDisplay");
            }
        }

        /// <summary>
        /// Copies the stage margins only when the change is reported as "Margins".
        /// </summary>
        private void StageDisplayMarginVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Margins")
                Settings.StageDisplayMargins = StageDisplayMarginVM.Margins;
        }

        /// <summary>
        /// Uses the same order as the main display handler: it stores the monitor, recomputes the
        /// stage margin aspect ratio from StageDisplayBounds, and then raises UseCustomStageDisplay
        /// again.
        /// </summary>
        private void StageDisplayMonitorSelectionVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedScreen")
            {
                Settings.StageDisplayMonitor = StageDisplayMonitorSelectionVM.SelectedScreen;
                StageDisplayMarginVM.AspectRatio = Settings.StageDisplayBounds.Width/Settings.StageDisplayBounds.Height;
                OnPropertyChanged("UseCustomStageDisplay");
            }
        }

        #endregion

        #region **Songs

        public ForegroundStyleEditorViewModel SongForegroundStyleVM { get; set; }
        public BackgroundEditorViewModel SongBackgroundVM { get; set; }

        private void SongForegroundStyleVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Style")
            {
                // A style that is not a SongStyle is stored as null.
                Settings.Songs.DefaultStyle = SongForegroundStyleVM.Style as SongStyle;
            }
        }

        private void SongBackgroundVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Background")
            {
                // The background object is copied by reference into the song settings.
                Settings.Songs.DefaultBackground = SongBackgroundVM.Background;
            }
        }

        /// <summary>
        /// Backing field for the lazily created command below. It is public, so assigning it from
        /// outside replaces the command that SongTokenSetDefaultCommand returns.
        /// </summary>
        public ICommand songTokenSetDefaultCommand;

        public ICommand SongTokenSetDefaultCommand => songTokenSetDefaultCommand ??
                                                     (songTokenSetDefaultCommand = new RelayCommand(() =>
                                                     {
                                                         Settings.Songs.SongCopyrightToken = SongSettings.DefaultSongCopyrightToken();
                                                     }));

        public ICommand tokenHelpCommand;

        public ICommand TokenHelpCommand => tokenHelpCommand ??
                                           (tokenHelpCommand = new RelayCommand(() =>
                                           {
                                               // Each run opens the token help window, with this
                                               // view model as the owner and a new
                                               // TokenWindowViewModel.
                                               ViewModelLocator.DialogService.ShowWindow<Windows.TokenHelpWindow>(this,
                                                   new TokenWindowViewModel());
                                           }));

        /// <summary>
        /// Lists every LicenseDisplay value as a plain Array for binding.
        /// </summary>
        public Array DisplayLicencePositionList => Enum.GetValues(typeof(LicenseDisplay));

        #endregion

        #region Bibles

        public ForegroundStyleEditorViewModel BibleForegroundStyleVM { get; set; }
        public BackgroundEditorViewModel BibleBackgroundVM { get; set; }

        private void BibleForegroundStyleVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Style")
            {
                // A style that is not a BibleStyle is stored as null.
                Settings.Bibles.DefaultStyle = BibleForegroundStyleVM.Style as BibleStyle;
            }
        }

        private void BibleBackgroundVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Background")
            {
                // The background is written to the Bible settings only when the change is reported
                // as "Background".
                Settings.Bibles.DefaultBackground = BibleBackgroundVM.Background;
            }
        }

        #endregion

        #region Slides

        public ForegroundStyleEditorViewModel SlidesForegroundStyleVM { get; set; }
        public BackgroundEditorViewModel SlidesBackgroundVM { get; set; }

        private void SlidesForegroundStyleVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Style")
            {
                // A style that is not a SlideStyle is stored as null.
                Settings.Slides.DefaultStyle = SlidesForegroundStyleVM.Style as SlideStyle;
            }
        }

        private void SlidesBackgroundVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Background")
            {
                // The background is written to the slide settings only when the change is reported
                // as "Background".
                Settings.Slides.DefaultBackground = SlidesBackgroundVM.Background;
            }
        }

        #endregion

        #region Countdown

        public ForegroundStyleEditorViewModel CountdownForegroundStyleVM { get; set; }
        public BackgroundEditorViewModel CountdownBackgroundVM { get; set; }
        
        private void CountdownForegroundStyleVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Style")
            {
                // The countdown and the clock overlay both use TimeStyle, but they are stored in
                // separate settings.
                Settings.DefaultTimeStyle = CountdownForegroundStyleVM.Style as TimeStyle;
            }
        }

        private void CountdownBackgroundVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Background")
            {
                // The background is written to the countdown settings only when the change is
                // reported as "Background".
                Settings.DefaultTimeBackground = CountdownBackgroundVM.Background;
            }
        }

        #endregion

        /// <summary>
        /// This is false only when basic mode is enabled, it disables preferences, and the user is
        /// Pro. For example, Enabled true and DisablePreferences true with IsPro false still give
        /// true.
        /// </summary>
        public bool PreferencesEnabled => !Settings.BasicMode.Enabled || !Settings.BasicMode.DisablePreferences || !IsPro;

        /// <summary>
        /// Raised for any BasicMode property change, whichever property changed. A change in IsPro
        /// does not trigger it.
        /// </summary>
        private void BasicMode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        { OnPropertyChanged("PreferencesEnabled"); }
        
        #endregion
    }
}
