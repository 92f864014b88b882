using System.Linq;
using RenmeNia.API.icw2elem;

namespace RenmeNia.Util.Server
{
    /// <summary>
    /// Checks of the model configuration: whether an element's configured list (an attribute holding client ids)
    /// admits another element.
    /// </summary>
    public static class ConfigurationChecker
    {
        /// <summary>
        /// true when the list <paramref name="vattr"/> of the element <paramref name="elementId"/> holds
        /// <paramref name="valueId"/>; an element without such a list restricts nothing
        /// </summary>
        public static bool Check(long mdlId, long elementId, K_VATTR vattr, long valueId)
        {
            ELElement element = ServerInfos.ModelRoot?.Context?.FindByClientId((int)elementId);
            string list = element?.GetValue(vattr);
            if (string.IsNullOrEmpty(list))
                return true;
            return list.Split(';', ',', ' ').Contains(valueId.ToString());
        }
    }
}
