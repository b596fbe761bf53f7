/*
 * Base class for the app's view models. It provides property-change notification through
 * ObservableObject, a model whose changes are passed to an overridable hook, design-mode
 * detection, and shared close and skin-change commands. Derived classes override
 * Model_PropertyChanged to react to the model and viewModel_PropertyChanged to react to their own
 * properties; both are empty here.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DrareRa.Core.Utilities;
using DrareRa.Dialogs;
using DrareRa.Model;
using Newtonsoft.Json;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace DrareRa.ViewModel;

public abstract class BaseViewModel : ObservableObject, IRequestCloseViewModel {
	#region Private fields
	private IModel model;

	#endregion // Private Fields

	#region DisplayName

	public string DisplayName {
		get => displayName;
		set => SetProperty(ref displayName, value);
	}

	#endregion // DisplayName

	#region Model

	[JsonIgnore]
	public IModel Model {
		// Reading Model before one is assigned throws instead of returning null.
		get => model ?? throw new Exception("Failed to get Model from ViewModelBase");
		set {
			// Unsubscribing from the old model first means a replaced model no longer calls
			// Model_PropertyChanged on this view model.
			if (model != null) {
				model.PropertyChanged -= Model_PropertyChanged;
			}

			SetProperty(ref model, value);

			if (model != null) {
				model.PropertyChanged += Model_PropertyChanged;
			}
		}
	}

	#endregion

	#region IsInDesignMode

	public bool IsInDesignMode {
		get {
			return DesignerProperties.GetIsInDesignMode(new FrameworkElement());
		}
	}

	public static bool IsInDesignModeStatic {
		get {
			return DesignerProperties.GetIsInDesignMode(new FrameworkElement());
		}
	}

	#endregion // IsInDesignMode

	#region Constructor

	private string displayName = "";
	/// <summary>
	/// Used when a caller supplies its own model instead of the app-wide one.
	/// </summary>
	protected BaseViewModel(IModel model) {
		Model = model;
		PropertyChanged += viewModel_PropertyChanged;
	}

	protected BaseViewModel() {
		// Parameterless view models take the app-wide model; if that is still null, later reads of
		// Model throw.
		Model = DrareRaApp.Model;
		PropertyChanged += viewModel_PropertyChanged;
	}

	protected virtual void viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e) {

	}

	#endregion // Constructor

	#region Close Events

	/// <summary>
	/// Created on first use and reused afterwards; running it raises RequestClose for whichever
	/// view listens.
	/// </summary>
	public ICommand CloseCommand => closeCommand ?? (closeCommand = new RelayCommand(OnRequestClose));
	private RelayCommand closeCommand;

	public event EventHandler RequestClose;

	protected void OnRequestClose() {
		RequestClose?.Invoke(this, EventArgs.Empty);
	}

	#endregion // Close Events

	#region Change Skin events
	public ICommand ChangeSkinCommand => changeSkinCommand ?? (changeSkinCommand = new RelayCommand<string>(OnChangeSkin));
	private RelayCommand<string> changeSkinCommand;

	/// <summary>
	/// The path is read as a relative URI and handed to the app's ApplySkin; nothing happens if the
	/// running application is not a DrareRaApp.
	/// </summary>
	protected void OnChangeSkin(string skinDictPath) {
		Uri newSkinDictUri = new Uri(skinDictPath, UriKind.Relative);
		(Application.Current as DrareRaApp)?.ApplySkin(newSkinDictUri);
	}
	#endregion
	public RelayCommand PurchaseProCommand => new RelayCommand(() => { WebUtilities.OpenURLinBrowser("https://shop.example/product/pro"); });
	protected virtual void Model_PropertyChanged(object sender, PropertyChangedEventArgs e) {

	}
}
