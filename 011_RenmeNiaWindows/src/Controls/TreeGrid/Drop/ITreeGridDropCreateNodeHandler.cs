/*
 * Builds the list of virtual rows shown for a drop control.
 */
using System.Collections.Generic;

namespace RenmeNia.Windows.Controls.TreeGrid.Drop {
    public interface ITreeGridDropCreateNodeHandler {
        List<TreeGridDropVirtualRow> CreateRows(ITreeGridDropControl dropControl);
    }
}
