/*
 * Backs the panel for adding items to the service list. It shows the item kinds that can be added,
 * song and Bible search settings, and a sorted list of slide sets, and its commands turn user
 * actions into calls that add items to the app model's service list. Most state lives on
 * DrareRaApp.Model and is read through pass-through properties. The constructor subscribes to the
 * slide-set database, the Bible database, the activation manager and its own PropertyChanged, so
 * that these properties are re-raised or rebuilt when the data under them changes. Slide sets are
 * cached in a field and rebuilt by ReloadSlidesList.
 */
using CommunityToolkit.Mvvm.Input;
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.Settings;
using DrareRa.Events;
using DrareRa.ServiceList;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace DrareRa.ViewModel {
    public class AddServiceItemViewModel : BaseViewModel {


        private ServiceItemController selectedItem;
        public ServiceItemController SelectedItem {
            get { return selectedItem; }
            set { selectedItem=value; OnPropertyChanged(nameof(SelectedItem)); }
        }

        /// <summary>
        /// SelectServiceItemType sets this true and then straight back to false. The equality guard
        /// means a notification is raised only when the value really flips, so each pulse gives
        /// exactly two.
        /// </summary>
        private bool moveArrow = false;
        public bool MoveArrow {
            get { return moveArrow; }
            set { if(moveArrow==value) return; moveArrow=value; OnPropertyChanged(nameof(MoveArrow));}
        }

        public Bible BibleToSearch { get { return DrareRaApp.Model.DefaultBible; } }
        public bool BibleExists { get { return DrareRaApp.Model.DefaultBible!=null; } }

        public SongSearchSettings SongSearchSettings {
            get {
                return DrareRaApp.Model.CurrentSettings.Songs.Search;
            }
            set {
                DrareRaApp.Model.CurrentSettings.Songs.Search=value;
                OnPropertyChanged(nameof(SongSearchSettings));
            }
        }
        /// <summary>
        /// Replaced with a new object, seeded with the default style's Bible, whenever the Bible
        /// database or the default Bible changes.
        /// </summary>
        BibleSearchSettings bibleSearchSettings;
        public BibleSearchSettings BibleSearchSetting {
            get { return bibleSearchSettings; }
            set { bibleSearchSettings=value; OnPropertyChanged(nameof(BibleSearchSetting)); }
        }

        public bool BibleSearchKeywords {
            // Reads true only when the stored setting is on and the user is pro. The setter writes
            // the stored setting whatever the pro state is, so for a non-pro user the stored value
            // can be true while this reads false.
            get { return DrareRaApp.Model.CurrentSettings.Bibles.SearchKeywords && IsPro; }
            set {
                DrareRaApp.Model.CurrentSettings.Bibles.SearchKeywords=value;
                OnPropertyChanged(nameof(BibleSearchKeywords));
            }
        }

        List<SlideSet> slideSets = null;
        public List<SlideSet> SlideSets {
            get {
                // A null cache marks the list as stale. SelectServiceItemType clears it, and the
                // next read queries the database again and re-sorts.
                if(slideSets==null) {
                    ReloadSlidesList();
                }
                return slideSets;
            }
        }
        SlideSet selectedSlideSet = null;
        public SlideSet SelectedSlideSet {
            get { return selectedSlideSet; }
            set {
                if(selectedSlideSet==value) return;
                selectedSlideSet=value;
                OnPropertyChanged(nameof(SelectedSlideSet));
            }
        }

        /// <summary>
        /// Drops controllers flagged AddHidden and builds a new dictionary on every read, so each
        /// caller gets its own snapshot.
        /// </summary>
        public Dictionary<Type, ServiceItemController> ServiceItemInfo {
            get {
                return DrareRaApp.Model.ServiceItemControllers
                    .Where(item => !item.Value.AddHidden)
                    .ToDictionary(item => item.Key, item => item.Value);
            }
        }

        public bool IsPro { get { return DrareRaApp.Model.ActivationManager.IsProUser; } }

        public AddServiceItemViewModel() {
            // Needs at least one visible controller, because First throws on an empty sequence.
            SelectedItem=ServiceItemInfo.First().Value;
            BibleSearchSetting=new BibleSearchSettings {
                SelectedBible=DrareRaApp.Model.CurrentSettings.Bibles.DefaultStyle.BibleToUse
            };
            // Checks the database count, but indexing SlideSets goes through the getter, which
            // fills the cache first.
            if(DrareRaApp.Model.SlideSetDatabase.Items.Count>0) {
                SelectedSlideSet=SlideSets[0];
            }

            DrareRaApp.Model.SlideSetDatabase.ItemChanged+=SlideSetDatabase_SlideSetUpdated;
            DrareRaApp.Model.BibleDatabase.ItemChanged+=BibleDatabase_ItemChanged;
            DrareRaApp.Model.ActivationManager.PropertyChanged+=ActivationManager_PropertyChanged;
            // Listening to its own changes lets RemoveSlideItemCommand re-query CanExecute
            // whenever the selected slide set changes.
            PropertyChanged+=AddServiceItemViewModel_PropertyChanged;

        }

        private void AddServiceItemViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            if(e.PropertyName==nameof(SelectedSlideSet)) {
                RemoveSlideItemCommand.NotifyCanExecuteChanged();
            }
        }

        private void BibleDatabase_ItemChanged(object sender, DataStructures.Database.DatabaseItemEventArgs e) {
            BibleSearchSetting=new BibleSearchSettings {
                SelectedBible=DrareRaApp.Model.CurrentSettings.Bibles.DefaultStyle.BibleToUse
            };
        }

        /// <summary>
        /// Handles the logic of checking for active pro key when it changes.
        /// </summary>
        private void ActivationManager_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            // Matches the activation manager's property by a string literal, not by nameof.
            if(e.PropertyName=="IsProUser") {
                OnPropertyChanged(nameof(IsPro));
            }
        }

        /// <summary>
        /// When the default Bible changes, re-raises the two Bible properties and rebuilds the
        /// search setting. When CurrentSettings is replaced, re-raises SongSearchSettings, because
        /// its getter reads through those settings.
        /// </summary>
        protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            if(e.PropertyName==nameof(DrareRaApp.Model.DefaultBible)) {
                OnPropertyChanged(nameof(BibleToSearch));
                OnPropertyChanged(nameof(BibleExists));
                BibleSearchSetting=new BibleSearchSettings {
                    SelectedBible=DrareRaApp.Model.CurrentSettings.Bibles.DefaultStyle.BibleToUse
                };
            }
            if(e.PropertyName==nameof(DrareRaApp.Model.CurrentSettings)) {
                OnPropertyChanged(nameof(SongSearchSettings));
            }
        }

        private void SlideSetDatabase_SlideSetUpdated(object sender, DataStructures.Database.DatabaseItemEventArgs e) {
            ReloadSlidesList();
        }

        /// <summary>
        /// Copies the database values into a new list, then sorts it by the stored order. The list
        /// therefore reflects both added or removed sets and a changed order setting.
        /// </summary>
        public void ReloadSlidesList() {
            slideSets = DrareRaApp.Model.SlideSetDatabase.Items.Values.ToList();
            slideSets = sortSlides(DrareRaApp.Model.CurrentSettings.Slides.SlideSetOrder, slideSets);
            OnPropertyChanged(nameof(SlideSets));
        }


        private ICommand selectServiceItemCommand;
        public ICommand SelectServiceItemCommand {
            get {
                return selectServiceItemCommand??(
                    selectServiceItemCommand=new RelayCommand<ServiceItemController>(SelectServiceItemType)
                );
            }
        }
        private ICommand addSongCommand;
        public ICommand AddSongCommand {
            get {
                return addSongCommand??(addSongCommand=new RelayCommand<SongSelectedEventArgs>(addSongToService));
            }
        }
        private ICommand addBiblePassageCommand;
        public ICommand AddBiblePassageCommand {
            get {
                // The passage name comes from a legacy passage built on the default Bible with an
                // empty third argument. Nothing is added when there is no default Bible.
                return addBiblePassageCommand??(addBiblePassageCommand=new RelayCommand<PassageChosenEventArgs>(param => {
                    if(DrareRaApp.Model.DefaultBible!=null) {
                        DrareRaApp.Model.AddItemToServiceList(
                        new BibleServiceItem(
                            new Bible.LegacyBiblePassage(DrareRaApp.Model.DefaultBible, param.Verse, "").PassageName,
                            param.Verse
                        ));
                    }
                }));
            }
        }
        private ICommand addBibleKeywordCommand;
        public ICommand AddBibleKeywordCommand {
            get {
                return addBibleKeywordCommand??(addBibleKeywordCommand=new RelayCommand<BibleSelectedEventArgs>(addBibleByKeywordToService));
            }
        }
        private void addSongToService(SongSelectedEventArgs param) {
            // Uses the matched title index, so the item carries the title the search actually hit.
            // IncludeTitleSlide is copied from the settings at the moment of adding.
            var item = new SongServiceItem(DrareRaApp.Model.SongDatabase[param.SongIndex].Titles[param.MatchedTitleIndex].Content,param.SongIndex) {
                IncludeTitleSlide=Model.CurrentSettings.Songs.IncludeTitleSlide,
            };
            DrareRaApp.Model.AddSongToServiceList(item, param.AutoVerseItem);
        }

        private static void addBibleByKeywordToService(BibleSelectedEventArgs param) {
            BibleServiceItem item;
            // Reads DefaultBible.Filename, so a default Bible must exist. The default Bible is
            // used when the key is its filename or is not in the database. Only a different, known
            // Bible gets its own style.
            if(param.BibleKey==DrareRaApp.Model.DefaultBible.Filename||!DrareRaApp.Model.BibleDatabase.Items.ContainsKey(param.BibleKey)) {
                item = new BibleServiceItem(new Bible.LegacyBiblePassage(DrareRaApp.Model.DefaultBible, param.BibleIndex, "").PassageName, param.BibleIndex);
            } else {
                item=new BibleServiceItem(new Bible.LegacyBiblePassage(DrareRaApp.Model.BibleDatabase.Items[param.BibleKey], param.BibleIndex, "").PassageName, param.BibleIndex);
                // Starts from the default style built from settings, then points it at the chosen
                // Bible by key.
                item.Style=DrareRaApp.Model.BibleItemController.DefaultStyleFromSettings();
                (item.Style as BibleStyle).BibleToUse=param.BibleKey;
            }
            DrareRaApp.Model.AddItemToServiceList(item);
        }

        public void SelectServiceItemType(ServiceItemController param) {
            // Clears the slide cache so the next read of SlideSets rebuilds it.
            slideSets=null;
            if(param.InstantAdd) {
                DrareRaApp.Model.AddItemToServiceList(param.GenerateItem());
                // Setting true and then false gives the view two change notifications to react to,
                // and leaves the field false.
                MoveArrow=true;
                MoveArrow=false;
            } else {
                SelectedItem=param;
            }
        }

        private ICommand importBibleCommand;
        public ICommand ImportBibleCommand {
            get {
                return importBibleCommand??(importBibleCommand=new RelayCommand(() => {
                    var vm = new BibleImporterWindowViewModel();
                    ViewModelLocator.DialogService.ShowDialog<Windows.BibleImporterWindow>(this, vm);
                }));
            }
        }

        private ICommand addSlideItemCommand;
        public ICommand AddSlideItemCommand {
            get {
                return addSlideItemCommand??(addSlideItemCommand=new RelayCommand(() => {
                    var newSlide = DrareRaApp.Model.SlideSetDatabase.CreateNewItem();
                    // The new set's name is passed for both constructor arguments.
                    var serviceItem = new SlidesServiceItem(newSlide.Name, newSlide.Name);
                    DrareRaApp.Model.AddItemToServiceList(serviceItem);
                }));
            }
        }
        private RelayCommand removeSlideItemCommand;
        public RelayCommand RemoveSlideItemCommand {
            get {
                return removeSlideItemCommand??(removeSlideItemCommand=new RelayCommand(() => {
                    if(SelectedSlideSet==null) {
                        return;
                    }
                    // The message shows the name as stored in the database, looked up by the
                    // selected name. Deletion happens only on Yes.
                    if (MessageBox.Show(
                            string.Format(Languages.MessageBoxes.MsgBx_DeleteSlideSet, DrareRaApp.Model.SlideSetDatabase[SelectedSlideSet.Name].Name), Languages.MessageBoxes.MsgBx_DeleteSlideSetTitle,
                            MessageBoxButton.YesNo
                        ) == MessageBoxResult.Yes)
                    {
                        DrareRaApp.Model.SlideSetDatabase.DeleteItem(SelectedSlideSet.Name);
                    }
                }, () => {
                    // Re-evaluated whenever SelectedSlideSet changes, through the handler wired in
                    // the constructor.
                    return SelectedSlideSet!=null;
                }));
            }
        }
        private ICommand selectSlideSetCommand;
        public ICommand SelectSlideSetCommand {
            get {
                return selectSlideSetCommand??(selectSlideSetCommand=new RelayCommand(() => {
                    if(SelectedSlideSet!=null)
                        DrareRaApp.Model.AddItemToServiceList(new SlidesServiceItem(SelectedSlideSet.Name, selectedSlideSet.Name));
                }));
            }
        }
        private RelayCommand<SlideSetOrder> changeOrderCommand;
        public RelayCommand<SlideSetOrder> ChangeOrderCommand {
            get {
                return changeOrderCommand??(changeOrderCommand=new RelayCommand<SlideSetOrder>(order => {
                    // Stores the chosen order in the settings before rebuilding, so
                    // ReloadSlidesList sorts by it.
                    DrareRaApp.Model.CurrentSettings.Slides.SlideSetOrder = order;
                    ReloadSlidesList();
                }));
            }
        }

        /// <summary>
        /// Sorts a list of slides by the given order
        /// </summary>
        /// <param name="order">Order to sort the slides by</param>
        /// <param name="slides">Slides to sort</param>
        /// <returns>Sorted list</returns>
        private static List<SlideSet> sortSlides(SlideSetOrder order, List<SlideSet> slides) {
            IEnumerable<SlideSet> res;
            switch(order) {
                case SlideSetOrder.LastCreated:
                    // Sorting ascending and then reversing puts the newest first. For example,
                    // created times 1, 3, 2 come out as 3, 2, 1.
                    res = slides.OrderBy(set => set.CreatedTime).Reverse();
                    break;
                case SlideSetOrder.LastModified:
                    res = slides.OrderBy(set => set.ModifiedTime).Reverse();
                    break;
                default:
                    // Any order other than the two time-based ones sorts by name, ascending.
                    res = slides.OrderBy(set => set.Name);
                    break;
            }
            // Copies into a new list, which evaluates the deferred query once.
            return new List<SlideSet>(res);
        }

    }
}
