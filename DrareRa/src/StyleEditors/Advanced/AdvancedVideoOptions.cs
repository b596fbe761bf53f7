/*
 * Lets the user pick which video player a VideoStyle uses, through a drop-down whose item index is
 * the numeric VideoPlayers value. SetSettings selects the item for a style, and GetSettings turns
 * the selection back into a value. Selection changes made outside SetSettings raise
 * SettingsChanged. RemoveVLC drops the last item for hosts that cannot offer it, which narrows the
 * range SetSettings accepts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DrareRa.DataStructures;
using DrareRa.Resources;

namespace DrareRa.StyleEditors.Advanced {
    public class AdvancedVideoOptions : UserControl {
        #region Variables
        #region Private
        private EventHandler SettingsChangedEventHandler;
        private bool Loading;
        private System.ComponentModel.IContainer components;
        private ComboBox comVideoPlayer;
        private Label lblVideoPlayer;
        #endregion
        #endregion

        #region Events
        public event EventHandler SettingsChanged {
            add { SettingsChangedEventHandler = (EventHandler) Delegate.Combine( SettingsChangedEventHandler, value ); }
            remove { SettingsChangedEventHandler = (EventHandler) Delegate.Remove( SettingsChangedEventHandler, value ); }
        }
        #endregion

        #region Constructors
        public AdvancedVideoOptions() {
            InitializeComponent();
            lblVideoPlayer.Text = Theming.View_Format_VideoPlayer;
            // Replaces only the text of the first item with the localized label; its position
            // still maps to value 0.
            comVideoPlayer.Items[ 0 ] = Videos.Video_AutoSelect;

            // No handler can be attached yet, so this selection raises no SettingsChanged.
            comVideoPlayer.SelectedIndex = 0; //default to the auto select

            Loading = false;
        }
        #endregion

        /// <summary>
        /// Removes the fifth item (index 4); a second call throws because only four items remain.
        /// </summary>
        public void RemoveVLC() {
            comVideoPlayer.Items.RemoveAt(4);
        }

        #region Methods
        #region Public
        /// <summary>
        /// Values outside 0 to Items.Count-1 fall back to the first item. For example, after
        /// RemoveVLC, Count is 4, so a stored value of 4 selects index 0.
        /// </summary>
        public void SetSettings( VideoStyle style ) {
            Loading = true;

            if ((int)style.VideoPlayer < comVideoPlayer.Items.Count && (int)style.VideoPlayer > -1)
                comVideoPlayer.SelectedIndex = (int)style.VideoPlayer;
            else
                comVideoPlayer.SelectedIndex = 0;

            Loading = false;
        }

        /// <summary>
        /// Casts the selected index straight to VideoPlayers, so item order must stay aligned with
        /// the enum; with nothing selected (-1) it falls back to Auto_Select.
        /// </summary>
        public VideoStyle GetSettings( VideoStyle style ) {
            if (((ComboBox)comVideoPlayer).SelectedIndex > -1)
                style.VideoPlayer = (VideoStyle.VideoPlayers)((ComboBox)comVideoPlayer).SelectedIndex;
            else
                style.VideoPlayer = VideoStyle.VideoPlayers.Auto_Select;

            return style;
        }
        #endregion

        #region Private

        #endregion
        #endregion

        #region WinForms Events
        private void ckBx_CheckedChanged( object sender, EventArgs e ) {
            if ( SettingsChangedEventHandler != null && Loading == false )
                SettingsChangedEventHandler( sender, e );
        }

        /// <summary>
        /// Skips index -1, which a cleared selection reports, and changes made while Loading is
        /// set.
        /// </summary>
        private void comVideoPlayer_SelectedIndexChanged(object sender, EventArgs e) {
            if (comVideoPlayer.SelectedIndex > -1 && SettingsChangedEventHandler != null && Loading == false)
                SettingsChangedEventHandler(sender, e);
        }
        #endregion

        #region Designer
        protected override void Dispose( bool disposing ) {
            if ( disposing && components != null )
                components.Dispose();
            base.Dispose( disposing );
        }

        private void InitializeComponent() {
            this.comVideoPlayer = new ComboBox();
            this.lblVideoPlayer = new Label();
            this.SuspendLayout();
            // 
            // comVideoPlayer
            // 
            this.comVideoPlayer.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comVideoPlayer.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comVideoPlayer.FormattingEnabled = true;
            this.comVideoPlayer.Items.AddRange( new object[] {
                "Auto Select",
                "Enhanced Windows Video Player (EVR)",
                "Enhanced Windows Video Player (VMR-9)",
                "Standard Windows Video Player",
                "VLC"} );
            this.comVideoPlayer.Location = new Point( 6, 26 );
            this.comVideoPlayer.Name = "comVideoPlayer";
            this.comVideoPlayer.Size = new Size( 321, 21 );
            this.comVideoPlayer.TabIndex = 1;
            this.comVideoPlayer.SelectedIndexChanged += new EventHandler( this.comVideoPlayer_SelectedIndexChanged );
            // 
            // lblVideoPlayer
            // 
            this.lblVideoPlayer.AutoSize = true;
            this.lblVideoPlayer.Location = new Point( 3, 10 );
            this.lblVideoPlayer.Name = "lblVideoPlayer";
            this.lblVideoPlayer.Size = new Size( 66, 13 );
            this.lblVideoPlayer.TabIndex = 2;
            this.lblVideoPlayer.Text = "Video Player";
            // 
            // AdvancedVideoOptions
            // 
            this.AutoScaleDimensions = new SizeF( 6F, 13F );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add( this.lblVideoPlayer );
            this.Controls.Add( this.comVideoPlayer );
            this.Name = "AdvancedVideoOptions";
            this.Size = new Size( 341, 121 );
            this.ResumeLayout( false );
            this.PerformLayout();
        }
        #endregion
    }
}
