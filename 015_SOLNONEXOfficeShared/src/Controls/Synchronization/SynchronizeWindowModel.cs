using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Controls.Window;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.Internationalization;

namespace SOLNONEX.Office.Shared.Controls.Synchronization{
	/// <summary>
	/// The data of the synchronisation window: the mode chosen (per element, or one action for
	/// all), the command that starts the add-in's synchronisation and the details it reports.
	/// </summary>
	public abstract class SynchronizeWindowModel : INotifyPropertyChanged {
		private bool _globalSettings;
		private bool _syncUpdateAuto = true;
		private bool _syncUpdateDocument;
		private bool _syncUpdateInnovator;
		private bool _isSynchronizationProcesssFinished = true;

		public event PropertyChangedEventHandler PropertyChanged;

		protected SynchronizeWindowModel(TableElementNodeList roots) {
			TableNodeList = roots;
			UseMultithreadedSync = true;
			SynchronizationDetails = new ObservableCollection<SynchronizationDetailsClass>();
			SynchronizeCommand = new SimpleCommand(StartSynchronization);
			CloseCommand = new SimpleCommand(() => { if (CustomParent != null) { CustomParent.DialogResult = true; } });
		}

		public TableElementNodeList TableNodeList { get; private set; }

		/// <summary>The window that shows this model.</summary>
		public ICustomWindow CustomParent { get; set; }

		/// <summary>With false, the synchronisation runs at once; with true, after the window has updated.</summary>
		public bool UseMultithreadedSync { get; set; }

		public ObservableCollection<SynchronizationDetailsClass> SynchronizationDetails { get; private set; }

		public ICommand SynchronizeCommand { get; private set; }
		public ICommand CloseCommand { get; private set; }

		/// <summary>One action for all elements instead of each element's own.</summary>
		public bool GlobalSettings {
			get { return _globalSettings; }
			set { _globalSettings = value; OnPropertyChanged("GlobalSettings"); }
		}

		/// <summary>Each element takes the direction of its own change.</summary>
		public bool SyncUpdateAuto {
			get { return _syncUpdateAuto; }
			set { SetMode(value, ref _syncUpdateAuto); }
		}

		/// <summary>The document takes the repository's values.</summary>
		public bool SyncUpdateDocument {
			get { return _syncUpdateDocument; }
			set { SetMode(value, ref _syncUpdateDocument); }
		}

		/// <summary>The repository takes the document's values.</summary>
		public bool SyncUpdateInnovator {
			get { return _syncUpdateInnovator; }
			set { SetMode(value, ref _syncUpdateInnovator); }
		}

		/// <summary>The action chosen for all elements, or null when each keeps its own.</summary>
		public SyncronizationAction? GetSynchronizationAction {
			get {
				if (!GlobalSettings || SyncUpdateAuto) { return null; }
				if (SyncUpdateDocument) { return SyncronizationAction.ReplaceLocaly; }
				if (SyncUpdateInnovator) { return SyncronizationAction.ReplaceInModel; }
				return SyncronizationAction.None;
			}
		}

		public bool IsSynchronizationProcesssFinished {
			get { return _isSynchronizationProcesssFinished; }
			set { _isSynchronizationProcesssFinished = value; OnPropertyChanged("IsSynchronizationProcesssFinished"); }
		}

		/// <summary>Adds a line for an element that was synchronised (synchronized false: it ended with an error or a conflict).</summary>
		public void AddElementToSynchronizationDetails(SyncronizationStatus status, SyncronizationAction action, string name, string id, string uuid, string message, bool synchronized, string strDisplayImage) {
			string syncMessage = synchronized ? Resources.SyncDetailsStatusOK : Resources.SyncDetailsStatusConflict;
			var details = GetDetailsClass(name, id, syncMessage, message, uuid, strDisplayImage);
			details.IsConflict = !synchronized;
			SynchronizationDetails.Add(details);
		}

		/// <summary>The conflict of the element was solved in the conflict editor.</summary>
		public void DetailsSolveConflict(string uuid, string name, string id) {
			UpdateConflictedElementSyncMessage(uuid, name, id, Resources.SyncItemConflictSolved);
			foreach (var details in SynchronizationDetails.Where(d => d.UUID == uuid)) {
				details.IsConflict = false;
				details.Tooltip = Resources.SyncDetailsStatusOK;
			}
		}

		public void UpdateConflictedElementSyncMessage(string uuid, string name, string id, string message) {
			var lines = SynchronizationDetails.Where(d => d.UUID == uuid).ToList();
			if (lines.Count == 0) {
				var details = GetDetailsClass(name, id, Resources.SyncDetailsStatusConflict, message, uuid, null);
				details.IsConflict = true;
				SynchronizationDetails.Add(details);
				return;
			}
			foreach (var details in lines) { details.Message = message; }
		}

		/// <summary>Runs the add-in's synchronisation.</summary>
		protected abstract void DoWork();

		protected abstract SynchronizationDetailsClass GetDetailsClass(string name, string id, string syncMessage, string elementMessage, string uuid, string strDisplayImage);

		/// <summary>Shows the element of a details line in the add-in's tree.</summary>
		public abstract void SelectInTreeElement(string uuid);

		private void StartSynchronization() {
			SynchronizationDetails.Clear();
			if (UseMultithreadedSync && CustomParent != null) {
				CustomParent.Dispatcher.BeginInvoke(DispatcherPriority.Background, new System.Action(DoWork));
			} else {
				DoWork();
			}
		}

		private void SetMode(bool value, ref bool field) {
			if (value) {
				_syncUpdateAuto = _syncUpdateDocument = _syncUpdateInnovator = false;
			}
			field = value;
			OnPropertyChanged("SyncUpdateAuto");
			OnPropertyChanged("SyncUpdateDocument");
			OnPropertyChanged("SyncUpdateInnovator");
		}

		protected void OnPropertyChanged(string propertyName) {
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
