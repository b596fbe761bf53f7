/*
 * Text box that, once its template is loaded, attaches a VerseEditorAdorner to the template
 * element named "InternalTextBox".
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace DrareRa.Controls
{
    /// <summary>
    /// Interaction logic for VerseEditorTextBox.xaml
    /// </summary>
    public partial class VerseEditorTextBox : TextBox
    {
        public VerseEditorTextBox() : base()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(VerseEditorTextBox_Loaded);
            // The 10-unit left padding moves the text away from the left edge, where the adorner
            // draws its 10-wide bar centred at x = 6.
            this.Padding = new Thickness(10, 0, 0, 0);
        }

        void VerseEditorTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on Loaded because the template element can only be found after the template has
            // been applied.
            var verseEditor = this.Template.FindName("InternalTextBox", this) as UIElement;
            var adornerLayer = AdornerLayer.GetAdornerLayer(verseEditor);
            // GetAdornerLayer returns null when there is no adorner layer above the element, and
            // in that case no adorner is added.
            adornerLayer?.Add(new VerseEditorAdorner(verseEditor));
        }
    }
}
