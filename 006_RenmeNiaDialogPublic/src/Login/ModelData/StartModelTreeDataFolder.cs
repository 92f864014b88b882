using System;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.API.srv;
using RenmeNia.Nls;
using RenmeNia.IconLibrary;
using RenmeNia.Util.Versioning.Classes;
using RenmeNia.Util;

namespace RenmeNia.Dialog.Public.Login.ModelData
{
    /// <summary>
    /// An immutable class for intermediate folder objects like "Search results" filters.
    /// </summary>
    public class StartModelTreeDataFolder : StartModelTreeData
    {
       #region Path
        /// <summary>
        /// Gets the path.
        /// </summary>
        public string Path { get; }
        #endregion

        #region c'tor
        /// <summary>
        /// c'tor
        /// </summary>
        /// <param name="path">The initial value of <see cref="Path"/>.</param>
        public StartModelTreeDataFolder(string path):
            base(StartModelTreeNodeKind.Container)
        {
            Path = path;
            // Only this constructor assigns a fixed icon name. Name, Icon and Tooltip stay null
            // here.
            IconName = "crep_directory.bmp";
        }

        /// <summary>
        /// c'tor
        /// </summary>
        /// <param name="versModel">The <see cref="VersionModel"/> item to "convert" to a treeview item.</param>
        public StartModelTreeDataFolder(VersionModel versModel) : base(StartModelTreeNodeKind.Container)
        {
            // The model UUID fills Path, so folders built from models compare equal by UUID.
            Path = versModel.ModelUUID;
            Name = versModel.DisplayName;
            IconName = versModel.IconName;
            Icon = versModel.DisplaySymbol;
        }

        /// <summary>
        /// c'tor
        /// </summary>
        /// <param name="versRep">The <see cref="VersionRepository"/> item to "convert" to a treeview item.</param>
        public StartModelTreeDataFolder(VersionRepository versRep) : base(NodeKind(versRep))
        {
            // The repository ID fills Path, so Equals and GetHashCode go by this ID.
            Path = versRep.RepositoryID;
            Name = versRep.DisplayName;
            IconName = versRep.IconName;
            Icon = versRep.DisplaySymbol;
            Tooltip = GetToolTip(versRep);
            StateIcon = versRep.StateSymbol;
            StateTooltip = versRep.StateSymbolToolTip;

            // A server-state tooltip takes the place of the ordinary tooltip, so a state such as
            // loading or unreachable is what the user sees.
            if (StateTooltip != null)
            {
                Tooltip = StateTooltip;
            }
        }
        #endregion

        #region Equals
        /// <summary>
        /// Compares this item with another one based on the path.
        /// </summary>
        /// <param name="obj">The object to compare with.</param>
        /// <returns>Whether both items are equal based on their class and path.</returns>
        public override bool Equals(object obj)
        {
            // Exact type match is required, so a folder never equals an instance of a derived
            // type, even with the same Path.
            if (obj == null || obj.GetType() != GetType())
            {
                return false;
            }
            var other = (StartModelTreeDataFolder) obj;
            return System.String.Equals(Path, other.Path);
        }

        /// <summary>
        /// Returns the hash code of <see cref="Path"/>.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            // Throws when Path is null, for example when the folder was built with a null path.
            return Path.GetHashCode();
        }
        #endregion

        #region Statics
        private static StartModelTreeNodeKind NodeKind(VersionRepository versRep)
        {
            // Checks run in order: no model, then server lock, then missing login rule. A locked
            // server hides a missing rule.
            var model = versRep.Model;
            if (model == null)
                return StartModelTreeNodeKind.InactiveVersionModel;
            if (model.Server.Status.HasFlag(ServerStatus.Lock))
                return StartModelTreeNodeKind.LockedModel;
            if (!model.LoginAllowed)
                return StartModelTreeNodeKind.NoValidRule;
            return StartModelTreeNodeKind.Model;
        }

        private static string GetToolTip(VersionRepository versRep)
        {
            var model = versRep.Model;
            if (model == null)
                return NlsDlg.VersionModelInactiveTT;
            return versRep.StartItReadOnly
                       ? NlsDlg.BckNetworkModelVersionIsRO
                       : NlsDlg.VersionModelTT;
        }
        #endregion

        /// <summary>
        /// Always null here; this member hides nothing in the base class.
        /// </summary>
        public string HostName => null;

        public string UserName => null;
    }
}
