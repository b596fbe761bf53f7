using System.Security.Permissions;

namespace DrareRa.Managers.Videos
{
    /// <summary>
    /// Order runs from failure and nothing installed up to the newest level, so a later value means
    /// a fuller install.
    /// </summary>
    public enum DirectXInstallLevel
    {
        /// <summary>Error occurred while trying to check the DirectX installed version</summary>
        Error,
        /// <summary>No DirectX components are installed</summary>
        None,
        /// <summary>DirectX 9.0c is installed</summary>
        DX90c,
        /// <summary>DirectX 9.0c With Update March 2009 is installed</summary>
        DX90cMar2009
    };
}
