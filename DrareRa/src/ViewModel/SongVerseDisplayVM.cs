/*
 * Wraps one song verse for display together with a repeat number, so that repeated occurrences of
 * the same verse compare as distinct items, and reports whether it is the current live sub-item.
 */
using System.ComponentModel;
using DrareRa.DataStructures.Database.Songs;

namespace DrareRa.ViewModel
{
    public class SongVerseDisplayVM : BaseViewModel
    {
        public Verse Verse { get; set; }

        private int repeatInstance;
        public int RepeatInstance
        {
            get => repeatInstance;
            set => SetProperty(ref repeatInstance, value);
        }

        /// <summary>
        /// Uses the overridden Equals, so any view model with the same verse and repeat number
        /// counts as live, not only this object.
        /// </summary>
        public bool IsLive => Equals(Model.LiveServiceSubItem);

        public SongVerseDisplayVM(Verse verse, int repeatInstance = 0)
        {
            this.Verse = verse;
            this.RepeatInstance = repeatInstance;
        }

        protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "LiveServiceSubItem":
                    // IsLive has no stored value, so every live sub-item change raises it for the
                    // view to re-read.
                    OnPropertyChanged("IsLive");
                    break;
            }
        }

        public override bool Equals(object obj)
        {
            if (obj is not SongVerseDisplayVM vm)
                return false;

            return Verse == vm.Verse && RepeatInstance == vm.RepeatInstance;
        }
    }
}
