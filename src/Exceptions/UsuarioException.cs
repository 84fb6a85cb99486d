/*
 * Declares an exception type that carries only a message, passed unchanged to Exception.
 */
using System;

namespace Exceptions
{
    public class UsuarioException : Exception
    {
        public UsuarioException(string message) : base(message)
        {
        }
    }
}
