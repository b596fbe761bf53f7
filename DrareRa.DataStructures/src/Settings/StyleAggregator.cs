using System;
using Mapster;

namespace DrareRa.DataStructures.Settings;

/// <summary>
/// Merges a style onto a base copy, taking each member from the overriding style only when it is
/// not null.
/// </summary>
public class StyleAggregator
{
    static StyleAggregator()
    {
        // Applies to every style type (and AlertStyle): members that are null in the overriding
        // style keep the base style's values.
        config = new TypeAdapterConfig();
        config.Default.IgnoreNullValues(true);
    }

    private static readonly TypeAdapterConfig config;

    public static TStyle Aggregate<TStyle>(TStyle preferencesStyle, TStyle itemStyle) where TStyle : Style
    {
        // A null itemStyle passes this check; both styles must otherwise have the same runtime
        // type, since the copy below has the base style's type.
        if (itemStyle != null && preferencesStyle.GetType() != itemStyle.GetType())
        {
            throw new ArgumentException("Styles are not of the same type");
        }
        

        //Get copy of the base style to make sure the original is not changed
        TStyle target = (TStyle)preferencesStyle.Clone();

        // Mapped by the runtime type, so the members of the derived style are merged too.
        return (TStyle)itemStyle.Adapt(target, target.GetType(), target.GetType(), config);
    }
}
