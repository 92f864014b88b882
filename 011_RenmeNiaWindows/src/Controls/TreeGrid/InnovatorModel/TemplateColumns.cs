/*
 * Presents a TreeGrid's own column collection as a typed list of TreeGridTemplateColumn. It holds
 * no columns itself: every member forwards to Tree.Columns through one of three interface views.
 * Reads narrow each column with a soft cast, while writes pass items straight through. Tree must
 * be assigned first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace RenmeNia.Windows.Controls.TreeGrid.InnovatorModel
{
	/// <summary>
	/// A collection that represents all the columns in a TreeGrid.
	/// </summary>
	public class TemplateColumns : IList<TreeGridTemplateColumn>, IList, IReadOnlyList<TreeGridTemplateColumn>, INotifyPropertyChanged
	{
		/// <summary>
		/// Each view re-reads Tree.Columns on every call, so a null Tree raises
		/// NullReferenceException from any member.
		/// </summary>
		private IList AsIList { get { return Tree.Columns; } }
		private ICollection AsICollection { get { return Tree.Columns; } }
		private ICollection<TreeGridColumn> AsICollectionTyped { get { return Tree.Columns; } }

		#region ICollection

		#region Untyped

		int IList.Add(object value)
		{
			// A value that is not a TreeGridColumn becomes null through the soft cast before it is
			// added.
			return AsIList.Add(value as TreeGridColumn);
		}

		bool IList.Contains(object value)
		{
			return AsIList.Contains(value);
		}

		public void Clear()
		{
			AsIList.Clear();
		}

		int IList.IndexOf(object value)
		{
			return AsIList.IndexOf(value);
		}

		void IList.Insert(int index, object value)
		{
			AsIList.Insert(index, value);
		}

		void IList.Remove(object value)
		{
			AsIList.Remove(value);
		}

		public bool Contains(TreeGridTemplateColumn item)
		{
			return AsIList.Contains(item);
		}

		public void CopyTo(TreeGridTemplateColumn[] array, int arrayIndex)
		{
			// The columns go into a temporary base-typed array first. Each is then narrowed with
			// as, so a column that is not a template column lands as null. With 3 columns and
			// arrayIndex 2, slots 2 to 4 are filled.
			var columns = new TreeGridColumn[AsICollectionTyped.Count];
			AsICollectionTyped.CopyTo(columns, 0);
			foreach (var item in columns)
			{
				array[arrayIndex] = item as TreeGridTemplateColumn;
				arrayIndex++;
			}
		}
		public bool Remove(TreeGridTemplateColumn item)
		{
			return AsICollectionTyped.Remove(item);
		}
		void ICollection<TreeGridTemplateColumn>.Add(TreeGridTemplateColumn item)
		{
			AsICollectionTyped.Add(item);
		}

		#endregion

		#region All

		public void CopyTo(Array array, int index)
		{
			// Unlike the typed overload, items are stored as the base column type without
			// narrowing.
			var columns = new TreeGridColumn[AsICollection.Count];
			AsICollection.CopyTo(columns, 0);
			foreach (var item in columns)
			{
				array.SetValue(item, index);
				index++;
			}
		}
		public int Count { get { return AsIList.Count; } }
		object ICollection.SyncRoot { get { return AsICollection.SyncRoot; } }
		bool ICollection.IsSynchronized { get { return AsICollection.IsSynchronized; } }
		public bool IsReadOnly { get { return AsIList.IsReadOnly; } }

		#endregion

		#endregion

		#region IList

		#region Untyped

		object IList.this[int index]
		{
			// A column that is not a template column reads as null here.
			get { return AsIList[index] as TreeGridTemplateColumn; }
			set { AsIList[index] = value as TreeGridTemplateColumn; }
		}
		public int IndexOf(TreeGridTemplateColumn item)
		{
			return AsIList.IndexOf(item);
		}

		public void Insert(int index, TreeGridTemplateColumn item)
		{
			AsIList.Insert(index, item);
		}

		public void RemoveAt(int index)
		{
			AsIList.RemoveAt(index);
		}

		#endregion

		public IEnumerator<TreeGridTemplateColumn> GetEnumerator()
		{
			// Unlike the indexers, Cast throws InvalidCastException on reaching a column that is
			// not a TreeGridTemplateColumn.
			return ((IEnumerable)Tree.Columns).Cast<TreeGridTemplateColumn>().GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		#endregion

		#region All

		public TreeGridTemplateColumn this[int index] { get { return AsIList[index] as TreeGridTemplateColumn; } set { AsIList[index] = value; } }
		public event PropertyChangedEventHandler PropertyChanged;
		public bool IsFixedSize { get { return AsIList.IsFixedSize; } }
		/// <summary>
		/// Only code in the same assembly can attach the grid whose columns this wraps.
		/// </summary>
		public TreeGrid Tree { get; internal set; }
		#endregion
	}
}
