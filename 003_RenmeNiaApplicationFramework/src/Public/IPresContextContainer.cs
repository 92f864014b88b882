/*
 * Returns a PRPresContext from the implementing object.
 */
using RenmeNia.API.icw2pres;

namespace RenmeNia.ApplicationFramework.Public
{
    public interface IPresContextContainer
    {
        PRPresContext GetPresContext();
    }
}
