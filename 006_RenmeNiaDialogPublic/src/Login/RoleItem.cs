/*
 * Wraps a role name for display. ToString returns NodeName, so wherever the item is shown as text
 * the role name appears. The internal constructor means only this assembly creates instances.
 */
namespace RenmeNia.Dialog.Public.Login
{
    /// <summary>
    /// Role item
    /// </summary>
    public class RoleItem
    {
        string _NodeName;
        public virtual string NodeName
        {
            get
            {
                return this._NodeName;
            }
            set
            {
                this._NodeName = value;
            }
        }

        /// <summary>
        /// Simple constructor
        /// </summary>
        internal RoleItem(string name)
        {
            this._NodeName = name;
        }
        /// <include file='include.xml' path='comments/inherite'/>
        public override string ToString()
        {
            return NodeName;
        }
    }
}
