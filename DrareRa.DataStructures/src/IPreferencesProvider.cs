using DrareRa.DataStructures.Settings;

namespace DrareRa.DataStructures
{
    /// <summary>
    /// Load with a path returns ApplicationSettings; the parameterless Load returns nothing.
    /// </summary>
    public interface IPreferencesProvider
    {
        ApplicationSettings Preferences { get; set; }

        void Load();

        ApplicationSettings Load(string path);

        void Save();
    }
}
