/*
 * Exception subtype for impact answers that only passes its message to Exception.
 */
using System;

namespace Exceptions
{
    public class RespuestaImpactoException : Exception
    {
        public RespuestaImpactoException(string message) : base(message)
        {
        }
    }
}
