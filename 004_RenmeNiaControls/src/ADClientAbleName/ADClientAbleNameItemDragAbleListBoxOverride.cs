/*
 * Gathers drag data from a list box's selection. Reading Elements walks ListBox.SelectedItems and
 * collects each item's RenameElement into a new ElementSet, so ListBox must be assigned before a
 * drag reads it.
 */
using RenmeNia.API.icw2meta;
using RenmeNia.Controls.ADClientAbleName;
using RenmeNia.Util.ICC;
using RenmeNia.Util.Public;
using System.Windows.Controls;

namespace RenmeNia.Controls.ADClientAbleName
{
    public class ADClientAbleNameItemDragAbleListBoxOverride : IDragAbleDataContext
    {
        private ListBox _ListBox;

        ElementSet IDragAbleDataContext.Elements
        {
            get
            {
                ElementSet a = new ElementSet();
                // foreach casts every selected item to ADClientAbleNameItem. Null elements are
                // skipped, and an element shared by several items is added once.
                foreach (ADClientAbleNameItem clientAbleName in ListBox.SelectedItems)
                {
                    if (clientAbleName.RenameElement != null && !a.Contains(clientAbleName.RenameElement))
                    {
                        a.Add(clientAbleName.RenameElement);
                    }
                }

                return a;
            }
        }

        public virtual ListBox ListBox
        {
            get
            {
                return _ListBox;
            }
            set
            {
                _ListBox = value;
            }
        }
    }
}
