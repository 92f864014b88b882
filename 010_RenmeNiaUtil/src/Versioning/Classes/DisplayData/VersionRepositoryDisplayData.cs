/*
 * Wraps a version repository so a WPF view can bind to its values as strings, flags and Visibility
 * values. When the repository has a model, the constructor builds an MdlStatusDisplayData for it,
 * and the model-related properties read from that object; otherwise they fall back to the
 * repository's own fields. All values are computed on each read, so they follow the repository's
 * current state. Visibility properties are derived from the state flags and from the hint and
 * state texts.
 */
using RenmeNia.API;
using RenmeNia.API.client;
using RenmeNia.API.srv;
using RenmeNia.Core.Registry;
using RenmeNia.Nls;
using System;
using System.Text;
using System.Windows;

namespace RenmeNia.Util.Versioning.Classes.DisplayData
{
	public class VersionRepositoryDisplayData
	{
		private readonly VersionRepository _versRep;
		/// <summary>
		/// Stays null when the repository has no model, and every property that has a choice checks
		/// this field to pick its source.
		/// </summary>
		private readonly MdlStatusDisplayData _mdlStatusDisplayData = null;

		// Model
		public string Name => _versRep.VersionName;
		public string ModelName => (_mdlStatusDisplayData == null) ? _versRep.ModelName : _mdlStatusDisplayData.ModelName;
		public string InoPrj => (_mdlStatusDisplayData == null) ? _versRep.InoPrj : _mdlStatusDisplayData.InoPrj;
		public string RelRepositoryPath => (_mdlStatusDisplayData == null) ? _versRep.RelRepositoryPath : _mdlStatusDisplayData.RelRepositoryPath;
        public string InoHost => (_mdlStatusDisplayData == null) ? _versRep.InoHost : _mdlStatusDisplayData.InoHost;
        /// <summary>
        /// Without model data, the host name comes from the repository's agent.
        /// </summary>
        public string HostName => (_mdlStatusDisplayData == null) ? _versRep.Agent.HostName : _mdlStatusDisplayData.HostName;
        public string IpAdr => (_mdlStatusDisplayData == null) ? _versRep.IpAdr : _mdlStatusDisplayData.IpAdr;
        /// <summary>
        /// A zero process id counts as "none" and gives null, so a bound field shows empty; 4711
        /// gives "4711". Port works the same way.
        /// </summary>
        public string Pid => (_versRep.Pid == 0) ? null : _versRep.Pid.ToString();
        public string Port => (_versRep.Port == 0) ? null : _versRep.Port.ToString();
        /// <summary>
        /// These model-only values are null when there is no model.
        /// </summary>
        public string ModelDescription => _mdlStatusDisplayData?.Description;
        public string UserName => _mdlStatusDisplayData?.UserName;
        public string RepositoryUUID => _mdlStatusDisplayData?.RepositoryUUID;

        // State
        public string State => _versRep.StateText;
		/// <summary>
		/// The checks run in order: a missing version rule always wins. In debug mode a failure
		/// message is shown even when a state exists, tagged with a suffix. Otherwise the failure
		/// message appears only when there is no state text: with State "Running", a failure
		/// message and debug off, the result is null.
		/// </summary>
		public string HintMsg
		{
			get
			{
				if (!_versRep.UserHasValidVersionRule)
					return NlsWin.NoVersionRule;

				if (_versRep.MsgFailed != null && State != null && RegMan.Debug)
					return _versRep.MsgFailed + " (INODEBUG)";

				return (State == null ? _versRep.MsgFailed : null);
			}
		 }

        /// <summary>
        /// Updating and stopping count as running, so the running view stays visible through those
        /// phases.
        /// </summary>
        public Visibility RunningVisibility => (_versRep.StateIsRunning || _versRep.StateIsUpdating || _versRep.StateIsStopping) ? Visibility.Visible : Visibility.Collapsed;
        /// <summary>
        /// Always the exact opposite of RunningVisibility.
        /// </summary>
        public Visibility NotRunningVisibility => (RunningVisibility == Visibility.Collapsed) ? Visibility.Visible : Visibility.Collapsed;
        /// <summary>
        /// Re-evaluates HintMsg on every read.
        /// </summary>
        public Visibility HintVisibility => (!string.IsNullOrEmpty(HintMsg)) ? Visibility.Visible : Visibility.Collapsed;
		public Visibility StateVisibility => (!string.IsNullOrEmpty(State)) ? Visibility.Visible : Visibility.Collapsed;

		// Repository
		public string ModelUUID => _versRep.ModelUUID;
		public string InoPrjUUID => _versRep.InoPrjUUID;
		public string RepositoryName => _versRep.RepositoryName;
		public string RepositoryID => _versRep.RepositoryID;
		/// <summary>
		/// Appends the model server's status in brackets when one exists, for example "Ok" becomes
		/// "Ok (Online)". With no model or server, only the repository state is returned.
		/// </summary>
		public string RepDetailState
		{
			get
			{
				var m = _versRep.Model;
                var m_agent = m?.Server;

				 StringBuilder z = new StringBuilder();
				z.Append(_versRep.RepositoryState);
				if (m_agent!=null)
					z.Append(" (" + m_agent.Status.ToString() + ")");

				return z.ToString();
			}
		}
		// User
		public bool UserHasValidVersionRule => _versRep.UserHasValidVersionRule;
		/// <summary>
		/// False when there is no model.
		/// </summary>
		public bool UserCanLogin => _mdlStatusDisplayData != null && _mdlStatusDisplayData.UserCanLogin;

		// Versioning
		public string VersionName => _versRep.VersionName;
		public string VersionCreatedBy => _versRep.CreatedBy;
		public string VersionCreatedAt => DateTimeHelper.GetDateTimeStringFromUtc(_versRep.CreatedAt, false);
		public string VersionDescription
		{
			get
			{
				string s = _versRep.VersionDescription;
				// Strips only carriage returns and line feeds at both ends; spaces are kept, and
				// null stays null.
				if (s != null) s = s.Trim('\x0D', '\x0A');
				return s;
			}
		}
		public string VersionUUID => _versRep.VersionUUID;
		public string ParentVersionUUID => _versRep.ParentVersionUUID;

		// Resources
		public string MemoryUsedLabel => _versRep.IsRunning ? NlsDlg.ResourcesMemoryUsed : NlsDlg.ResourcesMemoryLastUsed;
		public long  MemoryUsed => _versRep.MemoryUsed;
		public string MemoryPeakLabel => _versRep.IsRunning ? NlsDlg.ResourcesMemoryPeak : NlsDlg.ResourcesMemoryPeakUsed;
		public long MemoryPeak => _versRep.MemoryPeak;
		public string DiskSpaceBackupLabel => _versRep.IsRunning ? NlsDlg.ResourcesDiskSpaceBackup : NlsDlg.ResourcesDiskSpaceBackupUsed;
		public long DiskSpaceBackup => _versRep.DiskSpaceBackup;
		public string DiskSpaceOriginalLabel => _versRep.IsRunning ? NlsDlg.ResourcesDiskSpaceOriginal : NlsDlg.ResourcesDiskSpaceOriginalUsed;
		public long DiskSpaceOriginal => _versRep.DiskSpaceOriginal;
		public string DiskSpaceTempLabel => _versRep.IsRunning ? NlsDlg.ResourcesDiskSpaceTemporarily : NlsDlg.ResourcesDiskSpaceTemporarilyUsed;
		public long DiskSpaceTemp => _versRep.DiskSpaceTemp;
		public string DiskSpaceTotalLabel => _versRep.IsRunning ? NlsDlg.ResourcesDiskSpaceTotal : NlsDlg.ResourcesDiskSpaceTotalUsed;
		public long DiskSpaceTotal => _versRep.DiskSpaceTotal;
		public long DirectorySize => _versRep.DirectorySize;

		public VersionRepositoryDisplayData(VersionRepository versRep, InoProgramAgent selAgent=null)
		{
			var m = versRep.Model;

			_versRep = versRep;
			// Model data is built only when the repository has a model, which is what the null
			// checks above rely on.
			if (m != null)
				_mdlStatusDisplayData = new MdlStatusDisplayData(m, versRep);
		}
	}
}
