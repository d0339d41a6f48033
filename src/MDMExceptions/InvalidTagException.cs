using System;

namespace AlveRex.MDMExceptions
{
    /// <summary>
    /// Thrown when a tag name or tag token is not on the current WBXML code page.
    /// </summary>
    public class InvalidTagException : Exception
    {
        public InvalidTagException(string message) : base(message)
        {
        }
    }
}
