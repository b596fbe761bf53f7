namespace DrareRa.ServiceItemDisplay
{
    using System;
    using System.Windows.Forms;

    using Images;
    using Logging;
    using PowerPoint;
    using DrareRa.DataStructures;

    /// <summary>
    /// This will display the slides of a opened presentation
    /// </summary>
    public partial class SlidesDisplay : UserControl
    {
        public event EventHandler ItemChosenChanged;
        public event Action PreviewApplyTriggered;

        private ServiceItem liveItem; // The Item that is live in this display if such an item exists
        private ServiceItem linkedItem; // The Item that is displayed in this display if such an item exists
        private bool Loading; // Set to true while loading to prevent tigering events such as selectedIndexChanged
        
        public SlidesDisplay()
        {
            InitializeComponent();

            Loading = true;

            Loading = false;
        }

        public void LinkItem(ServiceItem item)
        {
            linkedItem = item;

            Loading = true;

            Loading = false;

            // Layout stays suspended while the list is refilled, so the control lays out once.
            SuspendLayout();

            slidesList1.SuspendLayout();

            ImageCache.ClearThumbnails();

            // item must not be null, because its Index is read here.
            slidesList1.SetPresentation(item.Index);

            // An empty presentation leaves nothing selected.
            if (slidesList1.Items.Count > 0)
            {
                slidesList1.SelectedIndex = 0;
            }

            slidesList1.ResumeLayout();

            ResumeLayout();

            // This is raised even when no slide could be selected.
            if (ItemChosenChanged != null)
            {
                this.ItemChosenChanged(this, new EventArgs());
            }
        }

        public bool LastIsLive()
        {
            return slidesList1.LastIsLive();
        }

        public bool FirstIsLive()
        {
            return slidesList1.FirstIsLive();
        }

        public bool IsLive
        {
            get
            {
                return slidesList1.IsLive;
            }
        }
        
        public void SelectLastItems()
        {
            slidesList1.SelectLastItems();
        }

        public void SelectBeforeLive()
        {
            slidesList1.SelectBeforeLive();
        }

        public int ItemCount
        {
            get { return slidesList1.Items.Count; }
        }

        internal void GoLiveWithSelected()
        {
            slidesList1.SetSelectedItemAsLive(true);
        }

        internal void ClearLive()
        {
            slidesList1.ClearLive();
        }

        public int GetSelectedSlideNum()
        {
             return this.slidesList1.GetSelectedSlideNum();
        }

        public int GetSelectedSlideStep()
        {
            return this.slidesList1.GetSelectedSlideStep();
        }

        public string GetSelectedSlideThumbnail()
        {
            return this.slidesList1.GetSelectedSlideThumbnail();
        }

        public void SlideChanged(PowerpointController.SlideEventArgs e)
        {
            this.slidesList1.SlideChanged(e);
        }

        private void SlidesDisplay_Load(object sender, EventArgs e)
        {
            // The events of slidesList1 are forwarded to the current subscribers of this control,
            // so handlers may attach before or after the control loads.
            slidesList1.itemChosenChanged += (s, args) => ItemChosenChanged?.Invoke(s, args);
            slidesList1.previewApplyTriggered += () => PreviewApplyTriggered?.Invoke();
        }
    }
}
