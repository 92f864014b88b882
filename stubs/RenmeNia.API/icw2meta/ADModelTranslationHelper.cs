// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2elem;
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2meta
{
	public static class ADModelTranslationHelper
	{
		/// <summary>The texts of the elements: every text definition they hold a value for, and per element its values.</summary>
		public static ARG_TextTrans GetTextTranslations<TLang, TElem>(SrvContext context, List<TLang> languages, List<TElem> elements) where TElem : ELElement
		{
			var result = new ARG_TextTrans();
			var texts = elements.SelectMany(e => e.DefValues.Keys.OfType<MMText>()).Distinct().ToList();
			result.SeqText.AddRange(texts.Select(t => new ARG_TextTransText { OhText = t, IsFlow = t.IsFlowDocument }));
			foreach (var e in elements)
			{
				var elem = new ARG_TextTransElem { OhElem = e as ADM2AttrModifyAble };
				foreach (var t in texts)
					elem.SeqValue.Add(new ARG_TextTransTextValue { OhValue = null, StrValue = e.GetValue(t), ValText = result.SeqText.First(x => x.OhText == t), IsTranslation = false });
				result.SeqElem.Add(elem);
			}
			return result;
		}
	}
}
