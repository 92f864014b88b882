/*
 * Typed clone contract that returns T, unlike System.ICloneable, which returns object.
 */
namespace SOLNONEX.Office.Shared.Interfaces
{
    public interface ICloneable<T>
    {
        T Clone();
    }
}
