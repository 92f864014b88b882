/*
 * Wraps a single string in an object under the property name value.
 */
namespace RenmeNia.RestServices.Classes.Common {
    public class RetString {
        public string value{ get; set; }
    }
}
