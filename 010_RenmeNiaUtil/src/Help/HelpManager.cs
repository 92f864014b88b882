using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using RenmeNia.Core.Registry;
using RenmeNia.Nls;
using RenmeNia.Util.ConfigurationFile;

namespace RenmeNia.Util.Help {
    /// <summary>
    /// Provides some common methods to show help documentation.
    /// </summary>
    public static class HelpManager {
        /// <summary>
        /// Returns the path to the default internet browser, found in registry.
        /// </summary>
        /// <returns>Full path to the internet browser.</returns>
        public static string GetDefaultBrowserPath() {
            // A configured browser path takes precedence over the user's association.
            var ret = RegistryManager.RegistryManager.GetValue(RegistryEntry.LocalHelpBrowserKey);
            if (ret != null) return ret;
			
						RegistryKey key;
            key =
	            Registry.CurrentUser.OpenSubKey(
		            @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice", false);
            if (key != null) {
	            var progId = (((string) key.GetValue("ProgId")))?.Trim();
	            if (!string.IsNullOrEmpty(progId)) {
		            // The command string is either a quoted path or a path up to the first space;
		            // arguments are dropped.
		            key = Registry.ClassesRoot.OpenSubKey(progId + @"\shell\open\command", false);
		            if (key != null) {
			            // A missing default value throws here, reported by CallHelp.
			            ret = ((string) key.GetValue(null)).Trim();
			            if (ret[0] == '"') return ret.Split('"')[1];
						 return ret.Split(' ')[0];
		            }
	            }
            }
						
						// Fallback when no user choice exists for http.
						key = Registry.ClassesRoot.OpenSubKey(@"http\shell\open\command", false);
            if (key == null) return null;
            ret = ((string) key.GetValue(null)).Trim();
            if (ret[0] == '"') return ret.Split('"')[1];
            return ret.Split(' ')[0];
        }

        /// <summary>
        /// Returns the web address of the modul help.
        /// </summary>
        /// <param name="def">The anchor.</param>
        /// <returns>Web address of the module help.</returns>
        public static string GetAddress(string def) {
            // A configured file location is replaced by the online address when online help is on;
            // otherwise it is used as configured.
            var insideUrl = RegistryManager.RegistryManager.GetValue(RegistryEntry.LocalHelpURLAppPath);
            string homeDir;
            if (GlobalOptions.UseOnlineHelp) {
                if (string.IsNullOrEmpty(insideUrl)) {
                    insideUrl = $"https://help.docs.example/{AssemblyVersionInfo.ShortInfo}/";
                }
                else {
                    Uri url = new Uri(insideUrl);
                    insideUrl = url.IsFile ? 
						"https://help.docs.example/" + AssemblyVersionInfo.ShortInfo + "/" : 
						$"{url}{AssemblyVersionInfo.ShortInfo}/";
                }
            }
            // Neither online help nor a configured location leaves no address to build.
            if (string.IsNullOrEmpty(insideUrl)) throw new Exception(NlsErr.NoHelpVariable);
            // A trailing separator makes the relative path append rather than replace the last
            // segment.
            if (!insideUrl.EndsWith("\\") && !insideUrl.EndsWith("/")) insideUrl += "/";
            Uri homeUrl = new Uri(insideUrl);
            
            homeDir = "Enterprise";
            homeDir = Path.Combine(homeDir, RegistryManager.RegistryManager.IsLanguageGerman ? "de-de" : "en-us");
            homeDir = Path.Combine(homeDir, "index_CSH.htm");

            // e.g. base ending in /help/ gives /help/Enterprise/en-us/index_CSH.htm, then #anchor
            // when given.
            Uri url2 = new Uri(homeUrl, homeDir);
            string tmp = url2.AbsoluteUri + (def == null ? string.Empty : "#" + def);
            return tmp;
        }

        /// <summary>
        /// Invokes the help viewer to show the help topic representing by given anchor.
        /// </summary>
        /// <param name="def">The anchor.</param>
        public static void CallHelp(string def) {
            // Declared outside the try so the error text can name the browser path, which stays
            // null if address lookup failed.
            string defaultBrowserPath = null;
            try {
                var webAddress = GetAddress(def);
                defaultBrowserPath = GetDefaultBrowserPath();
                Process.Start(defaultBrowserPath, webAddress);
            }
            catch (Exception ex) {
                var tmp = string.Format(NlsErr.InternetBrowserError, defaultBrowserPath, ex.Message);
                FrameworkWrapper.FrameworkAccess.Error(null, NlsDlg.TitleError, tmp);
            }
        }

        /// <summary>
        /// Executes the help command (F1).
        /// </summary>
        /// <param name="e">The routed event args of the command.</param>
        /// <param name="def">The anchor to the help topic.</param>
        /// <returns>True if the command was identified and executed. Otherwise false.</returns>
        public static bool ExecuteHelp(ExecutedRoutedEventArgs e, string def) {
            var excommand = e.Command as Public.ExtCommand;
            // Only the extended command named Help is handled; others fall through to the caller.
            if (excommand == null || excommand.Identifier != "Help") return false;
            CallHelp(def);
            e.Handled = true;
            return true;
        }
    }
}
