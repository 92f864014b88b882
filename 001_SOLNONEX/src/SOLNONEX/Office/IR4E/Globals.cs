namespace SOLNONEX.Office.IR4E
{
    /// <summary>
    /// The add-in's entry points as the host sets them when it loads the add-in: the factory first,
    /// then the add-in and its ribbons.
    /// </summary>
    internal sealed partial class Globals
    {
        private static ThisAddIn _thisAddIn;
        private static Microsoft.Office.Tools.Excel.ApplicationFactory _factory;
        private static ThisRibbonCollection _ribbons;

        private Globals()
        {
        }

        internal static ThisAddIn ThisAddIn
        {
            get { return _thisAddIn; }
            set { _thisAddIn = value; }
        }

        internal static Microsoft.Office.Tools.Excel.ApplicationFactory Factory
        {
            get { return _factory; }
            set { _factory = value; }
        }

        internal static ThisRibbonCollection Ribbons
        {
            get
            {
                if (_ribbons == null)
                {
                    _ribbons = new ThisRibbonCollection(_factory.GetRibbonFactory());
                }
                return _ribbons;
            }
        }
    }
}
