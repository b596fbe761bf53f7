/*
 * Edits the wrap and auto-fit flags of a NoteStyle through two check boxes and reports user edits
 * through SettingsChanged. A host calls SetSettings to load a style, listens for SettingsChanged,
 * then calls GetSettings to copy the box states back. The Loading flag, shared by SetSettings and
 * the click handler, keeps loading from being reported as an edit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DrareRa.DataStructures;
using DrareRa.Resources;

namespace DrareRa.StyleEditors.Advanced {
    public class AdvancedNoteOptions : UserControl {
        #region Variables
        #region Private
        /// <summary>
        /// Backing delegate for SettingsChanged; it stays null until a handler subscribes, which is
        /// why the click handler checks it before invoking.
        /// </summary>
        private EventHandler SettingsChangedEventHandler;
        /// <summary>
        /// True only while SetSettings is writing the boxes, so changes made by loading are not
        /// raised as user edits.
        /// </summary>
        private bool Loading;
        private System.ComponentModel.IContainer components;
        private CheckBox ckBx_autoFit;
        private CheckBox ckBx_textWrapping;
        #endregion
        #endregion

        #region Events
        public event EventHandler SettingsChanged {
            add { SettingsChangedEventHandler = (EventHandler) Delegate.Combine( SettingsChangedEventHandler, value ); }
            remove { SettingsChangedEventHandler = (EventHandler) Delegate.Remove( SettingsChangedEventHandler, value ); }
        }
        #endregion

        #region Constructors
        public AdvancedNoteOptions() {
            InitializeComponent();
            ckBx_autoFit.Text = Theming.Theming_AutoFit;
            ckBx_textWrapping.Text = Theming.Theming_Wrapping;

            Loading = false;
        }
        #endregion

        #region Methods
        #region Public
        /// <summary>
        /// Copies the style flags into the boxes; Loading wraps both assignments so listeners are
        /// not told of a change the user did not make.
        /// </summary>
        public void SetSettings( NoteStyle style ) {
            Loading = true;

            ckBx_textWrapping.Checked = style.Wrap;
            ckBx_autoFit.Checked = style.AutoSize;

            Loading = false;
        }

        /// <summary>
        /// Writes the box states into the given style and returns it, so callers should use the
        /// returned value.
        /// </summary>
        public NoteStyle GetSettings( NoteStyle style ) {
            style.Wrap = ckBx_textWrapping.Checked;
            style.AutoSize = ckBx_autoFit.Checked;

            return style;
        }
        #endregion

        #region Private

        #endregion
        #endregion

        #region WinForms Events
        /// <summary>
        /// Wired to the Click event of both boxes; it forwards the sender so listeners can tell
        /// which box changed.
        /// </summary>
        private void ckBx_CheckedChanged( object sender, EventArgs e ) {
            if ( SettingsChangedEventHandler != null && Loading == false )
                SettingsChangedEventHandler( sender, e );
        }
        #endregion

        #region Designer
        protected override void Dispose( bool disposing ) {
            if ( disposing && components != null )
                components.Dispose();
            base.Dispose( disposing );
        }

        private void InitializeComponent() {
            this.ckBx_autoFit = new CheckBox();
            this.ckBx_textWrapping = new CheckBox();
            this.SuspendLayout();
            // 
            // ckBx_autoFit
            // 
            this.ckBx_autoFit.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.ckBx_autoFit.AutoSize = true;
            this.ckBx_autoFit.Location = new Point( 12, 33 );
            this.ckBx_autoFit.Name = "ckBx_autoFit";
            this.ckBx_autoFit.Size = new Size( 62, 17 );
            this.ckBx_autoFit.TabIndex = 28;
            this.ckBx_autoFit.Text = "Auto Fit";
            this.ckBx_autoFit.UseVisualStyleBackColor = true;
            this.ckBx_autoFit.Click += new EventHandler( this.ckBx_CheckedChanged );
            // 
            // ckBx_textWrapping
            // 
            this.ckBx_textWrapping.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.ckBx_textWrapping.AutoSize = true;
            this.ckBx_textWrapping.Location = new Point( 12, 10 );
            this.ckBx_textWrapping.Name = "ckBx_textWrapping";
            this.ckBx_textWrapping.Size = new Size( 96, 17 );
            this.ckBx_textWrapping.TabIndex = 27;
            this.ckBx_textWrapping.Text = "Text Wrapping";
            this.ckBx_textWrapping.UseVisualStyleBackColor = true;
            this.ckBx_textWrapping.Click += new EventHandler( this.ckBx_CheckedChanged );
            // 
            // AdvancedNoteOptions
            // 
            this.AutoScaleDimensions = new SizeF( 6F, 13F );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add( this.ckBx_autoFit );
            this.Controls.Add( this.ckBx_textWrapping );
            this.Name = "AdvancedNoteOptions";
            this.Size = new Size( 341, 121 );
            this.ResumeLayout( false );
            this.PerformLayout();
        }
        #endregion
    }
}
