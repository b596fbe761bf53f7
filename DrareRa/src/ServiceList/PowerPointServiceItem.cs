/*
 * Keeps the slide list of a presentation file in step with the item's Index: every Index change
 * reloads it. Each load signals any running load to stop, is chained behind the previous one, and
 * hands its result back to the thread that started it. Navigation treats the slides as one
 * sequence of cues, where a cue is a slide plus a step counted from 1 up to that slide's Parts.
 * These cues become foreground PowerPoint layers when shown. IsFirstItem and IsLastItem reuse the
 * same navigation without wrapping.
 */
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using DrareRa.Libraries.PowerPoint;
using DrareRa.Languages;
using DrareRa.ViewModel;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using DispatcherHelper = DrareRa.Core.DispatcherHelper;

namespace DrareRa.ServiceList
{
    /// <summary>
    /// Presents a presentation file as a list of sub-items, one per animation step of each slide,
    /// with the slides loaded in the background.
    /// </summary>
    [Serializable]
    public class PowerPointServiceItem : ServiceItem
    {
        private bool loaded;
        private List<PowerpointController.SlideData> slides;

        /// <summary>
        /// Changes are announced only when the value differs; Reload writes the field directly, so
        /// its reset to false is silent.
        /// </summary>
        [XmlIgnore]
        public bool Loaded
        {
            get => loaded;
            set
            {
                if (loaded != value)
                {
                    loaded = value;
                    OnPropertyChanged(nameof(Loaded));
                }
            }
        }

        /// <summary>
        /// Empty while a load runs and null after Reload on a file that fails the presentation
        /// check; the navigation methods return null in both cases.
        /// </summary>
        [XmlIgnore]
        public List<PowerpointController.SlideData> Slides
        {
            get => slides;
            set
            {
                if (slides != value)
                {
                    slides = value;
                    OnPropertyChanged(nameof(Slides));
                }
            }
        }

        /// <summary>
        /// Checked at the start of every load; when false the load stops before touching Slides or
        /// queuing work.
        /// </summary>
        [XmlIgnore]
        public bool IsValidPowerpointFile => !string.IsNullOrEmpty(Index) && PowerpointController.IsPPT(databaseEscapedPath);

        /// <summary>
        /// Resolved on each access from Index and the database location in the current settings, so
        /// it follows later changes to either.
        /// </summary>
        private string databaseEscapedPath => Core.Utilities.FileSystemUtilities.PathFromDatabaseRelative(Index, DrareRaApp.Model.CurrentSettings.DatabaseLocation);

        /// <summary>
        /// Starts as an already-queued empty task so the first load has something to chain onto;
        /// field initializers run before the constructor calls Reload.
        /// </summary>
        [NonSerialized]
        private Task loadSlidesTask = Task.Factory.StartNew(() => { });

        /// <summary>
        /// Replaced by each load that passes the file check; a load still running is cancelled
        /// through it first.
        /// </summary>
        [NonSerialized]
        private CancellationTokenSource loadSlidesCancelTokenSource = new();

        public PowerPointServiceItem(string name, string index) : base(name, index)
        {
            // A new file means new slides, so the slides are loaded again whenever Index changes.
            PropertyChanged += (_, e) =>
            {
                if (e.PropertyName == nameof(Index))
                    Reload();
            };
            // Loads at once for the given index; an empty index fails the file check and leaves
            // Slides null.
            Reload();
        }

        /// <summary>
        /// Named from the localized new-object text and the PowerPoint type name, with an empty
        /// Index, so nothing is loaded.
        /// </summary>
        public PowerPointServiceItem() : this(string.Format(BasicView.AltText_NewObject, ResourceEnumConverter.ConvertToString(ServiceItemTypes.PowerPoint)), "") { }

        public void LoadSlideData()
        {
            // A load still running is told to stop before a new one is queued behind it.
            if (isBusyLoadingSlides())
            {
                loadSlidesCancelTokenSource.Cancel();
            }

            // Cleared first so listeners see the item as not loaded even when the file check below
            // fails.
            Loaded = false;

            if (!IsValidPowerpointFile)
            {
                return;
            }

            // Captured now so a later change of Index or database location does not alter what
            // this load reads.
            string path = databaseEscapedPath;

            // An empty list rather than null while loading; the navigation methods return null on
            // it until the result arrives.
            Slides = new List<PowerpointController.SlideData>();
            loadSlidesCancelTokenSource = new CancellationTokenSource();

            // The dispatcher of the calling thread receives the result, so Slides and Loaded
            // change on that thread.
            Dispatcher mainThreadDispatcher = Dispatcher.CurrentDispatcher;
            // Chaining on the previous task keeps loads in order. ContinueWith with default
            // options also runs after a cancelled or failed task, so one bad load does not block
            // later ones. The token passed here skips the body if cancellation comes before it
            // starts.
            loadSlidesTask = loadSlidesTask.ContinueWith(previousTask =>
            {
                CancellationToken loadSlidesCancelToken = loadSlidesCancelTokenSource.Token;
                // Checked before and after the slow GetSlideData call, so a superseded load
                // neither starts reading nor publishes what it read; throwing ends the task
                // without a result.
                loadSlidesCancelToken.ThrowIfCancellationRequested();

                List<PowerpointController.SlideData> loadedSlides = DrareRaApp.Model.PowerPointController.GetSlideData(path, false);

                loadSlidesCancelToken.ThrowIfCancellationRequested();

                // Invoke waits until both properties are set, so the task completes only after
                // Slides and Loaded hold the new result.
                mainThreadDispatcher.Invoke(() =>
                {
                    Slides = loadedSlides;
                    Loaded = true;
                });
            }, loadSlidesCancelTokenSource.Token);
        }

        /// <summary>
        /// Awaits the newest task in the chain, which ends after every earlier queued load. When
        /// the file check fails, no task is queued and this waits on the last one. Awaiting throws
        /// if that task was cancelled.
        /// </summary>
        public async Task LoadSlideDataAsync()
        {
            LoadSlideData();
            await loadSlidesTask;
        }

        private bool isBusyLoadingSlides()
        {
            if (loadSlidesTask == null)
                return false;
            return !loadSlidesTask.IsCompleted;
        }

        /// <summary>
        /// Acts only while this item is live and the event's path equals Index as stored, not the
        /// resolved path. It goes live with the slide carrying the reported number at the reported
        /// step.
        /// </summary>
        private void PowerpointController_OnSlideChanged(object sender, SlideEventArgs e)
        {
            DispatcherHelper.UIDispatcher.Invoke(() =>
            {
                if (this == DrareRaApp.Model.LiveServiceItem && e.Path == Index)
                {
                    PPTSlideDataVM cue = new(Slides.Find(slide => slide.Number == e.SlideNumber), e.SlideStep);
                    DrareRaApp.Model.GoLiveWithoutSelectionInstant(this, cue, BuildDisplaySettings(cue));
                }
            });
        }

        /// <summary>
        /// Example with two slides of 2 and 3 Parts: (slide 1, step 1) gives step 2, and (slide 1,
        /// step 2) moves to (slide 2, step 1). From (slide 2, step 3) it returns null. With no cue
        /// it starts at the first step.
        /// </summary>
        public override object SelectNextSubItem(object currentSubItem, bool wrapSelection)
        {
            PPTSlideDataVM _currentCue = currentSubItem as PPTSlideDataVM;

            if (Slides == null || Slides.Count == 0)
            {
                return null;
            }
            if (_currentCue == null)
            {
                return SelectFirstSubItem();
            }
            if (_currentCue.Slide.Parts > _currentCue.Step)
            {
                return new PPTSlideDataVM(_currentCue.Slide, _currentCue.Step + 1);
            }
            else
            {
                // A slide not found in the current list gives -1 here, so the next cue becomes the
                // first slide.
                int index = Slides.IndexOf(_currentCue.Slide) + 1;
                if (index >= Slides.Count)
                {
                    return null;
                }
                return new PPTSlideDataVM(Slides[index], 1);
            }
        }
        /// <summary>
        /// Mirror of SelectNextSubItem: with no cue it starts at the last step. Stepping back from
        /// step 1 lands on the previous slide's last step, e.g. (slide 2, step 1) gives (slide 1,
        /// step 2) when slide 1 has 2 Parts. Before the first slide it returns null.
        /// </summary>
        public override object SelectPreviousSubItem(object currentSubItem, bool wrapSelection)
        {
            PPTSlideDataVM _currentCue = currentSubItem as PPTSlideDataVM;

            if (Slides == null || Slides.Count == 0)
            {
                return null;
            }
            if (_currentCue == null)
            {
                return SelectLastSubItem();
            }
            if (_currentCue.Step > 1)
            {
                return new PPTSlideDataVM(_currentCue.Slide, _currentCue.Step - 1);
            }
            else
            {
                int index = Slides.IndexOf(_currentCue.Slide) - 1;
                if (index < 0)
                {
                    return null;
                }
                return new PPTSlideDataVM(Slides[index], Slides[index].Parts);
            }
        }
        public override object SelectFirstSubItem()
        {
            if (Slides == null || Slides.Count == 0)
            {
                return null;
            }
            return new PPTSlideDataVM(Slides[0], 1);
        }
        public override object SelectLastSubItem()
        {
            if (Slides == null || Slides.Count == 0)
            {
                return null;
            }
            // Slides[^1] is the last slide, shown at its last step.
            return new PPTSlideDataVM(Slides[^1], Slides[^1].Parts);
        }

        /// <summary>
        /// Without a cue that has a slide, the result carries only the item title and no layer.
        /// </summary>
        public override DisplaySettings BuildDisplaySettings(object subItem)
        {
            PPTSlideDataVM cue = subItem as PPTSlideDataVM;
            DisplaySettings result = new()
            {
                Title = Title
            };

            if (cue != null && cue.Slide != null)
            {
                PowerPointLayerSettings powerpoint = new(Index, cue.Slide.Number, cue.Step)
                {
                    ThumbnailPath = cue.Slide.ThumbnailPath
                };
                powerpoint.Level = LayerLevel.Foreground;
                result.Layers.Add(powerpoint);
                // Example: for a Title of Sermon, slide 4 and step 2, the result is titled "Sermon
                // - Slide 4.2".
                result.Title = Title + " - Slide " + powerpoint.Slide.ToString() + "." + powerpoint.Step.ToString();
            }

            return result;
        }

        public override void Reload()
        {
            // Fields are cleared without notifications. LoadSlideData then announces a new Slides
            // list when the file passes its check. CheckItemExistsChanged runs once the load is
            // queued, not when it finishes.
            loaded = false;
            slides = null;

            LoadSlideData();

            CheckItemExistsChanged();
        }

        /// <summary>
        /// Only checks that the file is there, while loading also requires it to be a
        /// presentation file.
        /// </summary>
        protected override bool checkItemExists()
        {
            return !string.IsNullOrEmpty(Index) && System.IO.File.Exists(databaseEscapedPath);
        }

        /// <summary>
        /// True when there is no step before (or after) the given one, as for the first step of
        /// the first slide.
        /// </summary>
        public override bool IsFirstItem(object subItem)
        {
            return SelectPreviousSubItem(subItem, false) == null;
        }

        public override bool IsLastItem(object subItem)
        {
            return SelectNextSubItem(subItem, false) == null;
        }
    }
}
