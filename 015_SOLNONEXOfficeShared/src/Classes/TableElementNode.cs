/*
 * Represents one table row as a tree node that wraps a table element together with its
 * synchronization status, a display flag, and a requirement status and sync action derived from
 * them. Changing Status, LastRepositoryStatus or IsDisplayed recomputes the derived pair and
 * raises both PropertyChanged and ValueUpdated. Edits to the element's cells are passed on as
 * ValueUpdated events that carry the cell. A string indexer maps column keys either to computed
 * values (UUID, action text, status text, icon) or to cell values, and the list's property
 * descriptors read and write rows through it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

using SOLNONEX.Office.Shared.Converters;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.EventArgs;
using SOLNONEX.Office.Shared.Exceptions;
using SOLNONEX.Office.Shared.Interfaces;

namespace SOLNONEX.Office.Shared.Classes
{
	public class TableElementNode : ITableElementNode, INotifyPropertyChanged, ICloneable<ITableElementNode>
	{
		private readonly ObservableCollection<ITableElementNode> _mSons = new ObservableCollection<ITableElementNode>();
		private ITableElementNode _mParent;
		private ITableElement _mElement;
		private bool _mIsDisplayed;
		private SyncronizationStatus _mStatus;
		private SyncronizationStatus _mLastRepositoryStatus;
		private SyncronizationAction _mSyncrAction;
		private RequirementStatus _mReqStatus;
		/// <summary>
		/// Set once in the constructor; when false, the computed columns read as empty strings.
		/// </summary>
		private readonly bool _mIsElementSupported;
		private IStereotype _mElementStereotype;

		private bool _deletedFromServer;

		public bool DeletedFromServer
		{
			get { return _deletedFromServer; }
			set { _deletedFromServer = value; }
		}

		public IStereotype ElementStereotype
		{
			get { return _mElementStereotype; }
			set { _mElementStereotype = value; }
		}

		bool ITableElementNode.UpdateFromServer { get; set; }

		bool ITableElementNode.IsElementSupported
		{
			get { return _mIsElementSupported; }
		}

		RequirementStatus ITableElementNode.ReqStatus
		{
			get { return _mReqStatus; }
		}


		public ObservableCollection<ITableElementNode> Sons
		{
			get { return _mSons; }
		}

		public ITableElementNode Parent
		{
			get { return _mParent; }
			// While no parent is held, any assignment, null included, is stored and notified;
			// after that, only a value that is not Equal to the current parent.
			set
			{
				if (_mParent == null || !_mParent.Equals(value))
				{
					_mParent = value;
					NotifyPropertyChanged("Parent");
				}
			}
		}

		public ITableElement Element
		{
			get { return _mElement; }
			set
			{
				// A different non-null element is swapped in. Otherwise the swap still runs
				// whenever an element is already held, so assigning null clears it and reassigning
				// the same element re-hooks its cells. Only null onto null does nothing.
				if (value != null && !value.Equals(_mElement))
				{
					ChangeElementAndNotifyClients(value);
				}
				else if (_mElement != null)
				{
					ChangeElementAndNotifyClients(value);
				}
			}
		}

		bool ITableElementNode.IsDisplayed
		{
			get { return _mIsDisplayed; }
			set
			{
				// The field is written first because UpdateRequirementStatus reads it back through
				// the interface.
				if (!value.Equals(_mIsDisplayed))
				{
					_mIsDisplayed = value;
					NotifyPropertyChanged("IsDisplayed");
					UpdateRequirementStatus();
					NotifyWhenValueIsUpdated(null, "IsDisplayed");
				}
			}
		}

		SyncronizationStatus ITableElementNode.Status
		{
			get { return _mStatus; }
			set
			{
				if (!value.Equals(_mStatus))
				{
					_mStatus = value;
					NotifyPropertyChanged("Status");
					UpdateRequirementStatus();
					NotifyWhenValueIsUpdated(null, "Status");
				}
			}
		}

		SyncronizationStatus ITableElementNode.LastRepositoryStatus
		{
			get { return _mLastRepositoryStatus; }
			set
			{
				if (!value.Equals(_mLastRepositoryStatus))
				{
					_mLastRepositoryStatus = value;
					NotifyPropertyChanged("LastRepositoryStatus");
					UpdateRequirementStatus();
					NotifyWhenValueIsUpdated(null, "LastRepositoryStatus");
				}
			}
		}

		SyncronizationAction ITableElementNode.SyncrAction
		{
			get { return _mSyncrAction; }
			set
			{
				// Only this setter notifies about the action; the value that
				// UpdateRequirementStatus writes straight into the field raises no event.
				if (!value.Equals(_mSyncrAction))
				{
					_mSyncrAction = value;
					NotifyPropertyChanged("SyncrAction");
					NotifyWhenValueIsUpdated(null, "SyncrAction");
				}
			}
		}

		private EventHandler<ValueUpdatedEventArgs> _mValueChanged;
		private PropertyChangedEventHandler MPropertyChanged;

		/// <summary>
		/// Parent and Element go through their setters, so a non-null element gets its cell
		/// handlers attached here.
		/// </summary>
		public TableElementNode(ITableElement element, ITableElementNode parent, bool isElementSupported, IStereotype stereotype)
		{
			((ITableElementNode)this).Parent = parent;
			((ITableElementNode)this).Element = element;
			((ITableElementNode)this).UpdateFromServer = false;

			_mIsElementSupported = isElementSupported;
			ElementStereotype = stereotype;

			_deletedFromServer = false;
		}

		public TableElementNode() : this(null, null, true, null)
		{
		}

		private void ChangeElementAndNotifyClients(ITableElement element)
		{
			_mElement = element;
			NotifyPropertyChanged("Element");

			if (_mElement != null)
			{
				// Removing the handler before adding it keeps one subscription per cell, even when
				// the same element is assigned again.
				foreach (System.Collections.Generic.KeyValuePair<string, ITableCell> item in ((ITableElementNode)this).Element.Cells)
				{
					((ITableCell)item.Value).PropertyChanged -= OnCellPropertyChanged;
					((ITableCell)item.Value).PropertyChanged += OnCellPropertyChanged;
				}
			}
		}

		private void OnCellPropertyChanged(object o, PropertyChangedEventArgs e)
		{
			NotifyWhenValueIsUpdated(o as TableCell, e.PropertyName);
		}

		/// <summary>
		/// Maps Status to a requirement status and a suggested action. Synchronized gives
		/// Synchronized when displayed and OnlyInModel when not, both with None. OutgoingChanges
		/// gives ModifiedInDocument, BothChanged gives Conflict and IsNew gives OnlyInDocument,
		/// each with ReplaceInModel. IncomingChanges gives ModifiedInModel with ReplaceLocaly.
		/// While UpdateFromServer is true, the action is kept. Statuses without a case, such as
		/// Unknown, leave both values as they were.
		/// </summary>
		private void UpdateRequirementStatus()
		{
			ITableElementNode repoTableElementNode = this;
			switch (repoTableElementNode.Status)
			{
				case SyncronizationStatus.Synchronized:
					if (repoTableElementNode.IsDisplayed)
					{
						_mReqStatus = RequirementStatus.Synchronized;
						if (!repoTableElementNode.UpdateFromServer)
						{
							_mSyncrAction = SyncronizationAction.None;
						}
					}
					else
					{
						_mReqStatus = RequirementStatus.OnlyInModel;
						if (!repoTableElementNode.UpdateFromServer)
						{
							_mSyncrAction = SyncronizationAction.None;
						}
					}
					break;
				case SyncronizationStatus.OutgoingChanges:
					_mReqStatus = RequirementStatus.ModifiedInDocument;
					if (!repoTableElementNode.UpdateFromServer)
					{
						_mSyncrAction = SyncronizationAction.ReplaceInModel;
					}
					break;
				case SyncronizationStatus.BothChanged:
					_mReqStatus = RequirementStatus.Conflict;
					if (!repoTableElementNode.UpdateFromServer)
					{
						_mSyncrAction = SyncronizationAction.ReplaceInModel;
					}
					break;
				case SyncronizationStatus.IncomingChanges:
					_mReqStatus = RequirementStatus.ModifiedInModel;
					if (!repoTableElementNode.UpdateFromServer)
					{
						_mSyncrAction = SyncronizationAction.ReplaceLocaly;
					}
					break;
				case SyncronizationStatus.IsNew:
					_mReqStatus = RequirementStatus.OnlyInDocument;
					if (!repoTableElementNode.UpdateFromServer)
					{
						_mSyncrAction = SyncronizationAction.ReplaceInModel;
					}
					break;
			}
		}

		/// <summary>
		/// A null cell marks a change to the node's own state rather than to a cell.
		/// </summary>
		private void NotifyWhenValueIsUpdated(ITableCell o, string propertyName)
		{
			if (_mValueChanged != null)
			{
				_mValueChanged(this, new ValueUpdatedEventArgs(o, propertyName));
			}
		}

		event EventHandler<ValueUpdatedEventArgs> ITableElementNode.ValueUpdated
		{
			add { _mValueChanged += value; }
			remove { _mValueChanged -= value; }
		}

		event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
		{
			add { MPropertyChanged += value; }
			remove { MPropertyChanged -= value; }
		}

		private void NotifyPropertyChanged(String propertyName)
		{
			if (MPropertyChanged != null)
			{
				MPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		//Indexer - makes proper certain keys are returned/set. Useful for listviews - they rely on this indexer
		internal object this[string key]
		{
			get
			{
				// Computed keys are matched before cell names, so a cell identified as "UUID"
				// cannot be read through this indexer.
				switch (key)
				{
					case "UUID":
						if (((ITableElementNode)this).Element == null)
						{
							return null;
						}
						return ((ITableElementNode)this).Element.UUID;
					case "SyncrAction":
						if (_mIsElementSupported)
						{
							return new SyncrActionEnumConverter().Convert(((ITableElementNode)this).SyncrAction, typeof(string), null, null);
						}
						return "";
					case "RequirementStatus":
						if (_mIsElementSupported)
						{
							return new RequirementStatusEnumConverter().Convert(((ITableElementNode)this).ReqStatus, typeof(string), null, null);
						}
						return "";
					case "Icon":
						if (_mIsElementSupported)
						{
							// Example: Synchronized with IsDisplayed false gives the OnlyInModel
							// image, not SyncImg. A status with no case throws ArgumentException.
							switch (((ITableElementNode)this).Status)
							{
								case SyncronizationStatus.Unknown:
									return ImageProvider.Instance.UnknownImg;
								case SyncronizationStatus.Synchronized:
									if (!((ITableElementNode)this).IsDisplayed)
									{
										return ImageProvider.Instance.OnlyInModel;
									}
									return ImageProvider.Instance.SyncImg;
								case SyncronizationStatus.IncomingChanges:
									return ImageProvider.Instance.IncomingImg;
								case SyncronizationStatus.OutgoingChanges:
									if (ImageProvider.Instance.UseAlternativeOutgoing)
									{
										return ImageProvider.Instance.OutgoingExcelImg;
									}
									return ImageProvider.Instance.OutgoingImg;
								case SyncronizationStatus.BothChanged:
									return ImageProvider.Instance.BothChangedImg;
								case SyncronizationStatus.IsNew:
									return ImageProvider.Instance.IsNewImg;
								default:
									throw new ArgumentException("The status has no Image: " +
										((ITableElementNode)this).Status);
							}
						}
						return "";
					default:
						ITableCell cell = null;
						if (((ITableElementNode)this).Element != null)
						{
							cell = ((ITableElementNode)this).Element.GetCell(key);
						}
						return cell != null ? cell.Value : null;
				}
			}

			set
			{
				ITableElement element = Element;
				ITableElementNode e = this;

				// A null value removes the cell stored under key from the element.
				if (value == null)
				{
					element.Cells.Remove(key);
					return;
				}

				// In the setter an existing cell takes priority over the computed keys. Its value
				// is stored only when it is a string; any other value is stored as null.
				var tableCell = element.GetCell(key);
				if (tableCell != null)
				{
					tableCell.Value = value as string;
					return;
				}

				switch (key)
				{
					case "UUID":
						element.UUID = Convert.ToString(value);
						break;
					case "Status":
						// Parses by enum member name and throws on an unknown name; setting Status
						// then recomputes the derived values.
						e.Status = (SyncronizationStatus)Enum.Parse(typeof(SyncronizationStatus), value as string);
						break;
					case "IsDisplayed":
						e.IsDisplayed = Convert.ToBoolean(value);
						break;
					case "SyncrAction":
						SyncrActionEnumConverter oconv = new SyncrActionEnumConverter();
						e.SyncrAction = (SyncronizationAction)oconv.ConvertBack(value, typeof(SyncronizationAction), null, Internationalization.Internationalization.CurrentCulture);
						break;
					case "RequirementStatus":
						// The value is ignored, because requirement status is always derived; this
						// only recomputes it.
						UpdateRequirementStatus();
						break;
					default:
						throw new CellNotFoundException("Cell with name " + key + " could not be found.");

				}
			}

		}

		ITableElementNode ICloneable<ITableElementNode>.Clone()
		{
			// The element is deep-cloned through its own Clone, while the parent and the child
			// nodes are shared by reference in a new Sons collection. Because the clone comes from
			// the default constructor, it counts as supported and not updated from the server.
			ITableElementNode clone = new TableElementNode();
			if (((ITableElementNode)this).Element != null)
			{
				clone.Element = ((ITableElementNode)this).Element.Clone();
			}
			if (((ITableElementNode)this).Parent != null)
			{
				clone.Parent = ((ITableElementNode)this).Parent;
			}
			foreach (ITableElementNode var in ((ITableElementNode)this).Sons)
			{
				clone.Sons.Add(var);
			}
			// Setting Status and IsDisplayed recomputes the clone's derived values. SyncrAction is
			// assigned last, so the copied action replaces whatever the recompute set.
			clone.Status = _mStatus;
			clone.LastRepositoryStatus = _mLastRepositoryStatus;
			clone.IsDisplayed = true;
			clone.ElementStereotype = ElementStereotype;
			clone.SyncrAction = _mSyncrAction;
			return clone;
		}
	}
}
