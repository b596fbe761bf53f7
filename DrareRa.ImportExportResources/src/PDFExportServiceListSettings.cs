using System;
using FW = DrareRa.DataStructures;
using System.Windows.Forms;

namespace DrareRa.ImportExportResources
{
    public partial class PDFExportServiceListSettings : Form
    {
        #region Properties

        /// <summary>
        /// Song and Bible databases handed to PdfExport on save; they stay null unless SetDatabases
        /// was called first.
        /// </summary>
        private FW::SongDatabase songDB;
        private FW::BibleDatabase bibleDB;
        private string copyrightToken;

        public string Filename { get; set; }

        public FW::ApplicationSettings.ExportSettings.ExportFormat Format { get; set; }
        public FW::ServiceList ServiceList { get; set; }

        #endregion
        #region Constructors/Destructors

        public PDFExportServiceListSettings()
        {
            InitializeComponent();

            #region Lang/Resources

            #region Buttons

            //buttons
            this.btn_cancel.Text = DrareRa.Resources.MessageBoxes.MsgBx_Option_Cancel;
            this.btn_save.Text = DrareRa.Resources.MessageBoxes.MsgBx_Option_Save;

            #endregion

            #region Window

            this.Text = DrareRa.Resources.ImportWizard.Export_ExportOptions;

            #endregion

            #region Copyright Position

            this.lbl_copyright.Text = DrareRa.Resources.ImportWizard.Export_SongCopyright;

            #endregion

            #region Font Size

            this.lbl_fontsize.Text = DrareRa.Resources.ImportWizard.Export_FontSize;

            #endregion

            #region Full Items

            this.ckBx_fullItems.Text = DrareRa.Resources.ImportWizard.Export_FullItems;

            #endregion

            #region Verse Nums

            this.ckBx_verseNums.Text = DrareRa.Resources.ImportWizard.Export_VerseNums;

            #endregion

            #region Copyright Positions

            //copyright combo box
            this.cmboBx_copyright.Items.Clear();

            // Enum.GetValues returns members in numeric order, so the list reads None, Top, Bottom
            // and index 0 selected below is None. The items are display strings, which is why save
            // and GetSettings map the selection back through GetEnumFromString.
            foreach(PdfExport.PDFSettings.CopyrightPosition temp in Enum.GetValues(typeof(PdfExport.PDFSettings.CopyrightPosition)))
            {
                this.cmboBx_copyright.Items.Add(FW::StringEnum.GetStringValue(temp));
            }

            this.cmboBx_copyright.SelectedIndex = 0;

            #endregion

            #endregion

            //set defaults
            this.cmboBx_fontSize.SelectedItem = "12";
        }

        #endregion
        #region Public Methods

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btn_save_Click(object sender, EventArgs e)
        {
            PdfExport pdfExport = new PdfExport(this.songDB, this.bibleDB);

            // The selected item is a string such as "12", parsed to int and used as the Normal
            // size from which every other style size is derived.
            pdfExport.SetupStandardStyles(Int32.Parse(this.cmboBx_fontSize.SelectedItem.ToString()));

            // The document heading is the output file name without folder or extension, so
            // "Sunday.pdf" gives "Sunday".
            pdfExport.AddTitle(System.IO.Path.GetFileNameWithoutExtension(Filename));

            // The struct is declared without new, so C# requires all three fields to be assigned
            // before settings is passed on.
            PdfExport.PDFSettings settings;
            settings.FullItems = this.ckBx_fullItems.Checked;
            settings.Copyright = (PdfExport.PDFSettings.CopyrightPosition)FW::StringEnum.GetEnumFromString(typeof(PdfExport.PDFSettings.CopyrightPosition), this.cmboBx_copyright.SelectedItem.ToString());
            settings.VerseNums = this.ckBx_verseNums.Checked;

            foreach (FW::ServiceItem ServiceListItem in this.ServiceList)
            {
                pdfExport.AddServiceItem(ServiceListItem, settings, copyrightToken);
            }

            // Only Pdf and Rtf write a file; any other format saves nothing but still runs Cleanup
            // and closes.
            switch (this.Format)
            {
                case DrareRa.DataStructures.ApplicationSettings.ExportSettings.ExportFormat.Pdf:
                    pdfExport.SavePdf(Filename);
                    break;
                case DrareRa.DataStructures.ApplicationSettings.ExportSettings.ExportFormat.Rtf:
                    pdfExport.SaveRTF(Filename);
                    break;
            }

            // Runs after saving because rendering reads the footer image from its temporary file.
            pdfExport.Cleanup();

            this.Close();
        }

        public void SetDatabases(FW::SongDatabase songDatabase, FW::BibleDatabase bibleDatabase)
        {
            this.songDB = songDatabase;
            this.bibleDB = bibleDatabase;
        }

        public void SetSettings(FW::ApplicationSettings.ExportSettings exportSettings, string copyrightToken)
        {
            this.ckBx_fullItems.Checked = exportSettings.FullItems;
            this.cmboBx_fontSize.SelectedItem = exportSettings.FontSize.ToString();
            this.copyrightToken = copyrightToken;
            this.ckBx_verseNums.Checked = exportSettings.SongVerseNums;
            this.cmboBx_copyright.SelectedItem = FW::StringEnum.GetStringValue((PdfExport.PDFSettings.CopyrightPosition)Enum.Parse(typeof(PdfExport.PDFSettings.CopyrightPosition), exportSettings.SongCopyrightPosition));
        }

        public FW::ApplicationSettings.ExportSettings GetSettings()
        {
            return new FW::ApplicationSettings.ExportSettings()
            {
                Format = this.Format,
                FullItems = this.ckBx_fullItems.Checked,
                FontSize = float.Parse(this.cmboBx_fontSize.SelectedItem.ToString()),
                SongVerseNums = this.ckBx_verseNums.Checked,
                SongCopyrightPosition = ((PdfExport.PDFSettings.CopyrightPosition)FW::StringEnum.GetEnumFromString(typeof(PdfExport.PDFSettings.CopyrightPosition), this.cmboBx_copyright.SelectedItem.ToString())).ToString()
            };
        }

        #endregion
    }
}
