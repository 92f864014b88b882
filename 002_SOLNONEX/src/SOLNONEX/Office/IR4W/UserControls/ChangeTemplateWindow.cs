/*
 * WPF user control that only loads its XAML-defined content; warning 1591 (missing XML docs) is
 * off for this file.
 */
#pragma warning disable 1591

namespace SOLNONEX.Office.IR4W.UserControls {
    
    
    /// <summary>
    /// ChangeTemplateWindow
    /// </summary>
    public partial class ChangeTemplateWindow : System.Windows.Controls.UserControl
    {
        
        /// <summary>
        /// ChangeTemplateWindow
        /// </summary>
        public ChangeTemplateWindow() {
            // Builds the elements declared in the XAML, which don't exist before this call.
            this.InitializeComponent();
        }
    }
}

#pragma warning restore 1591
