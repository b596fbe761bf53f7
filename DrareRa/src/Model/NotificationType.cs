namespace DrareRa.Model
{
  /// <summary>
  /// The type of a notification.
  /// </summary>
  public enum NotificationType
  {
    /// <summary>
    /// Update marks notifications about a new application version.
    /// </summary>
    Info,
    Error,
    Update,
    Warning
  }
}
