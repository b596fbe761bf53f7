/*
 * Tab control that answers one window message itself with 1 outside design mode, and ignores
 * Ctrl+Tab, Ctrl+PageDown and Ctrl+PageUp so that those keys do not switch pages.
 */
using System;
using System.Windows.Forms;

namespace DrareRa.FormControls
{
    public class HiddenTabControl : TabControl
    {
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x1328 && !this.DesignMode)
            {
                m.Result = (IntPtr)1;
            }
            else
                base.WndProc(ref m);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Control)
            {
                if (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Next || e.KeyCode == Keys.Prior)
                    return;
            }

            base.OnKeyDown(e);
        }
    }
}
