/*
 * Keeps two linked views of one margin box in step: percentage margins
 * (MarginLeft/Top/Right/Bottom, also readable and writable together as Margins) and an absolute
 * content rectangle on a canvas (ContentLeft/Top/Width/Height). The class listens to its own
 * PropertyChanged event. A margin change is pushed out to the content rectangle by
 * updateMarginLayout, and a content change is read back into margins by readMarginLayout. The
 * readingLayout and updatingLayout flags stop each direction from triggering the other again.
 * While a drag runs, the combined Margins notification is held back, and DragCompleted sends it
 * once at the end.
 */
using System.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DrareRa.DataStructures;

namespace DrareRa.ViewModel;

public class MarginControlViewModel : BaseViewModel
{
    private double canvasWidth, canvasHeight;
    private double contentWidth, contentHeight;
    private double contentLeft, contentTop;
    private double marginLeft, marginTop, marginRight, marginBottom;

    public double CanvasWidth
    {
        get => canvasWidth;
        set
        {
            if (canvasWidth == value)
                return;
            canvasWidth = value;
            OnPropertyChanged();
        }
    }

    public double CanvasHeight
    {
        get => canvasHeight;
        set
        {
            if (canvasHeight == value)
                return;
            canvasHeight = value;
            OnPropertyChanged();
        }
    }

    public double ContentWidth
    {
        get => contentWidth;
        set
        {
            if (contentWidth == value)
                return;
            contentWidth = value;
            OnPropertyChanged();
        }
    }

    public double ContentHeight
    {
        get => contentHeight;
        set
        {
            if (contentHeight == value)
                return;
            contentHeight = value;
            OnPropertyChanged();
        }
    }

    public double ContentLeft
    {
        get => contentLeft;
        set
        {
            if (contentLeft == value)
                return;
            contentLeft = value;
            OnPropertyChanged();
        }
    }

    public double ContentTop
    {
        get => contentTop;
        set
        {
            if (contentTop == value)
                return;
            contentTop = value;
            OnPropertyChanged();
        }
    }

    public double MarginLeft
    {
        get => marginLeft;
        set
        {
            if (marginLeft == value)
                return;
            marginLeft = value;
            OnPropertyChanged();
        }
    }

    public double MarginTop
    {
        get => marginTop;
        set
        {
            if (marginTop == value)
                return;
            marginTop = value;
            OnPropertyChanged();
        }
    }

    public double MarginRight
    {
        get => marginRight;
        set
        {
            if (marginRight == value)
                return;
            marginRight = value;
            OnPropertyChanged();
        }
    }

    public double MarginBottom
    {
        get => marginBottom;
        set
        {
            if (marginBottom == value)
                return;
            marginBottom = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Absolute thickness worked out from BoundsPercentage and the current canvas size by
    /// updateBounds; it is not set from the margins.
    /// </summary>
    private System.Windows.Thickness bounds;

    public System.Windows.Thickness Bounds
    {
        get => bounds;
        set
        {
            if (bounds == value)
                return;
            bounds = value;
            OnPropertyChanged();
        }
    }

    private MarginsPercentage boundsPercentage;

    /// <summary>
    /// Unlike the other setters, this one has no equality check, so every assignment raises the
    /// notification and recomputes Bounds.
    /// </summary>
    public MarginsPercentage BoundsPercentage
    {
        get => boundsPercentage;
        set
        {
            boundsPercentage = value;
            OnPropertyChanged();
        }
    }

    private double aspectRatio;

    public double AspectRatio
    {
        get => aspectRatio;
        set
        {
            if (aspectRatio == value)
                return;
            aspectRatio = value;
            OnPropertyChanged();
        }
    }

    private bool showEditBoxes = true;

    public bool ShowEditBoxes
    {
        get => showEditBoxes;
        set
        {
            if (showEditBoxes == value)
                return;
            showEditBoxes = value;
            OnPropertyChanged();
        }
    }

    private bool snapEnabled = true;

    public bool SnapEnabled
    {
        get => snapEnabled;
        set
        {
            if (snapEnabled == value)
                return;
            snapEnabled = value;
            OnPropertyChanged();
        }
    }

    private bool resizeEnabled = true;

    public bool ResizeEnabled
    {
        get => resizeEnabled;
        set
        {
            if (resizeEnabled == value)
                return;
            resizeEnabled = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// The defaults are set before the handler is attached, so they cause no layout work. The
    /// Margins assignment comes after it, so it does run through the handler: 2% on each side in
    /// the designer and 0 at runtime.
    /// </summary>
    public MarginControlViewModel()
    {
        Bounds = new System.Windows.Thickness(0);
        BoundsPercentage = new MarginsPercentage(0);
        AspectRatio = 0;
        SnapEnabled = false;
        ResizeEnabled = true;
        PropertyChanged += MarginControlViewModel_PropertyChanged;

        if (IsInDesignMode)
        {
            Margins = new MarginsPercentage(2);
        }
        else
        {
            Margins = new MarginsPercentage(0);
        }
    }

    /// <summary>
    /// Set between DragStarted and DragCompleted; while true, changes to single margins do not
    /// raise the Margins notification.
    /// </summary>
    private bool isDragging;

    private RelayCommand dragStarted;
    public RelayCommand DragStarted => dragStarted ?? (dragStarted = new RelayCommand(() => { isDragging = true; }));

    private RelayCommand dragCompleted;

    public RelayCommand DragCompleted =>
        dragCompleted ?? (dragCompleted = new RelayCommand(() =>
        {
            isDragging = false;
            OnPropertyChanged(nameof(Margins));
        }));

    /// <summary>
    /// Sends each changed property to the matching conversion. Content changes are read back into
    /// margins. Margin changes are pushed into content. A canvas resize recomputes both Bounds and
    /// the content rectangle, so the percentages stay fixed while the absolute sizes scale.
    /// </summary>
    private void MarginControlViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            case nameof(ContentHeight):
            case nameof(ContentLeft):
            case nameof(ContentTop):
            case nameof(ContentWidth):
                readMarginLayout();
                break;
            case nameof(MarginRight):
            case nameof(MarginLeft):
            case nameof(MarginBottom):
            case nameof(MarginTop):
                updateMarginLayout();
                if (!isDragging)
                    OnPropertyChanged(nameof(Margins));
                break;
            case nameof(CanvasWidth):
            case nameof(CanvasHeight):
                updateBounds();
                updateMarginLayout();
                break;
            case nameof(BoundsPercentage):
                updateBounds();
                break;
        }
    }

    /// <summary>
    /// Turns percentages into canvas units. For example, with CanvasWidth 500, MarginLeft 10 and
    /// MarginRight 20, the result is ContentLeft = 10/100*500 = 50 and ContentWidth =
    /// (100-20-10)/100*500 = 350. Returns at once while readMarginLayout is writing margins, so
    /// those writes do not loop back into content.
    /// </summary>
    private void updateMarginLayout()
    {
        if (readingLayout)
            return;

        updatingLayout = true;

        // With a zero-sized canvas there is nothing to scale against, so the content rectangle is
        // left as it was.
        if (CanvasHeight == 0 || CanvasWidth == 0)
            return;

        ContentLeft = MarginLeft / 100 * CanvasWidth;
        ContentTop = MarginTop / 100 * CanvasHeight;

        ContentWidth = (100 - MarginRight - MarginLeft) / 100 * CanvasWidth;
        ContentHeight = (100 - MarginBottom - MarginTop) / 100 * CanvasHeight;

        updatingLayout = false;
    }

    private bool updatingLayout = false;

    /// <summary>
    /// Reverses updateMarginLayout. Right and bottom margins come from the far edge of the content.
    /// For example, with ContentLeft 50, ContentWidth 350 and CanvasWidth 500, MarginRight = 100 -
    /// (400/500*100) = 20. Returns at once while updateMarginLayout is writing content, so the two
    /// conversions never chain.
    /// </summary>
    private void readMarginLayout()
    {
        if (updatingLayout)
            return;

        readingLayout = true;

        MarginLeft = ContentLeft / CanvasWidth * 100;
        MarginTop = ContentTop / CanvasHeight * 100;

        MarginRight = 100 - ((ContentLeft + ContentWidth) / CanvasWidth * 100);
        MarginBottom = 100 - ((ContentTop + ContentHeight) / CanvasHeight * 100);

        if (!isDragging)
        {
            OnPropertyChanged(nameof(Margins));
        }

        readingLayout = false;
    }

    private void updateBounds()
    {
        Bounds = BoundsPercentage.AbsoluteThickness(CanvasWidth, CanvasHeight);
    }

    private bool readingLayout = false;

    /// <summary>
    /// The getter builds a new value from the four fields on every read. The setter assigns the
    /// sides one at a time, so each side goes through its own layout update and notification.
    /// </summary>
    public MarginsPercentage Margins
    {
        get => new MarginsPercentage(MarginLeft, MarginTop, MarginRight, MarginBottom);
        set
        {
            MarginLeft = value.Left;
            MarginTop = value.Top;
            MarginRight = value.Right;
            MarginBottom = value.Bottom;
        }
    }
}
