/*
 * Backs a quick-entry panel with Bible, slide, alert and stage-alert modes. It tracks whether the
 * panel is open, which mode is shown and which mode's text box should take focus, and it holds the
 * typed text. Each add command turns that input into output at once: a Bible passage or a
 * generated slide replaces the model's LiveDisplaySettings, while alerts are queued through the
 * model's Alerter. The Bible searched is always the model's default, and its change is raised
 * again when that default changes.
 */
using CommunityToolkit.Mvvm.Input;
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using DrareRa.Events;
using DrareRa.Model;
using DrareRa.ServiceList;
using System.Windows.Input;

namespace DrareRa.ViewModel;

public class BasherViewModel: BaseViewModel {
    private bool basherOpen;
    private BasherModes selectedBasherType;
    /// <summary>
    /// OpenBasher sets these focus flags to true and nothing in this class sets them back to false.
    /// Because the setters skip unchanged values, a second true raises no notification unless the
    /// view resets them.
    /// </summary>
    private bool basherBibleTextFocused;
    private bool basherSlideTextFocused;
    private bool basherAlertTextFocused;
    private bool basherStageAlertTextFocused;

    public bool BasherOpen {
        get => basherOpen;
        set {
            if (basherOpen == value) {
                return;
            }

            basherOpen = value;
            OnPropertyChanged(nameof(BasherOpen));
        }
    }

    public BasherModes SelectedBasherType {
        get => selectedBasherType;
        set {
            if(selectedBasherType == value) {
                return;
            }
            selectedBasherType = value;
            OnPropertyChanged(nameof(SelectedBasherType));
        }
    }
    public bool BasherBibleTextFocused {
        get => basherBibleTextFocused;
        set {
            if (basherBibleTextFocused == value) {
                return;
            }
            basherBibleTextFocused = value;
            OnPropertyChanged(nameof(BasherBibleTextFocused));
        }
    }

    public bool BasherSlideTextFocused {
        get => basherSlideTextFocused;
        set {
            if (basherSlideTextFocused == value) {
                return;
            }
            basherSlideTextFocused = value;
            OnPropertyChanged(nameof(BasherSlideTextFocused));
        }
    }

    public bool BasherAlertTextFocused {
        get => basherAlertTextFocused;
        set {
            if (basherAlertTextFocused == value) {
                return;
            }
            basherAlertTextFocused = value;
            OnPropertyChanged(nameof(BasherAlertTextFocused));
        }
    }

    public bool BasherStageAlertTextFocused {
        get => basherStageAlertTextFocused;
        set {
            if (basherStageAlertTextFocused == value) {
                return;
            }
            basherStageAlertTextFocused = value;
            OnPropertyChanged(nameof(BasherStageAlertTextFocused));
        }
    }

    /// <summary>
    /// Read through to the model's default Bible; Model_PropertyChanged raises its change
    /// notification.
    /// </summary>
    public Bible BibleToSearch => DrareRaApp.Model.DefaultBible;

    private string slideText;
    public string SlideText {
        get => slideText;
        set {
            if (slideText == value) {
                return;
            }

            slideText = value;
            OnPropertyChanged(nameof(SlideText));
        }
    }

    private string alertText;
    public string AlertText {
        get => alertText;
        set {
            if (alertText == value) {
                return;
            }

            alertText = value;
            OnPropertyChanged(nameof(AlertText));
        }
    }

    private string stageAlertText;
    public string StageAlertText {
        get => stageAlertText;
        set {
            if (stageAlertText == value) {
                return;
            }

            stageAlertText = value;
            OnPropertyChanged(nameof(StageAlertText));
        }
    }

    public ICommand CloseBasherCommand { get; }

    /// <summary>
    /// The designer has no loaded settings, so Bible mode is used there; otherwise the user's
    /// default mode is used.
    /// </summary>
    public BasherViewModel() {
        if(IsInDesignMode){
            SelectedBasherType = BasherModes.Bible;
        } else {
            SelectedBasherType = DrareRaApp.Model.CurrentSettings.DefaultBasherMode;
        }

        CloseBasherCommand = new RelayCommand(() => { closeBasher(); });
    }

    /// <summary>
    /// Called through the base class's subscription to the model set in its constructor; only
    /// "DefaultBible" is passed on.
    /// </summary>
    protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e) {
        if(e.PropertyName == "DefaultBible")
            OnPropertyChanged(nameof(BibleToSearch));
    }


    /// <summary>
    /// Marks the panel open, switches to the mode, then raises the focus flag for that mode; an
    /// unlisted mode opens without any focus flag.
    /// </summary>
    public void OpenBasher(BasherModes mode) {
        BasherOpen = true;
        SelectedBasherType = mode;

        switch (mode) {
            case BasherModes.Bible:
                BasherBibleTextFocused = true;
                break;
            case BasherModes.Slide:
                BasherSlideTextFocused = true;
                break;
            case BasherModes.Alert:
                BasherAlertTextFocused = true;
                break;
            case BasherModes.StageAlert:
                BasherStageAlertTextFocused = true;
                break;
            default:
                break;
        }
    }

    private void closeBasher() {
        BasherOpen = false;
    }

    private ICommand addBiblePassageCommand;
    /// <summary>
    /// Builds a Bible service item for the chosen verse, naming the passage from the default Bible,
    /// and sends its display settings live. With no default Bible the command does nothing.
    /// </summary>
    public ICommand AddBiblePassageCommand => addBiblePassageCommand ?? (addBiblePassageCommand = new RelayCommand<PassageChosenEventArgs>((param) => {
        if (DrareRaApp.Model.DefaultBible != null) {
            BibleServiceItem songToEdit = new BibleServiceItem(new Bible.LegacyBiblePassage(DrareRaApp.Model.DefaultBible, param.Verse).PassageName, param.Verse);
            DrareRaApp.Model.LiveDisplaySettings = songToEdit.BuildDisplaySettings(songToEdit.Verses);
        }
    }));

    private ICommand addSlideCommand;
    public ICommand AddSlideCommand => addSlideCommand ?? (addSlideCommand = new RelayCommand(() => {
        // The typed text is turned into a new slide whose layers, resolved against the database
        // location, become the whole live display.
        Slide b = DrareRaApp.Model.SlidesItemController.GenerateNewSlide(SlideText);
        DisplaySettings displaySettings = new DisplaySettings();
        displaySettings.Layers.AddRange(b.BuildSlideLayers(DrareRaApp.Model.CurrentSettings.DatabaseLocation));
        DrareRaApp.Model.LiveDisplaySettings = displaySettings;
    }));

    private ICommand addalertCommand;
    public ICommand AddAlertCommand => addalertCommand ?? (addalertCommand = new RelayCommand(() => {
        // Queued with the current default alert style as normal content; the stage-alert command
        // below builds the same details but passes no third argument to AlertDetails.
        DrareRaApp.Model.Alerter.AddAlert(new AlertDetails(new AlertSettings(AlertText, DrareRaApp.Model.CurrentSettings.DefaultAlertStyle, AlertContentType.Normal, "", ""), 1, true));
    }));

    private ICommand addStageAlertCommand;
    public ICommand AddStageAlertCommand => addStageAlertCommand ?? (addStageAlertCommand = new RelayCommand(() => {
        DrareRaApp.Model.Alerter.AddStageAlert(new AlertDetails(new AlertSettings(StageAlertText, DrareRaApp.Model.CurrentSettings.DefaultAlertStyle, AlertContentType.Normal, "", ""), 1));
    }));

}
