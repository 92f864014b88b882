/*
 * An exception carrying an HTTP status code. Unlike the other exceptions here, the code is the
 * last constructor argument, after the message and any inner exception.
 */
namespace RenmeNia.RestServices.SubscriptionClient.Exceptions
{
    using System;
    using System.Net;

    [Serializable]
    public class AuthenticationException : Exception
    {
        public HttpStatusCode StatusCode { get; private set; }

        public AuthenticationException(string message, HttpStatusCode code) : base(message)
        {
            StatusCode = code;
        }

        public AuthenticationException(string msg, Exception e, HttpStatusCode code) : base(msg, e)
        {
            StatusCode = code;
        }
    }
}
