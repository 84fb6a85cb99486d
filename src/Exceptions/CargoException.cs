/*
 * Exception subtype for cargos that only passes its message to Exception.
 */
using System;

namespace Exceptions
{
    public class CargoException : Exception
    {
        public CargoException(string message) : base(message)
        {
        }
    }
}
