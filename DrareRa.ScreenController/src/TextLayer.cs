/*
 * Shows settings-driven text in a WPF TextBlock placed in the layer's ContentGrid, either directly
 * or inside a Viewbox. Each time the layer resizes, the base handler runs first, then
 * UpdateTextBlock reapplies the font, alignment and text scaled by SizeRatio, and the existing
 * effect is rescaled. The outline or shadow effect is created only on the first pass. A separate
 * static handler keeps the outline shader's texture size in step with the text block's own
 * measured size.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using DrareRa.DataStructures;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using NLog;
using Color = System.Windows.Media.Color;
using FontFamily = System.Windows.Media.FontFamily;

namespace DrareRa.ScreenController;

public class TextLayer : Layer
{
    #region Properties

    /// <exclude />
    protected TextBlock textBlock = new();

    #endregion

    #region Objects

    /// <summary>
    /// The text block is chosen for one of two containers once, here, so changing AutoSize or Wrap
    /// later has no effect on an existing layer.
    /// </summary>
    public TextLayer(TextLayerSettings settings) : base(settings)
    {
        // Auto-size without wrapping shrinks long text to fit through a Viewbox; it never enlarges
        // it.
        if (settings.AutoSize && !settings.Wrap)
        {
            var viewbox = new Viewbox()
            {
                Child = textBlock,
                StretchDirection = StretchDirection.DownOnly,
                Stretch = Stretch.Uniform,
            };

            ContentGrid.Children.Add(viewbox);
        }
        else
        {
            ContentGrid.Children.Add(textBlock);
        }

        // The handler is static, so it reads the effect from the sender instead of from this
        // layer's fields.
        textBlock.SizeChanged += MainTextBlock_SizeChanged;
    }

    protected override void Layer_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        base.Layer_SizeChanged(sender, e);

        var settings = (TextLayerSettings)Settings;
        // Font, outline and shadow sizes all scale by the same ratio: for example, font size 72
        // with SizeRatio 0.5 gives 36.
        UpdateTextBlock(settings, SizeRatio);
        // Effects are created only once in UpdateTextBlock, so on resize their sizes are rescaled
        // here.
        if (textBlock.Effect is OutlineEffect outline)
        {
            outline.Thickness = settings.TextFont.Outline.Size * SizeRatio;
        }
        else if (textBlock.Effect is DropShadowEffect shadow)
        {
            shadow.BlurRadius = settings.TextFont.Shadow.Blur * SizeRatio;
            shadow.ShadowDepth = settings.TextFont.Shadow.Size * SizeRatio;
        }
    }

    /// <summary>
    /// The copy gets cloned settings and builds its own TextBlock and effect, so the two layers
    /// share no visual objects.
    /// </summary>
    public override Layer Clone() => new TextLayer((TextLayerSettings)Settings.Clone());

    /// <summary>
    /// Update the text block with the given settings.
    /// </summary>
    /// <param name="settings">Settings to use.</param>
    protected virtual void UpdateTextBlock(TextLayerSettings settings, double sizeRatio)
    {
        textBlock.Foreground = new SolidColorBrush(settings.TextFont.FontColour.ToColor());
        textBlock.FontFamily = new FontFamily(settings.TextFont.FontFamily);
        textBlock.FontSize = settings.TextFont.FontSize * sizeRatio;
        textBlock.FontWeight = settings.TextFont.Bold ? System.Windows.FontWeights.Bold : System.Windows.FontWeights.Regular;
        textBlock.FontStyle = settings.TextFont.Italic ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal;
        textBlock.TextWrapping = settings.Wrap ? System.Windows.TextWrapping.Wrap : System.Windows.TextWrapping.NoWrap;
        // Left and Right pin the block to that side. Center, Justify and any other value stretch
        // it across the full width, so that TextAlignment can place the text within that width.
        textBlock.HorizontalAlignment = settings.TextFont.FontAlignment switch
        {
            System.Windows.TextAlignment.Left => System.Windows.HorizontalAlignment.Left,
            System.Windows.TextAlignment.Right => System.Windows.HorizontalAlignment.Right,
            _ => System.Windows.HorizontalAlignment.Stretch,
        };
        textBlock.TextAlignment = settings.TextFont.FontAlignment;
        textBlock.VerticalAlignment = settings.TextFont.VerticalAlignment;
        textBlock.Background = System.Windows.Media.Brushes.Transparent;
        // The 5-unit padding is fixed and does not scale with sizeRatio.
        textBlock.Padding = new Thickness(5);
        // Outline takes priority over shadow; only one effect is ever set, and only if none exists
        // yet.
        if (settings.TextFont.Outline.Enabled && textBlock.Effect == null)
        {
            textBlock.Effect = new OutlineEffect
            {
                Thickness = settings.TextFont.Outline.Size * sizeRatio,
                Colour = settings.TextFont.Outline.Colour.ToColor(),
            };
        }
        else if (settings.TextFont.Shadow.Enabled && textBlock.Effect == null)
        {
            textBlock.Effect = new DropShadowEffect
            {
                Color = settings.TextFont.Shadow.Colour.ToColor(),
                Opacity = settings.TextFont.Shadow.Colour.A / 255d,
                BlurRadius = settings.TextFont.Shadow.Blur * sizeRatio,
                Direction = settings.TextFont.Shadow.Direction,
                ShadowDepth = settings.TextFont.Shadow.Size * sizeRatio,
                RenderingBias = RenderingBias.Performance,
            };
        }
        // The text is assigned last, after all formatting is in place.
        textBlock.Text = settings.TextContents;
    }

    private static void MainTextBlock_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        // Only a TextBlock that carries an OutlineEffect needs a texture size, so all other
        // senders and effects are ignored.
        if (sender is not TextBlock textBlock) return;
        if (textBlock.Effect is not OutlineEffect outline) return;
        // The outline shader needs the text's pixel size to sample neighbours correctly.
        outline.TextureSize = new(textBlock.ActualWidth, textBlock.ActualHeight);
    }

    #endregion
}
