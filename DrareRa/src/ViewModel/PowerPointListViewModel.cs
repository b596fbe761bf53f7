/*
 * Drives the editor for one PowerPoint service item. A file browser lets the user pick a
 * presentation, and the chosen path is stored on the item relative to the database location. Slide
 * selection and the live slide are not kept here: they are read from and written to the shared
 * DrareRaApp.Model as PPTSlideDataVM values, which pair a slide with a step. Change events from
 * the item and from the model are turned into this view model's own notifications. The second
 * class gives those slide and step pairs value equality.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using DrareRa.Bibles;
using DrareRa.DataStructures;
using DrareRa.DataStructures.Settings;
using DrareRa.Libraries.PowerPoint;
using DrareRa.Managers;
using DrareRa.ServiceList;

namespace DrareRa.ViewModel;

public class PowerPointListViewModel : ServiceItemDisplayViewModel
{
    public bool ServiceListExported => DrareRaApp.Model.ServiceList.IsExported;

    public PowerPointServiceItem PowerPointItemToDisplay => ItemToDisplay as PowerPointServiceItem;

    public FileBrowserViewModel FileBrowserVM { get; set; }

    private bool browserOpen;

    public bool BrowserOpen
    {
        get => browserOpen;
        set
        {
            if (browserOpen == value)
                return;
            browserOpen = value;
            OnPropertyChanged();
        }
    }

    public bool PowerPointExists => PowerpointController.DoesPowerPointExist();

    public System.Collections.Generic.List<PowerpointController.SlideData> Slides => PowerPointItemToDisplay.Slides;

    /// <summary>
    /// If the selected service item has no style, a temporary style with zero margins is returned;
    /// that fallback is not stored on the item.
    /// </summary>
    public Style Style
    {
        get { return DrareRaApp.Model.SelectedServiceItem.Style ?? new Style() { Margins = new MarginsPercentage(0) }; }
        set { DrareRaApp.Model.SelectedServiceItem.Style = value; }
    }

    /// <summary>
    /// Only an object whose exact type is PPTSlideDataVM counts; any other selected sub-item reads
    /// as null.
    /// </summary>
    public PPTSlideDataVM SelectedSlide
    {
        get
        {
            if (DrareRaApp.Model.SelectedServiceSubItem != null && DrareRaApp.Model.SelectedServiceSubItem.GetType() == typeof(PPTSlideDataVM))
            {
                return (PPTSlideDataVM)DrareRaApp.Model.SelectedServiceSubItem;
            }

            return null;
        }
        set { DrareRaApp.Model.SelectedServiceSubItem = value; }
    }

    public PowerpointController.SlideData SelectedSlideData
    {
        get => (SelectedSlide?.Slide);
        set
        {
            // Selecting new data always starts again at step 1.
            if (SelectedSlide?.Slide == value)
                return;
            SelectedSlide = new PPTSlideDataVM(value, 1);
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Reads as 1 when nothing is selected. A new PPTSlideDataVM is assigned instead of changing
    /// Step on the current one, so the model's selected sub-item is replaced.
    /// </summary>
    public int SelectedSlideStep
    {
        get => (SelectedSlide?.Step ?? 1);
        set
        {
            if (SelectedSlide.Step == value)
                return;
            SelectedSlide = new PPTSlideDataVM(SelectedSlide.Slide, value);
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Non-null only when this view's item is the live item, so a live slide from another
    /// presentation does not show here.
    /// </summary>
    public PPTSlideDataVM LiveSlide
    {
        get
        {
            if (DrareRaApp.Model.LiveServiceItem == ItemToDisplay && DrareRaApp.Model.LiveServiceSubItem != null &&
                DrareRaApp.Model.LiveServiceSubItem.GetType() == typeof(PPTSlideDataVM))
            {
                return (PPTSlideDataVM)DrareRaApp.Model.LiveServiceSubItem;
            }

            return null;
        }
        set { DrareRaApp.Model.LiveServiceSubItem = value; }
    }

    public bool Loading => !PowerPointItemToDisplay.Loaded;

    public bool FileIsValid => !PowerPointItemToDisplay.IsValidPowerpointFile;

    /// <summary>
    /// Design-time sample with three slides; at runtime this constructor throws.
    /// </summary>
    public PowerPointListViewModel()
        : this(new PowerPointServiceItem("Test", @"c:\powerpoint.pptx")
        {
            Slides = new System.Collections.Generic.List<PowerpointController.SlideData>()
            {
                new PowerpointController.SlideData() { Number = 1, Parts = 3 },
                new PowerpointController.SlideData() { Number = 2, Parts = 5, Name = "Slide 2", Notes = "Some notes" },
                new PowerpointController.SlideData() { Number = 3, Parts = 1 }
            }
        })
    {
        if (!IsInDesignMode)
            throw new Exception("The parameterless constructor is for design time only");
    }

    /// <summary>
    /// The stored Index is turned into a full path. If there is one, the browser opens on its
    /// folder with the file selected and starts closed; otherwise it starts open so a file can be
    /// picked. The handler is attached before the file is selected, so that selection already runs
    /// it. The first slide, at step 1, is selected when slides are present.
    /// </summary>
    public PowerPointListViewModel(PowerPointServiceItem item) : base(item)
    {
        FileBrowserVM = new FileBrowserViewModel()
        {
            Filter = "PowerPoint presentations|*.ppt;*.pptx;*.pps;*.ppsx;*.odp"
        };
        // Restores the browser state saved for PowerPoint; FileBrowserVM_PropertyChanged writes
        // changes back.
        FileBrowserVM.State = DrareRaApp.Model.CurrentSettings.FileBrowserStates.Powerpoint;
        FileBrowserVM.PropertyChanged += FileBrowserVM_PropertyChanged;
        FileBrowserVM.ShowFileNames = true;
        string fileLocation =
            DrareRa.Core.Utilities.FileSystemUtilities.PathFromDatabaseRelative(ItemToDisplay.Index,
                DrareRaApp.Model.CurrentSettings.DatabaseLocation);
        if (!String.IsNullOrEmpty(fileLocation))
        {
            FileBrowserVM.BrowserPath =
                DrareRa.Core.Utilities.FileSystemUtilities.PathToDatabaseRelative(Path.GetDirectoryName(fileLocation),
                    DrareRaApp.Model.CurrentSettings.DatabaseLocation);
            FileBrowserVM.SelectedFile = Path.GetFileName(fileLocation);
            this.BrowserOpen = false;
        }
        else
        {
            BrowserOpen = true;
        }

        if (Slides != null && Slides.Count > 0)
        {
            SelectedSlide = new PPTSlideDataVM(Slides[0], 1);
        }
    }

    /// <summary>
    /// A file is accepted only when both the folder and the file name are set and the absolute path
    /// passes IsPPT. Otherwise the item keeps its previous file. Index holds the database-relative
    /// path, and Title holds the bare file name.
    /// </summary>
    private void FileBrowserVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            case nameof(FileBrowserVM.SelectedFile):
                if (String.IsNullOrEmpty(FileBrowserVM.SelectedFile) || String.IsNullOrEmpty(FileBrowserVM.BrowserPath))
                    break;
                string powerPointLocation =
                    DrareRa.Core.Utilities.FileSystemUtilities.PathCombine(FileBrowserVM.BrowserPath,
                        FileBrowserVM.SelectedFile);
                if (!PowerpointController.IsPPT(DrareRa.Core.Utilities.FileSystemUtilities.PathFromDatabaseRelative(
                        powerPointLocation, DrareRaApp.Model.CurrentSettings.DatabaseLocation)))
                {
                    break;
                }
                ItemToDisplay.Index = powerPointLocation;
                ItemToDisplay.Title = FileBrowserVM.SelectedFile;
                break;
            case nameof(FileBrowserVM.State):
                DrareRaApp.Model.CurrentSettings.FileBrowserStates.Powerpoint = FileBrowserVM.State;
                break;
        }
    }

    /// <summary>
    /// When the slide list is replaced, the selection is reset to its first slide at step 1. Loaded
    /// and Index changes are passed on as the properties derived from them.
    /// </summary>
    protected override void ItemToDisplay_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            case nameof(PowerPointItemToDisplay.Slides):
                OnPropertyChanged(nameof(Slides));
                if (Slides.Count > 0)
                {
                    SelectedSlide = new PPTSlideDataVM(Slides[0], 1);
                }
                break;
            case nameof(PowerPointItemToDisplay.Loaded):
                OnPropertyChanged(nameof(Loading));
                break;
            case nameof(PowerPointItemToDisplay.Index):
                OnPropertyChanged(nameof(FileIsValid));
                break;
        }
    }

    /// <summary>
    /// Passes model changes on as the properties that depend on them; a selection change refreshes
    /// all three selection views.
    /// </summary>
    protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(DrareRaApp.Model.LiveServiceSubItem))
        {
            OnPropertyChanged(nameof(LiveSlide));
        }

        if (e.PropertyName == nameof(DrareRaApp.Model.SelectedServiceSubItem))
        {
            OnPropertyChanged(nameof(SelectedSlide));
            OnPropertyChanged(nameof(SelectedSlideData));
            OnPropertyChanged(nameof(SelectedSlideStep));
        }

        if (e.PropertyName == nameof(DrareRaApp.Model.ServiceList))
        {
            OnPropertyChanged(nameof(ServiceListExported));
        }
    }

    private ICommand applyPreviewCommand;

    public ICommand ApplyPreviewCommand
    {
        get
        {
            return (applyPreviewCommand ?? (applyPreviewCommand = new RelayCommand(() =>
            {
                DrareRaApp.Model.GoLive();
            })));
        }
    }
}

/// <summary>
/// A slide paired with a step number. Because it compares by value, two instances with the same
/// slide and step are equal, even though setters always create new instances.
/// </summary>
public class PPTSlideDataVM : BaseViewModel
{
    private PowerpointController.SlideData slide;

    public PowerpointController.SlideData Slide
    {
        get => slide;
        set
        {
            if (slide == value)
                return;
            slide = value;
            OnPropertyChanged();
        }
    }

    private int step;

    public int Step
    {
        get => step;
        set
        {
            if (step == value)
                return;
            step = value;
            OnPropertyChanged();
        }
    }

    public PPTSlideDataVM(PowerpointController.SlideData slide, int step)
    {
        Slide = slide;
        Step = step;
    }


    /// <summary>
    /// The slides are compared with object.Equals and the steps by value.
    /// </summary>
    protected bool Equals(PPTSlideDataVM other)
    {
        return Equals(Slide, other.Slide) && Step == other.Step;
    }

    public override bool Equals(object obj)
    {
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // The runtime types must match exactly, so a subclass instance never equals a base
        // instance.
        if (obj.GetType() != GetType())
            return false;
        return Equals((PPTSlideDataVM)obj);
    }

    /// <summary>
    /// A null slide hashes as 1. For example, a slide hash of 2 with step 3 gives (2*397) ^ 3 = 794
    /// ^ 3 = 793. unchecked lets the multiplication wrap on overflow instead of throwing.
    /// </summary>
    public override int GetHashCode()
    {
        unchecked
        {
            return ((Slide != null ? Slide.GetHashCode() : 1) * 397) ^ Step;
        }
    }
}
