/*
 * Adds a fixed Cut/Copy/Paste/Undo context menu to the WPF RichTextBox. When spell checking is on,
 * it also puts a block of spelling entries at the top of that menu each time the menu opens. The
 * entries come from the SpellingError at the caret, and their click handlers look that error up
 * again at the caret before replacing, ignoring or adding the word to the shared dictionary. The
 * addedSuggestions counter is the only record of how many entries sit at the top, so both opening
 * and closing use it to strip them. Custom dictionaries come from the application-wide
 * SpellCheckHandler and are reapplied whenever it raises DictionariesUpdated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using DrareRa.Model;
using DrareRa.ViewModel;

namespace DrareRa.Controls;

public class FWRichTextBox : RichTextBox
{
    /// <summary>
    /// Number of spelling entries currently inserted at indices 0..n-1 of ContextMenu; the four
    /// standard items always follow them.
    /// </summary>
    private int addedSuggestions;

    public FWRichTextBox()
    {
        // In the designer the constructor stops here, so no dictionary hookup and no context menu
        // exist there.
        if (BaseViewModel.IsInDesignModeStatic)
        {
            return;
        }

        // A weak subscription, so the long-lived shared handler does not keep this control alive
        // after it leaves the UI.
        WeakEventManager<SpellCheckHandler, EventArgs>.AddHandler(DrareRaApp.Model.SpellCheckHandler, "DictionariesUpdated", OnDictionariesUpdated);
        DrareRaApp.Model.SpellCheckHandler.SetCustomDictionaries(SpellCheck);

        // These four items are the permanent part of the menu; spelling entries are later inserted
        // in front of them.
        ContextMenu = new ContextMenu();

        Image cutIcon = new Image();
        cutIcon.SetResourceReference(Image.SourceProperty, "Image.CutIcon");
        MenuItem cutItem = new MenuItem { Header = DrareRa.Languages.LangStrings.TextContextMenu_Cut, Icon = cutIcon, InputGestureText = "Ctrl+X", Command = ApplicationCommands.Cut };
        ContextMenu.Items.Add(cutItem);

        Image copyIcon = new Image();
        copyIcon.SetResourceReference(Image.SourceProperty, "Image.CopyIcon");
        MenuItem copyItem = new MenuItem { Header = DrareRa.Languages.LangStrings.TextContextMenu_Copy, Icon = copyIcon, InputGestureText = "Ctrl+C", Command = ApplicationCommands.Copy };
        ContextMenu.Items.Add(copyItem);

        Image pasteIcon = new Image();
        pasteIcon.SetResourceReference(Image.SourceProperty, "Image.PasteIcon");
        MenuItem pasteItem = new MenuItem { Header = DrareRa.Languages.LangStrings.TextContextMenu_Paste, Icon = pasteIcon, InputGestureText = "Ctrl+V", Command = ApplicationCommands.Paste };
        ContextMenu.Items.Add(pasteItem);

        Image undoIcon = new Image();
        undoIcon.SetResourceReference(Image.SourceProperty, "Image.UndoIcon");
        MenuItem undoItem = new MenuItem { Header = DrareRa.Languages.LangStrings.TextContextMenu_Undo, Icon = undoIcon, Command = ApplicationCommands.Undo };
        ContextMenu.Items.Add(undoItem);
    }

    private void OnDictionariesUpdated(object sender, EventArgs e)
    {
        DrareRaApp.Model.SpellCheckHandler.SetCustomDictionaries(SpellCheck);
    }

    protected override void OnContextMenuOpening(ContextMenuEventArgs e)
    {
        base.OnContextMenuOpening(e);

        // Clears leftovers from an earlier opening; removing at the decremented count takes
        // entries off from the last one back to index 0.
        while (addedSuggestions > 0)
        {
            ContextMenu.Items.RemoveAt(--addedSuggestions);
        }

        if (SpellCheck.IsEnabled)
        {
            SpellingError? error = GetSpellingError();
            if (error is not null)
            {
                IEnumerable<string>? suggestions = error.Suggestions;
                if (suggestions is not null)
                {
                    if (suggestions.Count() > 0)
                    {
                        foreach (string sug in suggestions)
                        {
                            MenuItem item = new MenuItem { Header = sug };
                            item.Click += spellingSuggestion_Click;
                            ContextMenu.Items.Insert(addedSuggestions++, item);
                            // The counter is checked after each insert, so at most six suggestions
                            // are shown: the sixth raises it to 6, which exceeds 5.
                            if (addedSuggestions > 5)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        // With an empty suggestion list, a click-less placeholder still occupies
                        // one counted slot.
                        ContextMenu.Items.Insert(addedSuggestions++, new MenuItem { Header = "(No suggestions)" });
                    }


                    // always add option to ignore

                    ContextMenu.Items.Insert(addedSuggestions++, new Separator());
                    // Whenever Suggestions is not null, Ignore All and Add to Dictionary are added
                    // between separators; every insert advances the counter so the close handler
                    // removes them too.
                    MenuItem ignoreItem = new MenuItem { Header = DrareRa.Languages.SpellChecker.IgnoreAll };
                    ignoreItem.Click += spellingIgnore_Click;
                    ContextMenu.Items.Insert(addedSuggestions++, ignoreItem);
                    MenuItem dictionaryItem = new MenuItem { Header = DrareRa.Languages.SpellChecker.AddToDictionary };
                    dictionaryItem.Click += spellingAddDictionary_Click;
                    ContextMenu.Items.Insert(addedSuggestions++, dictionaryItem);

                    ContextMenu.Items.Insert(addedSuggestions++, new Separator());
                }
            }
        }
    }

    private void spellingSuggestion_Click(object sender, RoutedEventArgs e)
    {
        if (SpellCheck.IsEnabled)
        {
            SpellingError? error = GetSpellingError();
            if (error is not null)
            {
                TextRange? range = GetSpellingErrorRange();
                if (range is not null)
                {
                    // Overwriting the range's text replaces the misspelled word at the caret with
                    // the clicked suggestion's header.
                    range.Text = ((MenuItem)sender).Header.ToString();
                }
            }
        }
    }

    private void spellingIgnore_Click(object sender, RoutedEventArgs e)
    {
        if (SpellCheck.IsEnabled)
        {
            SpellingError? error = GetSpellingError();
            if (error is not null)
            {
                // Asks WPF to stop flagging every occurrence of this word in the control.
                error.IgnoreAll();
            }
        }
    }

    private void spellingAddDictionary_Click(object sender, RoutedEventArgs e)
    {
        if (SpellCheck.IsEnabled)
        {
            SpellingError? error = GetSpellingError();
            if (error is not null)
            {
                TextRange? word = GetSpellingErrorRange();
                // Hands the misspelled word's text to the shared handler; if no error range is
                // found at the caret, the argument is null.
                DrareRaApp.Model.SpellCheckHandler.AddToDictionary(word?.Text);
            }
        }
    }

    /// <summary>
    /// Looks up the error at the caret; returns null when there is no position or no spelling error
    /// there.
    /// </summary>
    public SpellingError? GetSpellingError()
    {
        TextPointer? start = FindClosestCharacterInCurrentWord();

        if (start is not null)
        {
            return GetSpellingError(start);
        }

        return null;
    }

    private TextRange? GetSpellingErrorRange()
    {
        TextPointer? start = FindClosestCharacterInCurrentWord();

        if (start is not null)
        {
            return GetSpellingErrorRange(start);
        }

        return null;
    }

    /// <summary>
    /// Returns the caret position; every spelling lookup in this class goes through here, so they
    /// all act on the word at the caret.
    /// </summary>
    private TextPointer? FindClosestCharacterInCurrentWord()
    {
        return CaretPosition;
    }

    protected override void OnContextMenuClosing(ContextMenuEventArgs e)
    {
        base.OnContextMenuClosing(e);
        // Removes the spelling entries when the menu closes, so the next opening starts again from
        // the four standard items.
        while (addedSuggestions > 0)
        {
            ContextMenu.Items.RemoveAt(--addedSuggestions);
        }
    }
}
