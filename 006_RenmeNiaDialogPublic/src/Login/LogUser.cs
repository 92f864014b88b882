using System;
using System.Collections.Generic;
using RenmeNia.API.client;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using RenmeNia.API.util;
using RenmeNia.Util;
using RenmeNia.Nls.IcwModel;

namespace RenmeNia.Dialog.Public.Login
{
    public class LogUser : IComparable
    {
        private string _Name;

        private string _IconName;

        private LogUserKind _Kind;

        private ADMdlUser _RepUser;

        private string _RecentRole;

        private InoUser _UserIno;

        private bool _RolesLoaded;

        private List<LogRole> _Roles;

        private IList<string> _UserRoles;

        public virtual List<LogRole> Roles
        {
            get
            {
                return this.getRoles();
            }
            set
            {
                this.setRoles(value);
            }
        }

        private void oGetRoleList(RepositoryServer rep)
        { if (this._Roles.Count > 0) { return; } try { rep.Connect(); ARG_ADMdlUserListRole roles = this._RepUser.GetListRole("*"); for (int i = default(int); i < roles.SeqRole.Count; i++) { if (!LicenseManager.Instance.IsInformationArchitectExtended || !roles.SeqName[i].Equals("Mapping ERDB")) { this._Roles.Add(new LogRole(roles.SeqName[i])); } } if (!String.IsNullOrEmpty(roles.RecentRole)) { this._RecentRole = roles.RecentRole; } } finally { rep.Disconnect(); } }
        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1"), System.Diagnostics.DebuggerNonUserCode]
        internal virtual void GetRoleList(RepositoryServer rep)
        { if (this._Roles == null) { this._Roles = new List<LogRole>(); } this.oGetRoleList(rep); }

        private List<LogRole> getRoles()
        {
            if (this._Roles == null)
            {
                this.LoadRoles();
            }
            return this._Roles;
        }
        private void setRoles(List<LogRole> value)
        {
            this._Roles = value;
        }

        public virtual IList<string> UserRoles
        {
            get
            {
                return this.getUserRoles();
            }
            set
            {
                this.setUserRoles(value);
            }
        }

        private IList<string> getUserRoles()
        {
            return this._UserRoles;
        }

        private void setUserRoles(IList<string> value)
        {
            this._UserRoles = value;
        }

        public virtual string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
            }
        }

        public virtual string IconName
        {
            get
            {
                return this._IconName;
            }
            set
            {
                this._IconName = value;
            }
        }

        public virtual LogUserKind Kind
        {
            get
            {
                return this._Kind;
            }
            set
            {
                this._Kind = value;
            }
        }

        public virtual ADMdlUser RepUser
        {
            get
            {
                return this._RepUser;
            }
            set
            {
                this._RepUser = value;
            }
        }

        public virtual string RecentRole
        {
            get
            {
                return this._RecentRole;
            }
            set
            {
                this._RecentRole = value;
            }
        }

        internal virtual InoUser UserIno
        {
            get
            {
                return this._UserIno;
            }
            set
            {
                this._UserIno = value;
            }
        }

        public virtual bool RolesLoaded
        {
            get
            {
                return this._RolesLoaded;
            }
            set
            {
                this._RolesLoaded = value;
            }
        }

        /// <summary>
        /// Default constructor. Creates an unconnected user.
        /// </summary>
        public LogUser()
        {
            this._Name = "-----";
            this._IconName = null;
            this._Roles = null;
            this._Kind = LogUserKind.NONE;
            this._UserRoles = null;
        }

        public LogUser(bool isAdmin)
        {
            if (isAdmin)
            {
                this._Name = NlsK_LOGSTATUS.ModelAdmin;
                this._IconName = "cadm_admin";
                this._Kind = LogUserKind.ADMIN;
            }
            else
            {
                this._Name = NlsK_LOGSTATUS.Guest;
                this._IconName = "cadm_guest";
                this._Kind = LogUserKind.GUEST;
            }
            this._Roles = null;
            this._UserRoles = null;
        }

        public LogUser(string name, IList<string> userRoles = null)
        {
            this._Name = name;
            this._IconName = "cadm_user";
            this._Kind = LogUserKind.USER;
            this._UserRoles = userRoles;

            this._Roles = new List<LogRole>();
            if (userRoles != null)
            {
                foreach (var role in userRoles)
                {
                    this._Roles.Add(new LogRole(role));
                }
                this._Roles.Sort();
            }
        }

        public LogUser(InoUser user)
        {
            this._UserIno = user;

            this._Name = !String.IsNullOrEmpty(user.ModelLoginName) ? user.ModelLoginName : user.SystemLoginName;
            this._IconName = "cadm_user";
            this._Kind = LogUserKind.USER;

            this._RolesLoaded = false;
        }

        public LogUser(ADMdlUser user, string name)
        {
            this._Roles = null;
            this._RepUser = user;
            this._Name = name;
            this._IconName = "cadm_user";
            this._Kind = LogUserKind.USER;
            this._UserRoles = null;
        }

        public override string ToString()
        {
            return Name;
        }

        #region protected Methods

        private void LoadRoles()
        {
            this._Roles = new List<LogRole>();
            SrvContext ctx = this.RepUser != null ? this.RepUser.Context : null;
            if (ctx is Model model)
            {
                InoUser user = new InoUser(SystemUtils.Domain, SystemUtils.SystemUser, SystemUtils.SystemUserDisplayName, this.Name, null, null);
                foreach (string role in model.GetUserRoleList(user, out string recentRole))
                {
                    if (!LicenseManager.Instance.IsInformationArchitectExtended || !role.Equals("Mapping ERDB"))
                    {
                        this._Roles.Add(new LogRole(role));
                    }
                }
                this._Roles.Sort();
            }
        }

        #endregion

        #region IComparable Member

        int IComparable.CompareTo(object obj)
        {
            LogUser user = (LogUser)obj;
            return this._Name.CompareTo(user.Name);
        }

        #endregion
    }   // End of class LogUser
}
