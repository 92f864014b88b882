using System;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.API.srv;
using RenmeNia.Nls;
using RenmeNia.IconLibrary;
using RenmeNia.Util.Versioning.Classes;
using System.Windows.Media;
using RenmeNia.API.icw2elem;
using RenmeNia.API.util;

namespace RenmeNia.Dialog.Public.Login.ModelData
{
    /// <summary>
    /// An immutable class for models.
    /// </summary>
    public sealed class StartModelTreeDataModel : StartModelTreeData
    {
        #region LogModel
        /// <summary>
        /// Gets the <see cref="LogModel"/> of this item.
        /// </summary>
        public LogModel LogModel { get; }
        #endregion

        #region c'tor
        /// <summary>
        /// c'tor
        /// </summary>
        /// <param name="logModel">The initial value of <see cref="LogModel"/>.</param>
        /// <param name="icon">The model icon.</param>
        public StartModelTreeDataModel(LogModel logModel, ImageSource icon = null) : this(logModel)
        {
            // Name, icon and tooltip are set after the private constructor has already fixed Kind
            // and stripped RepName.
            Name = logModel.ModelName;
            IconName = logModel.IconName;
            Icon = icon;
            Tooltip = GetToolTip(logModel);

            // The state icon is computed only for unreachable models. It is borrowed from a
            // temporary repository node built on the same server.
            if (!logModel.IsReachable && logModel.RepModel != null)
            {
                var rep = new StartModelTreeDataRepository(logModel.RepModel.Server);
                StateIcon = rep.StateIcon;
                StateTooltip = rep.StateTooltip;

                if (StateTooltip != null)
                {
                    Tooltip = StateTooltip;
                }
            }
        }

        /// <summary>
        /// c'tor
        /// </summary>
        /// <param name="logModel">The initial value of <see cref="LogModel"/>.</param>
        /// <param name="versRep">The <see cref="VersionRepository"/> item.</param>
        public StartModelTreeDataModel(LogModel logModel, VersionRepository versRep) : this(logModel)
        {
            Name = versRep.DisplayName;
            IconName = versRep.IconName;
            Icon = versRep.DisplaySymbol;
            Tooltip = GetToolTip(versRep);

            StateIcon = versRep.StateSymbol;
            StateTooltip = versRep.StateSymbolToolTip;

            if (StateTooltip != null)
            {
                Tooltip = StateTooltip;
            }
        }

        /// <summary>
        /// c'tor
        /// </summary>
        /// <param name="logModel">The initial value of <see cref="LogModel"/>.</param>
        private StartModelTreeDataModel(LogModel logModel): base(NodeKind(logModel))
        {
            // Keeps only the last backslash segment, so "A\B\Rep" becomes "Rep". This changes the
            // shared LogModel instance itself, and a RepName without a backslash is kept whole.
            var splittedName = logModel.RepName.Split('\\');
            LogModel = logModel;
            LogModel.RepName = splittedName[splittedName.GetLength(0) - 1];
            LastKnownLoginRole = logModel.LastKnownLoginRole;
            LastKnownLoginTime = logModel.LastKnownLoginTime;
        }
        #endregion

        #region Equals
        /// <summary>
        /// Compares this item with another one based on the <see cref="LogModel"/> properties.
        /// </summary>
        /// <param name="obj">The object to compare with.</param>
        /// <returns>Whether both items are equal based on their class and <see cref="LogModel"/> properties.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null || obj.GetType() != GetType())
            {
                return false;
            }
            var other = ((StartModelTreeDataModel) obj).LogModel;
            // Equality needs the model name and the repository full name to match, but the hash
            // uses only the model name. That still agrees with Equals.
            return System.String.Equals(LogModel.ModelName, other.ModelName) &&
                   System.String.Equals(LogModel.Repository.FullName, other.Repository.FullName);
        }

        /// <summary>
        /// Returns the hash code of the <see cref="LogModel"/> properties.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            return LogModel.ModelName.GetHashCode();
        }
        #endregion

        #region Statics
        private static StartModelTreeNodeKind NodeKind(LogModel logModel)
        {
            var model = logModel.RepModel;
            // With no repository model the kind defaults to Model. The matching tooltip is null.
            if (model == null)
                return StartModelTreeNodeKind.Model;
            if (model.Server.Status.HasFlag(ServerStatus.Lock))
                return StartModelTreeNodeKind.LockedModel;
            if (!model.LoginAllowed)
                return StartModelTreeNodeKind.NoValidRule;
            return StartModelTreeNodeKind.Model;
        }

        private static string GetToolTip(LogModel logModel)
        {
            var model = logModel.RepModel;
            if (model == null)
                return null;

            if (model.Server.Status.HasFlag(ServerStatus.Lock))
                return NlsDlg.ServerStatusLocked;

            if (!model.LoginAllowed)
                return NlsText.Get(NlsDlg.LoginRuleMissingForCommand, SystemUtils.DomainSystemUser);

            // Version models get version tooltips; other models fall through to the network-model
            // texts below.
            if (model.IsVersionModel)
                return model.IsSingleSignOn ? NlsDlg.VersionModelSSOTT : NlsDlg.VersionModelTT;

            return model.IsSingleSignOn ? NlsDlg.BckNetworkModelSrvIsSSO : NlsDlg.ModelName;
        }

        private static string GetToolTip(VersionRepository versRep)
        {
            if (versRep.Model == null)
                return NlsDlg.VersionModelInactiveTT;
            return versRep.StartItReadOnly
                ? NlsDlg.BckNetworkModelVersionIsRO
                : NlsDlg.VersionModelTT;
        }
        #endregion
    }
}
