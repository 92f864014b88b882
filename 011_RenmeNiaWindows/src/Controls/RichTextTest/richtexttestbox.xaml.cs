/*
 * Shows a window hosting one RichTextBox with spell checking on, accepting both pre- and
 * post-reform spellings, placed into the XAML's uxBorder element.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace RenmeNia.Windows.Controls.RichTextTest
{
    /// <summary>
    /// Interaction logic for RichTextTestBox.xaml
    /// </summary>
    public partial class RichTextTestBox : Window
    {
        public RichTextTestBox()
        {
            InitializeComponent();

            // The IETF tag of this culture sets the box's language, and with it the spelling
            // dictionary used.
            var uiCulture = new CultureInfo("en-US");
            var defaultRTB = new RichTextBox
            {
                SpellCheck =
                {
                    SpellingReform = SpellingReform.PreAndPostreform,
                    IsEnabled = true,
                },
                Language = XmlLanguage.GetLanguage(uiCulture.IetfLanguageTag)
            };

            uxBorder.Child = defaultRTB;
            
        }
    }
}
