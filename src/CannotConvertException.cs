using System;

namespace LineScanCalculator
{
    /// <summary>
    /// Thrown for a speed unit that has no fixed length, such as parts per minute.
    /// </summary>
    public class CannotConvertException : Exception
    {
        public CannotConvertException() : base("The unit cannot be converted to a length per time.") {
        }
    }
}
