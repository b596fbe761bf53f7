/*
 * Carries one legal notice and flags that say whether it shows in the EULA, in the about box or at
 * startup. Further flags say whether a link to it, labelled LinkText, shows in the about box or at
 * startup. The constructors chain, so the shorter constructor's values are set first, and no
 * property can be set from outside the class.
 */
using System;

namespace DrareRa.Bibles
{
    [Serializable]
    public class DisplayStatement
    {
        /// <summary>
        /// The defaults apply regardless of declaration order. All property initializers run before
        /// any constructor body, including the two declared at the end, so a statement built with
        /// the two-argument constructor is shown nowhere.
        /// </summary>
        public long GroupID { get; private set; } = -1;
        public string Text { get; private set; } = "";
        public bool DisplayInEULA { get; private set; } = false;
        public bool DisplayInAboutBox { get; private set; } = false;
        public string LinkText { get; private set; } = "Link";
        public bool DisplayLinkInAboutBox { get; private set; } = false;

        public DisplayStatement(long groupId, string text)
        {
            this.GroupID = groupId;
            this.Text = text;
        }

        public DisplayStatement(long groupId, string text, bool eula, bool aboutBox, bool startup) : this(groupId, text)
        {
            this.DisplayInEULA = eula;
            this.DisplayInAboutBox = aboutBox;
            this.DisplayOnStartup = startup;
        }


        public DisplayStatement(long groupId, string text, bool eula, bool aboutBox, bool startup, string linkText, bool linkAboutBox, bool linkStartup) : this(groupId, text, eula, aboutBox, startup)
        {
            this.LinkText = linkText;
            this.DisplayLinkInAboutBox = linkAboutBox;
            this.DisplayLinkOnStartup = linkStartup;
        }

        public bool DisplayOnStartup { get; private set; } = false;
        public bool DisplayLinkOnStartup { get; private set; } = false;
    }
}
