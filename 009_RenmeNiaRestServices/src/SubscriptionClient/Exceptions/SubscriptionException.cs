/*
 * An exception carrying an HTTP status code, with an optional message and inner exception.
 * GetObjectData adds Code to the serialization data after the base entries, so the code is stored
 * along with the message and inner exception.
 */
namespace RenmeNia.RestServices.SubscriptionClient.Exceptions
{
    using System;
    using System.Net;
    using System.Runtime.Serialization;

    [Serializable()]
    public class SubscriptionException : Exception, ISerializable
    {
        public HttpStatusCode Code { get; private set; }

        public SubscriptionException(HttpStatusCode code) : base()
        {
            this.Code = code;
        }

        public SubscriptionException(HttpStatusCode code, string message)
            : base(message)
        {
            this.Code = code;
        }

        public SubscriptionException(HttpStatusCode code, string msg, Exception e)
            : base(msg, e)
        {
            this.Code = code;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info,context);
            info.AddValue("Code", Code);
        }
    }
}
