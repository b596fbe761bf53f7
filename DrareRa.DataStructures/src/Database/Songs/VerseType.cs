/*
 * Declares verse kinds, line kinds and author roles, each with a type converter except LineType.
 */
using DrareRa.Core;
using System.ComponentModel;

namespace DrareRa.DataStructures.Database.Songs
{
    /// <summary>
    /// enum for each verse type
    /// </summary>
    [TypeConverter(typeof(SongVerseTypesConverter))]
    public enum SongVerseTypes
    {
        /// <summary>
        /// VerseDescriptor prints these member names or their first letters and parses only V, C,
        /// B, E and P, so renaming or adding members changes those forms.
        /// </summary>
        [ResourceEnum("Verse")]
        Verse,
        [ResourceEnum("Chorus")]
        Chorus,
        [ResourceEnum("PreChorus")]
        PreChorus,
        [ResourceEnum("Bridge")]
        Bridge,
        [ResourceEnum("Ending")]
        Ending
    }

    public enum LineType
    {
        Header,
        Content,
        Blank
    }

    /// <summary>
    /// enum for roles when creating songs (author/translator/music/words ect)
    /// </summary>
    [TypeConverter(typeof(SongAuthorTypeConverter))]
    public enum SongAuthorType
    {
        [ResourceEnum("General")]
        General,
        [ResourceEnum("Words")]
        Words,
        [ResourceEnum("Music")]
        Music,
        [ResourceEnum("Translation")]
        Translation
    }
}
