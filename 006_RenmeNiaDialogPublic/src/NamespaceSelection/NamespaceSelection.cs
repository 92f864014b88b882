using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using RenmeNia.API.client;
using RenmeNia.API.icw2class;
using RenmeNia.API.icw2db;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2er;
using RenmeNia.API.icw2im;
using RenmeNia.API.icw2meta;
using RenmeNia.API.icw2model;
using RenmeNia.API.icw2pres;
using RenmeNia.API.srv;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Nls;
using RenmeNia.Util.FrameworkWrapper;
using RenmeNia.Util;
using RenmeNia.Util.Public;
using RenmeNia.Util.Server;
using RenmeNia.Windows;
using RenmeNia.Windows.Controls;
using RenmeNia.Windows.StandardDialog;
using ActiproSoftware.Windows.Controls.Docking.Primitives;

namespace RenmeNia.Dialog.Public.NamespaceSelection
{
	public class NamespaceSelection
	{
		public virtual bool DialogResult { get => _DialogResult; set => _DialogResult = value; }
		public virtual ReadOnlyCollection<SelectedElement> Result => GetResult();
		public virtual ReadOnlyCollection<ELElement> Path => GetPath();
		public virtual SelectedElement SingleResult => GetSingleResult();
		public virtual List<ELElement> SelectedElements => getSelectedElements();
		public virtual List<ELElement> SelectedPath => getSelectedPath();
		public virtual SelectElementControlForced ForceFocus {
			get => _ForceFocus;
			set => _ForceFocus = value;
		}

		public virtual SelectElementControlForced InitialSelection {
			get => _InitialSelection;
			set => _InitialSelection = value;
		}

		public virtual HashSet<ADClientAble> InitialChecked {
			get => _InitialChecked;
			set => _InitialChecked = value;
		}
		public virtual bool ShowInTaskBar {
			get => _ShowInTaskBar;
			set => _ShowInTaskBar = value;
		}

		public virtual HashSet<ELElement> AddedElements => _AddedElements;

		public virtual ELElement SelectedElement => getSelectedElement();

		public virtual string SelectedName => getSelectedName();

		public virtual string SelectedNamespace => getSelectedNamespace();

		public virtual string SelectedBitmap => getSelectedBitmap();

		public virtual string SelectedMetaname => getSelectedMetaname();

		public virtual List<string> SelectedNames => getSelectedNames();

		public virtual List<string> SelectedNamespaces => getSelectedNamespaces();

		public virtual List<string> SelectedBitmaps => getSelectedBitmaps();

		public virtual List<string> SelectedMetanames => getSelectedMetanames();

		[System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1"), System.Diagnostics.DebuggerNonUserCode()]
		public virtual void SelectSingle(RenmeNia.API.icw2meta.ADModel model, string caption, NamespacePurpose purpose)
		{
			oSelectSingle(model, caption, purpose);
		}

		[System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1"), System.Diagnostics.DebuggerNonUserCode()]
		public virtual void SelectSingle(RenmeNia.API.icw2meta.ADModel model, string caption, NamespacePurpose purpose, List<ELElement> selIds)
		{
			oSelectSingle(model, caption, purpose, selIds);
		}

		[System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1"), System.Diagnostics.DebuggerNonUserCode()]
		public virtual void SelectSingle(RenmeNia.API.icw2meta.ADModel model, string caption, NamespacePurpose purpose, List<ELElement> selIds, object pars)
		{
			oSelectSingle(model, caption, purpose, selIds, pars);
		}

		[System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1"), System.Diagnostics.DebuggerNonUserCode()]
		public virtual void SelectSingle(RenmeNia.API.icw2meta.ADModel model, string caption, NamespacePurpose purpose, List<ELElement> selIds, object pars, RenmeNia.API.icw2meta.ADClientAble preselect)
		{
			oSelectSingle(model, caption, purpose, selIds, pars, preselect);
		}

		[System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1"), System.Diagnostics.DebuggerNonUserCode()]
		public virtual void SelectSingle(RenmeNia.API.icw2meta.ADModel model, string caption, NamespacePurpose purpose, List<ELElement> selIds, object pars, RenmeNia.API.icw2meta.ADClientAble preselect, bool forceSelectionWHenOnlyOneIsSelectable)
		{
			oSelectSingle(model, caption, purpose, selIds, pars, preselect, forceSelectionWHenOnlyOneIsSelectable);
		}

		[System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1"), System.Diagnostics.DebuggerNonUserCode()]
		public virtual void SelectMulti(RenmeNia.API.icw2meta.ADModel model, string caption, NamespacePurpose purpose, List<RenmeNia.API.icw2meta.ADClientAble> initIds)
		{
			oSelectMulti(model, caption, purpose, initIds);
		}

		[System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1"), System.Diagnostics.DebuggerNonUserCode()]
		public virtual void SelectMulti(RenmeNia.API.icw2meta.ADModel model, string caption, NamespacePurpose purpose, List<ELElement> selIds)
		{
			oSelectMulti(model, caption, purpose, selIds);
		}

		[System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1"), System.Diagnostics.DebuggerNonUserCode()]
		public virtual void SelectMulti(RenmeNia.API.icw2meta.ADModel model, string caption, NamespacePurpose purpose, List<ELElement> selIds, List<RenmeNia.API.icw2meta.ADClientAble> initIds)
		{
			oSelectMulti(model, caption, purpose, selIds, initIds);
		}

		[System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1"), System.Diagnostics.DebuggerNonUserCode()]
		public virtual void SetForceFocus(SelectElementControlArea area)
		{
			oSetForceFocus(area);
		}

		[System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1"), System.Diagnostics.DebuggerNonUserCode()]
		public virtual void SelectSingleForCreateTemplate(RenmeNia.API.icw2meta.ADM2AttrModifyAble baseElement, RenmeNia.API.icw2meta.ARG_TabType tabType, string templateName, RenmeNia.API.icw2meta.MMCreateTemplate template, RenmeNia.API.icw2meta.ADClientAble preselect)
		{
			oSelectSingleForCreateTemplate(baseElement, tabType, templateName, template, preselect);
		}

		[System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1"), System.Diagnostics.DebuggerNonUserCode()]
		public virtual void SelectSingleForCreateTemplate(RenmeNia.API.icw2meta.ADM2AttrModifyAble baseElement, RenmeNia.API.icw2meta.ARG_TabType tabType, string templateName, RenmeNia.API.icw2meta.MMCreateTemplate template, RenmeNia.API.icw2meta.ADClientAble preselect, bool forceSelectionWHenOnlyOneIsSelectable)
		{
			oSelectSingleForCreateTemplate(baseElement, tabType, templateName, template, preselect, forceSelectionWHenOnlyOneIsSelectable);
		}

		[System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1"), System.Diagnostics.DebuggerNonUserCode()]
		public virtual void SelectMultiForCreateTemplate(RenmeNia.API.icw2meta.ADM2AttrModifyAble baseElement, RenmeNia.API.icw2meta.ARG_TabType tabType, string templateName, RenmeNia.API.icw2meta.MMCreateTemplate template, RenmeNia.API.icw2meta.ADClientAble preselect)
		{
			oSelectMultiForCreateTemplate(baseElement, tabType, templateName, template, preselect);
		}

		private ReadOnlyCollection<SelectedElement> GetResult()
		{
			return new ReadOnlyCollection<SelectedElement>(_result);
		}

		private ReadOnlyCollection<ELElement> GetPath()
		{
			return new ReadOnlyCollection<ELElement>(_path);
		}


		private SelectedElement GetSingleResult()
		{
			if (_result.Count == 0) return null;
			return _result[0];
		}

		private void oSelectSingle(ADModel adModel, string caption, NamespacePurpose purpose)
		{
			SelectSingle(adModel, caption, purpose, null, null, null, false);
		}

		private void oSelectSingle(ADModel adModel, string caption, NamespacePurpose purpose, List<ELElement> selIds)
		{
			SelectSingle(adModel, caption, purpose, selIds, null, null, false);
		}

		private void oSelectSingle(ADModel adModel, string caption, NamespacePurpose purpose, List<ELElement> selIds, object pars)
		{
			SelectSingle(adModel, caption, purpose, selIds, pars, null, false);
		}

		private void oSelectSingleForCreateTemplate(ADM2AttrModifyAble element, ARG_TabType tabType, string templateName, MMCreateTemplate template, ADClientAble preselect)
		{
			SelectSingleForCreateTemplate(element, tabType, templateName, template, preselect, false);
		}

		private void oSelectSingleForCreateTemplate(ADM2AttrModifyAble element, ARG_TabType tabType, string templateName, MMCreateTemplate template, ADClientAble preselect, bool forceSelectionWHenOnlyOneIsSelectable)
		{
			var allItems = ListUtil.Filter<ADClientAble>(element.GetTabCreateTemplateObjectList(template, tabType.KVOcl, tabType.KVAttr, null, true).SeqObject);
			var treeNodesArg = ADM2AttrModifyAbleHelper.GetAsTree(element.Context, allItems, null, false, false, false);
			if (treeNodesArg.Tree == null)
			{
				if (treeNodesArg.List == null || treeNodesArg.List.Count == 0)
				{
					if (treeNodesArg.SeqAllItems == null || treeNodesArg.SeqAllItems.Count == 0)
					{
						DialogResult = false;
						_result.Clear();
						NoElementsAvailable(NlsDlg.SelectTargetElementTitle + ": " + templateName, Ino.Model.AsExcellenceModel.ModelRoot, treeNodesArg, new PurposeCreateTemplate(template));
						return;
					}
				}
			}
			var forced = Convert(preselect);
			var caption = NlsDlg.SelectTargetElementTitle + ": " + templateName;
			ShowSingleDialog(true, forced, treeNodesArg, caption, new PurposeCreateTemplate(template), forceSelectionWHenOnlyOneIsSelectable);
		}
		private void oSelectMultiForCreateTemplate(ADM2AttrModifyAble element, ARG_TabType tabType, string templateName, MMCreateTemplate template, ADClientAble preselect)
		{
			var allItems = ListUtil.Filter<ADClientAble>(element.GetTabCreateTemplateObjectList(template,  tabType.KVOcl, tabType.KVAttr, null, false).SeqObject);
			ARG_TreeArgNameAbleSelectDlgNode treeNodesArg;
			if (allItems.Count > 10000)
			{
				treeNodesArg = AsSeqAllItems(allItems);
			}
			else
			{
				treeNodesArg = ADM2AttrModifyAbleHelper.GetAsTree(element.Context, allItems, null, false, false, true);
			}
			string caption = NlsDlg.SelectTargetElementTitle + ": " + templateName + " - " + NlsDlg.SelectTargetElementsCaption;
			if (treeNodesArg.Tree == null)
			{
				if (treeNodesArg.List == null || treeNodesArg.List.Count == 0)
				{
					if (treeNodesArg.SeqAllItems == null || treeNodesArg.SeqAllItems.Count == 0)
					{
						DialogResult = false;
						_result.Clear();
						NoElementsAvailable(caption, Ino.Model.AsExcellenceModel.ModelRoot, treeNodesArg, new PurposeCreateTemplate(template));
						return;
					}
				}
			}
			var area = (allItems.Count > 10000) ? SelectElementControlArea.ListAll : SelectElementControlArea.List;
			var forced = Convert(preselect, area);
			ShowMultiSelectDialog(caption, new PurposeCreateTemplate(template), treeNodesArg, forced);
		}

		private static ARG_TreeArgNameAbleSelectDlgNode AsSeqAllItems(List<ADClientAble> allItems)
		{
			return new ARG_TreeArgNameAbleSelectDlgNode(null, new List<ADClientAble>(), false, null, K_NAMEABLE_CREATE.ForbidsDialogs, null, null, null, allItems, false, null);
		}

		private static SelectElementControlForcedElement Convert(ADClientAble preselect, SelectElementControlArea area = SelectElementControlArea.List)
		{
			if (preselect != null) return new SelectElementControlForcedElement(area, (ELElement)preselect);
			return null;
		}

		private void oSelectSingle(ADModel adModel, string caption, NamespacePurpose purpose, List<ELElement> selIds, object pars, ADClientAble preselect)
		{
			SelectSingle(adModel, caption, purpose, selIds, pars, preselect, false);
		}

		private void oSelectSingle(ADModel adModel, string caption, NamespacePurpose purpose, List<ELElement> selIds, object pars, ADClientAble preselect, bool forceSelectionWhenOnlyOneIsSelectable)
		{
			var args = ArgFromInputData(adModel, purpose, selIds, pars);
			bool onlyAdmitHierarchyAbleTypes = false;
			if (args == null) return;
			string s = caption;
			var metaName = ServerUtil.GetEnumName(K_ENUM.K_VATTR, (int)K_VATTR.MMStereotypeAble_Stereotype, adModel.Context);
			if (purpose == NamespacePurpose.RequirementForCreate && selIds.Count > 0 && selIds[0] is MMMenuItem)
			{
				pars = selIds[0];
			}
			var purposeObject = GetPurpose(purpose, pars);
			if (args.Tree == null)
			{
				if (args.List == null || args.List.Count == 0)
				{
					if (args.SeqAllItems == null || args.SeqAllItems.Count == 0)
					{
						DialogResult = false;
						_result.Clear();
						NoElementsAvailable(caption, adModel, args, purposeObject);
						return;
					}
				}
			}
			if (purpose == NamespacePurpose.PropertyValue)
			{
				if (selIds.Count == 1)
				{
					TitleConverter tc = new TitleConverter()
					{
						Patch = "...\n...",
						Prefix = 35,
						Suffix = 45
					};
					if (selIds[0] is MMStereotypeAble x)
					{
						metaName = x.MetaName;
					}
					s = NlsText.Get(NlsDlg.NmspTitleAssign0For1, caption, metaName, tc.Convert(selIds[0].DisplayName, null, null, null));
				}
				else
				{
					s = NlsText.Get(NlsDlg.NmspTitleAssign0ForElements1, caption, selIds.Count.ToString());
				}
				if (pars is K_VATTR kVAttrPars && (kVAttrPars == K_VATTR.ValueProperty_Value || kVAttrPars == K_VATTR.AttributePattern_TypedName))
				{
					if (selIds[0] is MEPackageAble || selIds[0] is PRVersionAbleDia)
					{
						if ((args.Tree != null && CheckIfOnlyHierarchyAbleTypes(args.Tree)) || (args.SeqAllItems != null && CheckIfOnlyHierarchyAbleTypes(args.SeqAllItems)))
						{
							onlyAdmitHierarchyAbleTypes = true;
						}
					}
				}
			}
			ShowSingleDialog((purpose == NamespacePurpose.ContainerForCreate || purpose == NamespacePurpose.ContainerFromList) || onlyAdmitHierarchyAbleTypes, Convert(preselect), args, s, purposeObject, forceSelectionWhenOnlyOneIsSelectable);
        }
		private ELContAsgnAble OnlyOne(ARG_TreeArgNameAbleSelectDlgNode arg)
		{
			if (arg.Tree != null) return OnlyOneFromTree(arg.Tree);
			if (arg.List != null) return OnlyOneFromList(arg.List);
			return null;
		}

		private ELContAsgnAble OnlyOneFromList(IEnumerable<ARG_NameAbleSelectDlgNode> list)
		{
			ELContAsgnAble result = null;
			foreach (var nameAbleSelectDlgNode in list)
			{
				if (nameAbleSelectDlgNode.IsSelectAble)
				{
					if (result != null) return null;
					result = nameAbleSelectDlgNode.Oh as ELContAsgnAble;
				}
			}

			return result;
		}

		private enum SearchState { Started, Found, TooMuch }

		private ELContAsgnAble OnlyOneFromTree(InoClientTreeNode<ARG_NameAbleSelectDlgNode> node)
		{
			var state = SearchState.Started;
			return OnlyOne(node, ref state);
		}

		private ELContAsgnAble OnlyOne(IClientTreeNode<ARG_NameAbleSelectDlgNode> node, ref SearchState state)
		{
			ELContAsgnAble result = null;
			if (node.Value.IsSelectAble)
			{
				if (state == SearchState.Found)
				{
					state = SearchState.TooMuch;
					return null;
				}

				state = SearchState.Found;
				result = node.Value.Oh as ELContAsgnAble;
			}
			foreach (var nameAbleSelectDlgNode in node.Sons)
			{
				var found = OnlyOne(nameAbleSelectDlgNode, ref state);
				if (state == SearchState.TooMuch) return null;
				if (found != null) result = found;
			}

			return result;
		}

        private static PurposeBase GetPurpose(NamespacePurpose purpose, object pars)
        {
            if (purpose == NamespacePurpose.PropertyValue)
            {
                if (pars is K_VATTR test)
                {
                    return new PurposePropertyValue(test);
                }
                else
                {
                    return new PurposePropertyValue((MM2TypedElement)pars);
                }
            }
            if (purpose == NamespacePurpose.RequirementForCreate)
            {
				if (pars is MMMenuItem menu)
				{
					return new PurposeRequirementForCreate(menu);
				}
            }
            return new PurposeNamespacePurpose(purpose);
        }

		private void ShowSingleDialog(bool showOnlyTree, SelectElementControlForced initialSelection, ARG_TreeArgNameAbleSelectDlgNode arg, string captStr, PurposeBase purpose, bool forceSelectionWhenOnlyOneIsSelectable)
		{
			if (!forceSelectionWhenOnlyOneIsSelectable)
			{
				if (arg.CreateImpl == K_NAMEABLE_CREATE.ForbidsDialogs || arg.CreateImpl == K_NAMEABLE_CREATE.ForbidsDialogsChoiceStart)
				{
					if (!(purpose is PurposePropertyValue))
					{
						var only = OnlyOne(arg);
						if (only != null)
						{
							_result.Clear();
							_result.Add(new SelectedElement(only));
							_path.Clear();
							_path.Add(only);
							DialogResult = true;
							return;
						}
					}
				}
			}
			var dlgSelElem = new DlgSelectElement(captStr, arg, initialSelection, showOnlyTree, purpose, ForceFocus, false)
			{
				AllowMultiSelect = false
			};
			dlgSelElem.ShowInTaskbar = ShowInTaskBar;
			dlgSelElem.ShowDialog(ref _singleDlgConfig);
			DialogResult = dlgSelElem.DialogResult.GetValueOrDefault();
			if (DialogResult && dlgSelElem.SelectedElements.Count == 1)
			{
				_result.Clear();
				_result.Add(dlgSelElem.SelectedElements[0]);
				_path = dlgSelElem.SelectedPath.ToList();
			}

			AddedElements.UnionWith(dlgSelElem.AddedElements);
		}

		private void oSelectMulti(ADModel adModel, string caption, NamespacePurpose purpose, List<ADClientAble> initIds)
		{
			SelectMulti(adModel, caption, purpose, null, null, initIds, false, false, true);
		}

		private void oSelectMulti(ADModel adModel, string caption, NamespacePurpose purpose, List<ELElement> selIds)
		{
			SelectMulti(adModel, caption, purpose, selIds, null, null, false, false, true);
		}

		private void oSelectMulti(ADModel adModel, string caption, NamespacePurpose purpose, List<ELElement> selIds, List<ADClientAble> initIds)
        {
            SelectMulti(adModel, caption, purpose, selIds, null, initIds, false, false, true);
        }

        public void SelectMulti(ADModel adModel, string caption, NamespacePurpose purpose, List<ELElement> selIds, object pars, List<ADClientAble> initIds)
        {
            SelectMulti(adModel, caption, purpose, selIds, pars, initIds, false, false, true);
        }

        public void SelectMulti(ADModel adModel, string caption, NamespacePurpose purpose, List<ELElement> selIds, object pars)
        {
            var args = ArgFromInputData(adModel, purpose, selIds, pars);
            if (args == null) return;
            if (args.Tree == null)
            {
                if (args.List == null || args.List.Count == 0)
                {
					if (args.SeqAllItems == null || args.SeqAllItems.Count == 0)
					{
						DialogResult = false;
						_result.Clear();
						NoElementsAvailable(caption, Ino.Model.AsExcellenceModel.ModelRoot, args, new PurposeNamespacePurpose(purpose));
						return;
					}
				}
            }
            ShowMultiSelectDialog(caption, new PurposeNamespacePurpose(purpose), args, null);
        }

        public static ReadOnlyCollection<SelectedElement> GetElements(string caption, ARG_TreeArgNameAbleSelectDlgNode arg)
        {
            var dlgSel = new DlgSelectElement(caption, arg, null, false, null, null, false);
            if (arg.SeqAllItems == null || arg.SeqAllItems.Count == 0)
            {
                if (arg.List == null || arg.List.Count == 0)
                {
                    if (arg.Tree == null || arg.Tree.Sons == null || arg.Tree.Sons.Count == 0)
                    {
                        if (arg.CreateImpl == K_NAMEABLE_CREATE.ForbidsDialogs)
                        {
                            TaskDialog.Show(dlgSel, NlsDlg.NmspMsgNoSelectionPossibleHeader, string.Format(NlsDlg.NmspMsgNoSelectionPossibleFor0, caption), caption, TaskDialogButtons.OK, TaskDialogIcon.Information);
                            return null;
                        }
                    }
                }
            }
            if (dlgSel.ShowDialog(ref _elementsDlgConfig).GetValueOrDefault() == false) return null;
            return dlgSel.SelectedElements;
        }

        public void SelectMulti(ADModel adModel, string caption, NamespacePurpose purpose, List<ELElement> selIds, object pars, List<ADClientAble> initIds, bool dummi, bool respectProfileElements = false, bool isNull = true, bool? isSortable = null)
        {
            bool orderRespected = true;
			if (pars != null)
			{
				if (isSortable != null)
				{
					orderRespected = isSortable.GetValueOrDefault();
				}
				else if (pars is K_VATTR vAttr)
				{
					orderRespected = ((MM2Attribute)ELM2AttributeHelper.GetByVAttr(Ino.Model, vAttr)).IsSortAbleInModifyByM2AttrManyRelationshipsDialog;
				}
				else if (pars is MM2TypedElement)
				{
					orderRespected = false;
				}
			}
			if (purpose == NamespacePurpose.PropertyValue && pars is K_VATTR && (K_VATTR)pars != K_VATTR.SimpleRectangularDiaProp_IgnoreLeafProps)
			{
				string s = caption;
				var metaName = ServerUtil.GetEnumName(K_ENUM.K_VATTR, (int)K_VATTR.MMStereotypeAble_Stereotype, adModel.Context);
				var purposeObject = GetPurpose(purpose, pars);
				if (purpose == NamespacePurpose.PropertyValue)
				{
					if (selIds.Count == 1)
					{
						TitleConverter tc = new TitleConverter()
						{
							Patch = "...\n...",
							Prefix = 35,
							Suffix = 50
						};
						if (selIds[0] is MMStereotypeAble x)
						{
							metaName = x.MetaName;
						}
						s = NlsText.Get(NlsDlg.NmspTitleAssign0For1, caption, metaName, tc.Convert(selIds[0].DisplayName, null, null, null));
					}
					else
					{
						s = NlsText.Get(NlsDlg.NmspTitleAssign0ForElements1, caption, selIds.Count.ToString());
					}
				}

				ShowMultiDialog(adModel, ToSeqSel(selIds), initIds, purposeObject, s, orderRespected, isNull);
				return;
			}

			{
				var args = ArgFromInputData(adModel, purpose, selIds, pars);
				if (args == null) return;
				bool canAdd = true;
				if (pars is K_VATTR attrib)
				{
					switch (attrib)
					{
						case K_VATTR.SimpleRectangularDiaProp_IgnoreLeafProps:
							canAdd = false;
							break;
						case K_VATTR.AttributePattern_TemplateBinding:
						case K_VATTR.AttributePattern_GeneralTemplateBind:
						case K_VATTR.EnumerationPattern_TemplateBinding:
						case K_VATTR.EnumerationPattern_GeneralTemplateBind:
							canAdd = false;
							break;
						default:
							canAdd = true;
							break;
					}
				}
				args.SeqOhInit = initIds;
				string s = caption;
                var metaName = ServerUtil.GetEnumName(K_ENUM.K_VATTR, (int)K_VATTR.MMStereotypeAble_Stereotype, adModel.Context);
                if (purpose == NamespacePurpose.RequirementForCreate && selIds.Count > 0 && selIds[0] is MMMenuItem)
                {
                    pars = selIds[0];
                }
                var purposeObject = GetPurpose(purpose, pars);
				if (args.SeqAllItems == null || args.SeqAllItems.Count == 0)
				{
					if (args.List == null || args.List.Count == 0)
					{
						if (args.Tree == null || args.Tree.Sons == null || args.Tree.Sons.Count == 0)
						{
							DialogResult = false;
							_result.Clear();
							NoElementsAvailable(caption, adModel, args, purposeObject);
							return;
						}
					}
				}

				if (purpose == NamespacePurpose.PropertyValue)
				{
					if (selIds.Count == 1)
					{
						TitleConverter tc = new TitleConverter()
						{
							Patch = "...\n...",
							Prefix = 35,
							Suffix = 50
						};
						if (selIds[0] is MMStereotypeAble x)
						{
							metaName = x.MetaName;
						}
						s = NlsText.Get(NlsDlg.NmspTitleAssign0For1, caption, metaName, tc.Convert(selIds[0].DisplayName, null, null, null));
					}
					else
					{
						s = NlsText.Get(NlsDlg.NmspTitleAssign0ForElements1, caption, selIds.Count.ToString());
					}
				}

                ShowMultiDialog(adModel, ToSeqSel(selIds), initIds, purposeObject, args, s, canAdd, orderRespected, respectProfileElements, isNull);
            }
        }

        private void ShowMultiDialog(ADModel adModel, List<ADM2AttrModifyAble> seqSel, List<ADClientAble> initIds, PurposeBase purpose, ARG_TreeArgNameAbleSelectDlgNode arg, string captStr, bool canAdd, bool canSort, bool respectProfileElements, bool isNull)
        {
            bool onlyOneSelectable = false;
            if (initIds == null || initIds.Count == 0)
            {
                if (arg.CreateImpl == K_NAMEABLE_CREATE.ForbidsDialogs)
                {
                    onlyOneSelectable = OnlyOne(arg) != null;
                }
            }
            if (onlyOneSelectable)
            {
                ShowSingleDialog(false, null, arg, captStr, purpose, false);
                return;
            }
            HashSet<ELElement> initSet = new HashSet<ELElement>();
            if (initIds != null)
            {
                initSet.UnionWith(ListUtil.Filter<ELElement>(initIds));
            }
            var dlgSelList = new DlgSelectElementList(adModel, captStr, canAdd, canSort, arg, seqSel, initSet, purpose, ForceFocus, isNull, respectProfileElements);
            dlgSelList.ShowInTaskbar = ShowInTaskBar;
            var config = canAdd ? _multiElListCanAddDlgConfig : _multiElListDlgConfig;
            if (dlgSelList.ShowDialog(ref config).GetValueOrDefault())
            {
                _result.Clear();
                _result.AddRange(dlgSelList.SelectedElements);
            }
            if (canAdd)
            {
                _multiElListCanAddDlgConfig = config;
            }
            else
            {
                _multiElListDlgConfig = config;
            }
            AddedElements.UnionWith(dlgSelList.AddedElements);
            DialogResult = dlgSelList.DialogResult.GetValueOrDefault();
        }
        private void ShowMultiDialog(ADModel adModel, List<ADM2AttrModifyAble> seqSel, List<ADClientAble> initIds, PurposeBase purpose, string captStr, bool canSort, bool isNull)
        {
            HashSet<ELElement> initSet = new HashSet<ELElement>();
            if (initIds != null)
            {
                initSet.UnionWith(ListUtil.Filter<ELElement>(initIds));
            }
            var dlgSelList = new DlgSelectElementList(adModel, captStr, true, canSort, null, seqSel, initSet, purpose, ForceFocus, isNull, false);
            dlgSelList.ShowInTaskbar = ShowInTaskBar;
            if (dlgSelList.ShowDialog(ref _multiElListCanAddDlgConfig).GetValueOrDefault())
            {
                _result.Clear();
                _result.AddRange(dlgSelList.SelectedElements);
            }
            AddedElements.UnionWith(dlgSelList.AddedElements);
            DialogResult = dlgSelList.DialogResult.GetValueOrDefault();
        }

        private void ShowMultiSelectDialog(string caption, PurposeBase purpose, ARG_TreeArgNameAbleSelectDlgNode arg, SelectElementControlForced initialSelection)
        {
            if (initialSelection == null)
            {
                if (arg.OhTreePos != null)
                {
                    initialSelection = new SelectElementControlForcedElement((ELElement)arg.OhTreePos);
                }
            }
            if (arg.CreateImpl == K_NAMEABLE_CREATE.ForbidsDialogs || arg.CreateImpl == K_NAMEABLE_CREATE.ForbidsDialogsChoiceStart)
            {
                if (!(purpose is PurposePropertyValue))
                {
                    var only = OnlyOne(arg);
                    if (only != null)
                    {
                        _result.Clear();
                        _result.Add(new SelectedElement(only));
                        _path.Clear();
                        _path.Add(only);
                        DialogResult = true;
                        return;
                    }
                }
            }
            var dlgSelElem = new DlgSelectElement(caption, arg, initialSelection, false, purpose, ForceFocus, true);
            dlgSelElem.ShowInTaskbar = ShowInTaskBar;
            dlgSelElem.AllowMultiSelect = true;
            _result.Clear();
            if (dlgSelElem.ShowDialog(ref _multiElDlgConfig).GetValueOrDefault())
            {
                foreach (SelectedElement se in dlgSelElem.SelectedElements)
                {
                    _result.Add(se);
                }
            }
            DialogResult = dlgSelElem.DialogResult.GetValueOrDefault();
        }

        private void NoElementsAvailable(string caption, ADModel adModel, ARG_TreeArgNameAbleSelectDlgNode arg, PurposeBase purpose)
        {
            if (arg.CreateImpl == K_NAMEABLE_CREATE.ForbidsDialogs)
            {
                TaskDialog.Show(Application.Current?.MainWindow, NlsDlg.NmspMsgNoSelectionPossibleHeader, string.Format(NlsDlg.NmspMsgNoSelectionPossibleFor0, caption), caption, TaskDialogButtons.OK, TaskDialogIcon.Information);
                return;
            }

            var template = ADM2AttrModifyAbleHelper.GetNameAbleSelectCreateUniqueSelection(Ino.Model, arg.CreateImpl, arg.SeqCbCreate, new List<ARG_PropVal>());
            if (!string.IsNullOrEmpty(template.Msg))
            {
                Msg.Error(template.Msg);
                return;
            }

            if (template.OhTemplate != null && template.OhSelection != null)
            {
                string tt;
                if (purpose is PurposeRequirementForCreate)
                {
                    tt = NlsDlg.NmspReqTextRequired;
                }
                else
                {
                    tt = NlsDlg.NmspReqTextCreate;
                }
                var dlg = new DlgCreateRequirement(template, tt);
                if (dlg.DialogResult == true)
                {
                    DialogResult = true;
                    AddedElements.Add(dlg.NewElement);
                    _result.Add(new SelectedElement((ELContAsgnAble)dlg.NewElement));
                }
                else DialogResult = false;
            }
            else
            {
                var dlg = new DlgCreateElementWizard(arg, adModel.Context as RenmeNia.API.srv.Model, purpose);
                var window = Application.Current?.MainWindow;
                if (dlg.CanCreate == false)
                {
                    TaskDialog.Show(window, NlsDlg.NmspMsgNoSelectionPossibleHeader, string.Format(NlsDlg.NmspMsgNoSelectionPossibleFor0, caption), caption, TaskDialogButtons.OK, TaskDialogIcon.Information);
                }
                else
                {
                    TaskDialogResult result;
                    result = TaskDialog.Show(window, NlsDlg.NmspMsgNoSuitableElementHeader, string.Format(NlsDlg.NmspMsgNoSuitableElementFor0, caption), caption, TaskDialogButtons.YesNo, TaskDialogIcon.Question);
                    if (result.ButtonData != null && result.ButtonData.Button == TaskDialogButtons.Yes)
                    {
                        if (dlg.ShowDialog() == true)
                        {
                            try
                            {
                                Ino.Model.BeginCommandSequence(NlsDlg.CreateWizardTitle, null);
                                ELContAsgnAble newElement;
								var pt = default(Point);
                                string preferedName = dlg.PreferedName;
                                if (!string.IsNullOrEmpty(preferedName))
                                {
                                    newElement = dlg.SelectedTemplate.EvaluateTemplateWithName(ListUtil.Filter<ADClientAble>(dlg.SelectedElements), null, pt, pt, pt, null, null, preferedName, true) as ELContAsgnAble;
                                }
                                else
                                {
                                    newElement = dlg.SelectedTemplate.EvaluateTemplateDlg(new List<ELElement>(dlg.SelectedElements)) as ELContAsgnAble;
                                }
                                AddedElements.Add(newElement);
                                _result.Clear();
                                _result.Add(new SelectedElement(newElement));
                                FrameworkAccess.RefreshModelAdd(new ElementSet(newElement));
                                DialogResult = true;
                            }
                            catch (Exception ex)
                            {
                                Msg.Error(ex.Message);
                            }
                            finally
                            {
                                Ino.Model.EndCommandSequence();
                            }
                        }
                    }
                }
            }
        }

        private ARG_TreeArgNameAbleSelectDlgNode ArgFromInputData(ADModel adModel, NamespacePurpose purpose, List<ELElement> selIds, object pars)
        {
            ARG_TreeArgNameAbleSelectDlgNode args = null;
            var ctx = adModel.Context;
            try
            {
                switch (purpose)
                {
                    case NamespacePurpose.OpenDiagram:
                        args = PRPresContextHelper.GetOpen(ctx, null);
                        break;
                    case NamespacePurpose.SelectElement:
                        args = adModel.GetModelContentList();
                        break;
                    case NamespacePurpose.PropertyValue:
						if (pars is K_VATTR vAttr)
						{
							args = ADM2AttrModifyAbleHelper.GetModifyByM2AttrDlgMoreOhValues(ctx, ToSeqSel(selIds), vAttr);
						}
						else
						{
							var elementx = pars as MM2TypedElement;
							if (elementx != null)
							{
								args = ADM2AttrModifyAbleHelper.GetModifyByM2TypedElementDlgMoreOhValues(ctx, ToSeqSel(selIds), elementx);
							}
							else
							{
								Msg.Error("Programmierfehler: für PropertyValue muß pars K_VATTR oder MM2TypedElement sein!");
								return null;
							}
						}
                        break;
                    case NamespacePurpose.ContainerForCreate:
                        if (selIds == null || selIds.Count != 2)
                        {
                            Msg.Error("Programmierfehler: selIds müssen {MMMenuItem ADClientAble} sein!");
                            return null;
                        }
                        var pos0 = new Point();
                        var seqNew = new List<ADClientAble>() { selIds[1] as ADClientAble };
                        args = (selIds[0] as MMMenuItem).GetEvaluateTemplateContainer(seqNew, null, pos0, pos0, pos0);
                        break;
                    case NamespacePurpose.RequirementForCreate:
                        var pos1 = new Point();
                        var seqNew1 = ListUtil.Filter<ADClientAble>(selIds);
                        seqNew1.RemoveAt(0);
                        args = (selIds[0] as MMMenuItem).GetEvaluateTemplateRequirement(seqNew1, null, pos1, pos1, pos1);
                        break;
                    case NamespacePurpose.ContainerFromList:
                        args = ADM2AttrModifyAbleHelper.GetAsTree(ctx, ListUtil.Filter<ADClientAble>(selIds), (string)pars, false, false, true);
                        break;
                    case NamespacePurpose.AddToDiagram:
                        var menu = pars as MMMenuItem;
                        var seqNew2 = new List<ADClientAble>();
                        if (menu != null)
                        {
                            args = menu.GetEvaluateAddNode(ListUtil.Filter<ADClientAble>(selIds), seqNew2, new Point(), new Point(), new Point());
                        }
                        break;
                    case NamespacePurpose.TemplateBindingActualParameter:
                        args = (selIds[0] as CLTemplateBinding).GetTemplateBindParameterValues(pars as CLTemplateParameter);
                        break;
                    case NamespacePurpose.ViewsForAttributes:
                        args = IMFeatureHelper.GetPropageteToViews(ctx, selIds);
                        break;
                    case NamespacePurpose.ViewComplete:
                        if (selIds == null || selIds.Count == 0 || !(selIds[0] is ERView || selIds[0] is DBView))
                        {
                            Msg.Error("Programmierfehler: selIds müssen angegeben und ERView oder DBView sein!");
                            return null;
                        }
                        if (selIds[0] is ERView)
                        {
                            args = ERViewHelper.GetViewCompletion(ctx, selIds);
                        }
                        else
                        {
                            args = DBViewHelper.GetViewCompletion(ctx, selIds);
                        }
                        break;
                    case NamespacePurpose.TargetDBModel:
                        {
                            var t = ((bool, string))pars;
                            var allIds = t.Item1;
                            var filter = t.Item2;
                            args = MMTypeSystemHelper.GetMappingTargetPackage(ctx, allIds, filter);
                        }
                        break;
                    case NamespacePurpose.TargetDBSchema:
                        {
                            var t = ((string, List<MMStereotype>))pars;
                            var mNameSchemaPackage = t.Item1;
                            var typeNames = t.Item2;
                            args = MMTypeSystemHelper.GetMappingTargetDBSchema(ctx, mNameSchemaPackage, typeNames);
                        }
                        break;
                    case NamespacePurpose.TargetPackage:
                        {
                            var t = ((bool, string))pars;
                            var filter = t.Item2;
                            var allItems = adModel.GetOwnedElementTransitiveDownExcludeProfiles<MEHierarchyAble>()
                                .OfType<MEStereotypeAble>()
                                .Where(x => string.Equals(x.Stereotype.Name, filter))
                                .ToList<ADClientAble>();
                            args = ADM2AttrModifyAbleHelper.GetAsTree(ctx, allItems);
                        }
                        break;
                    default:
                        DialogResult = false;
                        Msg.Error("Unerwarteter Purpose '" + purpose.ToString() + "'.");
                        break;
                }
            }
            catch (Exception ex)
            {
                Msg.Error(ex.Message);
                return null;
            }
            return args;
        }

        private static List<ADM2AttrModifyAble> ToSeqSel(List<ELElement> selIds)
        {
            return ListUtil.Filter<ADM2AttrModifyAble>(selIds);
        }

        private void oSetForceFocus(SelectElementControlArea area)
        {
            ForceFocus = new SelectElementControlForced(area);
        }

        private HashSet<ELElement> _AddedElements = new HashSet<ELElement>();

		private bool CheckIfOnlyHierarchyAbleTypes(IClientTreeNode<ARG_NameAbleSelectDlgNode> node)
        {
            bool result = true;
            if (node.Value.IsSelectAble)
            {
                result = node.Value.Oh is MEHierarchyAble;
            }
            foreach(var child in node.Sons)
            {
                result = result && CheckIfOnlyHierarchyAbleTypes(child);
            }
            return result;
        }

        private bool CheckIfOnlyHierarchyAbleTypes(List<ADClientAble> allItems)
        {
            if (allItems == null || allItems.Count == 0)
                return false;
            foreach (var item in allItems)
            {
                if (!(item is MEHierarchyAble))
                {
                    return false;
                }
            }
            return true;
        }

		private ELElement getSelectedElement()
		{
			if (!DialogResult || Result.Count == 0) return null;
			return Result[0].Element;
		}

		private string getSelectedName()
		{
			if (!DialogResult || Result.Count == 0) return null;
			return Result[0].SelectedName;
		}

		private string getSelectedNamespace()
		{
			if (!DialogResult || Result.Count == 0) return null;
			return Result[0].SelectedNamespace;
		}

		private string getSelectedMetaname()
		{
			if (!DialogResult || Result.Count == 0) return null;
			return Result[0].SelectedMetaname;
		}

		private string getSelectedBitmap()
		{
			if (!DialogResult || Result.Count == 0) return null;
			return Result[0].SelectedBitmap;
		}

		private List<ELElement> getSelectedElements()
		{
			var elements = new List<ELElement>();
			if (DialogResult)
			{
				foreach (var result in Result)
				{
					elements.Add(result.Element);
				}
			}
			return elements;
		}
		private List<ELElement> getSelectedPath()
		{
			var elements = new List<ELElement>();
			if (DialogResult)
			{
				elements = _path;
			}

			return elements;
		}

		private List<string> getSelectedNames()
		{
			var names = new List<string>();
			if (DialogResult)
			{
				foreach (var result in Result)
				{
					names.Add(result.SelectedName);
				}
			}
			return names;
		}

		private List<string> getSelectedNamespaces()
		{
			var namespaces = new List<string>();
			if (DialogResult)
			{
				foreach (var result in Result)
				{
					namespaces.Add(result.SelectedNamespace);
				}
			}
			return namespaces;
		}

		private List<string> getSelectedBitmaps()
		{
			var bitmaps = new List<string>();
			if (DialogResult)
			{
				foreach (var result in Result)
				{
					bitmaps.Add(result.SelectedBitmap);
				}
			}
			return bitmaps;
		}

		private List<string> getSelectedMetanames()
		{
			var metaNames = new List<string>();
			if (DialogResult)
			{
				foreach (var result in Result)
				{
					metaNames.Add(result.SelectedMetaname);
				}
			}
			return metaNames;
		}

		private readonly List<SelectedElement> _result = new List<SelectedElement>();
		private List<ELElement> _path = new List<ELElement>();
		private bool _DialogResult;
		private SelectElementControlForced _ForceFocus;
        private SelectElementControlForced _InitialSelection;
		private HashSet<ADClientAble> _InitialChecked;
		private bool _ShowInTaskBar;
		private static WindowConfig _singleDlgConfig;
		private static WindowConfig _elementsDlgConfig;
		private static WindowConfig _multiElDlgConfig;
		private static WindowConfig _multiElListDlgConfig;
		private static WindowConfig _multiElListCanAddDlgConfig;
	}
}
