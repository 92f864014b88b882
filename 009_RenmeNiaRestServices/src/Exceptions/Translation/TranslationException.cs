/*
 * An exception that always carries an HTTP status code, with an optional message and inner
 * exception. The three constructors differ only in what they pass to the Exception base.
 */
namespace RenmeNia.RestServices.Exceptions.Translation
{
    using System;
    using System.Net;

    [Serializable()]
    public class TranslationException : Exception
    {
        public HttpStatusCode Code { get; private set; }

        public TranslationException(HttpStatusCode code) : base()
        {
            this.Code = code;
        }

        public TranslationException(HttpStatusCode code, string message)
            : base(message)
        {
            this.Code = code;
        }

        public TranslationException(HttpStatusCode code, string msg, Exception e)
            : base(msg, e)
        {
            this.Code = code;
        }
    }
}
