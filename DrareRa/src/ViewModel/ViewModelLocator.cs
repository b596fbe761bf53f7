/*
 * Builds one dependency injection container, once per process, in the static constructor. The
 * locator's properties then resolve view models and dialog services from it.
 */
using DrareRa.Dialogs;
using DrareRa.Dialogs.OpenFile;
using DrareRa.Dialogs.SaveFile;
using DrareRa.WindowViewModelMapping;
using Microsoft.Extensions.DependencyInjection;

namespace DrareRa.ViewModel;

public class ViewModelLocator
{
	private static readonly ServiceProvider serviceProvider;
	static ViewModelLocator()
	{
		ServiceCollection services = new ServiceCollection();

		// In design mode, only the design dialog service is registered. GetService then returns
		// null for the open file, save file and window mapping services.
		if (BaseViewModel.IsInDesignModeStatic)
		{
			services.AddSingleton<IDialogService, DesignDialogService>();
		}
		else
		{
			services.AddSingleton<IDialogService, DialogService>();
			services.AddSingleton<IWindowViewModelMappings, WindowViewModelMappings>();
			services.AddSingleton<IOpenFileDialog, OpenFileDialogViewModel>();
			services.AddSingleton<ISaveFileDialog, SaveFileDialogViewModel>();
		}

		// Presentation ViewModels
		services.AddSingleton<MainWindowViewModel>();
		services.AddSingleton<BasherViewModel>();

		services.AddSingleton<AlertWindowViewModel>();
		services.AddSingleton<DiagnosticsWindowViewModel>();
		services.AddSingleton<SongSelectWindowViewModel>();

		services.AddSingleton<UpdatePreferencesWindowViewModel>();
		services.AddSingleton<ShopWindowViewModel>();

		serviceProvider = services.BuildServiceProvider();
	}

	/// <summary>
	/// Every registration is a singleton, so each property returns the same instance on every read.
	/// Main and BasherViewModel are instance properties; the others are static.
	/// </summary>
	public MainWindowViewModel Main => serviceProvider.GetService<MainWindowViewModel>();

	public BasherViewModel BasherViewModel => serviceProvider.GetService<BasherViewModel>();

	public static IOpenFileDialog OpenFileDialog => serviceProvider.GetService<IOpenFileDialog>();

	public static ISaveFileDialog SaveFileDialog => serviceProvider.GetService<ISaveFileDialog>();

	public static SongSelectWindowViewModel SongSelectWindowViewModel => serviceProvider.GetService<SongSelectWindowViewModel>();

	public static UpdatePreferencesWindowViewModel UpdatePreferencesWindowViewModel => serviceProvider.GetService<UpdatePreferencesWindowViewModel>();

	public static IDialogService DialogService => serviceProvider.GetService<IDialogService>();
}
