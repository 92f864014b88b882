/*
 * Holds the rows of a synchronization table as a bindable list of nodes, with a UUID-keyed
 * dictionary kept beside it for fast lookup; the add, insert, remove and clear methods update
 * both. Columns and Labels list the columns offered to bound views. They start with four computed
 * columns and grow with the cell identifiers of supported elements. Through ITypedList, each
 * column becomes a property descriptor that reads and writes a row through the node's string
 * indexer. List events are raised on the synchronization context captured at construction, when
 * there is one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;

using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.Interfaces;

namespace SOLNONEX.Office.Shared.Classes
{
	public class TableElementNodeList : BindingList<ITableElementNode>, ITypedList
	{

		protected override void OnAddingNew(AddingNewEventArgs e)
		{
			if (_ctx == null)
			{
				BaseAddingNew(e);
			}
			else
			{
				// Send runs the base handler synchronously on the captured context, so the caller
				// waits until bound views have handled the event.
				_ctx.Send(delegate { BaseAddingNew(e); }, null);
			}

		}
		private void BaseAddingNew(AddingNewEventArgs e)
		{
			base.OnAddingNew(e);
		}


		protected override void OnListChanged(ListChangedEventArgs e)
		{
			try
			{
				if (_ctx == null)
				{
					BaseListChanged(e);
				}
				else
				{
					_ctx.Send(delegate { BaseListChanged(e); }, null);
				}
			}
			catch(Exception ex)
			{
				// Notification errors are only traced; showing false keeps the message box away.
				ApplicationLogManager.AddInError_TaskPane("TableElementNodeList - OnListChange", ex, false);
			}
		}
		private void BaseListChanged(ListChangedEventArgs e)
		{
			base.OnListChanged(e);
		}

		private readonly Dictionary<String, ITableElementNode> _mGetElementsFast = new Dictionary<string, ITableElementNode>();

		public ITableElementNode this[String uUid]
		{
			get
			{
				ITableElementNode element;
				// Leaves element null for a UUID that is not indexed.
				_mGetElementsFast.TryGetValue(uUid, out element);
				return element;
			}
		}

		/// <summary>
		/// Captured on the constructing thread; when it is null, events are raised directly on the
		/// calling thread.
		/// </summary>
		private readonly SynchronizationContext _ctx = SynchronizationContext.Current;

		public List<string> Columns { get; private set; }

		public Dictionary<string, string> Labels { get; private set; }

		public TableElementNodeList()
		{
			Columns = new List<string>
					  {
						  "Icon",
						  "SyncrAction",
						  "UUID",
						  "RequirementStatus"
					  };

			Labels = new Dictionary<string, string>
					 {
						 {
							 "Icon", "Icon"
						 },
						 {
							 "SyncrAction", "Sync action"
						 },
						 {
							 "UUID", "UUID"
						 },
						 {
							 "RequirementStatus", "Status"
						 }
					 };
		}

		public void AddTableElement(ITableElementNode args)
		{
			// Nodes that exist only in the document add no columns.
			if (args.ReqStatus != RequirementStatus.OnlyInDocument)
			{
				AddColumnsAndLabels(args);
			}

			// For a UUID that is already indexed, the list is left as it is and only the
			// dictionary entry is pointed at args, so the list keeps the node added earlier.
			if (!_mGetElementsFast.ContainsKey(args.Element.UUID))
			{
				Add(args);
				_mGetElementsFast.Add(args.Element.UUID, args);
			}
			else
			{
				_mGetElementsFast[args.Element.UUID] = args;
			}
		}
		/// <summary>
		/// Changes Node UUID and updates dictionary
		/// </summary>
		/// <param name="element">TableElementNode to by changed</param>
		/// <param name="newUUID">New UUID to be set</param>
		public bool ChangeNodeUUID(ITableElementNode element, string newUUID)
		{
			if (element.Element == null)
			{
				return (false);
			}
			string oldUUID = element.Element.UUID;

			// Dictionary.Add throws if newUUID is already indexed, and by then the old entry has
			// already been removed.
			_mGetElementsFast.Remove(oldUUID);
			element.Element.UUID = newUUID;
			_mGetElementsFast.Add(newUUID, element);
			return (true);
		}
		/// <summary>
		/// Inserts an element in the given position
		/// </summary>
		public void InsertTableElement(ITableElementNode args, int atIndex, string oldUuid)
		{
			AddColumnsAndLabels(args);
			Insert(atIndex, args);

			// oldUuid lets a node replace an entry under its former UUID; adding the new UUID
			// throws if it is already present.
			if (!String.IsNullOrEmpty(oldUuid))
			{
				_mGetElementsFast.Remove(oldUuid);
			}
			_mGetElementsFast.Add(args.Element.UUID, args);

		}
		public void InsertTableElement(ITableElementNode args, ITableElementNode brother, bool insertAfter)
		{
			AddColumnsAndLabels(args);

			// IndexOf gives -1 for a brother that is not in the list. Example: a brother at 3 with
			// insertAfter gives 4; a missing brother gives 0 with insertAfter and falls back to 1
			// without it.
			int index = IndexOf(brother);
			if (insertAfter)
			{
				index = index + 1;
			}
			Insert((index != -1 ? index : 1), args);
			_mGetElementsFast.Add(args.Element.UUID, args);
		}

		private void AddColumnsAndLabels(ITableElementNode tableElementNode)
		{
			if (!tableElementNode.IsElementSupported)
			{
				return;
			}

			foreach (System.Collections.Generic.KeyValuePair<string, ITableCell> item in tableElementNode.Element.Cells)
			{
				InsertColumnsAndLabels(-1, item.Value.Identifier, item.Value.Name);
			}
		}

		public void InsertColumnsAndLabels(int position, string identifier, string name)
		{

			if (String.IsNullOrEmpty(identifier))
			{
				return;
			}

			if (Columns != null && !Columns.Contains(identifier))
			{
				// Position -1 appends, and an existing column keeps its place. A known
				// identifier's label is replaced only by a non-empty name; for example, "Prio"
				// labelled "Priority" keeps that label when name is "".
				if (position != -1)
				{
					Columns.Insert(position, identifier);
				}
				else
				{
					Columns.Add(identifier);
				}
			}

			if (Labels != null && !Labels.ContainsKey(identifier))
			{
				Labels.Add(identifier, name);
			}
			else if (Labels != null && !string.IsNullOrEmpty(name))
			{
				Labels[identifier] = name;
			}
		}

		public void RemoveColumnsAndLabels(string identifier)
		{
			if (String.IsNullOrEmpty(identifier))
			{
				return;
			}

			if (Columns != null && Columns.Contains(identifier))
			{
				Columns.Remove(identifier);
			}

			if (Labels != null && Labels.ContainsKey(identifier))
			{
				Labels.Remove(identifier);
			}
		}

		public void RemoveTableElement(ITableElementNode element)
		{
			Remove(element);

			if (element.Parent != null && element.Parent.Sons.Contains(element))
			{
				(element.Parent.Sons).Remove(element);
			}
			_mGetElementsFast.Remove(element.Element.UUID);
		}
		public void RemoveTableElement(string uUid)
		{
			ITableElementNode element;
			_mGetElementsFast.TryGetValue(uUid, out element);

			// An unknown UUID leaves everything unchanged.
			if (element != null)
			{
				_mGetElementsFast.Remove(uUid);
				if (element.Parent != null && (element.Parent.Sons).Count > 0)
				{
					(element.Parent.Sons).Remove(element);
				}
				Remove(element as TableElementNode);
			}
		}

		public void ClearTableElement()
		{
			Clear();
			_mGetElementsFast.Clear();
		}

		public List<ITableElementNode> GetITableElementNodes(List<string> uuids)
		{
			var result = new List<ITableElementNode>();
			// Unknown UUIDs add null entries, so the result has one item per input UUID, in the
			// same order.
			foreach (string argse in uuids)
			{
				result.Add(this[argse]);
			}
			return result;
		}

		public bool ContainsUUID(string uUid)
		{
			return _mGetElementsFast.ContainsKey(uUid);
		}

		#region ITypedList Members
		PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] listAccessors)
		{
			// Only the top-level list has properties: one descriptor per entry of Columns, in that
			// order.
			if (listAccessors == null || listAccessors.Length == 0)
			{
				PropertyDescriptor[] ret = new TableElementNodePropertyDescriptor[Columns.Count];
				for (int i = 0; i < ret.Length; i++)
				{
					ret[i] = new TableElementNodePropertyDescriptor(Columns[i]);
				}

				return new PropertyDescriptorCollection(ret, true);
			}
			throw new NotImplementedException("Relations not implemented");
		}
		String ITypedList.GetListName(PropertyDescriptor[] listAccessors)
		{
			return "Foo";
		}
		#endregion
		/// <summary>
		/// Moves an Element to another position
		/// </summary>
		/// <param name="indexFrom">From position</param>
		/// <param name="indexAt">To position</param>
		/// <returns>true when successful,otherwise false</returns>
		public bool Move(int indexFrom, int indexAt)
		{
			try
			{
				// Out-of-range indexes return false before the list is changed. After RemoveAt,
				// indexAt counts positions in the shortened list. The dictionary is unchanged
				// because the UUID stays the same.
				ITableElementNode draggedTableElementNode = this.ElementAt(indexFrom);
				if (indexAt < 0 || indexAt >= Count)
				{
					return false;
				}
				// RemoveAt and InsertItem both raise BindingList notifications, so bound views see
				// a delete followed by an add.
				RemoveAt(indexFrom);
				InsertItem(indexAt, draggedTableElementNode);
				return true;
			}
			catch (Exception)
			{

			}
			return false;
		}
	}

	public class TableElementNodePropertyDescriptor : PropertyDescriptor
	{
		public override Type PropertyType
		{
			get
			{
				// Icon and Image values are images; every other column, cell columns included, is
				// typed as a string.
				if (Name.Equals("Icon") || Name.Equals("Image"))
				{
					return typeof(System.Drawing.Bitmap);
				}
				return typeof(string);
			}
		}

		public override bool IsReadOnly
		{
			get { return false; }
		}

		public override Type ComponentType
		{
			get { return typeof(ITableElementNode); }
		}

		public TableElementNodePropertyDescriptor(string name) : base(name, null) { }
		public override Object GetValue(Object component)
		{
			// Reads go through the node's string indexer, so computed columns and cell columns
			// share one path.
			var ret = ((TableElementNode)component)[Name];
			return ret;
		}
		public override void SetValue(Object component, Object value)
		{
			((TableElementNode)component)[Name] = (string)value;
		}
		/// <summary>
		/// Null tells the indexer to remove the cell stored under this column's name.
		/// </summary>
		public override void ResetValue(Object component)
		{
			((TableElementNode)component)[Name] = null;
		}
		public override Boolean CanResetValue(Object component)
		{
			return true;
		}
		public override Boolean ShouldSerializeValue(Object component)
		{
			// Computed columns of unsupported elements return an empty string, which counts as a
			// value here.
			return ((TableElementNode)component)[Name] != null;
		}
	}

}
