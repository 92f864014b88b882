using System;
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;

namespace RenmeNia.Util
{
    /// <summary>
    /// The login of the user in the open model: whether all roles of the user are used together, and whether the
    /// model is opened for translation.
    /// </summary>
    public class ModelLogin
    {
        /// <summary> true while the model is opened for translation; then every element counts as accessible </summary>
        public static bool InTranslation { get; set; }

        /// <summary> access to an element as the server grants it (see <see cref="InTranslation"/>) </summary>
        public static bool HasAccess(bool serverAccess)
        {
            return serverAccess || InTranslation;
        }

        /// <summary>
        /// the model <paramref name="modelName"/> of the repository server <paramref name="rep"/>, when the session of the user
        /// there is still open; otherwise null
        /// </summary>
        public static Model TryRelogin(string rep, string modelName)
        {
            var model = LicenseManager.Instance.LicenseServer.FindServer(rep)?.GetModel(modelName, K_ADMODEL.Excellence);
            return model != null && model.TryReLogin(K_LOGINKIND.LOGIN_KIND_REGULAR) ? model : null;
        }

        /// <summary> the rights of all roles of the user apply, not only those of the login role </summary>
        public bool UseAllRoles { get; private set; }

        /// <summary> sets <see cref="UseAllRoles"/>; byUser tells a choice of the user from one read from the user's file </summary>
        public void SetUseAllRoles(bool useAllRoles, bool byUser)
        {
            UseAllRoles = useAllRoles;
        }

        /// <summary> takes the login of the model (none without a model) </summary>
        public void Set(Model model)
        {
            ID = model?.Login?.AsExcellence?.LoginId;
        }

        /// <summary> the login on the server </summary>
        public ADLogin ID { get; private set; }

        public string UserName => ID?.UserName;

        public string RoleName => ID?.RoleName;

        /// <summary> the login role, as the server's element queries take it </summary>
        public object Role => ID?.RoleName;

        public K_LOGSTATUS LoginStatus => ID?.LogStatus ?? default(K_LOGSTATUS);

        public bool IsAdministrator => ID != null && (ID.MdlAdmin != null || ID.LogStatus == K_LOGSTATUS.K_LS_ADMIN || ID.LogStatus == K_LOGSTATUS.LOG_ADMIN || ID.LogStatus == K_LOGSTATUS.ModelAdmin);

        public bool IsSuperUser => ID != null && ID.IsSuperUser;

        /// <summary> the name of the change set the login works in </summary>
        public string ChangeSetName { get; set; }

        public bool HasBulkMode => HasOperationMode("OP_MODE_BULK");

        public bool HasNoElementDeletionMode => HasOperationMode("OP_MODE_NO_ELEMENT_DELETION");

        private bool HasOperationMode(string name)
        {
            return ID != null && Enum.TryParse(name, out K_OPERATIONMODE mode) && ID.HasOperationMode(mode);
        }

        /// <summary>
        /// true when what <paramref name="mode"/> asks for is read-only: always under the read-only edition of the licence,
        /// and without a login where a login is asked for (<see cref="ROMode.NoLogin"/>)
        /// </summary>
        public bool IsReadOnly(ROMode mode, bool write = false)
        {
            if (LicenseManager.Instance.IsLicenseReadOnly)
                return true;
            return mode == ROMode.NoLogin && ID == null;
        }

        /// <summary> the names of the operation modes of the login </summary>
        public List<string> OperationModesAsStringList()
        {
            if (ID == null)
                return new List<string>();
            return Enum.GetValues(typeof(K_OPERATIONMODE)).Cast<K_OPERATIONMODE>()
                .Where(m => m != K_OPERATIONMODE.None && ID.HasOperationMode(m)).Select(m => m.ToString()).ToList();
        }
    }

    /// <summary> what a read-only check asks for (<see cref="ModelLogin.IsReadOnly"/>) </summary>
    public enum ROMode
    {
        Application,
        ApplicationAndWrite,
        ChangeSet,
        CreateReturnNull,
        LatestItemLocked,
        NoLogin,
        NoSwitchRoleInUse,
        NoSwitchRoles,
        RestrictLoginLogout,
        SaveModel,
        SaveModelOrRole
    }
}
