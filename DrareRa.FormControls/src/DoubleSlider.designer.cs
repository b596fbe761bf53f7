using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows;
using System.Windows.Forms;

namespace DrareRa.FormControls {
	public partial class DoubleSlider : Control {

		#region Component Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// DoubleSlider
			// 
			this.Name = "DoubleSlider";
			this.Size = new System.Drawing.Size( 202, 28 );
			this.ResumeLayout( false );
		}
		#endregion

	}
}
