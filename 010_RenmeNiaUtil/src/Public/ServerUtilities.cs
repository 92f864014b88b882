using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;

namespace RenmeNia.Util.Public
{
    /// <summary>
    /// Facts (infos) and related elements (views) of many elements, asked of the server in one bulk call each.
    /// An info result holds per element the first value the server gave for each fact, keyed by the fact's number.
    /// </summary>
    public static class ServerUtilities
    {
        /// <summary> the (translated) name of the given kind, null when the server gives none </summary>
        public static string GetTranslatedName(ELElement elt, K_CW2 nameKind)
        {
            var info = GetElementInfos(elt.Context, new[] { elt }, nameKind);
            return info[elt].TryGetValue((long)nameKind, out object name) ? name as string : null;
        }

        public static Dictionary<ELElement, ElementInfoResult> GetElementInfos<T>(SrvContext context, IEnumerable<T> elements, params K_CW2[] what)
        {
            return GetElementInfos(context, elements, what.Select(w => new ARG_InfoIn { CWhat = w }).ToList());
        }

        /// <summary> facts of the client side (ELProperties) as well as of the server (K_CW2), by number </summary>
        public static Dictionary<ELElement, ElementInfoResult> GetElementInfos<T>(SrvContext context, IEnumerable<T> elements, params long[] what)
        {
            return GetElementInfos(context, elements, what.Select(w => new ARG_InfoIn { CWhat = (K_CW2)w }).ToList());
        }

        public static Dictionary<ELElement, ElementInfoResult> GetElementInfos<T>(SrvContext context, IEnumerable<T> elements, List<ARG_InfoIn> what)
        {
            var list = elements.OfType<ELElement>().Distinct().ToList();
            var ret = list.ToDictionary(e => e, e => new ElementInfoResult());
            if (list.Count == 0)
                return ret;
            var input = what.Select(w => new ARG_InfoBulkIn { SeqElem = list, ValInfoIn = w }).ToList();
            foreach (ARG_InfoBulkResult result in ELElementHelper.GetInfoBulkSequence(context, input))
            {
                foreach (ARG_InfoBulkResultMap map in result.SeqResultMap)
                {
                    object value = FirstValue(map.ValResult);
                    if (value != null && map.OhElem is ELElement el && ret.ContainsKey(el))
                        ret[el][(long)result.ValInfoIn.CWhat] = value;
                }
            }
            return ret;
        }

        /// <summary> per element and view the first related element (key: the view's number) </summary>
        public static Dictionary<ELElement, ElementInfoResult> GetElementViews(SrvContext context, List<ELElement> elements, params K_VW2[] views)
        {
            var ret = new Dictionary<ELElement, ElementInfoResult>();
            foreach (var el in GetElementViewLists(context, elements, views))
            {
                var info = new ElementInfoResult();
                foreach (var vw in el.Value)
                {
                    if (vw.Value.Count > 0)
                        info[(long)vw.Key] = vw.Value[0];
                }
                ret[el.Key] = info;
            }
            return ret;
        }

        /// <summary> per element and view all related elements </summary>
        public static Dictionary<ELElement, Dictionary<K_VW2, List<ELElement>>> GetElementViewLists(SrvContext context, List<ELElement> elements, params K_VW2[] views)
        {
            var list = elements.Distinct().ToList();
            var ret = list.ToDictionary(e => e, e => views.ToDictionary(v => v, v => new List<ELElement>()));
            if (list.Count == 0)
                return ret;
            var input = views.Select(v => new ARG_ViewBulkIn { SeqElem = list, ValView = new ARG_View { VWhat = v } }).ToList();
            foreach (ARG_ViewBulkResult result in ELElementHelper.GetViewBulkSequence(context, input))
            {
                foreach (ARG_ViewBulkResultMap map in result.SeqResultMap)
                {
                    if (map.OhElem is ELElement el && ret.ContainsKey(el))
                        ret[el][result.ValView.VWhat].AddRange(map.SeqResult);
                }
            }
            return ret;
        }

        /// <summary> per element (in the given order) the first element of the view, as TOut (null when there is none) </summary>
        public static List<TOut> GetElementView<TIn, TOut>(SrvContext context, List<ELElement> elements, K_VW2 view) where TOut : class
        {
            var lists = GetElementViewLists(context, elements, view);
            return elements.Select(e => lists[e][view].OfType<TOut>().FirstOrDefault()).ToList();
        }

        /// <summary> the elements of type T that the view relates to the elements of the set </summary>
        public static ElementSet GetElementSet<T>(SrvContext context, ElementSet elements, K_VW2 view) where T : ELElement
        {
            return new ElementSet(GetElementViewLists(context, elements.ToList(), view).Values.SelectMany(v => v[view]).OfType<T>());
        }

        private static object FirstValue(ARG_Info info)
        {
            if (info == null)
                return null;
            if (info.SeqString.Count > 0)
                return info.SeqString[0];
            if (info.SeqLong.Count > 0)
                return info.SeqLong[0];
            if (info.SeqBoolean.Count > 0)
                return info.SeqBoolean[0];
            return null;
        }
    }
}
