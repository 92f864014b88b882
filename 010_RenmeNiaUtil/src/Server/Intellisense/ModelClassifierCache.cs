using System;
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2class;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.Util.Server;

namespace RenmeNia.Util.Server.Intellisense
{
    public partial class ModelClassifierCache
    {
        private static ModelClassifierCache _Instance;
        private readonly ADModel Model;
        private const int MaxAutoCompleteListCnt = 256;

        public static ModelClassifierCache Instance
        {
            get { return getInstance(); }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        public virtual void Init(ELElement ohSelected)
        {
            this.oInit(ohSelected);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        public virtual List<Node> GetTypeList(ADM2AttrModifyAble ohParent, Type currentType, string name)
        {
            return this.oGetTypeList(ohParent, currentType, name);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        public static void Clear()
        {
            sClear();
        }

        static ModelClassifierCache getInstance()
        {
            var instance = ModelClassifierCache._Instance;
            if (instance == null)
            {
                instance = ServerInfos.ModelRoot != null ? new ModelClassifierCache(ServerInfos.ModelRoot) : null;
                ModelClassifierCache._Instance = instance;
            }
            return instance;
        }

        List<AutoCompleteBoxItem> NodeList2AutoCompleteList(List<Node> nodeList)
        {
            var autoCompleteList = new List<AutoCompleteBoxItem>();

            // nodes may get a further width than just the text-lenghth - e.g. the bitmap - too
            // so we just need to limit the amount of items here
            if (nodeList.Count >= ModelClassifierCache.MaxAutoCompleteListCnt)
                nodeList.Sort();

            foreach (var node in nodeList)
                if (autoCompleteList.Count < ModelClassifierCache.MaxAutoCompleteListCnt)
                    autoCompleteList.Add(GetAutoCompleteBoxItem(node));

            autoCompleteList.Sort();
            return autoCompleteList;
        }

        AutoCompleteBoxItem GetAutoCompleteBoxItem(Node node)
        {
            AutoCompleteBoxItem autoCompleteBoxItem;
            if (!DictionaryNode2AutoCompleteNode.ContainsKey(node))
            {
                autoCompleteBoxItem = new AutoCompleteBoxItem(node);
                DictionaryNode2AutoCompleteNode.Add(node, autoCompleteBoxItem);
            }
            else
            {
                autoCompleteBoxItem = DictionaryNode2AutoCompleteNode[node];
            }
            return autoCompleteBoxItem;
        }

        public bool IntellisenseDialogIsOpen { get; set; }

        public ModelClassifierCache(ADModel ohM)
        {
            this.Model = ohM;
        }

        #region Privates

        static void sClear()
        {
            if (ModelClassifierCache._Instance == null)
                return;

            if (ModelClassifierCache._Instance.IntellisenseDialogIsOpen)
                return;

            ModelClassifierCache._Instance.ClearCache();
        }

        void oInit(ELElement ohSelected)
        {
            FillCache();
            this.VisibleTemplateParameterTypes = new List<Node>();
            if (ohSelected is CLProperty || ohSelected is CLOperation || ohSelected is BEBehavior)
            {
                ARG_VisibleTemplateParameterTypes result = CLTemplateAbleElementHelper.GetVisibleTemplateParameterTypes(this.Model.Context, ohSelected);
                foreach (ARG_TemplateParameterClass template in result.SeqType)
                {
                    var node = new Node(template);
                    this.VisibleTemplateParameterTypes.Add(node);
                }
            }
        }

        public List<AutoCompleteBoxItem> GetTemplateParameterList(long mdlId, long stereoId, string name, string prefix, List<CLClassifier> clList = null)
        {
            var nodeList = new List<Node>();
            foreach (MMStereotype key in this.DictionaryStereo2NodeList.Keys)
            {
                int stereoClientId = DictionaryMMStereotype2ClientId.ContainsKey(key) ? DictionaryMMStereotype2ClientId[key] : ((ELElement)key).ClientId;
                if (ConfigurationChecker.Check(mdlId, stereoId, K_VATTR.CLPARAMMODEL_CLPARAMMODEL_SEQ_TPSTEREO, stereoClientId))
                {
                    foreach (Node typeElement in this.DictionaryStereo2NodeList[key])
                        if (name != null && typeElement.EqualTo(name) || name == null && typeElement.StartsWith(prefix))
                            if (clList == null || clList.Contains(typeElement.Oh))
                                nodeList.Add(typeElement);
                }
            }
            return NodeList2AutoCompleteList(nodeList);
        }

        public virtual List<AutoCompleteBoxItem> GetNodeList(long mdlId, long stereoId, string prefix, bool useTemplates, List<ELType> restrictionTypeList, List<ELType> additionalTypeList, List<string> additonalNameList)
        {
            var ignoreTemplateList = useTemplates? new List<ARG_TemplateElement>() : this.GetTemplateList();
            var nodeList = new List<Node>();
            foreach (MMStereotype key in this.DictionaryStereo2NodeList.Keys)
            {
                int stereoClientId = DictionaryMMStereotype2ClientId.ContainsKey(key) ? DictionaryMMStereotype2ClientId[key] : ((ELElement)key).ClientId;
                if (ConfigurationChecker.Check(mdlId, stereoId, K_VATTR.MMALLOWEDSTEREOTYPE_SEQ_TSTEREO, stereoClientId))
                {
                    foreach (Node typeElement in this.DictionaryStereo2NodeList[key])
                        if (typeElement.StartsWith(prefix))
                            if (restrictionTypeList == null || restrictionTypeList.Contains(typeElement.Oh))
                                // eliminate based on TemplateRefs
                                if (IsVisibleInAutoCompleteList(mdlId, typeElement, ignoreTemplateList))
                                    nodeList.Add(typeElement);
                }
            }
            foreach (Node templateElement in VisibleTemplateParameterTypes)
                if (String.IsNullOrEmpty(prefix) || templateElement.Name.StartsWith(prefix, StringComparison.CurrentCultureIgnoreCase))
                    nodeList.Add(templateElement);

            var autoCompleteList = NodeList2AutoCompleteList(nodeList);
            if (additonalNameList != null)
                for (int i = 0; i < additionalTypeList.Count; i++)
                    if (String.IsNullOrEmpty(prefix) || additonalNameList[i].StartsWith(prefix, StringComparison.CurrentCultureIgnoreCase))
                    {
                        var node = new Node(additonalNameList[i], additionalTypeList[i]);
                        autoCompleteList.Add(new AutoCompleteBoxItem(node));
                    }
            autoCompleteList.Sort();
            return autoCompleteList;
        }

        bool IsVisibleInAutoCompleteList(long mdlId, Node node, List<ARG_TemplateElement> ignoreTemplateList)
        {
            foreach (var template in ignoreTemplateList)
            {
                if (node.Oh.Equals(template.OhTmpl))
                    return false;
            }
            //if visible in all models (including SOLNONEX.Model) mdlId == 0
            if (node.TypeElement != null && node.TypeElement.ValNamespace != null)
            {
                if (this.DictionaryModelIdNamespaces.ContainsKey(0L))
                {
                    if (this.DictionaryModelIdNamespaces[0L].Contains(node.TypeElement.ValNamespace))
                        return true;
                }
                if (this.DictionaryModelIdNamespaces.ContainsKey(mdlId))
                {
                    if (this.DictionaryModelIdNamespaces[mdlId].Contains(node.TypeElement.ValNamespace))
                        return true;
                }
                return false;
            }
            return true;
        }

        public List<Node> GetTypeList(long mdlId, long stereoId, string name, List<ELType> restrictionTypeList, List<ELType> additionalTypeList, List<string> additonalNameList)
        {
            var nodeList = new List<Node>();
            foreach (MMStereotype key in this.DictionaryStereo2NodeList.Keys)
            {
                int stereoClientId = DictionaryMMStereotype2ClientId.ContainsKey(key) ? DictionaryMMStereotype2ClientId[key] : ((ELElement)key).ClientId;
                if (ConfigurationChecker.Check(mdlId, stereoClientId, K_VATTR.CLCLASIFIERPKGVISIBILITY_SEQ_TCLASSIFIER, stereoId))
                {
                    foreach (Node typeElement in this.DictionaryStereo2NodeList[key])
                        if (typeElement.Matches(name))
                            if (restrictionTypeList == null || restrictionTypeList.Contains(typeElement.Oh))
                                nodeList.Add(typeElement);
                }
            }
            if (additonalNameList != null)
                for (int i = 0; i < additionalTypeList.Count; i++)
                {
                    var node = new Node(additonalNameList[i], additionalTypeList[i]);
                    if (node.Matches(name))
                        nodeList.Add(node);

                }
            foreach (Node templateElement in this.VisibleTemplateParameterTypes)
                if (templateElement.Matches(name))
                    nodeList.Add(templateElement);

            return nodeList;
        }

        public ARG_TemplateElement GetTemplateElement(string name)
        {
            foreach (string key in DictionaryDisplayText2Template.Keys)
            {
                if (String.Equals(Node.DisplayText2CanonicalName(key), name, StringComparison.InvariantCultureIgnoreCase))
                {
                    return DictionaryDisplayText2Template[key];
                }
            }
            return null;
        }

        public ARG_TemplateElement GetTemplateElement(ELType elType)
        {
            foreach (string key in DictionaryDisplayText2Template.Keys)
            {
                ARG_TemplateElement templateElement = DictionaryDisplayText2Template[key];
                if (templateElement.OhTmpl.Equals(elType))
                {
                    return templateElement;
                }
            }
            return null;
        }
     
        public string GetTemplateDisplayName(ARG_TemplateElement templateElement)
        {
            foreach (string key in DictionaryDisplayText2Template.Keys)
            {
                if (DictionaryDisplayText2Template[key].Equals(templateElement))
                {
                    return key;
                }
            }
            return null;
        }

        public List<ARG_TemplateElement> GetTemplateList(string prefix = null)
        {
            var nameList = new List<ARG_TemplateElement>();
            foreach (string key in  DictionaryDisplayText2Template.Keys)
            {
                if (!nameList.Contains(DictionaryDisplayText2Template[key]))
                {
                    string name = Node.SplitDisplayText(key);
                    if (String.IsNullOrEmpty(prefix) || name.StartsWith(prefix, StringComparison.InvariantCultureIgnoreCase))
                        nameList.Add(DictionaryDisplayText2Template[key]);
                }
            }
            return nameList;
        }

        #region Cache Content

        private System.Collections.Generic.Dictionary<MMStereotype, List<Node>> DictionaryStereo2NodeList;
        private Dictionary<ELType, Node> DictionaryType2Node;
        private Dictionary<MMStereotype, Int32> DictionaryMMStereotype2ClientId;
        private Dictionary<long, List<ARG_TypeNamespace>> DictionaryModelIdNamespaces;
        private Dictionary<string, ARG_TemplateElement> DictionaryDisplayText2Template;
        private Dictionary<Node, AutoCompleteBoxItem> DictionaryNode2AutoCompleteNode;
        private List<Node> VisibleTemplateParameterTypes;

        #endregion

        void ClearCache()
        {
            this.DictionaryModelIdNamespaces = null;
            this.DictionaryStereo2NodeList = null;
            this.DictionaryType2Node = null;
            this.DictionaryMMStereotype2ClientId = null;
            this.DictionaryDisplayText2Template = null;
            this.DictionaryNode2AutoCompleteNode = null;
        }

        void FillCache()
        {
            if (this.DictionaryStereo2NodeList != null)
            {
                return;
            }
            var xModel = (ADXModel)Model;
            this.DictionaryModelIdNamespaces = new Dictionary<long, List<ARG_TypeNamespace>>();
            this.DictionaryMMStereotype2ClientId = new Dictionary<MMStereotype, Int32>();
            this.DictionaryStereo2NodeList = new Dictionary<MMStereotype, List<Node>>();
            this.DictionaryType2Node = new Dictionary<ELType, Node>();
            this.DictionaryDisplayText2Template = new Dictionary<string, ARG_TemplateElement>();
            this.DictionaryNode2AutoCompleteNode = new Dictionary<Node, AutoCompleteBoxItem>();
            ARG_VisibleTypes visibleTypes = xModel.GetVisibleTypes();

            foreach (ARG_TypeModelProfile model in visibleTypes.SeqModel)
            {
                this.DictionaryModelIdNamespaces[(long)model.IdModel] = model.SeqProfile;
            }

            foreach (ARG_TypeStereotype stereo in visibleTypes.SeqStereotype)
            {
                DictionaryMMStereotype2ClientId[stereo.OhStereo] = stereo.IdStereo;
            }

            // bestimmem ob NS oder NS + TName auf jeden Fall angezeigt werden muss
            var nSet = new HashSet<string>();
            var nSetDuplD = new HashSet<string>();
            var qSet = new HashSet<string>();
            var qSetDuplD = new HashSet<string>();
            foreach (ARG_TypeElement argElement in visibleTypes.SeqType)
            {
                string nTName = argElement.StrName;
                if (!nSet.Contains(nTName))
                {
                    nSet.Add(nTName);
                }
                else if (!nSetDuplD.Contains(nTName))
                    nSetDuplD.Add(nTName);

                string qTName = GetNSName(argElement);
                if (!qSet.Contains(qTName))
                {
                    qSet.Add(qTName);
                }
                else if (!qSetDuplD.Contains(qTName))
                    qSetDuplD.Add(qTName);
            }

            foreach (ARG_TypeElement type in visibleTypes.SeqType)
            {
                ARG_TypeStereotype stType = type.ValStereo;
                if (!this.DictionaryStereo2NodeList.ContainsKey(stType.OhStereo))
                {
                    this.DictionaryStereo2NodeList[stType.OhStereo] = new List<Node>();
                }
                string tName = type.StrName;
                bool tNameDupl = nSetDuplD.Contains(tName);
                bool qualifiedNameDupl = tNameDupl && qSetDuplD.Contains(GetNSName(type));
                var node = new Node(type, tNameDupl, qualifiedNameDupl);
                this.DictionaryStereo2NodeList[stType.OhStereo].Add(node);
                this.DictionaryType2Node.Add(type.OhType, node);
            }
            ARG_VisibleTemplateTypes visibleTemplateTypes = CLTemplateAbleElementHelper.GetVisibleTemplateTypes(this.Model.Context);
            nSet = new HashSet<string>();
            nSetDuplD = new HashSet<string>();
            foreach (ARG_TemplateElement argElement in visibleTemplateTypes.SeqType)
            {
                string nType = argElement.StrName;
                if (!nSet.Contains(nType))
                {
                    nSet.Add(nType);
                }
                else if (!nSetDuplD.Contains(nType))
                    nSetDuplD.Add(nType);

            }
            foreach (ARG_TemplateElement templateElement in visibleTemplateTypes.SeqType)
            {
                foreach (ARG_TypeElement teElement in visibleTypes.SeqType)
                {
                    if (teElement.OhType.Equals(templateElement.OhTmpl))
                    {
                        string physTypeName = teElement.StrName;
                        if (nSetDuplD.Contains(teElement.StrName))
                            physTypeName = GetNSName(teElement);

                            if (this.DictionaryDisplayText2Template.ContainsKey(physTypeName))
                                break; // umgehen von innovatorDuplikaten, da Connection massig Templates enthält, die doppelt refferieren...
                            this.DictionaryDisplayText2Template[physTypeName] = templateElement;
                        break;
                    }
                }
            }
        }

        /// <summary> the types of the stereotypes the create templates of the parent offer for the current type, matching the name </summary>
        List<Node> oGetTypeList(ADM2AttrModifyAble ohParent, Type currentType, string name)
        {
            FillCache();
            var nodeList = new List<Node>();
            foreach (MMCreateTemplate template in GetCreateTemplates(ohParent, currentType))
                if (template.Stereotype is MMStereotype stereo && this.DictionaryStereo2NodeList.TryGetValue(stereo, out List<Node> nodes))
                    nodeList.AddRange(nodes.Where(node => node.Matches(name)));
            return nodeList;
        }

        static IEnumerable<MMCreateTemplate> GetCreateTemplates(ADM2AttrModifyAble ohParent, Type currentType)
        {
            List<ARG_TabCreateTemplate> result = ohParent.GetTabCreateTemplate(currentType, true, K_VATTR.MMELEMENT_SEQ_TCREATETEMPLATE);
            var templateList = new List<MMCreateTemplate>();
            foreach (ARG_TabCreateTemplate templ in result)
            {
                templateList.Add(templ.OhTmpl);
            }
            return templateList;
        }

        static string GetNSName(ARG_TypeElement argTypeElement)
        {
            string tName = argTypeElement.StrName;
            if (argTypeElement.ValNamespace == null)
                return tName;
            string ns = argTypeElement.ValNamespace.StrNamespace;
            return Node.GetDisplayText(tName, ns);
        }

        #endregion
    }
}
