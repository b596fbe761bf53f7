/*
 * Parses a plain-text changelog into a version range and three lists of entries, and renders each
 * list back as dash-prefixed lines. FromLog reads "From x to y" from the first line, then files
 * each line starting with "-" under the most recent heading line seen. Every other line becomes
 * the new heading. Each entry line is split at its first colon into an optional name and a
 * description. The New Features list can also be viewed split by whether entries have a name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace DrareRa.DataStructures
{
    public class ChangeLogInfo
    {
        public string FromVersion { get; set; }
        public string ToVersion { get; set; }

        public List<ChangeLogEntry> BugFixes { get; set; }
        public string BugFixesList { get => logEntriesToString(BugFixes); }

        public List<ChangeLogEntry> Enhancements { get; set; }
        public string EnhancementsList { get => logEntriesToString(Enhancements); }

        public List<ChangeLogEntry> NewFeatures { get; set; }
        public string NewFeaturesList { get => logEntriesToString(NewFeatures); }
        /// <summary>
        /// Both filtered views are rebuilt from NewFeatures on every read, so they always reflect
        /// the current list.
        /// </summary>
        public List<ChangeLogEntry> NewFeaturesTitled { get => NewFeatures.Where(entry => !string.IsNullOrEmpty(entry.Name)).ToList(); }
        public string NewFeaturesTitledList { get => logEntriesToString(NewFeaturesTitled); }
        public List<ChangeLogEntry> NewFeaturesUntitled { get => NewFeatures.Where(entry => string.IsNullOrEmpty(entry.Name)).ToList(); }
        public string NewFeaturesUntitledList { get => logEntriesToString(NewFeaturesUntitled); }

        /// <summary>
        /// Example: entries ("Search", "Faster") and ("", "Typo") give "- Search: Faster", a
        /// newline, then "- Typo"; an empty list gives "".
        /// </summary>
        private static string logEntriesToString(IEnumerable<ChangeLogEntry> entries)
        {
            string result = "";
            foreach (ChangeLogEntry entry in entries)
            {
                if (string.IsNullOrEmpty(entry.Name))
                    result += $"- {entry.Description}" + System.Environment.NewLine;
                else
                    result += $"- {entry.Name}: {entry.Description}" + System.Environment.NewLine;
            }
            // Removes the newline appended after the last entry, so the result has no trailing
            // line break.
            return result.TrimEnd(System.Environment.NewLine.ToCharArray());
        }

        public ChangeLogInfo()
        {
            BugFixes = new List<ChangeLogEntry>();
            Enhancements = new List<ChangeLogEntry>();
            NewFeatures = new List<ChangeLogEntry>();
        }

        public static ChangeLogInfo FromLog(string log)
        {
            ChangeLogInfo result = new ChangeLogInfo();
            string currentCategory = "";
            // Splitting on both CR and LF and dropping empty pieces handles CRLF and LF endings as
            // well as blank lines. An empty log returns an object with null versions and empty
            // lists.
            string[] lines = log.Trim('\r', '\n').Split(new char[] {'\r', '\n'}, System.StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length == 0)
                return result;
            // If the first line does not match, the versions stay null. The first line is still
            // never treated as an entry or a heading.
            Match match = Regex.Match(lines[0], @"From ([0-9.]+) to ([0-9.]+)");
            if (match.Groups[1].Success)
                result.FromVersion = match.Groups[1].Value;
            if (match.Groups[2].Success)
                result.ToVersion = match.Groups[2].Value;
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].StartsWith("-"))
                {
                    ChangeLogEntry entry = ChangeLogEntry.FromLine(lines[i]);
                    // Headings must match exactly, including case. Entries under any other
                    // heading, or before the first heading (empty category), are dropped.
                    switch (currentCategory)
                    {
                        case "Bug Fixes":
                            result.BugFixes.Add(entry);
                            break;
                        case "Enhancements":
                            result.Enhancements.Add(entry);
                            break;
                        case "New Features":
                            result.NewFeatures.Add(entry);
                            break;
                    }
                    continue;
                }
                // Any line that does not start with "-" replaces the current heading, even if it
                // is not one of the three known names.
                currentCategory = lines[i];
            }
            return result;
        }

        public class ChangeLogEntry
        {
            public string Name { get; set; }
            public string Description { get; set; }

            public ChangeLogEntry(string name, string description)
            {
                this.Name = name;
                this.Description = description;
            }

            public static ChangeLogEntry FromLine(string p)
            {
                // Strips all leading spaces and dashes. Splitting into at most two parts keeps
                // later colons in the description, e.g. "- Note: a: b" gives name "Note" and
                // description "a: b". A line without a colon gives an empty name.
                p = p.TrimStart(' ', '-');
                string[] parts = p.Split(new[] { ':' }, 2);
                if (parts.Length > 1)
                    return new ChangeLogEntry(parts[0].Trim(), parts[1].Trim());
                return new ChangeLogEntry("", p.Trim());
            }
        }
    }
}
