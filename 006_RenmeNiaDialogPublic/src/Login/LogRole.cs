/*
 * Represents a role by its name and an icon name for display lists. ToString yields the name, and
 * the explicit IComparable implementation orders roles by name, so List.Sort arranges them by
 * name.
 */
using System;

namespace RenmeNia.Dialog.Public.Login
{
    public class LogRole : IComparable
    {
        private string _Name;

        private string _IconName;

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

        public LogRole(string name)
        {
            this._Name = name;
            // Every role starts with this icon name until IconName is set.
            this._IconName = "cadm_usergrp";
        }

        public override string ToString()
        {
            return Name;
        }

        #region IComparable Member

        /// <summary>
        /// Compares this role's name with the other's using string.CompareTo, which is
        /// culture-sensitive.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            var role = obj as LogRole;
            return this._Name.CompareTo(role.Name);
        }

        #endregion
    }
}
