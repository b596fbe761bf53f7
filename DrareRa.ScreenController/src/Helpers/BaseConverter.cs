/*
 * Lets a converter be written inline in XAML, since ProvideValue returns the converter itself.
 */
using System;
using System.Windows.Markup;

namespace DrareRa.ScreenController.Helpers;

public abstract class BaseConverter : MarkupExtension
{
    public BaseConverter() : base() { }

    public override object ProvideValue(IServiceProvider serviceProvider)
        => this;
}
