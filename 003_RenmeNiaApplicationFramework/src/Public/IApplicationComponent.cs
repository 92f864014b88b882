
/*
 * Exposes a ComponentDescription and handles a Request for a given ModelDockSite.
 */
namespace RenmeNia.ApplicationFramework.Public
{
    public interface IApplicationComponent
    {
        ComponentDescription Description { get; }
        void RequestHandler(ModelDockSite site, Request req);
    }
}
