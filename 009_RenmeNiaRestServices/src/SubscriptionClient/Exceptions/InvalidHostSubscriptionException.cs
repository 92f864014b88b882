/*
 * A SubscriptionException that also records the expected host id and adds it to serialization
 * data.
 */
namespace RenmeNia.RestServices.SubscriptionClient.Exceptions
{
    using System;
    using System.Net;
    using System.Runtime.Serialization;

    [Serializable()]
    public class InvalidHostSubscriptionException : SubscriptionException, ISerializable
    {
        public string ExpectedHostId { get; private set; }

        /// <summary>
        /// currentHostId becomes ExpectedHostId. Only the code goes to the base, so Message is the
        /// Exception default.
        /// </summary>
        public InvalidHostSubscriptionException(HttpStatusCode code, string currentHostId)
            : base(code)
        {
            ExpectedHostId = currentHostId;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ExpectedHostId", ExpectedHostId);
        }
    }
}
