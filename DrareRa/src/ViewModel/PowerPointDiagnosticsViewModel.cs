/*
 * Runs a step-by-step PowerPoint check and exposes each result as a nullable flag, where null
 * means not yet known. RunDiagnostics clears all results, then asks the controllers whether
 * PowerPoint is present, for its version, and whether it starts. It then tries to show a bundled
 * test presentation live through the model. The outcome of that last step is recorded in
 * PowerPointDisplayed.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using DrareRa.Bibles;
using DrareRa.Libraries.PowerPoint;
using DrareRa.Model;
using DrareRa.ServiceList;
using NLog;

namespace DrareRa.ViewModel;

public class PowerPointDiagnosticsViewModel : BaseViewModel
{
    private bool? powerPointLocated;
    private string version;
    private bool? powerPointStarted;
    private bool? powerPointDisplayed;

    public bool? PowerPointLocated
    {
        get => powerPointLocated;
        set => SetProperty(ref powerPointLocated, value); 
    }

    public string Version
    {
        get => version;
        set => SetProperty(ref version, value);
    }

    public bool? PowerPointStarted
    {
        get => powerPointStarted;
        set => SetProperty(ref powerPointStarted, value);
    }

    public bool? PowerPointDisplayed
    {
        get => powerPointDisplayed;
        set => SetProperty(ref powerPointDisplayed, value);
    }

    public PowerPointDiagnosticsViewModel()
    {

    }

    public PowerPointDiagnosticsViewModel(IModel model) : base(model)
    {
        
    }

    private RelayCommand runDiagnosticsCommand;

    public RelayCommand RunDiagnosticsCommand
    {
        get =>
            runDiagnosticsCommand ?? (runDiagnosticsCommand = new RelayCommand(async () => await RunDiagnostics(),
                () => runDiagnosticsCommandCanExecute));
    }

    /// <summary>
    /// Read by the command's can-execute check; cleared while a run is in progress.
    /// </summary>
    private bool runDiagnosticsCommandCanExecute = true;

    private static Logger logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// The results are reset to null first, so that values from an earlier run are not shown while
    /// this one is in progress.
    /// </summary>
    public async Task RunDiagnostics()
    {
        runDiagnosticsCommandCanExecute = false;
        PowerPointLocated = null;
        Version = null;
        PowerPointStarted = null;
        PowerPointDisplayed = null;

        PowerPointLocated = PowerpointController.DoesPowerPointExist();
        Version = Model.PowerPointController.GetFullVersion();
        PowerPointStarted = Model.PowerPointController.StartPowerPointApplication();
        // Loads Resources\test.pptx from the current directory, selects its first slide and makes
        // its display settings live. Any exception on this path is logged as a warning and
        // reported as PowerPointDisplayed = false instead of being rethrown.
        try
        {
            var item = new PowerPointServiceItem("Test PowerPoint",
                Path.Combine(Directory.GetCurrentDirectory(), "Resources\\test.pptx"));

            await item.LoadSlideDataAsync();
            var subItem = item.SelectFirstSubItem();
            var displaySettings = item.BuildDisplaySettings(subItem);
            Model.LiveDisplaySettings = displaySettings;
            PowerPointDisplayed = true;
        }
        catch (Exception e)
        {
            logger.Warn(e, "PowerPoint diagnostic error");
            PowerPointDisplayed = false;
        }
        finally
        {
            // Runs on success and on failure, so the command becomes available again either way.
            runDiagnosticsCommandCanExecute = true;
        }
        logger.Debug("PowerPoint Diagnostics. PowerPointLocated: {PowerPointLocated}, PowerPointVersion:{PowerPointVersion}, PowerPointStarted:{PowerPointStarted}", PowerPointLocated, Version, PowerPointStarted);
    }
}
