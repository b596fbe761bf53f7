using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.ComponentModel;
using DrareRa.Resources;
using DrareRa.DataStructures;
using DrareRa.PowerPoint;
using DrareRa.Logging;
using DrareRa.Images;


namespace DrareRa.FormControls.ServiceItemLists
{
    public class SlidesList : GenericServiceItemList
    {
        private DoubleSlider slider;

        private double scale;
        private int selectedStep, liveStep;
        private int pendingLiveSlideNumber = -1;

        private IContainer components;

        /// <summary>
        /// The scale used to draw the slides in the list, based on the banner's dimensions.
        /// </summary>
        public double ImageScale
        {
            get { return scale; }
            set
            {
                scale = value;
            }
        }

        /// <summary>
        /// The currently selected step
        /// </summary>
        public int SelectedStep
        {
            get { return selectedStep; }
            set
            {
                if (selectedStep != value)
                {
                    selectedStep = value;
                    if (SelectedIndices.Count > 0)
                    {
                        PowerpointController.SlideData data = (PowerpointController.SlideData)this.Items[this.SelectedIndices[0]];

                        if (data.Parts > 1)
                        {
                            slider.Value1 = (float)(selectedStep - 1) / (float)(data.Parts - 1);
                            slider.Enabled = true;
                        }
                        else
                        {
                            slider.Value1 = 1f;
                            slider.Enabled = false;
                        }

                        OnSelectedStepChanged(new EventArgs());
                    }
                }
            }
        }

        public SlidesList()
        {
            scale = 0.5;

            slider = new DoubleSlider();
            slider.SingleSlider = true;
            slider.Clipping = true;
            slider.ClippingSteps = 1;
            slider.ClippingPrecision = 1f;
            slider.BackColor = Color.DodgerBlue;
            slider.Margin = new Padding(0);
            slider.SliderImg1 = Resources.Images.WhitePointer;
            slider.Size = new Size(slider.Size.Width, slider.SliderImg1.Size.Height);

            slider.Anchor = AnchorStyles.Left | AnchorStyles.Right;

            slider.ValuesChanging += new EventHandler(slider_ValuesChanging);
            this.Controls.Add(slider);
        }

        private void slider_ValuesChanging(object sender, EventArgs e)
        {
            if (this.SelectedIndex < Items.Count && this.SelectedIndex > -1)
                SelectedStep = (int)(slider.Value1 * (((PowerpointController.SlideData)this.Items[this.SelectedIndex]).Parts - 1)) + 1;
        }

        /// <summary>
        /// Draws the list items
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);

            if (e.Index < Items.Count && e.Index > -1)
            {
                PowerpointController.SlideData data = (PowerpointController.SlideData)Items[e.Index];
                Image img = string.IsNullOrEmpty(data.ThumbnailPath) ? DrareRa.Resources.Images.NoImage : ImageCache.GetThumbnail((data.ThumbnailPath));

                Rectangle imgRect = Helper.RectangleRTL(
                    new Rectangle(e.Bounds.X + 30, e.Bounds.Y + 5, (int)((double)img.Width / (double)img.Height * (e.Bounds.Height - 10)), e.Bounds.Height - 10),
                    e.Bounds.Width);

                e.Graphics.DrawImage(img, imgRect);

                e.Graphics.DrawString(data.Name, e.Font, Brushes.Black, new PointF(imgRect.X + imgRect.Width + 10, imgRect.Y + imgRect.Height / 2f - this.Font.GetHeight()));

                if (e.Index == this.SelectedIndex)
                {
                    e.Graphics.DrawString((SelectedStep).ToString() + "/" + data.Parts.ToString(), e.Font, Brushes.Black, new PointF(imgRect.X + imgRect.Width + 10, imgRect.Y + imgRect.Height / 2f));

                    slider.Location = new Point(imgRect.X + imgRect.Width + 10 + 30, (int)(imgRect.Y + imgRect.Height / 2.0));
                    slider.Size = new Size(e.Bounds.Width - slider.Location.X, slider.Size.Height);
                }
            }
        }

        /// <summary>
        /// Sets the height of an item in the list
        /// </summary>
        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            if (e.Index < Items.Count && e.Index > -1)
            {
                e.ItemHeight = Helper.Clamp((int)(scale * 235.0 + 20.0), 20, byte.MaxValue);
            }
        }

        /// <summary>
        /// Updates the step slider for the newly selected slide and raises the selection changed event.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (SelectedIndex < Items.Count && this.SelectedIndex > -1)
            {
                PowerpointController.SlideData data = (PowerpointController.SlideData)Items[SelectedIndices[0]];

                if (data.Parts > 1)
                {
                    slider.Value1 = (float)(selectedStep - 1) / (float)(data.Parts - 1);
                    slider.Enabled = true;
                }
                else
                {
                    slider.Value1 = 1f;
                    slider.Enabled = false;
                }
                slider.ClippingSteps = data.Parts;
                slider.ClippingPrecision = 1f / (2f * (data.Parts - 1));

                SelectedStep = (liveIndexes.Count > 0 && this.SelectedIndex == liveIndexes[0]) ? (liveStep % data.Parts + 1) : 1;

                slider.Visible = true;
            }
            else
            {
                slider.Visible = false;
            }

            base.OnSelectedIndexChanged(e);
        }

        /// <summary>
        /// Handles the keyboard commands for changing the selected item
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Left:
                    if (this.SelectedIndex > -1 && this.SelectedIndex < Items.Count)
                    {
                        if (SelectedStep > 1)
                        {
                            SelectedStep -= 1;
                            e.Handled = true;
                        }
                    }
                    break;
                case Keys.Right:
                    if (this.SelectedIndex > -1 && this.SelectedIndex < Items.Count)
                    {
                        if (SelectedStep < ((PowerpointController.SlideData)Items[this.SelectedIndex]).Parts)
                        {
                            SelectedStep += 1;
                            e.Handled = true;
                        }
                    }
                    break;
            }

            if (!e.Handled)
                base.OnKeyDown(e);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.ListView.SelectedIndexChanged"/> event. Invalidated since the rect of the selected index may change.
        /// </summary>
        protected virtual void OnSelectedStepChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            this.Invalidate(GetItemRectangle(this.SelectedIndex));
        }

        /// <summary>
        /// Selects the next item in the list after the live item is clicked.
        /// </summary>
        protected override void selectSetItemsAfter(List<int> currentlySelected)
        {
            if (currentlySelected.Count > 0)
            {
                PowerpointController.SlideData data = (PowerpointController.SlideData)this.Items[currentlySelected[0]];

                if (data.Parts == SelectedStep)
                    base.selectSetItemsAfter(currentlySelected);
                else
                    SelectedStep += 1;
            }
        }

        /// <summary>
        /// Sets the selected item as the live item in a service.
        /// </summary>
        /// <param name="selectNext">Whether to select the next item or not after this operation for updating convenience.</param>
        public override void SetSelectedItemAsLive(bool selectNext = true)
        {
            liveStep = SelectedStep;
            pendingLiveSlideNumber = -1;
            base.SetSelectedItemAsLive(selectNext);
        }

        #region Powerpoint Listening
        /// <summary>
        /// Sets the currently displaying presentation.
        /// </summary>
        /// <param name="filename">Path of the presentation to be current.</param>
        public void SetPresentation(string filename)
        {
            SuspendLayout();
            foreach (PowerpointController.SlideData d in Items)
                ((PowerpointController.SlideData)d).Dispose();

            Items.Clear();
            currentServiceItemIndex = filename;
            Items.AddRange(PowerpointController.GetSlideData(filename, false).ToArray());

            if (pendingLiveSlideNumber != -1 && liveServiceItemIndex == filename)
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    if (((PowerpointController.SlideData)Items[i]).Number == pendingLiveSlideNumber)
                    {
                        liveIndexes.Clear();
                        liveIndexes.Add(i);
                        break;
                    }
                }
                pendingLiveSlideNumber = -1;
            }

            ResumeLayout();
        }

        /// <summary>
        /// Returns the slide number of the currently selected slide.
        /// </summary>
        /// <returns>An int representing the slide number of the currently selected slide if there is one, otherwise 1.</returns>
        public int GetSelectedSlideNum()
        {
            if (this.SelectedIndex > -1 && this.SelectedIndex < Items.Count)
                return ((PowerpointController.SlideData)Items[this.SelectedIndex]).Number;

            return 1;
        }

        /// <summary>
        /// Returns the slide step of the currently selected slide.
        /// </summary>
        /// <returns>An int representing the slide step of the currently selected slide if there is one, otherwise 1.</returns>
        public int GetSelectedSlideStep()
        {
            if (this.SelectedIndex > -1 && this.SelectedIndex < Items.Count)
                return SelectedStep;

            return 1;
        }

        /// <summary>
        /// Retrieves the path to the slide's thumbnail of the currently selected slide.
        /// </summary>
        /// <returns>A string containing the path to the currently selected slide's thumbnail if there is one, otherwise empty.</returns>
        public string GetSelectedSlideThumbnail()
        {
            if (this.SelectedIndex > -1 && this.SelectedIndex < Items.Count)
                return ((PowerpointController.SlideData)Items[this.SelectedIndex]).ThumbnailPath;

            return "";
        }

        /// <summary>
        /// Switches the slides of the showing powerpoint
        /// </summary>
        /// <param name="e">The silde event arg from the instance of powerpoint.</param>
        public void SlideChanged(PowerpointController.SlideEventArgs e)
        {
            if (liveServiceItemIndex == e.Path)
            {
                if (currentServiceItemIndex == e.Path)
                {
                    if (((PowerpointController.SlideData)Items[liveIndexes[0]]).Number == e.SlideNumber)
                    {
                        if (liveStep != e.SlideStep)
                        {
                            liveStep = e.SlideStep;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < this.Items.Count; i++)
                        {
                            if (((PowerpointController.SlideData)Items[i]).Number == e.SlideNumber)
                            {
                                int oldLive = liveIndexes[0];

                                liveIndexes.Clear();
                                liveIndexes.Add(i);
                                liveStep = e.SlideStep;

                                BeginInvoke(new System.Action(() =>
                                    {
                                        if (Items.Count > oldLive)
                                            Invalidate(GetItemRectangle(oldLive));
                                        if (Items.Count > i)
                                            Invalidate(GetItemRectangle(i));
                                    }));
                                break;
                            }
                        }
                    }
                }
                else
                {
                    liveIndexes.Clear();
                    pendingLiveSlideNumber = e.SlideNumber;
                    liveStep = e.SlideStep;
                }
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }

    }
}
