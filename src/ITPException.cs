using System;

namespace ItpException
{
    /// <summary>
    /// Thrown by BitData when a value, size or argument can't be handled.
    /// </summary>
    [Serializable]
    public class ITPException : Exception
    {
        /// <summary>
        /// Carries only a message; callers get no inner exception.
        /// </summary>
        public ITPException(string message)
            : base(message)
        { }
    }
}
