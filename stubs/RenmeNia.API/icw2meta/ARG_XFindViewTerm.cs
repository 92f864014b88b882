// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	/// <summary>
	/// Counts the elements related to an element by the view (its owner, its owned elements or its
	/// stereotype), of the class and stereotype where given and holding the where term, and compares
	/// the count by the operator. Used as a collect term, it hands out those related elements.
	/// </summary>
	public class ARG_XFindViewTerm : ARG_XFindTerm
	{
		public ARG_XFindViewTerm(bool isNot, K_VATTR vattr, K_OPERATOR op, int count, Type metaClass, ELElement stereotype, ARG_XFindTerm where) : base(isNot)
		{
			Vattr = vattr; Operator = op; Count = count; MetaClass = metaClass; Stereotype = stereotype; Where = where;
		}

		public K_VATTR Vattr { get; set; }
		public K_OPERATOR Operator { get; set; }
		public int Count { get; set; }
		public Type MetaClass { get; set; }
		public ELElement Stereotype { get; set; }
		public ARG_XFindTerm Where { get; set; }

		public IEnumerable<ELElement> Related(ELElement element) =>
			ELElementHelper.View(element, new ARG_View { VWhat = ADFindAbleHelper.Views.TryGetValue(Vattr, out var what) ? what : K_VW2.VW2_EL }).Where(e => (MetaClass == null || MetaClass.IsInstanceOfType(e)) && (Stereotype == null || e.Stereotype == Stereotype) && (Where == null || Where.Matches(e)));

		protected override bool Test(ELElement element) =>
			Compare(Related(element).Count().ToString(CultureInfo.InvariantCulture), Operator, false, Count.ToString(CultureInfo.InvariantCulture));
	}
}
