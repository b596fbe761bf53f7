// Stand-in for DirectShowLib: a DirectShow device entry, with only the members DrareRa calls.
namespace DirectShowLib
{
    public class DsDevice
    {
        public string DevicePath { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
    }
}
