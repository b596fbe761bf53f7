using System;
using System.Windows.Forms;
using DrareRa.DataStructures;
using DrareRa.Resources;

namespace DrareRa.FormControls
{
    public partial class ShadowEditor : UserControl
    {
        /// <summary>
        /// Fires whenever a setting is changed
        /// </summary>
        public event EventHandler SettingsChanged;

        /// <summary>
        /// While true, the change handlers do not raise SettingsChanged, so values pushed in by
        /// ApplySettings are not reported as user edits.
        /// </summary>
        private bool Loading;

        public ShadowEditor()
            : base()
        {
            InitializeComponent();

            lbl_angle.Text = DrareRa.Resources.Theming.Theming_ShadowAngle;
            lbl_blur.Text = DrareRa.Resources.Theming.Theming_ShadowBlur;
            lbl_distance.Text = DrareRa.Resources.Theming.Theming_ShadowDistance;
            label5.Text = DrareRa.Resources.Theming.Theming_ShadowSettings;

            Loading = false;
        }

        /// <summary>
        /// Updates the text box beside the rotatry with the angle that is currently in the rotatry.
        /// </summary>
        private void rotatry_angle_AngleChanged(object sender, EventArgs e)
        {
            txtBx_angle.Text = rotatry_angle.Angle.ToString();

            //fire up the event
            if (SettingsChanged != null && !Loading)
                SettingsChanged(sender, e);
        }

        /// <summary>
        /// Updates the text in the numeric textbox along with it.
        /// </summary>
        private void rotatry_angle_AngleChanging(object sender, EventArgs e)
        {
            // This only mirrors the text while the dial moves; SettingsChanged waits for
            // AngleChanged.
            txtBx_angle.Text = rotatry_angle.Angle.ToString();
        }

        /// <summary>
        /// Prevents all non-digit characters from being written
        /// </summary>
        private void txtBx_angle_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and backspace (char 8) are accepted; other typed keys are dropped.
            if (!Char.IsDigit(e.KeyChar) &&
                    e.KeyChar != (char)8)
                e.Handled = true;
        }

        /// <summary>
        /// Updates a rotatry's value alongside the TextBox
        /// </summary>
        private void txtBx_angle_TextChanged(object sender, EventArgs e)
        {
            // Skipping when the text already matches the dial stops the dial and text box from
            // updating each other in a loop. Empty text counts as 0.
            if (txtBx_angle.Text != rotatry_angle.Angle.ToString())
            {
                int angle;
                if (txtBx_angle.Text != "")
                {
                    if (int.TryParse(txtBx_angle.Text, out angle))
                        rotatry_angle.Angle = angle;
                }
                else
                    rotatry_angle.Angle = 0;
            }
        }

        /// <summary>
        /// Used to update UI to presents values passed by <paramref name="settings"/>
        /// </summary>
        /// <param name="settings">Which settings to apply</param>
        public void ApplySettings(ShadowSettings settings)
        {
            Loading = true;
            // Settings hold ten times the slider value, e.g. Blur 25 shows as 2.5; GetSettings
            // multiplies back by 10.
            slider_blur.Value1 = (float)(settings.Blur / 10d);
            slider_distance.Value1 = (float)(settings.Size / 10d);
            rotatry_angle.Angle = settings.Direction;
            txtBx_angle.Text = settings.Direction.ToString();
            Loading = false;
        }

        /// <summary>
        /// Gets the settings that are currently presented in UI
        /// </summary>
        /// <returns>Shadow settings from UI</returns>
        public ShadowSettings GetSettings()
        {
            ShadowSettings settings = new ShadowSettings()
            {
                Size = (double)(slider_distance.Value1 * 10),
                Blur = (double)(slider_blur.Value1 * 10),
                Direction = rotatry_angle.Angle
            };

            return settings;
        }

        /// <summary>
        /// This handles ValuesChanged for both the blur and the distance sliders.
        /// </summary>
        private void slider_blur_ValuesChanged(object sender, EventArgs e)
        {
            //fire up the event
            if (SettingsChanged != null && !Loading)
                SettingsChanged(sender, e);
        }
    }
}
