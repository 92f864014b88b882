/*
 * Gives read-only access to the add-in's ribbons, with a typed property for the Excel ribbon. Each
 * lookup is passed to the base collection, which was built from the ribbon factory given to the
 * constructor.
 */
namespace SOLNONEX.Office.IR4E
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
    internal sealed class ThisRibbonCollection : Microsoft.Office.Tools.Ribbon.RibbonCollectionBase, Microsoft.Office.Tools.Ribbon.RibbonReadOnlyCollection
    {
        /// <summary>
        /// Looks the ribbon up by its type, ExcelInnovatorRibbon, through the base class's generic
        /// lookup.
        /// </summary>
        internal ExcelInnovatorRibbon ExcelRibbon
        {
            get
            {
                return this.GetRibbon<ExcelInnovatorRibbon>();
            }
        }
        internal ThisRibbonCollection(Microsoft.Office.Tools.Ribbon.RibbonFactory factory) : 
                base(factory)
        {
        }
        /// <summary>
        /// Explicit interface members are reachable only through a RibbonReadOnlyCollection
        /// reference, and both return the base class's results unchanged.
        /// </summary>
        Microsoft.Office.Tools.Ribbon.IRibbonExtension Microsoft.Office.Tools.Ribbon.RibbonReadOnlyCollection.GetRibbon(global::System.Type customRibbonType)
        {
            return base.GetRibbon(customRibbonType);
        }
        global::System.Collections.Generic.IList<Microsoft.Office.Tools.Ribbon.IRibbonExtension> Microsoft.Office.Tools.Ribbon.RibbonReadOnlyCollection.GetRibbonContextCollection(object contextWindow, global::System.Type customRibbonType)
        {
            return base.GetRibbonContextCollection(contextWindow, customRibbonType);
        }
    }
}
