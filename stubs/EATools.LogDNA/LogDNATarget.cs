// Stand-in for EATools.LogDNA: the NLog target DrareRa adds for LogDNA. It sends nowhere.
using NLog;
using NLog.Targets;

namespace EATools.LogDNA.NLog
{
    [Target("LogDNA")]
    public class LogDNATarget : Target
    {
        public string ApplicationName { get; set; }
        public string Key { get; set; }
        public string HostName { get; set; }

        protected override void Write(LogEventInfo logEvent) { }
    }
}
