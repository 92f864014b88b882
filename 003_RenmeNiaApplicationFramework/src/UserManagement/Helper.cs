/*
 * Converts a string to lower case, mapping null to an empty string.
 */
namespace RenmeNia.ApplicationFramework.UserManagement
{
    internal static class Helper
    {
        internal static string ToLower(string str)
        {
            if (str == null)
                return string.Empty;
            return str.ToLower();
        }
    }
}
