// Stand-in for NetOffice OfficeApi: the Office enums DrareRa uses.
namespace NetOffice.OfficeApi.Enums
{
    public enum MsoTriState { msoTrue = -1, msoFalse = 0, msoCTrue = 1, msoTriStateToggle = -3, msoTriStateMixed = -2 }

    public enum MsoAnimTriggerType { msoAnimTriggerMixed = -1, msoAnimTriggerNone = 0, msoAnimTriggerOnPageClick = 1, msoAnimTriggerWithPrevious = 2, msoAnimTriggerAfterPrevious = 3 }
}
