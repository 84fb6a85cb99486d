/*
 * Exception subtype for secretarías; it carries only the message it is given.
 */
using System;

namespace Exceptions
{
    public class SecretariaException : Exception
    {
        public SecretariaException(string message) : base(message)
        {
        }
    }
}
