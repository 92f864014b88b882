namespace SOLNONEX.Office.IR4W {
    using System;
    using Microsoft.Office.Core;
    using Microsoft.Office.Tools.Ribbon;
    
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
    internal sealed class ThisRibbonCollection : Microsoft.Office.Tools.Ribbon.RibbonCollectionBase, Microsoft.Office.Tools.Ribbon.RibbonReadOnlyCollection {
        
        internal InnoreqRibbon InnoreqRibbon {
            get {
                return this.GetRibbon<InnoreqRibbon>();
            }
        }
        
        internal ThisRibbonCollection(Microsoft.Office.Tools.Ribbon.RibbonFactory factory) : base(factory) {
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
        Microsoft.Office.Tools.Ribbon.IRibbonExtension Microsoft.Office.Tools.Ribbon.RibbonReadOnlyCollection.GetRibbon(System.Type customRibbonType) {
            return base.GetRibbon(customRibbonType);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
        System.Collections.Generic.IList<Microsoft.Office.Tools.Ribbon.IRibbonExtension> Microsoft.Office.Tools.Ribbon.RibbonReadOnlyCollection.GetRibbonContextCollection(object contextWindow, System.Type customRibbonType) {
            return base.GetRibbonContextCollection(contextWindow, customRibbonType);
        }
    }
}
