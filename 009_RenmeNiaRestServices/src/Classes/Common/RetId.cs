/*
 * Wraps a single id string in an object under the property name value.
 */
namespace RenmeNia.RestServices.Classes.Common {
    public class RetId {
        public string value{ get; set; }
    }
}
