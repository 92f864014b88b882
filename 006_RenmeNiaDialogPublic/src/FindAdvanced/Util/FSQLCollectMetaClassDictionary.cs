/*
 * Declares FSQLCollectMetaClassDictionary, an internal class in the FindAdvanced utilities
 * namespace with no members.
 */
using RenmeNia.API;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;

using RenmeNia.Util.Public;
using RenmeNia.Dialog.Public.FindAdvanced.InoGrammar;
using RenmeNia.Nls;

namespace RenmeNia.Dialog.Public.FindAdvanced.Util {
    internal class FSQLCollectMetaClassDictionary {
       
    }
}
