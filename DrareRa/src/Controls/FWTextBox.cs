/*
 * Adds the same standard context menu and caret-based spelling entries to a WPF TextBox, but works
 * with character indices rather than text pointers. Each time the menu opens, entries built from
 * the SpellingError at CaretIndex are inserted at the top and counted in spellCheckMenuItems,
 * which opening and closing both use to remove them again. The suggestion handler finds the
 * error's start and length, selects that span and overwrites it; the dictionary handler cuts the
 * same span out of Text. It also registers a string dependency property Cue and reapplies the
 * shared SpellCheckHandler's custom dictionaries whenever they change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DrareRa.Model;
using System.Windows.Input;

namespace DrareRa.Controls;

public class FWTextBox : TextBox
{
    /// <summary>
    /// Stored in the dependency property system so XAML can bind or style it; no code in this class
    /// reads it.
    /// </summary>
    public static DependencyProperty CueProperty = DependencyProperty.Register("Cue", typeof(string), typeof(FWTextBox));

    public string Cue
    {
        get { return (string)GetValue(CueProperty); }
        set { SetValue(CueProperty, value); }
    }

    public FWTextBox()
    {
        // In the designer the constructor returns early, leaving no dictionary subscription and no
        // context menu.
        if (DesignerProperties.GetIsInDesignMode(this))
        {
            return;
        }

        // A weak subscription, so the shared handler does not keep this text box alive.
        WeakEventManager<SpellCheckHandler, EventArgs>.AddHandler(DrareRaApp.Model.SpellCheckHandler, "DictionariesUpdated", OnDictionariesUpdated);
        DrareRaApp.Model.SpellCheckHandler.SetCustomDictionaries(SpellCheck);
        populateContextMenu();
    }

    /// <summary>
    /// Builds the four permanent items; spelling entries are later inserted before them at index 0
    /// onward.
    /// </summary>
    private void populateContextMenu()
    {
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

    /// <summary>
    /// How many spelling entries currently sit at the top of ContextMenu; it must match exactly, or
    /// the removal loops would delete standard items or leave stale ones.
    /// </summary>
    private int spellCheckMenuItems;

    protected override void OnContextMenuOpening(ContextMenuEventArgs e)
    {
        base.OnContextMenuOpening(e);

        // Removing at the decremented count deletes entries from the last one back to index 0.
        while (spellCheckMenuItems > 0)
        {
            ContextMenu.Items.RemoveAt(--spellCheckMenuItems);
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
                            ContextMenu.Items.Insert(spellCheckMenuItems++, item);
                            // The check follows the insert, so at most six suggestions appear: the
                            // sixth raises the count to 6, which exceeds 5.
                            if (spellCheckMenuItems > 5) { break; }
                        }
                    }
                    else
                    {
                        // A localized placeholder without a click handler, shown when the
                        // suggestion list is empty.
                        MenuItem item = new MenuItem { Header = "(" + DrareRa.Languages.SpellChecker.NoSuggestions + ")" };
                        ContextMenu.Items.Insert(spellCheckMenuItems++, item);
                    }


                    // always add option to ignore
                    MenuItem ignoreItem = new MenuItem { Header = DrareRa.Languages.SpellChecker.IgnoreAll };
                    ignoreItem.Click += spellingIgnore_Click;
                    MenuItem dictionaryItem = new MenuItem { Header = DrareRa.Languages.SpellChecker.AddToDictionary };
                    dictionaryItem.Click += spellingAddDictionary_Click;
                    // Here Ignore All and Add to Dictionary each sit between separators, five
                    // counted inserts in all, added whenever Suggestions is not null.
                    ContextMenu.Items.Insert(spellCheckMenuItems++, new Separator());
                    ContextMenu.Items.Insert(spellCheckMenuItems++, ignoreItem);
                    ContextMenu.Items.Insert(spellCheckMenuItems++, new Separator());
                    ContextMenu.Items.Insert(spellCheckMenuItems++, dictionaryItem);

                    ContextMenu.Items.Insert(spellCheckMenuItems++, new Separator());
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
                // The error's start and length are taken from the caret index, so the span
                // selected is the whole flagged word, not just the part before the caret.
                int start = GetSpellingErrorStart();

                SelectionStart = start;
                SelectionLength = GetSpellingErrorLength();

                string replacement = ((MenuItem)sender).Header.ToString()!;
                SelectedText = replacement;

                // Puts the caret right after the inserted word. For example, if the error starts
                // at 4 and the replacement is "house", the caret goes to 9.
                Select(start + replacement.Length, 0);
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
                // Asks WPF to stop flagging every occurrence of this word in the text box.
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
                int start = GetSpellingErrorStart();
                int length = GetSpellingErrorLength();
                // Extracts the flagged word from Text by its start and length, then hands it to
                // the shared handler.
                DrareRaApp.Model.SpellCheckHandler.AddToDictionary(Text.Substring(start, length));
            }
        }
    }

    /// <summary>
    /// Returns null when the caret index is negative or no spelling error lies at it.
    /// </summary>
    public SpellingError? GetSpellingError()
    {
        int index = FindClosestCharacterInCurrentWord();
        if (index >= 0)
        {
            return GetSpellingError(index);
        }

        return null;
    }

    /// <summary>
    /// Returns -1 when the caret index is negative; otherwise the length comes from the base
    /// TextBox lookup.
    /// </summary>
    private int GetSpellingErrorLength()
    {
        int index = FindClosestCharacterInCurrentWord();
        if (index >= 0)
        {
            return GetSpellingErrorLength(index);
        }

        return -1;
    }

    private int GetSpellingErrorStart()
    {
        int index = FindClosestCharacterInCurrentWord();
        if (index >= 0)
        {
            return GetSpellingErrorStart(index);
        }

        return -1;
    }

    private int FindClosestCharacterInCurrentWord()
    {
        // Every spelling lookup in this class goes through here, so all of them act on the word at
        // CaretIndex.
        return CaretIndex;
    }

    protected override void OnContextMenuClosing(ContextMenuEventArgs e)
    {
        base.OnContextMenuClosing(e);
        // Strips the spelling entries on close, so the menu falls back to its four standard items.
        while (spellCheckMenuItems > 0)
        {
            ContextMenu.Items.RemoveAt(--spellCheckMenuItems);
        }
    }
}
