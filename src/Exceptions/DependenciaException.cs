/*
 * Exception subtype for dependencias; it carries only the message it is given.
 */
using System;

namespace Exceptions
{
    public class DependenciaException : Exception
    {
        public DependenciaException(string message) : base(message)
        {
        }
    }
}
