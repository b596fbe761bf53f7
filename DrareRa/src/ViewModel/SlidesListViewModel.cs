using CommunityToolkit.Mvvm.Input;
using DrareRa.Core.Utilities;
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.Settings;
using DrareRa.Dialogs.OpenFile;
using DrareRa.ServiceList;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using DrareRa.Managers.Utilities;

namespace DrareRa.ViewModel
{
    /// <summary>
    /// The view model used to edit the contents of the Slides Service Item
    /// </summary>
    public class SlidesListViewModel : ServiceItemDisplayViewModel
    {
        #region Record fields
        private bool browserOpen;
        public bool BrowserOpen
        {
            get { return browserOpen; }
            set
            {
                if (browserOpen == value) { return; }
                browserOpen = value;
                OnPropertyChanged("BrowserOpen");
            }
        }

        /// <summary>
        /// Whether the styling options are shown
        /// </summary>
        public bool StylingVisible
        {
            get
            {
                // Hidden when the service list is exported, otherwise shown unless basic mode
                // hides styling for a pro user; non-pro users always see styling unless the list
                // is exported.
                return !DrareRaApp.Model.ServiceList.IsExported
                    && (!DrareRaApp.Model.CurrentSettings.BasicMode.StylingHidden || !DrareRaApp.Model.ActivationManager.IsProUser);
            }
        }

        public string DatabaseLocation
        {
            get { return DrareRaApp.Model.CurrentSettings.DatabaseLocation; }
        }

        /// <summary>
        /// The style of the selected service item, or the default slide style if it has none
        /// </summary>
        public Style Style
        {
            get
            {
                // Reading falls back to the slide default, but writing always stores on the
                // selected item, so assigning the fallback makes it the item's own style.
                return DrareRaApp.Model.SelectedServiceItem.Style ?? DrareRaApp.Model.CurrentSettings.Slides.DefaultStyle;
            }
            set
            {
                DrareRaApp.Model.SelectedServiceItem.Style = value;
            }
        }

        int selectedIndex = -1;
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                // Guarding on equal values keeps the move commands from re-querying their
                // CanExecute on every redundant binding write.
                if (selectedIndex == value) { return; }
                selectedIndex = value;
                OnPropertyChanged("SelectedIndex");
                //also, some buttons need to be updated
                MoveUpCommand.NotifyCanExecuteChanged();
                MoveDownCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// This represents the current selected slide, and is two way bound to the SelectedServiceSubItem
        /// </summary>
        public Slide SelectedItem
        {
            get
            {
                // An exact type match is used, so a subclass of Slide selected as the sub item
                // reads as null here.
                if (DrareRaApp.Model.SelectedServiceSubItem != null && DrareRaApp.Model.SelectedServiceSubItem.GetType() == typeof(Slide))
                { return (Slide)DrareRaApp.Model.SelectedServiceSubItem; }
                return null;
            }
            set
            {
                // The handler is moved from the old slide to the new one, so exactly one selected
                // slide rebuilds the preview on its edits; skipping the unhook would leave earlier
                // slides still triggering rebuilds.
                if (SelectedItem != null)
                { SelectedItem.PropertyChanged -= selectedSlide_PropertyChanged; }
                DrareRaApp.Model.SelectedServiceSubItem = value;
                if (SelectedItem != null)
                { SelectedItem.PropertyChanged += selectedSlide_PropertyChanged; }
                OnPropertyChanged("SelectedItem");
            }
        }

        private void selectedSlide_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            DrareRaApp.Model.RebuildPreview();
        }
        public Slide LiveItem
        {
            get
            {
                // Only reports a live slide when the live service item is this one, so a slide
                // live from another item never highlights here.
                if (DrareRaApp.Model.LiveServiceItem == SlidesItemToDisplay && DrareRaApp.Model.LiveServiceSubItem != null && DrareRaApp.Model.LiveServiceSubItem.GetType() == typeof(Slide))
                { return (Slide)DrareRaApp.Model.LiveServiceSubItem; }
                return null;
            }
            set
            {
                DrareRaApp.Model.LiveServiceSubItem = value;
                OnPropertyChanged("LiveItem");
            }
        }

        public SlidesServiceItem SlidesItemToDisplay
        {
            get
            {
                return ItemToDisplay as SlidesServiceItem;
            }
        }

        /// <summary>
        /// A reference to the slideset that is to be displayed and edited
        /// </summary>
        public ObservableCollection<Slide> Slides
        {
            get
            {
                // With no slide set, a fresh empty collection is returned on each read, so
                // anything added to it is lost and the next read sees zero slides again.
                if (SlidesItemToDisplay.SlideSet != null)
                {
                    return SlidesItemToDisplay.SlideSet.Slides;
                }
                else
                {
                    return new ObservableCollection<Slide>();
                }
            }
        }
        /// <summary>
        /// The aspect ratio of the first display sent
        /// </summary>
        public double AspectRatio
        {
            get
            {
                if (IsInDesignMode)
                {
                    // Fixed ratio for the designer, where no displays controller is available.
                    return 0.77;
                }
                else
                {
                    return DrareRaApp.Model.DisplaysController.ScreenRatio;
                }
            }
        }
        public bool AutoProgress
        {
            get
            {
                return DrareRaApp.Model.AutoProgressActive;
            }
            set
            {
                if (DrareRaApp.Model.AutoProgressActive == value) { return; }
                // Turning auto progress on for an item that is not live sends it live first, so
                // progress runs on this list rather than on whatever was live before.
                if (value && DrareRaApp.Model.LiveServiceItem != SlidesItemToDisplay) DrareRaApp.Model.GoLive();
                DrareRaApp.Model.AutoProgressActive = value;
            }
        }

        /// Whether or not this song is being quickedited
        private bool isEdittingSlideText = false;

        private bool isEdittingTimeText = false;
        public bool IsEdittingSlideText
        {
            get { return isEdittingSlideText; }
            private set
            {
                if (isEdittingSlideText == value) { return; }
                isEdittingSlideText = value;
                OnPropertyChanged("IsEdittingSlideText");
                // IsEdittingText is derived from both flags, so each setter raises it as well.
                OnPropertyChanged("IsEdittingText");
            }
        }
        public bool IsEdittingTimeText
        {
            get { return isEdittingTimeText; }
            private set
            {
                if (isEdittingTimeText == value) { return; }
                isEdittingTimeText = value;
                OnPropertyChanged("IsEdittingTimeText");
                OnPropertyChanged("IsEdittingText");
            }
        }
        public bool IsEdittingText
        {
            get { return IsEdittingSlideText || IsEdittingTimeText; }
        }

        /// <summary>
        /// The view model to the to the foreground editor
        /// </summary>
        private ForegroundStyleEditorViewModel foregroundStyleEditorViewModel;
        public ForegroundStyleEditorViewModel ForegroundStyleEditorViewModel
        {
            get
            { return foregroundStyleEditorViewModel; }
            private set
            {
                if (foregroundStyleEditorViewModel == value) { return; }
                foregroundStyleEditorViewModel = value;
                OnPropertyChanged("ForegroundStyleEditorViewModel");
            }
        }
        #endregion

        #region Construction
        /// <summary>
        /// The standard constructor
        /// </summary>
        public SlidesListViewModel() : this(new SlidesServiceItem("Test", "Test"))
        {
            // The chained constructor has already run with a placeholder item before this check,
            // so outside design mode the object is built and then thrown away.
            if (!IsInDesignMode) { throw new Exception("The parameterless constructor is for design time only"); }
        }
        public SlidesListViewModel(SlidesServiceItem item) : base(item)
        {
            // EditingDefault is set before the change handler is attached, so that initial setup
            // raises no style write to a slide.
            ForegroundStyleEditorViewModel = new ForegroundStyleEditorViewModel() { EditingDefault = true };

            //register the events
            DrareRaApp.Model.DisplaysController.PropertyChanged += DisplaysController_PropertyChanged;
            ForegroundStyleEditorViewModel.PropertyChanged += ForegroundStyleEditorViewModel_PropertyChanged;

            //if the item has no slides, we add a blank one to the collection.
            if (Slides.Count == 0)
            {
                Slides.Add(generateNewSlide());
            }
        }

        protected override void ItemToDisplay_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            //we never care about thing changes, basically, since we are very direct with the editing
        }

        private void ForegroundStyleEditorViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Copies the editor's style onto the selected slide; with nothing selected the preview
            // is still rebuilt.
            if (e.PropertyName == "Style")
            {
                if (SelectedItem != null)
                {
                    SelectedItem.Style = ForegroundStyleEditorViewModel.Style;
                }
                Model.RebuildPreview();
            }
        }

        private void DisplaysController_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ScreenRatio")
            {
                OnPropertyChanged("AspectRatio");
            }
        }

        //We have to react to changes in the models selected song, as well as its live song to rebind commands approriately.
        protected override void Model_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A new selection refreshes the command states and loads the slide's style into the
            // editor; null clears the editor.
            if (e.PropertyName == "SelectedServiceSubItem")
            {
                OnPropertyChanged("SelectedItem");
                //also, we need to update some stuff based off this property change
                MoveUpCommand.NotifyCanExecuteChanged();
                MoveDownCommand.NotifyCanExecuteChanged();
                RemoveCommand.NotifyCanExecuteChanged();

                if (SelectedItem != null)
                {
                    ForegroundStyleEditorViewModel.Style = SelectedItem.Style;
                }
                else
                {
                    ForegroundStyleEditorViewModel.Style = null;
                }
            }
            if (e.PropertyName == "LiveServiceSubItem")
            {
                OnPropertyChanged("LiveItem");
            }
            // Settings replacement can change the database path and basic mode, both read straight
            // from the current settings.
            if (e.PropertyName == "CurrentSettings")
            {
                OnPropertyChanged("DatabaseLocation");
                OnPropertyChanged("StylingVisible");
            }
            if (e.PropertyName == "AutoProgressActive")
            {
                OnPropertyChanged("AutoProgress");
            }
            // A new service list can change its exported state, which StylingVisible depends on.
            if (e.PropertyName == "ServiceList")
            {
                OnPropertyChanged("StylingVisible");
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// A command to move a currently selected song up in the song list
        /// </summary>
        private RelayCommand moveUpCommand;
        public RelayCommand MoveUpCommand
        {
            get
            {
                // Commands are created lazily once and cached, so NotifyCanExecuteChanged always
                // reaches the same instance the view bound to.
                return moveUpCommand ?? (moveUpCommand = new RelayCommand(moveItemUp,
                                                    () => SelectedItem != null && SelectedIndex > 0));
            }
        }

        /// <summary>
        /// A command to move a currently selected song down in the song list
        /// </summary>
        private RelayCommand moveDownCommand;
        public RelayCommand MoveDownCommand
        {
            get
            {
                return moveDownCommand ?? (moveDownCommand = new RelayCommand(moveItemDown,
                                                    () => SelectedItem != null && SelectedIndex < Slides.Count - 1));
            }
        }

        /// <summary>
        /// A command to add a new song item
        /// </summary>
        private RelayCommand addCommand;
        public RelayCommand AddCommand
        {
            get
            {
                return addCommand ?? (addCommand = new RelayCommand(addItem));
            }
        }

        /// <summary>
        /// A command to remove a new song item
        /// </summary>
        private RelayCommand removeCommand;
        public RelayCommand RemoveCommand
        {
            get
            {
                return removeCommand ?? (removeCommand = new RelayCommand(removeItem,
                                                    () => SelectedItem != null && Slides.Count > 1));
            }
        }



        private void moveItemUp()
        {
            // Relies on SelectedIndex matching the selected slide; CanExecute keeps it above 0 so
            // the target is never -1.
            Slides.Move(SelectedIndex, SelectedIndex - 1);
        }
        private void moveItemDown()
        {
            Slides.Move(SelectedIndex, SelectedIndex + 1);
        }
        private void addItem()
        {
            Slides.Add(generateNewSlide());
            // Adding changes the count that RemoveCommand and MoveDownCommand test, so their
            // states are refreshed.
            RemoveCommand.NotifyCanExecuteChanged();
            MoveUpCommand.NotifyCanExecuteChanged();
            MoveDownCommand.NotifyCanExecuteChanged();
        }
        private void removeItem()
        {
            if (SelectedItem == null) { return; } //ignore!
            int index = SelectedIndex;
            Slides.RemoveAt(index);
            // Keeps the selection on the slide that moved into the removed place, or the new last
            // one; e.g. removing index 4 of 5 leaves 4 slides and selects index 3.
            int newSelect = MathsUtilities.Clamp(index, 0, Slides.Count - 1);
            SelectedItem = Slides[newSelect];//has to be set after removing so that we don't get annoying exceptions
            RemoveCommand.NotifyCanExecuteChanged();
            MoveUpCommand.NotifyCanExecuteChanged();
            MoveDownCommand.NotifyCanExecuteChanged();
        }

        /// <summary>
        /// A command to add an image to the song set
        /// </summary>
        private RelayCommand addImagesCommand;
        public RelayCommand AddImagesCommand
        {
            get
            {
                return addImagesCommand ?? (addImagesCommand = new RelayCommand(() =>
                {
                    IOpenFileDialog ofd = ViewModelLocator.OpenFileDialog;
                    ofd.Filter = "Image files|*.jpg;*.jpeg;*.png;*.gif;*.bmp;*.tiff";
                    ofd.FilterIndex = 1;
                    ofd.Multiselect = true;

                    // Anything other than an explicit true, including a null result, cancels
                    // without adding slides.
                    if(ViewModelLocator.DialogService.ShowOpenFileDialog(this, ofd) != true) { return; }

                    // One slide per chosen file, in the order the dialog returns them, each with
                    // an image background replacing its default.
                    foreach (string location in ofd.FileNames)
                    {
                        Slide newSlide = generateNewSlide();
                        newSlide.Background = new ImageBackgroundSettings()
                        {
                            ImagePath = location
                        };
                        Slides.Add(newSlide);
                    }
                }));
            }
        }

        /// <summary>
        /// A command to apply the style to the current
        /// </summary>
        private ICommand applyPreviewCommand;
        public ICommand ApplyPreviewCommand
        {
            get
            {
                return applyPreviewCommand ?? (applyPreviewCommand = new RelayCommand(() =>
                {
                    DrareRaApp.Model.GoLive();
                }
                ));
            }
        }

        /// Are we right mouse button down? This is necessary to identify possible left mouse button down events that are not what we're looknig for
        private bool rightMouse = false;
        private ICommand mouseDownEvent;
        public ICommand MouseDownEvent
        {
            get
            {
                return mouseDownEvent ?? (mouseDownEvent = new RelayCommand<System.Windows.Input.MouseEventArgs>(param =>
                {
                    // Recorded on press so the release handlers can tell a right click that
                    // started on this control from a stray release.
                    rightMouse = (param.RightButton == System.Windows.Input.MouseButtonState.Pressed);
                }));
            }
        }

        private ICommand startQuickEdit;
        /// <summary>
        /// A command to handle quick editing of a song
        /// </summary>
        ///
        public ICommand StartQuickEdit
        {
            get
            {
                return startQuickEdit ?? (startQuickEdit = new RelayCommand<System.Windows.Input.MouseEventArgs>(param =>
                {
                    // Starts only on a right button release that followed a right press here, and
                    // not if text editing is already on; the event is marked handled so no other
                    // control acts on the same click.
                    if (!rightMouse || param.RightButton != System.Windows.Input.MouseButtonState.Released || IsEdittingSlideText)
                        return;

                    IsEdittingSlideText = true;
                    param.Handled = true;
                }));
            }
        }

        private ICommand endQuickEdit;
        /// <summary>
        /// A command to handle quick editing of a song
        /// </summary>
        ///
        public ICommand EndQuickEdit
        {
            get
            {
                return endQuickEdit ?? (endQuickEdit = new RelayCommand(() =>
                {
                    // The preview is rebuilt before leaving edit mode so it shows the edited text.
                    DrareRaApp.Model.RebuildPreview();
                    IsEdittingSlideText = false;
                }));
            }
        }

        private ICommand startTimeQuickEdit;
        /// <summary>
        /// A command to handle quick editing of a song
        /// </summary>
        ///
        public ICommand StartTimeQuickEdit
        {
            get
            {
                return startTimeQuickEdit ?? (startTimeQuickEdit = new RelayCommand<System.Windows.Input.MouseEventArgs>(param =>
                {
                    // Same right click rule as slide text quick edit, applied to the time field.
                    if (!rightMouse || param.RightButton != System.Windows.Input.MouseButtonState.Released || IsEdittingTimeText)
                        return;

                    IsEdittingTimeText = true;
                    param.Handled = true;
                }));
            }
        }

        private ICommand endTimeQuickEdit;
        /// <summary>
        /// A command to handle quick editing of a song
        /// </summary>
        ///
        public ICommand EndTimeQuickEdit
        {
            get
            {
                return endTimeQuickEdit ?? (endTimeQuickEdit = new RelayCommand(() =>
                {
                    DrareRaApp.Model.RebuildPreview();
                    IsEdittingTimeText = false;
                }));
            }
        }
        #endregion

        #region Helper methods
        private Slide generateNewSlide()
        {
            return DrareRaApp.Model.SlidesItemController.GenerateNewSlide("");
        }
        #endregion
    }
}
