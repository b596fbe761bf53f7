using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace DrareRa.Controls;

/// <summary>
/// BufferedClampedSlider control is similar to standard slider, but there are two clamp thumbs in both sides.
/// Exposes Minimum, Maximum, LeftClamp, RightClamp, Value and Change properties for binding.
/// </summary>
[DefaultEvent("ValueChanged")]
[DefaultProperty("Value")]
[Localizability(LocalizationCategory.Ignore)]
[TemplatePart(Name = TrackMainName, Type = typeof(Track))]
[TemplatePart(Name = TrackLeftName, Type = typeof(Track))]
[TemplatePart(Name = TrackRightName, Type = typeof(Track))]
public class BufferedClampedSlider : UserControl
{
    /// <summary>
    /// Names of the three Track parts looked up in the control template; they must match the x:Name
    /// values in the style.
    /// </summary>
    private const string TrackLeftName = "PART_TrackLeftClamp";
    private const string TrackMainName = "PART_TrackMain";
    private const string TrackRightName = "PART_TrackRightClamp";
    /// <summary>
    /// Each Track stays null until OnApplyTemplate runs, and afterwards whenever the template lacks
    /// that part.
    /// </summary>
    private Track trackMain = null;
    private Track trackLeft = null;
    private Track trackRight = null;

    #region CommandProperties

    /// <summary>
    /// Increase value command.
    /// </summary>
    private static RoutedCommand _increaseValueCommand = null;
    /// <summary>
    /// Decrease value command.
    /// </summary>
    private static RoutedCommand _decreaseValueCommand = null;

    /// <summary>
    /// Increase value command.
    /// </summary>
    /// <value>Increase value command.</value>
    public static RoutedCommand IncreaseValue
    {
        get
        {
            return _increaseValueCommand;
        }
    }

    /// <summary>
    /// Decrease value command.
    /// </summary>
    /// <value>Decrease value command.</value>
    public static RoutedCommand DecreaseValue
    {
        get
        {
            return _decreaseValueCommand;
        }
    }

    /// <summary>
    /// Initialize commands.
    /// </summary>
    private static void InitializeCommands()
    {
        // The commands are created once per type, in the static constructor, so every instance
        // shares them.
        _increaseValueCommand = new RoutedCommand("IncreaseValue", typeof(BufferedClampedSlider));
        _decreaseValueCommand = new RoutedCommand("DecreaseValue", typeof(BufferedClampedSlider));

        // Class command bindings send Execute to the static handlers, with the slider that
        // received the command as sender.
        CommandManager.RegisterClassCommandBinding(typeof(BufferedClampedSlider),
            new CommandBinding(IncreaseValue, OnIncreaseValueCommand));
        CommandManager.RegisterClassCommandBinding(typeof(BufferedClampedSlider),
            new CommandBinding(DecreaseValue, OnDecreaseValueCommand));

        // PageUp and PageDown act only when the slider or a child of it has keyboard focus,
        // because the gestures are bound at class level.
        CommandManager.RegisterClassInputBinding(typeof(BufferedClampedSlider),
            new InputBinding(IncreaseValue, new KeyGesture(Key.PageUp)));
        CommandManager.RegisterClassInputBinding(typeof(BufferedClampedSlider),
            new InputBinding(DecreaseValue, new KeyGesture(Key.PageDown)));
    }

    /// <summary>
    /// Invokes the IncreaseValue command when IncreaseValue button is clicked.
    /// </summary>
    /// <param name="sender">DependencyObject shich raised the event.</param>
    /// <param name="e">Parameters of command execution.</param>
    private static void OnIncreaseValueCommand(object sender, ExecutedRoutedEventArgs e)
    {
        // The sender may be a type other than this slider, so a failed cast is ignored rather than
        // thrown.
        BufferedClampedSlider bufferedClampedSlider = sender as BufferedClampedSlider;
        if (bufferedClampedSlider is not null)
            bufferedClampedSlider.OnIncreaseValue();
    }

    /// <summary>
    /// Invokes the DecreaseValue command when DecreaseValue button is clicked.
    /// </summary>
    /// <param name="sender">DependencyObject which raised the event.</param>
    /// <param name="e">Parameters of command execution.</param>
    private static void OnDecreaseValueCommand(object sender, ExecutedRoutedEventArgs e)
    {
        BufferedClampedSlider bufferedClampedSlider = sender as BufferedClampedSlider;
        if (bufferedClampedSlider is not null)
            bufferedClampedSlider.OnDecreaseValue();
    }

    #endregion

    #region Methods

    /// <summary>
    /// Increase value method.
    /// </summary>
    protected virtual void OnIncreaseValue()
    {
        // Adds Change to Value, limited by Maximum and the right clamp.
        // With Value 0.5 and Change 0.5 the result is 1.0.
        Value = Math.Min(Value + Change, Math.Min(RightClamp, Maximum));
    }

    /// <summary>
    /// Decrease value method.
    /// </summary>
    protected virtual void OnDecreaseValue()
    {
        // Subtracts one Change step. From the defaults, 0.5 becomes 0.0.
        Value = Math.Max(Value - Change, Math.Max(LeftClamp, Minimum));
    }

    #endregion

    #region minimumProperty
    /// <summary>
    /// Minimum property.
    /// </summary>
    public static DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(double),
        typeof(BufferedClampedSlider), new UIPropertyMetadata(0.0, new PropertyChangedCallback(onMinimumValueChanged)));

    /// <summary>
    /// Method called when minimum value changed.
    /// </summary>
    /// <param name="d">DependencyObject to which the event relates.</param>
    /// <param name="e">Event arguments.</param>
    private static void onMinimumValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
    }

    /// <summary>
    /// Minimum property.
    /// </summary>
    /// <value>Minimum value.</value>
    public double Minimum
    {
        get
        {
            // The other dependency properties keep the same default range as Minimum 0.0 and
            // Maximum 1.0: clamps at 0.0 and 1.0, and Value at 0.5.
            return (double)GetValue(MinimumProperty);
        }
        set
        {
            SetValue(MinimumProperty, value);
        }
    }

    #endregion

    #region MaximumProperty

    /// <summary>
    /// Maximum property.
    /// </summary>
    public static DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(double),
       typeof(BufferedClampedSlider), new UIPropertyMetadata(1.0, new PropertyChangedCallback(onMaximumValueChanged)));

    /// <summary>
    /// Method called when maximum value changed.
    /// </summary>
    /// <param name="d">DependencyObject to which the event relates.</param>
    /// <param name="e">Event arguments.</param>
    private static void onMaximumValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
    }

    /// <summary>
    /// Maximum property.
    /// </summary>
    /// <value>Maximum value.</value>
    public double Maximum
    {
        get
        {
            return (double)GetValue(MaximumProperty);
        }
        set
        {
            SetValue(MaximumProperty, value);
        }
    }

    #endregion

    #region LeftClampProperty
    /// <summary>
    /// Left clamp property.
    /// </summary>
    public static DependencyProperty LeftClampProperty = DependencyProperty.Register("LeftClamp", typeof(double), typeof(BufferedClampedSlider), new UIPropertyMetadata(0.0, new PropertyChangedCallback(onLeftClampValueChanged)));

    /// <summary>
    /// Method called when left clamp value changed.
    /// </summary>
    /// <param name="d">DependencyObject to which the event relates.</param>
    /// <param name="e">Event arguments.</param>
    private static void onLeftClampValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
    }

    /// <summary>
    /// Left clamp property.
    /// </summary>
    /// <value>Left clamp value.</value>
    public double LeftClamp
    {
        get
        {
            return (double)GetValue(LeftClampProperty);
        }
        set
        {
            SetValue(LeftClampProperty, value);
        }
    }

    #endregion

    #region RightClampProperty
    /// <summary>
    /// Right clamp property.
    /// </summary>
    public static DependencyProperty RightClampProperty = DependencyProperty.Register("RightClamp", typeof(double), typeof(BufferedClampedSlider), new UIPropertyMetadata(1.0, new PropertyChangedCallback(onRightClampValueChanged)));

    /// <summary>
    /// Method called when right clamp value changed.
    /// </summary>
    /// <param name="d">DependencyObject to which the event relates.</param>
    /// <param name="e">Event arguments.</param>
    private static void onRightClampValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
    }

    /// <summary>
    /// Right clamp property.
    /// </summary>
    /// <value>Right clamp value.</value>
    public double RightClamp
    {
        get
        {
            return (double)GetValue(RightClampProperty);
        }
        set
        {
            SetValue(RightClampProperty, value);
        }
    }

    #endregion

    #region ValueProperty

    /// <summary>
    /// Value property.
    /// </summary>
    public static DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double),
       typeof(BufferedClampedSlider), new UIPropertyMetadata(0.5, new PropertyChangedCallback(onValuePropertyChanged)));

    /// <summary>
    /// Method called when value property changed.
    /// </summary>
    /// <param name="d">DependencyObject to which the event relates.</param>
    /// <param name="e">Event arguments.</param>
    private static void onValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
    }

    /// <summary>
    /// Value property.
    /// </summary>
    /// <value>Main value.</value>
    public double Value
    {
        get
        {
            return (double)GetValue(ValueProperty);
        }
        set
        {
            SetValue(ValueProperty, value);
        }
    }

    #endregion

    #region ChangeProperty

    /// <summary>
    /// Change property.
    /// </summary>
    public static DependencyProperty ChangeProperty = DependencyProperty.Register("Change", typeof(double),
       typeof(BufferedClampedSlider), new UIPropertyMetadata(0.5));

    /// <summary>
    /// Change property.
    /// </summary>
    /// <value>Step used by the increase and decrease commands.</value>
    public double Change
    {
        get
        {
            return (double)GetValue(ChangeProperty);
        }
        set
        {
            SetValue(ChangeProperty, value);
        }
    }

    #endregion

    /// <summary>
    /// Static constructor needed for static initialization and default style obtaining.
    /// </summary>
    static BufferedClampedSlider()
    {
        // Commands must exist before any instance is built, since the class bindings refer to
        // them.
        InitializeCommands();
        // Points the default style key at this type, so the theme must supply a style keyed by
        // BufferedClampedSlider, or the control renders with no template.
        DefaultStyleKeyProperty.OverrideMetadata(typeof(BufferedClampedSlider),
            new FrameworkPropertyMetadata(typeof(BufferedClampedSlider)));
    }

    /// <summary>
    /// Calls when UI template of the control is applied.
    /// Gets the control parts.
    /// </summary>
    public override void OnApplyTemplate()
    {
        // Each template part is fetched with a soft cast, so a missing part or one of the wrong
        // type leaves its field null instead of throwing.
        base.OnApplyTemplate();
        // Get main tracks.
        TrackMain = GetTemplateChild(TrackMainName) as Track;
        TrackLeft = GetTemplateChild(TrackLeftName) as Track;
        TrackRight = GetTemplateChild(TrackRightName) as Track;
    }

    /// <summary>
    /// Gets or sets the main slider track.
    /// </summary>
    /// <value>The main slider track.</value>
    internal Track TrackMain
    {
        get
        {
            return trackMain;
        }

        set
        {
            trackMain = value;
        }
    }

    /// <summary>
    /// Gets or sets the left clamp track.
    /// </summary>
    /// <value>The left clamp track.</value>
    internal Track TrackLeft
    {
        get
        {
            return trackLeft;
        }

        set
        {
            trackLeft = value;
        }
    }

    /// <summary>
    /// Gets or sets the right clamp track.
    /// </summary>
    /// <value>The right clamp track.</value>
    internal Track TrackRight
    {
        get
        {
            return trackRight;
        }

        set
        {
            trackRight = value;
        }
    }
}
