using System;

namespace AlveRex.MDMExceptions
{
    /// <summary>
    /// Thrown by the composers when a request cannot be built.
    /// </summary>
    public class ComposerException : Exception
    {
        public ComposerException(string message) : base(message)
        {
        }
    }
}
