/*
 * Pairs a line's LineType with the SongVerseTypes value of the verse it sits in; the one-argument
 * constructor assumes SongVerseTypes.Verse.
 */
using System;

namespace DrareRa.DataStructures.Database.Songs
{
    public struct LineDescriptor
    {
        public SongVerseTypes VerseType { get; set; }
        public LineType Type { get; set; }

        public LineDescriptor(LineType type)
        {
            VerseType = SongVerseTypes.Verse;
            Type = type;
        }

        public LineDescriptor(LineType type, SongVerseTypes verseType)
        {
            VerseType = verseType;
            Type = type;
        }
    }
}
