/*
 * Edits one background, which is a gradient or solid colour, an image or video file, or a video
 * stream, and keeps it in step with separate editor properties in both directions. Setting
 * Background spreads its values into the editor fields through setBackground. Changing any editor
 * field or the file browser's selection makes the PropertyChanged handler build a new settings
 * object of the kind chosen by the active tab and assign it to Background. The settingBackground
 * flag is held while fields are filled from settings, so that copying does not trigger a rebuild
 * partway through. The file browser's state is shared with the app's current settings and written
 * back whenever it changes.
 */
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using DrareRa.Managers.Images;
using DrareRa.Managers.Videos;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using static NLog.LogManager;

namespace DrareRa.ViewModel;

public class BackgroundEditorViewModel : BaseViewModel {
	#region Private fields

	/// <summary>
	/// Replaced as a whole by the handler on each edit rather than changed in place.
	/// </summary>
	private BackgroundSettings background;
	/// <summary>
	/// Active tab index: 0 is gradient or solid, 1 is an image or video file, 2 is a stream; any
	/// other value leaves Background unchanged.
	/// </summary>
	private int selectedBackgroundTypeTab;
	private GradientType gradientType;
	private Colour colour1;
	private Colour colour2;
	private Point gradStartPosition;
	private Point gradEndPosition;
	private bool gradReflected;
	private ObservableCollection<string> availableVideoStreams;
	private string? selectedStreamPath;
	private ImageFillType selectedFillType;
	/// <summary>
	/// True only while setBackground copies settings into the fields; the property handler checks
	/// it so it does not rebuild Background from values that are only partly copied.
	/// </summary>
	private bool settingBackground;

	#endregion

	#region Properties

	public BackgroundSettings Background {
		get => background;
		set {
			// Assigning an equal value returns early, so the fields are not filled again from it.
			if (background == value)
				return;

			background = value;

			// Fields are filled before the change notification, so anything listening for
			// Background sees editor fields that already match the new value.
			setBackground(background);

			OnPropertyChanged(nameof(Background));
		}
	}

	public FileBrowserViewModel FileBrowserVM { get; set; }

	public int SelectedBackgroundTypeTab {
		get => selectedBackgroundTypeTab;
		set {
			if (selectedBackgroundTypeTab == value)
				return;

			selectedBackgroundTypeTab = value;
			OnPropertyChanged(nameof(SelectedBackgroundTypeTab));
		}
	}

	public GradientType GradientType {
		get => gradientType;
		set {
			if (gradientType == value)
				return;

			gradientType = value;

			OnPropertyChanged(nameof(GradientType));
		}
	}

	public Colour Colour1 {
		get => colour1;
		set {
			if (colour1 == value)
				return;

			colour1 = value;

			OnPropertyChanged(nameof(Colour1));
		}
	}

	public Colour Colour2 {
		get => colour2;
		set {
			if (colour2 == value)
				return;

			colour2 = value;

			OnPropertyChanged(nameof(Colour2));
		}
	}

	public Point GradStartPosition {
		get => gradStartPosition;
		set {
			if (gradStartPosition == value)
				return;

			gradStartPosition = value;

			OnPropertyChanged(nameof(GradStartPosition));
		}
	}

	public Point GradEndPosition {
		get => gradEndPosition;
		set {
			if (gradEndPosition == value)
				return;

			gradEndPosition = value;

			OnPropertyChanged(nameof(GradEndPosition));
		}
	}

	public bool GradReflected {
		get => gradReflected;
		set {
			if (gradReflected == value)
				return;

			gradReflected = value;

			OnPropertyChanged(nameof(GradReflected));
		}
	}

	public ObservableCollection<string> AvaliableVideoStreams {
		// Streams are fetched from StreamManager on the first read and then cached; a later change
		// in the stream list needs the setter.
		get => availableVideoStreams ?? (availableVideoStreams = new ObservableCollection<string>(StreamManager.GetAvaliableStreams()));
		set {
			if (availableVideoStreams == value)
				return;

			availableVideoStreams = value;
			OnPropertyChanged(nameof(AvaliableVideoStreams));
		}
	}

	public string? SelectedStreamPath {
		get => selectedStreamPath;
		set {
			if (selectedStreamPath == value)
				return;

			selectedStreamPath = value;
			OnPropertyChanged(nameof(SelectedStreamPath));
		}
	}

	/// <summary>
	/// Read straight from the displays controller; DisplaysController_PropertyChanged raises the
	/// change notification for it.
	/// </summary>
	public double AspectRatio => DrareRaApp.Model.DisplaysController.ScreenRatio;

	public ImageFillType SelectedFillType {
		get => selectedFillType;
		set {
			if (selectedFillType == value) {
				return;
			}
			selectedFillType = value;
			OnPropertyChanged(nameof(SelectedFillType));
		}
	}

	#endregion

	#region Constructor

	public BackgroundEditorViewModel() {
		FileBrowserVM = new FileBrowserViewModel {
			IncludeValidFileShortcuts = true
		};
		// These defaults are set before the handler is attached below, so they do not produce a
		// Background: a black-to-white linear gradient from (0, 0.5) to (1, 0.5).
		Colour1 = Colour.FromColor(Colors.Black);
		Colour2 = Colour.FromColor(Colors.White);

		GradStartPosition = new(0, 0.5);
		GradEndPosition = new(1, 0.5);
		GradientType = GradientType.Linear;

		// In the designer there may be no app model, so one is created to let the settings below
		// be read.
		if (IsInDesignMode && DrareRaApp.Model == null) {
			DrareRaApp.Model = new DrareRa.Model.Model(false, "");
		}

		// Restored before the handler is attached, so this assignment is not written straight back
		// to settings by the "State" case.
		FileBrowserVM.State = DrareRaApp.Model.CurrentSettings.FileBrowserStates.MediaBackground;


		PropertyChanged += BackgroundEditorViewModel_PropertyChanged;
		// The same handler serves the file browser, whose "SelectedFile" and "State" changes share
		// the switch with this view model's own properties.
		FileBrowserVM.PropertyChanged += BackgroundEditorViewModel_PropertyChanged;

		FileBrowserVM.Filter = "Image and video files|*.jpg;*.jpeg;*.png;*.gif;*.bmp;*.tiff;*.avi;*.mp4;*.mpg;*.mpeg;*.flv;*.m4v;*.wmv;*.mov;*.3gp;*.mkv";

		// When DisplaysController is null, AspectRatio changes are not passed on.
		if (DrareRaApp.Model.DisplaysController != null) {
			DrareRaApp.Model.DisplaysController.PropertyChanged += DisplaysController_PropertyChanged;
		}
	}

	private void DisplaysController_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
		if (e.PropertyName == "ScreenRatio")
			OnPropertyChanged("AspectRatio");
	}

	/// <summary>
	/// Any listed change, including a switch of tab, rebuilds Background from the fields for the
	/// active tab. That assignment enters setBackground again, which copies the same values back;
	/// the setters' equality checks and settingBackground stop this from looping.
	/// </summary>
	private void BackgroundEditorViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
		switch (e.PropertyName) {
			case "SelectedFile":
			case "GradientType":
			case "SelectedBackgroundTypeTab":
			case "SelectedStreamPath":
			case "Colour1":
			case "Colour2":
			case "GradStartPosition":
			case "GradEndPosition":
			case "GradReflected":
			case "SelectedFillType":
				if (settingBackground)
					return;

				switch (SelectedBackgroundTypeTab) {
					case 0:
						// A solid background carries only Colour1; the second colour, the points
						// and the reflection are not passed on.
						if (GradientType == GradientType.Solid) {
							Background = new GradientBackgroundSettings {
								Colour1 = Colour1,
								TypeOfGradient = GradientType.Solid,
							};
						} else {
							Background = new GradientBackgroundSettings {
								Colour1 = Colour1,
								Colour2 = Colour2,
								TypeOfGradient = GradientType,
								Point1 = GradStartPosition,
								Point2 = GradEndPosition,
								Reflected = GradReflected
							};
						}
						break;
					case 1:
						// With no file selected, the current Background is kept.
						if (FileBrowserVM.SelectedFile == null)
							return;

						// fullPath is kept in database-relative form and is what gets stored; only
						// the type checks below use the resolved path.
						string fullPath = DrareRa.Core.Utilities.FileSystemUtilities.PathCombine(FileBrowserVM.BrowserPath, FileBrowserVM.SelectedFile);

						// Image is tested before video, so a file that both helpers accept becomes
						// an image background; a file that neither accepts leaves Background
						// unchanged.
						if (ImageHelper.IsImage(DrareRa.Core.Utilities.FileSystemUtilities.PathFromDatabaseRelative(fullPath, DrareRaApp.Model.CurrentSettings.DatabaseLocation), true, false)) {
							Background = new ImageBackgroundSettings {
								ImagePath = fullPath,
								FillType = SelectedFillType
							};
						} else if (VideoManager.IsVideo(DrareRa.Core.Utilities.FileSystemUtilities.PathFromDatabaseRelative(fullPath, DrareRaApp.Model.CurrentSettings.DatabaseLocation), true)) {
							// Mute is the inverse of the global background video volume setting:
							// when volume is enabled, Mute is false.
							Background = new VideoBackgroundSettings {
								VideoPath = fullPath,
								FillType = SelectedFillType,
								Mute = !DrareRaApp.Model.CurrentSettings.Media.BackgroundVideoVolumeEnabled
							};
						}
						break;
					case 2:
						// A stream path missing from the cached list is not applied.
						if (SelectedStreamPath == null || !AvaliableVideoStreams.Contains(SelectedStreamPath))
							return;

						Background = new StreamBackgroundSettings {
							StreamPath = SelectedStreamPath,
							FillType = SelectedFillType
						};
						break;
					default:
						break;
				}
				break;
			case "State":
				// Mirrors the browser's state into the shared settings, which the constructor
				// reads back the next time the editor is built.
				DrareRaApp.Model.CurrentSettings.FileBrowserStates.MediaBackground = FileBrowserVM.State;
				break;
		}
	}

	/// <summary>
	/// Pushes a settings object into the editor fields and selects the matching tab. Types are
	/// matched exactly with GetType, so a subclass of a listed settings type fills no fields; null
	/// does nothing.
	/// </summary>
	private void setBackground(BackgroundSettings settings) {
		if (settings == null)
			return;

		settingBackground = true;

		if (settings.GetType() == typeof(GradientBackgroundSettings)) {
			GradientBackgroundSettings gradientBackground = settings as GradientBackgroundSettings;

			SelectedBackgroundTypeTab = 0;
			Colour1 = gradientBackground.Colour1;
			Colour2 = gradientBackground.Colour2;
			GradientType = gradientBackground.TypeOfGradient;
			GradStartPosition = gradientBackground.Point1;
			GradEndPosition = gradientBackground.Point2;
			GradReflected = gradientBackground.Reflected;
		} else if (settings.GetType() == typeof(ImageBackgroundSettings)) {
			ImageBackgroundSettings imageBackground = settings as ImageBackgroundSettings;

			SelectedBackgroundTypeTab = 1;

			// The stored path is database-relative. It is resolved to split it into folder and
			// file name, and the folder is made relative again for the browser.
			string imagepath = DrareRa.Core.Utilities.FileSystemUtilities.PathFromDatabaseRelative(imageBackground.ImagePath, DrareRaApp.Model.CurrentSettings.DatabaseLocation);

			if (!string.IsNullOrEmpty(imagepath)) {
				try {
					FileBrowserVM.BrowserPath = DrareRa.Core.Utilities.FileSystemUtilities.PathToDatabaseRelative(Path.GetDirectoryName(imagepath), DrareRaApp.Model.CurrentSettings.DatabaseLocation);
					// Setting SelectedFile raises "SelectedFile" on the browser, but
					// settingBackground is still true, so no rebuild happens.
					FileBrowserVM.SelectedFile = Path.GetFileName(imagepath);
				} catch (Exception e) {
					logger.Error("Error setting background video path {imageBackground.ImagePath} {imagepath}", imageBackground.ImagePath, imagepath, e);
					throw;
				}
			}

			SelectedFillType = imageBackground.FillType;
		} else if (settings.GetType() == typeof(VideoBackgroundSettings)) {
			VideoBackgroundSettings videoBackground = settings as VideoBackgroundSettings;

			// Videos share the file tab with images.
			SelectedBackgroundTypeTab = 1;

			string videopath = DrareRa.Core.Utilities.FileSystemUtilities.PathFromDatabaseRelative(videoBackground.VideoPath, DrareRaApp.Model.CurrentSettings.DatabaseLocation);

			if (!string.IsNullOrEmpty(videopath)) {
				try {
					FileBrowserVM.BrowserPath = DrareRa.Core.Utilities.FileSystemUtilities.PathToDatabaseRelative(Path.GetDirectoryName(videopath), DrareRaApp.Model.CurrentSettings.DatabaseLocation);
					FileBrowserVM.SelectedFile = Path.GetFileName(videopath);
				} catch (Exception e) {
					logger.Error("Error setting background video path", videoBackground.VideoPath, videopath, e);
					throw;
				}
			}

			SelectedFillType = videoBackground.FillType;
		} else if (settings.GetType() == typeof(StreamBackgroundSettings)) {
			StreamBackgroundSettings streamBackground = settings as StreamBackgroundSettings;
			SelectedBackgroundTypeTab = 2;
			SelectedStreamPath = streamBackground.StreamPath;
			SelectedFillType = streamBackground.FillType;
		}

		// Cleared only after every field is set, so the next edit rebuilds Background from a
		// complete set of values.
		settingBackground = false;
	}
	#endregion

	private static NLog.Logger logger = GetCurrentClassLogger();
}
