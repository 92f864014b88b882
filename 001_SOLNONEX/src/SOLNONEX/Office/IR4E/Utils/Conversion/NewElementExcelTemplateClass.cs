using System.Drawing;

using SOLNONEX.Office.ApplicationController.Classes;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Controls.NewElement;
using RenmeNia.API.icw2meta;

namespace SOLNONEX.Office.IR4E.Utils.Conversion
{
    /// <summary>
    /// Excel-side template entry of the new-element window; it supplies the icons from the shared
    /// ImageProvider store and leaves the rest to the base class.
    /// </summary>
    public class NewElementExcelTemplateClass : NewElementTemplateClass
    {
        public NewElementExcelTemplateClass(TypeInterpreter type)
            : base(type)
        {
        }

        public NewElementExcelTemplateClass(string name, string stereotype)
            : base(name, stereotype)
        {
        }

        protected override Bitmap GetCorrespondingBitmap(string imageName)
        {
            return ImageProvider.Instance.GetImage(imageName, (ARG_TabElement)null);
        }
    }
}
