/*
 * Abstract base for objects tracked on a sheet, holding a UUID, the start and end Excel ranges and
 * the list of managed cells attached to the object; subclasses override ItemType and extend
 * Dispose.
 */
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using SOLNONEX.Office.IR4E.Utils.Helpers;
using SOLNONEX.Office.Shared.Interfaces.BaseInterfaces;

namespace SOLNONEX.Office.IR4E.Utils.Data
{
    public abstract class BaseObject :System.IDisposable
    {
        private string _uuid;
        private Range _rangeStart;
        private Range _rangeEnd;
        private List<ManagedObjectCell> _cells;

        public virtual string UUID
        {
            get => _uuid;
            set
            {
                // The setter stores the value only when it differs and has no other side effect,
                // so it acts as a plain assignment.
                if (_uuid != value)
                {
                    _uuid = value;
                }
            }
        }

        public virtual Range RangeStart
        {
            get => _rangeStart;
            set
            {
                if (_rangeStart != value)
                {
                    _rangeStart = value;
                }
            }
        }

        public virtual Range RangeEnd
        {
            get => _rangeEnd;
            set
            {
                if (_rangeEnd != value)
                {
                    _rangeEnd = value;
                }
            }
        }

        public virtual ObjectType ItemType => ObjectType.Undefined;

        public virtual List<ManagedObjectCell> Cells
        {
            get => _cells;
            set => _cells = value;
        }

        public virtual void Dispose()
        {
            // Dispose only drops the two range references; UUID and Cells stay set.
            RangeStart = null;
            RangeEnd = null;
        }
    }
}
