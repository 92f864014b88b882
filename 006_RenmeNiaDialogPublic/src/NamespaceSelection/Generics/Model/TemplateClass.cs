using System.Collections.ObjectModel;
using System.CodeDom.Compiler;
using RenmeNia.API.icw2class;
using System.Collections.Generic;
using RenmeNia.ApplicationFramework.Public;
using System;

namespace RenmeNia.Dialog.Public.NamespaceSelection.Generics.Model
{
    public class TemplateClass
    {
        private CLTemplateAbleElement _SelectedMappingClass;

        internal virtual ObservableCollection<GenericsExpressionElement> ExpressionList { get; set; } = new ObservableCollection<GenericsExpressionElement>();
        private readonly CLTemplateAbleElement _mapClass;

        private readonly Dictionary<CLTemplateAbleElement, ARG_TemplateParameterList> _templateParameterList = new Dictionary<CLTemplateAbleElement, ARG_TemplateParameterList>();

        internal TemplateClass(CLTemplateAbleElement mapClass)
        {
            this._mapClass = mapClass;
            ExpressionList = new ObservableCollection<GenericsExpressionElement>();
            if (_mapClass == null)
            {
                return;
            }
            ARG_TemplateParameterList tempPars = _mapClass.GetTemplateParameter();
            _templateParameterList.Add(_mapClass, tempPars);
            InsertParameter(0, tempPars, null, null);
            this.ExpressionList[0].CanChange = false;
        }

        internal virtual CLTemplateAbleElement SelectedMappingClass
        {
            get
            {
                return this._SelectedMappingClass;
            }
            set
            {
                this._SelectedMappingClass = value;
            }
        }

        private GenericsExpressionElement InsertParameter(int pos, ARG_TemplateParameterList arg, CLTemplateParameter parameter, GenericsExpressionElement parent)
        {
            GenericsExpressionElement genericsExpression = new GenericsExpressionElement(arg.StrTmpl, arg.OhTmpl, parameter, parent);
            this.ExpressionList.Insert(pos++, genericsExpression);
            if (arg.SeqPar.Count > default(int))
            {
                this.ExpressionList.Insert(pos++, new GenericsExpressionElement("<", genericsExpression));

                for (int i = default(int); i < arg.SeqPar.Count; ++i)
                {
                    GenericsExpressionElement son = new GenericsExpressionElement(arg.SeqParName[i], arg.SeqPar[i], genericsExpression);
                    this.ExpressionList.Insert(pos++, son);
                    genericsExpression.Sons.Add(son);
                    if (i < arg.SeqPar.Count - 1)
                    {
                        this.ExpressionList.Insert(pos++, new GenericsExpressionElement(",", genericsExpression));
                    }
                }
                this.ExpressionList.Insert(pos, new GenericsExpressionElement(">", genericsExpression));
            }

            return genericsExpression;
        }

        private void oReplaceParameter(int selectedParameterPosition, CLTemplateAbleElement newType, GenericsExpressionElement selectedParameter)
        { ARG_TemplateParameterList tempPars; if (!(this._templateParameterList.TryGetValue(newType, out tempPars))) { tempPars = newType.GetTemplateParameter(); _templateParameterList.Add(newType, tempPars); }

            var selectedParameterID = selectedParameter.ParameterID;
            var parent = selectedParameter.Parent;

            var numRemove = this.CountRemoveElements(selectedParameter, default(int));
            for (int i = default(int); i < numRemove; i++)
            {
                this.ExpressionList.RemoveAt(selectedParameterPosition);
            }
            GenericsExpressionElement genericsExpression = this.InsertParameter(selectedParameterPosition, tempPars, selectedParameterID, parent);
            foreach (GenericsExpressionElement son in parent.Sons)
            {
                if (Equals(son.ParameterID, genericsExpression.ParameterID))
                {
                    int parPos = parent.Sons.IndexOf(son);
                    parent.Sons.RemoveAt(parPos);
                    parent.Sons.Insert(parPos, genericsExpression);
                    break;
                }
            }
        }

        [GeneratedCode("Innovator", "10.1"), System.Diagnostics.DebuggerNonUserCode]
        internal virtual void ReplaceParameter(int index, CLTemplateAbleElement newType, GenericsExpressionElement selectedParameter)
        { this.oReplaceParameter(index, newType, selectedParameter); }

        private int CountRemoveElements(GenericsExpressionElement selectedParameter, int currentNumber)
        {
            ++currentNumber;
            if (selectedParameter.NumberOfChildren > 0)
            {
                currentNumber += 2;
                currentNumber += selectedParameter.NumberOfChildren - 1;
                foreach (var son in selectedParameter.Sons)
                {
                    currentNumber = this.CountRemoveElements(son, currentNumber);
                }
            }
            return currentNumber;
        }

        private void oSendToServer()
        { List<ARG_TemplateBoundParameter> arg = this.FillArg(ExpressionList[0].Sons); this.SelectedMappingClass = CLTemplateAbleElementHelper.CreateTemplateBoundElement(ApplicationFramework.Public.Ino.Model, _mapClass, arg); }
        [GeneratedCode("Innovator", "10.1"), System.Diagnostics.DebuggerNonUserCode]
        internal virtual void SendToServer()
        { this.oSendToServer(); }

        private List<ARG_TemplateBoundParameter> FillArg(List<GenericsExpressionElement> sons)
        {
            List<ARG_TemplateBoundParameter> arg = new List<ARG_TemplateBoundParameter>();
            foreach (var son in sons)
            {
                arg.Add(new ARG_TemplateBoundParameter(son.ParameterID, (CLTemplateParameterAbleElement)son.ID, son.NumberOfChildren > 0 ? this.FillArg(son.Sons) : new List<ARG_TemplateBoundParameter>()));
            }
            return arg;
        }
    }
}
