/*
 * Four levels stored as a short, with implicit values 0 (Equal) to 3 (Incompatible).
 */
using RenmeNia.API.srv.excellence;

namespace RenmeNia.ApplicationFramework.Local
{
    public enum Compatibility : short
    {
        Equal,
        Openable,
        Transformable,
        Incompatible,
    }
}
