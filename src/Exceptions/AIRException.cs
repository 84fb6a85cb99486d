/*
 * Exception subtype for AIR work that only passes its message to Exception.
 */
using System;

namespace Exceptions
{
    public class AIRException : Exception
    {
        public AIRException(string message) : base(message)
        {
        }
    }
}
