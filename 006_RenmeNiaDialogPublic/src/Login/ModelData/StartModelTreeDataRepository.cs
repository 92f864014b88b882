using System;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.API.client;
using RenmeNia.API.srv;
using RenmeNia.Nls;
using RenmeNia.IconLibrary;
using System.Windows.Media;

namespace RenmeNia.Dialog.Public.Login.ModelData
{
    /// <summary>
    /// An immutable class for repository servers.
    /// </summary>
    public sealed class StartModelTreeDataRepository : StartModelTreeData
    {
        #region Rep
        /// <summary>
        /// Gets the <see cref="RepositoryServer"/> of this item.
        /// </summary>
        public RepositoryServer Rep { get; }
        #endregion

        #region IsSSO
        /// <summary>
        /// Gets whether the <see cref="Rep"/> is reachable by a single sign-on switch.
        /// </summary>
        public bool IsSSO { get; }
        #endregion

        #region IsSSO
        /// <summary>
        /// Gets whether the <see cref="Rep"/> is a read-only model.
        /// </summary>
        public bool IsRO { get; }
        #endregion

        #region IsCompany
        /// <summary>
        /// Gets whether this is a company model.
        /// </summary>
        public bool IsCompany { get; }
        #endregion

        #region HostName
        /// <summary>
        /// Gets the host name.
        /// </summary>
        public string HostName { get; }
        #endregion

        #region UserName
        /// <summary>
        /// Gets the user name.
        /// </summary>
        public string UserName { get; }
        #endregion

        #region FullName
        /// <summary>
        /// Gets the full name.
        /// </summary>
        public string FullName { get; }
        #endregion

        #region c'tor
        /// <summary>
        /// c'tor
        /// </summary>
        /// <param name="rep">The initial value of <see cref="Rep"/>.</param>
        public StartModelTreeDataRepository(RepositoryServer rep) : base(StartModelTreeNodeKind.ModelContainer)
        {
            Rep = rep;
            IsSSO = rep.IsSingleSignOn;
            IsRO = rep.IsReadOnly;
            IsCompany = rep.IsCompany;
            // The cast assumes every RepositoryServer here is an InoProgram; any other type
            // throws.
            HostName = ((InoProgram) rep).HostName;
            UserName = ((InoProgram) rep).UserName;
            FullName = rep.FullName;
            // GetIconName reads IsRO and IsSSO, so these must be assigned before this call.
            IconName = GetIconName();
            Tooltip = GetToolTip();
            StateIcon = GetStateSymbol();
            StateTooltip = GetStateSymbolToolTip();
            // State text wins over the ordinary tooltip, the same as in the folder and model
            // nodes.
            if (StateTooltip != null)
            {
                Tooltip = StateTooltip; 
            }
        }
        #endregion

        #region Equals
        /// <summary>
        /// Compares this item with another one based on the <see cref="FullName"/>.
        /// </summary>
        /// <param name="obj">The object to compare with.</param>
        /// <returns>Whether both items are equal based on their class and <see cref="FullName"/>.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null || obj.GetType() != GetType())
            {
                return false;
            }
            var other = (StartModelTreeDataRepository) obj;
            // Identity is the full name only, so two servers sharing a FullName count as one node.
            return System.String.Equals(FullName, other.FullName);
        }

        /// <summary>
        /// Returns the hash code of the <see cref="FullName"/>.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            return FullName.GetHashCode();
        }
        #endregion

        #region Statics
        private string GetToolTip()
        {
            // The lock text is checked first and shadows the read-only and single sign-on texts.
            if (Rep.Status.HasFlag(ServerStatus.Lock))
                return NlsDlg.ServerStatusLocked;
            if (Rep.IsReadOnly)
                return Rep.IsCompany
                        ? NlsDlg.BckNetworkCompanyModelSrvIsRO
                        : NlsDlg.BckNetworkModelSrvIsRO;
            if (Rep.IsSingleSignOn)
                return Rep.IsCompany
                        ? NlsDlg.BckNetworkCompanyModelSrvIsSSO
                        : NlsDlg.BckNetworkModelSrvIsSSO;
            return null;
        }

        private string GetIconName()
        {
            // Private repositories always get the model-file icon, whatever their read-only or
            // single sign-on flags.
            if (Rep.IsPrivate)
                return "crep_modelfile";
            if (IsRO)
                return Rep.IsCompany
                    ? "crep_globaccess0"
                    : "crep_access0";
            if (IsSSO)
                return Rep.IsCompany
                    ? "crep_globsso"
                    : "crep_sso";
            return Rep.IsCompany
                ? "crep_globrepository"
                : "crep_repository";
        }

        

        private string GetStateSymbolToolTip()
        {
            // The order matches GetStateSymbol, so the tooltip always describes the icon shown.
            // Load wins over shutdown, update and recover when several flags are set.
            if (Rep.Status.HasFlag(ServerStatus.Load))
                return NlsDlg.ServerStatusLoad;
            if (Rep.Status.HasFlag(ServerStatus.Shutdown))
                return NlsDlg.ServerStatusShutdown;
            if (Rep.Status.HasFlag(ServerStatus.Update))
                return NlsDlg.ServerStatusUpdate;
            if (Rep.Status.HasFlag(ServerStatus.Recover))
                return NlsDlg.ServerStatusRecover;
            // Reachability is checked only when no busy flag is set.
            if (!Rep.IsReachable)
                return Rep.NotReachableText;
            return null;
        }

        private ImageSource GetStateSymbol()
        {
            if (Rep.Status.HasFlag(ServerStatus.Load))
                return IconLoader.Instance.GetBitmap("BusyLoading");
            if (Rep.Status.HasFlag(ServerStatus.Shutdown))
                return IconLoader.Instance.GetBitmap("BusyShutdown");
            if (Rep.Status.HasFlag(ServerStatus.Update))
                return IconLoader.Instance.GetBitmap("BusyUpdating");
            if (Rep.Status.HasFlag(ServerStatus.Recover))
                return IconLoader.Instance.GetBitmap("BusyRecovering");
            if (!Rep.IsReachable)
                return IconLoader.Instance.GetBitmap("Warning");

            return null;
        }
        #endregion
    }
}
