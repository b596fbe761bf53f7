/*
 * Wraps one layer's LayerSettings for binding and raises change notifications for DisplayType and
 * VideoPreviewLevel. It updates PresentationWidth from SetPresentationDisplayScreenMessage
 * broadcasts on the default WeakReferenceMessenger.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using DrareRa.DataStructures.DisplaySettings;

namespace DrareRa.ScreenController.ViewModel;

public class LayerViewModel : ObservableRecipient
{
    private DisplayTypes displayType;

    public LayerSettings Settings { get; set; }
    public double PresentationWidth { get; set; }

    public DisplayTypes DisplayType
    {
        get => displayType;
        set
        {
            if (displayType == value)
                return;

            displayType = value;
            OnPropertyChanged(nameof(DisplayType));
        }
    }

    private DisplayTypes videoPreviewLevel;
    public DisplayTypes VideoPreviewLevel
    {
        get => videoPreviewLevel;
        set
        {
            if (videoPreviewLevel == value)
                return;

            videoPreviewLevel = value;
            OnPropertyChanged(nameof(VideoPreviewLevel));
        }
    }

    public LayerViewModel(LayerSettings settings)
    {
        Settings = settings;
        // 1280 is the width used until the first SetPresentationDisplayScreenMessage arrives.
        PresentationWidth = 1280;
        DisplayType = DisplayTypes.Primary;
        VideoPreviewLevel = DisplayTypes.Stage | DisplayTypes.Backdrop;

        // The handler receives the recipient as r, so the lambda captures nothing and the weak
        // messenger registration does not keep this instance alive.
        WeakReferenceMessenger.Default.Register<LayerViewModel, SetPresentationDisplayScreenMessage>(this, (r, m) =>
        {
            r.SetPresentationDisplaySize(m);
        });
    }

    private void SetPresentationDisplaySize(SetPresentationDisplayScreenMessage obj)
    {
        PresentationWidth = obj.ScreenWidth;
    }

    /// <summary>
    /// The parameterless form backs the view model with a new GradientLayerSettings.
    /// </summary>
    public LayerViewModel()
        : this(new GradientLayerSettings())
    {

    }
}
