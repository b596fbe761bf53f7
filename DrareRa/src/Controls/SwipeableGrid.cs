using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DrareRa.Controls;

/// <summary>
/// A tablet swipe gesture enabled Grid.
/// </summary>
public class SwipeableGrid : Grid {
    /// <summary>
    /// Horizontal distance, in the units of the touch position, that counts as a swipe. From a
    /// touch-down at X=100, passing 160 fires right and passing 40 fires left.
    /// </summary>
    private const int swipeLength = 60;

    public static readonly RoutedEvent SwipeRightEvent = EventManager.RegisterRoutedEvent(
        /* RoutedEvent Name: */ nameof(SwipeRight),
        /* Routing strategy: */ RoutingStrategy.Bubble,
        /* Event handler type: */ typeof(RoutedEventHandler),
        /* Owner type: */ typeof(SwipeableGrid)
        );

    public static readonly RoutedEvent SwipeLeftEvent = EventManager.RegisterRoutedEvent(
        /* RoutedEvent Name: */ nameof(SwipeLeft),
        /* Routing strategy: */ RoutingStrategy.Bubble,
        /* Event handler type: */ typeof(RoutedEventHandler),
        /* Owner type: */ typeof(SwipeableGrid)
        );

    /// <summary>
    /// Vertical movement is never checked; only X decides the direction.
    /// </summary>
    private TouchPoint touchDownPoint = null;
    private bool swipeGestureIsComplete = false;

    #region Public Events

    public event RoutedEventHandler SwipeRight {
        add => AddHandler(SwipeRightEvent, value);
        remove => RemoveHandler(SwipeRightEvent, value);
    }

    public event RoutedEventHandler SwipeLeft {
        add => AddHandler(SwipeLeftEvent, value);
        remove => RemoveHandler(SwipeLeftEvent, value);
    }

    #endregion Public Events

    #region Constructor

    public SwipeableGrid() {
        TouchDown += this_TouchDown;
        TouchMove += this_TouchMove;
        TouchUp += this_TouchUp;
    }

    #endregion Constructor

    #region Event Handlers

    private void this_TouchDown(object sender, TouchEventArgs e) {
        touchDownPoint = e.GetTouchPoint(sender as IInputElement);
        swipeGestureIsComplete = false;
    }

    /// <summary>
    /// Fires right away when user swipes to indicate user intention, not when user release fingers from screen.
    /// </summary>
    private void this_TouchMove(object sender, TouchEventArgs e) {
        // At most one swipe event fires per touch. The flag is cleared on the next touch-down or
        // touch-up.
        if (swipeGestureIsComplete) return;

        var touchMovePoint = e.GetTouchPoint(sender as IInputElement);

        // With no recorded touch-down the lifted comparison is against null and is false, so
        // nothing fires.
        if (touchMovePoint.Position.X > (touchDownPoint?.Position.X + swipeLength)) {
            // Swiped right
            swipeGestureIsComplete = true;
            RaiseEvent(new RoutedEventArgs(SwipeRightEvent));
        }
        else if (touchMovePoint.Position.X < (touchDownPoint?.Position.X - swipeLength)) {
            // Swiped left
            swipeGestureIsComplete = true;
            RaiseEvent(new RoutedEventArgs(SwipeLeftEvent));
        }
    }

    /// <summary>
    /// Clears swipe gesture
    /// </summary>
    private void this_TouchUp(object sender, TouchEventArgs e) {
        swipeGestureIsComplete = false;
    }

    #endregion Event Handlers
}
