/*
 * Removes a requirement's custom XML part from the active Excel workbook through a singleton
 * helper. The element overload checks for a model and a non-empty UUID, then hands off to the UUID
 * overload. That overload asks DocumentStatusRecorder for the element's XML tag and deletes a part
 * whose root element name matches it. Both overloads pass exceptions to the application log
 * instead of throwing.
 */
using SOLNONEX.Office.Shared.Controls.Synchronization;
using System;

namespace SOLNONEX.Office.IR4E.Utils.Helpers
{
    public sealed class XMLHelper
    {
        XMLHelper() { }

        public static XMLHelper Instance
        {
            get { return Nested.Instance; }
        }

        /// <summary>
        /// Holding the instance in a nested class's static field relies on the CLR's thread-safe
        /// static initialisation.
        /// </summary>
        class Nested
        {
            internal static readonly XMLHelper Instance = new XMLHelper();
        }


        public void DeleteRequirementFromXml(SOLNONEX.Office.Shared.Interfaces.ITableElement element)
        {
            if (element == null || element.Model == null)
                return;

            try
            {
                // An element with an empty UUID is skipped without touching the workbook.
                if (element != null && !string.IsNullOrEmpty(element.UUID))
                {
                    DeleteRequirementFromXml(element.UUID, element.Model);
                }
            }
            catch (Exception ex)
            {
                SOLNONEX.Office.Shared.ApplicationLog.ApplicationLogManager.ProcessError(ex, null, false);
            }
        }

        public void DeleteRequirementFromXml(string uuid, SOLNONEX.Office.Shared.Interfaces.IModel model)
        {
            try
            {
                var tag = DocumentStatusRecorder.GetElementXmlTag(uuid, model, true);
                foreach (Microsoft.Office.Core.CustomXMLPart part in ExcelCOMMethods.Instance.Application.ActiveWorkbook.CustomXMLParts)
                {
                    if (part.DocumentElement.BaseName.Equals(tag))
                    {
                        part.Delete();
                        // Only the first matching part is deleted, and enumeration of the changed
                        // collection stops here.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                SOLNONEX.Office.Shared.ApplicationLog.ApplicationLogManager.ProcessError(ex, null, false);
            }
        }
    }
}
