/*
 * Wraps a single bool in an object under the property name value.
 */
namespace RenmeNia.RestServices.Classes.Common {
    public class RetBoolean {
        public bool value{ get; set; }
    }
}
