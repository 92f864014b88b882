/*
 * Keeps one shared dictionary of arbitrary object keys and values, built on the first read of
 * Instance.
 */
using System.Collections.Generic;

namespace RenmeNia.Dialog.Public.NamespaceSelection
{
    internal class CustomData : Dictionary<object, object>
    {
        private static CustomData _instance;
        internal static CustomData Instance
        {
            get
            {
                // Later reads reuse that object, so entries added anywhere are seen everywhere.
                if (_instance == null)
                {
                    _instance = new CustomData();
                }
                return _instance;
            }
        }
    }
}
