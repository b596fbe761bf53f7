/*
 * Opens a file dialog from a single button and raises VideoAdded with a Video item. The item's
 * title is the chosen file's name without its extension, and its value is the full path.
 */
using System;
using System.Windows.Forms;
using DrareRa.DataStructures;
using DrareRa.Languages;

namespace DrareRa.FormControls
{
    public partial class AddVideoBox : UserControl
    {
        public event ItemEventHandler VideoAdded;

        public override bool Focused
        {
            // Counts the button's focus as focus of the whole control.
            get { return base.Focused || btn_Add.Focused; }
        }

        public AddVideoBox()
        {
            InitializeComponent();

            btn_Add.Text = BasicView.Button_OpenVideo;
        }

        private void btn_Add_Click(object sender, EventArgs e)
        {
            openFileDialog1.Title = string.Format(BasicView.BackgroundEdit_Choose, LangStrings.Word_Video);
            // The first filter entry lists the video extensions, and the second allows all files.
            openFileDialog1.Filter = string.Format(BasicView.BackgroundEdit_AllFiles, LangStrings.Word_Video) + " (*.avi, *.mkv, *.mp4, *.mpeg, *.mpg, *.wmv, *.mov, *.flv)|*.avi;*.mp4;*.mpg;*mpeg;*.mkv;*.wmv;*.mov;*.flv|All files (*.*)|*.*";

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The last segment after splitting on either slash is the bare file name.
                string[] file = openFileDialog1.FileName.Split('/', '\\');
                string fileName = file[file.Length - 1];
                int extensionIndex = fileName.LastIndexOf('.');
                if (VideoAdded != null)
                {
                    // Only the last dot is cut, so "intro.final.mp4" gives the title
                    // "intro.final", and a name with no dot is kept whole.
                    VideoAdded(this, new ServiceItemEventArgs(new ServiceItem(ServiceItemTypes.Video, new ServiceItemTitle(extensionIndex >= 0 ? fileName.Remove(extensionIndex) : fileName), openFileDialog1.FileName)));
                }
            }
        }
    }
}
