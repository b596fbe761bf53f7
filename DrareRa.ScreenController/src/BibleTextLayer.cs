/*
 * Shows Bible verses as formatted text: GetInlines turns each verse into an optional raised verse
 * number followed by the verse text, and UpdateTextBlock puts those runs into the text block
 * inherited from TextLayer after the base class has applied its own settings.
 */
using DrareRa.DataStructures;
using DrareRa.DataStructures.DisplaySettings;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace DrareRa.ScreenController
{
    public class BibleTextLayer : TextLayer
    {
        public BibleTextLayer(BibleTextLayerSettings settings)
            : base(settings)
        {
        }

        /// <summary>
        /// A verse numbered 0 gets no number run; numbers are 60% of fontSize and top-aligned, e.g.
        /// 40 gives 24. The text run follows the number run directly, with no separator added.
        /// </summary>
        public static List<Inline> GetInlines(IEnumerable<BibleVerseDTO> verses, double fontSize, bool showVerseNumbers = true)
        {
            List<Inline> inlines = new List<Inline>();

            foreach (BibleVerseDTO verse in verses)
            {
                if (showVerseNumbers && verse.Verse != 0)
                {
                    inlines.Add(new Run(verse.Verse.ToString())
                    {
                        BaselineAlignment = BaselineAlignment.Top,
                        FontSize = fontSize * .6
                    });
                }

                inlines.Add(new Run(verse.Text));

            }

            return inlines;
        }

        protected override void UpdateTextBlock(TextLayerSettings settings, double sizeRatio)
        {
            // The base update runs first; the inlines it leaves are cleared and replaced, and
            // fontSize is scaled by sizeRatio so verse numbers scale with the text.
            base.UpdateTextBlock(settings, sizeRatio);

            BibleTextLayerSettings bibleSettings = (BibleTextLayerSettings)settings;

            textBlock.Inlines.Clear();
            textBlock.Inlines.AddRange(GetInlines(bibleSettings.Verses, settings.TextFont.FontSize * sizeRatio, bibleSettings.ShowVerseNumbers));
        }

        public override Layer Clone()
        {
            return new BibleTextLayer((BibleTextLayerSettings)Settings.Clone());
        }

        private static void MainTextBlock_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            TextBlock tb = sender as TextBlock;

            if (tb == null)
                return;

            OutlineEffect effect = tb.Effect as OutlineEffect;

            if (effect == null)
                return;

            effect.TextureSize = new Size(tb.ActualWidth, tb.ActualHeight);
        }
    }
}
