/*
 * Base for view models that display one ServiceItem. The constructor keeps the item and subscribes
 * the subclass's ItemToDisplay_PropertyChanged to it. AutoApply exposes the current settings'
 * AutoApplyPreview, and it is raised again whenever the model replaces CurrentSettings.
 */
using System.ComponentModel;
using DrareRa.ImportExportResources;
using DrareRa.ServiceList;
using DrareRa.Windows;

namespace DrareRa.ViewModel
{
    public abstract class ServiceItemDisplayViewModel : BaseViewModel
    {
        #region **Constructor
        /// <summary>
        /// The subscription is made before any derived constructor body runs.
        /// </summary>
        public ServiceItemDisplayViewModel(ServiceItem item)
        {
            ItemToDisplay = item;
            ItemToDisplay.PropertyChanged += ItemToDisplay_PropertyChanged;
        }

        protected abstract void ItemToDisplay_PropertyChanged(object sender, PropertyChangedEventArgs e);

        public ServiceItem ItemToDisplay { get; private set; }

        #endregion
        #region **Binding Properties

        protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentSettings")
            {
                OnPropertyChanged("AutoApply");
            }
        }

        public bool AutoApply
        {
            get
            {
                // If DrareRaApp.Model is null, the whole chain short-circuits and this gives
                // false.
                return DrareRaApp.Model?.CurrentSettings.AutoApplyPreview ?? false;
            }
        }

        #endregion
    }
}
