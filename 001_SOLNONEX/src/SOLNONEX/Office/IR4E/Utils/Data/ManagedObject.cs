namespace SOLNONEX.Office.IR4E.Utils.Data
{
    using System.Collections.Generic;
    
    using SOLNONEX.Office.IR4E.Utils.Helpers;
    using SOLNONEX.Office.Shared.Interfaces;
    using SOLNONEX.Office.Shared.Interfaces.BaseInterfaces;
    using SOLNONEX.Office.Shared.Interfaces.ExcelInterfaces;

    using Range = Microsoft.Office.Interop.Excel.Range;

    /// <summary>
    /// Represents a managed object </summary>    
    public class ManagedObject : BaseObject, IRequirement
    {
        private readonly string _stereotypeUuid;
        private IAnchor _anchor;

        /// <summary>
        /// Initializes a new instance of the <see cref="ManagedObject" /> class.
        /// </summary>
        public ManagedObject(string uuid, string buildingBlockTemplate, string stereoUuid, Range rangeStart, Range rangeEnd, IAnchor anchor)
        {
            this.UUID = uuid;
            this.Template = buildingBlockTemplate;
            this.RangeStart = rangeStart;
            this.RangeEnd = rangeEnd;
            this._stereotypeUuid = stereoUuid;
            this._anchor = anchor;
            this.Cells = new List<ManagedObjectCell>();
        }

        /// <summary>
        /// Gets the row start.</summary>
        public int RowStart
        {
            get
            {
                // The RowStart, RowEnd, ColStart and ColEnd properties are read through COM on
                // every access, so they follow the sheet if rows are moved.
                return ExcelCOMMethods.Instance.GetRange(this.RangeStart, 1, 1).Row;
            }
        }

        /// <summary>
        /// Gets the row end.</summary>
        public int RowEnd
        {
            get
            {
                // The end row is offset from RangeStart by its own row count. RangeEnd is not used
                // here.
                return ExcelCOMMethods.Instance.GetRange(this.RangeStart, 1 + ExcelCOMMethods.Instance.GetRowsCount(this.RangeStart), 1).Row;
            }
        }

        /// <summary>
        /// Gets the col start.</summary>
        public int ColStart
        {
            get
            {
                return ExcelCOMMethods.Instance.GetRange(this.RangeStart, 1, 1).Column;
            }
        }

        /// <summary>
        /// Gets the col end.</summary>
        public int ColEnd
        {
            get
            {
                // Unlike RowEnd, the column offset counts the columns of RangeEnd but is applied
                // to RangeStart.
                return ExcelCOMMethods.Instance.GetRange(this.RangeStart, 1, 1 + ExcelCOMMethods.Instance.GetColumnsCount(this.RangeEnd)).Column;
            }
        }

        /// <summary>
        /// Gets or sets the template.</summary>
        public string Template { get; set; }

        /// <summary>
        /// Gets the stereotype uuid.</summary>
        public string StereotypeUuid
        {
            get { return this._stereotypeUuid; }
        }

        /// <summary>
        /// Gets or sets the anchor.</summary>
        public IAnchor Anchor
        {
            get { return this._anchor; }

            set
            {
                if (this._anchor != value)
                {
                    this._anchor = value;
                }
            }
        }

        /// <summary>
        /// Gets the anchors model.</summary>
        /// <value>The anchors model.</value>
        public IModel AnchorsModel
        {
            get
            {
                // Null when no anchor is attached.
                return this.Anchor != null ? this.Anchor.Model : null;
            }
        }

        /// <summary>
        /// Gets or sets the type of the item.</summary>
        public override ObjectType ItemType
        {
            get { return ObjectType.ManagedObject; }
        }
    }
}
