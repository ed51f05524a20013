/*
 * An exception for service failures that echoes its message to the console when built with one;
 * the parameterless form prints nothing.
 */
using System;

namespace BellaTra.Exceptions
{
    public class ServiceException : WelrevoException
    {
        public ServiceException(string message, Exception InnerException) : base(message, InnerException) 
        {
            Console.WriteLine(message);
        }
        public ServiceException(string message) : base(message)
        {
            Console.WriteLine(message);
        }
        public ServiceException() : base() { }
    }
}
