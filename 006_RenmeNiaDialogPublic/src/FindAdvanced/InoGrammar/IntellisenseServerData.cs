/*
 * Builds the sorted completion lists for the search language: classifier names for SELECT,
 * property and view names for a set of classifiers, and literal suggestions for property values.
 * Each method creates a new IntellisenseList and fills it from model data, which comes from
 * FSQLArgCache, FSQLServerData or the classifier args passed in. Entries carry the FSQLLink marker
 * and the item's bitmap, and each list is sorted before it is returned. Metaclasses are written as
 * #Name# and stereotypes as «Name» #Metaclass# [Profile]. Property and view names are
 * double-quoted, and value literals are single-quoted.
 */
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Controls;
using RenmeNia.Dialog.Public.FindAdvanced.Util;
using RenmeNia.IconLibrary;
using RenmeNia.Util.Public;
using RenmeNia.Windows.Controls.RichText;
using System;
using System.Collections.Generic;

namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{
    internal static class IntellisenseServerData
    {
        /// <summary>
        /// When onlyUsed is false, every metaclass and stereotype of the current model is listed.
        /// When it is true, only those whose IsUsed flag is set are listed.
        /// </summary>
        internal static IntellisenseList GetSelectClassifiers(bool onlyUsed)
        {

            var list = new IntellisenseList();
            // The argument set is taken from a cache keyed by Ino.Model, so the list reflects
            // whatever that cache currently holds for the model.
            var arg = FSQLArgCache.Get(Ino.Model);
            foreach (var meta in arg.SeqMetaClass)
            {
                if ((!onlyUsed) || meta.IsUsed)
                {
                    var mName = string.Format("#{0}#", meta.GetName());
                    list.AddEntry2(mName, HyperRichTextBox.FSQLLink, meta.Bitmap);
                }
            }

            foreach (var sNeo in arg.SeqStereotype)
            {
                if ((!onlyUsed) || sNeo.IsUsed)
                {
                    // A stereotype S of metaclass M in profile P gives a label shaped like «S» #M#
                    // [P]. The profile part is produced by GetName("[", "]").
                    var sName = string.Format("«{0}» #{1}# [{2}]", sNeo.GetName(), sNeo.Metaclass.GetName(), sNeo.Profile.GetName("[", "]"));
                    list.AddEntry2(sName, HyperRichTextBox.FSQLLink, sNeo.Bitmap);
                }
            }

            // Sorting happens once, after both loops, so metaclass and stereotype entries are
            // mixed by the list's sort order rather than kept in two groups.
            list.Sort();
            return list;
        }

        /// <summary>
        /// Flattens every property list stored under the MODEL language of the property dictionary
        /// for the given classifiers. Entries under other languages are not offered.
        /// </summary>
        internal static IntellisenseList GetProperties(FSQLClassifierArgs clsArgs)
        {
            var list = new IntellisenseList();
            var propDict = FSQLServerData.GetPropertyDictionary(Ino.Model, clsArgs);
            foreach (var propData in propDict[PropLang.MODEL].Keys)
            {
                foreach (var prop in propDict[PropLang.MODEL][propData])
                {
                    // The name is wrapped in double quotes, and GetName receives the quote
                    // character.
                    var label = string.Format("\"{0}\"", prop.GetName("\""));
                    list.AddEntry2(label, HyperRichTextBox.FSQLLink, prop.GetBmpName());
                }
            }

            list.Sort();
            return list;
        }

        /// <summary>
        /// Offers every view that FSQLServerData.GetViews3 returns for the classifiers; null is
        /// passed as its third argument.
        /// </summary>
        internal static IntellisenseList GetViews(FSQLClassifierArgs clsArgs)
        {
            var list = new IntellisenseList();
            var views = FSQLServerData.GetViews3(Ino.Model, clsArgs, null);
            foreach (var view in views)
            {
                var label = string.Format("\"{0}\"", view.GetName("\""));
                list.AddEntry2(label, HyperRichTextBox.FSQLLink, view.GetBmpName());
            }
            list.Sort();
            return list;
        }

        /// <summary>
        /// Works from the classifiers passed in rather than from the model cache, and only
        /// ARG_XFindSqlIntelliSenseMetaClass entries add anything. Each metaclass is followed by
        /// its own stereotypes. A stereotype is checked against its own IsUsed flag, and it is
        /// reached only when its metaclass passed the same filter.
        /// </summary>
        internal static IntellisenseList GetSelectExpressionList(FSQLClassifierArgs clsArgs, bool onlyUsed)
        {
            var list = new IntellisenseList();
            foreach (var cls in clsArgs)
            {
                if ((!onlyUsed) || cls.IsUsed)
                {
                    string label;
                    if (cls is ARG_XFindSqlIntelliSenseMetaClass)
                    {
                        var meta = (ARG_XFindSqlIntelliSenseMetaClass)cls;
                        label = string.Format("#{0}#", meta.GetName());
                        list.AddEntry2(label, HyperRichTextBox.FSQLLink, cls.Bitmap);
                        foreach (var st in meta.SeqStereotype)
                        {
                            if ((!onlyUsed) || st.IsUsed)
                            {
                                label = string.Format("«{0}» #{1}# [{2}]", st.GetName(), st.Metaclass.GetName(), st.Profile.GetName("[", "]"));
                                list.AddEntry2(label, HyperRichTextBox.FSQLLink, st.Bitmap);
                            }
                        }
                    }
                }
            }

            list.Sort();
            return list;
        }

        /// <summary>
        /// Returns null, not an empty list, when no properties are given, so callers must handle
        /// null. Each property adds suggestions by its KType, and kinds not listed in the switch
        /// add nothing. Nothing here checks for repeats when several properties share a kind.
        /// </summary>
        internal static IntellisenseList GetPropertyValues(List<ARG_XFindSqlIntelliSenseProperty> propData)
        {
            if (propData == null || propData.Count == 0)
                return null;
            var list = new IntellisenseList();
            var onlyBool = false;
            foreach (var prop in propData)
            {
                switch (prop.KType)
                {
                    case K_TYPE.CURRENT_USER_ID:
                        {
                            list.AddEntry2("CURRENT_USER");
                            break;
                        }

                    case K_TYPE.BOOLEAN:
                        {
                            // A boolean property adds no entry during the loop; it only sets the
                            // flag that causes TRUE and FALSE to be added after sorting.
                            onlyBool = true;
                            break;
                        }

                    case K_TYPE.LIST:
                        {
                            foreach (var value in prop.SeqValue)
                            {
                                // Each allowed value of a list-typed property is offered as a
                                // single-quoted literal.
                                var label = string.Format("'{0}'", value.GetName("'"));
                                list.AddEntry2(label);
                            }

                            break;
                        }

                    case K_TYPE.DATE_TIME:
                        {
                            list.AddEntry2("'YYYY-MM-DD hh:mm'");
                            break;
                        }

                    case K_TYPE.DATE:
                        {
                            list.AddEntry2("'YYYY-MM-DD'");
                            list.AddEntry2("TODAY");
                            break;
                        }

                    case K_TYPE.TIME:
                        {
                            list.AddEntry2("'HH:MM'");
                            break;
                        }

                    case K_TYPE.ITEM:
                        {
                            var prop2 = prop as ARG_XFindSqlIntelliSenseMetaProperty;
                            // An item-typed property gets date suggestions only when it is a meta
                            // property whose Vattr equals one of these two values. Any other item
                            // property adds nothing.
                            if (prop2 != null && (int)prop2.Vattr == 13761 || prop2 != null && (int)prop2.Vattr == 13760)
                            {
                                list.AddEntry2("'YYYY-MM-DD hh:mm'");
                                list.AddEntry2("'YYYY-MM-DD'");
                                list.AddEntry2("TODAY");
                            }

                            break;
                        }
                }
            }
            list.Sort();
            // TRUE and FALSE are inserted after Sort has run, so the sort does not position them.
            if (onlyBool)
            {
                list.InsertEntry("FALSE", null);
                list.InsertEntry("TRUE", null);
            }
            return list;
        }
    }
}
