/*
 * Holds one Bible verse as an observable, bindable object: book, chapter, verse number, text and a
 * selection flag, with the toolkit generating the public properties from the fields. Equality and
 * hashing use book, chapter and verse only, so two instances with different text or selection
 * still compare equal.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using DrareRa.Core.Extensions;
using Newtonsoft.Json;
using System;

namespace DrareRa.DataStructures
{
    public partial class BibleVerseDTO : ObservableObject
    {
        [ObservableProperty]
        string book;
        [ObservableProperty]
        int chapter;
        [ObservableProperty]
        int verse;
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(TextTrimmed))]
        string text;
        public string TextTrimmed
        {
            // Strips only carriage returns and line feeds from both ends, keeping spaces; a null
            // Text yields an empty string.
            get => Text?.Trim('\r', '\n') ?? "";
        }
        [ObservableProperty]
        bool isSelected;

        public BibleVerseDTO()
        {
            Book = "";
            Chapter = 0;
            Verse = 0;
            Text = "";
            IsSelected = false;
        }

        public override string ToString()
        {
            // Puts the verse number before the first non-whitespace character, so leading
            // indentation is kept; e.g. "  In the beginning" with Verse 1 becomes "  1 In the
            // beginning". Empty or all-whitespace text gets the number at its end.
            int index = Text.IndexOf(c => !char.IsWhiteSpace(c));
            return Text.Insert(index < 0 ? Text.Length : index, Verse.ToString() + " ");
        }
        /// <summary>
        /// With showNum false the raw Text is returned, including any leading or trailing line
        /// breaks.
        /// </summary>
        public string ToString(bool showNum)
        {
            if (showNum)
                return ToString();
            else
                return Text;
        }
        public override bool Equals(object obj)
        {
            // Requires the exact runtime type, so a subclass instance never equals a
            // BibleVerseDTO.
            if (obj == null || obj.GetType() != typeof(BibleVerseDTO))
                return false;
            BibleVerseDTO other = (BibleVerseDTO) obj;
            return Book == other.Book && Chapter == other.Chapter && Verse == other.Verse;
        }
        public override int GetHashCode()
        {
            return HashCode.Combine(Book, Chapter, Verse);
        }
    }
}
