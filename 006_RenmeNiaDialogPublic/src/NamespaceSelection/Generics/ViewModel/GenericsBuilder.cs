using System.Collections.Generic;
using System.Collections.ObjectModel;
using RenmeNia.API.icw2class;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.Dialog.Public.NamespaceSelection.Generics.Model;

namespace RenmeNia.Dialog.Public.NamespaceSelection.Generics.ViewModel
{
    public class GenericsBuilder
    {
        private readonly TemplateClass _model;
        private readonly SelectElementControl _nmspControl;
        private GenericsExpressionElement _SelectedParameter;

        private ObservableCollection<GenericsExpressionElement> getExpressionList()
        {
            if (_model != null)
            {
                return _model.ExpressionList;
            }
            return null;
        }

        public virtual ObservableCollection<GenericsExpressionElement> ExpressionList
        {
            get
            {
                return this.getExpressionList();
            }
        }

        internal virtual GenericsExpressionElement SelectedParameter
        {
            get
            {
                return this._SelectedParameter;
            }
            set
            {
                this._SelectedParameter = value;
            }
        }

        private CLTemplateAbleElement getSelectedMappingClass()
        {
            if (_model != null)
            {
                return _model.SelectedMappingClass;
            }
            return null;
        }

        internal virtual CLTemplateAbleElement SelectedMappingClass
        {
            get
            {
                return this.getSelectedMappingClass();
            }
        }

        private int getParameterCount()
        {
            int parCnt = 0;
            for (int i = 0; i < ExpressionList.Count; i++)
            {
                if (ExpressionList[i].CanChange)
                {
                    parCnt++;
                }
            }
            return parCnt;
        }

        internal virtual int ParameterCount
        {
            get
            {
                return this.getParameterCount();
            }
        }

        public GenericsBuilder(CLTemplateAbleElement mapClass, SelectElementControl nmspControl)
        {
            _model = new TemplateClass(mapClass);
            _nmspControl = nmspControl;
        }

        private int oGetFirstSelectableIndex() { for (int cnt = 0; cnt < ExpressionList.Count; cnt++) { if (ExpressionList[cnt].CanChange) { return cnt; } } return 0; }
        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1"), System.Diagnostics.DebuggerNonUserCode]
        internal virtual int GetFirstSelectableIndex() { return this.oGetFirstSelectableIndex(); }

        private int oGetNextSelectableIndex(int start) { for (int i = start + 1; i < ExpressionList.Count; i++) { if (ExpressionList[i].CanChange) { return i; } } return start; }
        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1"), System.Diagnostics.DebuggerNonUserCode]
        internal virtual int GetNextSelectableIndex(int start) { return this.oGetNextSelectableIndex(start); }

        private void oLoadNamespaceContent() { ARG_TreeArgNameAbleSelectDlgNode plugInfo = ADM2AttrModifyAbleHelper.GetModifyByM2AttrDlgMoreOhValues(ApplicationFramework.Public.Ino.Model, new List<ADM2AttrModifyAble>() { _SelectedParameter.ParameterID }, K_VATTR.ATTR_SELECT_TADCLASS_IF); plugInfo.OhTreePos = null; plugInfo.SeqOhInit.Clear(); _nmspControl.Init(plugInfo, null, new PurposeNamespacePurpose(NamespacePurpose.PropertyValue), null, true, true, true, true); }
        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1"), System.Diagnostics.DebuggerNonUserCode]
        internal virtual void LoadNamespaceContent() { this.oLoadNamespaceContent(); }

        private void oReplaceParameter(int pos) { if (_nmspControl.SelectedElements.Count == 1) { _model.ReplaceParameter(pos, (CLTemplateAbleElement)_nmspControl.SelectedElements[0].Element, ExpressionList[pos]); } }
        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1"), System.Diagnostics.DebuggerNonUserCode]
        internal virtual void ReplaceParameter(int pos) { this.oReplaceParameter(pos); }

        private void oSendToServer() { _model.SendToServer(); }
        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1"), System.Diagnostics.DebuggerNonUserCode]
        internal virtual void SendToServer() { this.oSendToServer(); }
    }
}
