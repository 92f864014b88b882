/*
 * Holds an anchor on an Excel sheet, with its start, end and optional table range, the
 * requirements placed under it and the model it belongs to. FirstItem walks the model's tree below
 * this anchor's root and returns the first node that ItemsUnder also lists.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using SOLNONEX.Office.IR4E.Utils.Helpers;
using SOLNONEX.Office.Shared.Interfaces;
using SOLNONEX.Office.Shared.Interfaces.ExcelInterfaces;

namespace SOLNONEX.Office.IR4E.Utils.Data
{
    public class AnchorObject :BaseObject,IAnchor
    {
        public override ObjectType ItemType => ObjectType.AnchorObject;

        public SerializableBBT BuildingBlockTemplate { get; set; }

        public List<IRequirement> ItemsUnder { get; private set; }

        public string FirstItem
        {
            get
            {
                // The root is looked up by this anchor's UUID in the logged-in model, so Model
                // must be set before FirstItem is read.
                ITableElementNode root = LoggedInModels.Instance[Model].Roots[UUID];
                if (root != null)
                {
                    // Intersect keeps the order of the sub-node list. With sub-nodes A, B, C and
                    // ItemsUnder C, B the result is B; no overlap gives null.
                    return RequirementHelper.Instance.GetAllSubNodes(root).Intersect(ItemsUnder.Select(o => o.UUID)).FirstOrDefault();
                }
                return null;
            }
        }

        public IModel Model { get; set; }

        public AnchorObject(string uuid, Range rangeStart, Range rangeEnd, IModel model, bool tableFormat,Range tableRange = null)
        {
            Model = model;
            RangeEnd = rangeEnd;
            RangeStart = rangeStart;
            UUID = uuid;
            TableFormat = tableFormat;
            ItemsUnder = new List<IRequirement>();
            TableRange = tableRange;
            Cells = new List<ManagedObjectCell>();
        }

        public bool TableFormat { get; set; }

        public Microsoft.Office.Interop.Excel.Range TableRange { get; set; }

        public override void Dispose()
        {
            // The base Dispose drops the start and end ranges. ItemsUnder, Cells and Model are
            // left as they are.
            base.Dispose();
            TableRange = null;
        }
    }
}
