/*
 * Extends RestApiError with the expected host id.
 */
namespace RenmeNia.RestServices.SubscriptionClient.Classes
{
    public class RestApiInvalidHostError : RestApiError
    {
        public string ExpectedHostId { get; set; }
    }
}
