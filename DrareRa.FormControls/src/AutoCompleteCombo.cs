using System;
using System.Linq;
using System.Windows.Forms;

namespace DrareRa.FormControls
{
    /// <summary>
    /// Provides auto completion functionality for the standard combo box control. The
    /// auto completion works for multi-column combo box controls as well.
    /// 
    /// This is a drop in replacementfor the standard .Net combo box control and is
    /// implemented as a optimized version of the ComboBox control.
    /// 
    /// The combo box will auto-complete with items from the list as the user
    /// types. It will automatically drop down the list as needed. Type a partial
    /// string, see it complete, and then backspace over the completed text. Cool!
    /// 
    /// This control is just like the normal combobox, except that when the user 
    /// leaves the control, the text is selected from the list. If the text doesn't 
    /// exist in the list, it is left as is.
    /// Note: This implementation doesn't work on selection mode.
    /// 
    /// How to use: Add the .cs file to your project and initialize the following properties 
    /// in the form constructor
    ///      myAutoCompleteCombo.ValueMember = "ValueFieldName";
    ///      myAutoCompleteCombo.DisplayMember = "DisplayFieldName";
    ///      myAutoCompleteCombo.DataSource = MyDataSourceObj;
    /// 
    /// </summary> 
    public class AutoCompleteCombo : ComboBox
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public AutoCompleteCombo()
            : base()
        {

        }

        /// <summary>
        /// Overrides the OnLeave function and attempts to match the text on the combo box to an
        /// item in the list. If it's not in the list, it will not be treated in any special way
        /// and the text will be left as is.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLeave(EventArgs e)
        {
            int index = FindStringExact( this.Text); // See if we find what the user typed.
            if (index >= 0)
                SelectedIndex = index;
            base.OnLeave(e);
        }

        /// <summary>
        /// Called upon Key Up event.
        /// </summary>
        /// <param name="e"></param> 
        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Navigation and editing keys must not re-run completion, otherwise backspacing over
            // completed text would complete it again at once.
            switch (e.KeyCode)
            {
                case Keys.Left:        // Use has moved the caret, or pressed tab.
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                case Keys.Tab:
                case Keys.Delete:
                case Keys.Back:       // Back space was pressed
                    {
                        e.Handled = true;   // Nothing to do.
                        return;
                    }

                // Return commits the first item whose text starts with what was typed and closes
                // the list; with no match the text stays as typed.
                case Keys.Return:    // If Return key pressed, search exact match and select the item in the list.
                    {
                        e.Handled = true;
                        string text = Text;
                        int index = FindString(text);

                        if (index >= 0)
                        {
                            SelectedIndex = index;
                            DroppedDown = false;
                        }
                        return;
                    }
            }

            // Any other key completes from the first item that starts with the typed text; with no
            // match the text is left alone.
            string s = Text; // The text value typed in the combo
            int i = FindString(s);  // FindString looks for words that start with the s
            if (i >= 0)             // found a match
            {
                object matchedValue = Items[i];
                // Selecting the item replaces Text with the item's full text, so the typed string
                // is saved first to place the caret below.
                SelectedIndex = i;  // Show the drop down with the best match selected
                DroppedDown = true; // Inserted text will be highlighted
                Text = GetItemText(matchedValue); // Show the item's full text
                // The caret goes right after the typed characters and the completed rest is
                // highlighted, so the next keystroke overwrites it.
                SelectionStart = s.Length; // and move the caret to the end, and highlight what we didn't type
                SelectionLength = Text.Length - s.Length;
            }
        }
    }
}
