/*
 * Defines a single hub error kind, UNKNOWN, with value 0.
 */
namespace RenmeNia.RestServices.Exceptions.Hub {
    public enum HubExceptionType {
        UNKNOWN
    }
}
