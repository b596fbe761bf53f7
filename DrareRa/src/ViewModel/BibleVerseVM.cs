using CommunityToolkit.Mvvm.ComponentModel;
using DrareRa.Core.Extensions;
using System.Windows;

namespace DrareRa.ViewModel {
    /// <summary>
    /// ViewModel for the data of a single Bible verse
    /// </summary>
    public class BibleVerseVM : ObservableObject {

        #region member variables

        /// <summary>
        /// The constructor assigns these through their properties, so text is never null once
        /// construction finishes.
        /// </summary>
        private string book;
        private int chapter;
        private int verse;
        private string text;
        private bool isSelected;

        #endregion

        #region properties

        public string Book {
            get { return book; }
            set {
                if (book != value) {
                    book = value;
                    OnPropertyChanged();
                }
            }
        }

        public int Chapter {
            get { return chapter; }
            set {
                if (chapter != value) {
                    chapter = value;
                    OnPropertyChanged();
                }
            }
        }

        public int Verse {
            get { return verse; }
            set {
                if (verse != value) {
                    verse = value;
                    OnPropertyChanged();
                }
            }
        }

        public string Text {
            get { return text; }
            set {
                if (text != value) {
                    text = value;
                    OnPropertyChanged();
                    // This raises the notification for TextTrimmed as well, because that property
                    // is derived from text and has no setter of its own.
                    OnPropertyChanged("TextTrimmed");
                }
            }
        }
        public string TextTrimmed {
            get {
                // The line feed (that indicates a new paragraph) can't be in the middle of the text but it might be at the end of the text and should be trimmed.
                return text.Trim('\r', '\n');
            }
        }

        public bool IsSelected {
            get { return isSelected; }
            set {
                if (isSelected != value) {
                    isSelected = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        public BibleVerseVM() {
            this.Book = "";
            this.Chapter = 0;
            this.Verse = 0;
            this.Text = "";
            this.IsSelected = false;
        }

        public override string ToString() {
            // The verse number goes in front of the first non-whitespace character, so any leading
            // whitespace is kept. For example, " In the" with verse 3 becomes " 3 In the". If the
            // text is empty or all whitespace, the verse number goes at the end.
            int index = Text.IndexOf(c => !char.IsWhiteSpace(c));
            return Text.Insert(index < 0 ? Text.Length : index, Verse.ToString() + " ");
        }

        public string ToString(bool showNum) {
            if (showNum) return ToString();
            else
                return Text;
        }

        /// <summary>
        /// Two verses are equal when book, chapter and verse match. Text and selection are ignored.
        /// Subclasses never compare equal because the types must match exactly.
        /// </summary>
        public override bool Equals(object obj) {
            if (obj == null || obj.GetType() != typeof(BibleVerseVM)) return false;

            BibleVerseVM verse = (BibleVerseVM)obj;
            return this.Book == verse.Book && this.Chapter == verse.Chapter && this.Verse == verse.Verse;
        }


    }

}
