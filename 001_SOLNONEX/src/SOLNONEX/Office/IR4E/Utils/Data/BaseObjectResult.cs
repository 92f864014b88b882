/*
 * Pairs a managed object with an anchor object; either may be left null.
 */
namespace SOLNONEX.Office.IR4E.Utils.Data
{
    public class BaseObjectResult
    {
        public BaseObject ManagedObject { get; set; }

        public BaseObject AnchorObject { get; set; }
    }

}
