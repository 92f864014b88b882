/*
 * Template description for new elements that mixes settable data (name, stereotype UUID, supported
 * stereotypes, image name, template flag) with WPF display values (brush, font weight, image
 * source, margin) that only have getters. IsTemplateUnderType tests it against another template.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace SOLNONEX.Office.Shared.Interfaces
{
    public interface INewElementTemplateClass
    {
        List<string> AllSupportedStereotypes { get; set; }
        Brush BackgroundColor { get; }
        FontWeight Bold { get; }
        ImageSource Image { get; }
        string ImageName { get; set; }
        bool IsTemplate { get; set; }
        bool IsTemplateUnderType(INewElementTemplateClass template);
        bool IsTemplateValid { get; }
        Thickness Margin { get; }
        string Name { get; set; }
        string StereotypeUuid { get; set; }
    }
}
