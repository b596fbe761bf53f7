/*
 * Fills the token help tree when the window opens. The four top-level nodes come from the designer
 * and are looked up by their names, given localized captions, and then given one child per token.
 * Settings gets one fixed token; the other three nodes list the entries of the three TokenManager
 * dictionaries. Each child shows "[key]  ->  description".
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace DrareRa
{
    public partial class TokenHelp : Form
    {
        public TokenHelp()
        {
            InitializeComponent();
            var format = "[{0}]  ->  {1}";
            treeView1.Nodes["settings"].Text = Resources.TokenHelp.Settings;
            treeView1.Nodes["songs"].Text = Resources.TokenHelp.Songs;
            treeView1.Nodes["bibles"].Text = Resources.TokenHelp.Bibles;
            treeView1.Nodes["songverses"].Text = Resources.TokenHelp.Verses;
            treeView1.Nodes["settings"].Nodes.Add("settings-licence", string.Format(format, "settings-licence", Resources.TokenHelp.SettingsLicence));
            foreach (KeyValuePair<string, string> b in DataStructures.TokenManager.BiblePassageTokens)
            {
                // The description comes from the resource named by a group prefix plus the
                // dictionary value, e.g. "Bible" + value. A missing resource makes GetString
                // return null, which string.Format prints as empty text.
                treeView1.Nodes["bibles"].Nodes.Add(b.Key, string.Format(format, b.Key, Resources.TokenHelp.ResourceManager.GetString("Bible" + b.Value)));
            }
            foreach (KeyValuePair<string, string> b in DataStructures.TokenManager.SongTokens)
            {
                treeView1.Nodes["songs"].Nodes.Add(b.Key, string.Format(format, b.Key, Resources.TokenHelp.ResourceManager.GetString("Song" + b.Value)));
            }
            foreach (KeyValuePair<string, string> b in DataStructures.TokenManager.VerseTokens)
            {
                treeView1.Nodes["songverses"].Nodes.Add(b.Key, string.Format(format, b.Key, Resources.TokenHelp.ResourceManager.GetString("Verse" + b.Value)));
            }
        }
    }
}
