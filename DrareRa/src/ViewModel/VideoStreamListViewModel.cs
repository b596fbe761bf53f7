/*
 * Backs the editor for a video stream service item. It lists the available stream names, stores
 * the chosen stream in the item's Index, and exposes the fill type from the item's stream style.
 * When the fill type changes, the view model raises its own PropertyChanged, and its handler
 * rebuilds the preview. Stream properties are shown through a command that passes the stream name
 * to StreamManager.
 */
using CommunityToolkit.Mvvm.Input;
using DrareRa.DataStructures.Settings;
using DrareRa.Managers.Images;
using DrareRa.Managers.Videos;
using DrareRa.ServiceList;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

namespace DrareRa.ViewModel;

class VideoStreamListViewModel : ServiceItemDisplayViewModel
{
	private ObservableCollection<string>? availableVideoStreams;
	public ObservableCollection<string>? AvailableVideoStreams
	{
		get => availableVideoStreams;

		set
		{
			if (availableVideoStreams == value)
			{
				return;
			}

			availableVideoStreams = value;
			OnPropertyChanged(nameof(AvailableVideoStreams));
		}
	}

	public StreamStyle Style
	{
		get
		{
			// On the first read of an item with no style, the item gets a clone of the default
			// stream style from the media settings rather than the settings object itself. Later
			// reads return that same style.
			ItemToDisplay.Style ??= (StreamStyle)DrareRaApp.Model.CurrentSettings.Media.DefaultStreamStyle.Clone();

			return (StreamStyle)ItemToDisplay.Style;
		}
		set
		{
			ItemToDisplay.Style = value;
		}
	}

	public VideoStreamServiceItem? StreamItemToDisplay => ItemToDisplay as VideoStreamServiceItem;

	public string SelectedVideoStream
	{
		// The selected stream name is stored in the item's Index property.
		get => ItemToDisplay.Index;
		set
		{
			ItemToDisplay.Index = value;

			OnPropertyChanged(nameof(SelectedVideoStream));
		}
	}

	public bool ShowActiveStreams => DrareRaApp.Model.DisplaysController.VideoPreviewLevel == DataStructures.Settings.VideoPreviewLevels.Full;

	public ImageFillType SelectedFillType
	{
		get => Style.FillType;
		set
		{
			if (Style.FillType == value)
			{
				return;
			}

			Style.FillType = value;
			OnPropertyChanged(nameof(SelectedFillType));
		}
	}

	//Commands
	private ICommand? showStreamPropertiesCommand;


	#region Constructors
	/// <summary>
	/// The base constructor runs before the design-mode check, so a placeholder item is built even
	/// when the exception is then thrown.
	/// </summary>
	public VideoStreamListViewModel() : this(new VideoStreamServiceItem("No Stream", ""))
	{
		if (!IsInDesignMode)
		{
			throw new Exception("The parameterless constructor is for design time only");
		}
	}
	public VideoStreamListViewModel(VideoStreamServiceItem item) : base(item)
	{
		PropertyChanged += VideoStreamListViewModel_PropertyChanged;
		AvailableVideoStreams = new ObservableCollection<string>(StreamManager.GetAvaliableStreams());
	}
	#endregion

	protected override void ItemToDisplay_PropertyChanged(object? sender, PropertyChangedEventArgs e)
	{

	}

	private void VideoStreamListViewModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
	{
		// SelectedFillType raises this event only when the value actually changes, so the preview
		// is rebuilt once for each real change.
		if (e.PropertyName == nameof(SelectedFillType))
		{
			DrareRaApp.Model.RebuildPreview();
		}
	}

	public ICommand ShowStreamPropertiesCommand
	{
		get
		{
			return showStreamPropertiesCommand ?? (showStreamPropertiesCommand = new RelayCommand<string>(uri =>
			{
				StreamManager.ShowStreamProperies(uri);
			}));
		}
	}
}
