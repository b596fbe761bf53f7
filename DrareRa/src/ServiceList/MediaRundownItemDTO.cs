/*
 * Base for media rundown entries, limiting their style to MediaStyle types.
 */
using DrareRa.DataStructures.Settings;

namespace DrareRa.ServiceList
{
    public abstract class MediaRundownItemDTO<TStyle> : GenericRundownItemDTO<TStyle> where TStyle : MediaStyle, new()
    {
    }
}
