/*
 * Collects everything shown on one screen: a background colour, a title and subtitle, and an
 * ordered list of layers. The Add methods build a layer of a given kind from a file name, style,
 * text or song data and append it to the shared Layers list. The static Build methods return text
 * layers without adding them to any list. Level splits the list into foreground and background
 * views, and SortLayersByDepth reorders it once all layers are in.
 */
using System.Windows.Media;
using DrareRa.DataStructures.Database.Songs;
using DrareRa.DataStructures.Settings;

namespace DrareRa.DataStructures.DisplaySettings
{
    public class DisplaySettings
    {
        #region Properties

        public Color BackgroundColor { get; set; }

        public List<LayerSettings> Layers { get; set; }

        /// <summary>
        /// FindAll returns a new list on each read, so adding to or removing from it leaves Layers
        /// unchanged.
        /// </summary>
        public List<LayerSettings> ForegroundLayers
        {
            get { return Layers.FindAll(layer => layer.Level == LayerLevel.Foreground); }
        }

        public List<LayerSettings> BackgroundLayers
        {
            get { return Layers.FindAll(layer => layer.Level == LayerLevel.Background); }
        }

        public string Title { get; set; }

        public string SubTitle { get; set; }

        #endregion Properties

        public DisplaySettings()
        {
            Layers = new List<LayerSettings>();
            BackgroundColor = Colors.Black;
            Title = "";
            SubTitle = "";
        }

        public void AddBackgroundImage(string filename)
        {
            // Only the location and level are set; fill type, margin and rotation keep the
            // defaults from ImageLayerSettings and LayerSettings.
            ImageLayerSettings settings = new ImageLayerSettings(filename)
            {
                Level = LayerLevel.Background
            };
            Layers.Add(settings);
        }

        public void AddForegroundImage(string filename, ImageStyle style)
        {
            ImageLayerSettings settings = new ImageLayerSettings(filename)
            {
                FillType = style.FillType,
                Margin = style.Margins,
                Level = LayerLevel.Foreground,
                Rotation = style.Rotation,
            };
            Layers.Add(settings);
        }

        public void AddBackgroundLayer(BackgroundSettings backgroundSettings, string databaseLocation)
        {
            // The background settings may yield no layer, and in that case nothing is added.
            var layer = backgroundSettings.GetLayerSettings(databaseLocation);
            if(layer != null)
            {
                Layers.Add(layer);
            }
        }

        public void AddTextLayer(string text, TextStyle style)
        {
            TextLayerSettings settings = BuildTextLayer(text, style);
            Layers.Add(settings);
        }

        public void AddRichTextLayer(string text, TextStyle style)
        {
            RichTextLayerSettings settings = BuildRichTextLayer(text, style);
            Layers.Add(settings);
        }

        /// <summary>
        /// Copies font, margins, wrap and auto-size from the style. A direct call gets a layer that
        /// is not yet in any list.
        /// </summary>
        public static TextLayerSettings BuildTextLayer(string text, TextStyle style)
        {
            return new TextLayerSettings(text, style.Font)
            {
                Level = LayerLevel.Foreground,
                Margin = style.Margins,
                Wrap = style.Wrap,
                AutoSize = style.AutoSize
            };
        }

        /// <summary>
        /// Only font and margins come from the style, since rich text layers have no wrap or
        /// auto-size fields.
        /// </summary>
        public static RichTextLayerSettings BuildRichTextLayer(string text, TextStyle style)
        {
            return new RichTextLayerSettings(text, style.Font)
            {
                Level = LayerLevel.Foreground,
                Margin = style.Margins
            };
        }

        /// <summary>
        /// Adds copyright info.
        /// </summary>
        /// <param name="song">The song to be printed on the footer.</param>
        /// <param name="verse">The verse to be printed on the footer.</param>
        /// <param name="margins">The make space for the footer.</param>
        /// <param name="token">The token to use.</param>
        public void AddCopyrightInformation(Song song, Verse verse, LicenceSettings licence, FontSettings fontSettings, MarginsPercentage margins, string token)
        {
            var customTokens = new Dictionary<string, string>
				{
					{ "settings-licence", licence.ToString() }
				};
            // The token is expanded in three passes: song fields first, then verse fields, then
            // the settings-licence entry taken from the licence's string form. The result is
            // trimmed of surrounding CR, LF and spaces, and a doubled "© ©" is collapsed to one
            // symbol.
            TextLayerSettings copyrightText = new TextLayerSettings(TokenManager.FormatCustom(TokenManager.FormatForVerse(TokenManager.FormatForSong(token, song), verse), customTokens).Trim(new char[] {'\r', '\n', ' '}).Replace("© ©", "©"), fontSettings)
            {
                AutoSize = false,
                Level = LayerLevel.Background,
                ShowWithOtherLayer = true,
                Depth = 1,
                Margin = margins
            };
            Layers.Add(copyrightText); 
        }

        /// <summary>
        /// Sorts the Layers list so they are ordered by their Depth property.
        /// </summary>
        public void SortLayersByDepth()
        {
            // OrderBy is stable, so layers with equal depth keep the order they were added in. For
            // depths 0, 1, 0, the two depth-0 layers come first in their original order, then the
            // depth-1 layer. A new list is assigned, so anything holding the old list sees no
            // change.
            Layers = (from layer in Layers orderby layer.Depth select layer).ToList();
        }

        /// <summary>
        /// Checks if any layer is a PowerPoint/Slide layer.
        /// </summary>
        public bool ContainsPowerPointLayers()
        {
            // Counts only layers whose Type is Slide.
            return Layers.FindAll(slide => slide.Type == LayerType.Slide).Count > 0;
        }
    }
}
