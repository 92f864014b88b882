/*
 * Adapts the new-element template to resolve element images through the shared ImageProvider,
 * passing no tab element; both constructors defer entirely to the base template.
 */
using System.Drawing;

using SOLNONEX.Office.ApplicationController.Classes;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Controls.NewElement;
using RenmeNia.API.icw2meta;

namespace SOLNONEX.Office.IR4W.Utils.Conversion
{
    public class NewElementWordTemplateClass : NewElementTemplateClass
    {
        public NewElementWordTemplateClass(TypeInterpreter type)
            : base(type)
        {
        }

        public NewElementWordTemplateClass(string name, string stereotype)
            : base(name, stereotype)
        {
        }

        protected override Bitmap GetCorrespondingBitmap(string imageName)
        {
           // The cast gives null a static type, which decides which GetImage overload this call
           // binds to.
           return ImageProvider.Instance.GetImage(imageName, (ARG_TabElement)null);
        }
    }
}
