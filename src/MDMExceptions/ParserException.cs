using System;

namespace AlveRex.MDMExceptions
{
    /// <summary>
    /// Thrown by WBXMLParser on a body it cannot read.
    /// </summary>
    public class ParserException : Exception
    {
        public ParserException(string message) : base(message)
        {
        }
    }
}
