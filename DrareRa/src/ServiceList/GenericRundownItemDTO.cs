/*
 * Gives a rundown item a style object of type TStyle. Any change inside that style is re-announced
 * as a change of the Style property, so listeners on the item, such as Rundown, see style edits.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using DrareRa.DataStructures.Settings;
using System.Xml.Serialization;

namespace DrareRa.ServiceList
{
    public abstract class GenericRundownItemDTO<TStyle> : RundownItemDTO where TStyle : Style, new()
    {
        private TStyle style;
        public TStyle Style
        {
            get => style;
            init
            {
                // The constructor has already made a style, so there is a handler to detach before
                // the new style replaces it.
                style.PropertyChanged -= Style_PropertyChanged;
                SetProperty(ref style, value);
                style.PropertyChanged += Style_PropertyChanged;
            }
        }

        public GenericRundownItemDTO()
        {
            style = new TStyle();
            Style.PropertyChanged += Style_PropertyChanged;

        }
        private void Style_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(Style));
        }



    }
}
