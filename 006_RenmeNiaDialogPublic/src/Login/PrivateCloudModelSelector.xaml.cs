/*
 * Holds one LogModel from the login configuration; the property only stores and returns its
 * backing field.
 */
namespace RenmeNia.Dialog.Public.Login
{
    public class PrivateCloudModelEventArgs
    {
        RenmeNia.Util.ConfigurationFile.LogIniFile.LogModel _Model;
        public virtual RenmeNia.Util.ConfigurationFile.LogIniFile.LogModel Model
        {
            get
            {
                return this._Model;
            }
            set
            {
                this._Model = value;
            }
        }
    }
}
