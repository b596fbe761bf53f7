using System.Text.Json;
using System.Windows.Controls;
using DrareRa.Managers;
using DrareRa.ViewModel;
using NLog;

namespace DrareRa.Windows
{
    /// <summary>
    /// Diagnostic window for inspecting the database.
    /// </summary>
    public partial class DatabaseManagerWindow : ThemedWindow
    {
        /// <summary>
        /// Builds the two grids from XAML. The constructor does no other setup, so nothing fills
        /// the grids here.
        /// </summary>
        public DatabaseManagerWindow()
        {
            InitializeComponent();
        }
    }
}
