using System.Collections.Generic;
using RenmeNia.Dialog.Public.Login.ModelData;
using RenmeNia.Nls;
using RenmeNia.Windows.Controls.TreeGrid;
using RenmeNia.Windows.Controls.TreeGrid.Handler;
using NlsName = RenmeNia.Nls.NlsName;

namespace RenmeNia.Dialog.Public.Login
{
    /// <summary>
    /// Sort the PrivateCloud nodes inside the StartModelDialog
    /// </summary>
    internal class PrivateCloudSorter : TreeGridDefaultSortHandler
    {
        private readonly TreeGridColumn _nameCol;
        private readonly bool _showPrivateModels;
        /// <summary>
        /// Compared with Equals against repository node names, so a node is pinned first only when
        /// its name matches this localized text exactly.
        /// </summary>
        private readonly string MODELFILENAME = NlsName.ModelFiles;

        #region Public methods
        /// <summary>
        /// Initializiert den PrivateCloudSorter
        /// </summary>
        /// <param name="nameCol">The column name</param>
        /// <param name="showPrivateModels"> preferLocal </param>
        internal PrivateCloudSorter(TreeGridColumn nameCol, bool showPrivateModels = false)
        {
            _nameCol = nameCol;
            _showPrivateModels = showPrivateModels;
        }

        /// <summary>
        /// Sort priority list as read from the configuration.
        /// </summary>
        /// <param name="sortPriority">the initial sort priority.</param>
        /// <returns>the sort priority to use.</returns>
        public override List<TreeGridColumn> Init(List<TreeGridColumn> sortPriority)
        {
            // Appends the name column only when the configured priority lacks it, so it acts as
            // the last tie-breaker and is never listed twice.
            var add = true;
            foreach (var treeGridColumn in sortPriority)
            {
                if (Equals(treeGridColumn, _nameCol))
                    add = false;
            }
            if (add)
                sortPriority.Add(_nameCol);

            return base.Init(sortPriority);
        }

        /// <summary>
        /// Checks wether x is Greater or equal to y.
        /// </summary>
        /// <param name="x">The first column.</param>
        /// <param name="y">The second column.</param>
        /// <param name="col">The sorting column object.</param>
        /// <returns>If from a sorting perspective x is greater that y (result > 0) or not.<br /></returns>
        /// <remarks>Support is given via the constructor. Ascending / Descending state is handled outside</remarks>
        protected override int Compare(object x, object y, TreeGridColumn col)
        {
            // Pinning applies only when private models are shown and the name column is being
            // sorted; every other case keeps the default order.
            if (!_showPrivateModels || !Equals(col, _nameCol))
                return base.Compare(x, y, col); // default for all records of the list
            // Both arguments are cast to TreeGridNode, so this handler must only be given tree
            // grid nodes.
            var data2 = ((TreeGridNode) y).Data;
            var data = ((TreeGridNode) x).Data;
            // x is checked before y; when both are the model-files node the result is 0.
            if (data is StartModelTreeDataRepository)
            {
                var name = ((StartModelTreeDataRepository) data).Name;
                if (Equals(MODELFILENAME, name))
                    return data2 is StartModelTreeDataRepository && Equals(MODELFILENAME, ((StartModelTreeDataRepository) data2).Name)
                        ? 0
                        : -1; // return smaller than y so we can show this as first node when sorting
            }
            // Returning 1 places x after the model-files node. Ascending or descending order is
            // applied outside this method, per the remarks.
            if (data2 is StartModelTreeDataRepository)
            {
                var name = ((StartModelTreeDataRepository) data2).Name;
                if (Equals(MODELFILENAME, name))
                    return 1; // return greater than x so we can show this as first node when sorting
            }
            return base.Compare(x, y, col); // default for all records of the list
        }
        #endregion
    }
}
