using CommunityToolkit.Mvvm.Input;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.Managers.Videos;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace DrareRa.ViewModel;

public class VideoOverlayControlsViewModel : BaseViewModel
{
	public DisplayTypes Type;

	private (string, VideoManager.VideoPurpose)? currentVideoKey;

	private IVideoPlayer? _activeVideoPlayer = null;

	public IVideoPlayer? ActiveVideoPlayer
	{
		get { return _activeVideoPlayer; }
		set { SetProperty(ref _activeVideoPlayer, value); }
	}


	private bool mouseOver = false;

	public bool MouseOver
	{
		get { return mouseOver; }

		set
		{
			if (mouseOver == value)
			{
				return;
			}

			mouseOver = value;
			OnPropertyChanged(nameof(MouseOver));

			OnPropertyChanged(nameof(ExpandedView));
		}
	}

	/// <summary>
	/// The expanded controls only show on the live display, and only while the mouse is over them.
	/// </summary>
	public bool ExpandedView => mouseOver && Type == DisplayTypes.Live;

	#region Countdown
	private bool showCountdown = false;

	public bool ShowCountdown
	{
		get { return showCountdown; }

		set
		{
			if (showCountdown == value)
			{
				return;
			}

			showCountdown = value;
			OnPropertyChanged(nameof(ShowCountdown));
		}
	}
	#endregion

	private ICommand? mouseEnterCommand;
	private ICommand? mouseLeaveCommand;
	private ICommand? toggleCountdownCommand;
	private ICommand? playPauseToggleCommand;

	public VideoOverlayControlsViewModel() : this(DisplayTypes.Live)
	{

	}


	/// <summary>
	/// In design mode the type is forced to Live and the mouse is treated as over the control, so
	/// the expanded view can be previewed.
	/// </summary>
	public VideoOverlayControlsViewModel(DisplayTypes type)
	{
		Type = type;
		if (IsInDesignMode)
		{
			Type = DisplayTypes.Live;
			MouseOver = true;
		}
		PropertyChanged += VideoOverlayControlsViewModel_PropertyChanged;
	}

	private void VideoOverlayControlsViewModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
	{
		string? name = e.PropertyName;
	}

	/// <summary>
	/// Only the live overlay follows the live video. Other display types never get an active
	/// player.
	/// </summary>
	protected override void Model_PropertyChanged(object? sender, PropertyChangedEventArgs e)
	{
		if (e.PropertyName == nameof(DrareRaApp.Model.LiveDisplaySettings))
		{
			if (Type != DisplayTypes.Live)
			{
				return;
			}

			//Determine if there is a video layer
			checkForVideo(DrareRaApp.Model.LiveDisplaySettings);
		}
	}

	#region Video
	private void checkForVideo(DisplaySettings settings)
	{
		// Only the first video layer among the foreground layers is used.
		if ((settings.ForegroundLayers.FirstOrDefault(l => l.Type == LayerType.Video) as VideoLayerSettings) is VideoLayerSettings videoLayer)
		{
			currentVideoKey = videoLayer.BuildVideoKey(Type);
			ActiveVideoPlayer = DrareRaApp.Model.VideoManager.GetVideoPlayer(currentVideoKey.Value);
		}
		else
		{
			// Without a video layer both values are cleared, so the play and pause control has no
			// stale player left to act on.
			currentVideoKey = null;
			ActiveVideoPlayer = null;
		}
	}


	#endregion

	#region ICommands
	public ICommand MouseEnterCommand
	{
		get { return mouseEnterCommand ??= new RelayCommand(() => MouseOver = true); }
	}

	public ICommand MouseLeaveCommand
	{
		get { return mouseLeaveCommand ??= new RelayCommand(() => MouseOver = false); }
	}

	public ICommand ToggleCountdownCommand
	{
		get { return toggleCountdownCommand ??= new RelayCommand(() => ShowCountdown = !ShowCountdown); }
	}

	public ICommand PlayPauseToggleCommand
	{
		get
		{
			// The pause and play calls are not awaited, so the command returns before the smooth
			// transition ends.
			return playPauseToggleCommand ??= new RelayCommand(() =>
			{
				if (ActiveVideoPlayer == null)
				{
					return;
				}

				if (ActiveVideoPlayer?.State == VideoState.Playing)
				{
					ActiveVideoPlayer?.SmoothPauseAsync();
				}
				else
				{
					ActiveVideoPlayer?.SmoothPlayAsync();
				}
			});
		}
	}
	#endregion
}
