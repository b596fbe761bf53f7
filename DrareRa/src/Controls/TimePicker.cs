/*
 * Provides a time-of-day picker made of hour, minute and second text boxes plus step buttons, kept
 * in sync with one SelectedTime value. A change to SelectedTime is coerced into MinTime..MaxTime,
 * then split into the three component properties while the isUpdatingTime flag is set, so their
 * callbacks do not write the time back. Going the other way, edits, arrow keys and the buttons set
 * a single component, and its callback rebuilds SelectedTime from all three. The template parts
 * are fetched and wired in OnApplyTemplate. Every effective SelectedTime change raises the
 * bubbling SelectedTimeChanged event with the old and new values.
 */
using DrareRa.Core.Utilities;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using TextBox = System.Windows.Controls.TextBox;
using DrareRa.Managers.Utilities;

namespace DrareRa.Controls
{
    [TemplatePart(Name = "PART_Hours", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_Minutes", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_Seconds", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_IncreaseTime", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_DecrementTime", Type = typeof(ButtonBase))]
    public class TimePicker : Control
    {
        public static readonly DependencyProperty MinTimeProperty;
        public static readonly DependencyProperty MaxTimeProperty;
        public static readonly DependencyProperty SelectedTimeProperty;
        public static readonly DependencyProperty SelectedHourProperty;
        public static readonly DependencyProperty SelectedMinuteProperty;
        public static readonly DependencyProperty SelectedSecondProperty;
        public static readonly RoutedEvent SelectedTimeChangedEvent;

        /// <summary>
        /// Hour limits taken from MinTime and MaxTime; minutes and seconds keep 0-59 and the exact
        /// bounds are enforced by SelectedTime coercion. The defaults 0-23 apply until either bound is set.
        /// </summary>
        private int HourMinValue;
        /// <summary>
        /// Written only by the MinTime and MaxTime callbacks. They run only when a bound is set, so
        /// until then these field initialisers stand.
        /// </summary>
        private int HourMaxValue = 23;
        private int MinuteMinValue;
        private int MinuteMaxValue = 59;
        private int SecondMinValue;
        private int SecondMaxValue = 59;
        /// <summary>
        /// True while SelectedTimePropertyChanged writes the component properties back. SetNewTime
        /// checks it to avoid rebuilding the time from a half-updated set of components.
        /// </summary>
        private bool isUpdatingTime;
        private TextBox hours;
        private TextBox minutes;
        private TextBox seconds;
        /// <summary>
        /// The box that last got focus or mouse capture. IncrementDecrementTime uses it to decide
        /// which component the arrows and buttons step.
        /// </summary>
        private TextBox currentlySelectedTextBox;

        public TimeSpan MinTime 
        {
            get { return (TimeSpan)GetValue(MinTimeProperty); }
            set { SetValue(MinTimeProperty, value); }
        }
        public TimeSpan MaxTime
        {
            get { return (TimeSpan)GetValue(MaxTimeProperty); }
            set { SetValue(MaxTimeProperty, value); }
        }

        public TimeSpan SelectedTime
        {
            get { return (TimeSpan)GetValue(SelectedTimeProperty); }
            set { SetValue(SelectedTimeProperty, value); }
        }

        /// <summary>
        /// Coerce callback for SelectedTime that pins the value to the MinTime..MaxTime range, e.g.
        /// MinTime 08:00 and value 07:30 gives 08:00. MinTime is tested first, so if the bounds
        /// cross, MinTime wins.
        /// </summary>
        private static object ForceValidSelectedTime(DependencyObject sender, object value)
        {
            TimePicker timePicker = (TimePicker)sender;

            TimeSpan time = (TimeSpan)value;

            if (time < timePicker.MinTime)
            {
                return timePicker.MinTime;
            }
            else if (time > timePicker.MaxTime) 
            {
                return timePicker.MaxTime;
            }
            else 
            {
                return time;
            }
        }

        /// <summary>
        /// Runs after coercion, so e.NewValue is already within the bounds, and splits it into the
        /// hour, minute and second properties. Only the Hours, Minutes and Seconds parts are
        /// copied, so days and milliseconds are not reflected in the boxes.
        /// </summary>
        private static void SelectedTimePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            TimePicker timePicker = (TimePicker)sender;

            TimeSpan time = (TimeSpan)e.NewValue;
            TimeSpan oldTime = (TimeSpan)e.OldValue;

            // A change that began in SetNewTime still reaches here, because SetNewTime only writes
            // SelectedTime when the flag is clear. This lets a coerced value flow back to the
            // components, e.g. with MaxTime 17:30 and a current time of 17:20, typing minute 45
            // builds 17:45, which is coerced to 17:30, and the minute is set back to 30.
            if (!timePicker.isUpdatingTime)
            {
                // With the flag set, the component callbacks below still clamp, but their
                // SetNewTime calls do nothing, so SelectedTime is not rebuilt from a mix of old
                // and new parts.
                timePicker.BeginUpdateSelectedTime();

                if (timePicker.SelectedHour != time.Hours)
                {
                    timePicker.SelectedHour = time.Hours;
                }

                if (timePicker.SelectedMinute != time.Minutes)
                {
                    timePicker.SelectedMinute = time.Minutes;
                }

                if (timePicker.SelectedSecond != time.Seconds)
                {
                    timePicker.SelectedSecond = time.Seconds;
                }

                timePicker.EndUpdateSelectedTime();

                // Passes the current SelectedTime rather than e.NewValue; these match unless a
                // component callback changed something in between.
                timePicker.OnTimeSelectedChanged(timePicker.SelectedTime, oldTime);
            }
        }

        public int SelectedHour
        {
            get { return (int)GetValue(SelectedHourProperty); }
            set { SetValue(SelectedHourProperty, value); }
        }

        public int SelectedMinute
        {
            get { return (int)GetValue(SelectedMinuteProperty); }
            set { SetValue(SelectedMinuteProperty, value); }
        }

        public int SelectedSecond
        {
            get { return (int)GetValue(SelectedSecondProperty); }
            set { SetValue(SelectedSecondProperty, value); }
        }

        /// <summary>
        /// Forwards to the routed event, so handlers can also be attached on ancestors and receive
        /// it as it bubbles up.
        /// </summary>
        public event TimeSelectedChangedEventHandler SelectedTimeChanged 
        {
            add { AddHandler(SelectedTimeChangedEvent, value);}
            remove { RemoveHandler(SelectedTimeChangedEvent, value); }
        }

        static TimePicker() 
        {
            MinTimeProperty = DependencyProperty.Register(
                nameof(MinTime), typeof(TimeSpan), typeof(TimePicker),
                new UIPropertyMetadata(TimeSpan.MinValue, (sender, e) =>
                {
                    TimePicker timePicker = (TimePicker)sender;

                    // Takes only the hour part of the bound. Minutes and seconds reset to the full
                    // 0 range, and the exact limit is left to the SelectedTime coercion that
                    // CoerceValue triggers next.
                    timePicker.HourMinValue = timePicker.MinTime.Hours;
                    timePicker.MinuteMinValue = 0;
                    timePicker.SecondMinValue = 0;

                    // Re-coerces the existing SelectedTime, so narrowing a bound immediately pulls
                    // an out-of-range time inside it.
                    timePicker.CoerceValue(SelectedTimeProperty);
                }));

            MaxTimeProperty = DependencyProperty.Register(
                nameof(MaxTime), typeof(TimeSpan), typeof(TimePicker),
                new UIPropertyMetadata(TimeSpan.MaxValue, (sender, e) =>
                {
                    TimePicker timePicker = (TimePicker)sender;

                    timePicker.HourMaxValue = timePicker.MaxTime.Hours;
                    timePicker.MinuteMaxValue = 59;
                    timePicker.SecondMaxValue = 59;

                    timePicker.CoerceValue(SelectedTimeProperty);
                }));

            SelectedTimeProperty = DependencyProperty.Register(
                nameof(SelectedTime), typeof(TimeSpan), typeof(TimePicker),
                new UIPropertyMetadata(new TimeSpan(0, 0, 0), SelectedTimePropertyChanged, ForceValidSelectedTime));


            SelectedHourProperty = DependencyProperty.Register(
                nameof(SelectedHour), typeof(int), typeof(TimePicker),
                new UIPropertyMetadata(0, (sender, e) =>
                {
                    TimePicker timePicker = (TimePicker)sender;

                    // Setting the clamped value re-enters this callback once with the corrected
                    // value. Both the inner and outer passes then call SetNewTime, and the second
                    // finds SelectedTime already equal and writes nothing.
                    int clampedHourValue = MathsUtilities.Clamp(timePicker.SelectedHour, timePicker.HourMinValue, timePicker.HourMaxValue);

                    if (clampedHourValue != timePicker.SelectedHour)
                    {
                        timePicker.SelectedHour = clampedHourValue;
                    }

                    SetNewTime(timePicker);
                }));

            SelectedMinuteProperty = DependencyProperty.Register(
                nameof(SelectedMinute), typeof(int), typeof(TimePicker),
                new UIPropertyMetadata(0, (sender, e) =>
                {
                    TimePicker timePicker = (TimePicker)sender;

                    int clampedMinuteVale = MathsUtilities.Clamp(timePicker.SelectedMinute, timePicker.MinuteMinValue, timePicker.MinuteMaxValue);

                    if (clampedMinuteVale != timePicker.SelectedMinute)
                    {
                        timePicker.SelectedMinute = clampedMinuteVale;
                    }

                    SetNewTime(timePicker);
                }));

            SelectedSecondProperty = DependencyProperty.Register(
                nameof(SelectedSecond), typeof(int), typeof(TimePicker),
                new UIPropertyMetadata(0, (sender, e) =>
                {
                    TimePicker timePicker = (TimePicker)sender;

                    int clampedSecondValue = MathsUtilities.Clamp(timePicker.SelectedSecond, timePicker.SecondMinValue, timePicker.SecondMaxValue);

                    if (clampedSecondValue != timePicker.SelectedSecond)
                    {
                        timePicker.SelectedSecond = clampedSecondValue;
                    }

                    SetNewTime(timePicker);
                }));

            SelectedTimeChangedEvent = EventManager.RegisterRoutedEvent(
                nameof(SelectedTimeChanged), RoutingStrategy.Bubble, typeof(TimeSelectedChangedEventHandler), typeof(TimePicker));

            // Makes the control look up a default style keyed by its own type instead of
            // inheriting Control's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TimePicker), 
                new FrameworkPropertyMetadata(typeof(TimePicker)));
        }

        public TimePicker()
        {
            // Starts at the current local time of day, which the coercion callback then places
            // within any bounds.
            SelectedTime = DateTime.Now.TimeOfDay;
        }

        /// <summary>
        /// Expects all five template parts to be present. Each text box tracks both focus and mouse
        /// capture, so clicking into a box makes it the target of the step buttons.
        /// </summary>
        public override void OnApplyTemplate()
        {
            hours = GetTemplateChild("PART_Hours") as TextBox;
            hours.PreviewTextInput += HoursTextChanged;
            hours.KeyUp += HoursKeyUp;
            hours.GotFocus += TextGotFocus;
            hours.GotMouseCapture += TextGotFocus;

            minutes = GetTemplateChild("PART_Minutes") as TextBox;
            minutes.PreviewTextInput += MinutesTextChanged;
            minutes.KeyUp += MinutesKeyUp;
            minutes.GotFocus += TextGotFocus;
            minutes.GotMouseCapture += TextGotFocus;

            seconds = GetTemplateChild("PART_Seconds") as TextBox;
            seconds.PreviewTextInput += SecondsTextChanged;
            seconds.KeyUp += SecondsKeyUp;
            seconds.GotFocus += TextGotFocus;
            seconds.GotMouseCapture += TextGotFocus;

            (GetTemplateChild("PART_IncreaseTime") as ButtonBase).Click += IncreaseTime;

            (GetTemplateChild("PART_DecrementTime") as ButtonBase).Click += DecrementTime;
        }

        private void TextGotFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;

            currentlySelectedTextBox = textBox;
            // Puts the caret at the first digit and selects it, so the next typed character
            // overwrites the tens digit.
            textBox.CaretIndex = 0;
            HighlightDigitToChange(textBox);
        }

        /// <summary>
        /// Handles PreviewTextInput so a typed character overwrites the digit at the caret instead
        /// of being inserted. The candidate text is built, clamped into range and set as the hour.
        /// </summary>
        private void HoursTextChanged(object sender, TextCompositionEventArgs e)
        {
            string newText = AdjustText(hours, e.Text);
            // The caret position is read before the hour is set, because the next step decides
            // from it whether the units digit was just typed.
            int previousCaretIndex = hours.CaretIndex;
            ValidateAndSetHour(newText);
            AdjustCarretIndexOrMoveToNeighbour(hours, minutes, previousCaretIndex);
            // Marks the input handled so the TextBox does not also insert the raw character.
            e.Handled = true;
        }

        private void MinutesTextChanged(object sender, TextCompositionEventArgs e)
        {
            string newText = AdjustText(minutes, e.Text);
            int previousCaretIndex = minutes.CaretIndex;
            ValidateAndSetMinute(newText);
            AdjustCarretIndexOrMoveToNeighbour(minutes, seconds, previousCaretIndex);
            e.Handled = true;
        }

        private void SecondsTextChanged(object sender, TextCompositionEventArgs e)
        {
            string newText = AdjustText(seconds, e.Text);
            int previousCaretIndex = seconds.CaretIndex;
            ValidateAndSetSeconds(newText);
            // Seconds is the last box, so with no neighbour the caret stays and returns to the
            // units digit.
            AdjustCarretIndexOrMoveToNeighbour(seconds, null, previousCaretIndex);
            e.Handled = true;
        }

        /// <summary>
        /// Returns true only for Up and Down, which lets the key-up handlers skip re-reading the
        /// text after a step.
        /// </summary>
        private bool IncrementDecrementTime(Key selectedKey) 
        {
            if (selectedKey == Key.Up)
            {
                IncrementDecrementTime(true);
                return true;
            }
            else if(selectedKey == Key.Down) 
            {
                IncrementDecrementTime(false);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Left and Right move between boxes only at the text edges. Any other key apart from Up
        /// and Down re-reads the box text, which picks up edits such as Backspace or Delete.
        /// </summary>
        private void HoursKeyUp(object sender, KeyEventArgs e)
        {
            TryFocusNeighbourControl(hours, null, minutes, e.Key);
            if (!IncrementDecrementTime(e.Key))
            {
                ValidateAndSetHour(hours.Text);
            }
        }
        private void MinutesKeyUp(object sender, KeyEventArgs e)
        {
            TryFocusNeighbourControl(minutes, hours, seconds, e.Key);
            if (!IncrementDecrementTime(e.Key))
            {
                ValidateAndSetMinute(minutes.Text);
            }
        }
        private void SecondsKeyUp(object sender, KeyEventArgs e)
        {
            TryFocusNeighbourControl(seconds, minutes, null, e.Key);
            if (!IncrementDecrementTime(e.Key))
            {
                ValidateAndSetSeconds(seconds.Text);
            }
        }

        private void DecrementTime(object sender, RoutedEventArgs e)
        {
           IncrementDecrementTime(false);
        }

        private void IncreaseTime(object sender, RoutedEventArgs e)
        {
            IncrementDecrementTime(true);
        }

        /// <param name="increment">Pass true to increment or false to decrement time</param>
        private void IncrementDecrementTime(bool increment) 
        {
            if (hours == currentlySelectedTextBox)
            {
                SelectedHour = MathsUtilities.IncrementDecrementNumber(hours.Text, HourMinValue, HourMaxValue, increment);
            }
            else if (minutes == currentlySelectedTextBox)
            {
                SelectedMinute = MathsUtilities.IncrementDecrementNumber(minutes.Text, MinuteMinValue, MinuteMaxValue, increment);
            }
            else
            {
                SelectedSecond = MathsUtilities.IncrementDecrementNumber(seconds.Text, SecondMinValue, SecondMaxValue, increment);
            }
        }

        private void ValidateAndSetHour(string text)
        {
            int clampedHourValue = MathsUtilities.Clamp(text, HourMinValue, HourMaxValue);

            SelectedHour = clampedHourValue;
        }
        private void ValidateAndSetMinute(string text)
        {
            int clampedMinuteVale = MathsUtilities.Clamp(text, MinuteMinValue, MinuteMaxValue);

            SelectedMinute = clampedMinuteVale;
        }
        private void ValidateAndSetSeconds(string text)
        {
            int clampedSecondValue = MathsUtilities.Clamp(text, SecondMinValue, SecondMaxValue);

            SelectedSecond = clampedSecondValue;
        }

        /// <summary>
        /// Left moves focus only when the caret is at index 0, and Right only when it is past the
        /// last character, so arrow keys inside a box still move the caret. A null neighbour marks
        /// the first or last box.
        /// </summary>
        private static void TryFocusNeighbourControl(
            TextBox currentControl, TextBox leftControl, TextBox rightControl, Key keyPressed)
        {
            if (keyPressed == Key.Left 
                && leftControl != null
                && currentControl.CaretIndex == 0)
            {
                leftControl.Focus();
            }

            if (keyPressed == Key.Right 
                && rightControl != null
                && currentControl.CaretIndex == currentControl.Text.Length)
            {
                rightControl.Focus();
            }
        }

        /// <summary>
        /// Builds the text the box would hold after one typed character. With two digits, the
        /// character replaces the digit at the caret, e.g. "14" with caret 0 and "2" gives "24".
        /// With fewer digits, it is prepended at caret 0 or otherwise appended, e.g. "5" with caret
        /// 1 and "3" gives "53".
        /// </summary>
        private static string AdjustText(TextBox textBox, string newText)
        {
            if (textBox.Text.Length == 2)
            {
                if (textBox.CaretIndex == 0)
                {
                    return newText + textBox.Text[1];
                }
                else 
                {
                    return textBox.Text[0] + newText;
                }
            }
            else 
            {
                if (textBox.CaretIndex == 0)
                {
                    return newText + textBox.Text;
                }

                return textBox.Text + newText;
            }
        }

        /// <summary>
        /// After typing in the tens digit, the caret moves to the units digit. After typing in the
        /// units digit, focus moves to the next box, whose GotFocus handler then selects its first
        /// digit.
        /// </summary>
        private static void AdjustCarretIndexOrMoveToNeighbour(TextBox current, TextBox neighbour, int previousCaretIndex)
        {
            if (previousCaretIndex == 1 && neighbour != null)
            {
                neighbour.Focus();
                return;
            }

            current.CaretIndex = 1;
            HighlightDigitToChange(current);
        }

        private static void HighlightDigitToChange(TextBox textBox) 
        {
            // Selects a single character at the caret, showing the user which digit the next
            // keystroke replaces.
            textBox.Select(textBox.CaretIndex, 1);
        }

        /// <summary>
        /// Combines the three components into a TimeSpan and writes it only when it differs. The
        /// write goes through coercion and SelectedTimePropertyChanged, which can push corrected
        /// components back.
        /// </summary>
        private static void SetNewTime(TimePicker timePicker) 
        {
            if (!timePicker.isUpdatingTime)
            {
                TimeSpan newTime = new TimeSpan(
                    timePicker.SelectedHour,
                    timePicker.SelectedMinute,
                    timePicker.SelectedSecond);

                if (timePicker.SelectedTime != newTime)
                {
                    timePicker.SelectedTime = newTime;
                }
            }
        }

        private void BeginUpdateSelectedTime() 
        {
            isUpdatingTime = true;
        }

        private void EndUpdateSelectedTime()
        {
            isUpdatingTime = false;
        }

        /// <summary>
        /// Builds the routed event args and raises SelectedTimeChanged from this control, from
        /// where it bubbles to ancestors.
        /// </summary>
        private void OnTimeSelectedChanged(TimeSpan newTime, TimeSpan oldTime)
        {
            TimeSelectedChangedRoutedEventArgs eventArgs = new TimeSelectedChangedRoutedEventArgs(SelectedTimeChangedEvent);
            eventArgs.NewTime = newTime;
            eventArgs.OldTime = oldTime;

            RaiseEvent(eventArgs);
        }
    }
}
