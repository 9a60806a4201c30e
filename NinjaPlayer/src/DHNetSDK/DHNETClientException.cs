/*
 * Exception that carries a numeric error code and a message; Message is overridden to return that
 * stored text rather than the base class message.
 */
using System;

namespace NinjaPlayer.DHNetSDK
{
   public class DHNETClientException : Exception
    {
        public int ErrorCode { get; private set; }

        string _message;
        public override string Message
        {
            get { return _message; }
        }

        public DHNETClientException(int errorCode, string message)
        {
            ErrorCode = errorCode;
            _message = message;
        }
    }
}
