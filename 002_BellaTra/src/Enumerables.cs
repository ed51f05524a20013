using System;

namespace BellaTra {
    /// <summary>
    /// Used to describe the four supported modifiers available.
    /// </summary>
    [Flags()]
    public enum ModifierKeys : uint {
        /// <summary>
        /// Values are distinct bits so modifiers can be combined, for example Control and Shift
        /// give 6.
        /// </summary>
        Alt = 1,
        Control = 2,
        Shift = 4,
        Win = 8
    }

    /// <summary>
    /// Used to describe the three different notification window types available
    /// </summary>
    public enum NotificationBoxType {
        /// <summary>
        /// A notification box that stands out from other boxes, to notify a user that a task is late
        /// </summary>
        Late = 0,
        /// <summary>
        /// A simple notification box that displays an update message when a task or event has been modified.
        /// </summary>
        Notification = 1,
        /// <summary>
        /// A notification box that stands next to other boxes, that reminds a user of a task that's about to be late
        /// </summary>
        Reminder = 2
    }
}
