/*
 * Message payloads sent through the messenger: a whole stage configuration, or only the stage
 * margins. StageDisplay registers for both.
 */
using DrareRa.DataStructures.Settings;

namespace DrareRa.ScreenController;

public class StageConfigMessage
{
    public StageConfig Configuration;

    public StageConfigMessage(StageConfig config)
    {
        Configuration = config;
    }
}

public class SetStageMarginsMessage
{
    public DataStructures.MarginsPercentage Margins;

    public SetStageMarginsMessage(DataStructures.MarginsPercentage margins)
    {
        Margins = margins;
    }
}
