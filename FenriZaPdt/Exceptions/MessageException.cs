/*
 * Serializable exception type with the three standard constructors, and no members of its own.
 */
using System;

namespace FenriZa.Pdt.Exceptions
{
    [Serializable]
    public class MessageException : Exception
    {
        public MessageException() : base() { }
        public MessageException(string message) : base(message) { }
        public MessageException(string message, Exception inner) : base(message, inner) { }
    }
}
