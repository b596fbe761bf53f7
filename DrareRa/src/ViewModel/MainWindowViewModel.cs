/*
 * Acts as the main window's view model, forwarding most properties to the shared DrareRaApp.Model
 * and turning model, activation, culture and database events into its own property-change
 * notifications so bindings refresh. Layout properties read and write the WindowLayout section of
 * CurrentSettings, turning stored numbers into star-sized GridLength values and back. Service-list
 * commands chain through CheckModifiedSL, saveSL, saveAsSL and OpenSL, and loadRecentSL rebuilds
 * the recent-files menu from shortcut files after each open, save or export. The constructor needs
 * the model to exist, because it hooks that instance's events and loads its database. A static
 * service-list Modified event triggers an automatic backup save into the settings folder, and a
 * confirmed window close deletes that backup.
 */
using CommunityToolkit.Mvvm.Input;
using DrareRa.Dialogs;
using DrareRa.Dialogs.OpenFile;
using DrareRa.Dialogs.SaveFile;
using DrareRa.Languages;
using DrareRa.Managers.GoogleSlides;
using DrareRa.Managers.Videos;
using NLog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using static DrareRa.DataStructures.Settings.ApplicationSettings;
using static DrareRa.DataStructures.Settings.ApplicationSettings.ExportSettings;
using DrareRa.Bibles;
using DrareRa.Core;
using System.Windows.Controls;
using DrareRa.Core.Utilities;
using DrareRa.Model;
using DrareRa.Libraries.PowerPoint;
using DrareRa.DataStructures;
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.Settings;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.ServiceList;
using ServiceItem = DrareRa.ServiceList.ServiceItem;
using DrareRa.DataStructures.Database.Songs;
using DrareRa.Windows;
using DrareRa.ProActivation;
using Humanizer;
using MessageBoxResult = DrareRa.Dialogs.MessageBoxResult;
using MessageBoxImage = DrareRa.Dialogs.MessageBoxImage;

namespace DrareRa.ViewModel
{
    /// <summary>
    /// Main window view model. It connects the shared DrareRaApp.Model to the window: layout
    /// sizes saved in settings, the service list file commands (new, open, save, export, recent),
    /// skins, display and alert commands, and dialogs. It listens to Model events and raises its
    /// own property changes so that bindings refresh.
    /// </summary>
    public class MainWindowViewModel : BaseViewModel
    {
        /// <summary>
        /// Holds delegates rather than dialog instances, so every open or import command reads
        /// ViewModelLocator.OpenFileDialog again at the moment it runs instead of at construction
        /// time.
        /// </summary>
        private readonly Func<IOpenFileDialog> openFileDialogFactory;
        private readonly Func<ISaveFileDialog> saveFileDialogFactory;
        /// <summary>
        /// Static, so every instance of this view model writes through the same NLog logger named
        /// after this class.
        /// </summary>
        private static NLog.Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The order of steps matters. The model must exist before any handler is attached, which
        /// is why design mode creates one first. The display name reads ActivationManager. The
        /// database is loaded before the statement list reads statements and before the song and
        /// slide-set ItemChanged handlers are attached, so ItemChanged events raised during that
        /// load, if any, do not reach this view model.
        /// </summary>
        public MainWindowViewModel()
        {
            //initialize the factories from the ViewModelLocator
            openFileDialogFactory = () => ViewModelLocator.OpenFileDialog;
            saveFileDialogFactory = () => ViewModelLocator.SaveFileDialog;

            // Seeds the backing field of Maximised. Its getter still reports Maximized whenever
            // the saved layout says so, whatever this field holds.
            maximised = WindowState.Normal;

            // statusPercentage already defaults to 0, so the equality check in the setter returns
            // early and no change notification is raised here.
            StatusPercentage = 0;

            // In the designer there may be no running application, so a model is created here and
            // the later hooks have something to attach to.
            if (IsInDesignMode)
            {
                //check if the app has been initialised already (for updating the designer)
                if (DrareRaApp.Model == null)
                {
                    // Only created when none exists, so repeated designer refreshes keep reusing
                    // the first model instead of building a new one each time.
                    DrareRaApp.Model = new Model.Model(false, "");
                }

                //perform some dummy change to ensure design mode template is updated for changes
                DisplaysController.ScreenRatio = 1.777;
            }

            // The handlers are attached to the Model instance that exists now. If
            // DrareRaApp.Model is replaced later, this view model keeps listening to the old
            // one.
            DrareRaApp.Model.PropertyChanged += onModel_PropertyChanged;
            // Login and pro-status changes are forwarded from here. They drive IsLoggedIn, the
            // window title and the can-execute state of the two pro-only commands.
            DrareRaApp.Model.ActivationManager.PropertyChanged += ActivationManager_PropertyChanged;

            // Both events are static, so these subscriptions keep this view model reachable for as
            // long as the events' owners live.
            CultureManager.UICultureChanged += CultureManager_UICultureChanged;
            // Each Modified notification causes an automatic backup save of the current service
            // list into the settings folder.
            DrareRa.ServiceList.ServiceList.Modified += onServiceList_Modified;

            // Must run after the activation manager is reachable, because the title depends on
            // IsProUser.
            updateDisplayName();

            // Only the live overlay view model is created here. PreviewVideoOverlayVM keeps its
            // default until something assigns it.
            LiveVideoOverlayVM = new VideoOverlayControlsViewModel(DisplayTypes.Live);

            // Applies the skin stored in settings, falling back to the first entry in Skins when
            // the stored path matches none of them.
            SetSkin();

            DrareRaApp.Model.LoadDatabase();

            //attach an event for when the presentationAlertControl has display an alert
            DisplaysController.ProjectionWindow.AlertDisplayed += onPresentationWindow_AlertDisplayed;

            // Created once here. The handler attached on the next line is what writes edited
            // backgrounds back into the selected item or slide.
            BackgroundEditorVM = new BackgroundEditorViewModel();
            // Without this handler, edits made in the background editor would stay inside the
            // editor and never reach the service item or slide.
            BackgroundEditorVM.PropertyChanged += BackgroundEditorVM_PropertyChanged;

            BasherViewModel = new BasherViewModel();

            StatementListViewVM = new StatementListViewModel();
            // Passes the group headers plus two filtered lists. A statement that has both
            // DisplayOnStartup and DisplayLinkOnStartup set appears in both lists.
            StatementListViewVM.SetStatements(DrareRaApp.Model.StatementGroupHeaders,
                                              DrareRaApp.Model.Statements.Where(statement => statement.DisplayOnStartup).ToList(),
                                              DrareRaApp.Model.Statements.Where(statement => statement.DisplayLinkOnStartup).ToList()
                                              );

            // These database handlers only re-raise CurrentItemName and CurrentItem, deferred
            // through the dispatcher, so the displayed title can follow an edited song or slide
            // set.
            DrareRaApp.Model.SongDatabase.ItemChanged += SongDatabase_SongUpdated;
            DrareRaApp.Model.SlideSetDatabase.ItemChanged += SlideSetDatabase_SlideSetUpdated;

            // Lets a renamed selected item update CurrentItemName without the whole selection
            // having to change.
            DrareRaApp.Model.SelectedServiceItemPropertyChanged += Model_SelectedServiceItemPropertyChanged;

            // Built eagerly here, unlike most commands below, which are created lazily the first
            // time their getter is read.
            OpenDiagnosticsWindowCommand = new RelayCommand(openDiagnosticsWindow);
        }

        /// <summary>
        /// Builds the title from the app name, an optional " Pro" suffix and CurrentVersion,
        /// separated by single spaces. It runs at construction and again on every IsProUser change.
        /// </summary>
        private void updateDisplayName()
        {
            string pro = DrareRaApp.Model.ActivationManager.IsProUser ? " Pro" : "";
            DisplayName = "DrareRa" + pro + " " + DrareRaApp.CurrentVersion;
        }

        #region Properties

        /// <summary>
        /// The child view models are created by field initializers, so they already exist before
        /// the constructor body runs and hooks events.
        /// </summary>
        private ServiceListControlsViewModel serviceListControlsViewModel = new ServiceListControlsViewModel();
        public ServiceListControlsViewModel ServiceListControlsViewModel {
            get { return serviceListControlsViewModel; }
            set {
                // Replacement goes through SetProperty with an explicit property name, so bindings
                // pick up the new child view model.
                SetProperty(ref serviceListControlsViewModel, value, nameof(ServiceListControlsViewModel));
            }
        }


        /// <summary>
        /// Same pattern as the other child view models: created eagerly by the initializer and
        /// replaceable through SetProperty.
        /// </summary>
        private AddServiceItemViewModel addServiceItemViewModel = new AddServiceItemViewModel();
        public AddServiceItemViewModel AddServiceItemViewModel {
            get { return addServiceItemViewModel; }
            set {
                SetProperty(ref addServiceItemViewModel, value, nameof(AddServiceItemViewModel));
            }
        }


        /// <summary>
        /// Same pattern again: the transition selector is created by the initializer and can be
        /// swapped through the setter.
        /// </summary>
        private TransitionSelectorViewModel transitionSelectorViewModel = new TransitionSelectorViewModel();
        public TransitionSelectorViewModel TransitionSelectorViewModel {
            get { return transitionSelectorViewModel; }
            set {
                SetProperty(ref transitionSelectorViewModel, value, nameof(TransitionSelectorViewModel));
            }
        }

        /// <summary>
        /// Rebuilt on every SelectedServiceItem change in onModel_PropertyChanged. It is null when
        /// no item controller is selected.
        /// </summary>
        private ServiceItemDisplayViewModel displayItemControl;
        public ServiceItemDisplayViewModel DisplayItemControl
        {
            get { return displayItemControl; }
            set
            {
                // A reference comparison, so assigning the same view model again raises no
                // notification.
                if (displayItemControl == value)
                    return;

                displayItemControl = value;
                OnPropertyChanged("DisplayItemControl");
            }
        }

        /// <summary>
        /// A plain auto-property with no change notification. It is assigned once in the
        /// constructor, and that instance is the one carrying the Background write-back handler.
        /// </summary>
        public BackgroundEditorViewModel BackgroundEditorVM
        {
            get;
            set;
        }

        /// <summary>
        /// For some reason the data binding in the xaml is not working for DisplayController (DrareRaApp.Model.DisplayController) directly, so added this property
        /// </summary>
        public DisplaysController DisplaysController
        {
            get
            {
                // Reads through the model on every access, so a replaced DisplaysController is
                // seen at the next read, though no change notification is raised for it.
                return DrareRaApp.Model.DisplaysController;
            }
        }


        private WindowState maximised;
        /// <summary>
        /// The saved Maximised flag wins: when it is true the getter reports Maximized; otherwise
        /// it reports whatever state was last set, for example Minimized.
        /// </summary>
        public WindowState Maximised
        {
            get
            {
                if (DrareRaApp.Model.CurrentSettings.WindowLayout.Maximised)
                    return WindowState.Maximized;
                else
                    return maximised;
            }
            set
            {
                // Only a Maximized value stores true. Normal or Minimized both store false, so a
                // minimised window is saved as not maximised.
                DrareRaApp.Model.CurrentSettings.WindowLayout.Maximised = value == WindowState.Maximized;
                maximised = value;

                OnPropertyChanged("Maximised");
            }
        }

        //Transition selector expanded
        public bool TransitionsExpanded
        {
            get
            {
                // Stored directly in the layout settings, so the expanded state of the transitions
                // panel is persisted whenever settings are saved.
                return DrareRaApp.Model.CurrentSettings.WindowLayout.TransitionsOpen;
            }
            set
            {
                // Skips both the settings write and the notification when the value is unchanged.
                if (DrareRaApp.Model.CurrentSettings.WindowLayout.TransitionsOpen == value)
                    return;

                DrareRaApp.Model.CurrentSettings.WindowLayout.TransitionsOpen = value;

                OnPropertyChanged("TransitionsExpanded");
            }
        }

        //Grid row heights
        public GridLength TransitionsRowHeight
        {
            // Three cases: when the panel is hidden, the row is a zero-pixel row; when expanded,
            // it uses the stored star weight, so a stored 2 gives 2*; when collapsed, it is
            // Auto-sized to fit its header.
            get
            {

                if (!TransitionsVisible)
                    return new GridLength(0);
                else if (TransitionsExpanded)
                    return new GridLength(DrareRaApp.Model.CurrentSettings.WindowLayout.TransitionsRowHeight, GridUnitType.Star);
                else
                    return new GridLength(1, GridUnitType.Auto);
            }
            // Only star values are stored, and only while the panel is visible. Auto or pixel
            // lengths pushed back by the grid are dropped, but the notification still fires so the
            // row re-reads the getter.
            set
            {
                if (TransitionsVisible)
                {
                    if (value.IsStar)
                    {
                        DrareRaApp.Model.CurrentSettings.WindowLayout.TransitionsRowHeight = value.Value;

                    }
                }
                OnPropertyChanged("TransitionsRowHeight");
            }
        }

        /// <summary>
        /// This hides the translations box on the main screen for the basic mode.
        /// *BUT* does not remove the functionality on the live-screen overlay as this is importiant on stream.
        /// </summary>
        public bool TransitionsVisible
        {
            // The panel is hidden only when TransitionsHidden is set and the user is pro. A
            // non-pro user always sees it, whatever that setting holds.
            get
            {
                //dont show if hidden in settings and is pro user
                return (!DrareRaApp.Model.CurrentSettings.BasicMode.TransitionsHidden || !DrareRaApp.Model.ActivationManager.IsProUser);
            }
        }

        public GridLength ServiceListRowHeight
        {
            get
            {

                // The stored number is always used as a star weight, so it is proportional to the
                // other star rows rather than a pixel height.
                return new GridLength(DrareRaApp.Model.CurrentSettings.WindowLayout.ServiceListRowHeight, GridUnitType.Star);
            }
            set
            {
                // Ignores non-star values, for example an Auto or pixel length produced while the
                // grid re-measures, so the stored weight only changes on a real star resize.
                if (value.IsStar)
                {
                    DrareRaApp.Model.CurrentSettings.WindowLayout.ServiceListRowHeight = value.Value;
                }
                OnPropertyChanged("ServiceListRowHeight");
            }
        }

        /// <summary>
        /// Three sources of the answer. A low-priority background uses its own separate saved flag.
        /// A hidden background always reports false. Every other case, including no selection, uses
        /// the shared BackgroundsOpen flag.
        /// </summary>
        public bool BackgroundsExpanded
        {
            get
            {
                //if its a saved setting then the selected item will follow, instead of its own. But just dont show it in this case
                if (DrareRaApp.Model.SelectedServiceItem != null)
                {
                    // Low-priority items keep their own expanded flag, so toggling the editor for
                    // them does not change the flag used by normal items.
                    if(DrareRaApp.Model.SelectedItemController.LowPriorityBackground)
                    {
                        return DrareRaApp.Model.CurrentSettings.WindowLayout.LowPriorityBackgroundsOpen;
                    }
                    if(
                        DrareRaApp.Model.SelectedItemController.BackgroundHidden
                    )
                    {
                        //since no background editor is visible say that its not expanded as this will prevent the user setting it as background_hidden
                        return false;
                    }
                }
                
                //this also hides background editor if non-expanded
                return DrareRaApp.Model.CurrentSettings.WindowLayout.BackgroundsOpen;
            }
            // Mirrors the getter. The low-priority branch writes its own flag and returns before
            // the notifications below. The hidden-background branch ignores the value entirely.
            // Only the two BackgroundsOpen branches reach the notifications at the end.
            set
            {
                //if its a saved setting then the selected item will follow, instead of its own. But just dont show it in this case
                if (DrareRaApp.Model.SelectedServiceItem != null)
                {
                    // Checked first, so an item that is both low priority and background-hidden
                    // follows the low-priority flag, the same precedence as in the getter.
                    if (DrareRaApp.Model.SelectedItemController.LowPriorityBackground)
                    {

                        //this basically can't happen because low priority background service lists cannot be edited
                        //but leave it here for safety and debugging
                        if (DrareRaApp.Model.CurrentSettings.WindowLayout.LowPriorityBackgroundsOpen == value)
                            return;

                        DrareRaApp.Model.CurrentSettings.WindowLayout.LowPriorityBackgroundsOpen = value;
                        return;
                    }
                    else if (
                        DrareRaApp.Model.SelectedItemController.BackgroundHidden
                    )
                    {
                        //orthewise you cant open up the background editor box, if hidden
                        return;
                    }
                    else
                    {
                        // Unchanged values return early, so no settings write and no notification
                        // happen.
                        if (DrareRaApp.Model.CurrentSettings.WindowLayout.BackgroundsOpen == value)
                            return;

                        DrareRaApp.Model.CurrentSettings.WindowLayout.BackgroundsOpen = value;
                    }

                }
                else
                {
                    // With nothing selected, the shared BackgroundsOpen flag is the only state
                    // involved.
                    if (DrareRaApp.Model.CurrentSettings.WindowLayout.BackgroundsOpen == value)
                        return;

                    DrareRaApp.Model.CurrentSettings.WindowLayout.BackgroundsOpen = value;
                }

                // BackgroundRowHeight is notified too, because its getter picks a star or Auto
                // height depending on BackgroundsExpanded.
                OnPropertyChanged("BackgroundsExpanded");
                OnPropertyChanged("BackgroundRowHeight");
            }
        }

        /// <summary>
        /// A star-weighted row like the service-list row. Its weight comes from and goes back to
        /// WindowLayout.ItemDisplayRowHeight.
        /// </summary>
        public GridLength ItemDisplayRowHeight
        {
            get
            {

                return new GridLength(DrareRaApp.Model.CurrentSettings.WindowLayout.ItemDisplayRowHeight, GridUnitType.Star);
            }
            set
            {
                // Non-star lengths are ignored, so only a real star resize changes the stored
                // weight.
                if (value.IsStar)
                {
                    DrareRaApp.Model.CurrentSettings.WindowLayout.ItemDisplayRowHeight = value.Value;

                }
                OnPropertyChanged("ItemDisplayRowHeight");
            }
        }

        /// <summary>
        /// Same three-case logic as TransitionsRowHeight: a zero-pixel row when hidden, the stored
        /// star weight when expanded, and Auto when collapsed.
        /// </summary>
        public GridLength BackgroundRowHeight
        {
            get
            {
                if (!BackgroundVisible)
                    return new GridLength(0);
                else if (BackgroundsExpanded)
                    return new GridLength(DrareRaApp.Model.CurrentSettings.WindowLayout.BackgroundRowHeight, GridUnitType.Star);
                else
                    return new GridLength(1, GridUnitType.Auto);
            }
            set
            {
                // While the background row is hidden its zero height is not stored, so the
                // previous weight comes back when the row reappears.
                if (BackgroundVisible)
                {
                    if (value.IsStar)
                    {
                        DrareRaApp.Model.CurrentSettings.WindowLayout.BackgroundRowHeight = value.Value;

                    }
                }
                OnPropertyChanged("BackgroundRowHeight");
            }
        }

        /// <summary>
        /// All three conditions must hold: no selected controller or one whose background is not
        /// hidden, a service list that is not exported, and basic-mode hiding not in force. That
        /// hiding only applies to pro users.
        /// </summary>
        public bool BackgroundVisible
        {
            get
            {
                //dont show it if this background level is hidden or its an exported service list
                return (DrareRaApp.Model.SelectedItemController == null || !DrareRaApp.Model.SelectedItemController.BackgroundHidden) && !DrareRaApp.Model.ServiceList.IsExported &&
                    (
                        !DrareRaApp.Model.CurrentSettings.BasicMode.BackgroundsHidden || !DrareRaApp.Model.ActivationManager.IsProUser
                    )
                ;
            }
        }

        /// <summary>
        /// The three column widths are star weights shared among themselves. For example, stored
        /// values 1, 2 and 1 give 25%, 50% and 25% of the available width.
        /// </summary>
        public GridLength LeftColumnWidth
        {
            get
            {

                return new GridLength(DrareRaApp.Model.CurrentSettings.WindowLayout.LeftColumnWidth, GridUnitType.Star);
            }
            set
            {
                // Non-star widths are ignored, so only a star resize of the column changes the
                // stored weight.
                if (value.IsStar)
                {
                    DrareRaApp.Model.CurrentSettings.WindowLayout.LeftColumnWidth = value.Value;
                }
                OnPropertyChanged("LeftColumnWidth");
            }
        }

        /// <summary>
        /// The centre column follows the same star-weight rule, stored in
        /// WindowLayout.CentreColumnWidth.
        /// </summary>
        public GridLength CentreColumnWidth
        {
            get
            {

                return new GridLength(DrareRaApp.Model.CurrentSettings.WindowLayout.CentreColumnWidth, GridUnitType.Star);
            }
            set
            {
                // Only a star length updates the saved centre weight; other lengths just trigger a
                // re-read.
                if (value.IsStar)
                {
                    DrareRaApp.Model.CurrentSettings.WindowLayout.CentreColumnWidth = value.Value;
                }
                OnPropertyChanged("CentreColumnWidth");
            }
        }

        /// <summary>
        /// The right column follows the same star-weight rule, stored in
        /// WindowLayout.RightColumnWidth.
        /// </summary>
        public GridLength RightColumnWidth
        {
            get
            {

                return new GridLength(DrareRaApp.Model.CurrentSettings.WindowLayout.RightColumnWidth, GridUnitType.Star);
            }
            set
            {
                // Only a star length updates the saved right-column weight; other lengths just
                // trigger a re-read.
                if (value.IsStar)
                {
                    DrareRaApp.Model.CurrentSettings.WindowLayout.RightColumnWidth = value.Value;
                }
                OnPropertyChanged("RightColumnWidth");
            }
        }

        #endregion

        public double PresentationAspectRatio
        {
            get
            {
                // Width over height of the presentation display. For example, a size of 1920 by
                // 1080 gives about 1.777. Because this is double division, a zero height yields
                // infinity, or NaN when both sides are zero.
                Point presentationWindowSize = DrareRaApp.Model.DisplaysController.ProjectionWindow.GetPresentationDisplaySize();
                return presentationWindowSize.X / presentationWindowSize.Y;
            }
        }

        /// <summary>
        /// Changes are notified only when a different reference is assigned.
        /// </summary>
        private VideoOverlayControlsViewModel previewVideoOverlayVM;
        public VideoOverlayControlsViewModel PreviewVideoOverlayVM
        {
            get
            {
                return previewVideoOverlayVM;
            }
            set
            {
                if (previewVideoOverlayVM == value)
                    return;

                previewVideoOverlayVM = value;
                OnPropertyChanged("PreviewVideoOverlayVM");
            }
        }


        /// <summary>
        /// Created in the constructor for DisplayTypes.Live. The setter notifies only when a
        /// different reference is assigned.
        /// </summary>
        private VideoOverlayControlsViewModel liveVideoOverlayVM;
        public VideoOverlayControlsViewModel LiveVideoOverlayVM
        {
            get
            {
                return liveVideoOverlayVM;
            }
            set
            {
                if (liveVideoOverlayVM == value)
                    return;

                liveVideoOverlayVM = value;
                OnPropertyChanged("LiveVideoOverlayVM");
            }
        }

        /// <summary>
        /// Progress value for the status bar. The operations in this class set 10 before work
        /// starts and 100 when it finishes, and set 0 on an open failure.
        /// </summary>
        double statusPercentage;
        public double StatusPercentage
        {
            get
            {
                return statusPercentage;
            }
            set
            {
                if (statusPercentage == value)
                    return;

                statusPercentage = value;
                OnPropertyChanged("StatusPercentage");
            }
        }

        /// <summary>
        /// Set to red when opening a service list fails. The equality check prevents notifying for
        /// the same colour twice.
        /// </summary>
        private Color statusColour;
        public Color StatusColour
        {
            get
            {
                return statusColour;
            }
            set
            {
                if (statusColour == value)
                    return;

                statusColour = value;
                OnPropertyChanged("StatusColour");
            }
        }

        #region Statement

        /// <summary>
        /// Filled in the constructor with the startup statements. Replacing it notifies bindings
        /// only on a different reference.
        /// </summary>
        private StatementListViewModel statementListViewVM;
        public StatementListViewModel StatementListViewVM
        {
            get
            {
                return statementListViewVM;
            }
            set
            {
                if (statementListViewVM == value)
                    return;

                statementListViewVM = value;
                OnPropertyChanged("StatementListViewVM");
            }
        }
        #endregion






        //values for binding
        public VideoManager VideoManager
        {
            // Pass-through so XAML can bind to the model's video manager through this view model.
            get
            {
                return DrareRaApp.Model.VideoManager;
            }
        }

        /// <summary>
        /// Pass-through for bindings to the model's presentation controller.
        /// </summary>
        public PowerpointController PowerPointController
        {
            get
            {
                return DrareRaApp.Model.PowerPointController;
            }
        }

        /// <summary>
        /// Pass-through for bindings to the model's slides manager.
        /// </summary>
        public GoogleSlidesManager GoogleSlidesManager
        {
            get
            {
                return DrareRaApp.Model.GoogleSlidesManager;
            }
        }

        #region Commands

        /// <summary>
        /// Takes the window's closing CancelEventArgs. If CheckModifiedSL returns false, meaning
        /// the user cancelled the save prompt, the close is cancelled. Otherwise settings are saved
        /// and the auto-backup is deleted, so the backup only survives a close that did not go
        /// through this path.
        /// </summary>
        private ICommand closeMainWindowCommand;
        public ICommand CloseMainWindowCommand
        {
            get
            {
                if (closeMainWindowCommand == null)
                {
                    closeMainWindowCommand = new RelayCommand<CancelEventArgs>((cancel) =>
                    {
                        if (CheckModifiedSL())
                        {
                            // Settings are saved before the backup is removed, so layout and skin
                            // choices are written even when the service list itself was not saved.
                            DrareRaApp.Model.SaveSettings();

                            logger.Info("View closed");

                            //remove the back-up if it exists
                            if (File.Exists(DrareRaApp.Model.SettingsPath + "auto_backup_service.fws"))
                                File.Delete(DrareRaApp.Model.SettingsPath + "auto_backup_service.fws");

                        }
                        else
                        {
                            // Setting Cancel keeps the window open, so the user can return to the
                            // unsaved service list.
                            cancel.Cancel = true;
                        }
                    });
                }
                return closeMainWindowCommand;
            }
        }

        #region Clicker commands
        /// <summary>
        /// Selection moves first and GoLive runs second, so the item after the live one is what
        /// actually goes live.
        /// </summary>
        private ICommand clickerNextCommand;
        public ICommand ClickerNextCommand
        {
            get
            {
                if (clickerNextCommand == null)
                {
                    clickerNextCommand = new RelayCommand(() =>
                    {
                        DrareRaApp.Model.ClickerSelectAfterLive();
                        DrareRaApp.Model.GoLive();
                    });
                }
                return clickerNextCommand;
            }
        }

        /// <summary>
        /// Mirror of the next command: the item before the live one is selected and then sent live,
        /// in that order.
        /// </summary>
        private ICommand clickerPreviousCommand;
        public ICommand ClickerPreviousCommand
        {
            get
            {
                if (clickerPreviousCommand == null)
                {
                    clickerPreviousCommand = new RelayCommand(() =>
                    {
                        DrareRaApp.Model.ClickerSelectBeforeLive();
                        DrareRaApp.Model.GoLive();
                    });
                }
                return clickerPreviousCommand;
            }
        }

        #endregion

        /// <summary>
        /// Sends whatever is currently selected live, with no change of selection.
        /// </summary>
        private ICommand goLiveCommand;
        public ICommand GoLiveCommand
        {
            get
            {
                if (goLiveCommand == null)
                {
                    goLiveCommand = new RelayCommand(() =>
                    {
                        DrareRaApp.Model.GoLive();
                    });
                }
                return goLiveCommand;
            }
        }

        /// <summary>
        /// Builds a new command each time the getter is read instead of caching it.
        /// </summary>
        public ICommand OpenShopCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    logger.Info("Opening Shop");

                    var vm = new ShopWindowViewModel();
                    // A new ShopWindowViewModel is built for every opening, so no state carries
                    // over between shop windows.
                    ViewModelLocator.DialogService.ShowWindow<ShopWindow>(this, vm);
                });
            }
        }

        private ICommand getStartedCommand;
        public ICommand GetStartedCommand
        {
            get
            {
                // Created once and cached in the field, like most commands here.
                if (getStartedCommand == null)
                {
                    getStartedCommand = new RelayCommand(() =>
                    {
                        // The guide path is resolved against the folder of the entry assembly, not
                        // the current working directory.
                        var exeFile = Assembly.GetEntryAssembly().Location;
                        string filepath = FileSystemUtilities.PathCombine(Path.GetDirectoryName(exeFile), @"Help\DrareRa_-_Getting_Started_Guide.pdf");

                        // The path is wrapped in quotes so a folder containing spaces reaches
                        // explorer.exe as a single argument.
                        Process.Start("explorer.exe", "\"" + filepath + "\"");

                    });
                }
                return getStartedCommand;
            }
        }

        private ICommand goToURLCommand;
        public ICommand GoToURLCommand
        {
            get
            {
                if (goToURLCommand == null)
                {
                    // The command parameter is the URL string, passed straight to
                    // WebUtilities.OpenURLinBrowser.
                    goToURLCommand = new RelayCommand<string>(WebUtilities.OpenURLinBrowser);
                }
                return goToURLCommand;
            }
        }

        private ICommand aboutBoxCommand;
        public ICommand AboutBoxCommand
        {
            get
            {
                if (aboutBoxCommand == null)
                {
                    aboutBoxCommand = new RelayCommand(() =>
                    {
                        // A fresh view model is created for each opening of the about box.
                        var vm = new AboutBoxViewModel();
                        ViewModelLocator.DialogService.ShowDialog<AboutBox>(this, vm);
                    });
                }
                return aboutBoxCommand;
            }
        }

        private ICommand toggleProjectionWindowCommand;
        public ICommand ToggleProjectionWindowCommand
        {
            get
            {
                if (toggleProjectionWindowCommand == null)
                {
                    toggleProjectionWindowCommand = new RelayCommand(() =>
                    {
                        // Flips the current state, so repeated use alternates between showing and
                        // hiding the projection window.
                        DisplaysController.ProjectionWindowDisplayed = !DisplaysController.ProjectionWindowDisplayed;
                    });
                }
                return toggleProjectionWindowCommand;
            }
        }

        private ICommand toggleStageWindowCommand;
        public ICommand ToggleStageWindowCommand
        {
            get
            {
                if (toggleStageWindowCommand == null)
                {
                    toggleStageWindowCommand = new RelayCommand(() =>
                    {
                        // Same toggle pattern for the stage window, driven by
                        // DisplaysController.StageWindowDisplayed.
                        DisplaysController.StageWindowDisplayed = !DisplaysController.StageWindowDisplayed;
                    });
                }
                return toggleStageWindowCommand;
            }
        }

        private ICommand setDisplayStateCommand;
        public ICommand SetDisplayStateCommand
        {
            get
            {
                if (setDisplayStateCommand == null)
                {
                    // The parameter is the DisplayState to switch to, assigned directly to
                    // DisplaysController.CurrentState.
                    setDisplayStateCommand = new RelayCommand<DisplayState>(state =>
                    {
                        DisplaysController.CurrentState = state;
                    });
                }
                return setDisplayStateCommand;
            }
        }

        private ICommand setPresentationDisplaysCommand;
        public ICommand SetPresentationDisplaysCommand
        {
            get
            {
                if (setPresentationDisplaysCommand == null)
                {
                    setPresentationDisplaysCommand = new RelayCommand<object>(device =>
                    {
                        // The parameter must be a Screen, because the cast throws
                        // InvalidCastException for anything else. Only the DeviceName string is
                        // stored.
                        DisplaysController.DisplayMonitor = ((Screen)device).DeviceName;
                    });
                }
                return setPresentationDisplaysCommand;
            }
        }

        private ICommand setStageDisplaysCommand;
        public ICommand SetStageDisplaysCommand
        {
            get
            {
                if (setStageDisplaysCommand == null)
                {
                    setStageDisplaysCommand = new RelayCommand<object>(device =>
                    {
                        // Same as the presentation selection, but stores the device name as the
                        // stage display monitor.
                        DisplaysController.StageDisplayMonitor = ((Screen)device).DeviceName;
                    });
                }
                return setStageDisplaysCommand;
            }
        }

        private ICommand displayAlertCommand;
        public ICommand DisplayAlertCommand
        {
            get
            {
                if (displayAlertCommand == null)
                {
                    displayAlertCommand = new RelayCommand(() =>
                    {
                        // Each invocation opens a separate alert window with its own new view
                        // model.
                        var displayAlertWindowVm = new AlertWindowViewModel();

                        ViewModelLocator.DialogService.ShowWindow<AlertWindow>(this, displayAlertWindowVm);
                    });
                }
                return displayAlertCommand;
            }
        }
        /// <summary>
        /// Subscribed to the projection window's AlertDisplayed in the constructor. It tells the
        /// model's Alerter that the alert has been shown.
        /// </summary>
        private void onPresentationWindow_AlertDisplayed()
        {
            DrareRaApp.Model.Alerter.onPresentationAlertControl_AlertDisplayed();
        }

        /// <summary>
        /// Returns a new command on each read. After ShowDialog returns, the model applies the
        /// changed settings and then saves them, in that order.
        /// </summary>
        public ICommand OpenPreferencesCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    logger.Info("Opening Preferences");

                    var vm = new PreferencesWindowViewModel();
                    ViewModelLocator.DialogService.ShowDialog<PreferencesWindow>(this, vm);

                    // UpdateSettings runs before SaveSettings, so the changes are applied as well
                    // as written to disk.
                    DrareRaApp.Model.UpdateSettings();
                    DrareRaApp.Model.SaveSettings();
                });
            }
        }

        /// <summary>
        /// Same as OpenPreferencesCommand, but selects a page before showing.
        /// HandleErrorReportingNotSet uses it to jump straight to the error-reporting page.
        /// </summary>
        public RelayCommand<PreferencesPageType> OpenPreferencesToPageCommand
        {
            get
            {
                return new RelayCommand<PreferencesPageType>((page) =>
                {
                    logger.Info("Opening Preferences");

                    var vm = new PreferencesWindowViewModel();
                    vm.SelectPage(page);

                    ViewModelLocator.DialogService.ShowDialog<PreferencesWindow>(this, vm);

                    DrareRaApp.Model.UpdateSettings();
                    DrareRaApp.Model.SaveSettings();
                });
            }
        }

        /// <summary>
        /// Assigned in the constructor. The open command below captures this instance's method on
        /// its first read, so a later replacement is not picked up by that command.
        /// </summary>
        public BasherViewModel BasherViewModel { get; set; }
        private ICommand openBasherCommand;
        public ICommand OpenBasherCommand
        {
            get
            {
                if (openBasherCommand == null)
                {
                    // The parameter is a BasherModes value passed straight to
                    // BasherViewModel.OpenBasher.
                    openBasherCommand = new RelayCommand<BasherModes>(BasherViewModel.OpenBasher);
                }
                return openBasherCommand;
            }
        }

        private ICommand toggleClockOverlay;
        public ICommand ToggleClockOverlay
        {
            get
            {
                // Built on first read and cached in the field.
                if (toggleClockOverlay == null)
                {
                    toggleClockOverlay = new RelayCommand(() =>
                    {
                        logger.Info("Opening Basher");

                        // Flips the saved flag and applies it with UpdateSettings. It is written
                        // to disk later by SaveSettings, for example on window close or after
                        // preferences.
                        DrareRaApp.Model.CurrentSettings.ClockOverlayEnabled = !DrareRaApp.Model.CurrentSettings.ClockOverlayEnabled;
                        DrareRaApp.Model.UpdateSettings();
                    });
                }
                return toggleClockOverlay;
            }
        }

        /// <summary>
        /// Assigned in the constructor and bound by the view. Each execution opens a new
        /// diagnostics window.
        /// </summary>
        public ICommand OpenDiagnosticsWindowCommand { get; set; }
        private void openDiagnosticsWindow() 
        {            
            var vm = new DiagnosticsWindowViewModel();
            ViewModelLocator.DialogService.ShowWindow<DiagnosticsWindow>(this, vm);
        }

        /// <summary>
        /// Runs synchronously on the caller's thread. If ReindexDatabase throws, the exception
        /// propagates and the status stays at 10.
        /// </summary>
        public void ReindexDatabase()
        {
            StatusPercentage = 10;

            DrareRaApp.Model.ReindexDatabase();

            StatusPercentage = 100;
        }

        private ICommand reIndexCommand;
        public ICommand ReindexCommand
        {
            get
            {
                if (reIndexCommand == null)
                {
                    // The command calls ReindexDatabase directly, so the same status updates
                    // apply.
                    reIndexCommand = new RelayCommand(ReindexDatabase);
                }
                return reIndexCommand;
            }
        }

        private ICommand createSongCommand;
        public ICommand CreateSongCommand
        {
            get
            {
                if (createSongCommand == null)
                {
                    createSongCommand = new RelayCommand(() =>
                    {
                        // After ShowDialog returns, an empty Filename means no song file was
                        // produced, and the command stops there.
                        var vm = new EditSongWindowViewModel();
                        ViewModelLocator.DialogService.ShowDialog<EditSongWindow>(this, vm);

                        //if the song name is empty then abort
                        if (!string.IsNullOrEmpty(vm.Song.Filename))
                        {
                            //ensure the created song is in the database (with the new updated details)
                            //if its already in the database then edit it. Otherwise, add it to it
                            if (DrareRaApp.Model.SongDatabase.AddItem(vm.Song.Filename))
                            {
                                //add it to the songlist as well
                                DrareRaApp.Model.AddItemToServiceList(new SongServiceItem(DrareRaApp.Model.SongDatabase[vm.Song.Filename].Name, vm.Song.Filename));
                            }
                        }
                    });
                }
                return createSongCommand;
            }
        }

        private ICommand importSongCommand;
        public ICommand ImportSongCommand
        {
            get
            {
                if (importSongCommand == null)
                {
                    importSongCommand = new RelayCommand(() =>
                    {
                        // The import window works on its own; nothing is done here once the dialog
                        // closes.
                        SongImporterWindowViewModel vm = new SongImporterWindowViewModel();
                        ViewModelLocator.DialogService.ShowDialog<SongImporterWindow>(this, vm);
                    });
                }
                return importSongCommand;
            }
        }

        private ICommand importBibleCommand;
        public ICommand ImportBibleCommand
        {
            get
            {
                if (importBibleCommand == null)
                {
                    importBibleCommand = new RelayCommand(() =>
                    {
                        // Bible import runs entirely inside its dialog; nothing is done here
                        // afterwards.
                        var vm = new BibleImporterWindowViewModel();
                        ViewModelLocator.DialogService.ShowDialog<BibleImporterWindow>(this, vm);
                    });
                }
                return importBibleCommand;
            }
        }

        private ICommand manageDatabaseCommand;
        public ICommand ManageDatabaseCommand
        {
            get
            {
                if (manageDatabaseCommand == null)
                {
                    manageDatabaseCommand = new RelayCommand(() =>
                    {
                        // Database management also runs entirely inside its dialog.
                        var vm = new DatabaseManagerWindowViewModel();
                        ViewModelLocator.DialogService.ShowDialog<DatabaseManagerWindow>(this, vm);
                    });
                }
                return manageDatabaseCommand;
            }
        }

        /// <summary>
        /// Typed as RelayCommand rather than ICommand so NotifyCanExecuteChanged can be called when
        /// pro status changes. It can only execute for pro users.
        /// </summary>
        private RelayCommand importSongSelectCommand;
        public RelayCommand ImportSongSelectCommand
        {
            get
            {
                if (importSongSelectCommand == null)
                {
                    importSongSelectCommand = new RelayCommand(() =>
                    {
                        var vm = new SongSelectWindowViewModel();
                        ViewModelLocator.DialogService.ShowWindow<SongSelectWindow>(this, vm);
                    }, () => DrareRaApp.Model.ActivationManager.IsProUser);
                }
                return importSongSelectCommand;
            }
        }

        /// <summary>
        /// Also pro-only, and refreshed together with ImportSongSelectCommand in
        /// ActivationManager_PropertyChanged.
        /// </summary>
        private RelayCommand openCCLReportCommand;
        public RelayCommand OpenCCLReportCommand
        {
            get
            {
                if (openCCLReportCommand == null)
                {
                    openCCLReportCommand = new RelayCommand(() =>
                    {
                        var vm = new CCLReportWindowViewModel();
                        ViewModelLocator.DialogService.ShowDialog<CCLReportWindow>(this, vm);
                    }, () => DrareRaApp.Model.ActivationManager.IsProUser);
                }
                return openCCLReportCommand;
            }
        }

        #region Login

        /// <summary>
        /// Read through to the activation manager. Its change notification comes from
        /// ActivationManager_PropertyChanged.
        /// </summary>
        public bool IsLoggedIn
        {
            get
            {
                return DrareRaApp.Model.ActivationManager.IsLoggedIn;
            }
        }

        /// <summary>
        /// Matches property names with nameof, so renaming the activation manager's properties
        /// keeps this in step. Any other property name is ignored.
        /// </summary>
        private void ActivationManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName == nameof(ActivationManager.IsLoggedIn))
                OnPropertyChanged(nameof(IsLoggedIn));
            if(e.PropertyName == nameof(ActivationManager.IsProUser))
            {
                // Keeps the " Pro" suffix in the window title in line with the activation state.
                updateDisplayName();

                // mark import song from ccli as dirty when IsProUser changes
                DispatcherHelper.UIDispatcher.Invoke(() => {
                    ImportSongSelectCommand.NotifyCanExecuteChanged();
                    OpenCCLReportCommand.NotifyCanExecuteChanged();
                });
            }
        }

        private ICommand checkForUpdatesCommand;
        public ICommand CheckForUpdatesCommand
        {
            get
            {
                if (checkForUpdatesCommand == null)
                {
                    // The async lambda is awaited inside the command. The caller of Execute does
                    // not wait for the update check to finish.
                    checkForUpdatesCommand = new RelayCommand(async () => await DrareRaApp.Model.TryCheckForUpdatesAsync(true));
                }

                return checkForUpdatesCommand;
            }
        }

        private ICommand loginRegisterCommand;
        public ICommand LoginRegisterCommand
        {
            get
            {
                if (loginRegisterCommand == null)
                {
                    loginRegisterCommand = new RelayCommand(() =>
                    {
                        // Connectivity is checked before any window opens. When it fails, the user
                        // only gets a pending notification.
                        if (ActivationManager.CanConnectToFWActivationServer())
                        {
                            ActivateWindowViewModel vm = new ActivateWindowViewModel(DrareRaApp.Model.ActivationManager);
                            ViewModelLocator.DialogService.ShowDialog<ActivateWindow>(this, vm);
                        }
                        else
                        {
                            DrareRaApp.Model.Notifier.PendingNotifications.Add(new Notification("Could not connect to the DrareRa website in order to login"));
                        }
                    });
                }

                return loginRegisterCommand;
            }
        }

        private ICommand logOutCommand;
        public ICommand LogOutCommand
        {
            get
            {
                if (logOutCommand == null)
                {
                    logOutCommand = new RelayCommand(() =>
                    {
                        // Logs out through the activation manager. The resulting IsLoggedIn and
                        // IsProUser changes reach this view model through its PropertyChanged
                        // handler.
                        DrareRaApp.Model.ActivationManager.Logout();
                    });
                }

                return logOutCommand;
            }
        }

        #endregion
        #endregion


        #region Service List Commands
        /// <summary>
        /// Both properties can fall back to localized resource text (BasicView strings), so they
        /// are re-raised to pick up the new language.
        /// </summary>
        private void CultureManager_UICultureChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("CurrentItemName");
            OnPropertyChanged("ServiceListFileName");
        }

        /// <summary>
        /// Shows a notification only after the first run and while the error-reporting preference
        /// is still unset. Yes opens preferences at the ErrorReporting page, and No has no action.
        /// </summary>
        public void HandleErrorReportingNotSet()
        {
            //ensure that the first run happens before
            if (!DrareRaApp.FirstRun && DrareRaApp.Model.CurrentSettings.ErrorReportingNotSet)
            {
                var notification = new Notification("Your error reporting preferences have not been set. Would you like to set them now?");
                notification.AutoClose = false;
                // The default buttons are cleared first, so the notification ends up with exactly
                // the Yes and No buttons added below.
                notification.Buttons.Clear();
                notification.Buttons.Add(new NotificationButtonDescriptor() { Text = "Yes", Action = () => OpenPreferencesToPageCommand.Execute(PreferencesPageType.ErrorReporting) });
                notification.Buttons.Add(new NotificationButtonDescriptor() { Text = "No", Action = null });

                Model.Notifier.PendingNotifications.Add(notification);
            }
        }
        
        /// <summary>
        /// Event listener for when the model is updated
        /// Send notifications to foward the Model updates
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Dispatches on the model's property name as a string. Names not listed in this switch
            // are ignored, and a renamed model property would silently stop being forwarded.
            switch (e.PropertyName)
            {
                // Because CurrentItem changed, the background editor, the item display and the
                // CurrentItemName and CurrentItem bindings all need refreshing here.
                case "SelectedServiceItem":
                    //fire off an event to notify that CurrentServiceName has changed
                    OnPropertyChanged("CurrentItemName");
                    OnPropertyChanged("CurrentItem");

                    //update the background editor and editor displays with the new selected item
                    OnPropertyChanged("BackgroundsExpanded");
                    OnPropertyChanged("BackgroundRowHeight");
                    OnPropertyChanged("BackgroundVisible");

                    //remove any existing display controls
                    if (DisplayItemControl != null)
                    {
                        // Cleared before a new view model is generated, so the view drops the old
                        // item's display even if generation below fails.
                        DisplayItemControl = null;
                    }

                    // With no controller, DisplayItemControl stays null, set either here or in the
                    // else branch.
                    if (DrareRaApp.Model.SelectedItemController != null)
                    {
                        // Each selection gets a freshly generated display view model from the
                        // selected item's controller.
                        ServiceItemDisplayViewModel displayVM = DrareRaApp.Model.SelectedItemController.GenerateViewModel(DrareRaApp.Model.SelectedServiceItem);

                        DisplayItemControl = displayVM;

                        //check it's not a slide set one
                        if (DrareRaApp.Model.SelectedServiceItem.GetType() == typeof(SlidesServiceItem))
                        {
                            //when updating the background, switch this to control the slide instead - if not null and a slide object
                            if (DrareRaApp.Model.SelectedServiceSubItem != null && DrareRaApp.Model.SelectedServiceSubItem.GetType() == typeof(Slide))
                            {
                                BackgroundEditorVM.Background = (DrareRaApp.Model.SelectedServiceSubItem as Slide).Background;
                            }
                        }
                        else
                        {

                            //if the selected service item background is null (slide-set item) then use the background from the specific controller instead
                            BackgroundEditorVM.Background = DrareRaApp.Model.SelectedServiceItem.Background
                                ?? DrareRaApp.Model.SelectedItemController.DefaultBackgroundFromSettings();
                        }
                    }
                    else
                    {
                        //clear the current control
                        DisplayItemControl = null;
                    }

                    // CurrentItem may be null, giving a null name. Otherwise Humanize turns a type
                    // name such as SongServiceItem into "Song Service Item".
                    logger.Info("Selected " + CurrentItem?.GetType().Name.Humanize(LetterCasing.Title), new Dictionary<string, string>() { { "ServiceItemIndex", CurrentItem?.Index }, { "ServiceItemType", CurrentItem?.GetType().Name } });
                    break;
                case "ServiceList":

                    // A new service list changes the displayed file name and the exported flag.
                    OnPropertyChanged("ServiceListFileName");
                    OnPropertyChanged("ServiceListExported");

                    // BackgroundVisible also depends on IsExported, so the background row is
                    // re-evaluated for the new list.
                    OnPropertyChanged("BackgroundVisible");
                    OnPropertyChanged("BackgroundRowHeight");
                    break;
                case "CurrentSettings":
                    // These getters read BasicMode settings, so a replaced settings object has to
                    // refresh every one of them.
                    OnPropertyChanged("TransitionsVisible");
                    OnPropertyChanged("TransitionsRowHeight");
                    OnPropertyChanged("BackgroundVisible");
                    OnPropertyChanged("BackgroundRowHeight");
                    OnPropertyChanged("UserManagementHidden");
                    break;
                case "SelectedServiceSubItem":
                    //update the background editor and editor displays with the new selected item
                    //do this for the slides and if not slides (not reset based on slideset then, since its not a slide object)
                    if (
                          DrareRaApp.Model.SelectedServiceItem != null &&
                          DrareRaApp.Model.SelectedServiceItem.GetType() == typeof(SlidesServiceItem) &&
                          DrareRaApp.Model.SelectedServiceSubItem != null &&
                          DrareRaApp.Model.SelectedServiceSubItem.GetType() == typeof(Slide)
                        )
                    {
                        BackgroundEditorVM.Background = (DrareRaApp.Model.SelectedServiceSubItem as Slide).Background;
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles when a property on the currently selected ServiceItem has changed, to inform the View to update any bindings to it
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Model_SelectedServiceItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a Title change matters here, because CurrentItemName is the only property
            // derived from it.
            if (e.PropertyName == "Title")
            {
                OnPropertyChanged("CurrentItemName");
            }
        }

        /// <summary>
        /// Listener for when the background manager has made a change to the background, which then updates the service manager to this change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BackgroundEditorVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Writes the editor's background into the selected Slide for slide sets, or into the
            // item itself otherwise. When the editor was just loaded from that same target, this
            // assigns back the value it came from.
            if (e.PropertyName == "Background")
            {
                if (DrareRaApp.Model.SelectedServiceItem != null)
                {
                    if (DrareRaApp.Model.SelectedServiceItem.GetType() == typeof(SlidesServiceItem))
                    {
                        //for selected slide set - also update the slide background itself, not just the service item
                        if (DrareRaApp.Model.SelectedServiceSubItem != null && DrareRaApp.Model.SelectedServiceSubItem.GetType() == typeof(Slide))
                        {
                            (DrareRaApp.Model.SelectedServiceSubItem as Slide).Background = BackgroundEditorVM.Background;
                        }
                    }
                    else
                    {
                        DrareRaApp.Model.SelectedServiceItem.Background = BackgroundEditorVM.Background;
                    }
                }
            }
        }

        /// <summary>
        /// Update the service item ViewModel(s) when the song has updated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SongDatabase_SongUpdated(object sender, DatabaseItemEventArgs e)
        {
            // Queued on the dispatcher of the thread raising the event, at Background priority, so
            // the refresh runs after higher-priority work already pending on that dispatcher.
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() =>
            {
                //this will cause rebinding
                OnPropertyChanged("CurrentItemName");
                OnPropertyChanged("CurrentItem");
            }));
        }

        /// <summary>
        /// Update the service item ViewModel(s) when the slideset has updated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SlideSetDatabase_SlideSetUpdated(object sender, DatabaseItemEventArgs e)
        {
            // Same deferred refresh as for songs, triggered by slide-set database changes.
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() =>
            {
                //this will cause rebinding
                OnPropertyChanged("CurrentItemName");
                OnPropertyChanged("CurrentItem");
            }));
        }
        #endregion

        #region Recent Service List
        //RecentServiceList Dataclass
        public class RecentServiceList
        {
            /// <summary>
            /// One entry of the recent-files menu. Shown text, tooltip, command and parameter are
            /// set once by the constructor.
            /// </summary>
            public string DisplayName { get; set; }
            public string ToolTip { get; set; }
            public ICommand Command { get; set; }
            public object CommandParameter { get; set; }

            public RecentServiceList(string name, string tooltip, ICommand command, object commandParameter)
            {
                DisplayName = name;
                ToolTip = tooltip;
                Command = command;
                CommandParameter = commandParameter;
            }
        }
        //END RecentServiceList

        private ObservableCollection<RecentServiceList> recentServiceLists;
        //contains a list of recently opened service lists and their commands
        public ObservableCollection<RecentServiceList> RecentServiceLists
        {
            // Built lazily the first time the menu reads it. After that, loadRecentSL refreshes
            // the same collection in place.
            get
            {
                if (recentServiceLists == null)
                {
                    // user clicked on menu, update recent documents list
                    loadRecentSL();
                }

                return recentServiceLists;
            }
        }

        /// <summary>
        /// True for exported lists. CheckModifiedSL skips the save prompt for these, and
        /// BackgroundVisible hides the background row for them.
        /// </summary>
        public bool ServiceListExported
        {
            get
            {
                return (DrareRaApp.Model.ServiceList.IsExported);
            }
        }

        public string ServiceListFileName
        {
            get
            {
                // Shows only the file-name part of the path, for example "Sunday.fws". A list
                // without a file name shows the localized new-service text instead.
                if (!string.IsNullOrEmpty(DrareRaApp.Model.ServiceList.Filename))
                {
                    return Path.GetFileName(DrareRaApp.Model.ServiceList.Filename);
                }
                else
                {
                    return BasicView.AltText_NewService;
                }
            }
        }

        public string CurrentItemName
        {
            get
            {
                // With nothing selected, the localized blank-item text is shown instead of a
                // title.
                if (DrareRaApp.Model.SelectedServiceItem == null)
                {
                    return BasicView.View_Panel_BlankItem;
                }
                else
                {
                    return DrareRaApp.Model.SelectedServiceItem.Title;
                }
            }
        }
        public ServiceItem CurrentItem
        {
            get
            {
                // The same object the model exposes as SelectedServiceItem. Its change
                // notification is raised from onModel_PropertyChanged.
                return DrareRaApp.Model.SelectedServiceItem;
            }
        }

        /// <summary>
        /// Returns true when the caller may go on to replace or close the list. An unmodified or
        /// exported list passes without a prompt. Yes returns the save result, which is false if
        /// Save As is cancelled. No discards changes, and Cancel returns false.
        /// </summary>
        public bool CheckModifiedSL()
        {
            //if the servicelist is saved, return true
            if (!(DrareRaApp.Model.ServiceList.IsModified) || DrareRaApp.Model.ServiceList.IsExported)
                return true;

            MessageBoxResult messageBoxResult = ViewModelLocator.DialogService.ShowMessageBox(this, MessageBoxes.MsgBx_SaveChanges, MessageBoxes.MsgBx_SaveChangesTitle, MessageBoxButtons.YesNoCancel, MessageBoxImage.Question);

            switch (messageBoxResult)
            {
                case MessageBoxResult.Yes:
                    return saveSL();
                case MessageBoxResult.No:
                    return true;
                case MessageBoxResult.Cancel:
                    return false;
            }

            // Any result other than the three handled above also lets the caller proceed.
            return true;
        }

        //NewCommand - Create a new song
        private ICommand newSLCommand;
        public ICommand NewSLCommand
        {
            get
            {
                if (newSLCommand == null)
                {
                    newSLCommand = new RelayCommand(this.newSL);
                }
                return newSLCommand;
            }
        }

        /// <summary>
        /// The new empty list replaces the model's list only after CheckModifiedSL agrees, so a
        /// cancelled prompt leaves the current list open.
        /// </summary>
        private void newSL()
        {
            //if the service list has changed but not been saved let the user save
            if (CheckModifiedSL())
            {
                //create an empty servicelist
                DrareRaApp.Model.ServiceList = DrareRa.ServiceList.ServiceList.NewServiceList();
            }
        }

        //OpenCommand
        private ICommand openSLCommand;
        public ICommand OpenSLCommand
        {
            get
            {
                if (openSLCommand == null)
                {
                    // With no parameter the user picks a file through a dialog. With a path, as
                    // recent-menu entries pass, OpenSL opens it directly, without the
                    // unsaved-changes prompt that openSL shows.
                    openSLCommand = new RelayCommand<string>((param) =>
                    {
                        if (string.IsNullOrEmpty(param))
                        {
                            openSL();
                        }
                        else
                        {
                            //open service list with given parameter
                            OpenSL(param);
                        }
                    });
                }
                return openSLCommand;
            }
        }

        /// <summary>
        /// The prompt comes before the dialog, so cancelling it never shows the file picker.
        /// </summary>
        private void openSL()
        {
            //if the service list has changed but not been saved let the user save
            if (!CheckModifiedSL())
                return;

            //display an open-file dialog and open a new service list, using the OpenSL(string) function below
            IOpenFileDialog dlg = openFileDialogFactory();

            dlg.Filter = "DrareRa service files (*.fws, *.fwsx)|*.fws;*.fwsx|xml files (*.xml)|*.xml|All files (*.*)|*.*"; //sets the file extensions
            // FilterIndex is 1-based, so 1 selects the first entry, the service-file filter.
            dlg.FilterIndex = 1;
            dlg.Multiselect = false;

            var result = ViewModelLocator.DialogService.ShowOpenFileDialog(this, dlg);

            if (result == true)
            {
                OpenSL(dlg.FileName);
            }
        }

        /// <summary>
        /// A backup open marks the list modified, clears its file name so a later Save has to go
        /// through Save As, and skips the recent-docs entry. The finally block refreshes the recent
        /// menu whether loading succeeded, failed or the file was missing.
        /// </summary>
        public void OpenSL(string fileName, bool backup = false)
        {
            try
            {
                //check if file exists
                if (File.Exists(fileName))
                {
                    // Progress goes 10, then 100 on success, or back to 0 with a red status on
                    // failure. A missing file leaves the progress unchanged.
                    StatusPercentage = 10;

                    //try and load the file as a serviceList
                    DrareRaApp.Model.ServiceList = DrareRa.ServiceList.ServiceList.OpenFromFile(fileName);
                    // Runs before the backup handling, so the user's title-slide preference is
                    // already applied when a backup list is marked modified.
                    ApplyTitleSlideSettingToSongs(DrareRaApp.Model.ServiceList);
                    // Only a normal open is added to the recent documents; a backup is
                    // deliberately kept out of that list.
                    if (backup)
                    {
                        //triggers a resave - if modification events hooked up
                        DrareRaApp.Model.ServiceList.ServiceItems = DrareRaApp.Model.ServiceList.ServiceItems;

                        //remove the filename to ensure that the user cannot overwrite the backup
                        DrareRaApp.Model.ServiceList.Filename = "";
                    }
                    else
                    {
                        //add it to the recent docs
                        ShRecentDocs.AddToRecentDocs(fileName);
                    }

                    StatusPercentage = 100;

                }
                else
                {
                    ViewModelLocator.DialogService.ShowMessageBox(this, MessageBoxes.MsgBx_ServiceOpenFileMissing, "File Not Found", MessageBoxButtons.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                // Any exception from loading or from the later steps lands here and turns into a
                // pending notification instead of propagating.
                StatusColour = Colors.Red;
                StatusPercentage = 0;

                logger.Warn(ex, "Failed to open service list");

                //on error
                DrareRaApp.Model.Notifier.PendingNotifications.Add(new Notification(string.Format(MessageBoxes.MsgBx_ServiceOpenFail, fileName)));
            }
            finally
            {
                loadRecentSL();
            }
        }

        /// <summary>
        /// Overwrites IncludeTitleSlide on every song item in the list with the current default
        /// from settings. Items of other types are untouched.
        /// </summary>
        private void ApplyTitleSlideSettingToSongs(DrareRa.ServiceList.ServiceList serviceList)
        {
            foreach(SongServiceItem item in serviceList.ServiceItems.OfType<SongServiceItem>())
            {
                // repalce the title slide setting in the imported song with the current user's default
                item.IncludeTitleSlide = Model.CurrentSettings.Songs.IncludeTitleSlide;
            }
        }

        //SaveCommand
        private ICommand saveSLCommand;
        public ICommand SaveSLCommand
        {
            get
            {
                if (saveSLCommand == null)
                {
                    // The command ignores the save result; CheckModifiedSL is the caller that uses
                    // it.
                    saveSLCommand = new RelayCommand(() =>
                    {
                        saveSL();
                    });
                }
                return saveSLCommand;
            }
        }

        //SaveAsCommand
        private ICommand saveAsSLCommand;
        public ICommand SaveAsSLCommand
        {
            get
            {
                if (saveAsSLCommand == null)
                {
                    // Always shows the dialog, even when the list already has a file name.
                    saveAsSLCommand = new RelayCommand(() =>
                    {
                        saveAsSL();
                    });
                }
                return saveAsSLCommand;
            }
        }


        /// <summary>
        /// Saves in place only when the file name is not empty and its folder still exists. For
        /// example, a list last saved to a folder that has since been deleted goes to Save As.
        /// Returns false only when Save As is cancelled.
        /// </summary>
        private bool saveSL()
        {
            //save the current file if declared, otherwise show SaveAs
            if (DrareRaApp.Model.ServiceList.Filename != "" && Directory.Exists(Path.GetDirectoryName(DrareRaApp.Model.ServiceList.Filename)) == true)
            {
                logger.Info("Saving service list to " + DrareRaApp.Model.ServiceList.Filename);

                StatusPercentage = 10;

                // Saves to the list's own file name. This is a different call from the auto-backup
                // save, which passes a different final argument.
                DrareRaApp.Model.ServiceList.SaveToFile(DrareRaApp.Model.ServiceList.Filename, false, false);

                ShRecentDocs.AddToRecentDocs(DrareRaApp.Model.ServiceList.Filename);

                //update the recent list
                loadRecentSL();

                StatusPercentage = 100;

                return true;
            }
            else
            {
                return this.saveAsSL();
            }
        }
        /// <summary>
        /// Stores the chosen path and calls saveSL again, whose folder check now passes for the
        /// path the dialog just returned.
        /// </summary>
        private bool saveAsSL()
        {
            var dlg = saveFileDialogFactory();

            dlg.Filter = "DrareRa service files (*.fws)|*.fws|All files (*.*)|*.*"; //sets the file extensions
            dlg.CheckFileExists = false;
            dlg.FilterIndex = 1;
            dlg.AddExtension = true;

            var result = ViewModelLocator.DialogService.ShowSaveFileDialog(this, dlg);

            if (result == true)
            {
                // The name is assigned before saving, so a failure inside the save still leaves
                // the list pointing at the new path.
                DrareRaApp.Model.ServiceList.Filename = dlg.FileName;

                OnPropertyChanged("ServiceListFileName");

                //then save
                return this.saveSL();
            }

            // A cancelled dialog returns false, and CheckModifiedSL then passes that on so the
            // pending action is stopped.
            return false;

        }

        /// <summary>
        /// Reads shortcut files from the user's Recent folder that match "*.fws.lnk", so shortcuts
        /// to other file types are not listed. Entries are ordered newest first by shortcut write
        /// time. Clearing and refilling the same collection keeps the menu's binding intact.
        /// </summary>
        private void loadRecentSL()
        {
            //if recentItems doesnt exist, make it
            if (recentServiceLists == null)
            {
                recentServiceLists = new ObservableCollection<RecentServiceList>();
            }

            //this wont actually be a problem, because recent documents are saved here via SHAddToRecentDocs. Only FWS and FWSX files will appear in the Recent folder
            // but also dont read *.fwsx files (until implemented), although they will appear in the recentdocuments. Unless a corrupt 0kb file?
            string[] files = Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.Recent), "*.fws.lnk");

            recentServiceLists.Clear();

            //if there are no service lists, dont do anything
            if (files.Length == 0)
                return;

            //add the items to the recent service list
            foreach (var fileShortcut in files.OrderByDescending(f => new FileInfo(f).LastWriteTime).ToArray())
            {
                var path = FileSystemUtilities.GetPathFromShortcut(fileShortcut);
                // The trimmed path is shown as text and the full path as tooltip. The full path is
                // also the OpenSLCommand parameter, which makes the command open the file
                // directly.
                recentServiceLists.Add(new RecentServiceList(FileSystemUtilities.TrimPath(path), path, OpenSLCommand, path));
            }
        }

        //EXPORT - export servicelist
        private ICommand exportSLCommand;
        public ICommand ExportSLCommand
        {
            get
            {
                if (exportSLCommand == null)
                {
                    exportSLCommand = new RelayCommand(ExportSL);
                }
                return exportSLCommand;
            }
        }

        /// <summary>
        /// Any chosen name not ending in ".fwsx" gets ".fwsx" appended, because the switch only has
        /// a default case. For example, "Sunday.txt" becomes "Sunday.txt.fwsx". The last export
        /// format is recorded in settings before the list is exported.
        /// </summary>
        private void ExportSL()
        {
            var dlg = saveFileDialogFactory();

            dlg.CheckFileExists = false;
            dlg.Filter = "Exported DrareRa service files (*.fwsx)|*.fwsx"; //sets the file extensions
            dlg.FilterIndex = 1;
            dlg.AddExtension = true;

            var result = ViewModelLocator.DialogService.ShowSaveFileDialog(this, dlg);

            if (result == true)
            {

                ExportFormat format;

                //if the extension is default
                if (Path.GetExtension(dlg.FileName).ToLower() == ".fwsx")
                {
                    format = ExportFormat.FWSX;
                }
                else
                {
                    //otherwise check the index
                    switch (dlg.FilterIndex)
                    {
                        default:
                            //unknown
                            format = ExportFormat.FWSX;
                            //and also apply the fwsx extension
                            dlg.FileName += ".fwsx";
                            break;
                    }
                }


                if (format == ExportFormat.FWSX)
                {
                    //update the format
                    DrareRaApp.Model.CurrentSettings.LastExportSettings.Format = ExportFormat.FWSX;
                    // The export takes the whole CurrentSettings object, with
                    // LastExportSettings.Format already set to FWSX just above.
                    DrareRaApp.Model.ServiceList.Export(dlg.FileName, DrareRaApp.Model.CurrentSettings);
                    ShRecentDocs.AddToRecentDocs(DrareRaApp.Model.ServiceList.Filename);

                    loadRecentSL();
                }
            }
        }

        //the event that is called when the service list has been saved
        private void onServiceList_Modified(object sender, EventArgs e)
        {
            //backup to temporary service list
            DrareRaApp.Model.ServiceList.SaveToFile(DrareRaApp.Model.SettingsPath + "auto_backup_service.fws", false, true);
        }

        #endregion

        //SKIN related
        #region Skins
        public void SetSkin()
        {
            // Skins are matched by Path, not by Name, since settings store the path. An unknown
            // path falls back to the first entry, "Default".
            var skin = Skins.FirstOrDefault(s => s.Path == SelectedSkin);
            if (skin == null)
                skin = Skins[0];

            OnChangeSkin(skin.Path);
        }

        /// <summary>
        /// Pairs a display name with the skin resource path that settings store and OnChangeSkin
        /// loads.
        /// </summary>
        public class SkinInfo
        {
            public string Name { get; set; }
            public string Path { get; set; }

            public SkinInfo(string name, string path)
            {
                Name = name;
                Path = path;
            }
        }


        /// <summary>
        /// Built lazily on first read. "Default" must stay first with an empty path, because
        /// SetSkin falls back to index 0.
        /// </summary>
        private List<SkinInfo> skins;
        public List<SkinInfo> Skins
        {
            get
            {
                if (skins == null)
                {
                    skins = new List<SkinInfo>();
                    skins.Add(new SkinInfo("Default", ""));
                    skins.Add(new SkinInfo("Beach", @".\Resources\Skins\Beach\Skin.xaml"));
                    skins.Add(new SkinInfo("Cappuccino", @".\Resources\Skins\Cappuccino\Skin.xaml"));
                    skins.Add(new SkinInfo("Carrot Cake", @".\Resources\Skins\CarrotCake\Skin.xaml"));
                    skins.Add(new SkinInfo("Dark", @".\Resources\Skins\Dark\Skin.xaml"));
                    skins.Add(new SkinInfo("Fire", @".\Resources\Skins\Fire\Skin.xaml"));
                    skins.Add(new SkinInfo("Grass", @".\Resources\Skins\Grass\Skin.xaml"));
                    skins.Add(new SkinInfo("Ice Cream", @".\Resources\Skins\IceCream\Skin.xaml"));
                    skins.Add(new SkinInfo("Melon Ball", @".\Resources\Skins\MelonBall\Skin.xaml"));
                    skins.Add(new SkinInfo("Sakura", @".\Resources\Skins\Sakura\Skin.xaml"));
                    skins.Add(new SkinInfo("Seafoam", @".\Resources\Skins\Seafoam\Skin.xaml"));
                    skins.Add(new SkinInfo("Sparkle", @".\Resources\Skins\Sparkle\Skin.xaml"));
                    skins.Add(new SkinInfo("Waves", @".\Resources\Skins\Waves\Skin.xaml"));
                }

                return skins;
            }
        }

        /// <summary>
        /// Stores the skin path. Setting the same path again does nothing, while a new one is saved
        /// and applied immediately through SetSkin.
        /// </summary>
        public string SelectedSkin
        {
            get
            {
                return DrareRaApp.Model.CurrentSettings.Skin;
            }
            set
            {
                if (DrareRaApp.Model.CurrentSettings.Skin == value)
                    return;

                DrareRaApp.Model.CurrentSettings.Skin = value;
                SetSkin();
                OnPropertyChanged("SelectedSkin");
            }
        }

        private ICommand setSkinCommand;
        public ICommand SetSkinCommand
        {
            get
            {
                if (setSkinCommand == null)
                {
                    // The command parameter is the skin path, which goes through the SelectedSkin
                    // setter and its equality check.
                    setSkinCommand = new RelayCommand<string>(skinpath => SelectedSkin = skinpath);
                }
                return setSkinCommand;
            }
        }
        #endregion

        private ICommand importSettingsCommand;
        public ICommand ImportSettingsCommand
        {
            get
            {
                if (importSettingsCommand == null)
                {
                    // The file is loaded before the confirmation prompt, so a file that cannot be
                    // read is reported without asking. Current settings are replaced only when the
                    // user answers Yes.
                    importSettingsCommand = new RelayCommand(() =>
                    {
                        var dlg = openFileDialogFactory();
                        dlg.Filter = "Xml files (*.xml)|*.xml"; //sets the file extensions
                        dlg.FilterIndex = 1;
                        dlg.Multiselect = false;

                        var result = ViewModelLocator.DialogService.ShowOpenFileDialog(this, dlg);

                        if (result == true)
                        {
                            try
                            {
                                //load settings from this file
                                ApplicationSettings settings = DrareRaApp.Model.CurrentSettings.Load(dlg.FileName);

                                var res = ViewModelLocator.DialogService.ShowMessageBox(this, "Importing settings will override the current settings. Are you sure you want to continue?", "Import Settings", DrareRa.Dialogs.MessageBoxButtons.YesNo, DrareRa.Dialogs.MessageBoxImage.Alert);
                                if (res == MessageBoxResult.Yes)
                                {
                                    DrareRaApp.Model.CurrentSettings = settings;
                                }

                            }
                            catch (Exception ex)
                            {
                                logger.Warn(ex, "Could not import settings file");
                                ViewModelLocator.DialogService.ShowMessageBox(this, "File could not be read as DrareRa settings", "Import Settings", DrareRa.Dialogs.MessageBoxButtons.OK, DrareRa.Dialogs.MessageBoxImage.Alert);
                            }
                        }
                    });
                }
                return importSettingsCommand;
            }
        }

        public bool UserManagementHidden
        {
            get
            {
                // Hidden only for pro users who enabled UserManagementHidden. A non-pro user
                // always sees user management.
                return DrareRaApp.Model.CurrentSettings.BasicMode.UserManagementHidden && DrareRaApp.Model.ActivationManager.IsProUser;
            }
        }
    }
}
