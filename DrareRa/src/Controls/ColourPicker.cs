/*
 * A colour picker control that keeps SelectedColour in step with three editable properties: Hue
 * and Alpha, each from 0 to 1, and SV, an integer that packs two steps of sixths. Changing Hue,
 * Alpha or SV rebuilds SelectedColour through calcSelectedColour. Setting SelectedColour from
 * outside, or through SetSelectedColourCommand, decodes it back into the three properties. The
 * calculatingColour flag is the state both directions share, and it stops each direction from
 * setting off the other. A static BasicColours list supplies a fixed palette.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CommunityToolkit.Mvvm.Input;
using DrareRa.DataStructures.Settings;

namespace DrareRa.Controls;

public class ColourPicker : Control
{
    #region DependencyProperties
    public static DependencyProperty InAdvancedModeProperty =
        DependencyProperty.Register(nameof(InAdvancedMode), typeof(bool), typeof(ColourPicker), new(false));

    public static DependencyProperty HueProperty =
        DependencyProperty.Register(nameof(Hue), typeof(double), typeof(ColourPicker), new(0.0, onHueChanged));
    public static DependencyProperty AlphaProperty =
        DependencyProperty.Register(nameof(Alpha), typeof(double), typeof(ColourPicker), new(1.0, onAlphaChanged));
    /// <summary>
    /// The tens digit and the units digit each hold a step from 0 to 6. onSelectedColourChanged
    /// writes V's step to the tens digit and S's step to the units digit.
    /// </summary>
    public static DependencyProperty SVProperty =
        DependencyProperty.Register(nameof(SV), typeof(int), typeof(ColourPicker), new(55, onSVChanged));

    public static DependencyProperty SelectedColourProperty =
        DependencyProperty.Register(nameof(SelectedColour), typeof(Colour), typeof(ColourPicker), new(DrareRa.DataStructures.Settings.Colour.FromColor(Colors.Indigo), onSelectedColourChanged));

    /// <summary>
    /// True while one direction of the sync is writing, so the callbacks it sets off return at
    /// once. Without it, setting Hue would rewrite SelectedColour, which would rewrite Hue, and so
    /// on.
    /// </summary>
    private bool calculatingColour = false; // Prevents infinate callback on colour changing
    private ICommand setSelectedColourCommand;
    private static List<Color> basicColours;

    public bool InAdvancedMode
    {
        get { return (bool)GetValue(InAdvancedModeProperty); }
        set { SetValue(InAdvancedModeProperty, value); }
    }

    /// <summary>
    /// Built on the first read and kept in a static field, so every picker and every later read
    /// gets the same list instance, in the order the colours were added.
    /// </summary>
    public static List<Color> BasicColours
    {
        get
        {
            if (basicColours is null)
            {
                basicColours = new List<Color>();
                basicColours.Add(Colors.White);
                basicColours.Add(Colors.LightGray);
                basicColours.Add(Colors.DarkGray);
                basicColours.Add(Colors.Gray);
                basicColours.Add(Color.FromRgb(0x54, 0x54, 0x54));
                basicColours.Add(Color.FromRgb(0x29, 0x29, 0x29));
                basicColours.Add(Colors.Black);
                basicColours.Add(Colors.Pink);
                basicColours.Add(Colors.IndianRed);
                basicColours.Add(Colors.Red);
                basicColours.Add(Colors.Firebrick);
                basicColours.Add(Colors.DarkRed);
                basicColours.Add(Colors.Maroon);
                basicColours.Add(Color.FromRgb(0x33, 0, 0));
                basicColours.Add(Colors.Wheat);
                basicColours.Add(Colors.SandyBrown);
                basicColours.Add(Colors.Orange);
                basicColours.Add(Colors.Coral);
                basicColours.Add(Colors.OrangeRed);
                basicColours.Add(Colors.Chocolate);
                basicColours.Add(Colors.SaddleBrown);
                basicColours.Add(Colors.LightGoldenrodYellow);
                basicColours.Add(Colors.Yellow);
                basicColours.Add(Colors.Gold);
                basicColours.Add(Color.FromRgb(0xFF, 0xC9, 0x33));
                basicColours.Add(Colors.Peru);
                basicColours.Add(Colors.Sienna);
                basicColours.Add(Color.FromRgb(0x66, 0x33, 0x33));
                basicColours.Add(Colors.LightYellow);
                basicColours.Add(Color.FromRgb(0xD7, 0xFF, 0x9B));
                basicColours.Add(Colors.GreenYellow);
                basicColours.Add(Colors.YellowGreen);
                basicColours.Add(Colors.Olive);
                basicColours.Add(Colors.DarkOliveGreen);
                basicColours.Add(Color.FromRgb(0x33, 0x33, 0x33));
                basicColours.Add(Colors.PaleGreen);
                basicColours.Add(Colors.SpringGreen);
                basicColours.Add(Colors.Lime);
                basicColours.Add(Colors.LimeGreen);
                basicColours.Add(Colors.ForestGreen);
                basicColours.Add(Colors.DarkGreen);
                basicColours.Add(Color.FromRgb(0, 0x33, 0));
                basicColours.Add(Colors.LightCyan);
                basicColours.Add(Colors.Aquamarine);
                basicColours.Add(Colors.Cyan);
                basicColours.Add(Colors.MediumTurquoise);
                basicColours.Add(Colors.DarkTurquoise);
                basicColours.Add(Colors.CadetBlue);
                basicColours.Add(Colors.DarkSlateGray);
                basicColours.Add(Colors.PaleTurquoise);
                basicColours.Add(Colors.LightSkyBlue);
                basicColours.Add(Colors.DeepSkyBlue);
                basicColours.Add(Colors.RoyalBlue);
                basicColours.Add(Colors.Blue);
                basicColours.Add(Colors.DarkBlue);
                basicColours.Add(Colors.MidnightBlue);
                basicColours.Add(Color.FromRgb(0xCC, 0xCC, 0xFF));
                basicColours.Add(Colors.MediumPurple);
                basicColours.Add(Colors.MediumSlateBlue);
                basicColours.Add(Colors.SlateBlue);
                basicColours.Add(Colors.BlueViolet);
                basicColours.Add(Color.FromRgb(0x33, 0x33, 0x99));
                basicColours.Add(Colors.Indigo);
                basicColours.Add(Colors.Thistle);
                basicColours.Add(Colors.Plum);
                basicColours.Add(Colors.Violet);
                basicColours.Add(Colors.MediumOrchid);
                basicColours.Add(Colors.MediumVioletRed);
                basicColours.Add(Colors.Purple);
                basicColours.Add(Color.FromRgb(0x33, 0, 0x33));
                basicColours.Add(Colors.LightPink);
                basicColours.Add(Colors.Salmon);
                basicColours.Add(Colors.HotPink);
                basicColours.Add(Colors.DeepPink);
                basicColours.Add(Colors.Magenta);
                basicColours.Add(Colors.Crimson);
                basicColours.Add(Colors.Brown);
            }
            return basicColours;
        }
    }

    public double Hue
    {
        get { return (double)GetValue(HueProperty); }
        set { SetValue(HueProperty, value); }
    }
    /// <summary>
    /// Hue, Alpha and SV all rebuild SelectedColour through the same method whenever they change.
    /// </summary>
    private static void onHueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        => (d as ColourPicker).calcSelectedColour();

    public double Alpha
    {
        get { return (double)GetValue(AlphaProperty); }
        set { SetValue(AlphaProperty, value); }
    }
    private static void onAlphaChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        => (d as ColourPicker).calcSelectedColour();

    public int SV
    {
        get { return (int)GetValue(SVProperty); }
        set { SetValue(SVProperty, value); }
    }
    private static void onSVChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        => (d as ColourPicker).calcSelectedColour();

    public Colour SelectedColour
    {
        get { return (Colour)GetValue(SelectedColourProperty); }
        set { SetValue(SelectedColourProperty, value); }
    }

    private static void onSelectedColourChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var picker = d as ColourPicker;
        // Set when calcSelectedColour is the one assigning SelectedColour, so the slider values
        // already match and must not be decoded again.
        if (picker.calculatingColour) return; // We are the sender
        if (e.NewValue is not null)
        {
            // Update slider values
            picker.calculatingColour = true;
            // The flag is raised before the three assignments so their callbacks skip
            // calcSelectedColour. Otherwise the first assignment would rebuild SelectedColour from
            // half-updated values.
            Colour.HsvColour hsvColor = ((Colour)e.NewValue).ConvertToHsv();
            // The alpha byte and the hue in degrees are scaled into 0 to 1: A 255 gives 1.0, and H
            // 90 gives 0.25.
            picker.Alpha = hsvColor.A / 255.0;
            picker.Hue = hsvColor.H / 360.0;
            // V and S are rounded to the nearest sixth, so V 1.0 and S 0.5 give 6*10 + 3 = 63.
            // Finer S and V are not kept, and the next rebuild from Hue, Alpha or SV uses the
            // rounded steps.
            picker.SV = ((int)(Math.Round(hsvColor.V * 6)) * 10) + (int)Math.Round(hsvColor.S * 6);
            picker.calculatingColour = false;
        }
        else
        {
            // Reset ourselves
            picker.calculatingColour = true;
            // A null colour resets the properties under the flag. calcSelectedColour then runs
            // once, so SelectedColour is replaced by a colour built from alpha 1, hue 0 and SV 0
            // instead of staying null.
            picker.Alpha = 1;
            picker.Hue = 0;
            picker.SV = 0;
            picker.calculatingColour = false;

            picker.calcSelectedColour();
        }
    }

    #endregion

    private void calcSelectedColour()
    {
        // Skipped while onSelectedColourChanged is decoding, because the properties are then only
        // partly updated.
        if (calculatingColour) return;

        // Splits SV by its digits, so 63 gives saturation 6 and value 3. The units-digit variable
        // is passed third and the tens-digit variable last, each divided by 6, so 63 passes 0.5
        // and then 1.0.
        int saturation = SV / 10;
        int value = SV - (saturation * 10);

        // Alpha becomes a byte by truncation (0.5 becomes 127), and Hue goes back to degrees (0.25
        // becomes 90).
        Colour newColour = Colour.FromAhsv((byte)(Alpha * 255), Hue * 360, value / 6.0, saturation / 6.0);
        // Raised so the SelectedColour callback returns at once instead of decoding and rewriting
        // Hue, Alpha and SV.
        calculatingColour = true;
        SelectedColour = newColour;
        calculatingColour = false;
    }

    public ICommand SetSelectedColourCommand
    {
        get
        {
            // Created once per picker, on the first read. It converts its Color parameter and
            // assigns SelectedColour, whose callback then moves Hue, Alpha and SV to match.
            if (setSelectedColourCommand is null)
            {
                setSelectedColourCommand = new RelayCommand<Color>((Color c) =>
                {
                    SelectedColour = Colour.FromColor(c);
                });
            }
            return setSelectedColourCommand;
        }
    }
}
