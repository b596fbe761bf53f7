namespace DrareRa
{
    /// <summary>
    /// On .NET 6 and later this class is generated for Windows Forms programs; net48 has no
    /// generator, so this is its plain equivalent.
    /// </summary>
    internal static class ApplicationConfiguration
    {
        public static void Initialize()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}
