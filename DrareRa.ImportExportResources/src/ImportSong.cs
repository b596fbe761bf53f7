/*
 * Collapses a song's repeated verses. Each verse is compared with the distinct verses kept so far:
 * a duplicate adds only a reference to the matching verse in the verse order, while a new verse is
 * numbered within its type and kept. A second pass resets the number to 0 for any type that ended
 * with a single distinct verse. The distinct verses and the order are then written back into the
 * same Song object, which is returned.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DrareRa.DataStructures;
using DrareRa.Resources;

namespace DrareRa.ImportExportResources
{
    public class ImportSong
    {
        // Checks for duplicate verses
        public static Song OrderVerses(Song song)
        {
            // Per-type counters for numbering distinct verses; a verse whose type is not one of
            // these five keys would make the indexer in the numbering step throw.
            Dictionary<Song.VerseTypes, int> numbers = new Dictionary<Song.VerseTypes, int>();
            numbers.Add(Song.VerseTypes.Chorus, 0);
            numbers.Add(Song.VerseTypes.Verse, 0);
            numbers.Add(Song.VerseTypes.Bridge, 0);
            numbers.Add(Song.VerseTypes.Intro, 0);
            numbers.Add(Song.VerseTypes.Instrumental, 0);
            List<Song.Verse> verses = song.GetAllVerses();
            List<Song.Verse> newVerses = new List<Song.Verse>();
            List<string> verseOrder = new List<string>();
            bool foundV = false;

            for(int i = 0; i < verses.Count; i++)
            {
                foundV = false;
                int j;
                for (j = 0; j < newVerses.Count; j++)
                {
                    // Two verses match only if their type and line count agree and, for every
                    // line, the count, type and content of its parts agree too; foundV is set up
                    // front and cleared on the first difference.
                    if (verses[i].Type == newVerses[j].Type && verses[i].Lines.Count == newVerses[j].Lines.Count)
                    {
                        foundV = true;
                        for (int l = 0; l < verses[i].Lines.Count; l++)
                        {
                            if (verses[i].Lines[l].Lines.Count == newVerses[j].Lines[l].Lines.Count)
                            {
                                for (int k = 0; k < verses[i].Lines[l].Lines.Count; k++)
                                {
                                    if (verses[i].Lines[l].Lines[k].Type != newVerses[j].Lines[l].Lines[k].Type || verses[i].Lines[l].Lines[k].Content != newVerses[j].Lines[l].Lines[k].Content)
                                    {
                                        foundV = false;
                                        break;
                                    }
                                }
                                if (foundV == true)
                                {
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else
                            {
                                foundV = false;
                                break;
                            }
                        }
                    }
                    // Stopping here leaves j on the matching kept verse, which the order step
                    // reads; with no match j ends at newVerses.Count and is not read.
                    if (foundV == true)
                    {
                        break;
                    }
                }
                if (foundV == true)
                {
                    verseOrder.Add(newVerses[j].Name);
                }
                else
                {
                    // Example: Verse X, Chorus Y, Verse Z, Chorus Y give numbers 1, 1, 2 and an
                    // order naming V1, C1, V2, C1.
                    verses[i].Number = ++numbers[verses[i].Type];
                    verseOrder.Add(verses[i].Name);
                    newVerses.Add(verses[i]);
                }
            }
            foreach (KeyValuePair<Song.VerseTypes, int> num in numbers)
            {
                // A type with exactly one distinct verse gets number 0. Its old name is captured
                // first so that every order entry holding it can be swapped for the name read
                // after the reset.
                if (num.Value == 1)
                {
                    for (int l = 0; l < newVerses.Count; l++)
                    {
                        if (newVerses[l].Type == num.Key)
                        {
                            string name = newVerses[l].Name;
                            newVerses[l].Number = 0;
                            while (verseOrder.Contains(name))
                            {
                                verseOrder[verseOrder.IndexOf(name)] = newVerses[l].Name;
                            }
                            break;
                        }
                    }
                }
            }
            // The passed-in song itself is modified, not a copy.
            song.SetWords(newVerses);
            song.VerseOrder = verseOrder;
            return song;
        }
    }
}
