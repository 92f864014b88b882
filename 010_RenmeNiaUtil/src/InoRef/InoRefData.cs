using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.Nls;
using RenmeNia.Util.MVVM;
using RenmeNia.Util.Public;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;

namespace RenmeNia.Util.InoRef
{
    public class InoRefData : NotifyPropertyChanged
    {
        #region Konstanten

        private const string INOREF_DATA_DE = "InoRefDaten";
        private const string INOREF_DATA_EN = "InoRefData";
        private const string INOREF_REFERENCE_DE = "Referenz";
        private const string INOREF_REFERENCE_EN = "Reference";
        private const string INOREF_VIEW = "View";
        private const string INOREF_INPUT_RESTRICTIONS_CLASS_DE = "ViewEingabeRestriktionsKlasse";
        private const string INOREF_INPUT_RESTRICTIONS_CLASS_EN = "ViewInputRestrictionsClass";
        private const string INOREF_OUTPUT_RESTRICTIONS_CLASS_DE = "ViewAusgabeRestriktionsKlasse";
        private const string INOREF_OUTPUT_RESTRICTIONS_CLASS_EN = "ViewOutputRestrictionsClass";
        private const string INOREF_CLASSIFICATION_DE = "Klassifizierung";
        private const string INOREF_CLASSIFICATION_EN = "Classification";
        private const string INOREF_TARGET_CLASS_DE = "ErgebnisKlasse";
        private const string INOREF_TARGET_CLASS_EN = "TargetClass";
        private const string INOREF_CLASS_DE = "Klasse";
        private const string INOREF_CLASS_EN = "Class";
        private const string INOREF_CLASS_NAME_DE = "KlassenName";
        private const string INOREF_CLASS_NAME_EN = "ClassName";
        private const string INOREF_STEREOTYPE_RESTRICTION_DE = "StereotypRestriktion";
        private const string INOREF_STEREOTYPE_RESTRICTION_EN = "StereotypeRestriction";
        private const string INOREF_STEREOTYPE_DE = "Stereotyp";
        private const string INOREF_STEREOTYPE_EN = "Stereotype";
        private const string INOREF_IS_EXACT_DE = "Exaktheit";
        private const string INOREF_IS_EXACT_EN = "IsExact";
        private const string INOREF_IS_INVERTING_DE = "Invertierung";
        private const string INOREF_IS_INVERTING_EN = "IsInverting";
        private const string INOREF_PROFILE_NAME_DE = "ProfilName";
        private const string INOREF_PROFILE_NAME_EN = "ProfileName";
        private const string INOREF_STEREOTYPE_NAME_DE = "StereotypName";
        private const string INOREF_STEREOTYPE_NAME_EN = "StereotypeName";
        private const string INOREF_VIEWNAME = "ViewName";
        private const string INOREF_KIND = "KIND";
        private const string INOREF_MODE = "MODE";
        private const string INOREF_PATTERN = "PATTERN";
        private const string INOREF_USE_AND_MODE = "UseAndMode";

        #endregion
        #region Attribute

        private List<InoRefReference> _ListReferences = new List<InoRefReference>();
        private List<string> _ListErrors = new List<string>();

        #endregion
        #region Properties

        public List<InoRefReference> ListReferences
        {
            get { return _ListReferences; }
        }
        public List<string> ListErrors
        {
            get { return _ListErrors; }
        }

        #endregion
        #region Methoden

        [GeneratedCode("Innovator", "10.1")]
        [DebuggerNonUserCode]
        public ElementSet PerformSearch(string searchName, ElementSet initialSelection)
        {
            return oPerformSearch(searchName, initialSelection);
        }

        [GeneratedCode("Innovator", "10.1")]
        [DebuggerNonUserCode]
        public static InoRefData CreateFromFile(string inputFile)
        {
            return sCreateFromFile(inputFile);
        }

        #endregion
        public List<string> Sections
        {
            get
            {
                var sections = new List<string>();
                foreach (InoRefReference reference in ListReferences)
                {
                    sections.Add(reference.Name);
                }
                return sections;
            }
        }

        public string SelectedSection { get; set; }

        public ElementSet ElemSet { get; set; }
        public List<InoRefDataItem> ResultSet { get; set; }
        public ActionCommand ApplyCommand { get; set; }

        public InoRefData()
        {
            ApplyCommand = new ActionCommand(o => doApplyCommand(), o => CanApply());
        }

        private ElementSet oPerformSearch(string searchName, ElementSet initialSelection)
        {
            var resultList = new List<ADClientAble>();
            var querySelection = initialSelection;
            ElemSet = querySelection;

            var found = false;
            foreach (InoRefReference reference in ListReferences)
            {
                if (reference.Name.Equals(searchName))
                {
                    resultList = reference.Execute(ElemSet.ToList<ELElement>());
                    found = true;
                    break;
                }
                if (reference.LogicName != null && reference.LogicName.Equals(searchName))
                {
                    resultList = reference.Execute(ElemSet.ToList<ELElement>());
                    found = true;
                    break;
                }
            }
            if (!found)
                throw new Exception(string.Format(NlsErr.QueryNotFound, searchName));


            return ElementSet.FromList(resultList);
        }

        private void doApplyCommand()
        {
            var resultList = new List<ADClientAble>();

            if (!string.IsNullOrEmpty(SelectedSection))
            {
                foreach (InoRefReference reference in ListReferences)
                {
                    if (reference.Name.Equals(SelectedSection))
                    {
                        resultList = reference.Execute(ElemSet.ToList<ELElement>());
                    }
                }   
            }

            var dataList = new List<InoRefDataItem>();
            foreach (ADClientAble item in resultList)
            {
                dataList.Add(new InoRefDataItem
                {
                    DisplayName = ((ELElement)item).DisplayName,
                    DisplayType = ((ELElement)item).DisplayNSName
                });
            }

            ResultSet = dataList;
            OnPropertyChanged("ResultSet");
        }

        private bool CanApply()
        {
            return true;
        }
        

        private static InoRefData sCreateFromFile(string inputFile)
        {
            if (!File.Exists(inputFile))
                return null;

            var def = new InoRefData();

            bool isLanguageGerman = RegistryManager.RegistryManager.IsLanguageGerman;

            using (FileStream stream = new FileStream(inputFile, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                var settings = new XmlReaderSettings();
                settings.IgnoreComments = true;
                settings.IgnoreProcessingInstructions = true;
                settings.IgnoreWhitespace = true;

                InoRefReference reference = null;
                ARG_IRefViewSpecification view = null;
                ARG_IRefM2ClassificationSpecification classification = null;
                ARG_IRefM2ClassSpecification class_elem = null;
                ARG_IRefStereotypeSpecification stereo = null;
                ARG_IRefRestriction restriction = null;

                bool inClassRestriction = false;
                try
                {
                    XmlReader reader = XmlReader.Create(stream, settings);
                    string lastElement = "";
                    bool errorFound = false;
                    while (reader.Read())
                    {
                        switch (reader.NodeType)
                        {
                            case XmlNodeType.Element: // Tag
                                lastElement = reader.LocalName;
                                string name = null;
                                string localName = null;
                                var dict = new Dictionary<string, string>();

                                for (int i = 0; i < reader.AttributeCount; i++) // check for every attribute
                                {
                                    reader.MoveToAttribute(i);
                                    string resultName = reader.LocalName;
                                    string resultValue = reader.GetAttribute(i);

                                    if (resultName.Equals("name"))
                                    {
                                        name = resultValue;
                                    }
                                    if (isLanguageGerman && resultName.Equals("nameDe"))
                                    {
                                        localName = resultValue;
                                    }
                                    else if (!isLanguageGerman && resultName.Equals("nameEn"))
                                    {
                                        localName = resultValue;
                                    }
                                    dict.Add(resultName, resultValue);
                                }
                                switch (lastElement)
                                {
                                    case INOREF_DATA_DE:
                                        break;
                                    case INOREF_REFERENCE_DE:
                                    case INOREF_REFERENCE_EN:

                                        errorFound = false; // reset error
                                        if (!string.IsNullOrEmpty(localName))
                                        {
                                            reference = new InoRefReference(localName) { LogicName = name };
                                        }
                                        else if (!string.IsNullOrEmpty(name))
                                        {
                                            reference = new InoRefReference(name);
                                        }

                                        break;
                                    case INOREF_VIEW:
                                        if (reference != null)
                                        {
                                            view = new ARG_IRefViewSpecification();
                                            if (dict.ContainsKey(INOREF_PATTERN))
                                            {
                                                view.Patt = dict[INOREF_PATTERN];
                                            }
                                            reference.SeqViewSpec.Add(view);
                                        }
                                        break;
                                    case INOREF_INPUT_RESTRICTIONS_CLASS_DE:
                                    case INOREF_INPUT_RESTRICTIONS_CLASS_EN:

                                        restriction = new ARG_IRefRestriction();
                                        view.ValRestrictIn = restriction;
                                        break;
                                    case INOREF_OUTPUT_RESTRICTIONS_CLASS_DE:
                                    case INOREF_OUTPUT_RESTRICTIONS_CLASS_EN:

                                        restriction = new ARG_IRefRestriction();
                                        view.ValRestrictOut = restriction;
                                        break;
                                    case INOREF_CLASSIFICATION_DE:
                                    case INOREF_CLASSIFICATION_EN:

                                        classification = new ARG_IRefM2ClassificationSpecification();
                                        restriction.SeqClassSpec.Add(classification);

                                        break;
                                    case INOREF_TARGET_CLASS_EN:
                                    case INOREF_TARGET_CLASS_DE:

                                        if (reference != null)
                                        {
                                            restriction = new ARG_IRefRestriction();
                                            reference.ValRestrictOut = restriction;
                                        }
                                        break;
                                    case INOREF_CLASS_DE:
                                    case INOREF_CLASS_EN:
                                        inClassRestriction = true;
                                        class_elem = new ARG_IRefM2ClassSpecification();
                                        classification.ValM2ClassSpec = class_elem;
                                        break;
                                    case INOREF_STEREOTYPE_RESTRICTION_DE:
                                    case INOREF_STEREOTYPE_RESTRICTION_EN:
                                        inClassRestriction = false;
                                        stereo = new ARG_IRefStereotypeSpecification();
                                        classification.SeqStereoSpec.Add(stereo);
                                        break;
                                    case INOREF_STEREOTYPE_EN:
                                    case INOREF_STEREOTYPE_DE:
                                        inClassRestriction = false;
                                        stereo = new ARG_IRefStereotypeSpecification();
                                        classification.SeqStereoSpec.Add(stereo);
                                        break;
                                }
                                break;
                            case XmlNodeType.EndElement:
                                // For detecting the reference nodes, because we need to
                                // add the reference not when the children begin,
                                // but when the children have been added.
                                string endName = reader.LocalName;
                                if (endName == INOREF_REFERENCE_DE || endName == INOREF_REFERENCE_EN)
                                {
                                    if (!errorFound)
                                    {
                                        def.ListReferences.Add(reference);
                                    }
                                }
                                break;
                            case XmlNodeType.Text:
                                string text = reader.Value;

                                try
                                {
                                    if (lastElement.Equals(INOREF_VIEWNAME) && view != null)
                                    {
                                        view.What = getViewByName(text);
                                    }
                                    if (lastElement.Equals(INOREF_KIND) && view != null)
                                    {
                                        view.Kind = int.Parse(text);
                                    }
                                    if (lastElement.Equals(INOREF_MODE) && view != null)
                                    {
                                        view.Mode = int.Parse(text);
                                    }
                                    if (lastElement.Equals(INOREF_PATTERN) && view != null)
                                    {
                                        view.Patt = text;
                                    }
                                    else if (lastElement.Equals(INOREF_CLASS_NAME_DE) && class_elem != null)
                                    {
                                        class_elem.M2ClassName = text;
                                    }
                                    else if (lastElement.Equals(INOREF_CLASS_NAME_EN) && class_elem != null)
                                    {
                                        class_elem.M2ClassName = text;
                                    }
                                    else if (lastElement.Equals(INOREF_IS_EXACT_DE) &&
                                             inClassRestriction && class_elem != null)
                                    {
                                        class_elem.IsExact = text.Equals("true");
                                    }
                                    else if (lastElement.Equals(INOREF_IS_EXACT_DE) &&
                                             !inClassRestriction && stereo != null)
                                    {
                                        stereo.IsExact = text.Equals("true");
                                    }
                                    else if (lastElement.Equals(INOREF_IS_EXACT_EN) &&
                                             inClassRestriction && class_elem != null)
                                    {
                                        class_elem.IsExact = text.Equals("true");
                                    }
                                    else if (lastElement.Equals(INOREF_IS_EXACT_EN) &&
                                             !inClassRestriction && stereo != null)
                                    {
                                        stereo.IsExact = text.Equals("true");
                                    }
                                    else if (lastElement.Equals(INOREF_IS_INVERTING_DE))
                                    {
                                        classification.UseNotMode = text.Equals("true");
                                    }
                                    else if (lastElement.Equals(INOREF_IS_INVERTING_EN))
                                    {
                                        classification.UseNotMode = text.Equals("true");
                                    }
                                    else if (lastElement.Equals(INOREF_USE_AND_MODE) && restriction != null)
                                    {
                                        restriction.UseAndMode = text.Equals("true");
                                    }
                                    else if (lastElement.Equals(INOREF_PROFILE_NAME_DE) && stereo != null)
                                    {
                                        stereo.ProfileName = text;
                                    }
                                    else if (lastElement.Equals(INOREF_PROFILE_NAME_EN) && stereo != null)
                                    {
                                        stereo.ProfileName = text;
                                    }
                                    else if (lastElement.Equals(INOREF_STEREOTYPE_NAME_DE) && stereo != null)
                                    {
                                        stereo.StereoName = text;
                                    }
                                    else if (lastElement.Equals(INOREF_STEREOTYPE_NAME_EN) && stereo != null)
                                    {
                                        stereo.StereoName = text;
                                    }
                                }
                                catch (Exception)
                                {
                                    string refName = "";
                                    if (reference != null &&
                                        !string.IsNullOrEmpty(reference.Name))
                                        refName = reference.Name;
                                    string error = string.Format(NlsErr.InoRefParsingError, refName, lastElement, text);
                                    def._ListErrors.Add(error);
                                    errorFound = true;
                                }
                                break;
                            case XmlNodeType.Attribute:
                                break;
                            case XmlNodeType.CDATA:
                                break;
                            default:
                                break;
                        }
                    }
                }
                catch (Exception)
                {
                    def = null;
                }

                return def;
            }
        }

        private static K_VW2 getViewByName(string viewName)
        {
            K_VW2 vw2;
            if(!Enum.TryParse(viewName, out vw2))
                throw new ArgumentException(viewName);
            return vw2;
        }
    }
}
