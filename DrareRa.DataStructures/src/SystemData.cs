/*
 * Captures host details when constructed: the OS version, the running assembly's version, and the
 * OS description and memory text from WindowsInformation. All of them are read-only afterwards.
 */
using System.Reflection;
using DrareRa.Core;
using DrareRa.Logging;

namespace DrareRa.DataStructures;

public record SystemData
{
    public Version? OperatingSystem { get; } = Environment.OSVersion.Version;
    public Version? FWVersion { get; } = Assembly.GetExecutingAssembly().GetName().Version;
    public string WindowsOSVersion { get; } = WindowsInformation.GetOSInfo();
    public string SystemMemory { get; } = WindowsInformation.GetSystemMemory();
}
