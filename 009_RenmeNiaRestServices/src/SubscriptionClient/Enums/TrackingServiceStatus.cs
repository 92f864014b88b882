/*
 * Flags enum in which Ready (1) and Disabled (240) share no bits, and Unavailable is 0.
 */
using System;

namespace RenmeNia.RestServices.SubscriptionClient.Enums {
    [Flags()]
    public enum TrackingServiceStatus {
        Unavailable = 0,
        Ready = 1,
        Disabled = 240,
    }
}
