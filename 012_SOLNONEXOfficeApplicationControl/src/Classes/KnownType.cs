using System;
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2class;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2er;
using RenmeNia.API.icw2gc;
using RenmeNia.API.icw2meta;
using RenmeNia.API.icw2model;
using RenmeNia.API.srv;
using SOLNONEX.Office.ApplicationController.Classes.GenericTypes;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Converters;
using SOLNONEX.Office.Shared.Interfaces;
using SOLNONEX.Office.Shared.Internationalization;


namespace SOLNONEX.Office.ApplicationController.Classes
{
    /// <summary>
    /// Registry of the element types the integration can exchange with documents. The list is
    /// static and shared, so every lookup below sees an empty list until InitializeTypes has run.
    /// </summary>
    public class KnownType
    {
        private static List<GenericType> _typesToConvert = new List<GenericType>();

        public static List<GenericType> KnownTypes => _typesToConvert;

        /// <summary>
        /// Initializes the types.
        /// </summary>
        public static void InitializeTypes()
        {
            // A fresh list replaces the old one rather than clearing it, so calling this again
            // yields exactly five entries instead of appending duplicates.
            _typesToConvert = new List<GenericType>();
            // Order matters: lookups use FirstOrDefault, so the requirement type wins over later
            // types when two entries match the same template or identifier.
            GenericType type = new GenericTypeClass<MERequirement>(Resources.OtherTypeText_MERequirement, true);
            // The requirement type is the only one with two templates, single and group;
            // GetCompatibleOfflineTemplates returns both for either name.
            type.OfflineTemplateList = new List<string>{Resources.OtherOffline_MEReqSingle, Resources.OtherOffline_MEReqGroup};
            type.DefaultImage = OfflineTemplateResources.celm_requirement;
            // The requirement free-text field is keyed by the ReqText attribute name, while the
            // other types use a localized field name in either of two languages.
            type.FlowFieldIdentifier = new List<string>{KVattrToString.ReqText};
            type.FilterText = Resources.OtherMEReqOnly;
            _typesToConvert.Add(type);
            GenericType genericType = new GenericTypeClass<CLUseCase>(Resources.OtherTypeText_CLUseCase, true);
            genericType.OfflineTemplateList = new List<string>{Resources.OtherOffline_CLUseSingle};
            genericType.DefaultImage = OfflineTemplateResources.ocls_usecase;
            // Both spellings are listed so a cell is found whichever language the repository uses;
            // the first entry is the fallback when no cell matches.
            genericType.FlowFieldIdentifier = new List<string>{"Description","Beschreibung"};
            genericType.FilterText = Resources.OtherCLUseOnly;
            _typesToConvert.Add(genericType);
            GenericType concept = new GenericTypeClass<GCConcept>(Resources.OtherTypeText_GCConcept, true);
            concept.OfflineTemplateList = new List<string>{Resources.OtherOffline_GCConcept};
            concept.DefaultImage = OfflineTemplateResources.cgcp_concept;
            concept.FlowFieldIdentifier = new List<string>{"Description","Beschreibung"};
            concept.FilterText = Resources.OtherGCConceptOnly;
            _typesToConvert.Add(concept);
            GenericType genericType3 = new GenericTypeClass<EREntity>(Resources.OtherTypeText_EREntity, true);
            genericType3.OfflineTemplateList = new List<string>{Resources.OtherOffline_EREntity};
            genericType3.DefaultImage = OfflineTemplateResources.dcso_entity;
            genericType3.FlowFieldIdentifier = new List<string>{"Description","Beschreibung"};
            genericType3.FilterText = Resources.OtherEREntityOnly;
            _typesToConvert.Add(genericType3);
            GenericType genericType4 = new GenericTypeClass<CLClass>(Resources.OtherTypeText_CLClass, true);
            genericType4.OfflineTemplateList = new List<string>{Resources.OtherOffline_CLClass};
            genericType4.DefaultImage = OfflineTemplateResources.ocls_class;
            genericType4.FlowFieldIdentifier = new List<string>{"Description","Beschreibung"};
            genericType4.FilterText = Resources.OtherCLClassOnly;
            _typesToConvert.Add(genericType4);
        }

        /// <summary>
        /// Gets the offline template XML.
        /// </summary>
        /// <param name="templateName">Name of the template.</param>
        /// <returns></returns>
        public static string GetOfflineTemplateXML(string templateName)
        {
            // Names are compared with Equals, so the match is exact and case-sensitive, and a null
            // templateName throws rather than returning null.
            if (templateName.Equals(Resources.OtherOffline_MEReqGroup))
            {
                return OfflineTemplateResources.ME_GroupReq;
            }
            else if (templateName.Equals(Resources.OtherOffline_MEReqSingle))
            {
                return OfflineTemplateResources.ME_SingleReq;
            }
            else if (templateName.Equals(Resources.OtherOffline_CLUseSingle) || templateName.Equals(Resources.OtherOffline_GCConcept) || templateName.Equals(Resources.OtherOffline_EREntity) || templateName.Equals(Resources.OtherOffline_CLClass))
            {
                return OfflineTemplateResources.CL_SingleReq;
            }

            // An unknown name yields null, so callers must check the result before loading it.
            return null;
        }

        public static string GetFilterText(string typeName)
        {
            try
            {
                // Matching is exact on the localized type text; an unknown name, or a null entry
                // text that throws, falls through to returning the input unchanged.
                GenericType gnType = KnownTypes.FirstOrDefault(p => p.InternationalizedText.Equals(typeName));
                if (gnType != null)
                {
                    return gnType.FilterText;
                }
            }
            catch (Exception)
            {
            }

            // Returning the type name itself keeps the filter usable for types without their own
            // filter text.
            return typeName;
        }

        /// <summary>
        /// Determines whether [is flow field identifier] [the specified identifier].
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="element">The element.</param>
        /// <param name="identifierToUse">The identifier to use.</param>
        /// <returns>
        ///   <c>true</c> if [is flow field identifier] [the specified identifier]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsFlowFieldIdentifier(string identifier, ITableElement element, out string identifierToUse)
        {
            identifierToUse = null;
            try
            {
                // Identifiers of all the element's cells, so the chosen flow field really exists
                // on this element.
                List<string> identifiers = element.Cells.Select(p => p.Value.Identifier).ToList();
                foreach (GenericType type in KnownTypes)
                {
                    // Returns true as soon as the identifier belongs to any type, even when no
                    // matching cell is found and identifierToUse stays null.
                    if (type.FlowFieldIdentifier.Contains(identifier))
                    {
                        //check for a matching cell, look up the flow field identifier
                        foreach (string ident in type.FlowFieldIdentifier)
                        {
                            if (identifiers.Contains(ident))
                            {
                                identifierToUse = ident;
                                break;
                            }
                        }

                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Determines whether [is flow field identifier] [the specified identifier].
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <returns>
        ///   <c>true</c> if [is flow field identifier] [the specified identifier]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsFlowFieldIdentifier(string identifier)
        {
            try
            {
                foreach (GenericType type in KnownTypes)
                {
                    if (type.FlowFieldIdentifier.Contains(identifier))
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Gets the flow field identifier.
        /// </summary>
        /// <param name="templateName">Name of the template.</param>
        /// <param name="validIdentifiers">List of valid identifiers.</param>
        /// <returns></returns>
        public static string GetFlowFieldIdentifier(string templateName, List<string> validIdentifiers)
        {
            // The type is resolved through its template name; an unknown template gives null.
            GenericType type = KnownTypes.FirstOrDefault(p => p.OfflineTemplateList.Contains(templateName));

            if (type == null)
            {
                return null;
            }

            // A null list skips validation and goes straight to the first configured identifier.
            if (validIdentifiers != null)
            {
                //check if an identifier is valid (matches the elements sent to the offline template) add that item
                foreach (string identifier in type.FlowFieldIdentifier)
                {
                    if (validIdentifiers.Contains(identifier))
                    {
                        return identifier;
                    }
                }
            }

            // The fallback is the first configured identifier, e.g. "Description" for a use case
            // when neither spelling was sent.
            return type.FlowFieldIdentifier[0];
        }

        /// <summary>
        /// Gets the flow field identifier for online.
        /// </summary>
        /// <param name="elementName">Name of the element.</param>
        /// <param name="element">The element.</param>
        /// <returns></returns>
        public static string GetFlowFieldIdentifierForOnline(string elementName, ITableElement element)
        {
            // This is a substring match (Contains), not equality, so a short elementName may match
            // an unintended type, and the first registered type wins.
            GenericType type = KnownTypes.FirstOrDefault(p => p.InternationalizedText.Contains(elementName));

            //check if the element name is the name of a requirement or use case
            if (type == null)
            {
                return null;
            }

            //self check (we might have a TypeOfElement property but we can still enter some text)
            foreach (string identifier in type.FlowFieldIdentifier)
            {
                if (element.CellExists(identifier))
                {
                    // This returns the cell UUID, not the identifier, unlike the offline lookups.
                    return element.GetCell(identifier).UUID;
                }
            }

            // When no known field exists, the first editable free-text cell is used; the result is
            // null when there is none.
            return element.Cells.FirstOrDefault(p => p.Value.Type.Equals(SOLNONEX.Office.Shared.Enums.TYPE.FreeText) && !p.Value.IsReadOnly).Key;
        }

        /// <summary>
        /// Gets the flow field identifier.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="currentOfflineIdentifier">The current offline identifier.</param>
        /// <returns></returns>
        public static string GetFlowFieldIdentifier(ITableElement element, string currentOfflineIdentifier)
        {
            List<string> identifiers = element.Cells.Select(p => p.Value.Identifier).ToList();
            // The type is found from the identifier used offline, so an identifier in another
            // language still maps to the same type.
            GenericType type = KnownTypes.FirstOrDefault(p => p.FlowFieldIdentifier.Contains(currentOfflineIdentifier));

            //check if the element name is the name of a requirement or use case
            if (type == null)
            {
                return null;
            }

            //check if an identifier is valid (matches the elements sent to the offline template) add that item
            foreach (string identifier in type.FlowFieldIdentifier)
            {
                if (identifiers.Contains(identifier))
                {
                    return identifier;
                }
            }

            // If the element has neither candidate, the first configured identifier is returned
            // even though no such cell exists.
            return type.FlowFieldIdentifier[0];
        }

        /// <summary>
        /// Gets the compatible offline templates.
        /// </summary>
        /// <param name="templateName">The current template.</param>
        /// <returns></returns>
        public static List<string> GetCompatibleOfflineTemplates(string templateName)
        {
            GenericType type = KnownTypes.FirstOrDefault(p => p.OfflineTemplateList.Contains(templateName));
            if (type != null)
            {
                return type.OfflineTemplateList;
            }

            return null;
        }

        /// <summary>
        /// Builds one entry per distinct localized text, skipping types that have no template list.
        /// </summary>
        public static List<GenericType> OfflineTemplates
        {
            get
            {
                List<GenericType> types = new List<GenericType>();

                foreach (GenericType type in KnownTypes)
                {
                    if (type.OfflineTemplateList == null)
                    {
                        continue;
                    }

                    //do not add doubled types
                    if (types.Count(p => p.InternationalizedText.Equals(type.InternationalizedText)) == 0)
                    {
                        types.Add(type);
                    }
                }

                return types;
            }
        }

        /// <summary>
        /// Gets the type of the offline template.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public static string GetOfflineTemplateType(string name)
        {
            try
            {
                // An empty name is rejected early because no template list contains it.
                if (string.IsNullOrEmpty(name))
                {
                    return null;
                }

                GenericType type = KnownTypes.FirstOrDefault(p => p.OfflineTemplateList.Contains(name));
                if (type != null)
                {
                    return type.InternationalizedText;
                }
            }
            catch (Exception error)
            {
                ApplicationLogManager.AddInError_TaskPane(nameof(KnownTypes), error);
            }

            return null;
        }

        #region Internal methods

        /// <summary>
        /// Gets the internatinalized text.
        /// </summary>
        /// <param name="typeOfElement">The type of element.</param>
        /// <returns></returns>
        internal static string GetInternatinalizedText(Type typeOfElement)
        {
            // An empty string rather than null keeps the display text safe to concatenate.
            if (typeOfElement == null)
            {
                return "";
            }

            GenericType type = KnownTypes.FirstOrDefault(p => p.Type == typeOfElement);
            if (type != null)
            {
                return type.InternationalizedText;
            }

            // Unregistered types fall back to the CLR type name, so the caller always gets a
            // label.
            return typeOfElement.Name;
        }

        /// <summary>
        /// Determines whether the specified oh is requirement.
        /// </summary>
        /// <param name="oh">The oh.</param>
        /// <returns>
        ///   <c>true</c> if the specified oh is requirement; otherwise, <c>false</c>.
        /// </returns>
        internal static bool IsRequirement(ADClientAble oh)
        {
            //an OClClass is not a requirement
            if (oh == null || oh is ADXModel || oh is MEPackage)
            {
                return false;
            }

            Type currentType = oh.GetOclClass();
            // Exact Type equality: a subclass of a registered type is not recognized here, unlike
            // the instance check in WantsFreeText(ADClientAble).
            GenericType type = KnownTypes.FirstOrDefault(p => p.Type == currentType);
            return type != null;
        }

        /// <summary>
        /// Determines whether the specified type of element wants a free text.
        /// </summary>
        /// <param name="typeOfElement">The type of element.</param>
        /// <returns>
        ///   <c>true</c> if the specified type of element wants a free text; otherwise, <c>false</c>.
        /// </returns>
        internal static bool WantsFreeText(Type typeOfElement)
        {
            try
            {
                if (typeOfElement == null)
                {
                    return false;
                }

                GenericType type = KnownTypes.FirstOrDefault(p => p.Type == typeOfElement);
                if (type == null)
                {
                    return false;
                }

                // All five registered types set WantsText to true, so in practice this is true for
                // any registered type.
                return type.WantsText;
            }
            catch (Exception error)
            {
                ApplicationLogManager.AddInError_TaskPane(nameof(KnownTypes), error);
            }

            return false;
        }

        /// <summary>
        /// Determines whether the specified stereotype wants free text.
        /// </summary>
        /// <param name="stereotype">The stereotype.</param>
        /// <returns>
        ///   <c>true</c> if the specified stereotype wants free text; otherwise, <c>false</c>.
        /// </returns>
        internal static bool WantsFreeText(MMStereotype stereotype)
        {
            if (stereotype == null)
            {
                return false;
            }

            return WantsFreeText(stereotype.VOclOfStereotypeClass);
        }

        /// <summary>
        /// Determines whether the specified element wants free text.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        ///   <c>true</c> if the specified element wants free text; otherwise, <c>false</c>.
        /// </returns>
        internal static bool WantsFreeText(ADM2AttrModifyAble element)
        {
            if (element == null)
            {
                return false;
            }

            return WantsFreeText(element.GetOclClass());
        }

        /// <summary>
        /// Determines whether the specified element wants free text.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        ///   <c>true</c> if the specified element wants free text; otherwise, <c>false</c>.
        /// </returns>
        internal static bool WantsFreeText(ELUUIDAble element)
        {
            if (element == null)
            {
                return false;
            }

            return WantsFreeText(element.GetOclClass());
        }

        /// <summary>
        /// Determines whether the specified element is an instance of a known type.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        ///   <c>true</c> if the specified element is of a known type; otherwise, <c>false</c>.
        /// </returns>
        internal static bool WantsFreeText(ADClientAble element)
        {
            if (element == null)
            {
                return false;
            }

            foreach (GenericType type in KnownTypes)
            {
                if (type.Type.IsInstanceOfType(element))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Determines whether the specified element wants a free text.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        ///   <c>true</c> if the specified element wants a free text; otherwise, <c>false</c>.
        /// </returns>
        internal static bool WantsFreeText(ELContainerAble element)
        {
            if (element == null)
            {
                return false;
            }

            return WantsFreeText(element.GetOclClass());
        }

        /// <summary>
        /// Inserts the element.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="model">The model.</param>
        /// <param name="template">The MMCreateTemplate.</param>
        /// <returns></returns>
        internal static ADM2AttrModifyAble InsertElement(MEModelElement parent, Model model, MMCreateTemplate template)
        {
            // The stereotype class is required both for the guard and as the class of the element
            // to create.
            if (template == null || template.Stereotype?.VOclOfStereotypeClass == null)
            {
                return null;
            }

            List<ADClientAble> newElements = parent.TabCreateTemplate(template, template.Stereotype.VOclOfStereotypeClass, K_VATTR.Name, null);
            // Anything other than exactly one created element is treated as a failure and yields
            // null.
            if (newElements != null && newElements.Count == 1)
            {
                return newElements[0] as ADM2AttrModifyAble;
            }

            return null;
        }

        #endregion
    }
}
