/*
 * WPF user control whose constructor only loads the layout defined in its XAML markup.
 */
namespace SOLNONEX.Office.IR4W.UserControls {
    
    
    /// <summary>
    /// RequirementsRecognition
    /// </summary>
    public partial class RequirementsRecognition : System.Windows.Controls.UserControl {
        
        public RequirementsRecognition() {
            // Loads the XAML layout; named child elements stay null until this runs.
            InitializeComponent();
        }
    }
}
