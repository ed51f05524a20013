using System;

namespace BellaTra.AppNotifications.Base {
    /// <summary>
    /// Declares the different message types 
    /// an application can send to the user.
    /// </summary>
    public enum AppNotificationType {
        /// <summary>
        /// This type represents a normal conformation message for an event bubble
        /// </summary>
        Confirmation = 0,
        /// <summary>
        /// This type represents an error message for an error bubble
        /// </summary>
        Error = 1,
        /// <summary>
        /// This type represents a standard message for a normal bubble
        /// </summary>
        Message = 2,
        /// <summary>
        /// This type represents a warning message for a warning or global bubble
        /// </summary>
        Warning = 3,
        /// <summary>
        /// This type represents a news announcement message for a global bubble
        /// </summary>
        News = 4
    }

    /// <summary>
    /// IAppNotification - defines all of the elements necessary to 
    /// both create and / or clone an object from its interface
    /// </summary>
    public interface IAppNotification {
        /// <summary>
        /// Represents the message to pass to the end user
        /// </summary>
        String Message { get; set; }

        /// <summary>
        /// Represents the notification type to use
        /// </summary>
        AppNotificationType NotificationType { get; set; }
    }
}
