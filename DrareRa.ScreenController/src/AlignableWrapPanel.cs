using System.Windows;
using System.Windows.Controls;

namespace DrareRa.ScreenController;

/// <summary>
/// Wraps its children left to right into lines like a horizontal WrapPanel, but places each line
/// by the HorizontalAlignment of the line's first child (Center or Right), so wrapped rich text
/// keeps its alignment on every line.
/// </summary>
public class AlignableWrapPanel : Panel
{
	protected override Size MeasureOverride(Size availableSize)
	{
		double width = 0, height = 0, lineWidth = 0, lineHeight = 0;
		foreach (UIElement child in InternalChildren)
		{
			child.Measure(new Size(availableSize.Width, double.PositiveInfinity));
			Size size = child.DesiredSize;
			if (lineWidth > 0 && lineWidth + size.Width > availableSize.Width)
			{
				width = Math.Max(width, lineWidth);
				height += lineHeight;
				lineWidth = lineHeight = 0;
			}
			lineWidth += size.Width;
			lineHeight = Math.Max(lineHeight, size.Height);
		}
		return new Size(Math.Max(width, lineWidth), height + lineHeight);
	}

	protected override Size ArrangeOverride(Size finalSize)
	{
		int lineStart = 0;
		double top = 0, lineWidth = 0, lineHeight = 0;
		for (int i = 0; i < InternalChildren.Count; i++)
		{
			Size size = InternalChildren[i].DesiredSize;
			if (lineWidth > 0 && lineWidth + size.Width > finalSize.Width)
			{
				arrangeLine(lineStart, i, top, lineWidth, lineHeight, finalSize.Width);
				top += lineHeight;
				lineStart = i;
				lineWidth = lineHeight = 0;
			}
			lineWidth += size.Width;
			lineHeight = Math.Max(lineHeight, size.Height);
		}
		arrangeLine(lineStart, InternalChildren.Count, top, lineWidth, lineHeight, finalSize.Width);
		return finalSize;
	}

	private void arrangeLine(int start, int end, double top, double lineWidth, double lineHeight, double panelWidth)
	{
		if (start >= end) return;

		// Each child gets the full line height; its own VerticalAlignment places it within it.
		double left = (InternalChildren[start] as FrameworkElement)?.HorizontalAlignment switch
		{
			HorizontalAlignment.Center => (panelWidth - lineWidth) / 2,
			HorizontalAlignment.Right => panelWidth - lineWidth,
			_ => 0
		};
		for (int i = start; i < end; i++)
		{
			double width = InternalChildren[i].DesiredSize.Width;
			InternalChildren[i].Arrange(new Rect(left, top, width, lineHeight));
			left += width;
		}
	}
}
