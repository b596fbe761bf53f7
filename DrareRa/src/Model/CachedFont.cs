using DrareRa.Core;
using NLog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing.Text;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Path = System.Windows.Shapes.Path;

namespace DrareRa.Model;

/// <summary>
/// Wraps an installed font family, builds a rendered preview of its name for the font picker and
/// keeps every preview in a shared cache.
/// </summary>
public class CachedFont
{
    private static Logger logger = LogManager.GetCurrentClassLogger();

    public FontFamily? Font { get; set; }

    /// <summary>
    /// Keyed by font family and shared by all instances, so each font's preview geometry is built
    /// only once.
    /// </summary>
    private static ConcurrentDictionary<FontFamily, Geometry> _fontGeometryCache = [];

    public static ReadOnlyCollection<CachedFont> FontsList { get; private set; }

    /// <summary>
    /// Keeps only fonts that expose a glyph typeface, and builds their geometry up front so the
    /// picker need not build it later.
    /// </summary>
    public static void LoadAllFontsToCache()
    {
        InstalledFontCollection fonts = new();
        FontFamilyConverter converter = new();
        List<CachedFont> availableFonts = [];
        foreach (System.Drawing.FontFamily systemFont in fonts.Families)
        {
            try
            {
                var font = converter.ConvertFromString(systemFont.Name);
                CachedFont? newFont = new() { Font = font as FontFamily };

                // Fonts without a glyph typeface are logged and left out, because the preview
                // could not be drawn for them.
                if (newFont.canGetFontGeometryFromCache())
                {
                    newFont.GetFontGeometryFromCache();
                    availableFonts.Add(newFont);
                }
                else
                {
                    LogFailedFont(systemFont);
                }
            }
            catch (Exception e)
            {
                // One bad font is logged and skipped so it cannot stop the rest from loading.
                LogFailedFont(systemFont, e);
            }
        }
        CachedFont.FontsList = availableFonts.AsReadOnly();
        logger.Info($"Loaded {availableFonts.Count} fonts successfully");
    }

    private static void LogFailedFont(System.Drawing.FontFamily font, Exception? ex = null)
    {
        // Reading the name may itself throw, so the log entry falls back to a placeholder.
        string? fontName = "";
        try
        {
            fontName += font.Name;
        }
        catch
        {
            fontName += "Unknown";
        }

        logger.Info("Failed to load the following font:" + fontName + " " + ex?.Message, "FailedFont", fontName);
    }

    public static string GetFamilyName(FontFamily font)
    {
        return font.ToString();
    }

    /// <summary>
    /// Get Glyph Typeface
    /// </summary>
    /// <param name="font">Font Family</param>
    /// <returns></returns>
    public static GlyphTypeface GetGlyphTypeface(FontFamily? font)
    {
        // Uses only the family's first typeface and throws if it has no glyph typeface.
        if (!font!.GetTypefaces().FirstOrDefault()!.TryGetGlyphTypeface(out var glyphTypeface))
        {
            throw new ArgumentException("Could not get GlyphTypeface");
        }

        return glyphTypeface;
    }

    /// <summary>
    /// Generates the simple text block for the Font Picker. Performace is faster when first called rather than later calls.
    /// </summary>
    public object GenerateTextBlock
    {
        get
        {
            return new TextBlock { Text = GetFamilyName(Font!) };
        }
    }

    /// <summary>
    /// Generates the More Robust and Stylish Font Name, using the Font Picker font geometry. Performace is faster when first called rather than later calls.
    /// </summary>
    public object GenerateFontName
    {
        get
        {
            var geo = GetFontGeometryFromCache();
            Path? path = null;
            // The Path is a UI element, so it is built on the UI dispatcher even when this getter
            // runs on another thread.
            DispatcherHelper.UIDispatcher.Invoke(() =>
            {
                path = new Path() { Data = geo, Fill = Brushes.Black };
            });
            return path!;
        }
    }

    private bool canGetFontGeometryFromCache()
    {
        FontFamily? f = Font!;
        return f.GetTypefaces().FirstOrDefault()!.TryGetGlyphTypeface(out _);
    }

    private Geometry GetFontGeometryFromCache()
    {
        if (_fontGeometryCache.TryGetValue(Font!, out Geometry? cachedGeometry))
        {
            return cachedGeometry;
        }
        else
        {
            var newGeometry = BuildStyledFontGeometry();
            // If two threads build the same font at once, the first one added stays in the cache
            // and the other thread returns its own copy.
            _fontGeometryCache.TryAdd(Font!, newGeometry);
            return newGeometry;
        }
    }

    private Geometry BuildStyledFontGeometry()
    {
        // Calculate GlyphRun dimensions and positions
        const double fontSize = 15;
        // The preview shows the family name drawn in that family's own font.
        char[] composedCharacters = GetFamilyName(Font!).ToCharArray();

        // Get Glyph Typeface
        GlyphTypeface currGlyphTypeFace = GetGlyphTypeface(Font);
        GlyphRun textGlyphRun = new();

        (textGlyphRun as ISupportInitialize)!.BeginInit();

        // Create Custom GlyphRun
        textGlyphRun.Characters = composedCharacters;
        textGlyphRun.GlyphTypeface = currGlyphTypeFace;
        textGlyphRun.FontRenderingEmSize = fontSize;

        // Calculate Glyph indices
        var glyphIndex = new ushort[composedCharacters.Length];
        var glyphWidths = new double[composedCharacters.Length];

        // Create array of indices of unicode chars
        for (int i = 0; i < composedCharacters.Length; i++)
        {
            // Unicode representation of the char
            int uC = composedCharacters[i];

            // Find Unicode Index in CharacterMap for Glyph
            if (currGlyphTypeFace.CharacterToGlyphMap.ContainsKey(uC))
            {
                // Find index for Glyph in Glyph layout Array
                ushort gI = currGlyphTypeFace.CharacterToGlyphMap[uC];
                double fWidth = currGlyphTypeFace.AdvanceWidths[gI];

                // Create Glyph layout Array from unicode Array
                glyphIndex[i] = gI;
                // Advance widths are in em units, so a width of 0.5 at size 15 becomes 7.5.
                glyphWidths[i] = fWidth * fontSize;
            }
        }

        textGlyphRun.GlyphIndices = glyphIndex;
        textGlyphRun.AdvanceWidths = glyphWidths;

        // Set the vertical position to the baseline of the font
        textGlyphRun.BaselineOrigin = new Point(0, (currGlyphTypeFace.Baseline * fontSize));

        (textGlyphRun as ISupportInitialize)!.EndInit();

        // Text Geometry
        var textGeometry = textGlyphRun.BuildGeometry();
        return textGeometry!;
    }
}
