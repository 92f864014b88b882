/*
 * Builds search queries over the elements of a model and runs them, returning the matching
 * elements. Each public FindBy method wraps its filters in a type term plus extra terms inside an
 * AND term, then hands it to FindByArg. FindByArg picks the search scope (whole model, selection
 * or result region) and runs a leading type term first as a pre-filter. It then sends the
 * remaining term in batches to ELElementHelper.GetXFind. For property searches, "$name$" values
 * are collected and filled in through a dialog, or handed to an option callback before any search
 * runs. The helpers at the end read query names from, and drop the MRU entry of, the Queries.xml
 * configuration file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.icw2pres;
using RenmeNia.API.srv;
using RenmeNia.ApplicationFramework.Find.Classes;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.IconLibrary;
using RenmeNia.Nls;
using RenmeNia.Theme;
using RenmeNia.Util;
using RenmeNia.Util.ConfigurationFile;
using RenmeNia.Util.Public;
using RenmeNia.Util.Server;
using RenmeNia.Windows.Controls;
using RenmeNia.Windows.StandardDialog;

namespace RenmeNia.ApplicationFramework.Find
{
    public class Finder
    {
        /// <summary>
        /// Largest number of elements sent to one GetXFind call when FindByArg searches an explicit
        /// element list; longer lists are split into batches of this size.
        /// </summary>
        private const int FIND_ELEMENT_COUNT = 20000;

        #region Singleton

        /// <summary>
        /// Returns the Singleton instance.
        /// </summary>
        public static Finder Instance => getInstance();

        /// <summary>
        /// Lazy creates the single instance on first access to Instance, so the
        /// private-by-convention constructor runs at most once.
        /// </summary>
        private static readonly Lazy<Finder> LazyInstance = new Lazy<Finder>(() => new Finder());

        private static Finder getInstance() => LazyInstance.Value;

        #endregion

        /// <summary>
        /// Static, so an override set through SetModel applies to every caller of the singleton
        /// until ResetModel clears it.
        /// </summary>
        private static Model _findModel;
        /// <summary>
        /// Window configuration handed by ref to the placeholder dialog, so each dialog opening can
        /// reuse what the previous one stored.
        /// </summary>
        private static WindowConfig _dlgConfig;

        /// <summary>
        /// Falls back to the application's current model whenever no override is set, so ResetModel
        /// restores the default scope.
        /// </summary>
        private static Model FindModel => _findModel ?? Ino.Model;

        public void SetModel(Model model)
        {
            // A null model is ignored rather than treated as a reset; callers must use ResetModel
            // to return to the default model.
            if (model == null)
            {
                return;
            }

            _findModel = model;
        }

        public void ResetModel()
        {
            _findModel = null;
        }

        #region FINDs

        /// <summary>
        /// Runs a complete find term and returns the matches, optionally showing "no results"
        /// messages. The search space is the whole model when elementList stays null, otherwise an
        /// explicit list taken from the result region, the selection or a type pre-filter. Note
        /// that when term is an AND term whose first subterm is a type term, that subterm is
        /// removed from the caller's term object.
        /// </summary>
        public List<ADClientAble> FindByArg(ARG_XFindTerm term, bool useSelection, bool recursive, bool showDialogs, bool withConfig = false, bool sortIt = false)
        {
            // Explicitely empty the FindModel cache because it is the only cache which will not be automatically cleared whenever an action is performed that changes the contents of the IOM / selection.
            FindModel.Server.Connection.CacheClear();

            var andTerm = term as ARG_XFindAndTerm;
            // Stays null for a whole-model search; a non-null list restricts every later GetXFind
            // call to these elements.
            List<ELElement> elementList = null;
            // Result region and selection scopes apply only when searching the default model; with
            // an override model the selection is never consulted.
            if (FindModel == Ino.Model)
            {
                // This is the ResultRegion scope of GetSearchScope: the search space is the
                // element list held by the element table tool window.
                if (recursive && !useSelection)
                {
                    elementList = new List<ELElement>(WorkArea.SendRequestElementsWindowMessage(Ino.Site.GetToolWorkArea("InoElementTableWindow")));
                    if (elementList.Count == 0)
                    {
                        if (showDialogs)
                        {
                            Msg.Info(NlsDlg.FindNoResultsInResultRegion);
                        }
                        return new List<ADClientAble>();
                    }

                    // The result region list already is the search space, so the later GetXFind
                    // calls get recursive as false.
                    recursive = false;
                }
                else if (useSelection)
                {
                    elementList = Ino.Site.Selection.ToList();
                }
            }

            ARG_XFindTerm searchTerm = term;
            // ReSharper disable once ConvertIfStatementToNullCoalescingExpression
            // (unnecessaryly complicated)
            if (andTerm != null)
            {
                // Only the first subterm of an AND is checked for a type filter, which is why the
                // FindBy builders put the type term at index 0.
                searchTerm = andTerm.SeqTerm.First();
            }
           
            // A leading type term is run alone first to narrow the element list. The remaining
            // terms are then evaluated against that smaller list, with recursive cleared because
            // the list is already complete.
            if (searchTerm is ARG_XFindTypesTerm || searchTerm is ARG_XFindVOCLTerm)
            {
                andTerm?.SeqTerm.Remove(searchTerm);
                elementList = ELElementHelper.GetXFind(FindModel, elementList, recursive, withConfig, sortIt, searchTerm);
                recursive = false;
                // The AND held only the type term, so the pre-filter result is the final answer.
                if ((andTerm != null) && (andTerm.SeqTerm.Count == 0))
                {
                    List<ADClientAble> result = elementList.OfType<ADClientAble>().ToList();
                    if (result.Count < 1 && showDialogs)
                    {
                        Msg.Info(NlsDlg.FindNoResults);
                    }
                    return result;
                }

                if (elementList.Count == 0)
                {
                    List<ADClientAble> adClientAbles = new List<ADClientAble>();
                    if (showDialogs)
                    {
                        Msg.Info(NlsDlg.FindNoResults);
                    }
                    return adClientAbles;
                }

                // Example: AND{VOCL, Name} loses VOCL above, leaving one subterm, so the Name term
                // is used directly instead of a one-element AND.
                if (andTerm?.SeqTerm.Count == 1)
                {
                    term = andTerm.SeqTerm.First();
                }
            }
            
            // Very large lists need the user's confirmation; this question appears even when
            // showDialogs is false, and answering No yields an empty result.
            if (elementList != null && elementList.Count > 1000000 &&
                AskBox.Show(NlsMenu.Find, NlsText.Get(NlsDlg.FindWarningManyElements, elementList.Count), AskBoxButtons.YesNo)
                == AskBoxResult.No)
            {
                return new List<ADClientAble>();
            }

            // No element list means a whole-model search in a single GetXFind call, with no
            // batching and no "no results" message.
            if (elementList == null)
            {
                return ELElementHelper.GetXFind(FindModel, null, recursive, withConfig, sortIt, term).OfType<ADClientAble>().ToList();
            }

            List<ADClientAble> findResult = new List<ADClientAble>();
            // Example: 45000 elements give 45000 / 20000 + 1 = 3 batches, covering 0-19999,
            // 20000-39999 and 40000-44999; the Min call trims the last batch.
            int loopCounter = elementList.Count / FIND_ELEMENT_COUNT + 1;

            for (int i = 0; i < loopCounter; i++)
            {
                findResult.AddRange(ELElementHelper.GetXFind(FindModel, elementList.GetRange(i * FIND_ELEMENT_COUNT, System.Math.Min(FIND_ELEMENT_COUNT, elementList.Count - i * FIND_ELEMENT_COUNT)), recursive, withConfig, sortIt, term)
                    .OfType<ADClientAble>());
            }

            if (findResult.Count < 1 && showDialogs)
            {
                Msg.Info(NlsDlg.FindNoResults);
            }

            return findResult;
        }

        /// <summary>
        /// Maps the two dialog flags to a scope. Selection plus recursive gives SelectedArea,
        /// selection alone gives Selection, recursive alone gives ResultRegion, and neither gives
        /// Model. This matches how FindByArg interprets the same flags.
        /// </summary>
        public SearchScope GetSearchScope(bool useSelection, bool recursive)
        {
            if (useSelection)
            {
                if (recursive)
                {
                    return SearchScope.SelectedArea;
                }
                else
                {
                    return SearchScope.Selection;
                }
            }
            else
            {
                if (recursive)
                {
                    return SearchScope.ResultRegion;
                }
                else
                {
                    return SearchScope.Model;
                }
            }
        }

        #region Interface methods

        public ElementSet FindByName(FindNameNode node, bool showDialogs = true)
        {
            return ElementSet.FromList(FindByName(node.UseSelection, node.Recursive, node.Text, node.Vocl, node.ExactVocl, node.StereotypeName, node.Category, node.IsCase, node.MatchWord, showDialogs));
        }

        public ElementSet FindBySpecification(FindTextNode node, bool showDialogs = true)
        {
            return ElementSet.FromList(FindBySpecification(node.UseSelection, node.Recursive, node.Text, node.Vocl, node.ExactVocl, node.StereotypeName, node.UseAll, node.TextList, node.IsCase, node.MatchWord, node.IsRegExpr, showDialogs));
        }

        public ElementSet FindByLabel(FindLabelNode node, bool showDialogs = true)
        {
            return ElementSet.FromList(FindByLabel(node.UseSelection, node.Recursive, node.LabelList, node.IsNot, node.Operator, node.Value, showDialogs));
        }

        public ElementSet FindByAnnotation(FindAnnotationNode node, bool showDialogs = true)
        {
            return ElementSet.FromList(FindByAnnotation(node.UseSelection, node.Recursive, node.Text, node.User, node.IsCase, node.MatchWord, node.IsRegExpr, showDialogs));
        }

        public ElementSet FindByHistory(FindHistoryNode node, bool showDialogs = true)
        {
            return ElementSet.FromList(FindByHistory(node.UseSelection, node.Recursive, node.User, node.UseCreation, node.StartTime, node.EndTime, showDialogs));
        }

        public ElementSet FindByStereoOption(FindStereoOptionNode node, bool showDialogs = true)
        {
            return ElementSet.FromList(FindByStereoOption(node.UseSelection, node.Recursive, node.Vocl, node.TsOption, node.IsNot, node.Operator, node.Value, showDialogs));
        }

        public ElementSet FindByProperties(FindPropertiesNode node, bool showDialogs = true)
        {
            bool canceled;
            // The cancel flag is discarded here, so callers of this overload cannot tell a
            // cancelled placeholder dialog from an empty result.
            return FindByProperties(node, out canceled, showDialogs);
        }

        public ElementSet FindByProperties(FindPropertiesNode node, out bool canceled, bool showDialogs = true,
            string queryName = null, IFindOptions findOptions = null)
        {
            var list = FindByProperties(node.UseSelection, node.Recursive, node.Vocl, node.ExactVocl, node.StereotypeName,
                node.FindTermList, node.Combinator, showDialogs, queryName, findOptions);
            // A null list from FindByProperties signals that the placeholder step was cancelled or
            // produced no usable term; an empty list is an ordinary empty result.
            canceled = (list == null);
            return ElementSet.FromList(list);
        }

        #endregion

        /// <summary>
        /// Builds AND{type term, optional stereotype term, name term}. The type term comes from an
        /// explicit type when given, otherwise from the type list of the common filter.
        /// </summary>
        public List<ADClientAble> FindByName(bool useSelection, bool recursive, string text, System.Type type, bool exactType, string stereotypeName, CommonTypeFilters filter, bool isCase, bool matchWord, bool showDialogs = true)
        {
            ARG_XFindTerm typeTerm;
            ARG_XFindTerm stereoTerm = null;
            if (type != null)
            {
                typeTerm = new ARG_XFindVOCLTerm(false, type, exactType);
            }
            else
            {
                typeTerm = new ARG_XFindTypesTerm(false, CommonTypeFilterManager.Instance.GetTypeList(filter));
            }

            if (!string.IsNullOrEmpty(stereotypeName))
            {
                stereoTerm = new ARG_XFindPropertyTerm(false, K_VATTR.gvcSTEREOTYPE, K_OPERATOR.kEqual, false, stereotypeName);
            }

            // Without name text only the type term is searched, joined with the stereotype term in
            // an AND that keeps the type term first so FindByArg can pre-filter on it.
            if (string.IsNullOrEmpty(text))
            {
                if (stereoTerm != null)
                {
                    typeTerm =  new ARG_XFindAndTerm(false, new List<ARG_XFindTerm> { typeTerm, stereoTerm});
                }
                return FindByArg(typeTerm, useSelection, recursive, showDialogs);
            }

            ARG_XFindAndTerm term = new ARG_XFindAndTerm(false, new List<ARG_XFindTerm>
            {
                typeTerm
            });

            if (stereoTerm != null)
            {
                term.SeqTerm.Add(stereoTerm);
            }

            // Unless whole-word matching is wanted or the user already wrote a wildcard, the text
            // is wrapped to match anywhere in the name. Example: "abc" becomes "*abc*", while
            // "ab*c" is left unchanged.
            if (!matchWord && !text.Contains("*"))
            {
                if (!text.StartsWith("*"))
                {
                    text = "*" + text;
                }

                if (!text.EndsWith("*"))
                {
                    text = text + "*";
                }
            }

            term.SeqTerm.Add(new ARG_XFindNameTerm(false, isCase, text));

            return FindByArg(term, useSelection, recursive, showDialogs);
        }

        /// <summary>
        /// Builds a property query from the caller's terms joined by AND, OR or NOR. String values
        /// written as "$name$" are filled in by the user or passed to an option callback. Returns
        /// null when the placeholder step is cancelled or yields no AND term.
        /// </summary>
        public List<ADClientAble> FindByProperties(bool useSelection, bool recursive, System.Type type, bool exactType, string stereotypeName, List<ARG_XFindTerm> args, SearchCombinator combinator,
            bool showDialogs = true, string queryName = null, IFindOptions findOptions = null)
        {
            ARG_XFindAndTerm term;

            object option;
            if (findOptions != null)
            {
                // The options dictionary may select a placeholder handling mode; without a
                // matching entry the query runs normally.
                findOptions.Options.TryGetValue(FindParameterOptions.OptionKey, out option);
            }
            else
            {
                option = null;
            }

            FindParameterUsePlaceholders ph;

            // The option supplies the finished term with its placeholders already filled, and the
            // type and stereotype terms are prepended to it.
            if ((ph = option as FindParameterUsePlaceholders) != null)
            {
                term = ph.FindParameterUsePlaceHolder() as ARG_XFindAndTerm;
                if (term == null)
                {
                    return null;
                }
                if (!string.IsNullOrEmpty(stereotypeName))
                {
                    term.SeqTerm.Insert(0, new ARG_XFindPropertyTerm(false, K_VATTR.gvcSTEREOTYPE, K_OPERATOR.kEqual, false, stereotypeName));
                }
                // Inserted after the stereotype term, so the final order is [AND{type},
                // stereotype, supplied terms...].
                term.SeqTerm.Insert(0, new ARG_XFindAndTerm(false, new List<ARG_XFindTerm>{ new ARG_XFindVOCLTerm(false, type, exactType)}));
                // This path never shows "no results" messages, whatever the caller asked for.
                showDialogs = false;
            }
            else
            {
                term = new ARG_XFindAndTerm(false, new List<ARG_XFindTerm>
                {
                    new ARG_XFindVOCLTerm(false, type, exactType)
                });

                if (!string.IsNullOrEmpty(stereotypeName))
                {
                    term.SeqTerm.Add(new ARG_XFindPropertyTerm(false, K_VATTR.gvcSTEREOTYPE, K_OPERATOR.kEqual, false, stereotypeName));
                }

                // Collects each argument term whose value is a placeholder together with its raw
                // "$...$" string; only the extended handler receives this list.
                List<(ARG_XFindTerm, string)> parameterTerms = new List<(ARG_XFindTerm, string)>();

                if (combinator == SearchCombinator.And)
                {
                    // AND: the user terms are appended directly to the outer AND term after the
                    // type and stereotype terms.
                    if (!SubstituteParameterAndAddTerm(args, term, queryName, parameterTerms))
                    {
                        (option as FindParameterOnlyPlaceholders)?.Cancel?.Invoke();
                        return null;
                    }
                }
                else
                {
                    // OR or NOR: the user terms go into one nested OR term whose first argument is
                    // true only for Nor, and that term is appended to the outer AND.
                    ARG_XFindOrTerm orterm = new ARG_XFindOrTerm(combinator == SearchCombinator.Nor, new List<ARG_XFindTerm>());
                    if (!SubstituteParameterAndAddTerm(args, orterm, queryName, parameterTerms))
                    {
                        (option as FindParameterOnlyPlaceholders)?.Cancel?.Invoke();
                        return null;
                    }

                    term.SeqTerm.Add(orterm);
                }

                // These options take the built term and handle it themselves, so no search runs
                // and an empty list is returned.
                switch (option)
                {
                    case FindParameterOnlyPlaceholders p:
                        p.FindParameterHandlePlaceHolder(new FindParameterHandlePlaceHolderArgs(term));
                        return new List<ADClientAble>();
                    case FindParameterOnlyPlaceholdersExtended pe:
                        pe.FindParameterHandlePlaceHolder(new FindParameterHandlePlaceHolderArgsExtended(term, parameterTerms));
                        return new List<ADClientAble>();
                }
            }

            return FindByArg(term, useSelection, recursive, showDialogs);
        }

        /// <summary>
        /// Builds a text search. isRegExpr chooses between the pattern term classes and the Simple
        /// term classes. useAlltexts searches every text (null text definition), and several text
        /// definitions are joined in an OR so a match in any one suffices.
        /// </summary>
        public List<ADClientAble> FindBySpecification(bool useSelection, bool recursive, string text, System.Type type, bool isExact, string stereotypeName, bool useAlltexts,
            List<MMText> textList, bool isCase, bool matchWord, bool isRegExpr = true, bool showDialogs = true)
        {
            ARG_XFindAndTerm term = new ARG_XFindAndTerm(false, new List<ARG_XFindTerm>
            {
                new ARG_XFindVOCLTerm(false, type, isExact),
            });

            if (!string.IsNullOrEmpty(stereotypeName))
            {
                term.SeqTerm.Add(new ARG_XFindPropertyTerm(false, K_VATTR.gvcSTEREOTYPE, K_OPERATOR.kEqual, false, stereotypeName));
            }

            if (isRegExpr)
            {
                if (useAlltexts)
                {
                    term.SeqTerm.Add(new ARG_XFindTextTerm(false, isCase, matchWord, false, null, text));
                }
                else if (textList.Count == 1)
                {
                    term.SeqTerm.Add(new ARG_XFindTextByMMTextTerm(false, isCase, matchWord, false, textList[0], text));
                }
                else
                {
                    ARG_XFindOrTerm orterm = new ARG_XFindOrTerm(false, new List<ARG_XFindTerm>());
                    term.SeqTerm.Add(orterm);
                    foreach (MMText textDef in textList)
                    {
                        orterm.SeqTerm.Add(new ARG_XFindTextByMMTextTerm(false, isCase, matchWord, false,
                            textDef, text));
                    }
                }
            }
            else
            {
                if (useAlltexts)
                {
                    term.SeqTerm.Add(new ARG_XFindTextSimpleTerm(false, isCase, matchWord, false, null, text));
                }
                else
                {
                    // In the simple branch a missing or empty text list is rejected when not all
                    // texts are searched, since there would be no text to match against.
                    if (textList == null || textList.Count == 0)
                    {
                        throw new System.ArgumentNullException(nameof(textList));
                    }
                    if (textList.Count == 1)
                    {
                        term.SeqTerm.Add(new ARG_XFindTextSimpleByMMTextTerm(false, isCase, matchWord, false,
                            textList[0], text));
                    }
                    else
                    {
                        ARG_XFindOrTerm orterm = new ARG_XFindOrTerm(false, new List<ARG_XFindTerm>());
                        term.SeqTerm.Add(orterm);
                        foreach (MMText textDef in textList)
                        {
                            orterm.SeqTerm.Add(new ARG_XFindTextSimpleByMMTextTerm(false, isCase, matchWord, false,
                                textDef, text));
                        }
                    }
                }
            }

            return FindByArg(term, useSelection, recursive, showDialogs);
        }

        /// <summary>
        /// Annotation searches are restricted to PRDia elements; isRegExpr chooses the pattern or
        /// the simple annotation term.
        /// </summary>
        public List<ADClientAble> FindByAnnotation(bool useSelection, bool recursive, string text, string user, bool isCase, bool matchWord, bool isRegExpr = true,
            bool showDialogs = true)
        {
            ARG_XFindAndTerm term = new ARG_XFindAndTerm(false, new List<ARG_XFindTerm>());

            term.SeqTerm.Add(new ARG_XFindVOCLTerm(false, typeof(PRDia), false));

            if (isRegExpr)
            {
                term.SeqTerm.Add(new ARG_XFindAnnoTerm(false, isCase, matchWord, text, user));
            }
            else
            {
                term.SeqTerm.Add(new ARG_XFindAnnoSimpleTerm(false, isCase, matchWord, text, user));
            }

            return FindByArg(term, useSelection, recursive, showDialogs);
        }

        /// <summary>
        /// Searches one label given by name on elements of type MMLabelAble; isnt is passed as the
        /// label term's first argument.
        /// </summary>
        public List<ADClientAble> FindByLabel(bool useSelection, bool recursive, string label, bool isnt, K_OPERATOR op, string value, bool showDialogs)
        {
            ARG_XFindAndTerm term = new ARG_XFindAndTerm(false, new List<ARG_XFindTerm>());

            term.SeqTerm.Add(new ARG_XFindVOCLTerm(false, typeof(MMLabelAble), false));
            term.SeqTerm.Add(new ARG_XFindLabelTerm(isnt, label, op, false, value));

            return FindByArg(term, useSelection, recursive, showDialogs);
        }

        /// <summary>
        /// With several labels each gets its own label term inside an OR, and isnt is applied to
        /// each of those terms, not to the OR. Exactly one label uses labels[0] directly.
        /// </summary>
        public List<ADClientAble> FindByLabel(bool useSelection, bool recursive, List<MMLabel> labels, bool isnt, K_OPERATOR op, string value, bool showDialogs = true)
        {
            ARG_XFindAndTerm term = new ARG_XFindAndTerm(false, new List<ARG_XFindTerm>());

            term.SeqTerm.Add(new ARG_XFindVOCLTerm(false, typeof(MMLabelAble), false));
            if (labels.Count > 1)
            {
                ARG_XFindOrTerm labelOrTerm = new ARG_XFindOrTerm(false, new List<ARG_XFindTerm>());
                term.SeqTerm.Add(labelOrTerm);
                foreach (MMLabel label in labels)
                {
                    labelOrTerm.SeqTerm.Add(new ARG_XFindLabelByMMLabelTerm(isnt, label, op, false, value));
                }
            }
            else
            {
                term.SeqTerm.Add(new ARG_XFindLabelByMMLabelTerm(isnt, labels[0], op, false, value));
            }

            return FindByArg(term, useSelection, recursive, showDialogs);
        }

        public List<ADClientAble> FindByStereoOption(bool useSelection, bool recursive, System.Type type, MMStereotypeTSOption tsoption, bool isnt, K_OPERATOR op, string value,
            bool showDialogs = true)
        {
            ARG_XFindAndTerm term = new ARG_XFindAndTerm(false, new List<ARG_XFindTerm>());

            // Unlike the other builders, the type match here is always exact (true), so subtypes
            // of the given type are not searched.
            term.SeqTerm.Add(new ARG_XFindVOCLTerm(false, type, true));
            term.SeqTerm.Add(new ARG_XFindStereoOptionByMMStereotypeTSOptionTerm(isnt, tsoption, op, false, value));

            return FindByArg(term, useSelection, recursive, showDialogs);
        }

        /// <summary>
        /// Restricts to ADHistoryAble elements and filters their history by user and time range;
        /// useCreation is passed to the history term along with both timestamps.
        /// </summary>
        public List<ADClientAble> FindByHistory(bool useSelection, bool recursive, string user, bool useCreation, System.DateTime startTimestamp, System.DateTime endTimestamp,
            bool showDialogs = true)
        {
            ARG_XFindAndTerm term = new ARG_XFindAndTerm(false, new List<ARG_XFindTerm>());

            term.SeqTerm.Add(new ARG_XFindVOCLTerm(false, typeof(ADHistoryAble), false));
            term.SeqTerm.Add(new ARG_XFindHistoryTerm(false, startTimestamp, endTimestamp, useCreation, user));

            return FindByArg(term, useSelection, recursive, showDialogs);
        }

        /// <summary>
        /// Appends every argument term to term (an AND or OR) and records those whose value is a
        /// placeholder. If any were found, it asks the user for replacements and writes them back
        /// into the same term objects already added. Returns false only when the dialog is
        /// cancelled.
        /// </summary>
        private bool SubstituteParameterAndAddTerm(List<ARG_XFindTerm> args, ARG_XFindTerm term, string queryName, List<(ARG_XFindTerm, string)> parameterTerms)
        {
            ARG_XFindAndTerm andTerm = term as ARG_XFindAndTerm;
            ARG_XFindOrTerm orTerm = term as ARG_XFindOrTerm;

            List<int> indexList = new List<int>();
            List<string> rawStrings = new List<string>();
           
            for (int j = 0; j < args.Count; j++)
            {
                ARG_XFindTerm arg = args[j];
                // GetValue calls back only for terms that carry a non-null value; the index j is
                // kept so the dialog answer can be matched back to its term.
                GetValue(arg, s =>
                {
                    // Nur folgendes Format '$placeholder$' ist ein Parameter-Input.
                    if (CheckForPlaceHolder(s))
                    {
                        parameterTerms.Add((arg, s));

                        indexList.Add(j);
                        rawStrings.Add(s);
                    }
                });
                // The argument is added whether or not it is a placeholder; replacement later
                // edits the same object, so the added term sees the new value.
                andTerm?.SeqTerm.Add(arg);
                orTerm?.SeqTerm.Add(arg);
            }

            if (indexList.Count > 0)
            {
                // present params to dialog and ask for correct args, where empty string is allowed
                FindPlaceHolderReplaceDialog dialog = new FindPlaceHolderReplaceDialog(rawStrings);

                if (queryName != null)
                {
                    dialog.Title = string.Format(NlsDlg.FindDialogTitle, queryName);
                }
                
                // The dialog is shown only when at least one placeholder exists; otherwise the
                // terms are used as given.
                dialog.ShowDialog(ref _dlgConfig, true);
                if (dialog.DialogResult == false)
                {
                    // User hat abgebrochen
                    return false;
                }

                // Dialog answers are positional: ResultString[i] belongs to the term at
                // indexList[i], in the order the raw strings were passed to the dialog.
                for (int i = 0; i < indexList.Count; i++)
                {
                    if (args[indexList[i]] is ARG_XFindPropertyTerm ti)
                    {
                        ti.Value = dialog.ResultString[i];
                    }

                    if (args[indexList[i]] is ARG_XFindStereoPropTerm si)
                    {
                        si.Value = dialog.ResultString[i];
                    }

                    if (args[indexList[i]] is ARG_XFindStereoPropByMMStereotypePropertyTerm sti
                    )
                    {
                        sti.Value = dialog.ResultString[i];
                    }

                    // For an OR argument the same answer is written into every inner property or
                    // stereotype property term, although only the first inner term was checked for
                    // the placeholder.
                    if (args[indexList[i]] is ARG_XFindOrTerm orTermInner)
                    {
                        foreach (object o in orTermInner.SeqTerm)
                        {
                            if (o is ARG_XFindPropertyTerm to)
                            {
                                to.Value = dialog.ResultString[i];
                            }

                            if (o is ARG_XFindStereoPropTerm so)
                            {
                                so.Value = dialog.ResultString[i];
                            }

                            if (o is ARG_XFindStereoPropByMMStereotypePropertyTerm sto
                            )
                            {
                                sto.Value = dialog.ResultString[i];
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Reads the string value of a property-like term, or of the first inner term of an OR
        /// term, and calls valueFound only when a non-null value was found. Other term types
        /// produce no callback.
        /// </summary>
        public void GetValue(ARG_XFindTerm arg, Action<string> valueFound)
        {
            string value = null;

            if (arg is ARG_XFindPropertyTerm)
            {
                value = ((ARG_XFindPropertyTerm) arg).Value;
            }
            else if (arg is ARG_XFindStereoPropTerm)
            {
                value = ((ARG_XFindStereoPropTerm) arg).Value;
            }
            else if (arg is ARG_XFindStereoPropByMMStereotypePropertyTerm)
            {
                value = ((ARG_XFindStereoPropByMMStereotypePropertyTerm) arg).Value;
            }
            else if (arg is ARG_XFindOrTerm)
            {
                ARG_XFindTerm innerTerm = ((ARG_XFindOrTerm) arg).SeqTerm[0];
                if (innerTerm is ARG_XFindPropertyTerm)
                {
                    value = ((ARG_XFindPropertyTerm) innerTerm).Value;
                }
                else if (innerTerm is ARG_XFindStereoPropTerm)
                {
                    value = ((ARG_XFindStereoPropTerm) innerTerm).Value;
                }
                else if (innerTerm is ARG_XFindStereoPropByMMStereotypePropertyTerm)
                {
                    value = ((ARG_XFindStereoPropByMMStereotypePropertyTerm) innerTerm).Value;
                }
            }

            if (value != null)
            {
                valueFound(value);
            }
        }

        /// <summary>
        /// Returns the text between the first and the last '$'. Example: "$name$" has first = 0 and
        /// last = 5, giving Substring(1, 4) = "name".
        /// </summary>
        public string GetPlaceholderFromString(string input)
        {
            int first = input.IndexOf('$');
            int last = input.LastIndexOf('$');

            return input.Substring(first + 1, last - first - 1);
        }

        private bool CheckForPlaceHolder(string s)
        {
            // A placeholder needs at least one character between the first and the last '$'.
            // Example: "$x$" has indices 0 and 2, and 0 < 1 holds; "$$" has 0 and 1, and 0 < 0
            // fails.
            if (!string.IsNullOrEmpty(s) && s.Contains("$") && s.IndexOf('$') < s.LastIndexOf('$') - 1)
            {
                return true;
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Collects the Name attribute of every Query element found anywhere under the root of
        /// Queries.xml. The list is created before the try, so the caller always gets a list; on a
        /// read error it holds the names read so far and the error is logged.
        /// </summary>
        public void GetQueryList(out List<string> pQueryList)
        {
            pQueryList = new List<string>();
            string queryFilePath = ConfigFile.GetPath("Queries.xml");
            try
            {
                ConfigFile config = new ConfigFile(queryFilePath);

                if (config.Root != null)
                {
                    foreach (XmlNode node in config.Root.GetElementsByTagName("Query"))
                    {
                        // GetElementsByTagName returns only elements, so this check never skips a
                        // node.
                        if (node is XmlElement)
                        {
                            var attr = XmlHelper.GetXmlAttribute(node, "Name");
                            if (attr != null)
                            {
                                pQueryList.Add(attr.Value);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                RenmeNia.Util.Log.ReadingIniFileErrorOut(queryFilePath, ex);
            }
        }

        /// <summary>
        /// Removes the first MRUQuery element from Queries.xml and writes the file back only when
        /// one was removed; any failure is logged rather than thrown.
        /// </summary>
        public void RemoveMRU()
        {
            string queryFilePath = ConfigFile.GetPath("Queries.xml");
            try
            {
                ConfigFile config = new ConfigFile(queryFilePath);

                var removeNodes = config.Root.GetElementsByTagName("MRUQuery");
                if (removeNodes.Count == 0)
                {
                    return;
                }
                
                // RemoveChild needs the node to be a direct child of the root; otherwise it throws
                // and the exception is logged by the catch below.
                config.Root.RemoveChild(removeNodes[0]);

                config.Write(queryFilePath);
            }
            catch (System.Exception ex)
            {
                RenmeNia.Util.Log.ReadingIniFileErrorOut(queryFilePath, ex);
            }
        }

        /// <summary>
        /// Search scopes described by the dialog flags; GetSearchScope returns one of the first
        /// four values.
        /// </summary>
        public enum SearchScope
        {
            Model,
            SelectedArea,
            Selection,
            ResultRegion,
            ElementList
        }
    }
}
