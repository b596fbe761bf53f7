using DrareRa.DataStructures.Settings;

namespace DrareRa.DataStructures
{
    /// <summary>
    /// Load with a path returns Preferences; the parameterless Load returns nothing.
    /// </summary>
    public interface IPreferencesProvider
    {
        Preferences Preferences { get; set; }

        void Load();

        Preferences Load(string path);

        void Save();
    }
}
