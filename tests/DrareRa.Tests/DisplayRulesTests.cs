using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using Xunit;

namespace DrareRa.Tests
{
    public class DisplayRulesTests
    {
        // The media editor plays its own preview only at levels that include the preview display.
        [Fact]
        public void EditorVideoPreviewFollowsTheLevelsThatIncludeThePreviewDisplay()
        {
            Assert.True(VideoPreviewLevelsConverter.ConvertToDisplayType(VideoPreviewLevels.Full).HasFlag(DisplayTypes.Preview));
            Assert.False(VideoPreviewLevelsConverter.ConvertToDisplayType(VideoPreviewLevels.PresentationLiveOnly).HasFlag(DisplayTypes.Preview));
        }
    }
}
