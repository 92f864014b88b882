/*
 * Describes one named Excel cell tied to a property of an anchor or managed object. The
 * constructor names the range in the workbook when no name is given, maps the property name
 * through the anchor's building block template, and adds the cell to its parent's Cells list.
 */
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;
using System;
using SOLNONEX.Office.IR4E.Utils.Helpers;

namespace SOLNONEX.Office.IR4E.Utils.Data
{
    public class ManagedObjectCell
    {
        public string CellName { get; set; }

        public string PropertyName { get; set; }

        public string ObjectUuid { get; set; }

        public ManagedObjectCellType CellType { get; set; }

        public Range Range { get; set; }

        public BaseObject ParentObject { get; set; }

        public string GeneratedName { get; set; }

        public ManagedObjectCell(Microsoft.Office.Interop.Excel.Range range,string uuid, string propertyName, BaseObject mObj, string cellName="")
        {
            ObjectUuid = uuid;
            if (string.IsNullOrEmpty(cellName))
            {
                // The dashes of the GUID become underscores and an underscore is prefixed, so a
                // GUID starting 1f3c0a2e-... gives _1f3c0a2e_... and the name does not start with
                // a digit.
                var generatedName ="_" + Guid.NewGuid().ToString().Replace("-","_");

                ExcelCOMMethods.Instance.GetNames(ExcelCOMMethods.Instance.GetWorksheet(range)).Add(generatedName, range, false);
                // CellName is read back from the range, not taken from generatedName. An empty
                // result means no named range was added, so construction fails.
                var name = ComHelper.ComProperty.GetExcelCellName(range);
                if (string.IsNullOrEmpty(name))
                {
                    throw new Exception(
                        "The generated name cannot be empty or null. Worksheet didn't add a named range.");
                }
                CellName = name;
            }
            else
            {
                CellName = cellName;
            }

            if (mObj != null && !string.IsNullOrEmpty(propertyName))
            {
                AnchorObject anchorObj = null;
                // The anchor is either the object itself or a managed object's Anchor. When that
                // anchor has a template, the property name becomes the template's cell UUID.
                if (mObj is AnchorObject)
                {
                    anchorObj = (AnchorObject)mObj;
                }
                else if (mObj is ManagedObject)
                {
                    anchorObj = ((ManagedObject)mObj).Anchor as AnchorObject;
                }
                if (anchorObj != null && anchorObj.BuildingBlockTemplate != null)
                    propertyName = anchorObj.BuildingBlockTemplate.GetCellUuid(propertyName);

            }


            CellType = ManagedObjectCellType.Ignorable;
            Range = range;
            PropertyName = propertyName;
            ParentObject = mObj;
            // mObj must be non-null with an initialized Cells list, because the cell always
            // registers itself with its parent here.
            mObj.Cells.Add(this);
        }
    }
}
