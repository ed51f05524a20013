using System;

namespace BellaTra.Exceptions
{
    /// <summary>
    /// This exception appears when an invalid user action is performed
    /// </summary>
    public class UserException : WelrevoException
    {
        public UserException(string message, Exception InnerException)
            : base(message, InnerException)
        {
            // Every construction with a message also writes it to the console, even if the
            // exception is never thrown.
            Console.WriteLine(message);
        }

        public UserException(string message)
            : base(message)
        {
            Console.WriteLine(message);
        }

        public UserException() { }
    }
}
