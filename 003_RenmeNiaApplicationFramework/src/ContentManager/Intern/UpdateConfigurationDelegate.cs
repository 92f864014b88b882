/*
 * Callback signature that receives the ModelDockSite to update.
 */
using RenmeNia.Util.Public;

namespace RenmeNia.ApplicationFramework.ContentManager.Intern
{
    public delegate void UpdateConfigurationDelegate(RenmeNia.ApplicationFramework.Public.ModelDockSite site);
}
