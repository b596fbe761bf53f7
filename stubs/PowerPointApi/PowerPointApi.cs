// Stand-in for NetOffice PowerPointApi: the PowerPoint host program, reached over COM in the real
// library. There is no PowerPoint or COM here, so this plain stand-in holds values and does nothing;
// DrareRa only creates it when the registry says PowerPoint is installed.
using System.Collections;
using NetOffice.OfficeApi.Enums;
using NetOffice.PowerPointApi.Enums;

namespace NetOffice.PowerPointApi.Enums
{
    public enum PpSlideShowType { ppShowTypeSpeaker = 1, ppShowTypeWindow = 2, ppShowTypeKiosk = 3 }
    public enum PpSlideShowAdvanceMode { ppSlideShowManualAdvance = 1, ppSlideShowUseSlideTimings = 2, ppSlideShowRehearseNewTimings = 3 }
    public enum PpEntryEffect { ppEffectNone = 0 }
}

namespace NetOffice.PowerPointApi
{
    public delegate void Application_SlideShowNextSlideEventHandler(SlideShowWindow Wn);

    public class Application : IDisposable
    {
        /// <summary>
        /// Never raised in this stub. PowerPoint raises it as a running show moves to another
        /// slide.
        /// </summary>
        public event Application_SlideShowNextSlideEventHandler SlideShowNextSlideEvent;
        public Presentations Presentations { get; } = new Presentations();
        /// <summary>
        /// Empty here, while the real property gives the installed PowerPoint's version number.
        /// </summary>
        public string Version => "";
        public void Quit() { }
        public void Dispose() { }
    }

    public class Presentations
    {
        private readonly List<Presentation> open = new List<Presentation>();
        public int Count => open.Count;

        /// <summary>
        /// Opens no file: the presentation keeps only its name, has no slides and reports msoFalse
        /// for ReadOnly, whatever readOnly asks.
        /// </summary>
        public Presentation Open(string fileName, MsoTriState readOnly, MsoTriState untitled, MsoTriState withWindow)
        {
            var presentation = new Presentation(this) { FullName = fileName };
            open.Add(presentation);
            return presentation;
        }

        internal void Remove(Presentation presentation) => open.Remove(presentation);
    }

    public class Presentation : IDisposable
    {
        private readonly Presentations owner;
        internal Presentation(Presentations owner)
        {
            this.owner = owner;
            SlideShowSettings = new SlideShowSettings(this);
        }

        public string FullName { get; internal set; }
        public MsoTriState ReadOnly => MsoTriState.msoFalse;
        public PageSetup PageSetup { get; } = new PageSetup();
        public Slides Slides { get; } = new Slides();
        public SlideShowSettings SlideShowSettings { get; }
        public void Save() { }
        public void Close() => owner.Remove(this);
        public void Export(string path, string filterName) { }
        public void Dispose() { }
    }

    public class PageSetup
    {
        public float SlideHeight { get; set; } = 540;
        public float SlideWidth { get; set; } = 720;
    }

    public class Slides
    {
        private readonly List<Slide> slides = new List<Slide>();
        public int Count => slides.Count;
        public Slide this[int index] => slides[index - 1];
    }

    public class SlideShowSettings
    {
        private readonly Presentation presentation;
        internal SlideShowSettings(Presentation presentation) { this.presentation = presentation; }

        public PpSlideShowType ShowType { get; set; }
        public MsoTriState ShowWithAnimation { get; set; }
        public PpSlideShowAdvanceMode AdvanceMode { get; set; }
        public int StartingSlide { get; set; }
        public int EndingSlide { get; set; }
        public MsoTriState ShowScrollbar { get; set; }
        public MsoTriState ShowMediaControls { get; set; }
        public MsoTriState ShowPresenterView { get; set; }
        /// <summary>
        /// Starts no show. The view holds a new blank slide of its own, not one of the
        /// presentation's, and reports no clicks.
        /// </summary>
        public SlideShowWindow Run() => new SlideShowWindow(presentation);
    }

    public class SlideShowWindow : IDisposable
    {
        internal SlideShowWindow(Presentation presentation)
        {
            Presentation = presentation;
            View = new SlideShowView();
        }

        public Presentation Presentation { get; }
        public SlideShowView View { get; }
        public void Dispose() { }
    }

    public class SlideShowView
    {
        public Slide Slide { get; } = new Slide();
        public int GetClickIndex() => 0;
        public int GetClickCount() => 0;
        public void GotoSlide(int index) { }
        public void GotoSlide(int index, MsoTriState resetSlide) { }
        public void GotoClick(int index) { }
        public bool FirstAnimationIsAutomatic() => false;
        public void Next() { }
        public void Previous() { }
    }

    public class _Slide
    {
        public int SlideNumber { get; set; } = 1;
        public int SlideIndex { get; set; } = 1;
        public Shapes Shapes { get; } = new Shapes();
        public TimeLine TimeLine { get; } = new TimeLine();
        public SlideShowTransition SlideShowTransition { get; } = new SlideShowTransition();
        public void Export(string fileName, string filterName, int scaleWidth, int scaleHeight) { }
    }

    public class Slide : _Slide
    {
    }

    public class Shapes
    {
        /// <summary>
        /// Always msoFalse here, so Title never carries text. Real shapes report whether the slide
        /// has a title.
        /// </summary>
        public MsoTriState HasTitle => MsoTriState.msoFalse;
        public Shape Title { get; } = new Shape();
    }

    public class Shape
    {
        public TextFrame TextFrame { get; } = new TextFrame();
    }

    public class TextFrame
    {
        public TextRange TextRange { get; } = new TextRange();
    }

    public class TextRange
    {
        public string Text { get; set; } = "";
    }

    public class TimeLine
    {
        public Sequence MainSequence { get; } = new Sequence();
    }

    public class Sequence : IEnumerable
    {
        private readonly List<Effect> effects = new List<Effect>();
        public IEnumerator GetEnumerator() => effects.GetEnumerator();
    }

    public class Effect
    {
        public Timing Timing { get; } = new Timing();
    }

    public class Timing
    {
        public MsoAnimTriggerType TriggerType { get; set; }
        public float Duration { get; set; }
        public float TriggerDelayTime { get; set; }
    }

    public class SlideShowTransition
    {
        public PpEntryEffect EntryEffect { get; set; }
        public float Duration { get; set; }
    }
}
