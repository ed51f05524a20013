using System;
namespace BellaTra.Services
{
  /// <summary>
  /// Enum containing notification types for FrmNotification style popup windows.
  /// </summary>
  public enum NotificationType
  {
    /// <summary>
    /// Windows displays a red header with a custom red icon.
    /// </summary>
    Error = 0,

    /// <summary>
    /// Windows displays a yellow header with a custom yellow icon.
    /// </summary>
    Warning = 1,

    /// <summary>
    /// Windows displays a green header with a custom green icon.
    /// </summary>
    Success = 2,

    /// <summary>
    /// Windows displays a gray header with a custom lightbulb icon. Normal style notification.
    /// </summary>
    Default = 3
  }
}
