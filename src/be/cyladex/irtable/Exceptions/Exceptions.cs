/*
 * Exception types for the IR table code; ComTimeOutException and NoAVInterfaceException derive
 * from ComException, so catching ComException also catches them, while the rest derive straight
 * from Exception.
 */
using System;

namespace be.cyladex.irtable.Exceptions
{
    [Serializable]
    public class ComException : Exception
    {}
    public class ComTimeOutException : ComException
    {}
    /// <summary>
    /// Only this type and RcvCodeException accept a message.
    /// </summary>
    public class InvalidClipBoardDataException : Exception
    {
        public InvalidClipBoardDataException(string message) : base(message) { }
    }
    public class InvalidCodePartTypeException : Exception
    { }
    public class NoAVInterfaceException : ComException
    {}
    public class NoSuchCodePartException : Exception
    {}
    public class CodeTooLongException : Exception
    {}
    public class RcvCodeException : Exception
    {
        public RcvCodeException(string Message) : base (Message)
        { }
    }
}
