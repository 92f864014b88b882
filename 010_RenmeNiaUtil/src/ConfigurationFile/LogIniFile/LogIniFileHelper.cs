/*
 * Reports whether the logins file holds at least one Login element; any failure while opening or
 * reading it counts as having no recent logins.
 */
namespace RenmeNia.Util.ConfigurationFile.LogIniFile
{
    public static class LogIniFileHelper
    {
        public static bool HasRecentLogins()
        {
            var fName = ConfigFile.GetPath(@"Logins.xml");
            try
            {
                var handler = new ConfigFile(fName);
                return handler.Root is not null && handler.Root.GetElementsByTagName("Login").Count > 0;
            }
            catch
            {
                return false;
            }
        }

    }
}
