using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using RenmeNia.Util.Public;
using System.Windows;

namespace RenmeNia.Util.InoRef
{
    public class InoRefReference
    {
        #region Paramter

        private List<ARG_IRefViewSpecification> _SeqViewSpec = new List<ARG_IRefViewSpecification>();
        private string _Name;
        private ARG_IRefRestriction _ValRestrictOut;

        #endregion
        #region Properties

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        public string LogicName { get; set; }

        public ARG_IRefRestriction ValRestrictOut
        {
            get
            {
                return _ValRestrictOut;
            }
            set
            {
                _ValRestrictOut = value;
            }
        }
        public List<ARG_IRefViewSpecification> SeqViewSpec
        {
            get
            {
                return _SeqViewSpec;
            }
            set
            {
                _SeqViewSpec = value;
            }
        }
        #endregion

        public InoRefReference(string name)
        {
            Name = name;
        }

        [GeneratedCode("Innovator", "10.1")]
        [DebuggerNonUserCode]
        public List<ADClientAble> Execute(List<ELElement> input)
        {
            return oExecute(input);
        }

        private List<ADClientAble> oExecute(List<ELElement> input)
        {
            if(input.Count > 0)
                return ADClientAbleHelper.GetReferences(((ELObject)input[0]).Context, input, ValRestrictOut, SeqViewSpec);
            else
                return new List<ADClientAble>();
        }
    }
}
