/*
 * Converts the parse tree of an FSQL where clause into a tree of XFind search terms. The public
 * GetXFindArg starts at the root's "Combined Query" child. It recurses through the private
 * GetXFindArg, which picks a builder by child count and term names: logical operation, simple
 * property query or sub-select. Logical operations and sub-select where clauses recurse back into
 * that dispatcher. The placeholders given to the entry point are kept in a field and read by every
 * FSQLSimpleQuery built during that conversion. Malformed node shapes raise exceptions whose code
 * is a per-method base number plus a count.
 */
using System;
using System.Collections.Generic;
using Irony.Parsing;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using RenmeNia.Dialog.Public.FindAdvanced.Util;
using RenmeNia.Nls;

namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{
	/// <summary>
	/// Parsing result of a where clause that converts the parse tree into XFind search terms.
	/// </summary>
	internal class FSQLWhereParsingResult : FSQLParsingResult
	{
		/// <summary>
		/// Resolves tokens to classifier collections and parent classifiers; built once in the
		/// constructor from the classifier args and the parsed token list.
		/// </summary>
		private readonly FSQLViewMetaClassDictionary _metaClassDict;
		/// <summary>
		/// Null until the public GetXFindArg runs; every FSQLSimpleQuery created while building
		/// terms reads it, so that entry point must set it first.
		/// </summary>
		private FSQLPlaceHolders _placeholders;
		private FSQLClassifierArgs _classifierInArgs;

		/// <summary>
		/// Initializes an instance of the <see cref="FSQLWhereParsingResult" /> class.
		/// </summary>
		/// <param name="mdl"></param>
		/// <param name="g"></param>
		/// <param name="text"></param>
		/// <param name="colEls"></param>
		internal FSQLWhereParsingResult(Model mdl, Grammar g, string text, FSQLClassifierArgs colEls)
			: base(mdl, g, text)
		{
			_metaClassDict = new FSQLViewMetaClassDictionary(mdl, colEls, Tokens);
			_classifierInArgs = colEls;
		}

		/// <summary>
		/// Returns the single static table, so every instance hands out the same list object.
		/// </summary>
		internal override List<TblItem> GetScopeTableItems()
		{
			return ScopeTableItems;
		}

		/// <summary>
		/// Gets the classifiers the query was created for.
		/// </summary>
		internal override FSQLClassifierArgs ClassifierInArgs
		{
			get
			{
				return _classifierInArgs;
			}
		}

		/// <summary>
		/// Gets the property data of the property name that precedes the last operator.
		/// </summary>
		/// <returns></returns>
		internal PropertyArgList GetPropertyData()
		{
			// With fewer than two tokens there cannot be a property name followed by an operator.
			if (Tokens.Count < 2)
				return null;

			// Scans backward, skipping error tokens and operator keywords; the first other token
			// decides the result. The loop stops before index 0, so the first token is never
			// examined. For example, with tokens ending in a property name and then "=", "=" is
			// skipped and that name's property data is returned. If the tokens end in a value
			// instead, that value is neither skipped nor a property name, so the result is null.
			for (var i = Tokens.Count - 1; i > 0; i--)
			{
				var token = Tokens[i];
				if (token.Category == TokenCategory.Error)
					continue;

				if (token.IsKeyword(null) && FSQLStrings.Operators.Contains(token.ValueString))
					continue;

				if (TokenExtensions.IsTerminal(token, "TermPropName"))
				{
					var classifiers = _metaClassDict.GetElementCollection(token);
					return FSQLServerData.GetPropertyDictionary(InoModel, classifiers).GetPropertyData(token.ValueString);
				}

				return null;
			}

			return null;
		}

		/// <summary>
		/// Creates the search term of the parsed statement.
		/// </summary>
		/// <param name="placeholders"></param>
		/// <returns></returns>
		internal ARG_XFindTerm GetXFindArg(FSQLPlaceHolders placeholders)
		{
			_placeholders = placeholders;

			// Anything other than a root with exactly two children, the second being "Combined
			// Query", yields null rather than an exception.
			var nodes = Tree.Root?.ChildNodes;
			if (nodes != null && nodes.Count == 2 && nodes[1].Term.Name == "Combined Query")
			{
				var queryNodes = nodes[1].ChildNodes;
				return GetXFindArg(queryNodes, null);
			}

			return null;
		}

		/// <summary>
		/// propDict is handed only to simple property queries. When it is null, each property query
		/// looks up its own dictionary from the property token's classifiers.
		/// </summary>
		private ARG_XFindTerm GetXFindArg(ParseTreeNodeList nodes, PropertyDictionary propDict = null)
		{
			var count = nodes.Count;
			switch (count)
			{
				case 1:
					if (TokenExtensions.CheckTermNames(nodes, new[] { "NonTermPropQuery" }))
						return GetXFindArg4SimplePropertyQuery(nodes[0].ChildNodes, propDict);

					if (TokenExtensions.CheckTermNames(nodes, new[] { "NonTermSubSelectQuery" }))
						return GetXFindArg4SubSelectQuery(nodes[0].ChildNodes);

					// Error codes here are 800 plus the child count; for example, a single
					// unrecognized child gives "ParsingError (801)".
					throw new Exception(GetParsingError(800, count));

				case 3:
					if (TokenExtensions.CheckTermNames(nodes, new[] { "Combined Query", "Logical Operator", "Combined Query" }))
						return GetXFindArg4LogicalOperation(nodes[1], nodes[0], nodes[2]);

					throw new Exception(GetParsingError(800, count));

				case 5:
					// In the five-child form the first and last term names are not checked; only
					// the middle three must match.
					if (TokenExtensions.CheckTermNames(nodes, new[] { null, "Combined Query", "Logical Operator", "Combined Query", null }))
						return GetXFindArg4LogicalOperation(nodes[2], nodes[1], nodes[3]);

					throw new Exception(GetParsingError(800, count));

				default:
					throw new Exception(GetParsingError(800, count));
			}
		}

		private ARG_XFindTerm GetXFindArg4SimplePropertyQuery(ParseTreeNodeList nodes, PropertyDictionary propDict = null)
		{
			switch (nodes.Count)
			{
				// A property name (or SPECIFICATIONS) followed by an operator expression. A
				// one-child operator expression is passed with no value and no dictionary. A
				// two-child one supplies operator and value and keeps propDict.
				case 2:
					if (TokenExtensions.CheckTermNames(nodes, new[] { "TermPropName", "NonTermPropOpExpr" }) ||
						TokenExtensions.CheckTermNames(nodes, new[] { "SPECIFICATIONS", "NonTermPropOpExpr" }))
					{
						var opNodes = nodes[1].ChildNodes;
						switch (opNodes.Count)
						{
							case 1:
								return GetXFindArg4SimplePropertyQuery(nodes[0], ParseTreeNodeExtensions.GetChild(nodes[1]), null, null);
							case 2:
								return GetXFindArg4SimplePropertyQuery(nodes[0], opNodes[0], opNodes[1], propDict);
						}
					}

					throw new Exception(GetParsingError(700, nodes.Count));

				case 3:
					// The three-child form unwraps the operator and value nodes with GetChild and
					// never passes propDict on.
					if (TokenExtensions.CheckTermNames(nodes, new[] { "TermPropName", "NonTermBinaryOp", "NonTermPropValue" }) ||
						TokenExtensions.CheckTermNames(nodes, new[] { "SPECIFICATIONS", "NonTermBinaryOp", "NonTermPropValue" }))
					{
						return GetXFindArg4SimplePropertyQuery(nodes[0], ParseTreeNodeExtensions.GetChild(nodes[1]), ParseTreeNodeExtensions.GetChild(nodes[2]), null);
					}

					throw new Exception(GetParsingError(700, nodes.Count));

				default:
					throw new Exception(GetParsingError(700, nodes.Count));
			}
		}

		private ARG_XFindTerm GetXFindArg4SubSelectQuery(ParseTreeNodeList nodes)
		{
			// Only the exact eight-child sub-select shape is accepted; any other count yields 600
			// plus that count.
			if (nodes.Count == 8)
			{
				if (TokenExtensions.CheckTermNames(nodes, new[] { "(", "SELECT", "FROM", "TermPropName", "NonTermViewClassifierExpr", "NonTermSubSelectWhereExpr", ")", "NonTermSubSelectOpExpr" }))
				{
					// Rebuilds the classifier text from the tokens under the classifier
					// expression's second child, joined by single spaces; for example, tokens A
					// and B give "A B". It stays empty unless that expression has exactly two
					// children, and it is used only in the invalid-view message.
					var clsString = string.Empty;
					var clsNode = nodes[4];
					if (clsNode.ChildNodes.Count == 2)
					{
						var clsNodes = clsNode.ChildNodes[1].ChildNodes;
						for (var i = 0; i < clsNodes.Count; i++)
						{
							clsString += clsNodes[i].Token.Text;
							if (i < clsNodes.Count - 1)
								clsString += " ";
						}
					}

					return GetXFindArg4SubSelectQuery(nodes[3], nodes[5], nodes[7], clsString);
				}

				throw new Exception(GetParsingError(600, nodes.Count));
			}

			throw new Exception(GetParsingError(600, nodes.Count));
		}

		private ARG_XFindTerm GetXFindArg4SubSelectQuery(ParseTreeNode view, ParseTreeNode ntWhereExpr, ParseTreeNode ntOpExpr, string clsString)
		{
			var viewName = view.Token.ValueString;
			var parentClassifiers = _metaClassDict.GetParentClassifiers(view.Token);
			var views = FSQLServerData.GetViews3(InoModel, parentClassifiers, viewName);
			var hasWhere = TokenExtensions.CheckTermNames(ntWhereExpr.ChildNodes, new[] { "WHERE", "Combined Query" });
			var viewClassifiers = _metaClassDict.GetElementCollection(view.Token);
			var classifiers = new FSQLClassifierArgs();

			// Removes redundant classifiers. A meta class is dropped when another meta class in
			// the collection has a different type that its own type derives from, so for Base and
			// Derived only Base is kept. Meta classes sharing a type are added once, and other
			// classifiers are de-duplicated with Contains.
			foreach (var classifier in viewClassifiers)
			{
				var metaClass = classifier as ARG_XFindSqlIntelliSenseMetaClass;
				if (metaClass != null)
				{
					var hasBaseClass = false;
					foreach (var other in viewClassifiers)
					{
						var otherMetaClass = other as ARG_XFindSqlIntelliSenseMetaClass;
						if (otherMetaClass != null && !ReferenceEquals(otherMetaClass, metaClass) && otherMetaClass.Vocl != metaClass.Vocl && otherMetaClass.Vocl.IsAssignableFrom(metaClass.Vocl))
						{
							hasBaseClass = true;
							break;
						}
					}

					if (!hasBaseClass && !classifiers.Exists(c => c is ARG_XFindSqlIntelliSenseMetaClass m && m.Vocl == metaClass.Vocl))
						classifiers.Add(metaClass);
				}
				else if (!classifiers.Contains(classifier))
					classifiers.Add(classifier);
			}

			// Builds one entry per view that has matching classifiers, each holding one view term
			// per classifier. An inner or-term with a single entry is replaced by that entry.
			var orTerm = new ARG_XFindOrTerm();
			foreach (var viewArg in views)
			{
				var filtered = GetFilteredElementCollection(classifiers, viewArg);
				// The property dictionary is built from the filtered classifiers only when a WHERE
				// clause is present, and it is shared by all classifiers of this view.
				var propDict = hasWhere ? FSQLServerData.GetPropertyDictionary(InoModel, filtered) : null;
				if (filtered.Count > 0)
				{
					var viewOrTerm = new ARG_XFindOrTerm();
					foreach (var classifier in filtered)
					{
						Type metaClassType = null;
						ELElement stereotypeElement = null;
						// The where clause is converted again for every classifier, so each view
						// term gets its own term tree.
						var whereTerm = hasWhere ? GetXFindArg(ntWhereExpr.ChildNodes[1].ChildNodes, propDict) : null;

						var metaClass = classifier as ARG_XFindSqlIntelliSenseMetaClass;
						if (metaClass != null)
							metaClassType = metaClass.Vocl;

						var stereotype = classifier as ARG_XFindSqlIntelliSenseStereotype;
						if (stereotype != null)
						{
							// A stereotype contributes the type of its meta class plus its own
							// element; a plain meta class contributes only its type.
							metaClassType = stereotype.Metaclass.Vocl;
							stereotypeElement = stereotype.Item;
						}

						var query = new FSQLSimpleQuery(ntOpExpr.ChildNodes, _placeholders);
						// If the operator expression's value cannot be converted to an integer,
						// the exception is ignored and count stays 0.
						var count = 0;
						try
						{
							count = Convert.ToInt32(query.GetValue(K_TYPE.Integer));
						}
						catch
						{
						}

						var viewTerm = new ARG_XFindViewTerm(query.IsNot, viewArg.Vattr, query.Operator, count, metaClassType, stereotypeElement, whereTerm);
						viewOrTerm.SeqTerm.Add(viewTerm);
					}

					orTerm.SeqTerm.Add(viewOrTerm.SeqTerm.Count > 1 ? viewOrTerm : viewOrTerm.SeqTerm[0]);
				}
			}

			var viewText = viewName + (!string.IsNullOrEmpty(clsString) ? " : " + clsString : "");
			// If no view produced any term, an error names the view, followed by " : " and the
			// classifier text when there is one.
			if (orTerm.SeqTerm.Count == 0)
				throw new Exception(string.Format(NlsErr.FindAdvancedInvalidView, viewText));

			return orTerm;
		}

		/// <summary>
		/// Returns the classifiers of the specified collection that fit the output meta class of the specified view.
		/// </summary>
		/// <param name="elCol"></param>
		/// <param name="varg"></param>
		/// <returns></returns>
		internal static FSQLClassifierArgs GetFilteredElementCollection(FSQLClassifierArgs elCol, ARG_XFindSqlIntelliSenseView varg)
		{
			// Keeps meta classes whose type, and stereotypes whose meta class type, is the view's
			// output type or derives from it. Duplicates are skipped and any other classifier kind
			// is dropped.
			var filtered = new FSQLClassifierArgs();
			var outType = varg.MetaClassOut.Vocl;

			foreach (var classifier in elCol)
			{
				var metaClass = classifier as ARG_XFindSqlIntelliSenseMetaClass;
				if (metaClass != null && outType.IsAssignableFrom(metaClass.Vocl) && !filtered.Contains(classifier))
					filtered.Add(classifier);

				var stereotype = classifier as ARG_XFindSqlIntelliSenseStereotype;
				if (stereotype != null && outType.IsAssignableFrom(stereotype.Metaclass.Vocl) && !filtered.Contains(classifier))
					filtered.Add(classifier);
			}

			return filtered;
		}

		private ARG_XFindTerm GetXFindArg4LogicalOperation(ParseTreeNode opNode, ParseTreeNode o1, ParseTreeNode o2)
		{
			// An unrecognized operator returns null before either operand is converted.
			var opName = ParseTreeNodeExtensions.GetOperatorName(opNode);
			if (opName == null)
				return null;

			// Operands are converted without a property dictionary, so each nested property query
			// looks one up from its own token.
			var left = GetXFindArg(o1.ChildNodes);
			var right = GetXFindArg(o2.ChildNodes);
			if (left == null || right == null)
				throw new Exception(GetParsingError(500, 0));

			var isNot = false;
			var terms = new List<ARG_XFindTerm> { left, right };

			// Every operator other than "AND" becomes an or-term, and isNot is always false here.
			if (opName != "AND")
				return new ARG_XFindOrTerm(isNot, terms);

			return new ARG_XFindAndTerm(isNot, terms);
		}

		private ARG_XFindTerm GetXFindArg4SimplePropertyQuery(ParseTreeNode propName, ParseTreeNode op, ParseTreeNode propValue, PropertyDictionary propDict = null)
		{
			// propValue is null for operator expressions that have no value node, so the query
			// gets a null value token.
			var query = new FSQLSimpleQuery(propName.Token, op.Token, propValue != null ? propValue.Token : null, _placeholders);

			if (propDict == null)
			{
				var classifiers = _metaClassDict.GetElementCollection(propName.Token);
				propDict = FSQLServerData.GetPropertyDictionary(InoModel, classifiers);
			}

			// A property name unknown to the dictionary raises the invalid-property error. Each
			// matching property then becomes one term, built from either a meta property or a
			// profile property. Any other property kind raises "ParsingError (400)".
			var props = propDict.GetProperty3(query.Property);
			if (props == null)
				throw new Exception(string.Format(NlsErr.FindAdvancedInvalidProperty, query.Property));

			var orTerm = new ARG_XFindOrTerm();
			foreach (ARG_XFindSqlIntelliSenseProperty prop in props)
			{
				var metaProp = prop as ARG_XFindSqlIntelliSenseMetaProperty;
				if (metaProp != null)
				{
					orTerm.SeqTerm.Add(XFindArgExtensions.GetXFindArg(metaProp, query));
				}
				else
				{
					var profileProp = prop as ARG_XFindSqlIntelliSenseProfileProperty;
					if (profileProp != null)
						orTerm.SeqTerm.Add(XFindArgExtensions.GetXFindArg(profileProp, query));
					else
						throw new Exception(GetParsingError(400, 0));
				}
			}

			// No terms gives null and one term is returned unwrapped; only two or more stay inside
			// the or-term.
			var count = orTerm.SeqTerm.Count;
			if (count == 0)
				return null;

			if (count == 1)
				return orTerm.SeqTerm[0];

			return orTerm;
		}

		private string GetParsingError(int methodNr, int pos)
		{
			// The code is the method's base number plus the position; for example, 700 and 3 give
			// "ParsingError (703)".
			return string.Format("ParsingError ({0})", methodNr + pos);
		}

		/// <summary>
		/// Static, so one list is shared by every instance through GetScopeTableItems; entries stay
		/// in declaration order.
		/// </summary>
		private static readonly List<TblItem> ScopeTableItems = new List<TblItem>
		{
			new TblItem(TT.Pattern, TT.OpenBrk, false, FSQLScope.KeySelect),
			new TblItem(TT.KeySel, TT.Null, true, FSQLScope.KeyFrom),
			new TblItem(TT.Pattern, TT.KeySel, false, FSQLScope.KeyFrom),
			new TblItem(TT.KeyFrom, TT.Null, true, FSQLScope.ViewName),
			new TblItem(TT.Pattern, TT.KeyFrom, false, FSQLScope.ViewName),
			new TblItem(TT.ViewName, TT.KeyFrom, true, FSQLScope.ViewSep),
			new TblItem(TT.Colon, TT.Null, true, FSQLScope.ViewCnstr),
			new TblItem(TT.Pattern, TT.Colon, false, FSQLScope.ViewCnstr),
			new TblItem(TT.Stereotype, TT.Null, false, FSQLScope.ViewCnstr),
			new TblItem(TT.MetaClass, TT.Null, false, FSQLScope.ViewCnstr),
			new TblItem(TT.Stereotype, TT.Null, true, FSQLScope.KeyWhere),
			new TblItem(TT.MetaClass, TT.Null, true, FSQLScope.KeyWhere),
			new TblItem(TT.Profile, TT.Null, true, FSQLScope.KeyWhere),
			new TblItem(TT.Pattern, TT.Stereotype, false, FSQLScope.KeyWhere),
			new TblItem(TT.Pattern, TT.MetaClass, false, FSQLScope.KeyWhere),
			new TblItem(TT.Pattern, TT.Profile, false, FSQLScope.KeyWhere),
			new TblItem(TT.Pattern, TT.ViewName, false, FSQLScope.KeyWhere),
			new TblItem(TT.KeyWhere, TT.Null, true, FSQLScope.PropName),
			new TblItem(TT.Pattern, TT.KeyWhere, false, FSQLScope.PropName),
			new TblItem(TT.PropName, TT.Null, true, FSQLScope.PropOp),
			new TblItem(TT.Pattern, TT.PropName, false, FSQLScope.PropOp),
			new TblItem(TT.PropOp, TT.Null, true, FSQLScope.PropVal),
			new TblItem(TT.Pattern, TT.PropOp, false, FSQLScope.PropVal),
			new TblItem(TT.PropValue, TT.Null, true, FSQLScope.LogOp),
			new TblItem(TT.KeyFalse, TT.Null, true, FSQLScope.LogOp),
			new TblItem(TT.KeyTrue, TT.Null, true, FSQLScope.LogOp),
			new TblItem(TT.LogOpEnd, TT.Null, true, FSQLScope.LogOp),
			new TblItem(TT.ViewEnd, TT.Null, true, FSQLScope.ViewOp),
			new TblItem(TT.Pattern, TT.PropOp, true, FSQLScope.LogOp),
			new TblItem(TT.LogOp, TT.Null, true, FSQLScope.PropName),
			new TblItem(TT.OpenBrk, TT.Null, true, FSQLScope.PropNameOrSelect)
		};
	}
}
