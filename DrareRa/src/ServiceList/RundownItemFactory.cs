/*
 * Maps each rundown item DTO type to a factory that supplies icon keys, default background and
 * style, and view models for that kind of item. Callers go through the public GenerateViewModel,
 * which checks the item's runtime type before calling the protected hook each factory implements.
 * The collection builds one factory per DTO type for a given model, and the typed properties read
 * that same dictionary, so they return the same instances.
 */
using DrareRa.DataStructures.Settings;
using DrareRa.Model;
using DrareRa.ViewModel;
using System;
using System.Collections.Generic;

namespace DrareRa.ServiceList {

    public abstract class RundownItemFactory {
        public abstract string IconKey { get; }

        public abstract string IconLargeKey { get; }

        public abstract bool BackgroundHidden { get; }

        public abstract bool LowPriorityBackground { get; }

        public abstract RundownItemTypes RundownItemType { get; }

        public abstract bool InstantAdd { get; }

        public abstract bool AddHidden { get; }

        /// <summary>
        /// The exact runtime RundownItem type this factory accepts in GenerateViewModel.
        /// </summary>
        public abstract Type ItemType();

        public abstract RundownItemDTO GenerateItem(IModel model);

        protected abstract CuelistViewModel generateViewModel(RundownItem item);

        public abstract BackgroundSettings DefaultBackgroundFromSettings();

        public abstract Style DefaultStyleFromSettings();

        public CuelistViewModel GenerateViewModel(RundownItem item) {
            // Uses exact type equality, so a subclass of ItemType() is rejected just like an
            // unrelated type.
            if (item.GetType() != ItemType()) {
                throw new ArgumentException("Service item of the wrong type");
            } else {
                return generateViewModel(item);
            }
        }
    }

    public class RundownItemFactoryCollection {
        public Dictionary<Type, RundownItemFactory> Collection { get; private set; }

        public RundownItemFactoryCollection(IModel model) {
            // Keys are DTO types, not the RundownItem types that ItemType returns; look up with
            // the DTO's GetType().
            Collection = new() {
                { typeof(SongRundownItemDTO), new SongItemFactory(model) },
                { typeof(BibleRundownItemDTO), new BibleItemFactory(model) },
                { typeof(PowerPointRundownItemDTO), new PowerPointItemFactory(model) },
                { typeof(VideoRundownItemDTO), new VideoItemController(model) },
                { typeof(SlidesRundownItemDTO), new SlidesItemController(model) },
                { typeof(ImageRundownItemDTO), new ImageItemFactory(model) },
                { typeof(TimeRundownItemDTO), new TimeItemController(model) },
                { typeof(VideoStreamRundownItemDTO), new StreamItemController(model) },
                { typeof(WebpageRundownItemDTO), new WebpageItemController(model) },
                { typeof(HeaderRundownItemDTO), new HeaderItemFactory(model) },
                { typeof(GoogleSlidesRundownItemDTO), new GoogleSlidesItemFactory(model) }
            };
        }
        /// <summary>
        /// The indexer throws KeyNotFoundException if the entry has been removed from the
        /// dictionary, and the as cast yields null if a factory of another type was stored under
        /// the key.
        /// </summary>
        public SongItemFactory SongItemFactory {
            get {
                return Collection[typeof(SongRundownItemDTO)] as SongItemFactory;
            }
        }
        public BibleItemFactory BibleItemController {
            get {
                return Collection[typeof(BibleRundownItemDTO)] as BibleItemFactory;
            }
        }
        public PowerPointItemFactory PowerPointItemController {
            get {
                return Collection[typeof(PowerPointRundownItemDTO)] as PowerPointItemFactory;
            }
        }
        public VideoItemController VideoItemController {
            get {
                return Collection[typeof(VideoRundownItemDTO)] as VideoItemController;
            }
        }
        public SlidesItemController SlidesItemController {
            get {
                return Collection[typeof(SlidesRundownItemDTO)] as SlidesItemController;
            }
        }
        public ImageItemFactory ImageItemController {
            get {
                return Collection[typeof(ImageRundownItemDTO)] as ImageItemFactory;
            }
        }
        public TimeItemController TimeItemController {
            get {
                return Collection[typeof(TimeRundownItemDTO)] as TimeItemController;
            }
        }
        public StreamItemController StreamItemController {
            get {
                return Collection[typeof(VideoStreamRundownItemDTO)] as StreamItemController;
            }
        }
        public WebpageItemController WebpageItemController {
            get {
                return Collection[typeof(WebpageRundownItemDTO)] as WebpageItemController;
            }
        }
    }
}
