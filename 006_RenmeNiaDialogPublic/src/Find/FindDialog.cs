/*
 * Runs a stored find query and returns the matching model elements. A query is either a user
 * query, found by name in a Queries.xml config file, or a model query, stored in the model as an
 * application configuration. FindElements takes the query's XML node and reads its find mode
 * through FindBaseNode. It then builds the node type for that mode, resolves the stereotype, text,
 * label or type-system names it refers to against the model, and passes it to the shared Finder
 * singleton. The user config file is cached in a static field that is loaded on first use and
 * cleared by the reset methods and at the start of every FindElements run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using RenmeNia.API.srv.excellence;
using RenmeNia.ApplicationFramework.Find;
using RenmeNia.ApplicationFramework.Find.Classes;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Dialog.Public.FindAdvanced.InoGrammar;
using RenmeNia.Dialog.Public.FindAdvanced.Util;
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Util.ConfigurationFile;
using RenmeNia.Util.Public;

namespace RenmeNia.Dialog.Public.Find
{
    /// <summary>
    /// Static helpers for running stored queries, plus one instance property.
    /// </summary>
    public class FindDialog
    {
        /// <summary>
        /// Drops the cached user config so the next access to Config reads Queries.xml again.
        /// </summary>
        public static void ResetPrivateConfigProperty()
        {
            _config = null;
        }

        /// <summary>
        /// Does the same as ResetPrivateConfigProperty: clears the cache so the file is read again
        /// on next use.
        /// </summary>
        public static void Reset()
        {
            _config = null;
        }

        /// <summary>
        /// Lazily loads the user query file and caches it in _config. When the file is missing, a
        /// ConfigFile built without a path is cached instead, so callers check Root for null before
        /// reading queries.
        /// </summary>
        public static ConfigFile Config
        {
            get
            {
                if (_config == null)
                {
                    var replacedFilename = ConfigFile.GetPath("Queries.xml");
                    _config = File.Exists(replacedFilename) == false
                        ? // if no user query config exists we use an empty query config file
                          new ConfigFile()
                        : new ConfigFile(replacedFilename);
                }

                return _config;
            }
        }

        /// <summary>
        /// Builds entries from the parallel sequences of the stereotype list, all indexed by i.
        /// With existing set to true, unused stereotypes are skipped: for SeqUsed {true, false,
        /// true} the result has two entries. The final Sort uses the comparison defined by
        /// FindStereotypeListEntry.
        /// </summary>
        public static List<FindStereotypeListEntry> GetStereotypeList(Model model, Boolean existing)
        {
            List<FindStereotypeListEntry> result = new List<FindStereotypeListEntry>();
            ARG_StereotypeList sterelist = MMStereotypeHelper.GetStereotypeList(model);

            for (int i = 0; i < sterelist.SeqName.Count; i++)
            {
                if (existing && sterelist.SeqUsed[i] == false)
                {
                    continue;
                }

                result.Add(new FindStereotypeListEntry(sterelist.SeqStereo[i], sterelist.SeqVOcl[i], sterelist.SeqName[i], sterelist.SeqDisplayName[i], sterelist.SeqBitmap[i], sterelist.SeqUUID[i]));
            }
                
            result.Sort();
            return result;
        }

        /// <summary>
        /// Maps a stereotype UUID to its type, name and stereotype object by scanning the full
        /// list, which includes unused stereotypes. The first ordinal UUID match wins. A null or
        /// empty UUID, or no match, returns false with all three outputs left null.
        /// </summary>
        private static bool GetStereotypeNameFromUuid(Model model, string uuid, out Type vocl, out string name, out MMStereotype ohStereo)
        {
            vocl = null;
            name = null;
            ohStereo = null;
            if (string.IsNullOrEmpty(uuid))
            {
                return false;
            }
            foreach (FindStereotypeListEntry entry in GetStereotypeList(model, false))
            {
                if(string.Equals(entry.Uuid,uuid))
                {
                    vocl = entry.Vocl;
                    name = entry.Name;
                    ohStereo = entry.OhStereo;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the transitive flag from search.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="name">The name.</param>
        /// <param name="isUser">if set to <c>true</c> [is user].</param>
        public static bool GetTransitiveFlagFromSearch(ExcellenceModel model, string name, bool isUser)
        {
            // The flag is read from the query's IncludeSubelementsRecommended attribute and
            // defaults to false when the query or the attribute is absent.
            bool result = false;
            XmlNode queryNode = null;
            if (!isUser)
            {
                // A model query is looked up among the model's find configurations by display
                // name, and its XML text is parsed into a Query node.
                ADApplicationConfiguration conf = GetApplicationConfigurationByName(model, name);
                if (conf != null)
                    queryNode = ConfigFile.XmlNodeFromXmlText("Query", conf.ConfigValue);
            }
            else // is user query
            {
                // For user queries, the first Query element whose Name attribute equals the name
                // exactly (case-sensitive) is used; non-element nodes are skipped.
                if (Config.Root != null)
                    foreach (XmlNode node in Config.Root.GetElementsByTagName("Query"))
                    {
                        if (node is XmlElement == false)
                            continue;

                        XmlAttribute attrName = XmlHelper.GetXmlAttribute(node, "Name");
                        if (attrName != null && attrName.Value.Equals(name))
                        {
                            queryNode = node;
                            break;
                        }
                    }
            }
            if (queryNode != null)
            {
                XmlAttribute attrTransitive = XmlHelper.GetXmlAttribute(queryNode, "IncludeSubelementsRecommended");
                // Only the exact lowercase text "true" sets the flag, so "True" or "1" yields
                // false.
                if (attrTransitive != null)
                    result = attrTransitive.Value.Equals(Boolean.TrueString.ToLower());
            }
            return result;
        }

        public FindMode FindMode { get; private set; }

        /// <summary>
        /// Cached user query file, shared by all static members; null means it has not been loaded
        /// yet.
        /// </summary>
        private static ConfigFile _config;

        /// <summary>
        /// Runs a stored query, given by its name or its application configuration.
        /// </summary>
        public static ElementSet FindElements(object search, Boolean isModelQuery, Boolean showDialogs, out Boolean canceled, Model modell = null, IFindOptions searchOptions = null)
        {
            // Without an explicit model, the query runs against Ino.Model.
            var model = modell ?? Ino.Model;
			
            // Clearing the cache here makes every run read the current Queries.xml, not a copy
            // loaded earlier.
            _config = null;
            canceled = false;
            string name = null;
            ADApplicationConfiguration appCfg = null;
            // Passing an application configuration forces a model query whatever isModelQuery
            // says, and leaves name null. Otherwise search must be a string, or the cast throws.
            if (search is ADApplicationConfiguration parsedAppCfg)
            {
                isModelQuery = true;
                appCfg = parsedAppCfg;
            }
            else
            {
                name = (string)search;
            }
			
            ElementSet result = new ElementSet();
            XmlNode queryNode = null;
            if (isModelQuery)
            {
                if (appCfg == null)
                {
                    appCfg = GetApplicationConfigurationByName(model, name);
                }
                queryNode = ConfigFile.XmlNodeFromXmlText("Query", appCfg.ConfigValue);
            }
            else // is user query
            {
                if (Config.Root != null)
                    foreach (XmlNode node in Config.Root.GetElementsByTagName("Query"))
                    {
                        if (node is XmlElement == false)
                            continue;

                        XmlAttribute attrName = XmlHelper.GetXmlAttribute(node, "Name");
                        if (attrName != null && attrName.Value.Equals(name))
                        {
                            queryNode = node;
                            break;
                        }
                    }
            }
            // A query that cannot be found is reported by name; this check covers both model and
            // user queries.
            if (queryNode == null)
            {
                throw new QueryNotFoundException(name);
            }
            // The base node is read only to learn the find mode; each case below parses the same
            // XML node again into its own node type.
            var findNode = new FindBaseNode(queryNode);
            // die Suchnodes auswerten und die entsprechende Suchmethode aufrufen
            var finder = Finder.Instance;
            // Finder is a singleton, so the model is set here and reset in the finally block, even
            // when a case throws.
            finder.SetModel(model);
			try
			{
				// Die gewünschte Suche durchführen. Die spezielle Anforderung ist durch den Suchmodus unterscheidbar.
                 var onlyPlaceholderOption = searchOptions is IOnlyPlaceholdersFindOptions;
                object useRuntimePlaceholdersObj = null;
                // Options may carry a script placeholder setting under
                // ScriptSearchOptions.OptionKey; without options the object stays null.
                searchOptions?.Options.TryGetValue(ScriptSearchOptions.OptionKey, out useRuntimePlaceholdersObj);
                // When the caller wants only placeholder handling, queries other than script and
                // property searches return an empty set without running.
                if (onlyPlaceholderOption && findNode.FindMode != FindMode.ScriptSearch && findNode.FindMode != FindMode.PropertySearch)
                {
                    return result;
                }
				switch(findNode.FindMode) {
					case FindMode.NameSearch: {
							FindNameNode fpNode = new FindNameNode(queryNode);
                            Type voclType; string voclName; MMStereotype ohStereo;
                            // When the stored UUID resolves, the node's type and name are taken
                            // from the current model; otherwise the node keeps what it parsed from
                            // the XML.
                            if (GetStereotypeNameFromUuid(model, fpNode.StereotypeUuid, out voclType, out voclName, out ohStereo))
                            {
                                fpNode.Vocl = voclType;
                                fpNode.StereotypeName = voclName;
                            }
							result = finder.FindByName(fpNode, showDialogs);						
							break;
						}
					case FindMode.TextSearch: {
							FindTextNode textNode = new FindTextNode(queryNode);
                            Type voclType; string voclName; MMStereotype ohStereo;
                            MM2Classification searchSpace;
                            // The search space is null for the base text type and the type's class
                            // otherwise. When the UUID does not resolve, ohStereo is still null,
                            // so the search space is null too.
                            if (GetStereotypeNameFromUuid(model, textNode.StereotypeUuid, out voclType, out voclName, out ohStereo))
                            {
                                textNode.Vocl = voclType;
                                textNode.StereotypeName = voclName;
                                searchSpace = voclType == SearchWindowConstants.TextSearchBasetype ? null
                                                                                                   : (MM2Classification)ELM2ClassHelper.GetELM2Class(model, voclType);
                            }
                            else
                            {
                                searchSpace = ohStereo;
                            }
                            List<MMText> specNames;
                            var texts = MMTextAbleHelper.GetXFindTextInfo(model, searchSpace);
                            bool useAll = textNode.UseAll;
                            // A specific text name narrows the search to the texts of that name,
                            // and finding none is an error. "All" or UseAll searches every text
                            // and passes a null list.
                            if (textNode.SpecName.Equals(NlsDlg.All) == false && textNode.UseAll == false)
                            {
                                specNames = texts.Where(txt => txt.Name.Equals(textNode.SpecName)).Select(txt=>txt.Text).ToList();
                                if (specNames.Count == 0)
                                {
                                    throw new Exception(NlsText.Get(NlsErr.ErrFindRunTextNotExist, textNode.SpecName));
                                }
                            }
                            else
                            {
                                useAll = true;
                                specNames = null;
                            }
                            textNode.UseAll = useAll;
                            textNode.TextList = specNames;
							result = finder.FindBySpecification(textNode, showDialogs);
							break;
						}
					case FindMode.PropertySearch: {
							FindPropertiesNode fpNode = new FindPropertiesNode(queryNode);
                            Type voclType; string voclName; MMStereotype ohStereo;
                            if (GetStereotypeNameFromUuid(model, fpNode.StereotypeUuid, out voclType, out voclName, out ohStereo))
                            {
                                fpNode.Vocl = voclType;
                                fpNode.StereotypeName = voclName;
                            }
                            // The resolved stereotype wins as the search space; otherwise the
                            // class of the node's type is used. The query name passed on below is
                            // null when the run started from an application configuration.
                            MM2Classification searchSpace = ohStereo ?? (MM2Classification)ELM2ClassHelper.GetELM2Class(model, fpNode.Vocl);
                            fpNode.FindTermList = FindData.Instance.MakeArgumentListForProperties(queryNode,searchSpace);
							result = finder.FindByProperties(fpNode, out canceled, showDialogs, name, searchOptions);
							break;
						}
					case FindMode.AnnoSearch: {
							FindAnnotationNode fonode = new FindAnnotationNode(queryNode);
							// Suche via Annotation aufrufen
							result = finder.FindByAnnotation(fonode, showDialogs);							
							break;
						}
					case FindMode.LabelSearch: {
                            FindLabelNode fonode = new FindLabelNode(queryNode);
                            var labels = MMLabelAbleHelper.GetXFindLabelInfo(model, null);
                            // Keeps only label entries that are MMLabel objects whose name equals
                            // the stored label; an empty match marks the run canceled and throws.
                            fonode.LabelList = labels.Where(li => li.OhM2TypedElement is MMLabel && li.StrName.Equals(fonode.Label)).Select(li=>(MMLabel)li.OhM2TypedElement).ToList();
                            if (fonode.LabelList.Count > 0) { 
                                result = finder.FindByLabel(fonode, showDialogs);
                            } else {
                                canceled = true;
                                throw new Exception(NlsText.Get(NlsErr.ErrFindRunLabelNotExist, fonode.Label));
                            }
							break;
						}
					case FindMode.HistorySearch: {
							FindHistoryNode fNode = new FindHistoryNode(queryNode);
							result = finder.FindByHistory(fNode, showDialogs);
							break;
						}
					case FindMode.OptionSearch: {
							FindStereoOptionNode fsoNode = new FindStereoOptionNode(queryNode);
                            // The type system is matched by name first, because the option list
                            // loaded into FindData depends on both the stereotype type and the
                            // type system.
                            IEnumerable<MMTypeSystem> typeSystems = FindData.Instance.GetTypeSystemList(model);
							MMTypeSystem tsSystem = null;
							foreach (MMTypeSystem ts in typeSystems) {
                                if (Object.Equals(ts.Name, fsoNode.TypeSystem))
                                {
									tsSystem = ts;
									break;
                                }
                            }
							
							// TypeSystem gefunden
                            if (tsSystem == null) {
                                canceled = true;
                                throw new Exception(NlsText.Get(NlsErr.ErrFindRunTypeSystemNotExist, fsoNode.TypeSystem));
                            }
                            FindData.Instance.LoadStereotypeOptionList(fsoNode.Vocl, tsSystem);
							
                            bool found = false;
                            // The stored option name is resolved to a type-system option from the
                            // list just loaded; a missing type system or option marks the run
                            // canceled and throws.
                            foreach (ARG_XM2TypedElementProperties ohOption in FindData.Instance.StereoOptionList) {
                                if (object.Equals(ohOption.StrName, fsoNode.StereoOption))
                                {
                                    fsoNode.TsOption = (MMStereotypeTSOption)ohOption.OhM2TypedElement;
                                    found = true;
                                    break;
                                }
                            }
							
                            if (!found)
                            {
                                canceled = true;
                                throw new Exception(NlsText.Get(NlsErr.ErrFindRunTypeSystemOptionNotExist, fsoNode.StereoOption));
							}
							// Suche via StereotypeOption aufrufen
							result = finder.FindByStereoOption(fsoNode, showDialogs);
							break;
						}
					case FindMode.ScriptSearch: {
							FindSqlNode fsNode = new FindSqlNode(queryNode);
							// A script query without text cannot run, so it is canceled with an
							// error.
							if (fsNode.Text == null) {
								canceled = true;
								throw new Exception(NlsErr.ErrFindRunTextAttrMissing);
							}
							FSQLShell shell;
							// With runtime placeholders, the shell is supplied by the option
							// object, and a null shell cancels the run with an empty result.
							// Otherwise a new shell is built from the stored script, and static
							// placeholder values are applied when given.
							if (useRuntimePlaceholdersObj is ScriptSearchOptionsUsePlaceholders runtimePlaceholders) {
								shell = runtimePlaceholders.UsePlaceHolder() as FSQLShell;
                                if (shell == null)
								{
									canceled = true;
									break;
								}
							} else {
								shell = new FSQLShell(model, fsNode.Name, fsNode.Text);
								if (useRuntimePlaceholdersObj is ScriptSearchOptionsNoPlaceholders staticPlaceHolders) {
									shell.PlaceHolders = new FSQLPlaceHolders(staticPlaceHolders.PlaceHolders);
								}
							}

                            var placeHolders = shell.PlaceHolders;
							// In placeholder-only mode, a shell without placeholders invokes the
							// Cancel callback and is then canceled by the null check below. A
							// handler that returns false cancels the run right away.
							if (useRuntimePlaceholdersObj is ScriptSearchOptionsOnlyPlaceholders onlyPlaceholders) {
                                if (placeHolders == null)
                                {
                                    onlyPlaceholders.Cancel?.Invoke();
                                }
                                else if (!onlyPlaceholders.HandlePlaceHolder(new HandleScriptSearchPlaceHolderArgs(shell, appCfg, name)))
                                {
                                    canceled = true;
                                    break;
                                }
							}

                            // A shell without placeholders is not executed; the run ends canceled
                            // with an empty set.
                            if(placeHolders == null) { 
                                canceled = true;
                                break;
                            }

                            // The scope comes from the node's selection and recursion flags; the
                            // shell sets canceled, and a canceled search leaves the result empty.
                            var searchResult = shell.GetSearchResult(finder.GetSearchScope(fsNode.UseSelection, fsNode.Recursive), null, false, placeHolders, out canceled, searchOptions);

                            if (canceled) { 
                                break;
                            }
                            result = ElementSet.FromList<ADClientAble>(searchResult);
							break;
						}
					// An unrecognized find mode returns the empty set created above.
					default: { //Anforderung wurde nicht identifiziert
							break;
						}
				}
			}
			finally
			{
				finder.ResetModel();
			}
			return result;
		}

		/// <summary>
		/// Gets a query application configuration from the model, by its name.
		/// </summary>
		/// <param name="model">The model.</param>
		/// <param name="name">The query name.</param>
		public static ADApplicationConfiguration GetApplicationConfigurationByName(Model model, string name)
		{
			// Only configurations with the find purpose are searched, and the first whose display
			// name equals the name exactly is returned. It never returns null: no match throws
			// QueryNotFoundException.
			var configList = model.AsExcellenceModel.ModelRoot.GetApplicationConfigurationByPurpose(Util.Purpose.PurposeService.PurposeFind);
			
			foreach (var config in configList)
			{
				if (string.Equals(config.DisplayName, name))
				{
					return config;
				}
			}
			
			throw new QueryNotFoundException(name);
		}
	}

    /// <summary>
    /// Raised when no stored query matches; the message is the localized QueryNotFound text with
    /// the name inserted, which may be null.
    /// </summary>
    public class QueryNotFoundException : Exception
    {
        public QueryNotFoundException(string name) : base(string.Format(NlsErr.QueryNotFound, name)) 
        { 
        }
    }
}
