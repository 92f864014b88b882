/*
 * Interprets a parsed COLLECT or NAVIGATE clause against a classifier set passed in at
 * construction. It takes the property name from the tokens and asks FSQLServerData for the views
 * and view targets of that name. It narrows the targets by any classifier written after the colon.
 * GetXFindArg then builds an OR term with one view term per view and matching classifier. The
 * scope table tells shared completion code which FSQLScope applies to each token situation in this
 * clause.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Irony.Parsing;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using RenmeNia.Dialog.Public.FindAdvanced.Util;

namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{
    class FSQLCollectParsingResult : FSQLClassifierParsingResult
    {
        /// <summary>
        /// A static list, so every instance returns the same rows. For example, a Pattern following
        /// a Colon maps to ColViewCnstr, and a keyword with no predecessor maps to its own keyword
        /// scope.
        /// </summary>
        static readonly List<TblItem> ScopeTableItems = new List<TblItem>
        {
            new TblItem (TT.KeyCollect                 , TT.Null                 , true , FSQLScope.KeyCollect   ),
            new TblItem (TT.Pattern                    , TT.KeyCollect           , false, FSQLScope.KeyCollect   ),
            new TblItem (TT.ColViewName                , TT.KeyCollect           , true , FSQLScope.ColViewSep   ),
            new TblItem (TT.KeyNavigate                , TT.Null                 , true , FSQLScope.KeyNavigate  ),
            new TblItem (TT.Pattern                    , TT.KeyNavigate          , false, FSQLScope.KeyNavigate  ),
            new TblItem (TT.ColViewName                , TT.KeyNavigate          , true , FSQLScope.ColViewSep   ),
            new TblItem (TT.Colon                      , TT.Null                 , true , FSQLScope.ColViewCnstr ),
            new TblItem (TT.Pattern                    , TT.Colon                , false, FSQLScope.ColViewCnstr ),
            new TblItem (TT.Stereotype                 , TT.Colon                , false, FSQLScope.ColViewCnstr ),
            new TblItem (TT.MetaClass                  , TT.Colon                , false, FSQLScope.ColViewCnstr ),
            new TblItem (TT.Stereotype                 , TT.Null                 , true , FSQLScope.KeyWhere     ),
            new TblItem (TT.MetaClass                  , TT.Null                 , true , FSQLScope.KeyWhere     ),
            new TblItem (TT.Profile                    , TT.Null                 , true , FSQLScope.KeyWhere     ),
            new TblItem (TT.Pattern                    , TT.Stereotype           , false, FSQLScope.KeyWhere     ),
            new TblItem (TT.Pattern                    , TT.MetaClass            , false, FSQLScope.KeyWhere     ),
            new TblItem (TT.Pattern                    , TT.Profile              , false, FSQLScope.KeyWhere     ),
            new TblItem (TT.KeyEls                     , TT.Null                 , true , FSQLScope.KeyWhere     ),
        };
        internal override List<TblItem> GetScopeTableItems()
        {
            return ScopeTableItems;
        }

        /// <summary>
        /// The classifier set given to the constructor; every view lookup in this class starts from
        /// it.
        /// </summary>
        FSQLClassifierArgs _classifierInArgs;
        internal override FSQLClassifierArgs ClassifierInArgs
        {
            get
            {
                return _classifierInArgs;
            }
        }
        /// <summary>
        /// Unlike the cached base property, this is recomputed on each read. The targets of the
        /// named view are narrowed with CollectElements3 only when at least one classifier part was
        /// written. The result is null when no property name was parsed or the server gives none.
        /// </summary>
        internal override FSQLClassifierArgs ClassifierOutArgs
        {
            get
            {
                var postViewClassifierArgs = GetPostViewClassifierArgs();
                if (postViewClassifierArgs != null && (Metaclass != null || Stereotype != null || Profile != null))
                {
                    postViewClassifierArgs = postViewClassifierArgs.CollectElements3(Stereotype, Metaclass, Profile);
                }
                return postViewClassifierArgs;
            }
        }
        /// <summary>
        /// Returns ValueString of the first TermPropName token, which is the name without its
        /// quotes, or null when the clause has none.
        /// </summary>
        private string GetViewName()
        {
            var l = Tokens;

            for (var i = 0; i < l.Count; i++)
            {
                if (l[i].IsTerminal("TermPropName"))
                {
                    return l[i].ValueString;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the text used in error messages. View name owner with classifier «A» gives "owner
        /// : «A»", and without a classifier just "owner".
        /// </summary>
        private string GetExpressionText()
        {
            var colViewName = GetViewName();
            var cnstr = ClassifierString;
            return colViewName + (!string.IsNullOrEmpty(cnstr) ? " : " + cnstr : "");
        }

        /// <summary>
        /// Returns null without a server call when no property name was parsed.
        /// </summary>
        internal FSQLClassifierArgs GetPostViewClassifierArgs()
        {
            var colViewName = GetViewName();
            if (colViewName == null)
            {
                return null;
            }
            return FSQLServerData.GetViewTargets3(InoModel, _classifierInArgs, colViewName);
        }

        /// <summary>
        /// Collects the Vattr of every view for the name. vocl gets the MetaClassOut type of the
        /// first view only and stays null when there are no views.
        /// </summary>
        internal List<K_VATTR> GetViewsVAttrs(out Type vocl)
        {
            vocl = null;
            var colViewName = GetViewName();
            var l = new List<K_VATTR>();
            foreach (var ev in FSQLServerData.GetViews3(InoModel, _classifierInArgs, colViewName))
            {
                l.Add(ev.Vattr);
                if (vocl == null)
                {
                    vocl = ev.MetaClassOut.Vocl;
                }
            }
            return l;
        }

        internal FSQLCollectParsingResult(Model mdl, Grammar g, string text, FSQLClassifierArgs colEls) : base(mdl, g, text)
        {
            _classifierInArgs = colEls;
        }

        /// <summary>
        /// Throws a FindAdvancedInvalidView error both when the view has no targets and when no
        /// view yields any term, so callers never receive an empty OR term.
        /// </summary>
        internal ARG_XFindTerm GetXFindArg()
        {
            ARG_XFindOrTerm orterm = new ARG_XFindOrTerm();

            if (ClassifierOutArgs == null)
            {
                throw new Exception(string.Format(RenmeNia.Nls.NlsErr.FindAdvancedInvalidView, GetExpressionText()));
            }

            var terminalcolArgs = ClassifierOutArgs;

            var filteredCollectionArgs = new FSQLClassifierArgs();
            // Keeps only the most general metaclasses. A metaclass is dropped when another entry's
            // type is a proper base type of its type, and a type already kept is not added twice.
            // With targets for Base and Derived, where Derived inherits Base, only Base remains.
            // Entries that are not metaclasses are kept once each.
            foreach(var i in terminalcolArgs)
            {
                var mci = i as ARG_XFindSqlIntelliSenseMetaClass;
                if (mci != null)
                {
                    var supset = false;
                    foreach (var j in terminalcolArgs)
                    {
                        var x = j as ARG_XFindSqlIntelliSenseMetaClass;
                        if (x != null && x != mci && x.Vocl != mci.Vocl && x.Vocl.IsAssignableFrom(mci.Vocl))
                        {
                            supset = true;
                            break;
                        }
                    }
                    if (!supset && !filteredCollectionArgs.OfType<ARG_XFindSqlIntelliSenseMetaClass>().Any(f => f.Vocl == mci.Vocl))
                        filteredCollectionArgs.Add(mci);
                }
                else
                {
                    if (!filteredCollectionArgs.Contains(i))
                        filteredCollectionArgs.Add(i);
                }
            }

            // Each view filters the reduced set by itself, and every remaining classifier becomes
            // one view term. Views with no matching classifier add nothing.
            foreach (var ev in FSQLServerData.GetViews3(InoModel, ClassifierInArgs, GetViewName()))
            {
                var viewFilteredCc = FSQLWhereParsingResult.GetFilteredElementCollection(filteredCollectionArgs, ev);
                if (viewFilteredCc.Count > 0)
                {
                    foreach (var c in viewFilteredCc)
                    {
                        Type vocl = null;
                        ELElement item = null;
                        ARG_XFindTerm condition = null;
                        var metaclass = c as ARG_XFindSqlIntelliSenseMetaClass;
                        if (metaclass != null)
                        {
                            vocl = metaclass.Vocl;
                        }

                        var stereotype = c as ARG_XFindSqlIntelliSenseStereotype;
                        if (stereotype != null)
                        {
                            vocl = stereotype.Metaclass.Vocl;
                            item = stereotype.Item;
                        }

                        // A metaclass entry supplies only its type. A stereotype supplies its
                        // metaclass type and its item. Any other entry gives a term with null type
                        // and null item.
                        var xview = new ARG_XFindViewTerm(false, ev.Vattr, K_OPERATOR.OR, 0, vocl, item, condition);

                        orterm.SeqTerm.Add(xview);
                    }

                }

            }

            if (orterm.SeqTerm.Count == 0)
            {
                throw new Exception(string.Format(RenmeNia.Nls.NlsErr.FindAdvancedInvalidView, GetExpressionText()));
            }
            return orterm;
        }
    }
}
