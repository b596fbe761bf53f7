/*
 * Loads Google Slides presentations into browser-backed GoogleSlidesPresentation objects and turns
 * a presentation into a flat list of SubSlide previews. Slide structure is scraped from the page
 * source: the docData array is cut out by bracket counting, parsed as JSON and reduced to (slide
 * id, sub-slide count) pairs. PopulateSlidesCollectionAsync adds image-less placeholders first,
 * then drives a private presentation through every step and writes each screenshot into its
 * matching placeholder, doing all collection and screenshot work on the UI dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using CefSharp;
using CefSharp.OffScreen;
using CefSharp.Wpf;
using DrareRa.Core;
using DrareRa.Libraries;
using DrareRa.Libraries.CefSharpHelpers;
using Newtonsoft.Json.Linq;
using NLog;

namespace DrareRa.Managers.GoogleSlides
{
    public class GoogleSlidesManager
    {
        #region Private Fields

        private const int PgUpKeyCode = 0x21;
        private const int PgDnKeyCode = 0x22;
        /// <summary>
        /// Presentations made by CreatePresenatationAsync, keyed by presentation id;
        /// PopulateSlidesCollectionAsync uses its own presentation and never adds it here.
        /// </summary>
        private Dictionary<string, GoogleSlidesPresentation> liveBrowsers = new Dictionary<string, GoogleSlidesPresentation>();
        private static Logger logger = LogManager.GetCurrentClassLogger();

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds a new GoogleSlidesPresentation for the specified presentationId. 
        /// If this id hasn't been added before, it is opened in a new browser.
        /// </summary>
        /// <param name="presentationId">The id of the Google Slides presentation.</param>
        public async Task CreatePresenatationAsync(string presentationId, int width, int height, GoogleSlidesMode mode)
        {
            // A repeated id is ignored, keeping the existing size and mode. The entry is added
            // before the await, so a second call for the same id made during initialisation also
            // does nothing.
            if (!liveBrowsers.ContainsKey(presentationId))
            {
                GoogleSlidesPresentation presentation = new GoogleSlidesPresentation(presentationId, width, height) { Mode = mode };
                liveBrowsers.Add(presentationId, presentation);
                await presentation.InitialiseAsync();
            }
        }

        /// <summary>
        /// Gets the live presentation for the specified presentationId.
        /// </summary>
        /// <param name="presentationId">The id of the Google Slides presentation.</param>
        /// <returns>The presentation, or null if none has been created for this id.</returns>
        public GoogleSlidesPresentation? GetPresentation(string presentationId)
        {
            if (!liveBrowsers.ContainsKey(presentationId))
            {
                return null;
            }
            return liveBrowsers[presentationId];
        }

        /// <summary>
        /// Applies to every live presentation; their next GoToSlide navigates by script in Full
        /// mode or by URL reload in Basic mode.
        /// </summary>
        public void ConfigureFunctionality(GoogleSlidesMode mode)
        {
            foreach (KeyValuePair<string, GoogleSlidesPresentation> kvp in liveBrowsers)
            {
                kvp.Value.Mode = mode;
            }
        }

        private string getGoogleSlidesPresentationUrl(string presentationId)
        {
            return $"https://docs.google.com/presentation/d/{presentationId}/preview";
        }

        public async Task<string> RetrievePresentationTitleAsync(string presentationId)
        {
            // A separate off-screen browser is opened just to read the page source, and it is
            // disposed when that method returns.
            string source = await RetrievePresentationSourceCodeAsync(presentationId);
            return ExtractTitleFromSource(source);
        }

        public async Task<string> RetrievePresentationSourceCodeAsync(string presentationId)
        {
            string url = getGoogleSlidesPresentationUrl(presentationId);
            using CefSharp.OffScreen.ChromiumWebBrowser browser = new CefSharp.OffScreen.ChromiumWebBrowser(url);
            await browser.WaitForBrowserToLoadAsync();
            return await browser.GetSourceAsync();
        }

        public string ExtractTitleFromSource(string source)
        {
            // The lazy match stops at the first closing quote, so "title: 'Deck', x" yields
            // "Deck"; with no match the group value is an empty string.
            System.Text.RegularExpressions.Regex titleRegex = new System.Text.RegularExpressions.Regex(@"title: '(?<title>.*?)'");
            return titleRegex.Match(source).Groups["title"].Value;
        }

        public async Task PopulateSlidesCollectionAsync(string presentationId, ObservableCollection<SubSlide> slidesCollection, GoogleSlidesMode mode, int screenWidth = 500, int screenHeight = 500)
        {
            if (presentationId == "") return;
            if (slidesCollection == null) return;

            // A fresh presentation is always made here, and the finally block disposes it on every
            // exit, including the early return when no docData is found.
            GoogleSlidesPresentation presentation = new GoogleSlidesPresentation(presentationId, screenWidth, screenHeight) { Mode = mode };
            try
            {
            await presentation.InitialiseAsync();

            string source = await presentation.GetSourceAsync();
            string presentationData = ExtractPresentationDataFromSource(source);
            if (presentationData == "")
            {
                logger.Warn($"Unable to extract slide data from GoogleSlides presentation {presentationId}. Source is {source}");
                return;
            }
            List<KeyValuePair<string, int>> slideData = ExtractSlideDataFromPresentationData(presentationData);

            // Every step gets its placeholder before any navigation, so each later screenshot can
            // find its SubSlide by presentation id, slide id and step index.
            DispatcherHelper.UIDispatcher.Invoke(() =>
            {
                List<SubSlide> subSlides = createSubSlidesWithNoImages(presentationId, slideData);
                foreach (var subSlide in subSlides)
                {
                    slidesCollection.Add(subSlide);
                }
            });

            // Example with [(a,1),(b,3),(c,2)]: a is opened and captured once; for b the browser
            // opens c and pages up once to reach b's step 2, then captures 2, 1, 0; c is last, so
            // it is opened and paged down three times before capturing 1 then 0.
            for (int mainSlideIndex = 0; mainSlideIndex < slideData.Count; mainSlideIndex++)
            {
                // If there's more than one sub-slide, we can't stop on the first one because we wouldn't be able to find the last subslide.
                // Accordingly, we either go to the next slide and go up a page, or, for the last slide, page down past its final sub-slide.
                string slideId = slideData[mainSlideIndex].Key;
                int numberOfSubSlides = slideData[mainSlideIndex].Value;
                bool isLastSlide = mainSlideIndex + 1 == slideData.Count;
                string slideToGoToId;

                int displayedSlideIndex;

                // Single-step slides and the last slide are opened directly; other slides open the
                // following slide so that one page-up lands on their final step.
                if (numberOfSubSlides == 1 | isLastSlide)
                {
                    slideToGoToId = slideId;
                    displayedSlideIndex = mainSlideIndex;
                }
                else
                {
                    slideToGoToId = slideData[mainSlideIndex + 1].Key;
                    displayedSlideIndex = mainSlideIndex + 1;
                }

                presentation.GoToSlide(displayedSlideIndex, slideToGoToId);
                // Basic mode reloads the page by URL, so it waits 1500 ms against 500 ms for
                // script-driven Full mode.
                await Task.Delay(presentation.Mode == GoogleSlidesMode.Full ? 500 : 1500).ConfigureAwait(false);
                if (numberOfSubSlides > 1)
                {
                    await Task.Delay(100).ConfigureAwait(false);

                    // The last slide has no following slide to step back from, so it pages down
                    // count + 1 times to pass its final step.
                    if (isLastSlide)
                    {
                        for (int i = 0; i < numberOfSubSlides; i++)
                        {
                            presentation.GoToNextSubSlide();
                        }
                        presentation.GoToNextSubSlide();
                    }
                    else
                    {
                        presentation.GoToPreviousSubSlide();
                    }
                    await Task.Delay(100).ConfigureAwait(false);

                }

                // Captures run from last step to first, with a page-up and a 100 ms pause between
                // them and none after step 0.
                for (int subSlideIndex = numberOfSubSlides - 1; subSlideIndex >= 0; subSlideIndex--)
                {
                    DispatcherHelper.UIDispatcher.Invoke(() =>
                    {
                        var screenshot = presentation.GetScreeshot();
                        var subSlideToUpdate = slidesCollection.FirstOrDefault<SubSlide>(slide => slide.PresentationId == presentationId && slide.SlideId == slideId && slide.SubSlideIndex == subSlideIndex);
                        if (subSlideToUpdate != null) subSlideToUpdate.PreviewImage = screenshot;
                        logger.Debug($"Captured GoogleSlide {mainSlideIndex}, subslide {subSlideIndex}");
                    });
                    if (subSlideIndex > 0)
                    {
                        presentation.GoToPreviousSubSlide();
                        await Task.Delay(100).ConfigureAwait(false);
                    }

                }
            }

            }
            finally
            {
            presentation.Dispose();
            }
        }

        /// <summary>
        /// One SubSlide per step, in order, with no image. Example: [(a,1),(b,3)] gives a/0, b/0,
        /// b/1, b/2 with slide indexes 0, 1, 1, 1. IndexOf compares id and count together, so
        /// entries equal in both share the first one's index.
        /// </summary>
        private static List<SubSlide> createSubSlidesWithNoImages(string presentationId, List<KeyValuePair<string, int>> slideData)
        {
            List<SubSlide> subSlides = new List<SubSlide>();
            foreach (KeyValuePair<string, int> item in slideData)
            {
                string slideId = item.Key;
                int numberOfSubSlides = item.Value;
                for (int i = 0; i < numberOfSubSlides; i++)
                {
                    subSlides.Add(new SubSlide(presentationId, slideData.IndexOf(item), slideId, i, null));
                }
            }
            return subSlides;
        }

        /// <summary>
        /// Walks forward from the first "docData:" counting [ and ], stopping at the first comma at
        /// depth zero or at the end of the source. Example: "docData: [[a],[b,c]], x" gives
        /// "[[a],[b,c]]" after trimming. Returns an empty string when the marker is absent.
        /// </summary>
        public string ExtractPresentationDataFromSource(string source)
        {
            if (!source.Contains("docData:")) return "";
            int docDataStart = source.IndexOf("docData:") + "docData:".Length;
            int currentIndex = docDataStart;
            int bracketCounter = 0;

            while (currentIndex < source.Length)
            {
                char currentChar = source[currentIndex];
                if (bracketCounter == 0 && currentChar == ',') break; // Found the comma after the matching ] of the [ denoting the start of the array
                else if (currentChar == '[') bracketCounter++;
                else if (currentChar == ']') bracketCounter--;
                currentIndex++;
            }
            int docDataLength = currentIndex - docDataStart;
            return source.Substring(docDataStart, docDataLength).Trim();
        }

        /// <summary>
        /// Element 1 of the parsed array is the slide list; each slide's element 0 is its id, and
        /// its step count is 1 plus the item count of element 7's first entry when element 7 is
        /// non-empty. Example: [[x,y]] there gives 3 steps, [] gives 1. Text that is not a JSON
        /// array throws from JArray.Parse.
        /// </summary>
        public List<KeyValuePair<string, int>> ExtractSlideDataFromPresentationData(string presentationData)
        {
            JArray docData = JArray.Parse(presentationData)[1] as JArray;
            var slideData = new List<KeyValuePair<string, int>>();
            for (int i = 0; i < docData.Count; i++)
            {
                string slideId = docData[i][0].ToString();
                int numberOfSubSlides = 1;
                if (docData[i][7].Count() > 0)
                {
                    numberOfSubSlides += docData[i][7][0].Count();
                }
                slideData.Add(new KeyValuePair<string, int>(slideId, numberOfSubSlides));
            }
            return slideData;
        }


        #endregion
    }
}
