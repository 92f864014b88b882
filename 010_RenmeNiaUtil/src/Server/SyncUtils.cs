/*
 * Extends an element set with the elements synchronized to its stereotype-able members, read from
 * the owning model's synced-elements view. It returns the input unchanged if the input is null or
 * empty, if it has no ELContAsgnAble element, if there is no owning ADModel, if that model owns no
 * MMSyncProfile, or if it has no MMStereotypeAble elements.
 */
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.Util.Extensions;

namespace RenmeNia.Util.Server
{
    public static class SyncUtils
    {
        public static Public.ElementSet ExpandListWithSynchronizedElements(Public.ElementSet input)
        {
            if (input == null || !input.Any())
                return input;

            // The model and its context come from the first ELContAsgnAble element only, and are
            // then used for every element in the set.
            var firstEl = (ELContAsgnAble) input.FirstOrDefault(i => i is ELContAsgnAble);
            if (firstEl == null)
                return input;
            var model = firstEl.GetOwnerTransitive<ADModel>().FirstOrDefault() as ADModel;
            if (model == null)
                return input;
            if (!model.GetOwnedElement<MMSyncProfile>().Any())
                return input;
            var ohClts = input.Where(x => x is MMStereotypeAble).Cast<MMStereotypeAble>();
            if (!ohClts.Any())
                return input;

            var ctx = model.Context;
            var dic = Public.ServerUtilities.GetElementViewLists(ctx, ohClts.Cast<ELElement>().ToList(), new[]
            {
                K_VW2.CLTNYPE_SYNCED_ELEMENTS
            });

            var items = new List<ELElement>();

            foreach (var key in dic.Keys)
            {
                var synchedEls = dic[key][K_VW2.CLTNYPE_SYNCED_ELEMENTS];
                if (synchedEls.Any())
                    items.AddRange(synchedEls);
            }

            if (!items.Any())
                return input;

            // Synced elements are appended to the input set itself, which is then returned.
            input.AddRange(items.Cast<ADClientAble>());
            return input;
        }
    }
}
