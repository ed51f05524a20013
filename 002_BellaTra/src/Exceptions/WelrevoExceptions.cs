/*
 * Defines an abstract exception base with two concrete subclasses, ParseException and
 * InternalException. Each offers a message constructor, a message-plus-inner-exception constructor
 * and an empty constructor. Every constructor that takes a message writes it to the console as the
 * exception is built, before any handler sees it.
 */
using System;

namespace BellaTra.Exceptions
{
    public abstract class WelrevoException : Exception
    {
        public WelrevoException(String message, Exception InnerException)
            : base(message, InnerException)
        {
            Console.WriteLine(message);
        }

        public WelrevoException(String message)
            : base(message)
        {
            Console.WriteLine(message);
        }

        public WelrevoException()
        {
        }
    }

    public class ParseException : WelrevoException
    {
        public ParseException(String message, Exception InnerException)
            : base(message, InnerException)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// The base constructor already writes the message, so a subclass created with a message
        /// prints it twice, once from each constructor; the empty constructors print nothing.
        /// </summary>
        public ParseException(String message)
            : base(message)
        {
            Console.WriteLine(message);
        }

        public ParseException()
        {
        }
    }

    public class InternalException : WelrevoException
    {
        public InternalException(String message, Exception InnerException)
            : base(message, InnerException)
        {
            Console.WriteLine(message);
        }

        public InternalException(String message)
            : base(message)
        {
            Console.WriteLine(message);
        }

        public InternalException()
        {
        }
    }
}
