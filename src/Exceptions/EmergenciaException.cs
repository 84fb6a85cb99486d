/*
 * Exception subtype for emergencias that only passes its message to the base class.
 */
using System;

namespace Exceptions
{
    public class EmergenciaException : Exception
    {
        public EmergenciaException(string message) : base(message)
        {
        }
    }
}
