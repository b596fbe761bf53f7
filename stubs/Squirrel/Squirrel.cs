// Stand-in for Squirrel: the update manager and the install hooks, with only the members DrareRa
// calls. No update is ever found, nothing is downloaded or installed, no shortcut is made.
using System.Reflection;

namespace Squirrel
{
    public class SemanticVersion
    {
        public SemanticVersion(Version version) { Version = version; }
        public Version Version { get; }
        public override string ToString() => Version?.ToString() ?? "";
    }

    public interface IAppTools { }

    public class ReleaseEntry
    {
        public SemanticVersion Version { get; set; }
    }

    public class UpdateInfo
    {
        public List<ReleaseEntry> ReleasesToApply { get; } = new List<ReleaseEntry>();
        public ReleaseEntry FutureReleaseEntry { get; set; }
    }

    public interface IUpdateManager : IDisposable, IAppTools
    {
        string AppId { get; }
    }

    public class UpdateManager : IUpdateManager
    {
        /// <summary>
        /// Ignores urlOrPath, which the real UpdateManager uses as the place to read releases from,
        /// so no release source is ever contacted.
        /// </summary>
        public UpdateManager(string urlOrPath) { }

        public string AppId => (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Name;

        /// <summary>Never finds an update.</summary>
        public Task<UpdateInfo> CheckForUpdate() => Task.FromResult(new UpdateInfo());

        public Task DownloadReleases(IEnumerable<ReleaseEntry> releasesToDownload) => Task.CompletedTask;

        /// <summary>
        /// Gives an empty string where Squirrel returns the directory of the newly applied version,
        /// so a path built from this result is relative.
        /// </summary>
        public Task<string> ApplyReleases(UpdateInfo updateInfo) => Task.FromResult("");

        public void Dispose() { }
    }

    public static class EasyModeMixin
    {
        public static void CreateShortcutForThisExe(this IUpdateManager This) { }

        public static void RemoveShortcutForThisExe(this IUpdateManager This) { }
    }

    public static class SquirrelAwareApp
    {
        /// <summary>
        /// Runs the hook named by the installer's command line (--squirrel-install/-updated/-uninstall,
        /// then exits, as Squirrel does); otherwise runs onEveryRun, first run being --squirrel-firstrun.
        /// </summary>
        public static void HandleEvents(
            Action<SemanticVersion, IAppTools> onInitialInstall = null,
            Action<SemanticVersion, IAppTools> onAppUpdate = null,
            Action<SemanticVersion, IAppTools> onAppObsoleted = null,
            Action<SemanticVersion, IAppTools> onAppUninstall = null,
            Action<SemanticVersion, IAppTools, bool> onEveryRun = null,
            string[] arguments = null)
        {
            var args = arguments ?? Environment.GetCommandLineArgs().Skip(1).ToArray();
            var version = new SemanticVersion((Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version);
            var tools = new UpdateManager("");
            var hook = args.Length == 0 ? null : args[0] switch
            {
                "--squirrel-install" => onInitialInstall,
                "--squirrel-updated" => onAppUpdate,
                "--squirrel-obsolete" => onAppObsoleted,
                "--squirrel-uninstall" => onAppUninstall,
                _ => null
            };
            if (hook != null)
            {
                hook(version, tools);
                Environment.Exit(0);
            }
            onEveryRun?.Invoke(version, tools, args.Contains("--squirrel-firstrun"));
        }
    }
}
