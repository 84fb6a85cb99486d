/*
 * Exception subtype for exenciones; it holds only a message string.
 */
using System;

namespace Exceptions
{
    public class ExencionException : Exception
    {
        public ExencionException(string message) : base(message)
        {
        }
    }
}
