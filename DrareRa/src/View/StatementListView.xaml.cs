using System.Windows.Controls;


namespace DrareRa.View
{
    /// <summary>
    /// Interaction logic for StatementListView.xaml
    /// </summary>
    public partial class StatementListView : UserControl
    {
        /// <summary>
        /// Statement list layout; the content comes from the bound view model.
        /// </summary>
        public StatementListView() : base()
        {
            InitializeComponent();
        }
    }
}
