/*
 * An error reply holding an HTTP status code, an error code string and a message.
 */
namespace RenmeNia.RestServices.SubscriptionClient.Classes
{
    using System.Net;
    using System.Runtime.Serialization;

    [DataContract]
    public class RestApiError
    {
        public HttpStatusCode StatusCode { get; set; }
        public string ErrorCode { get; set; }
        public string Message { get; set; }
    }
}
