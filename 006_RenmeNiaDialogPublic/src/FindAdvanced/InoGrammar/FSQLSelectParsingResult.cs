/*
 * Turns the classifiers recognized in a SELECT query into a tree of find terms. GetXFindArg
 * rejects an empty classifier list with a localized exception that names the stereotype, metaclass
 * and profile requested. Otherwise it first tries GetStereotypeXFindArg, which builds one compact
 * AND term when every classifier is a stereotype of the same metaclass. Failing that, it ORs
 * together one term per classifier, or returns null when the list holds the elements placeholder.
 * The static scope table is shared by all instances and returned by the GetScopeTableItems
 * override.
 */
namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{
    using System;
    using System.Collections.Generic;
    using RenmeNia.API.icw2elem;
    using RenmeNia.API.icw2meta;
    using RenmeNia.API.srv;
    using RenmeNia.Dialog.Public.FindAdvanced.Util;
    using RenmeNia.Nls;
    using Irony.Parsing;

    class FSQLSelectParsingResult : FSQLClassifierParsingResult
    {
        /// <summary>
        /// Static and read-only, so every instance returns this same list object. The entries are
        /// grouped by the scope value they carry last.
        /// </summary>
        static readonly List<TblItem> ScopeTableItems = new List<TblItem>
        {
            new TblItem(TT.KeySel, TT.Null, true, FSQLScope.KeyFrom), new TblItem(TT.Pattern, TT.KeySel, false, FSQLScope.KeyFrom),

            new TblItem(TT.KeyFrom, TT.Null, true, FSQLScope.FromExpr), new TblItem(TT.Pattern, TT.KeyFrom, false, FSQLScope.FromExpr),
            new TblItem(TT.Stereotype, TT.Null, false, FSQLScope.FromExpr), new TblItem(TT.MetaClass, TT.Null, false, FSQLScope.FromExpr),

            new TblItem(TT.Stereotype, TT.Null, true, FSQLScope.KeyWhere), new TblItem(TT.MetaClass, TT.Null, true, FSQLScope.KeyWhere), new TblItem(TT.Profile, TT.Null, true, FSQLScope.KeyWhere),
            new TblItem(TT.Pattern, TT.Stereotype, false, FSQLScope.KeyWhere), new TblItem(TT.Pattern, TT.MetaClass, false, FSQLScope.KeyWhere), new TblItem(TT.Pattern, TT.Profile, false, FSQLScope.KeyWhere),

            new TblItem(TT.KeyEls, TT.Null, true, FSQLScope.KeyWhere)
        };

        internal override List<TblItem> GetScopeTableItems()
        {
            return ScopeTableItems;
        }

        internal FSQLSelectParsingResult(Model mdl, Irony.Parsing.Grammar g, string text) : base(mdl, g, text)
        {
        }

        /// <summary>
        /// Example: a metaclass A and a stereotype S on metaclass B give OR(VOCL A, AND(VOCL B,
        /// script id = S)). The flag passed with each VOCL term is the negation of the metaclass's
        /// IsAbstract.
        /// </summary>
        internal ARG_XFindTerm GetXFindArg()
        {
            var res = new ARG_XFindOrTerm(false, new List<ARG_XFindTerm>());
            var elList = this.ClassifierOutArgs;

			// Builds the error text from whatever was requested. With stereotype X and metaclass
			// M, arg becomes «X» #M#, and a separating space is added only when something precedes
			// it.
			if (elList.Count == 0)
			{
				var arg = string.Empty;

				if (!string.IsNullOrEmpty(this.Stereotype))
				{
					arg = string.Format("«{0}»", this.Stereotype);
				}

				if (!string.IsNullOrEmpty(this.Metaclass))
				{
					arg += string.Format("{0}#{1}#", !string.IsNullOrEmpty(arg) ? " " : "", this.Metaclass);
				}

				if (!string.IsNullOrEmpty(this.Profile))
				{
					arg += string.Format("{0}#{1}#", !string.IsNullOrEmpty(arg) ? " " : "", this.Profile);
				}

				throw new Exception(string.Format(NlsErr.FindAdvancedInvalidClassifiers, arg));
			}

			var stArg = this.GetStereotypeXFindArg(elList);
			if (stArg != null)
			{
				return stArg;
			}

            foreach (var element in  elList)
            {
                // A placeholder element, as built when no classifier name was given, ends the loop
                // with null and discards any terms collected so far.
                if (element is Arg_XFindSqlIntelliSenseElementsDummy)
                {
                    return null;
                }

                var metaClass = element as ARG_XFindSqlIntelliSenseMetaClass;
                if (metaClass != null)
				{
					res.SeqTerm.Add(new ARG_XFindVOCLTerm(false, metaClass.Vocl, !metaClass.IsAbstract));
                }
                else
                {
                    var st = element as ARG_XFindSqlIntelliSenseStereotype;
                    if (st != null)
					{
						var andTerm = new ARG_XFindAndTerm(false, new List<ARG_XFindTerm>());

						andTerm.SeqTerm.Add(new ARG_XFindVOCLTerm(false, st.Metaclass.Vocl, !st.Metaclass.IsAbstract));
						andTerm.SeqTerm.Add(new ARG_XFindPropertyTerm(false, K_VATTR.VA_SCRIPTID, K_OPERATOR.OP_EQUALS, false, st.NameApi));

						res.SeqTerm.Add(andTerm);
                    }
                }
            }

            return res;
        }

		/// <summary>
		/// Returns null for an empty list, as soon as one element is not a stereotype, or when two
		/// stereotypes differ in their metaclass's Vocl. Otherwise it builds AND(VOCL of the shared
		/// metaclass, OR(script id = each stereotype name)). For example, stereotypes S1 and S2 on
		/// M give AND(VOCL M, OR(id = S1, id = S2)).
		/// </summary>
		private ARG_XFindTerm GetStereotypeXFindArg(FSQLClassifierArgs elList)
		{
			ARG_XFindSqlIntelliSenseMetaClass metaClass = null;

			foreach (var c in elList)
			{
				var st = c as ARG_XFindSqlIntelliSenseStereotype;

				if (st == null)
				{
					return null;
				}

				if (metaClass != null && metaClass.Vocl != st.Metaclass.Vocl)
				{
					return null;
				}

				metaClass = st.Metaclass;
			}

			if (metaClass == null)
			{
				return null;
			}

			var res = new ARG_XFindAndTerm(false, new List<ARG_XFindTerm>());
			res.SeqTerm.Add(new ARG_XFindVOCLTerm(false, metaClass.Vocl, !metaClass.IsAbstract));

			var orTerm = new ARG_XFindOrTerm(false, new List<ARG_XFindTerm>());
			res.SeqTerm.Add(orTerm);

			// The explicit cast in this foreach cannot fail, because the first loop already
			// returned null for any element that was not a stereotype.
			foreach (ARG_XFindSqlIntelliSenseStereotype st in elList)
			{
				orTerm.SeqTerm.Add(new ARG_XFindPropertyTerm(false, K_VATTR.VA_SCRIPTID, K_OPERATOR.OP_EQUALS, false, st.NameApi));
			}

			return res;
		}
	}
}
