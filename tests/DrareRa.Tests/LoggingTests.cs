using DrareRa.Logging;
using Xunit;

namespace DrareRa.Tests
{
    public class LoggingTests
    {
        [Fact]
        public void SystemInformationForTheStartupLogIsFilledWhereWmiIsMissing()
        {
            // The old logger that records a failed query looks into the Logs folder of the working
            // directory, which the installed program has.
            Directory.CreateDirectory("Logs");
            // Under Mono there is no WMI: the OS text falls back to Environment (no Windows name
            // here, so only the bitness) and the memory to 0MB, without throwing.
            Assert.Matches(@" (32|64)-bit$", WindowsInformation.GetOSInfo());
            Assert.Matches(@"^\d+MB$", WindowsInformation.GetSystemMemory());
        }
    }
}
