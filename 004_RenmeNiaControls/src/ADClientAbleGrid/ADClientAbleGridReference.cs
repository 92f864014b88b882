/*
 * Holds display state for an element: a list of text representations whose first entry supplies
 * DisplayName, a node symbol, a lock status, an access flag and five plain boolean flags.
 * NodeSymbol, KLockStatus, HasAccess and DisplayName raise PropertyChanged only when the value
 * differs, while SeqText and the boolean flags change silently.
 */
using System.Collections.Generic;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.Util;
using RenmeNia.Util.Server;

namespace RenmeNia.Controls.ADClientAbleGrid
{
	public class ADClientAbleGridReference : IElementForIconOverlay,
		Controls.CtrlArgXTextRep.ISourceForCtrlArgXTextRepBox,
		System.ComponentModel.INotifyPropertyChanged
	{
		string _NodeSymbol;
		List<ARG_XTextRep> _SeqText = new List<ARG_XTextRep>();
		K_LOCKSTATUS _KLockStatus;
		bool _HasAccess;

		bool _IsReference;
		bool _NeedsImport;
		bool _IsMultipleCalled;
		bool _IsService;
		bool _DecorateAsDiagram;


		/// <summary>
		/// Since _HasAccess starts false, a true result raises PropertyChanged here, before any
		/// handler is attached.
		/// </summary>
		public ADClientAbleGridReference()
		{
			HasAccess = ModelLogin.HasAccess(true);
		}

		/// <summary>
		/// Seen through IElementForIconOverlay, the element is never a reference and writes are
		/// dropped; the public IsReference keeps its own value.
		/// </summary>
		bool IElementForIconOverlay.IsReference
		{
			get { return false; }
			set { }
		}
		string getDisplayName()
		{
			// Empty string when SeqText is null or has no entries.
			if (SeqText != null && SeqText.Count > 0)
				return SeqText[0].StrText;
			else
				return "";
		}
		void setDisplayName(string value)
		{
			// Only the first entry is compared, but a change replaces the whole list: ["A","B"]
			// set to "C" gives ["C"], while setting "A" leaves ["A","B"].
			if (value != DisplayName)
			{
				List<ARG_XTextRep> seqText = new List<ARG_XTextRep>();
				ARG_XTextRep vtext = new ARG_XTextRep(RenmeNia.API.icw2elem.K_TEXT_REP.K_XTEXT_PLAIN, value, null, null, false, false, new List<ARG_VAttrStringValue>(), false);
				seqText.Add(vtext);
				// Goes through the virtual property so overrides see it; only DisplayName is
				// announced.
				SeqText = seqText;
				OnPropertyChanged("DisplayName");
			}
		}

		/// <summary>
		/// Always null; assignments are ignored.
		/// </summary>
		public ADM2AttrModifyAble RenameElement
		{
			get { return null; }
			set { }
		}

		public virtual List<ARG_XTextRep> SeqText
		{
			get { return _SeqText; }
			set { _SeqText = value; }
		}

		public virtual string NodeSymbol
		{
			get { return _NodeSymbol; }
			set
			{
				if (value != _NodeSymbol)
				{
					_NodeSymbol = value;
					OnPropertyChanged("NodeSymbol");
				}
			}
		}

		public virtual K_LOCKSTATUS KLockStatus
		{
			get { return _KLockStatus; }
			set
			{
				if (value != _KLockStatus)
				{
					_KLockStatus = value;
					OnPropertyChanged("KLockStatus");
				}
			}
		}

		public virtual bool HasAccess 
		{
			get { return _HasAccess; }
			set 
			{
				if (value != _HasAccess)
				{
					_HasAccess = value;
					OnPropertyChanged("HasAccess");
				}
			}
		}

		public virtual string DisplayName
		{
			get { return getDisplayName(); }
			set { setDisplayName(value); }
		}

		public bool IsReference
		{
			get
			{
				return _IsReference;
			}
			set
			{
				_IsReference = value;
			}
		}


		public bool NeedsImport
		{
			get
			{

				return _NeedsImport;
			}
			set
			{
				_NeedsImport = value;
			}
		}

		public bool IsMultipleCalled
		{
			get
			{
				return _IsMultipleCalled;
			}
			set
			{
				_IsMultipleCalled = value;
			}
		}


		public bool IsService
		{
			get
			{
				return _IsService;
			}
			set
			{
				_IsService = value;
			}
		}

		public bool DecorateAsDiagram
		{
			get
			{
				return _DecorateAsDiagram;
			}
			set
			{
				_DecorateAsDiagram = value;
			}
		}

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged(string name)
		{
			// The local copy keeps an unsubscribe between the null check and the call from
			// invoking null.
			System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new System.ComponentModel.PropertyChangedEventArgs(name));
			}
		}
	}
}
