using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using RenmeNia.ApplicationFramework.Find.Classes;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.ApplicationFramework.Util;
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Util.Windows;

namespace RenmeNia.Dialog.Public.Find
{
    /// <summary>
    /// Singleton class for searching InnovatorGenericItems.
    /// </summary>
    public class FindData
    {
        #region public properties

        /// <summary>
        /// Gets the List of meta properties based on a given meta class.
        /// </summary>
        public List<ARG_XM2TypedElementProperties> PropList { get; private set; }

        /// <summary>
        /// Gets the List of stereotypes based on a given stereotypable meta class.
        /// </summary>
        public List<ARG_XM2TypedElementProperties> StereoOptionList { get; private set; }
        #endregion
        #region constructor

        /// <summary>
        /// Gets the shared FindData instance.
        /// </summary>
        public static FindData Instance
        {
            get
            {
                return LazyInstance.Value;
            }
        }

         #endregion

        #region public methods

        private List<MMTypeSystem> _typeSystemList;

        /// <summary>
        /// Indicates if the TypeSystems are loaded.
        /// </summary>
        public bool TypeSystemsLoaded;

        /// <summary>
        /// Gets the System.TypeSystems from the Model
        /// </summary>
        /// <param name="model">The model to read from; the current model if null.</param>
        /// <returns>A generic list of MMTypeSystem.</returns>
        public List<MMTypeSystem> GetTypeSystemList(Model model = null)
        {
            // The first call fixes the list for good; a later call with another model still
            // returns the cached list.
            if (TypeSystemsLoaded) return _typeSystemList;

            // The flag is set before loading, so if GetTypeSystems throws, later calls return the
            // null list.
            TypeSystemsLoaded = true;
            _typeSystemList = MMTypeSystemHelper.GetTypeSystems(model ?? Ino.Model);

            // filter typesystems, so they contain at least one StereotypeTSOption
            for (var i = 0; i < _typeSystemList.Count; i++)
            {
                var typeSystem = _typeSystemList[i];

                    var option = typeSystem.GetTypedTSOption<MMStereotypeTSOption>();
                    // Type systems without any stereotype option are removed.
                    if (option.Any()) continue;
                
                _typeSystemList.Remove(typeSystem);
                // Steps back one place after a removal so the next element, which moved into slot
                // i, is not skipped.
                i--;
            }

            return _typeSystemList;
        }

        private readonly Dictionary<MM2Classification, List<ARG_XM2TypedElementProperties>> _propDictionary = new Dictionary<MM2Classification, List<ARG_XM2TypedElementProperties>>();
        private readonly Dictionary<Tuple<Type, MMTypeSystem>, List<ARG_XM2TypedElementProperties>> _stereoOptionDictionary = new Dictionary<Tuple<Type, MMTypeSystem>, List<ARG_XM2TypedElementProperties>>();

        /// <summary>
        /// Gets all meta attributes of given MetaClassification
        /// </summary>
        /// <param name="mm2Classification">The meta class of the UIModule we want to query for meta properties.</param>
        public void LoadPropList(MM2Classification mm2Classification)
        {
            // Results are cached per classification until ClearDictionaries is called. The cached
            // list object is shared and reused.
            if (_propDictionary.ContainsKey(mm2Classification))
            {
                PropList = _propDictionary[mm2Classification];
                return;
            }

            // The busy cursor is always released in finally, even when the query throws.
            var cookie = MouseCursor.RegisterUntimedBusyObject(this);
            try {
                PropList = ADM2AttrModifyAbleHelper.GetXFindTypedElement(mm2Classification.Context, mm2Classification);
                // For stereotypes, Vattr 197 is filtered out; per the existing comment, it stands
                // for "system|Active".
                if (mm2Classification is MMStereotype)
                    // we do NOT want to show up the Vattr for "system|Active"
                    PropList.RemoveAll(x => x.Vattr == (K_VATTR)197);
            } finally {
                MouseCursor.UnregisterUntimedBusyObject(cookie);
            }
            // Sorted ordinal by StrName, so upper-case names sort before lower-case ones.
            PropList.Sort(CompareARG_XM2TypedElementProperties);
            _propDictionary.Add(mm2Classification, PropList);

        }

        private int CompareARG_XM2TypedElementProperties(ARG_XM2TypedElementProperties x, ARG_XM2TypedElementProperties y)
        {
            return string.CompareOrdinal(x.StrName, y.StrName);
        }


        /// <summary>
        /// Builds a List of query parameter arguments for properties from a given query XmlNode.
        /// </summary>
        /// <param name="queryNode">XmlNode conatining the query.</param>
        /// <param name="classification">All properties will relate to this classification.</param>
        /// <returns>Arguments for the insert in database.</returns>
        public List<ARG_XFindTerm> MakeArgumentListForProperties(XmlNode queryNode, MM2Classification classification)
        {
            LoadPropList(classification);

            var argList = new List<ARG_XFindTerm>();
            foreach (XmlNode node in queryNode)
            {
                var propNode = new FindPropertyArgumentNode(node);
                var namesNodeLst = XmlHelper.GetXmlChildElements(node, "Names");
                var vattrNodeLst = XmlHelper.GetXmlChildElements(node, "Vattrs");
                var value = propNode.Value;

                // Child elements with neither Names nor Vattrs add no terms.
                if (namesNodeLst == null && vattrNodeLst == null)
                    continue;

                if (namesNodeLst != null && namesNodeLst.Count > 0)
                {
                    // Only the first Names element is read; any further ones are ignored.
                    foreach (XmlNode nameNode in namesNodeLst[0])
                    {
                        var propertyAttrNode = XmlHelper.GetXmlAttribute(nameNode, "Name");
                        if (propertyAttrNode == null)
                            continue;

                        // A name adds one term for each stereotype property in PropList with that
                        // exact name, so duplicate names produce several terms.
                        foreach (var propDescription in PropList)
                        {
                            var prop = propDescription.OhM2TypedElement as MMStereotypeProperty;
                            if (prop == null)
                                continue;
                            if (!prop.Name.Equals(propertyAttrNode.Value))
                                continue;

                            var xmlValue = value;
                            if (propNode.Km3 == K_M3TYPE.km3Boolean)
                            {
                                // Boolean values are stored as the server's yes and no strings.
                                // Only the exact text "true" maps to yes.
                                xmlValue = "true".Equals(xmlValue) ? InoServerUtil.YesString : InoServerUtil.NoString;
                            }

                            argList.Add(new ARG_XFindStereoPropByMMStereotypePropertyTerm(propNode.IsNot, prop, propNode.Operator, false, xmlValue));
                        }
                    }
                }

                if (vattrNodeLst != null && vattrNodeLst.Count > 0)
                {
                    foreach (XmlNode vattrNode in vattrNodeLst[0])
                    {
                        // The Name attribute must hold an integer. A missing attribute or
                        // non-numeric text throws.
                        var vattr = (K_VATTR)Int32.Parse(XmlHelper.GetXmlAttribute(vattrNode, "Name").Value);

                        var xmlValue = value;
                        if (propNode.Km3 == K_M3TYPE.km3Boolean)
                        {
                            xmlValue = "true".Equals(xmlValue) ? InoServerUtil.YesString : InoServerUtil.NoString;
                        }

                        argList.Add(new ARG_XFindPropertyTerm(propNode.IsNot, vattr, propNode.Operator, false, xmlValue));
                    }
                }
            }
            return argList;
        }

        /// <summary>
        /// Loads the stereotype options based on vocl type.
        /// </summary>
        /// <param name="vocl">This parameter specifies the vocl type of the stereotypes to be loaded.</param>
        /// <param name="typeSystem">The type system to be used.</param>
        public void LoadStereotypeOptionList(Type vocl, MMTypeSystem typeSystem)
        {
            // A null type system leaves StereoOptionList unchanged from the previous call.
            if (typeSystem == null)
                return;

            var dictionaryKey = new Tuple<Type, MMTypeSystem>(vocl, typeSystem);
            if (_stereoOptionDictionary.ContainsKey(dictionaryKey))
            {
                StereoOptionList = _stereoOptionDictionary[dictionaryKey];
                return;
            }

            var classification = (MM2Classification) ELM2ClassHelper.GetELM2Class(typeSystem.Context, vocl);
            // When the class cannot be resolved, nothing is cached and StereoOptionList keeps its
            // previous value.
            if (classification != null)
            {
                var cookie = MouseCursor.RegisterUntimedBusyObject(this);
                try
                {
                    StereoOptionList = MMStereotypeAbleHelper.GetXFindTSOptionInfo(typeSystem.Context, classification, typeSystem);
                }
                finally
                {
                    MouseCursor.UnregisterUntimedBusyObject(cookie);
                }

                StereoOptionList.Sort(CompareARG_XM2TypedElementProperties);
                _stereoOptionDictionary.Add(dictionaryKey, StereoOptionList);
            }
        }

        /// <summary>
        /// Clears the unstructured search dictionaries
        /// </summary>
        public void ClearDictionaries()
        {
            // Empties both caches, so the next load queries the model again; PropList and
            // StereoOptionList keep their current values.
            _propDictionary.Clear();
            _stereoOptionDictionary.Clear();
        }
        #endregion
        #region singleton

        /// <summary>
        /// Lazy gives a thread-safe single creation on first access, but the caches inside are
        /// plain dictionaries.
        /// </summary>
        private static readonly Lazy<FindData> LazyInstance = new Lazy<FindData>(() => new FindData());

        #endregion
    }
}
