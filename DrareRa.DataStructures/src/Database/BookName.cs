/*
 * Names the books of the Bible in canonical order, one enum member per book, with Description
 * attributes that hold display names for the numbered books.
 */
using System.ComponentModel;

namespace DrareRa.DataStructures.Database;
public enum BookName
{
    /// <summary>
    /// Genesis is 1 and each later member is one more, so Matthew is 40 and Revelation is 66; the
    /// value 0 matches no member, and inserting or reordering members shifts every later value.
    /// </summary>
    Genesis = 1, Exodus, Leviticus, Numbers, Deuteronomy, Joshua, Judges, Ruth,
    /// <summary>
    /// Identifiers can't begin with a digit, so the readable name lives in Description; members
    /// without the attribute have none.
    /// </summary>
    [Description("1 Samuel")]
    _1_Samuel,
    [Description("2 Samuel")]
    _2_Samuel,
    [Description("1 Kings")]
    _1_Kings,
    [Description("2 Kings")]
    _2_Kings,
    [Description("1 Chronicles")]
    _1_Chronicles,
    [Description("2 Chronicles")]
    _2_Chronicles,
    Ezra, Nehemiah, Esther, Job, Psalms, Proverbs, Ecclesiastes, Song_of_Solomon, Isaiah, Jeremiah, Lamentations, Ezekiel,
    Daniel, Hosea, Joel, Amos, Obadiah, Jonah, Micah, Nahum, Habakkuk, Zephaniah, Haggai, Zechariah, Malachi, Matthew,
    Mark, Luke, John, Acts, Romans,
    [Description("1 Corinthians")]
    _1_Corinthians,
    [Description("2 Corinthians")]
    _2_Corinthians,
    Galatians, Ephesians, Philippians, Colossians,
    [Description("1 Thessalonians")]
    _1_Thessalonians,
    [Description("2 Thessalonians")]
    _2_Thessalonians,
    [Description("1 Timothy")]
    _1_Timothy,
    [Description("2 Timothy")]
    _2_Timothy,
    Titus, Philemon, Hebrew, James,
    [Description("1 Peter")]
    _1_Peter,
    [Description("2 Peter")]
    _2_Peter,
    [Description("1 John")]
    _1_John,
    [Description("2 John")]
    _2_John,
    [Description("3 John")]
    _3_John,
    Jude, Revelation
}
