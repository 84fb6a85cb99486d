/*
 * Exception subtype for anteproyectos that only passes its message to the base class.
 */
using System;

namespace Exceptions
{
    public class AnteproyectoException : Exception
    {
        public AnteproyectoException(string message) : base(message)
        {
        }
    }
}
