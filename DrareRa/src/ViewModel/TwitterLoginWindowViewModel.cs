/*
 * Holds a bindable URL and raises a change notification only when the assigned value differs from
 * the current one.
 */
namespace DrareRa.ViewModel
{
    public class TwitterLoginWindowViewModel : BaseViewModel
    {
        private string url;
        public string Url
        {
            get
            {
                return url;
            }
            set
            {
                if (url == value) return;
                url = value;

                OnPropertyChanged(nameof(Url));
            }
        }
    }
}
