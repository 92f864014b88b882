namespace SOLNONEX.Office.IR4E
{
    using SOLNONEX.Office.Shared.Interfaces;

    public partial class ExcelInnovatorRibbon
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The application controller, taken when first used.
        /// </summary>
        private ApplicationController.ApplicationController _appController => ApplicationController.ApplicationController.Instance;

        /// <summary>
        /// The model whose stereotypes and elements are being reloaded.
        /// </summary>
        private IModel loggingIn;

        private object _missing = System.Type.Missing;

        public ExcelInnovatorRibbon()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
            UpdateRibbonLabels();
        }

        internal Microsoft.Office.Tools.Ribbon.RibbonTab tabInnovator4Excel;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup groupEinfügen;
        internal Microsoft.Office.Tools.Ribbon.RibbonComboBox ribbonCmbTemplates;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator1;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnBrotherAfter;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnBrotherBefore;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnChildBelow;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup groupBearbeiten;
        internal Microsoft.Office.Tools.Ribbon.RibbonComboBox ribbonCmbChangeTemplates;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup groupModell;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonRibbonSynchronizeRequirements;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonRibbonLogin;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonAnchor;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonRibbonRefreshStatus;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup groupKonfigurieren;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonRibbonCreateTemplate;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonRibbonEditTemplate;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonRibbonEinstellungen;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton button1;
        internal Microsoft.Office.Tools.Ribbon.RibbonToggleButton toggleBtnAsName;
        internal Microsoft.Office.Tools.Ribbon.RibbonToggleButton toggleBtnAsText;
    }
}
