using System;

namespace AlveRex.MDMExceptions
{
    /// <summary>
    /// Thrown when a WBXML code page number has no table (MDMPages.getPageByNumber).
    /// </summary>
    public class InvalidPageException : Exception
    {
        public InvalidPageException(string message) : base(message)
        {
        }
    }
}
