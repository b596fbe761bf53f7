/*
 * Runs the application's whole lifetime from one constructor: it installs global exception
 * handlers, logs environment details, builds the model, detects video support, creates the main
 * view, handles activation, checks for updates and opens a service file, all while a splash form
 * reports progress. The Model and View fields are shared by every handler, so the order matters:
 * the model is initialised before the view is built from it, and the view must exist before its
 * events are subscribed and its window handle is passed to the jump list. Application.Run blocks
 * until the view closes, then Close shuts down the subsystems. Any exception during startup is
 * sent to the same handler used for terminating errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;
using System.Windows.Media;
using Drawing = System.Drawing;
using DrareRa.RemoteDisplayController;
using Microsoft.Win32;
using DrareRa.Logging;
using System.IO;
using System.Xml.Serialization;
using DrareRa.Images;
using DrareRa.FormControls;
using DrareRa.Video;
using DrareRa.DataStructures;
using DrareRa.SpellCheck;
using DrareRa.PowerPoint;
using DrareRa.Resources;
using DrareRa.ImportExportResources;
using Microsoft.WindowsAPICodePack.Taskbar;
using Microsoft.WindowsAPICodePack.Shell;

namespace DrareRa
{
    class MVCController
    {
        /// <summary>
        /// Created in the constructor before anything reads it; every event handler below
        /// dereferences it.
        /// </summary>
        private MVCModel Model;
        /// <summary>
        /// Main form, built from Model; its closing raises viewClosed, which triggers the save and
        /// cleanup in onViewClosed.
        /// </summary>
        private MVCViewBasic View;

        #region - Public Methods -
        /// <summary>
        /// Does not return until the main form closes or startup fails. Only a single argument is
        /// used, as a service file path; any other count is ignored.
        /// </summary>
        public MVCController(String[] args)
        {
            try
            {
                // ThreadException catches exceptions on the UI thread during the message loop;
                // UnhandledException catches those from other threads.
                Application.ThreadException += new ThreadExceptionEventHandler(UnhandledThreadExceptionHandler);
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionAppHandler);

                // One banner entry is written per start, so each session in the log can be
                // located; Close writes the matching end marker.
                Logger.WriteLog(Logger.LogLevel.Message, "++++++++++++++++++++++++++++++++++++++++" + Environment.NewLine +
                    "DrareRa Started\n" +
                    "DrareRa Version: " + Assembly.GetCallingAssembly().GetName().Version.ToString() +
                    "\nWindows OS Version:" + WindowsInformation.GetOSInfo() +
                    "\nVLC Version:" + VlcVideoPlayer.VLCVersion +
                    "\nPowerPoint Version: " + PowerpointController.GetVersion() +
                    "\nSys Mem:" + WindowsInformation.GetSystemMemory());

                // settings.xml is looked up next to the executable, not in the working directory;
                // newlines are replaced with "-" so the whole file fits on one log line.
                if (File.Exists(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\settings.xml"))
                {
                    Logger.WriteLog(Logger.LogLevel.Message, File.ReadAllText(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\settings.xml").Replace(Environment.NewLine, "-"));
                }

                // The model is created before the splash form so that Initialize can run while the
                // splash shows progress.
                Model = new MVCModel();

                frmSplash loadingForm = new frmSplash();
                loadingForm.Show();

                loadingForm.UpdateText(SplashScreen.SplashScreen_ReadingDatabase);
                Model.Initialize();

                // Get the dictionaries ready
                SpellChecker.Initialise();

                // Check for video dependecies
                loadingForm.UpdateText(SplashScreen.SplashScreen_CheckVideo);
                // Stored on the model and copied to the projection window further down.
                Model.DirectXState = VideoInfo.RequiredDirectXExists();

                // Check if the VLC is installed and there
                if (VlcVideoPlayer.VlcExists())
                {
                    // Set to true before Initialize so that a failure only needs to reset the
                    // flag; the flag later decides whether onViewClosed disposes the VLC handlers.
                    Model.EnableVLCVideo = true;
                    loadingForm.UpdateText(SplashScreen.SplashScreen_InitVideo);
                    try
                    {
                        VlcVideoPlayer.Initialize();
                    }
                    catch (Exception error)
                    {
                        Logger.WriteLog(Logger.LogLevel.Warnings, "VLC was thought to be found but error occured during initialisation\n" + error.Message);
                        Model.EnableVLCVideo = false;
                    }
                }
                else
                {
                    Model.EnableVLCVideo = false;
                }

                // Copied only after both video checks have finished, so the projection window sees
                // the final values.
                Model.projectionWindow.DirectXState = Model.DirectXState;
                Model.projectionWindow.VLCVideoEnabled = Model.EnableVLCVideo;

                loadingForm.UpdateText(SplashScreen.SplashScreen_OpenForm);
                // Must come before init, because registerHandlers subscribes to an event on View.
                View = new MVCViewBasic(Model);
                init();

                // Create a JumpList for Windows 7 /Windows8
                loadingForm.UpdateText(SplashScreen.SplashScreen_CreatingJump);
                // Passing View.Handle ties the jump list to this specific form's window.
                CreateJumpList(View.Handle);

                // Check for Registration
                loadingForm.UpdateText(SplashScreen.SplashScreen_Registration);
                // Registry.GetValue returns null when the key does not exist and the default ""
                // when only the value is missing, so both cases are tested below.
                Model.ActivationKey = (String)Registry.GetValue("HKEY_CURRENT_USER\\SOFTWARE\\DrareRa\\", "ActivationKey", "");

                if (Model.ActivationKey == "" || Model.ActivationKey == null)
                {
                    // A registration.xml beside the executable allows silent activation. Only a
                    // Yes result stores the key, writes it to the registry and deletes the file so
                    // the silent attempt is not repeated; any other result leaves the key empty.
                    if (File.Exists(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\registration.xml"))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(RegistrationFields));
                        FileStream serialFileStream = new FileStream(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\registration.xml", FileMode.Open);
                        RegistrationFields regInfo = (RegistrationFields)serializer.Deserialize(serialFileStream);
                        serialFileStream.Close();

                        ActivationForm form = new ActivationForm();
                        form.AutoRegister(regInfo);
                        switch (form.DialogResult)
                        {
                            case DialogResult.Yes:
                                Model.ActivationKey = form.ActivationKey;
                                Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\DrareRa\\", "ActivationKey", Model.ActivationKey);
                                File.Delete(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\registration.xml");
                                MessageBox.Show(MessageBoxes.MsgBx_RegisterAuto, Registration.Registration_Registration);
                                break;
                        }
                    }
                    else
                    {
                        // The manual dialog is shown only if the user has not chosen earlier to
                        // skip it.
                        if (!Model.CurrentSettings.SkipRegistration)
                        {
                            // Don't have topmost if showing ActivationForm
                            loadingForm.TopMost = false;

                            // Show and check the result of the registration form
                            ActivationForm form = new ActivationForm();
                            // The splash's TopMost was cleared just before this call so the modal
                            // dialog is not hidden behind it.
                            form.ShowDialog();

                            switch (form.DialogResult)
                            {
                                // The skip choice is written to settings here and saved to disk
                                // later by SaveSettings in onViewClosed.
                                case DialogResult.Cancel:
                                    Model.CurrentSettings.SkipRegistration = form.SkipRegistration;
                                    break;
                                case DialogResult.Yes:
                                    Model.ActivationKey = form.ActivationKey;
                                    Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\DrareRa\\", "ActivationKey", Model.ActivationKey);
                                    break;
                                // The user is asked whether to keep the entered details;
                                // SaveFields runs only if they answer Yes.
                                case DialogResult.No:
                                    if (MessageBox.Show(MessageBoxes.MsgBx_UnableRegister, Registration.Registration_Registration, MessageBoxButtons.YesNo) == DialogResult.Yes)
                                    {
                                        form.SaveFields();
                                    }
                                    break;
                            }

                            // Set the topmost property back
                            loadingForm.TopMost = true;
                        }
                    }
                }
                
                // Check for updates
                Boolean closing = false;
                // Updates are checked only for activated copies. CheckUpdates returns true when
                // the application should not continue, and that value skips Application.Run below.
                if (!String.IsNullOrEmpty(Model.ActivationKey))
                {
                    loadingForm.UpdateText(SplashScreen.SplashScreen_Updates);
                    View.SetActivated();
                    loadingForm.TopMost = false;
                    closing = Model.CheckUpdates(false, false);
                    loadingForm.TopMost = true;
                }

                // View service if we have one
                if (File.Exists("auto_backup_service.fws"))
                {
                    loadingForm.UpdateText(SplashScreen.SplashScreen_OpenService);
                    View.OpenServiceFile("auto_backup_service.fws", true);
                }
                else if (args.Length == 1)
                {
                    loadingForm.UpdateText(SplashScreen.SplashScreen_OpenService);
                    View.OpenServiceFile(args[0], false);
                }
                // The splash is hidden rather than disposed, just before the message loop starts.
                loadingForm.Hide();

                // If close if possible otherwise continue
                if (!closing)
                {
                    // Blocks until View closes.
                    Application.Run(View);
                }
            }
            catch (Exception exception)
            {
                // Startup failures are treated as terminating, so the user is offered a report and
                // the application shuts down.
                UnhandledExceptionAppHandler(this, new UnhandledExceptionEventArgs(exception, true));
            }

            // Reached after a normal exit from the message loop, after an update-triggered close,
            // or after a startup failure.
            Close();
        }

        /// <summary>
        /// This first method is called from MVCController's Constructor.
        /// </summary>
        public void init()
        {
            // Only subscribes to events; View must already be set.
            registerHandlers();
        }
        #endregion

        #region - Private Methods -
        /// <summary>
        /// Shutsdown the DrareRa application
        /// </summary>
        private void Close()
        {
            // Subsystems are released first, then Application.Exit ends the message loops, and the
            // end-of-session marker is logged last.
            SpellChecker.Unload();
            VideoThumbnailCache.CloseAllThreads();
            PowerpointController.ClosePowerPoint();

            Application.Exit();
            Logger.WriteLog(Logger.LogLevel.Message, "DrareRa closed" + Environment.NewLine + "----------------------------------------");
        }

        /// <summary>
        /// Registers the Handlers for this class(mvcController
        /// </summary>
        private void registerHandlers()
        {
            // Setup delegates
            View.viewClosed += new viewClosedHandler(onViewClosed);
            // SystemEvents.DisplaySettingsChanged is a static event, so this subscription lives as
            // long as the process.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += new EventHandler(WindowsDisplaySettingsChanged);
        }

        /// <summary>
        /// Gets called when the Windows Display Settings have changed
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Args passed through the event</param>
        private void WindowsDisplaySettingsChanged(object sender, EventArgs e)
        {
            // The model recalculates its stage and display windows before the view is told, so the
            // view reads the updated layout.
            Model.setStageDisplayWindow();
            Model.setDisplayWindow();
            View.DisplayChanged();
        }

        /// <summary>
        /// Gets the the event from MVCView to signal that the form has closed
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">Arguements sent with the event</param>
        private void onViewClosed(object sender, EventArgs e)
        {
            // Save the settings before closing down
            Model.SaveSettings();

            // Close connected servers
            foreach (RemoteDisplayController.RemoteDisplayController rdc in Model.RemoteDisplays)
            {
                // Only connected remote displays are disposed; disconnected ones are left as they
                // are.
                if (rdc.Connected == true)
                {
                    // Close server and let it handle everything else
                    rdc.Dispose();
                }
            }

            // Removing the backup here is what tells the next startup that this session ended
            // normally.
            if (File.Exists("auto_backup_service.fws"))
            {
                File.Delete("auto_backup_service.fws");
            }
            

            // Matches the startup flag: VLC handlers are disposed only if VLC initialised
            // successfully.
            if (Model.EnableVLCVideo)
            {
                // Close VLC handler threads
                VlcVideoPlayer.DisposeVideoHandlers();
            }
        }
        #endregion

        #region - Unhanded Exception -
        /// <summary>
        /// Handles unhandled exceptions that occur
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void UnhandledThreadExceptionHandler(object sender, ThreadExceptionEventArgs e)
        {
            // UI-thread exceptions are never treated as fatal: after the screenshot and log entry,
            // Yes is the default button, and only a No answer closes the application.
            HandleUnhandledException(e.Exception);

            // Query User if they want to continue
            if (System.Windows.MessageBox.Show(MessageBoxes.MsgBx_ErrorOccured + "\n\n" + MessageBoxes.MsgBx_ErrorOccuredContinue, MessageBoxes.MsgBx_ErrorOccuredTitle, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Hand, System.Windows.MessageBoxResult.Yes) == System.Windows.MessageBoxResult.No)
            { // Should If so Continue
                Logger.WriteLog(Logger.LogLevel.Message, "Error handling is closing DrareRa");
                Close();
            }
        }

        /// <summary>
        /// Handles Exceptions that have not been handled
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UnhandledExceptionAppHandler(object sender, UnhandledExceptionEventArgs e)
        {
            // A terminating exception offers an error report and always closes; a non-terminating
            // one lets the user choose whether to continue.
            HandleUnhandledException((Exception) e.ExceptionObject);

            if (e.IsTerminating)
            {
                // Query User if they want to report error
                if (System.Windows.MessageBox.Show(MessageBoxes.MsgBx_ErrorOccured + "\n\n" + MessageBoxes.MsgBx_ErrorOccuredClose, MessageBoxes.MsgBx_ErrorOccuredTitle, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Hand, System.Windows.MessageBoxResult.Yes) == System.Windows.MessageBoxResult.Yes)
                { // Should if so Report

                    // Falls back to an empty language when the error happens before settings are
                    // loaded.
                    String lang = "";
                    if (Model.CurrentSettings != null)
                    {
                        lang = Model.CurrentSettings.Language;
                    }

                    // The full exception text, including its stack trace, is placed in the report
                    // title.
                    Logger.ReportCurrentLog(lang, "Fatal error just occured (" + ((Exception)e.ExceptionObject).ToString() + ")", "", true);
                }

                Logger.WriteLog(Logger.LogLevel.Message, "Error handling is closing DrareRa");
                Close();
            }
            else
            {
                // Query User if they want to continue
                if (System.Windows.MessageBox.Show(MessageBoxes.MsgBx_ErrorOccured + "\n\n" + MessageBoxes.MsgBx_ErrorOccuredContinue, MessageBoxes.MsgBx_ErrorOccuredTitle, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Hand, System.Windows.MessageBoxResult.Yes) == System.Windows.MessageBoxResult.No)
                { // Should If so Continue
                    // Same shutdown path as the continue prompt in
                    // UnhandledThreadExceptionHandler.
                    Logger.WriteLog(Logger.LogLevel.Message, "Error handling is closing DrareRa");
                    Close();
                }
            }
        }

        /// <summary>
        /// Handles Exceptions that where unhandled
        /// </summary>
        /// <param name="exception">The unhandled exception</param>
        public void HandleUnhandledException(Exception exception)
        {
            // The screenshot is taken first so it captures the screen as it was when the error
            // occurred, before any message box appears.
            Logger.TakeScreenshot();
            Logger.WriteLog(Logger.LogLevel.Errors, exception.ToString());
        }
        #endregion

        #region - Jump List -
        /// <summary>
        /// Creates a jump list if running Windows 7/ Windows 8
        /// </summary>
        /// <param name="windowHandle">The window handle</param>
        private void CreateJumpList(IntPtr windowHandle)
        {
            // Jump list failures are only logged, so startup still continues.
            try
            {
                // Check if we are running windows 7 or later
                if (System.Environment.OSVersion.Version.Major > 6 ||
                    (System.Environment.OSVersion.Version.Major == 6 &&
                        System.Environment.OSVersion.Version.Minor > 0))
                {
                    // Create window specific JumpList
                    JumpList jumpList = JumpList.CreateJumpListForIndividualWindow(
                        TaskbarManager.Instance.ApplicationId, windowHandle);

                    // Create Custom Category with Item in the JumpList
                    JumpListCustomCategory actionCategory = new JumpListCustomCategory("Actions");
                    // The link relaunches the entry assembly with the single argument "-1"; the
                    // link text comes from the localised resources.
                    JumpListLink hideDisplay = new JumpListLink(Assembly.GetEntryAssembly().Location, LangStrings.JumpList_HideDisplay);
                    hideDisplay.Arguments = "-1";
                    // Uses the icon at index 2 in the executable's own icon resources.
                    hideDisplay.IconReference = new IconReference(Assembly.GetEntryAssembly().Location, 2);
                    actionCategory.AddJumpListItems(hideDisplay);

                    jumpList.AddCustomCategories(actionCategory);

                    // Set Commonly used display
                    jumpList.KnownCategoryToDisplay = JumpListKnownCategoryType.Frequent; // don't use recent

                    // Update Windows 7 JumpList
                    jumpList.Refresh();
                }
            }
            catch (Exception error)
            {
                Logger.WriteLog(Logger.LogLevel.Errors, "Could not create JumpList\n" + error.Message);
            }
        }
        #endregion
    }
}
