/*
 * Indexes IntelliSense property descriptions by API name and by model name, mapping each name to a
 * list of property args. AddProperties feeds in the properties of classifier and meta-class
 * elements. GetProperty3 merges the matches from both tables, while GetPropertyData returns the
 * first list found.
 */
using System.Collections.Generic;
using System;
using RenmeNia.API.icw2meta;
using RenmeNia.Dialog.Public.FindAdvanced.InoGrammar;

namespace RenmeNia.Dialog.Public.FindAdvanced.Util
{
    internal class PropertyDictionary : Dictionary<PropLang, Dictionary<string, PropertyArgList>>
    {
        /// <summary>
        /// Lookups iterate every PropLang value, so each value needs a table created here;
        /// otherwise the indexer throws.
        /// </summary>
        internal PropertyDictionary() : base()
        {
            this.Add(PropLang.API, new Dictionary<string, PropertyArgList>());
            this.Add(PropLang.MODEL, new Dictionary<string, PropertyArgList>());
        }

        /// <summary>
        /// When the name exists, arg is appended unless an entry reports IsSame. Otherwise a new
        /// one-item list is created. Dictionary.Add rejects a null name.
        /// </summary>
        internal void AddEntry(PropLang l, string name, ARG_XFindSqlIntelliSenseProperty arg)
        {
            foreach (string n in this[l].Keys)
            {
                if (n == name)
                {
                    foreach (ARG_XFindSqlIntelliSenseProperty e in this[l][n])
                    {
                        if (arg.IsSame(e)) return;
                    }
                    this[l][n].Add(arg);
                    return;
                }
            }
            this[l].Add(name, new PropertyArgList { arg });
        }

        internal void AddProperties(ARG_XFindSqlIntelliSenseElement el)
        {
            // The as-casts let an element of either kind, or neither, pass through. A null
            // property sequence is ignored.
            ARG_XFindSqlIntelliSenseClassifier clsApi = el as ARG_XFindSqlIntelliSenseClassifier;
            AddProperties(clsApi?.SeqProfileProperty);
            ARG_XFindSqlIntelliSenseMetaClass clsMeta = el as ARG_XFindSqlIntelliSenseMetaClass;
            if (clsMeta != null)
            {
                AddProperties(clsMeta.SeqMetaProperty);
            }
        }

        internal void AddProperties(IEnumerable<ARG_XFindSqlIntelliSenseElement> propList)
        {
            if (propList == null) return;
            foreach (ARG_XFindSqlIntelliSenseElement prop in propList)
            {
                if (prop is ARG_XFindSqlIntelliSenseProperty propApi)
                {
                    // Entering each property under both names lets a lookup succeed with either
                    // spelling.
                    AddEntry(PropLang.API, ((ARG_XFindSqlIntelliSenseElement)propApi).NameApi, propApi);
                    AddEntry(PropLang.MODEL, ((ARG_XFindSqlIntelliSenseElement)propApi).NameModel, propApi);
                }
            }
        }

        internal PropertyArgList GetProperty3(string name)
        {
            PropertyArgList apl = new PropertyArgList();
            // SPECIFICATIONS gathers every profile property in the model table whose Item is
            // MMText.
            if (name == "SPECIFICATIONS")
            {
                foreach (PropertyArgList praList in this[PropLang.MODEL].Values)
                {
                    foreach (ARG_XFindSqlIntelliSenseProperty ppa in praList)
                    {
                        if (ppa is ARG_XFindSqlIntelliSenseProfileProperty sqlProfProp && sqlProfProp.Item is MMText)
                        {
                            apl.Add(sqlProfProp);
                        }
                    }
                }
            }
            else
            {
                foreach (PropLang l in Enum.GetValues(typeof(PropLang)))
                {
                    if (this[l].TryGetValue(name, out PropertyArgList praList))
                    {
                        foreach (ARG_XFindSqlIntelliSenseProperty ppa in praList)
                        {
                            // The Contains check keeps a property found in both tables from being
                            // listed twice.
                            if (!apl.Contains(ppa))
                            {
                                apl.Add(ppa);
                            }
                        }
                    }
                }
            }
            // Returns null instead of an empty list.
            return apl.Count == 0 ? null : apl;
        }
        /// <summary>
        /// Returns the stored list of the first language, in enum order, that knows the name, so
        /// changes to the result change this dictionary. A null or empty name gives null.
        /// </summary>
        internal PropertyArgList GetPropertyData(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            foreach (PropLang l in Enum.GetValues(typeof(PropLang)))
            {
                if (this[l].TryGetValue(name, out PropertyArgList praList))
                {
                    return praList;
                }
            }
            return null;
        }
    }
}
