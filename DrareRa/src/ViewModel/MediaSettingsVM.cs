/*
 * Holds an editable copy of the video preview level taken from a MediaSettings object. Changes
 * made through VideoPreviewLevel stay in the view model until UpdateSettings writes them back to
 * that settings object.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using DrareRa.DataStructures.Settings;
using DrareRa.Libraries;
using DrareRa.ServiceList;
using NLog;

namespace DrareRa.ViewModel;

public class MediaSettingsVM : BaseViewModel
{
    private MediaSettings mediaSettings;

    private VideoPreviewLevels videoPreviewLevel;

    public VideoPreviewLevels VideoPreviewLevel
    {
        get => videoPreviewLevel;
        set
        {
            if (videoPreviewLevel == value)
                return;
            videoPreviewLevel = value;
            OnPropertyChanged();
        }
    }


    public MediaSettingsVM(MediaSettings settings)
    {
        this.mediaSettings = settings;
        videoPreviewLevel = settings.VideoPreviewLevel;
    }

    /// <summary>
    /// The only place the edited level reaches the settings object; without this call, edits are
    /// lost.
    /// </summary>
    public void UpdateSettings()
    {
        mediaSettings.VideoPreviewLevel = videoPreviewLevel;
    }
}
