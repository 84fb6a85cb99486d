/*
 * Exception subtype for updates; it carries only the message it is given.
 */
using System;

namespace Exceptions
{
    public class ActualizacionException : Exception
    {
        public ActualizacionException(string message) : base(message)
        {
        }
    }
}
