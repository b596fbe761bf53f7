/*
 * Drives a cuelist of slides for one rundown item: it exposes the item's slide collection and
 * offers commands to add, remove and import image slides, and to send the preview to live. Preview
 * and live selection are not stored here but on the shared model's PreviewCue and LiveCue, and
 * Model_PropertyChanged relays those changes as this view model's own SelectedItem and LiveItem.
 * Each selection change re-queries the move and remove commands, since their CanExecute checks
 * depend on it. Quick editing of slide or time text relies on MouseDownEvent running first to
 * record a right-button press, which the start handlers then check on release.
 */
using CommunityToolkit.Mvvm.Input;
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.Settings;
using DrareRa.Dialogs.OpenFile;
using DrareRa.Model;
using DrareRa.ServiceList;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using DrareRa.Controllers;
using CommunityToolkit.Mvvm.ComponentModel;
using DrareRa.Core.Utilities;

namespace DrareRa.ViewModel;

public partial class SlidesCuelistViewModel : GenericCuelistViewModel<SlidesRundownItemDTO, SlidesRundownItem, Slide, Slide, SlideStyle>
{
    [ObservableProperty]
    private bool browserOpen;

    [ObservableProperty]
    private Style style;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsEdittingText))]
    private bool isEdittingSlideText;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsEdittingText))]
    private bool isEdittingTimeText;

    private bool rightMouse;

    /// <summary>
    /// Always hidden for an exported rundown. Otherwise it is shown unless the basic-mode hiding
    /// preference is set and the user is a pro user: not exported, hiding set, pro user gives
    /// false, while the same with a non-pro user gives true.
    /// </summary>
    public bool StylingVisible => !Model.Rundown.IsExported && (!Model.PreferencesProvider.Preferences.BasicMode.StylingHidden || !Model.ActivationManager.IsProUser);

    public string DatabaseLocation => Model.PreferencesProvider.Preferences.DatabaseLocation;

    private int selectedIndex = -1;

    /// <summary>
    /// Starts at -1 for no index, so CanMoveUp is false until a position is set. The move commands
    /// are re-queried because their CanExecute checks read this index.
    /// </summary>
    public int SelectedIndex
    {
        get => selectedIndex;

        set
        {
            if (selectedIndex == value)
            {
                return;
            }

            selectedIndex = value;
            OnPropertyChanged(nameof(SelectedIndex));

            MoveItemUpCommand.NotifyCanExecuteChanged();
            MoveItemDownCommand.NotifyCanExecuteChanged();
        }
    }

    /// <summary>
    /// Yields the model's preview cue only when its runtime type is exactly Slide. The setter moves
    /// the change handler from the old slide to the new one, so only the slide in preview triggers
    /// preview rebuilds; the old one must be detached before assignment, because afterwards the
    /// getter returns the new slide.
    /// </summary>
    public Slide? SelectedItem
    {
        get => Model.PreviewCue?.GetType() == typeof(Slide) ? (Slide)(object)Model.PreviewCue : null;

        set
        {
            if (SelectedItem is not null)
            {
                SelectedItem.PropertyChanged -= selectedSlide_PropertyChanged;
            }
            Model.PreviewCue = value;
            if (SelectedItem is not null)
            {
                SelectedItem.PropertyChanged += selectedSlide_PropertyChanged;
            }
            OnPropertyChanged(nameof(SelectedItem));
        }
    }

    private void selectedSlide_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        Model.RebuildPreview();
    }

    public Slide? LiveItem
    {
        // Stays null unless the model's live rundown item is the one displayed here, so a live
        // slide from another item is not shown as live in this list.
        get => Model.LiveRundownItem == ItemToDisplay && Model.LiveCue?.GetType() == typeof(Slide) ? (Slide)(object)Model.LiveCue : null;

        set
        {
            Model.LiveCue = value;
            OnPropertyChanged(nameof(LiveItem));
        }
    }

    public ObservableCollection<Slide>? Slides => ItemToDisplay?.SlideSet?.Slides;

    public double AspectRatio => !IsInDesignMode ? Model.DisplaysController.ScreenRatio : 0.77;

    public bool AutoProgress
    {
        get => Model.AutoProgressActive;

        set
        {
            if (Model.AutoProgressActive == value)
            {
                return;
            }

            // Turning auto progress on while another rundown item is live sends this item live
            // first. Turning it off only clears the flag; the property change comes back through
            // Model_PropertyChanged.
            if (value && Model.LiveRundownItem != ItemToDisplay)
            {
                Model.GoLive();
            }
            Model.AutoProgressActive = value;
        }
    }

    public bool IsEdittingText => IsEdittingSlideText || IsEdittingTimeText;

    public SlidesCuelistViewModel(IModel model) : base(model)
    {
        // Relays screen ratio changes as AspectRatio changes.
        Model.DisplaysController.PropertyChanged += DisplaysController_PropertyChanged;
    }

    /// <summary>
    /// The item is given after the view model is created, so the first slide is made here.
    /// </summary>
    protected override void PropagateNewItemValues(SlidesRundownItem? newItem)
    {
        base.PropagateNewItemValues(newItem);

        // There should always be at least 1 slide, therefore generate this if necessary
        if (Slides?.Count == 0)
        {
            Slides.Add(generateNewSlide());
        }
    }

    protected override void ItemToDisplay_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
    }

    private void DisplaysController_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(IDisplaysController.ScreenRatio))
        {
            OnPropertyChanged(nameof(AspectRatio));
        }
    }

    /// <summary>
    /// Translates model property changes into this view model's notifications. When the preview
    /// changes, the foreground style editor gets the item style combined with the selected slide's
    /// style, or null when nothing is selected.
    /// </summary>
    protected override void Model_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(IModel.PreviewCue))
        {
            OnPropertyChanged(nameof(SelectedItem));
            MoveItemUpCommand.NotifyCanExecuteChanged();
            MoveItemDownCommand.NotifyCanExecuteChanged();
            RemoveItemCommand.NotifyCanExecuteChanged();

            if (SelectedItem is not null)
            {
                ForegroundStyleEditorViewModel.Style = StyleAggregator.Aggregate<TextStyle>(ItemToDisplay.Data.Style, SelectedItem.Style);
            }
            else
            {
                ForegroundStyleEditorViewModel.Style = null;
            }
        }

        if (e.PropertyName == nameof(IModel.LiveCue))
        {
            OnPropertyChanged(nameof(LiveItem));
        }

        if (e.PropertyName == nameof(IModel.CurrentSettings))
        {
            OnPropertyChanged(nameof(DatabaseLocation));
            OnPropertyChanged(nameof(StylingVisible));
        }

        if (e.PropertyName == nameof(IModel.AutoProgressActive))
        {
            OnPropertyChanged(nameof(AutoProgress));
        }

        if (e.PropertyName == nameof(IModel.Rundown))
        {
            OnPropertyChanged(nameof(StylingVisible));
        }
    }

    private bool CanMoveUp()
    {
        // The first slide, at index 0, cannot move up.
        return SelectedItem is not null && SelectedIndex > 0;
    }

    [RelayCommand(CanExecute = nameof(CanMoveUp))]
    private void MoveItemUp()
    {
    }

    /// <summary>
    /// With three slides, index 2 is the last, so 2 &lt; 2 is false and moving down is disabled.
    /// </summary>
    public bool CanMoveItemDown => SelectedItem is not null && SelectedIndex < Slides.Count - 1;

    [RelayCommand(CanExecute = nameof(CanMoveItemDown))]
    private void MoveItemDown()
    {
    }

    [RelayCommand]
    private void AddItem()
    {
        Slides.Add(generateNewSlide());
        RemoveItemCommand.NotifyCanExecuteChanged();
        MoveItemUpCommand.NotifyCanExecuteChanged();
        MoveItemDownCommand.NotifyCanExecuteChanged();
    }

    /// <summary>
    /// Removal needs more than one slide, which keeps the at-least-one-slide rule that
    /// PropagateNewItemValues sets up.
    /// </summary>
    public bool CanRemoveItem() => SelectedItem is not null && Slides.Count > 1;

    [RelayCommand(CanExecute = nameof(CanRemoveItem))]
    private void RemoveItem()
    {
        if (SelectedItem is null)
        {
            return;
        }

        // The index is read before removal and then clamped into the shorter range, so selection
        // goes to the following slide, or to the previous one when the last was removed: removing
        // index 2 of 3 leaves 2 slides, and Clamp(2, 0, 1) selects index 1.
        int removeIndex = SelectedIndex;
        Slides.RemoveAt(removeIndex);
        int newSelected = MathsUtilities.Clamp(removeIndex, 0, Slides.Count - 1);
        SelectedItem = Slides[newSelected];
        RemoveItemCommand.NotifyCanExecuteChanged();
        MoveItemUpCommand.NotifyCanExecuteChanged();
        MoveItemDownCommand.NotifyCanExecuteChanged();
    }

    [RelayCommand]
    public void AddImages()
    {
        // Each chosen file becomes one new slide with an image background, added in the dialog's
        // file order; cancelling adds nothing.
        IOpenFileDialog dialog = ViewModelLocator.OpenFileDialog;
        dialog.Filter = "Image files|*.jpg;*.jpeg;*.png;*.gif;*.bmp;*.tiff";
        dialog.FilterIndex = 1;
        dialog.Multiselect = true;
        if (ViewModelLocator.DialogService.ShowOpenFileDialog(this, dialog) == true)
        {
            foreach (string filename in dialog.FileNames)
            {
                Slide newSlide = generateNewSlide();
                newSlide.Background = new ImageBackgroundSettings() { ImagePath = filename };
                Slides.Add(newSlide);
            }
        }
    }

    [RelayCommand]
    public void ApplyPreview()
    {
        Model.GoLive();
    }

    [RelayCommand]
    public void MouseDownEvent(MouseEventArgs param)
    {
        // Records whether the right button was down, for the quick-edit handlers that run on
        // release.
        rightMouse = param.RightButton == MouseButtonState.Pressed;
    }

    [RelayCommand]
    public void StartQuickEdit(MouseEventArgs param)
    {
        // Editing starts only on a right-button release after a recorded right press, and not
        // while already editing. Marking the event handled stops it from routing on to other
        // handlers.
        if (!rightMouse || param.RightButton != MouseButtonState.Released || IsEdittingSlideText)
        {
            return;
        }

        IsEdittingSlideText = true;
        param.Handled = true;
    }

    [RelayCommand]
    public void EndQuickEdit()
    {
        // Rebuilds the preview so the edited text appears before the editing flag is cleared.
        Model.RebuildPreview();

        IsEdittingSlideText = false;
    }

    [RelayCommand]
    public void StartTimeQuickEdit(MouseEventArgs param)
    {
        if (!rightMouse || param.RightButton != MouseButtonState.Released || IsEdittingTimeText)
        {
            return;
        }

        IsEdittingTimeText = true;
        param.Handled = true;
    }

    [RelayCommand]
    public void EndTimeQuickEdit()
    {
        // As with slide text, the preview is rebuilt before the time editing flag clears.
        Model.RebuildPreview();

        IsEdittingTimeText = false;
    }

    private Slide generateNewSlide()
    {
        // Every new slide, whether from AddItem, image import or an empty item, is created by the
        // slides item controller.
        return Model.RundownItemControllers.SlidesItemController.GenerateNewSlide("");
    }
}
