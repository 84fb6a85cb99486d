/*
 * Exception subtype for the impact calculator; it holds only a message string.
 */
using System;

namespace Exceptions
{
    public class CalculadoraImpactoException : Exception
    {
        public CalculadoraImpactoException(string message) : base(message)
        {
        }
    }
}
