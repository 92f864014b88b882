/*
 * Identity contract with a settable UUID and Template and a read-only stereotype UUID.
 */
namespace SOLNONEX.Office.Shared.Interfaces.BaseInterfaces
{
    public interface IADClientAble
    {
        string UUID { get; set; }
        string Template { get; set; }
        string StereotypeUuid { get; }
    }
}
