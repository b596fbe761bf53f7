/*
 * Backs the editor for a webpage service item. The visible webpage area is kept in two linked
 * forms: percentage margins in a margin control, and a pixel rectangle over the display working
 * area. Changes to either form are converted into the other. Construction sets up the margin
 * control, hooks both change handlers and loads the item's browser at the working area size.
 * Commands rebuild the preview or send it live.
 */
using CommunityToolkit.Mvvm.Input;
using DrareRa.DataStructures;
using DrareRa.ServiceList;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace DrareRa.ViewModel;

class WebpageItemViewModel : ServiceItemDisplayViewModel
{
	public WebpageServiceItem? WebpageItemToDisplay => ItemToDisplay as WebpageServiceItem;

	public bool IsPro => DrareRaApp.Model.ActivationManager.IsProUser;

	private MarginControlViewModel marginControlVM;
	public MarginControlViewModel MarginControlVM
	{
		get => marginControlVM;

		set
		{
			if (marginControlVM == value)
			{
				return;
			}

			marginControlVM = value;
			OnPropertyChanged(nameof(MarginControlVM));
		}
	}

	private double zoom;
	public double Zoom
	{
		get => zoom;
		set
		{
			if (zoom == value)
			{
				return;
			}

			zoom = value;
			OnPropertyChanged(nameof(Zoom));
		}
	}

	public double DisplayWidth => DrareRaApp.Model.DisplaysController.WorkingArea.Width;

	public double DisplayHeight => DrareRaApp.Model.DisplaysController.WorkingArea.Height;

	private Rect activeWebpageArea;

	public Rect ActiveWebpageArea
	{
		get { return activeWebpageArea; }

		set
		{
			if (activeWebpageArea == value)
			{
				return;
			}

			activeWebpageArea = value;
			OnPropertyChanged(nameof(ActiveWebpageArea));
		}
	}

	/// <summary>
	/// This flag is set while one form of the area is being written from the other. Each write
	/// raises a change event that reaches the opposite handler, and without the flag the two
	/// handlers would keep calling each other.
	/// </summary>
	private bool settingArea = false;

	private ICommand? applyPreviewCommand;
	private ICommand? buildPreviewCommand;

	#region Constructors
	public WebpageItemViewModel() : this(new WebpageServiceItem("DrareRa website", "http://presenter.example"))
	{
		if (!IsInDesignMode)
		{
			throw new Exception("The parameterless constructor is for design time only");
		}
	}
	public WebpageItemViewModel(WebpageServiceItem item) : base(item)
	{
		// The margin control's aspect ratio matches the working area, and its margins start at
		// zero, so the whole display is covered.
		MarginControlVM = new()
		{
			ShowEditBoxes = false,
			BoundsPercentage = new MarginsPercentage(0),
			AspectRatio = DisplayWidth / DisplayHeight,
			ResizeEnabled = false
		};
		PropertyChanged += WebpageItemViewModel_PropertyChanged;

		MarginControlVM.PropertyChanged += MarginControlVM_PropertyChanged;

		Zoom = 0;

		item.LoadBrowser(Model.DisplaysController.WorkingArea.Size);
	}

	private void MarginControlVM_PropertyChanged(object? sender, PropertyChangedEventArgs e)
	{
		if (e.PropertyName == nameof(MarginControlVM.Margins))
		{
			//If we are already updating VM don't update again
			if (settingArea)
			{
				return;
			}

			settingArea = true;
			// The margins are converted to pixel corners. For example, on a 1920 by 1080 area with
			// 10 percent margins on every side, the rectangle runs from (192, 108) to (1728, 972).
			ActiveWebpageArea =
				new Rect(new Point(MarginControlVM.MarginLeft / 100 * DisplayWidth, MarginControlVM.MarginTop / 100 * DisplayHeight),
				new Point((1 - MarginControlVM.MarginRight / 100) * DisplayWidth,
				(1 - MarginControlVM.MarginBottom / 100) * DisplayHeight));
			settingArea = false;
		}
	}

	private void WebpageItemViewModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
	{
		if (e.PropertyName == nameof(ActiveWebpageArea))
		{
			//If we are already updating VM don't update again
			if (settingArea)
			{
				return;
			}

			settingArea = true;
			// This reverses the conversion above. Using the same example, Left 192 divided by 1920
			// gives 10 percent, and Right 1728 leaves 192 pixels, which is also 10 percent.
			MarginControlVM.Margins = new MarginsPercentage(
				(ActiveWebpageArea.Left / DisplayWidth) * 100,
				(ActiveWebpageArea.Top / DisplayHeight) * 100,
				((DisplayWidth - ActiveWebpageArea.Right) / DisplayWidth) * 100,
				((DisplayHeight - ActiveWebpageArea.Bottom) / DisplayHeight) * 100);
			settingArea = false;
		}
	}
	#endregion

	protected override void ItemToDisplay_PropertyChanged(object? sender, PropertyChangedEventArgs e)
	{

	}

	public ICommand ApplyPreviewCommand
	{
		get { return applyPreviewCommand ?? (applyPreviewCommand = new RelayCommand(() => DrareRaApp.Model.GoLive())); }
	}

	public ICommand BuildPreviewCommand
	{
		get { return buildPreviewCommand ?? (buildPreviewCommand = new RelayCommand(() => DrareRaApp.Model.RebuildPreview())); }
	}
}
