/*
 * These are the style editing and go-live handlers of the basic tabbed main form. Any change in a
 * style editor first makes sure the current service item has a style, then copies the editor's
 * values into it and rebuilds the preview screen. The preview is built by BuildDisplaySettings
 * from the editors and from the display list that matches the item's type. When the user sends the
 * preview live, the chosen transition is applied to the final screens, and every display list
 * except the one for the item's type drops its live marker. The style buttons write the current
 * item's style to the saved defaults or to every item of the same type, and then reselect the item
 * so the editors reload.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using FormControls;
using DrareRa.DataStructures;
using DrareRa.DataStructures.Bible;
using DrareRa.FormControls;
using DrareRa.FormControls.Explorers;
using DrareRa.ScreenController;
using DrareRa.ServiceItemDisplay;
using DrareRa.StyleEditors;
using DrareRa.StyleEditors.Advanced;
using Microsoft.WindowsAPICodePack.Dialogs;
using Point = System.Drawing.Point;
using Style = DrareRa.DataStructures.Style;
using TabControl = System.Windows.Forms.TabControl;
using TabPage = System.Windows.Forms.TabPage;
using TransitionEditor = DrareRa.StyleEditors.TransitionEditor;


namespace DrareRa
{
/// <summary>
/// A basic view for use as an alternative to MVCView when the screen resolution does not allow the
/// pop-up windows to fit properly. The basis is that all window-based information is swapped out
/// in favor of tabbed windows.
/// </summary>
public partial class MVCViewBasic : Form
{
    /// <summary>
    /// Creates a style for the current item only when it has none yet, so handlers can cast and
    /// write into currentItem.Style right after this call. The new style is filled from whichever
    /// editors apply to the type. Text types take the text editor's font and their advanced
    /// options, image and video take the media editor plus their advanced options, time takes only
    /// a font, and stream takes only media settings. An existing style is left untouched, so
    /// repeated calls from every change handler don't overwrite earlier edits.
    /// </summary>
    private void SetNewStyle()
    {
        if (this.currentItem != null && this.currentItem.Style == null)
        {
            switch (this.currentItem.Type)
            {
                case ServiceItemTypes.Song:
                    var newSongStyle = new SongStyle();
                    newSongStyle.Font = this.textForegroundEditor_text.GetTextSettings();
                    newSongStyle = this.advancedSongOptions1.GetSettings(newSongStyle);                    
                    this.currentItem.Style = newSongStyle;
                    break;
                case ServiceItemTypes.Bible:
                    var newBibleStyle = new BibleStyle();
                    newBibleStyle.Font = this.textForegroundEditor_text.GetTextSettings();
                    newBibleStyle = this.advancedBibleOptions1.GetSettings(newBibleStyle);
                    this.currentItem.Style = newBibleStyle;
                    break;
                case ServiceItemTypes.Note:
                    var newNoteStyle = new NoteStyle();
                    newNoteStyle.Font = this.textForegroundEditor_text.GetTextSettings();                    
                    newNoteStyle = this.advancedNoteOptions1.GetSettings(newNoteStyle);
                    this.currentItem.Style = newNoteStyle;
                    break;

                case ServiceItemTypes.Image:
                    var newImageStyle = new ImageStyle();                    
                    // The media editor returns a general style, so the `as` cast restores the
                    // concrete type before it goes to the advanced image options.
                    newImageStyle = this.mediaForegroundEditor.GetSettings(newImageStyle) as ImageStyle;
                    newImageStyle = this.advancedImageOptions1.GetSettings(newImageStyle);                    
                    this.currentItem.Style = newImageStyle;
                    break;
                case ServiceItemTypes.Video:
                    var newVideoStyle = new VideoStyle();
                    newVideoStyle = this.mediaForegroundEditor.GetSettings(newVideoStyle) as VideoStyle;
                    newVideoStyle = this.advancedVideoOptions1.GetSettings(newVideoStyle);                    
                    this.currentItem.Style = newVideoStyle;
                    break;
                case ServiceItemTypes.Time:
                    var newTimeStyle = new TimeStyle();
                    newTimeStyle.Font = this.textForegroundEditor_text.GetTextSettings();
                    this.currentItem.Style = newTimeStyle;
                    break;
                case ServiceItemTypes.Stream:
                    var newStreamStyle = new StreamStyle();
                    newStreamStyle = this.mediaForegroundEditor.GetSettings(newStreamStyle) as StreamStyle;
                    this.currentItem.Style = newStreamStyle;                    
                    break;
                case ServiceItemTypes.Section:
                    // Sections and PowerPoint items get a plain Style, which carries only the
                    // margins and background set below.
                    this.currentItem.Style = new Style();
                    break;
                case ServiceItemTypes.PowerPoint:
                    this.currentItem.Style = new Style();
                    break;
            }
            // Margins and background are set after the switch, so that every type handled above
            // gets them without repeating the code in each case.
            this.currentItem.Style.Margins = this.marginSettings_foreStyle.GetMargin();
            this.currentItem.Style.Background = this.backgroundEditor_style.GetSettings();
        }
    }

    #region Preview Options Changed
    /// <summary>
    /// Every change handler in this region follows one order: ensure a style exists, overwrite the
    /// relevant part from its editor, rebuild the preview, then return focus. If the SetNewStyle
    /// call came later, the cast or property write that follows it would meet a null style for an
    /// item that has never been edited.
    /// </summary>
    private void marginSettings_foreStyle_MarginsChanged(object sender, EventArgs e)
    {
        this.SetNewStyle();
        if (this.currentItem != null)
        {                     
            this.currentItem.Style.Margins = this.marginSettings_foreStyle.GetMargin();
        }
        this.RebuildPreviewDisplaySettings(sender, e);
        this.SetFocusToCenter();
    }

    /// <summary>
    /// The `as TextStyle` cast works because SetNewStyle gives song, Bible, note and time items a
    /// text-based style.
    /// </summary>
    private void textForegroundEditor_text_styleChanged(object sender, EventArgs e)
    {
        this.SetNewStyle();
        if (this.currentItem != null)
        {            
            (this.currentItem.Style as TextStyle).Font = this.textForegroundEditor_text.GetTextSettings();
        }
        this.RebuildPreviewDisplaySettings(sender, e);
        this.SetFocusToCenter();
    }

    /// <summary>
    /// The media editor's GetSettings returns a new or updated style object, and that result is
    /// stored back as the item's style rather than being changed in place.
    /// </summary>
    private void mediaForegroundEditor_styleChanged(object sender, EventArgs e)
    {
        this.SetNewStyle();
        if (this.currentItem != null)
        {            
            this.currentItem.Style = this.mediaForegroundEditor.GetSettings(this.currentItem.Style as MediaStyle);            
        }
        this.RebuildPreviewDisplaySettings(sender, e);
        this.SetFocusToCenter();
    }

    private void backgroundEditor_style_styleChanged(object sender, EventArgs e)
    {
        this.SetNewStyle();
        if (this.currentItem != null)
        {            
            this.currentItem.Style.Background = this.backgroundEditor_style.GetSettings();
        }
        this.RebuildPreviewDisplaySettings(sender, e);
        this.SetFocusToCenter();
    }

    private void advancedSongOptions1_SettingsChanged(object sender, EventArgs e)
    {
        this.SetNewStyle();
        if (this.currentItem != null)
        {
            this.currentItem.Style =
                this.advancedSongOptions1.GetSettings(this.currentItem.Style as SongStyle);
        }
        this.RebuildPreviewDisplaySettings(sender, e);
        this.SetFocusToCenter();
    }       

    /// <summary>
    /// A change of Bible in the advanced options also reloads the verse list. It uses the database
    /// entry named by the style's BibleToUse and the VerseNums flag, so the verses shown match the
    /// translation the style now names.
    /// </summary>
    private void advancedBibleOptions1_BibleChanged(object sender, EventArgs e)
    {
        this.SetNewStyle();
        if (this.currentItem != null)
        {
            this.currentItem.Style =
                this.advancedBibleOptions1.GetSettings(this.currentItem.Style as BibleStyle);
        }        
        // The Bible display is reloaded from the style that was just stored. No preview rebuild
        // happens here, unlike in the other handlers.
        this.bibleVerseDisplay1.ChangeBible(
               this.Model.bibleDatabase[(this.currentItem.Style as BibleStyle).BibleToUse],
               (this.currentItem.Style as BibleStyle).VerseNums);
        this.SetFocusToCenter();
    }    

    private void advancedBibleOptions1_SettingsChanged(object sender, EventArgs e)
    {
        this.SetNewStyle();
        if (this.currentItem != null)
        {
            this.currentItem.Style =
                this.advancedBibleOptions1.GetSettings(this.currentItem.Style as BibleStyle);
        }        
        this.RebuildPreviewDisplaySettings(sender, e);
        this.SetFocusToCenter();
    }

    private void advancedNoteOptions1_SettingsChanged(object sender, EventArgs e)
    {
        this.SetNewStyle();
        if (this.currentItem != null)
        {
            this.currentItem.Style = this.advancedNoteOptions1.GetSettings(
              this.currentItem.Style as NoteStyle);
        }
        this.RebuildPreviewDisplaySettings(sender, e);
        this.SetFocusToCenter();
    }

    private void advancedImageOptions1_StyleChanged(object sender, EventArgs e)
    {
        this.SetNewStyle();
        if (this.currentItem != null)
        {
            this.currentItem.Style = this.advancedImageOptions1.GetSettings(
                this.currentItem.Style as ImageStyle);
        }
        this.RebuildPreviewDisplaySettings(sender, e);
        this.SetFocusToCenter();
    }

    private void advancedVideoOptions1_SettingsChanged(object sender, EventArgs e)
    {
        this.SetNewStyle();
        if (this.currentItem != null)
        {
            this.currentItem.Style = this.advancedVideoOptions1.GetSettings(
                this.currentItem.Style as VideoStyle);
        }
        this.RebuildPreviewDisplaySettings(sender, e);
        this.SetFocusToCenter();
    }             

    /// <summary>
    /// Transition settings are not stored on the item. They are read only when going live, through
    /// GetTransitionSettings, so these handlers just restore focus.
    /// </summary>
    private void basicTransitionEditor_SettingsChanged(object sender, EventArgs e)
    {
        this.SetFocusToCenter();
    }

    private void advancedTransitionEditor_SettingsChanged(object sender, EventArgs e)
    {
        this.SetFocusToCenter();
    }
    #endregion

    #region Style Editor Button Actions
    /// <summary>
    /// Saves the current item's style as the default for its type, persists the settings, then
    /// clears the item's own style and reselects the item. The editors then show the newly saved
    /// default. Sections and PowerPoint items have no default slot, so for them the settings are
    /// saved and the style is cleared without any default changing.
    /// </summary>
    private void styleSaveDefault_Click(object sender, EventArgs e)
    {
        // Make the assumption that if a style is not null
        // that the user has edited the style and the values
        // in the style can be saved.
        if (this.currentItem != null && this.currentItem.Style != null)
        {
            switch (this.currentItem.Type)
            {
                case ServiceItemTypes.Song:
                    this.Model.CurrentSettings.DefaultSongStyle = this.currentItem.Style as SongStyle;
                    break;
                case ServiceItemTypes.Bible:
                    this.Model.CurrentSettings.DefaultBibleStyle = this.currentItem.Style as BibleStyle;
                    break;
                case ServiceItemTypes.Note:
                    this.Model.CurrentSettings.DefaultNoteStyle = this.currentItem.Style as NoteStyle;
                    break;
                case ServiceItemTypes.Image:
                    this.Model.CurrentSettings.DefaultImageStyle = this.currentItem.Style as ImageStyle;
                    break;
                case ServiceItemTypes.Video:
                    this.Model.CurrentSettings.DefaultVideoStyle = this.currentItem.Style as VideoStyle;
                    break;
                case ServiceItemTypes.Time:
                    this.Model.CurrentSettings.DefaultTimeStyle = this.currentItem.Style as TimeStyle;
                    break;
                case ServiceItemTypes.Stream:
                    this.Model.CurrentSettings.DefaultStreamStyle = this.currentItem.Style as StreamStyle;
                    break;
            }

            this.Model.SaveSettings();
            this.currentItem.Style = null;
            this.selectItemFromService(sender,
                new ServiceItemEventArgs(this.currentItem));
        }
    }

    /// <summary>
    /// Clearing the style and reselecting the item runs the same selection path as choosing it from
    /// the service list, so the editors are reloaded as they would be for an item without its own
    /// style.
    /// </summary>
    private void btnStyleSetToDefault_Click(object sender, EventArgs e)
    {
        // Inform the current item that it should not use the
        // style it currently has. Also Refresh the display
        // so that it will re-load the default styles into the
        // editors available to the user.
        if (this.currentItem != null)
        {
            this.currentItem.Style = null;
            this.selectItemFromService(sender,
                new ServiceItemEventArgs(this.currentItem));
        }
    }

    /// <summary>
    /// Copies the current item's style to every item in the service list with the same type,
    /// including the current item itself. Each matching item gets its own result from Helper.Clone,
    /// so the items don't share the current item's style object. When the current item has no
    /// style, every matching item is set to null instead. Reselecting the current item afterwards
    /// refreshes the editors and the preview.
    /// </summary>
    private void btnStyleApplyToAll_Click(object sender, EventArgs e)
    {
        if (this.currentItem != null)
        {
            int idx = this.currentItem.Index;

            foreach (ServiceItem item in this.Model.serviceList)
            {
                // If the type matches, apply the style to that item.
                if (item.Type == this.currentItem.Type)
                {
                    if (this.currentItem.Style != null)
                    {
                        item.Style = Helper.Clone(this.currentItem.Style);
                    }
                    else
                    {
                        item.Style = null;
                    }
                }
            }
            this.selectItemFromService(sender,
                new ServiceItemEventArgs(this.currentItem));
        }
    }
    #endregion       

    #region MovePreviewToLive and associated utility functions
    /// <summary>
    /// Sends the preview window's settings and layers live, then removes the live marker from every
    /// display list except the one for the current item's type. For example, a song going live
    /// clears the Bible, image, note, video, time, stream and slide lists but keeps the lyrics
    /// list. The lists must be cleared after goLive, so that only the matching list can still show
    /// something as live.
    /// </summary>
    private void onPreviewApplyTriggered()
    {
        this.goLive(this.previewWindow.GetDisplaySettings(),
            this.previewWindow.GetBackgroundLayers(),
            this.previewWindow.GetForegroundLayers());
        if (this.currentItem != null &&
            this.currentItem.ItemExists)
        {
            switch (this.currentItem.Type)
            {
                case ServiceItemTypes.Song:
                    this.bibleVerseDisplay1.ClearLive();
                    this.imagesDisplayList1.ClearLive();
                    this.quickNoteDisplay1.ClearLive();
                    this.videoControls.ClearPlaying();
                    this.timeDisplay1.ClearLive();
                    this.videoStreamDisplay.ClearPlaying();
                    this.slidesDisplay1.ClearLive();
                    break;
                case ServiceItemTypes.Bible:
                    this.lyricsList1.ClearLive();
                    this.imagesDisplayList1.ClearLive();
                    this.quickNoteDisplay1.ClearLive();
                    this.videoControls.ClearPlaying();
                    this.timeDisplay1.ClearLive();
                    this.videoStreamDisplay.ClearPlaying();
                    this.slidesDisplay1.ClearLive();
                    break;
                case ServiceItemTypes.Note:
                    this.bibleVerseDisplay1.ClearLive();
                    this.lyricsList1.ClearLive();
                    this.imagesDisplayList1.ClearLive();
                    this.videoControls.ClearPlaying();
                    this.timeDisplay1.ClearLive();
                    this.videoStreamDisplay.ClearPlaying();
                    this.slidesDisplay1.ClearLive();
                    break;
                case ServiceItemTypes.Image:
                    this.bibleVerseDisplay1.ClearLive();
                    this.lyricsList1.ClearLive();
                    this.quickNoteDisplay1.ClearLive();
                    this.videoControls.ClearPlaying();
                    this.timeDisplay1.ClearLive();
                    this.videoStreamDisplay.ClearPlaying();
                    this.slidesDisplay1.ClearLive();
                    break;
                case ServiceItemTypes.Time:
                    this.bibleVerseDisplay1.ClearLive();
                    this.lyricsList1.ClearLive();
                    this.imagesDisplayList1.ClearLive();
                    this.quickNoteDisplay1.ClearLive();
                    this.videoControls.ClearPlaying();
                    this.videoStreamDisplay.ClearPlaying();
                    this.slidesDisplay1.ClearLive();
                    break;
                case ServiceItemTypes.Video:
                    this.bibleVerseDisplay1.ClearLive();
                    this.lyricsList1.ClearLive();
                    this.imagesDisplayList1.ClearLive();
                    this.quickNoteDisplay1.ClearLive();
                    this.timeDisplay1.ClearLive();
                    this.videoStreamDisplay.ClearPlaying();
                    this.slidesDisplay1.ClearLive();
                    break;                
                case ServiceItemTypes.Stream:
                    this.bibleVerseDisplay1.ClearLive();
                    this.lyricsList1.ClearLive();
                    this.imagesDisplayList1.ClearLive();
                    this.quickNoteDisplay1.ClearLive();
                    this.videoControls.ClearPlaying();
                    this.timeDisplay1.ClearLive();
                    this.slidesDisplay1.ClearLive();
                    break;
                case ServiceItemTypes.PowerPoint:
                    this.bibleVerseDisplay1.ClearLive();
                    this.lyricsList1.ClearLive();
                    this.imagesDisplayList1.ClearLive();
                    this.quickNoteDisplay1.ClearLive();
                    this.videoControls.ClearPlaying();
                    this.timeDisplay1.ClearLive();
                    this.videoStreamDisplay.ClearPlaying();
                    break;
                // Sections and any other type fall through to here. Nothing they show belongs to a
                // list, so all lists are cleared.
                default:
                    this.bibleVerseDisplay1.ClearLive();
                    this.lyricsList1.ClearLive();
                    this.imagesDisplayList1.ClearLive();
                    this.quickNoteDisplay1.ClearLive();
                    this.videoControls.ClearPlaying();
                    this.timeDisplay1.ClearLive();
                    this.videoStreamDisplay.ClearPlaying();
                    this.slidesDisplay1.ClearLive();
                    break;
            }
        }
        else
        {
            this.bibleVerseDisplay1.ClearLive();
            this.lyricsList1.ClearLive();
            this.imagesDisplayList1.ClearLive();
            this.quickNoteDisplay1.ClearLive();
            this.videoControls.ClearPlaying();
            this.timeDisplay1.ClearLive();
            this.videoStreamDisplay.ClearPlaying();
            this.slidesDisplay1.ClearLive();
        }
    }

    /// <summary>
    /// Shows the next image of a loop by reusing whatever is currently live rather than rebuilding
    /// from the preview. It assumes the last layer of the live settings is an image layer, and only
    /// that layer's image is swapped for the list's selected image. The other display lists are
    /// then cleared, leaving the image list as the only live source.
    /// </summary>
    private void onImageLoopApplyTriggered(object sender, EventArgs e)
    {
        var newSettings = this.liveWindow.GetDisplaySettings();
        var imageLayer =
            newSettings.Layers.Last() as ImageLayerSettings;
        imageLayer.LoadImage(this.imagesDisplayList1.GetSelectedImagePath());

        this.goLive(newSettings);
        this.bibleVerseDisplay1.ClearLive();
        this.lyricsList1.ClearLive();
        this.videoControls.ClearPlaying();
        this.quickNoteDisplay1.ClearLive();
        this.timeDisplay1.ClearLive();
        this.videoStreamDisplay.ClearPlaying();
        this.slidesDisplay1.ClearLive();
    }

    /// <summary>
    /// Used when only live settings are available, with no separate preview layers. Two model calls
    /// are made: the Basic display gets the settings without a transition, and the Final display
    /// gets them with the user's chosen transition.
    /// </summary>
    private void goLive(DisplaySettings settings)
    {

        // Use the MVCModel to send the screens the basic layers, it will
        // throw out the text layer.
        this.Model.ApplyDisplaySettings(DisplayType.Basic, settings,
            TransitionSettings.NoTransition);
        // Use the MVCModel to send the screens the display settings as
        // modified by the current staus of the transitions.
        this.Model.ApplyDisplaySettings(DisplayType.Final, settings,
            this.GetTransitionSettings());
        // Visuals need to be targeted to the expanded window only. So 
        // we extract the Last (final) projectionWindow and send it only
        // to that screen. This has to be done after the application
        // of settings, because we use some of those settings when 
        // creating the visuals.
        this.liveWindow.ApplyVideoVisuals(Model.projectionWindow.GetVideoVisuals());
    }

    /// <summary>
    /// Used when the preview supplies its own background and foreground layers. The live window
    /// switches to them at once with no transition, while the projection screens get the transition
    /// chosen in the editor. Video visuals are copied back from the projection window afterwards.
    /// </summary>
    private void goLive(DisplaySettings settings,
        ListLayers background, ListLayers foreground)
    {
        // Use the display to show the users the direct transition
        // from one display state to the next.
        this.liveWindow.TransitionDisplay(
            background,
            foreground,
            settings,
            TransitionSettings.NoTransition);

        // Use the MVCModel to send the screens the display settings as
        // modified by the current staus of the transitions.
        this.Model.ApplyDisplaySettings(DisplayType.Final, settings,
            this.GetTransitionSettings());

        // Visuals need to be targeted to the expanded window only. So 
        // we extract the Last (final) projectionWindow and send it only
        // to that screen. This has to be done after the application
        // of settings, because we use some of those settings when 
        // creating the visuals.
        this.liveWindow.ApplyVideoVisuals(Model.projectionWindow.GetVideoVisuals());        
    }

    /// <summary>
    /// The two transition editors sit on separate tabs. Whichever tab is showing decides the
    /// settings: the basic editor when the style transition tab is selected, and the advanced
    /// editor otherwise.
    /// </summary>
    private TransitionSettings GetTransitionSettings()
    {
        if (this.tabs_transitionEditor.SelectedTab == this.tab_styleTransition)
        {
            return this.basicTransitionEditor.GetTransitionSettings();
        }
        else
        {
            return this.advancedTransitionEditor.GetTransitionSettings();
        }
    }

    /// <summary>
    /// Handler for the go-live actions. It pushes the preview live, marks the selection as live in
    /// the display list for the item's type, and refreshes the preview.
    /// </summary>
    private void MovePreviewToLiveCaller(object sender, EventArgs e)
    {
        // Send the items in the previewWindow to the liveWindow
        // provide the order of events used in showing the new 
        // screen items (OnlyBackground, OnlyForground, Both)
        // use the current style settings on the editing screen for the
        // look of everything.
        this.onPreviewApplyTriggered();               
        // Set the last selected item in the current selected list to be
        // live.
        if (this.currentItem != null &&
            this.currentItem.ItemExists)
        {
            switch (this.currentItem.Type)
            {
                case ServiceItemTypes.Song:
                    // Songs, Bible passages and images only mark their selection as live here and
                    // don't rebuild the preview. Every other case below does.
                    this.lyricsList1.SetSelectedItemAsLive(true);
                    break;
                case ServiceItemTypes.Bible:
                    this.bibleVerseDisplay1.SetSelectedItemAsLive(true);
                    break;
                case ServiceItemTypes.Image:
                    this.imagesDisplayList1.GoLiveWithSelected();
                    break;
                case ServiceItemTypes.Note:
                    this.quickNoteDisplay1.SetLive();
                    this.RebuildPreviewDisplaySettings(sender, e);
                    break;
                case ServiceItemTypes.Video:
                    this.videoControls.SetLive();
                    this.RebuildPreviewDisplaySettings(sender, e);
                    break;
                case ServiceItemTypes.Stream:
                    this.videoStreamDisplay.SetLive();
                    this.RebuildPreviewDisplaySettings(sender, e);
                    break;
                case ServiceItemTypes.Time:
                    this.timeDisplay1.SetLive();
                    this.RebuildPreviewDisplaySettings(sender, e);
                    break;
                case ServiceItemTypes.PowerPoint:
                    this.slidesDisplay1.GoLiveWithSelected();
                    this.RebuildPreviewDisplaySettings(sender, e);
                    break;
                // Sections and unknown types have no list to mark, so only the preview is
                // refreshed.
                case ServiceItemTypes.Section:
                default:
                    this.RebuildPreviewDisplaySettings(sender, e);
                    break;
            }
        }
        else
        {
            this.RebuildPreviewDisplaySettings(sender, e);
        }
        this.SetFocusToCenter();
    }

    /// <summary>
    /// Rebuilds the preview screen from the current editor values, always without a transition. The
    /// type stays None when there is no item or the item no longer exists. In that case
    /// BuildDisplaySettings returns empty settings, so the preview is cleared.
    /// </summary>
    private void RebuildPreviewDisplaySettings(object sender, EventArgs e)
    {
        ServiceItemTypes itemType =
            ServiceItemTypes.None;
        if (this.currentItem != null && this.currentItem.ItemExists)
        {
            itemType = this.currentItem.Type;
        }
        this.Model.ApplyDisplaySettings(DisplayType.Preview,
            this.BuildDisplaySettings(itemType),
            TransitionSettings.NoTransition);
    }

    /// <summary>
    /// Builds display settings for the given type from the live editor values, not from the item's
    /// stored style. Background layers come first, then one or more foreground layers chosen by
    /// type, and a Title and SubTitle are set for the display. With no current item, or an item
    /// that no longer exists, an empty DisplaySettings is returned with no layers and no title.
    /// </summary>
    private DisplaySettings BuildDisplaySettings(ServiceItemTypes serviceType)
    {
        DisplaySettings settings = new DisplaySettings();

        if (this.currentItem == null || !this.currentItem.ItemExists)
        {
            return settings;
        }

        /// Always Display Background
        var backgroundLayers = new List<LayerSettings>();
        // The list created just above is replaced at once by the editor's own layer list. It is
        // added ahead of any foreground layer, so the background sits at the start of Layers.
        backgroundLayers = this.backgroundEditor_style.BuildBackgroundLayers();
        settings.Layers.AddRange(backgroundLayers);
        settings.Title = currentItem.Name;
        switch (serviceType) {
            case ServiceItemTypes.Song: {
                // The lyrics list is given the style before the font and margins below are set on
                // it.
                var lyricsStyle = this.advancedSongOptions1.GetSettings(new SongStyle());
                this.lyricsList1.SetDisplayStyle(lyricsStyle);

                lyricsStyle.Font = this.textForegroundEditor_text.GetTextSettings();
                lyricsStyle.Margins = this.marginSettings_foreStyle.GetMargin();

                // Always display Text.
                var lyricsLayer = settings.AddTextLayer(
                    this.lyricsList1.GetSelectedLyrics(),
                    lyricsStyle);

                if (this.Model.CurrentSettings.CopyrightDisplay != ApplicationSettings.LicenseDisplay.NoDisplay) {
                    FontSettings fontSettings;
                    MarginsPercentage margins;
                    if (this.Model.CurrentSettings.LinkSongTextStyleToLicence) {
                        // When linked, the licence text copies the lyrics font through the
                        // FontSettings constructor but keeps the licence style's size and both
                        // alignments. For example, the lyrics typeface would then be used at the
                        // licence style's size.
                        fontSettings = new FontSettings(lyricsStyle.Font);
                        fontSettings.FontSize = 
                            this.Model.CurrentSettings.DefaultSongLicenceStyle.Font.FontSize;
                        fontSettings.VerticalAlignment =
                            this.Model.CurrentSettings.DefaultSongLicenceStyle.Font.VerticalAlignment;
                        fontSettings.FontAlignment =
                            this.Model.CurrentSettings.DefaultSongLicenceStyle.Font.FontAlignment;
                    } else {
                        fontSettings = this.Model.CurrentSettings.DefaultSongLicenceStyle.Font;

                    }

                    // When linked, the margins are the lyrics style's own Margins value rather
                    // than the licence style's.
                    if (this.Model.CurrentSettings.LinkSongMarginStyleToLicence) {
                        margins = lyricsStyle.Margins;
                    } else {
                        margins = this.Model.CurrentSettings.DefaultSongLicenceStyle.Margins;
                    }

                    settings.AddCopyrightInformation(
                        this.lyricsList1.SongToDisplay,
                        lyricsList1.GetSelectedVerse(),
                        this.Model.CurrentSettings.Licence,
                        fontSettings,
                        margins,
                        this.Model.CurrentSettings.BuildSongCopyrightToken());
                }
                // The verse title is appended to the item name. A song named "Hymn" would get the
                // title "Hymn - " followed by the translated title of the selected verse.
                settings.Title = settings.Title + " - " +
                                 this.lyricsList1.GetSelectedVerse().TranslateTitle(true);
                
                // The subtitle is the text before the first '\n'. For example, "Line one\nLine
                // two" gives "Line one". If the lyrics use "\r\n", the '\r' stays at the end of
                // the subtitle.
                settings.SubTitle = this.lyricsList1.GetSelectedLyrics().Split('\n')[0];
                break; }
            case ServiceItemTypes.Bible: {
                var lyrics = this.bibleVerseDisplay1.GetSelectedVerses();                
                var bibleStyle = this.advancedBibleOptions1.GetSettings(new BibleStyle());
                bibleStyle.Font = this.textForegroundEditor_text.GetTextSettings();
                
                var passage = this.bibleVerseDisplay1.GetPassage();
                if (passage != null)
                {
                    // The heading starts as token text that TokenManager fills in from the
                    // passage. DisplayBibleName adds " [bible-name]". WholePassage or PassageOnly
                    // then put their own token in front, so WholePassage with the name shown gives
                    // "[bible-wholepassage] [bible-name]". Any other Name setting leaves only the
                    // name token, or an empty string.
                    string passageName =
                        (bibleStyle.DisplayBibleName) ?
                            " [bible-name]" : "";

                    switch (bibleStyle.Name)
                    {
                        case PassageName.WholePassage:
                            passageName = "[bible-wholepassage]" +
                                          passageName; break;
                        case PassageName.PassageOnly:
                            passageName = "[bible-passage]" +
                                          passageName; break;
                    }

                    passageName =
                        TokenManager.FormatForBiblePassage(passageName,
                            passage);

                    // An empty heading after formatting adds nothing, so the verses appear alone.
                    if (passageName != "")
                    {
                        switch(bibleStyle.NamePosition) {
                            case PassageNamePosition.AboveText:
                                lyrics = passageName + "\r\n" + lyrics;
                                break;
                            case PassageNamePosition.BelowText:
                                lyrics = lyrics + "\r\n" + passageName;
                                break;
                            // In the corner position the heading is not part of the verse text. It
                            // becomes a separate layer at size 12, aligned right and bottom, with
                            // a margin of 2.0, and it is added before the verse layer.
                            case PassageNamePosition.CornerText:
                                var sourceFont = 
                                    this.textForegroundEditor_text.GetTextSettings();
                                sourceFont.FontAlignment = "Right";
                                sourceFont.FontSize = 12;
                                sourceFont.VerticalAlignment = 
                                    System.Windows.VerticalAlignment.Bottom;

                                var passageLayer = 
                                    new TextLayerSettings(
                                        passageName,
                                        sourceFont);
                                passageLayer.Level = LayerLevel.Middle;
                                passageLayer.Margin = new MarginsPercentage(2.0);
                                settings.Layers.Add(passageLayer);
                                break;
                        }
                    }
                    // Only the verse layer uses the margin editor's margins. The corner heading
                    // keeps its own fixed margin set above.
                    bibleStyle.Margins =
                        this.marginSettings_foreStyle.GetMargin();
                    var bibleLayer = settings.AddTextLayer(
                        lyrics, bibleStyle);
                    settings.Title = settings.Title + " - " +
                                     passage.PassageName;
                    settings.SubTitle = passage.FirstVerse;
                }
                // A null passage adds no verse layer and no title suffix, so only the background
                // is shown.
                break; }
            case ServiceItemTypes.Note: {
                var noteStyle = this.advancedNoteOptions1.GetSettings(new NoteStyle());
                noteStyle.Font = this.textForegroundEditor_text.GetTextSettings();
                noteStyle.Margins = this.marginSettings_foreStyle.GetMargin();
                var noteLayer = settings.AddTextLayer(
                    this.quickNoteDisplay1.GetNoteText(),
                    noteStyle);
                break; }
            case ServiceItemTypes.Video: {
                // The advanced video options are applied first, then the media editor. The fill
                // type and player read below come from that combined style.
                var videoStyle = this.advancedVideoOptions1.GetSettings(new VideoStyle());
                videoStyle = this.mediaForegroundEditor.GetSettings(videoStyle) as VideoStyle;
                var videoLayer = new VideoLayerSettings(this.videoControls.Filename);                                
                // Playback range, looping and volume come from the item's own VideoOptions, not
                // from any style.
                videoLayer.Loop = this.currentItem.VideoOptions.Loop;
                videoLayer.StartTime = this.currentItem.VideoOptions.StartTime;
                videoLayer.EndTime = this.currentItem.VideoOptions.EndTime;
                videoLayer.Volume = this.currentItem.VideoOptions.Volume;
                videoLayer.FillType = videoStyle.FillType;
                videoLayer.Level = LayerLevel.Middle;
                videoLayer.Margin = this.marginSettings_foreStyle.GetMargin();
                videoLayer.VideoPlayer = videoStyle.VideoPlayer;
                settings.Layers.Add(videoLayer);
                break; }
            case ServiceItemTypes.Stream: {                
                var videoLayer = new VideoStreamLayerSettings(this.videoStreamDisplay.Path);
                videoLayer.Margin = this.marginSettings_foreStyle.GetMargin();
                // A VideoStyle is created only to read the media editor's fill type. The style
                // object itself is then discarded.
                videoLayer.FillType = this.mediaForegroundEditor.GetSettings(
                    new VideoStyle()).FillType;
                settings.Layers.Add(videoLayer);
                break; }
            case ServiceItemTypes.Image: {
                // When no image is selected (an empty path), only the background is shown and the
                // title stays as the item name.
                if (imagesDisplayList1.GetSelectedImagePath() != "") {
                    var imageStyle = this.mediaForegroundEditor.GetSettings(new ImageStyle()) as ImageStyle;
                    imageStyle = this.advancedImageOptions1.GetSettings(imageStyle);
                    imageStyle.Margins = this.marginSettings_foreStyle.GetMargin();
                    var imageLayer = settings.AddForegroundImage(
                        this.imagesDisplayList1.GetSelectedImagePath(),
                        imageStyle);
                    settings.Title = settings.Title + " - " +
                                     imagesDisplayList1.GetSelectedImageName();
                }
                break; }
            case ServiceItemTypes.Time: {
                // Wrap and AutoSize come from a new TimeStyle, not from any editor, so each time
                // layer uses that type's initial values for them.
                var timeStyle = new TimeStyle();                
                timeStyle.Font = this.textForegroundEditor_text.GetTextSettings();
                timeStyle.Margins = this.marginSettings_foreStyle.GetMargin();
                var timeLayer = new TimeLayerSettings();
                timeLayer.Margin = timeStyle.Margins;
                timeLayer.TextFont = timeStyle.Font;                
                timeLayer.Level = LayerLevel.Middle;
                timeLayer.Wrap = timeStyle.Wrap;
                timeLayer.AutoSize = timeStyle.AutoSize;
                timeLayer.TimeType = this.currentItem.TimeOptions.TimeType;
                timeLayer.StartTime = this.currentItem.TimeOptions.StartTime;
                timeLayer.EndTime = this.currentItem.TimeOptions.EndTime;
                // The stored format is used as it is only when TimeType is None. For any other
                // time type it goes through EscapeFormat first.
                if (timeLayer.TimeType == TimeType.None) {
                    timeLayer.Format = this.currentItem.TimeOptions.Format;
                } else {
                    timeLayer.EscapeFormat(
                        this.currentItem.TimeOptions.Format);
                }                
                settings.Layers.Add(timeLayer);
                break; }
            case ServiceItemTypes.PowerPoint: {
                // The background layers added above are removed, so a PowerPoint display holds
                // only the slide layer.
                settings.Layers.Clear();
                var pptLayer = new PowerPointLayerSettings(this.currentItem.Index,
                    this.slidesDisplay1.GetSelectedSlideNum(),
                    this.slidesDisplay1.GetSelectedSlideStep());
                pptLayer.ThumbnailPath =
                    this.slidesDisplay1.GetSelectedSlideThumbnail();
                pptLayer.Level = LayerLevel.Middle;
                settings.Layers.Add(pptLayer);
                // Slide number and step are appended to the title. For example, an item named
                // "Talk" on slide 3, step 2 gets the title "Talk - Slide 3.2".
                settings.Title += " - Slide " + pptLayer.Slide + "." + pptLayer.Step;
                break; }
        }
        return settings;
    }
#endregion
}
}
