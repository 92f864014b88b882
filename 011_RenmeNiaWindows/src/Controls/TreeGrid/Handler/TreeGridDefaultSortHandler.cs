using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Windows.Data;

namespace RenmeNia.Windows.Controls.TreeGrid.Handler
{
    /// <summary>
    /// Compares two nodes by the value a column shows for them: the column's SortMemberPath, else
    /// the path of a text column's binding, read on the node. Comparable values of one type compare
    /// as such, all others as text, case-insensitively; null sorts first.
    /// </summary>
    public class TreeGridDefaultSortHandler : ITreeGridSortHandler
    {
        int ITreeGridSortHandler.Compare(object x, object y, TreeGridColumn col)
        {
            return Compare(x, y, col);
        }

        protected virtual int Compare(object x, object y, TreeGridColumn col)
        {
            object vx = GetValue(x, col);
            object vy = GetValue(y, col);
            if (vx == null || vy == null)
                return vx == null ? (vy == null ? 0 : -1) : 1;
            if (vx.GetType() == vy.GetType() && vx is IComparable comparable)
                return comparable.CompareTo(vy);
            return string.Compare(vx.ToString(), vy.ToString(), true, CultureInfo.CurrentCulture);
        }

        public virtual List<TreeGridColumn> Init(List<TreeGridColumn> sortPriority)
        {
            return sortPriority;
        }

        public virtual void Reset()
        {
        }

        /// <summary>
        /// The value of the column's sort path read on the node, e.g. "Data.Name"; without a path the
        /// node's data.
        /// </summary>
        protected virtual object GetValue(object node, TreeGridColumn col)
        {
            string path = col?.SortMemberPath;
            if (string.IsNullOrEmpty(path) && col is TreeGridTextColumn textColumn)
                path = textColumn.Binding?.Path?.Path;
            if (string.IsNullOrEmpty(path))
                return (node as ITreeGridNode)?.Data;
            object value = node;
            foreach (string part in path.Split('.'))
            {
                if (value == null)
                    return null;
                PropertyInfo prop = value.GetType().GetProperty(part, BindingFlags.Public | BindingFlags.Instance);
                if (prop == null)
                    return null;
                value = prop.GetValue(value, null);
            }
            return value;
        }
    }
}
