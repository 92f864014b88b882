namespace SOLNONEX.Office.IR4W
{
    using System.Collections.Generic;

    /// <summary>
    /// The designer half of the ribbon that InnoreqRibbon.InitializeComponent.cs does not hold: its constructor,
    /// control fields and container.
    /// </summary>
    public partial class InnoreqRibbon
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private object _missing = System.Type.Missing;

        /// <summary>
        /// The add-in, under the name the ribbon's methods call it by.
        /// </summary>
        private static ThisAddIn ThisAddIn => Globals.ThisAddIn;

        public InnoreqRibbon()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.InnoreqRibbon_Load);
        }

        /// <summary>
        /// Once the host shows the ribbon: texts in the user's language, the default state, and the
        /// handler that follows the active document.
        /// </summary>
        private void InnoreqRibbon_Load(object sender, Microsoft.Office.Tools.Ribbon.RibbonUIEventArgs e)
        {
            InternationalizeRibbon();
            ResetRibbon();
            Globals.ThisAddIn.Application.DocumentChange += new Microsoft.Office.Interop.Word.ApplicationEvents4_DocumentChangeEventHandler(this.Application_DocumentChange);
            _documentShown = Globals.ThisAddIn.Application.Documents.Count > 0 ? Globals.ThisAddIn.Application.ActiveDocument : null;
        }

        internal Microsoft.Office.Tools.Ribbon.RibbonTab tabFeatures;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup groupEinfügen;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator2;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup groupBearbeiten;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator3;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup groupModell;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup groupKonfigurieren;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group1;
        internal Microsoft.Office.Tools.Ribbon.RibbonLabel label1;
        internal Microsoft.Office.Tools.Ribbon.RibbonLabel label2;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group2;
        internal Microsoft.Office.Tools.Ribbon.RibbonComboBox comboBoxRibbonNewReqTemplate;
        internal Microsoft.Office.Tools.Ribbon.RibbonToggleButton buttonAsName;
        internal Microsoft.Office.Tools.Ribbon.RibbonToggleButton buttonAsText;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonRibbonNewReqBrotherAfter;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonRibbonNewReqBrotherBefore;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonRibbonNewReqChild;
        internal Microsoft.Office.Tools.Ribbon.RibbonComboBox comboBoxRibbonTemplate;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonRibbonArrangeByTitle;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonRibbonConvertOffline;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonRibbonDeleteRequirement;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonRibbonSynchronizeRequirements;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonAnchor;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonRibbonRefreshStatus;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonRibbonCreateTemplate;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonRibbonEditTemplate;

        private partial class UuidOrderComparer
        {
            /// <summary>
            /// The UUIDs in the order the nodes are sorted by.
            /// </summary>
            private readonly List<string> sortedL;
        }
    }
}
