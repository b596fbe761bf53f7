/*
 * Drives one PowerPoint COM instance that runs presentations as windowed slide shows embedded in a
 * host panel, and reads slide titles, click-step counts, animation durations and thumbnails from
 * them. Each source file is copied to a uniquely named working copy under TempFolder and opened
 * read-only. The copy is then started as a slide show, found among the top-level windows by the
 * copy's name, and reparented. The resulting PresentationInfo goes into the presentations
 * dictionary, keyed by the original path and guarded by presentationsLock. GetSlideData,
 * GenerateSlideImage and GetPresentationInfo call LoadPresentation on demand to fill that
 * dictionary, and COM failures in loading and data extraction are retried once (after a one-second
 * pause when PowerPoint reports busy) and rethrown on the second failure. Slide changes in a
 * running show are mapped back from working copy to original path and raised through
 * OnSlideChanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media.Imaging;
using DrareRa.Libraries;
using Microsoft.Win32;
using NLog;
using NetOffice.OfficeApi.Enums;
using NetOffice.PowerPointApi;
using NetOffice.PowerPointApi.Enums;
using DrareRa.Core;


namespace DrareRa.Libraries.PowerPoint
{
	public class PowerpointController
   {
      private static Logger logger = LogManager.GetCurrentClassLogger();
      /*************************************** 
        * RPC_E_SERVERCALL_RETRYLATER - PowerPoint is busy.
        * This is a common error when
        * Windows is starting up and trying to process PowerPoint slides.
        * We catch this exception while the Microsoft.Office.Interop.
        * PowerPoint component is trying to
        * open the file and just wait a few seconds before trying to load the file.
        * */
      private const Int32 RPC_E_SERVERCALL_RETRYLATER = -2147417846;

      /// <summary>
      /// IsPPT also searches this string for a file's extension, so the part after the bar doubles
      /// as the accepted-extension list.
      /// </summary>
      public const string PPTFilter = "PowerPoint presentations|*.ppt;*.pptx;*.pps;*.ppsx;*.odp";
		/// <summary>
		/// Null until StartPowerPointApplication succeeds and again after
		/// closePowerpointApplication; while it is null getVersion returns an empty string, so
		/// every version gate below fails.
		/// </summary>
		private NetOffice.PowerPointApi.Application application;			//This Object Is Made Once And Then Used For All PPT Instances
		/// <summary>
		/// Keyed by the path the caller passed in, while each value records its working copy path;
		/// guarded by presentationsLock.
		/// </summary>
		private Dictionary<String, PresentationInfo> presentations;
		public IntPtr ViewHandle;
		/// <summary>
		/// Static cache for DoesPowerPointExist, shared by all instances and filled on the first
		/// call only.
		/// </summary>
		private static bool powerpointExists;
		private static bool powerpointExistsChecked;
		public String TempFolder { get; set; }

		public event EventHandler ReturnFocus;
		public event EventHandler FadeOutSelfEvent;
		/// <summary>
		/// Raised from PowerPoint's slide-change callback with the original filename, not the
		/// working copy.
		/// </summary>
		public event EventHandler<SlideEventArgs> OnSlideChanged;

        /// <summary>
        /// PowerPoint is started before TempFolder is set; a failed start is not fatal, because
        /// LoadPresentation calls StartPowerPointApplication again.
        /// </summary>
        public PowerpointController(String tempFolder)
        {
            presentations = new Dictionary<string, PresentationInfo>();
            StartPowerPointApplication();
			TempFolder = tempFolder;
		}

		/// <summary>
		/// Only relays to FadeOutSelfEvent subscribers; nothing happens when none are attached.
		/// </summary>
		internal void HideDisplayButtonPressed()
		{
			FadeOutSelfEvent?.Invoke(this, new EventArgs());
		}

		/// <summary>
		/// Returns true when the existing instance still answers; otherwise it creates a new
		/// instance and hooks its slide-change event. Returns false when PowerPoint is not
		/// registered or fails to start with one of the caught exception types.
		/// </summary>
		public bool StartPowerPointApplication()
        {
           if (!DoesPowerPointExist())
            {
                return false;
            }

            // Reusing a live instance keeps a single PowerPoint application object for all
            // presentations.
            if (isPowerPointResponding())
            {
                return true;
            }

            try
            {
                application = new NetOffice.PowerPointApi.Application();
                // Hooked on each new instance, since a replacement instance carries no handlers.
                application.SlideShowNextSlideEvent += new Application_SlideShowNextSlideEventHandler(application_SlideShowNextSlideEvent);

                logger.Info("Succesfully started PowerPoint " + GetFullVersion());

                return true;
            }
            catch (Exception ex) when (ex is System.Runtime.InteropServices.COMException || ex is FileNotFoundException || ex is ArgumentException)
            {
                //The presence of registry entries does not guarantee that the application will load successfully because it can be corrupt or missing resources.
                logger.Warn(ex, "Error starting PowerPoint");
                return false;
            }
        }

		/// <summary>
		/// Probes the instance with a cheap Version read; a COMException means the server no longer
		/// answers.
		/// </summary>
		private bool isPowerPointResponding()
		{
			if(application == null)
			{
				return false;
			}
			try
			{
				getVersion();
			}
			catch (System.Runtime.InteropServices.COMException ex)
			{
				logger.Warn(ex, "Powerpoint is not responding");
				return false;
			}

			return true;
		}

		internal void CallReturnFocus(object sender, EventArgs e)
		{
			ReturnFocus?.Invoke(sender, e);
		}

		/// <summary>
		/// Runs inside PowerPoint's event callback; COM errors are logged here instead of
		/// propagating back into PowerPoint.
		/// </summary>
		private void application_SlideShowNextSlideEvent(SlideShowWindow wn)
		{
         try
         {
				if (OnSlideChanged == null)
					return;
				// wn.Presentation.FullName is the working copy path, so it is compared with
				// WorkingCopyFilename; with no match, FirstOrDefault yields a default pair whose
				// Value is null.
				KeyValuePair<string, PresentationInfo> presInfo = presentations.FirstOrDefault
					(keyvalue => keyvalue.Value.WorkingCopyFilename == wn.Presentation.FullName);
				if (presInfo.Value == null)
					return;
				SlideEventArgs gea;
				// The click index is reported one-based, so a GetClickIndex of 0 becomes step 1;
				// an unrecognised version gives 0 here and takes the else branch.
				if ((GetVersionAsInteger() > 11))
				{
					gea = new SlideEventArgs(
						 presInfo.Value.Filename,
						((NetOffice.PowerPointApi._Slide)wn.View.Slide).SlideNumber,
						wn.View.GetClickIndex() + 1);
				}
				else
				{ //Can't access clickindex on PPT version 11 and below
					gea = new SlideEventArgs(
						 presInfo.Value.Filename,
						((NetOffice.PowerPointApi._Slide)wn.View.Slide).SlideNumber,
						1);
				}
				OnSlideChanged(this, gea);
			}
			catch (System.Runtime.InteropServices.COMException ex)
			{
				logger.Warn(ex, "Exception showing next PPT slide");
			}			
		}

		/// <summary>
		/// Accepts only existing files whose extension occurs in PPTFilter; a hidden file whose
		/// name starts with ~$ is rejected, but a visible one is not.
		/// </summary>
		public static bool IsPPT(String filePath)
		{
			if (!File.Exists(filePath)) return false;
			//Is This A PowerPoint Type
			string fileExt = Path.GetExtension(filePath).ToLower();
			if (fileExt == "")
				return false;
			if (PowerpointController.PPTFilter.IndexOf(fileExt) == -1)
				return false;
			// Check if Hidden
			string fileName = Path.GetFileName(filePath);
			FileAttributes fileAttr = File.GetAttributes(filePath);
			if ((fileAttr & FileAttributes.Hidden) == FileAttributes.Hidden)
				if (fileName.StartsWith("~$"))
					return false;
			return true;
		}

		/// <summary>
		/// reAttempting marks the single retry: a COMException during that retry is rethrown to the
		/// caller instead of being retried again.
		/// </summary>
		public void LoadPresentation(string filename, bool reAttempting = false)
        {
			logger.Debug($"LoadPresentation: Filename = {filename}");
			if (String.IsNullOrEmpty(filename))
				return;
			
			if (!IsPPT(filename))
				return;
			logger.Debug("LoadPresentation: It is a ppt");
			if (!DoesPowerPointExist())
            {
               return;
            }

			logger.Debug("LoadPresentation: Powerpoint exists on machine");

			if (!StartPowerPointApplication())
				return;

			logger.Debug("LoadPresentation: StartPowerPointApplication() ran sucessfully");

			// An entry whose presentation still answers is left alone, so repeated calls for an
			// open file return early.
			if (isPresentationResponding(filename))
				return;

			logger.Debug("Presentation is not running");
			// Removes a stale entry whose presentation stopped answering, so the Add below does
			// not meet an existing key.
			ClosePresentation(filename);
         logger.Info("Loading PPT " + filename);

			// Created outside the try, so a failed copy surfaces as an IO exception rather than
			// entering the COM retry path.
			string workingCopyFilename = createWorkingCopyOfPresentation(filename);

			try
			{
				PresentationInfo presInfo = createPresentationInfoObject(filename, workingCopyFilename);

				// Run starts the show with the settings applied in createPresentationInfoObject
				// and returns its SlideShowWindow.
				presInfo.Window = presInfo.Presentation.SlideShowSettings.Run();
				presInfo.SlideShowHandles = getPowerPointWindowHandle(presInfo.WorkingCopyFilename);

				// When no window matched, the opened presentation is closed and nothing is stored,
				// so later lookups see the file as not loaded.
				if (presInfo.SlideShowHandles.Handle == IntPtr.Zero)
				{
					logFailureToGetPowerPointHandle(presInfo);
					presInfo.Presentation.Close();
					return;
				}

				positionPowerPointWindow(presInfo);

				presInfo.GoToSlide(1, true); //Gets rid of black screen that appears momentarily.

				// Stored only after the window is embedded, so the dictionary holds only fully
				// set-up presentations.
				lock (presentationsLock)
				{
					presentations.Add(filename, presInfo);
				}

				CallReturnFocus(presInfo.Panel, new EventArgs());
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				if (reAttempting)
				{
					logger.Warn("PowerPoint error on second attempt. Throwing exception...");
					throw;
				}

				// A busy server gets a one-second pause, and any other COM error retries at once;
				// the retry starts again from IsPPT and makes a fresh working copy.
				if (e.HResult == RPC_E_SERVERCALL_RETRYLATER)
				{
					logger.Debug("Powerpoint is busy. Waiting a second before retrying...");
					System.Threading.Thread.Sleep(1000);
				}
				else
				{
					logger.Warn(e, "Exception in LoadPresentation. Retrying...");
				}
				LoadPresentation(filename, true);
			}
			logger.Info("Loaded PPT " + filename);
		}

		/// <summary>
		/// Opens the working copy read-only, not untitled and without a document window, then
		/// configures a windowed show covering every slide that advances on slide timings.
		/// </summary>
		private PresentationInfo createPresentationInfoObject(string filename, string workingCopyFileName)
		{

			PresentationInfo presInfo = new PresentationInfo(
											this,
											filename,
											application.Presentations.Open(workingCopyFileName, MsoTriState.msoTrue, MsoTriState.msoFalse, MsoTriState.msoFalse))
			{ WorkingCopyFilename = workingCopyFileName };

			presInfo.Presentation.SlideShowSettings.ShowType = PpSlideShowType.ppShowTypeWindow;
			presInfo.Presentation.SlideShowSettings.ShowWithAnimation = MsoTriState.msoTrue;
			presInfo.Presentation.SlideShowSettings.AdvanceMode = PpSlideShowAdvanceMode.ppSlideShowUseSlideTimings;
			presInfo.Presentation.SlideShowSettings.StartingSlide = 1;
			presInfo.Presentation.SlideShowSettings.EndingSlide = presInfo.Presentation.Slides.Count;
			// These settings are gated on version; because GetVersionAsInteger returns 0 for an
			// unrecognised version, they are skipped in that case.
			if (GetVersionAsInteger() > 9)
			{
				presInfo.Presentation.SlideShowSettings.ShowScrollbar = MsoTriState.msoFalse;
			}

			if (GetVersionAsInteger() > 13)
			{
				presInfo.Presentation.SlideShowSettings.ShowMediaControls = MsoTriState.msoFalse;
				presInfo.Presentation.SlideShowSettings.ShowPresenterView = MsoTriState.msoFalse;
			}

			return presInfo;
		}

		/// <summary>
		/// Scans every top-level window whose title contains PowerPoint and matches it to the
		/// working copy by base name; the GUID in that name keeps another open copy of the same
		/// deck from matching.
		/// </summary>
		private PPTHandle getPowerPointWindowHandle(string workingCopyFilename)
		{
			 //           Find The Window To Place Embedded Into
			var windows = Win32.GetOpenWindows();
			foreach (var window in windows)
			{
				var handle = window.Key;
				var title = window.Value;
				if (title.Contains("PowerPoint")) //it was Microsoft PowerPoint - [%filename%]. Now name changes to DrareRa Layer if in slideshow view
				{
					String windowClass = Win32.GetClassName(handle);
					logger.Debug("PowerPoint window found of class " + windowClass);

					// The class name picks the search: the rich text box class is skipped, and the
					// 2007 frame is searched through its MDI client for a child titled with the
					// file. Any other class is matched on its own title.
					switch (windowClass)
					{
						case "MS-SDlb"://Rich Text Box
							break;
						case "PP12FrameClass": //MainWindow class in powerpoint 2007
							foreach (KeyValuePair<IntPtr, string> subwindow in Win32.GetChildWindowClasses(handle))
							{
								if (subwindow.Value == "MDIClient")
								{
									foreach (KeyValuePair<IntPtr, string> subsubwindow in Win32.GetChildWindowTitles(subwindow.Key))
                                    {
                                        if (subsubwindow.Value.Contains(Path.GetFileNameWithoutExtension(workingCopyFilename)))
                                        {
                                            // Carries the frame, the MDI client and the matching
                                            // document child window handles.
                                            return new PPTHandle(handle, subwindow.Key, subsubwindow.Key);
                                        }
                                    }
								}
							}
							break;
						case "PPTFrameClass": //ppt 2010
						default:
							if (title.Contains(Path.GetFileNameWithoutExtension(workingCopyFilename)))
								return new PPTHandle(handle);

							break;
					}
				}
			} //next Window
			// No match; LoadPresentation detects this by testing Handle against IntPtr.Zero.
			return new PPTHandle();
		}

		/// <summary>
		/// Logs every top-level handle and title at Info level before the Error, so a failed match
		/// can be diagnosed from the log.
		/// </summary>
		private void logFailureToGetPowerPointHandle(PresentationInfo presInfo)
		{
			// log all the open windows
			String allTheseWindowsAreOpen = "";
			var windows = Win32.GetOpenWindows();
			foreach (var window in windows)
			{
				var handle = window.Key;
				var title = window.Value;
				allTheseWindowsAreOpen += String.Format("{0}: {1}" + Environment.NewLine, handle, title);
			}
			logger.Info("Open windows are: " + Environment.NewLine + allTheseWindowsAreOpen);

			logger.Error("Could not get PPT handle for file {filename} with working copy at {workingCopy}",
				presInfo.Filename, presInfo.WorkingCopyFilename);
		}

		/// <summary>
		/// Embeds the slide show window into presInfo.Panel. It saves the window's current style
		/// and rectangle into presInfo, reparents the window on the dispatcher thread, and then
		/// replaces its style with WS_CHILD alone, which clears every other style bit.
		/// presInfo.SetWindowLocation runs last.
		/// </summary>
		private void positionPowerPointWindow(PresentationInfo presInfo)
		{
			presInfo.WindowStyleTemp = Win32.GetWindowLongPtr(presInfo.SlideShowHandles.Handle, Win32.WindowLongFlags.GWL_STYLE);
			Win32.RECT tempRect = new Win32.RECT();
			Win32.GetWindowRect(presInfo.SlideShowHandles.Handle, ref tempRect);
			presInfo.WindowRectTemp = tempRect;
			// Invoke blocks until the reparent finishes, so the style change below applies to an
			// already-parented window.
			System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
			{
				if (presInfo.SlideShowHandles.Window != IntPtr.Zero)
				{
					//Make sure the normal powerpoint window stays minimised and doesn't get restored
					Win32.ShowWindow(presInfo.SlideShowHandles.Window, Win32.ShowWindowCommands.Minimize);
				}
				Win32.SetParent(presInfo.SlideShowHandles.Handle, presInfo.Panel.Handle);
				logger.Debug("PPT linked to layer " + presInfo.SlideShowHandles.ToString());
			}));
			Win32.SetWindowLongPtr(new System.Runtime.InteropServices.HandleRef(presInfo.Window, presInfo.SlideShowHandles.Handle),
				Win32.WindowLongFlags.GWL_STYLE,
				(IntPtr)((int)Win32.WindowStyles.WS_CHILD));


			presInfo.SetWindowLocation();
		}

		/// <summary>
		/// TempFolder is joined without a separator, so it must end with one. For example,
		/// TempFolder tmp\ and deck.pptx give tmp\FWWorkingCopy_deck_{guid}.pptx; passing that path
		/// back in returns it unchanged through the prefix check.
		/// </summary>
		private String createWorkingCopyOfPresentation(String filename)
		{
			// Check if the request is already the working copy i.e. report was refreshed.
			// In this case we do not need to create another copy
			String tempBasePath = TempFolder + "FWWorkingCopy_";
			if (filename.StartsWith(tempBasePath))
				return filename; // It ist the working copy already

			// PPT must not be feed from the same file in external storage place otherwise error occures
			// For it we run the show with a copy of the PPT on the hard disk
			String pptWorkingFile = tempBasePath + Path.GetFileNameWithoutExtension(filename) + "_" + System.Guid.NewGuid().ToString("D") + Path.GetExtension(filename);
			File.Copy(filename, pptWorkingFile);
			logger.Debug("PPT working copy created at " + pptWorkingFile);
			return pptWorkingFile;
		}

		private readonly object presentationsLock = new object();

		/// <summary>
		/// True only for a stored entry whose presentation still answers a FullName read.
		/// </summary>
		private bool isPresentationResponding(string filename)
		{
			lock(presentationsLock)
			{
				if (!presentations.ContainsKey(filename))
					return false;

				try
				{
					String fullName = presentations[filename].Presentation.FullName; //Fails if folder or file not present
					return true;
				}
				catch (System.Runtime.InteropServices.COMException e)
				{
					logger.Warn("Lost contact with PPT presentation", filename, e);
					return false;
				}
			}
		}

		/// <summary>
		/// Presentations are closed first so that Presentations.Count can reach zero and Quit gets
		/// called.
		/// </summary>
		public void ClosePowerPoint()
		{
			closeOpenPresentations();
			closePowerpointApplication();
		}

		/// <summary>
		/// Quit runs only when PowerPoint reports no open presentations. The COM wrapper is
		/// disposed and the field cleared either way, so the next StartPowerPointApplication
		/// creates a fresh instance.
		/// </summary>
		private void closePowerpointApplication()
		{
			logger.Info("Closing PowerPoint");

			if (application == null)
				return;

			try
         {
				if (application.Presentations.Count == 0)
				{ 
					application.Quit();
				}
				else
				{
					logger.Info(application.Presentations.Count.ToString() + "Presentations still open so leaving PPT open");
				}
			}
         catch (System.Runtime.InteropServices.COMException e)
			{
				logger.Warn(e, "Exception closing PPT application");
			}
			finally
			{
				try
				{
					application.Dispose();
				}
				catch (System.Runtime.InteropServices.COMException e)
            {
					logger.Warn(e, "Exception disposing PPT application COM object");
				}
				application = null;
			}
        }

		/// <summary>
		/// Each entry is closed, and the whole dictionary is cleared, while the lock is held.
		/// </summary>
		private void closeOpenPresentations()
		{
			logger.Debug("Closing " + presentations.Count.ToString() + " open presentations");
			lock (presentationsLock)
			{
				foreach (PresentationInfo presInfo in presentations.Values)
				{
					presInfo.Close();
					logger.Debug("Closed presentation " + presInfo.WorkingCopyFilename);
				}
				presentations.Clear();
			}
			logger.Debug("Finished closing all open presentations");
		}

		/// <summary>
		/// Builds one SlideData per slide with title text, click-step count and thumbnail, and
		/// caches the list on the PresentationInfo. A missing file throws ArgumentException, and no
		/// PowerPoint yields an empty list. If loading left no entry, the result is one placeholder
		/// with Number 0.
		/// </summary>
		public List<SlideData> GetSlideData(string filename, bool reAttempting = false)
		{
			if (String.IsNullOrEmpty(filename) || !File.Exists(filename))
				throw new ArgumentException("Invalid PPT File");

			var ret = new List<SlideData>();

			try
			{
            if (DoesPowerPointExist())
            {
					// LoadPresentation runs inside this lock; Monitor locks are reentrant, so its
					// own locking on the same object from this thread does not block.
					lock (presentationsLock)
					{
						if (!presentations.ContainsKey(filename))
						{
							LoadPresentation(filename, false);
						}

						if (presentations.ContainsKey(filename))
						{
							// The cached list itself is returned, not a copy.
							if (presentations[filename].Slides != null)
							{
								/** Use cached version since calls to PPT to genereate slide data are expensive, takes 5-20 seconds**/
								return presentations[filename].Slides;
							}

							//Generate the slide list
							var presentationOjb = presentations[filename].Presentation;
							var count = presentationOjb.Slides.Count;
							// Slides are indexed from 1 in the PowerPoint object model.
							for (int i = 1; i <= count; i++)
							{
								String name;
								if (presentationOjb.Slides[i].Shapes.HasTitle == MsoTriState.msoTrue)
								{
									name = presentationOjb.Slides[i].Shapes.Title.TextFrame.TextRange.Text;
								}
								else
								{
									name = "";
								}
								SlideData sd = new SlideData()
								{
									Filename = filename,
									Name = name,
									Number = presentationOjb.Slides[i].SlideNumber,
									Parts = CalculateSteps(presentationOjb.Slides[i])
								};
								// The thumbnail path is empty when GenerateSlideImage rejects the
								// slide or cannot find the entry.
								sd.ThumbnailPath = GenerateSlideImage(sd.Filename, sd.Number);
								ret.Add(sd);
							}
							presentations[filename].Slides = ret;
							logger.Info("Slide data loaded for " + presentationOjb.Slides.Count.ToString() + " slides in " + filename);
						}
						else
						{
							ret.Add(new SlideData() { Filename = "", Name = "PowerPoint failed respond to DrareRa", Number = 0, Parts = 1 });
						}
					}
            }
         }
			catch (System.Runtime.InteropServices.COMException e)
			{
				if (reAttempting)
				{
					logger.Warn("PowerPoint error on second attempt. Throwing exception...");
					throw;
				}

				// Errors other than busy drop the entry, so the retry reloads the presentation
				// from a new working copy.
				if (e.HResult == RPC_E_SERVERCALL_RETRYLATER)
				{
					logger.Debug("Powerpoint is busy. Waiting a second before retrying...");
					System.Threading.Thread.Sleep(1000);
				}
				else
				{
					logger.Warn(e, "Error talking to PowerPoint while getting slide data, restarting PowerPoint");
					ClosePresentation(filename);
				}
				return GetSlideData(filename, true);
			}

			return ret;
		}

		/// <summary>
		/// Exports one slide as a JPEG under TempFolder and returns its path. It returns an empty
		/// string for an empty filename, no PowerPoint, a file that could not be loaded, or a
		/// number outside 1 to the slide count.
		/// </summary>
		public string GenerateSlideImage(String filename, Int32 number, bool reAttempting=false)
		{
         try
         {
            if (String.IsNullOrEmpty(filename))
					return "";

				if (!DoesPowerPointExist())
					return "";

				if (!presentations.ContainsKey(filename))
				{
					LoadPresentation(filename, false);
				}
				lock (presentationsLock)
				{
					if (!presentations.ContainsKey(filename))
						return "";

					if (presentations[filename].Presentation.Slides.Count < number || number <= 0)
						return "";
					// Only the file name part of the temp name is used, and .jpg is appended for
					// the export and the returned path. The height keeps the slide's aspect ratio,
					// so a 960 by 540 page gives 540 / 960 * 320 = 180 pixels.
					string tempImageName = TempFolder + Path.GetFileName(Path.GetTempFileName());
					File.Delete(tempImageName);
					// using JPEG because it is faster to generate and load speeds up initial application loading process
					presentations[filename].Presentation.Slides[number].Export(tempImageName + ".jpg", "JPG",
					   Convert.ToInt32(320),
					   (int)(
						  presentations[filename].Presentation.PageSetup.SlideHeight / presentations[filename].Presentation.PageSetup.SlideWidth * 320));
					return tempImageName + ".jpg";
				}
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				if (reAttempting)
				{
					logger.Warn("PowerPoint error on second attempt. Throwing exception...");
					throw;
				}

				if (e.HResult == RPC_E_SERVERCALL_RETRYLATER)
				{
					logger.Debug("Powerpoint is busy. Waiting a second before retrying...");
					System.Threading.Thread.Sleep(1000);
				}
				else
				{
					logger.Warn(e, "Exception generating image. Restarting PowerPoint");
					ClosePresentation(filename);
				}
				return GenerateSlideImage(filename, number, true);
			}
		}

		/// <summary>
		/// Counts 1 plus every on-click effect in the slide's main animation sequence, so three
		/// click-triggered effects give 4; for versions 9 and below, and unrecognised versions, the
		/// result is 1.
		/// </summary>
		public int CalculateSteps(Slide slide)
		{
			int steps = 1;
			if (GetVersionAsInteger() > 9)
			{
				foreach (var o in slide.TimeLine.MainSequence)
				{
					var anim = (Effect)o;
					if (anim.Timing.TriggerType == MsoAnimTriggerType.msoAnimTriggerOnPageClick)
					{
						steps++;
					}
				}
			}
			return (steps);
		}

		/// <summary>
		/// Sums the durations of the effects in one click step, where step 0 is the effects before
		/// the first click and step n begins at the n-th on-click effect. After-previous effects
		/// add up, and with-previous effects overlap so that only the longest counts; each duration
		/// includes its trigger delay.
		/// </summary>
		public double CalculateTransitionDuration(Slide slide, Int32 step)
		{
			int currentSteps = 0;
			double currentDuration = 0;
			double previousAnimationEffectDuration = 0;
			if (GetVersionAsInteger() > 9)
			{
				foreach (object o in slide.TimeLine.MainSequence)
				{
					var anim = (Effect)o;
					// Trace for step 1 with A on-click 1s, B after-previous 2s, C with-previous 3s
					// and D on-click 5s: A sets the pending value to 1, and B banks 1 and sets 2.
					// C raises the pending value to 3, and D banks 3 on reaching step 2, giving 4.
					if (anim.Timing.TriggerType == MsoAnimTriggerType.msoAnimTriggerOnPageClick)
					{
						currentSteps++;
						currentDuration += previousAnimationEffectDuration;
						previousAnimationEffectDuration = 0;
					}
					if (currentSteps == step)
					{
						switch (anim.Timing.TriggerType)
						{
							case MsoAnimTriggerType.msoAnimTriggerOnPageClick: 		//On click
							case MsoAnimTriggerType.msoAnimTriggerAfterPrevious: //After previous
								currentDuration += previousAnimationEffectDuration;
								previousAnimationEffectDuration = anim.Timing.Duration + anim.Timing.TriggerDelayTime;
								break;
							case MsoAnimTriggerType.msoAnimTriggerWithPrevious: //With previous
								previousAnimationEffectDuration = previousAnimationEffectDuration > (anim.Timing.Duration + anim.Timing.TriggerDelayTime) ?
										 previousAnimationEffectDuration : anim.Timing.Duration + anim.Timing.TriggerDelayTime;
								break;
						}
					}
				}
			}
			// Banks the pending duration of the last group when the sequence ends inside the
			// requested step.
			currentDuration += previousAnimationEffectDuration;
			return currentDuration;
		}

		/// <summary>
		/// Holds one slide's data; Dispose deletes the thumbnail file, and equality uses only
		/// Number and Filename.
		/// </summary>
		public class SlideData : IDisposable
		{
			public string ThumbnailPath { get; set; }
			public int Number { get; set; }
			public int Parts { get; set; }
			public string Name { get; set; }
			public string Notes { get; set; }
			public string Filename { get; set; }

			public void Dispose()
			{
				if (String.IsNullOrEmpty(ThumbnailPath))
					return;
				if (!File.Exists(ThumbnailPath))
					return;
				try
				{
					File.Delete(ThumbnailPath);
				}
				catch (IOException e)
            {
					// Only IOException is caught here, and it is logged instead of thrown.
					logger.Warn("Exception disposing of SlideData", "ThumbnailPath", ThumbnailPath, e);
				}

			}

			protected bool Equals(SlideData other)
			{
				return Number == other.Number && String.Equals(Filename, other.Filename);
			}

			public override bool Equals(object obj)
			{
				if (ReferenceEquals(null, obj)) return false;
				if (ReferenceEquals(this, obj)) return true;
				// Requires an exact type match, so a subclass instance never equals a plain
				// SlideData.
				if (obj.GetType() != this.GetType()) return false;
				return Equals((SlideData)obj);
			}

			public override int GetHashCode()
			{
				unchecked
				{
					// Consistent with Equals, using Number and Filename only. A null Filename
					// hashes as 1, so Number 2 with no filename gives 2 * 397 ^ 1 = 795.
					return (Number * 397) ^ (Filename != null ? Filename.GetHashCode() : 1);
				}
			}
		}

		/// <summary>
		/// The PowerPoint.Application key under HKEY_CLASSES_ROOT counts as installed; the answer
		/// is read on the first call and then served from the static fields.
		/// </summary>
		public static bool DoesPowerPointExist()
      {
         if (!powerpointExistsChecked)
         {
            RegistryKey appKey;

            /**** Checking to see if PowerPoint is installed. ****/
            appKey = Registry.ClassesRoot.OpenSubKey("PowerPoint.Application", false);
            if(appKey != null)
            {
               appKey.Close();
               powerpointExists = true;
            }
            else
            {
               powerpointExists = false;
            }
            powerpointExistsChecked = true;
         }
         return powerpointExists;
		}

		/// <summary>
		/// Removes the entry before closing it, so the entry is gone even if Close throws.
		/// </summary>
		public void ClosePresentation(string filename)
		{
         logger.Debug("ClosePresentation");
			lock (presentationsLock)
			{
				if (presentations.ContainsKey(filename))
				{
					PresentationInfo presentation = presentations[filename];
					presentations.Remove(filename);
					presentation.Close();
				}
			}
		}

		/// <summary>
		/// Always goes through LoadPresentation, which returns early for a responding entry, and
		/// then reads the entry under the lock; null when the file could not be loaded.
		/// </summary>
		public PresentationInfo GetPresentationInfo(String filename)
		{
         if(String.IsNullOrEmpty(filename))
         {
             return null;
         }

         if (!DoesPowerPointExist())
         {
             return null;
         }

         LoadPresentation(filename);

			lock(presentationsLock)
			{
				logger.Debug($"GetPresentationInfo: presentations.ContainsKey(filename) = {presentations.ContainsKey(filename)}");
				return (presentations.ContainsKey(filename) ? presentations[filename] : null);
			}
		}

		/// <summary>
		/// Reading Version throws COMException once PowerPoint stops answering, which
		/// isPowerPointResponding relies on.
		/// </summary>
		public String getVersion()
		{
			return (application != null)? application.Version : "";
		}

		/// <summary>
		/// Maps the version string to a release-year label; anything else, including the empty
		/// string when there is no application, gives UNKNOWN.
		/// </summary>
		public String GetFullVersion()
		{
			try
			{
				switch (getVersion())
				{
					case "9.0":
						return "2000";
					case "10.0":
						return "2002";
					case "11.0":
						return "2003";
					case "12.0":
						return "2007";
					case "14.0":
						return "2010";
					case "15.0":
						return "2013";
					case "16.0":
						return "2016";
					default:
						return "UNKNOWN";
				}
			}
			catch (System.Runtime.InteropServices.COMException)
			{
				return "ERROR";
			}
		}

		/// <summary>
		/// Unrecognised or empty versions give 0, so every version gate in this class treats them
		/// as older than any listed version.
		/// </summary>
		public int GetVersionAsInteger()
		{
			switch (getVersion())
			{
				case "9.0":
					return 9;
				case "10.0":
					return 10;
				case "11.0":
					return 11;
				case "12.0":
					return 12;
				case "14.0":
					return 14;
				case "15.0":
					return 15;
				case "16.0":
					return 16;
				default:
					return 0;
			}
		}

		/// <summary>
		/// Stamps the step number inside a teal-ringed white circle at the thumbnail's top-right
		/// corner and returns the result as a WPF BitmapImage decoded from PNG bytes.
		/// </summary>
		public BitmapImage DrawOnStep(String thumbnailPath, int step)
		{
			if (String.IsNullOrEmpty(thumbnailPath))
				return null;

			var ret = new BitmapImage();
			var bitmap = (System.Drawing.Bitmap)System.Drawing.Image.FromFile(thumbnailPath);
			// Graphics.FromImage cannot draw on indexed pixel formats, so such images go through
			// JPEG into a full-colour bitmap first; disposing the original also releases the file
			// that FromFile keeps open.
			if (bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format1bppIndexed ||
				bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format4bppIndexed ||
				bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format8bppIndexed)
			{
				using (var bitmapAsStream = new MemoryStream())
				{
					bitmap.Save(bitmapAsStream, System.Drawing.Imaging.ImageFormat.Jpeg);
					bitmap.Dispose();
					using (var image = System.Drawing.Image.FromStream(bitmapAsStream)) bitmap = new System.Drawing.Bitmap(image);
				}
			}
			var gfx = System.Drawing.Graphics.FromImage(bitmap);
			// The circle is 20 px wide, 30 px in from the right edge and 10 px down, so on a
			// 320-pixel thumbnail it spans x 290 to 310.
			gfx.FillEllipse(System.Drawing.Brushes.White, new System.Drawing.RectangleF(bitmap.Width - 30, 10, 20, 20));
			gfx.DrawEllipse(new System.Drawing.Pen(System.Drawing.Color.Teal, 3), new System.Drawing.RectangleF(bitmap.Width - 30, 10, 20, 20));
			gfx.DrawString(step.ToString(), new System.Drawing.Font("Ariel", 14, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel), System.Drawing.Brushes.Teal, new System.Drawing.PointF(bitmap.Width - 30 + 4, 11));
			using (MemoryStream ms = new MemoryStream())
			{
				bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
				ms.Position = 0;
				ret.BeginInit();
				ret.StreamSource = ms; 
				// OnLoad decodes the whole stream during EndInit, so the image stays valid after
				// the using block disposes the stream.
				ret.CacheOption = BitmapCacheOption.OnLoad;
				ret.EndInit();

			}

			gfx.Dispose();
			bitmap.Dispose();
			return ret;
		}
	}
}
