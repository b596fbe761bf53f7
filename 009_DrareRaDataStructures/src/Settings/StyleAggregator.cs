using System;
using AutoMapper;

namespace DrareRa.DataStructures.Settings;

/// <summary>
/// Merges a style onto a base copy, taking each member from the overriding style only when it is
/// not null.
/// </summary>
public class StyleAggregator
{
    static StyleAggregator()
    {
        var config = new MapperConfiguration(cfg =>
        {
            // IncludeAllDerived lets the Style map apply to subclasses as well as the per-type
            // maps below.
            cfg.CreateMap<Style, Style>()
                .IncludeAllDerived()
                .ForAllMembers(opts => opts.Condition((Style src, Style dest, object srcMember) => srcMember != null));

            cfg.CreateMap<AlertStyle, AlertStyle>().ForAllMembers(opts =>
                opts.Condition((AlertStyle src, AlertStyle dest, object srcMember) => srcMember != null));
            cfg.CreateMap<BibleStyle, BibleStyle>().ForAllMembers(opts =>
                opts.Condition((src, dest, srcMember) => srcMember != null));
            cfg.CreateMap<ImageStyle, ImageStyle>().ForAllMembers(opts =>
                opts.Condition((ImageStyle src, ImageStyle dest, object srcMember) => srcMember != null));
            cfg.CreateMap<MediaStyle, MediaStyle>().ForAllMembers(opts =>
                opts.Condition((src, dest, srcMember) => srcMember != null));
            cfg.CreateMap<SlideStyle, SlideStyle>().ForAllMembers(opts =>
                opts.Condition((src, dest, srcMember) => srcMember != null));
            cfg.CreateMap<SongStyle, SongStyle>().ForAllMembers(opts =>
                opts.Condition((src, dest, srcMember) => srcMember != null));
            cfg.CreateMap<StreamStyle, StreamStyle>().ForAllMembers(opts =>
                opts.Condition((src, dest, srcMember) => srcMember != null));
            cfg.CreateMap<TextStyle, TextStyle>().ForAllMembers(opts =>
                opts.Condition((src, dest, srcMember) => srcMember != null));
            cfg.CreateMap<TimeStyle, TimeStyle>().ForAllMembers(opts =>
                opts.Condition((src, dest, srcMember) => srcMember != null));
            cfg.CreateMap<VideoStyle, VideoStyle>().ForAllMembers(opts =>
                opts.Condition((src, dest, srcMember) => srcMember != null));
        });

        mapper = new Mapper(config);
    }

    private static readonly Mapper mapper;

    public static TStyle Aggregate<TStyle>(TStyle preferencesStyle, TStyle itemStyle) where TStyle : Style
    {
        // A null itemStyle passes this check; both styles must otherwise have the same runtime
        // type, since the copy below has the base style's type.
        if (itemStyle != null && preferencesStyle.GetType() != itemStyle.GetType())
        {
            throw new ArgumentException("Styles are not of the same type");
        }
        

        //Get copy of the base style to make sure the original is not changed
        TStyle target = (TStyle)((Style)preferencesStyle with{});

        return mapper.Map(itemStyle, target);
    }
}
