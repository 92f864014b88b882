using RenmeNia.ApplicationFramework.ContentManager.Intern;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Util.Public;
using RenmeNia.Util.Url;
using System.Windows.Controls;

namespace RenmeNia.ApplicationFramework.Hint
{
    /// <summary>
    /// Control zur Anzeige eines Hinweises
    /// </summary>
    public partial class HintControl : UserControl
    {
        #region Öffentliche Eigenschaften

        /// <summary>
        /// Liefert oder setzt den anzuzeigenden Text im Hinweisfenster.
        /// </summary>
        public string HintText
        {
            set
            {
                uxHintText.Text = value;
                // An empty or null text collapses the whole container, so the panel takes up no
                // layout space when there is no hint.
                uxHintContainer.Visibility = string.IsNullOrEmpty(value) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
            }
        }

        #endregion
        #region Konstruktor

        /// <summary>
        /// Erzeugt eine neue Instanz der Klasse HintControl.
        /// </summary>
        public HintControl()
        {
            InitializeComponent();

            // The panel starts collapsed; it only becomes visible once a non-empty text is set.
            HintText = null;
        }

        #endregion
    }
}
