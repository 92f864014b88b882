/*
 * Reads users and groups from an LDAP directory through System.DirectoryServices and turns each
 * search hit into an LDapUser or LDapGroup object that carries a domain name. The public list
 * methods build or take a filter, GetLdapInformation runs a paged subtree search, and the private
 * list overloads resolve the domain once per search from the partitions container, falling back to
 * the DC components of each hit's path. Errors are stored in LDapException and sent to the
 * protocol callback if one was set, otherwise shown in an error dialog. When Ino.Debug is on,
 * calls and raw results are also written to text files in the temp directory.
 */
namespace RenmeNia.ApplicationFramework.UserManagement
{
    using System.Collections;
    using System.Collections.Generic;
    using System.DirectoryServices;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Text;
    using RenmeNia.ApplicationFramework.Util;
    using RenmeNia.ApplicationFramework.UserManagement.Classes;
    using RenmeNia.API.util;
    using RenmeNia.Core.Logging;
    using RenmeNia.Core.Registry;
    using RenmeNia.Util;
    using RenmeNia.Util.RegistryManager;
    using RenmeNia.Windows.StandardDialog;
    using System;
    using RenmeNia.ApplicationFramework.Public;

    public static class LDapHelper
    {
        static Tracer _Tracer;
        /// <summary>
        /// Creates the tracer named LDAP on first use and reuses it afterwards.
        /// </summary>
        static Tracer Tracer
        {
            get { return _Tracer ?? (_Tracer = Tracer.Get("LDAP")); }
        }

        /// <summary>
        /// Holds the last exception passed to ShowExceptionMessage until ClearDapException is
        /// called, so callers can inspect it after a list method returned null.
        /// </summary>
        public static Exception LDapException { get; private set; } = null;

        /// <summary>
        /// Gates every protocol line and debug file write in this class.
        /// </summary>
        static bool Debug { get { return Ino.Debug; } }

        public static void ClearDapException()
        {
            LDapException = null;
        }

        /// <summary>
        /// Debug file names, combined with RegistryManager.INOTMP by DebugOut; user searches and
        /// group searches write to separate files.
        /// </summary>
        const string USER_FILE = "user.txt";
        const string GROUP_FILE = "group.txt";

        /// <summary>
        /// Optional sink for progress and error text; when it is set, ShowExceptionMessage writes
        /// to it instead of opening a message box.
        /// </summary>
        static ProtocolCallback ProtocolCB;

        public static void SetProtocolCallback(ProtocolCallback protCb)
        {
            ProtocolCB = protCb;
        }

        /// <summary>
        /// Finds the members of ldapGroup by searching for objects of LDapGroup.FilterObjectClass
        /// whose memberOf equals the group's escaped full path. If the path is empty, or the search
        /// yields null or no entries, the group's own GetUserList is used instead, so the result
        /// may come from either source and may still be null.
        /// </summary>
        public static List<LDapUser> GetUserList(LDapGroup ldapGroup, string server,  string searchUser, string pwd, string baseDN, bool useSSL)
        {
            string filter = string.Format("(&(objectClass={0})(memberOf={1}))", LDapGroup.FilterObjectClass, EscapeLdapFilterValue(ldapGroup.FullPath));
            // Collects the call description first and the hit count later, so the final debug line
            // shows both.
            StringBuilder debugInf = new StringBuilder();

            if (Debug)
            {
                string usr = searchUser ?? SystemUtils.SystemUser;
                debugInf.Append("GetUserList(" + ldapGroup.Domain + "\\" + ldapGroup.Name + ", " + server + ", " + usr + ", " + baseDN + ", " + filter + ")");
                WriteProtocol(string.Format("{0} ...", debugInf), 0);
                DebugOut(USER_FILE, string.Format("{0} ...", debugInf));
            }
           

            List<LDapUser> lst = null;
            if (!string.IsNullOrEmpty(ldapGroup.FullPath))
                lst = GetUserList(server, searchUser, pwd, baseDN, filter, useSSL);


            if (lst == null || lst.Count == 0)
                lst = ldapGroup.GetUserList(server, searchUser, pwd, useSSL);

            if (Debug)
            {
                // -1 marks a null result in the debug output, to tell it apart from an empty list.
                int cnt = lst?.Count ?? -1;
                debugInf.AppendLine(string.Format(" -> #{0}", cnt));
                string text = debugInf.ToString();
                WriteProtocol(text, 0);
                DebugOut(USER_FILE, text);
            }

            return lst;
        }

        /// <summary>
        /// Escapes the characters that are special in LDAP filter values as a backslash plus two
        /// hex digits, so a DN with parentheses cannot break the filter. Example: A(B)* becomes
        /// A\28B\29\2a. Null or empty input is returned unchanged.
        /// </summary>
        private static string EscapeLdapFilterValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            StringBuilder sb = new StringBuilder();
            foreach (char ch in value)
            {
                switch (ch)
                {
                    case '\\': sb.Append("\\5c"); break;
                    case '*': sb.Append("\\2a"); break;
                    case '(': sb.Append("\\28"); break;
                    case ')': sb.Append("\\29"); break;
                    case '\0': sb.Append("\\00"); break;
                    default: sb.Append(ch); break;
                }
            }
            return sb.ToString();
        }


        /// <summary>
        /// Runs the search with the attributes LDapUser needs and converts the hits; returns null
        /// if the search could not be run.
        /// </summary>
        public static List<LDapUser> GetUserList(string server, string searchUser, string pwd, string baseDN, string filter, bool useSSL)
        {
            SearchResultCollection ldapInfos = GetLdapInformation(server, searchUser, pwd, baseDN, filter, LDapUser.PropertiesToLoad, useSSL);
            return GetUserList(server, ldapInfos);
        }

        /// <summary>
        /// Returns null when the search failed and an empty list when it found nothing, so the two
        /// cases stay distinguishable.
        /// </summary>
        private static List<LDapUser> GetUserList(string server, SearchResultCollection searchResultCollection)
        {
            if (searchResultCollection == null)
                return null;

            if (searchResultCollection.Count == 0)
                return new List<LDapUser>();

            DebugOut(USER_FILE, searchResultCollection);
            // Resolved once for all hits; when it comes back empty, each hit's domain is taken
            // from the DC components of its own path instead.
            string dNetBiosName = GetDomainNetBiosName(server);
            List<LDapUser> list = new List<LDapUser>();
            foreach (SearchResult ldapSearchResult in searchResultCollection)
            {
                string dom = (string.IsNullOrEmpty(dNetBiosName) ? GetDomain(ldapSearchResult) : dNetBiosName);
                LDapUser lDapUser = new LDapUser(ldapSearchResult, dom);
                // Hits lacking a name or domain are dropped and, in debug mode, dumped under a
                // marker header.
                if (string.IsNullOrEmpty(lDapUser.Name) || string.IsNullOrEmpty(lDapUser.Domain))
                {
                    DebugOut(USER_FILE, ldapSearchResult, "*** Eintrag wird ignoriert ***");
                }
                else
                {
                    list.Add(lDapUser);
                    if (Debug)
                    {
                        string text6 = "  -> " + lDapUser.Domain + "\\" + lDapUser.Name;
                        WriteProtocol(text6, 0);
                        DebugOut(USER_FILE, text6);
                    }
                }
            }
            // Sorted with LDapUser's default comparison.
            list.Sort();
            return list;
        }

        /// <summary>
        /// Same flow as the user search, but with LDapGroup's attributes and the group debug file;
        /// the filter is passed through as given.
        /// </summary>
        public static List<LDapGroup> GetGroupList(string server, string searchUser, string pwd, string baseDN, string filter, bool useSSL)
        {
            StringBuilder debugInf = new StringBuilder();
            if (Debug)
            {
                string usr = searchUser ?? SystemUtils.SystemUser;
                debugInf.Append("GetGroupList(" + server + ", " + usr + ", " + baseDN + ", " + filter + ")");
                WriteProtocol(string.Format("{0} ...", debugInf), 0);
                DebugOut(GROUP_FILE, string.Format("{0} ...", debugInf));
            }
            SearchResultCollection ldapInfos = GetLdapInformation(server, searchUser, pwd, baseDN, filter, LDapGroup.PropertiesToLoad, useSSL);
            var lst = GetGroupList(server, ldapInfos);
            if (Debug)
            {
                int cnt = lst?.Count ?? -1;
                debugInf.AppendLine(string.Format(" -> #{0}", cnt));
                string text = debugInf.ToString();
                WriteProtocol(text, 0);
                DebugOut(GROUP_FILE, text);
            }
            return lst;
        }

        /// <summary>
        /// Mirrors the user conversion: null for a failed search, an empty list for no hits, and
        /// entries without name or domain skipped.
        /// </summary>
        private static List<LDapGroup> GetGroupList(string server, SearchResultCollection searchResultCollection)
        {
            if (searchResultCollection == null)
                return null;

            if (searchResultCollection.Count == 0)
                return new List<LDapGroup>();

            DebugOut(GROUP_FILE, searchResultCollection);
            string dNetBiosName = GetDomainNetBiosName(server);
            List<LDapGroup> list = new List<LDapGroup>();
            foreach (SearchResult ldapSearchResult in searchResultCollection)
            {
                string dom = (string.IsNullOrEmpty(dNetBiosName) ? GetDomain(ldapSearchResult) : dNetBiosName);
                LDapGroup lDapGruppe = new LDapGroup(ldapSearchResult, dom);
                if (string.IsNullOrEmpty(lDapGruppe.Name) || string.IsNullOrEmpty(lDapGruppe.Domain))
                {
                    DebugOut(GROUP_FILE, ldapSearchResult, "*** Eintrag wird ignoriert ***");
                }
                else
                {
                    list.Add(lDapGruppe);
                    if (Debug)
                    {
                        string text = "  -> " + lDapGruppe.Domain + "\\" + lDapGruppe.Name;
                        WriteProtocol(text, 0);
                        DebugOut(GROUP_FILE, text);
                    }
                }
            }
            list.Sort();
            return list;
        }

        /// <summary>
        /// Returns the first value of propName, or null when the attribute is missing or has no
        /// values.
        /// </summary>
        internal static string GetPropertyValue(SearchResult searchResult, string propName, bool showException = true)
        {
            List<string> propertyValueList = GetPropertyValueList(searchResult, propName, showException);
            if (propertyValueList != null && propertyValueList.Count > 0)
            {
                return propertyValueList[0];
            }
            return null;
        }

        /// <summary>
        /// Converts every value of the attribute with ToString; a null searchResult or a missing
        /// attribute gives an empty list. With showException true an error is reported through
        /// ShowExceptionMessage and the values collected so far are returned; with false it is
        /// rethrown, which DebugOut relies on to note the error per attribute.
        /// </summary>
        internal static List<string> GetPropertyValueList(SearchResult searchResult, string propName, bool showException = true)
        {
            List<string> list = new List<string>();
            try
            {
                if (searchResult?.Properties[propName] != null && searchResult.Properties[propName].Count > 0)
                {
                    foreach (object item2 in searchResult.Properties[propName])
                    {
                        list.Add(item2.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                if (showException)
                    ShowExceptionMessage("GetPropertyValueList(" + searchResult?.Path + ", " + propName + ") -> " + ex.Message, ex);
                else
                    throw;
            }
            return list;
        }

        private static SearchResultCollection GetLdapInformation(string server, string searchUser, string pwd, string baseDN, string filter, List<string> propertiesToLoad, bool useSSL)
        {
            // Joined with commas only for the trace header.
            string properties = string.Empty;
            for (int i = 0; i < propertiesToLoad.Count; i++)
            {
                properties += propertiesToLoad[i];
                if (i < propertiesToLoad.Count - 1)
                    properties += ", ";                
            }

            string searchUsr = searchUser ?? SystemUtils.SystemUser;
            string header = "GetLdapInformation(server='" + server + "', searchUser='" + searchUsr + "', baseDN='" + baseDN + "', filter='" + filter + "', propertiesToLoad='" + properties + "')";
            // A blank server returns null without contacting any directory, which the list methods
            // pass on as a failed search.
            if (string.IsNullOrWhiteSpace(server))
            {
                Tracer.Print(header + " -> server ist null", false);
                return null;
            }
            try
            {
                // Starts the timer whose elapsed time PrintTime adds to the trace line below.
                Tracer.SetStartTime();
                string ldapBase = GetLdapBase(server, baseDN);
                // useSSL requests an encrypted channel; otherwise no authentication flags are
                // passed. A null searchUser and pwd leave the credentials to the current security
                // context.
                AuthenticationTypes authenticationType = useSSL ? AuthenticationTypes.Encryption : AuthenticationTypes.None;
                DirectoryEntry directoryEntry = new DirectoryEntry(ldapBase, searchUser, pwd, authenticationType);
                SearchResultCollection searchResultCollection;
                using (directoryEntry)
                {
                    using (DirectorySearcher directorySearcher = new DirectorySearcher(directoryEntry))
                    {
                        directorySearcher.Filter = filter;
                        directorySearcher.SearchScope = SearchScope.Subtree;
                        // A non-zero page size makes the searcher fetch results in pages, so
                        // searches returning more entries than the server's size limit still
                        // deliver all hits.
                        directorySearcher.PageSize = 500;
                        foreach (string item in propertiesToLoad)
                        {
                            directorySearcher.PropertiesToLoad.Add(item);
                        }
                        searchResultCollection = directorySearcher.FindAll();
                    }
                }
                header += string.Format(" -> #{0}", searchResultCollection.Count);
                Tracer.PrintTime(header);                
                return searchResultCollection;
            }
            catch (Exception ex)
            {
                // Any failure, such as an unreachable server or rejected credentials, is recorded
                // and reported, and null is returned.
                ShowExceptionMessage(header, ex);
                return null;
            }
        }

        private static string GetLdapBase(string server, string baseDN = null)
        {
            if (!string.IsNullOrEmpty(baseDN))
                return "LDAP://" + server + "/" + baseDN;
            return "LDAP://" + server;
        }

        /// <summary>
        /// Finds the NetBIOS name of the domain on server. The result is lower case, or an empty
        /// string when no name is found, or null if rootDSE cannot be read. The naming contexts
        /// come from the rootDSE of the default server, while the partitions container of the
        /// configuration context is read on server.
        /// </summary>
        private static string GetDomainNetBiosName(string server)
        {
            string result = null;
            // The attribute name can be set by the Attr DomainName entry of the ini file; only the
            // search fallback below uses it.
            string ldapNetBiosAttribute = GetValueFromLdapIniFile("Attr DomainName");
            if (String.IsNullOrEmpty(ldapNetBiosAttribute))
                ldapNetBiosAttribute = "NetBIOSName";
            
            DirectoryEntry directoryEntry0 = new DirectoryEntry("LDAP://rootDse");
            string defaultNamingContext;
            string configurationNamingContext;
            try
            {
                defaultNamingContext = directoryEntry0.Invoke("GET", new object[1] { "defaultNamingContext" })?.ToString();
                configurationNamingContext = directoryEntry0.Invoke("GET", new object[1] { "ConfigurationNamingContext" })?.ToString();
            }
            catch (Exception ex)
            {
                Tracer.Print("GetDomainNetBiosName(" + server + ") -> " + ex.Message, true);
                return null;
            }
            DirectoryEntry directoryEntry1 = new DirectoryEntry(GetLdapBase(server) + "/CN=Partitions," + configurationNamingContext);
            try
            {
                // First pass: walks the child entries and takes NetBIOSName from the one whose
                // nCName matches the default naming context, ignoring case.
                foreach (object child in directoryEntry1.Children)
                {
                    if (child is DirectoryEntry directoryEntry)
                    {
                        string propertyValue = (string)directoryEntry.Properties["nCName"][0];
                        if (string.Equals(defaultNamingContext, propertyValue, StringComparison.CurrentCultureIgnoreCase))
                        {
                            result = (string)directoryEntry.Properties["NetBIOSName"][0];
                            string text = "GetDomainNetBiosName(" + server + ", " + propertyValue + ") -> " + result;
                            Tracer.Print(text, false);
                            break;
                        }
                    }
                    else
                    {
                        Tracer.Print($"GetDomainNetBiosName({server}) : dirEntry.Child={child}", false);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure here is only traced; the search below still gets a chance.
                Tracer.Print("GetDomainNetBiosName(" + server + ") -> " + ex.Message, true);
            }
            // Second pass, used when the first found nothing: searches the partitions container
            // for the matching nCName and takes the first non-empty value of the configured
            // attribute.
            if (string.IsNullOrEmpty(result))
            {
                try
                {
                    string filter = "(nCName=" + defaultNamingContext + ")";
                    string[] propertiesToLoad = new string[1] { ldapNetBiosAttribute };
                    DirectorySearcher directorySearcher1 = new DirectorySearcher(directoryEntry1, filter, propertiesToLoad, SearchScope.Subtree);
                    SearchResultCollection searchResultCollection2 = directorySearcher1.FindAll();
                    foreach (object item in searchResultCollection2)
                    {
                        result = GetPropertyValue((SearchResult)item, ldapNetBiosAttribute);
                        string text2 = "GetDomainNetBiosName(" + server + ", " + ldapNetBiosAttribute + ") -> " + result;
                        Tracer.Print(text2, false);
                        if (!string.IsNullOrEmpty(result))
                        {
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Tracer.Print("GetDomainNetBiosName(" + server + ") -> " + ex.Message, true);
                }
            }
            // Null becomes an empty string here, which the callers' IsNullOrEmpty checks treat the
            // same way.
            return Helper.ToLower(result);
        }

        /// <summary>
        /// Derives a dotted domain from the first path segment that contains DC=; for example, a
        /// path ending in CN=x,DC=a,DC=b gives a.b in lower case. When no segment contains DC=, the
        /// current system domain is returned unchanged. Both checks are case-sensitive.
        /// </summary>
        private static string GetDomain(SearchResult ldapSearchResult)
        {
            string path = ldapSearchResult.Path;
            string[] array = path.Split('/');
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i].Contains("DC="))
                {
                    string[] array2 = array[i].Split(',');
                    string text = "";
                    string[] array3 = array2;
                    foreach (string text2 in array3)
                    {
                        if (text2.StartsWith("DC="))
                        {
                            if (!string.IsNullOrEmpty(text))
                            {
                                text += ".";
                            }
                            text += text2.Substring(3);
                        }
                    }
                    Tracer.Print("GetDomain(" + path + ") -> " + text, false);
                    return Helper.ToLower(text);
                }
            }
            Tracer.Print("GetDomain(" + path + ") -> " + SystemUtils.Domain, false);
            return SystemUtils.Domain;
        }

        /// <summary>
        /// Records ex in LDapException and traces the full text. The error dialog appears only when
        /// no protocol callback took the text, showing the full text in debug mode and just the
        /// message otherwise.
        /// </summary>
        private static void ShowExceptionMessage(string msg, Exception ex)
        {
            LDapException = ex;
            string exceptionText = GetExceptionText(msg, ex);
            Tracer.Print(exceptionText, true);
            if (!WriteProtocol("\n" + exceptionText + "\n", 0))
            {
                Msg.Error(Debug ? exceptionText : ex.Message);
            }
        }

        /// <summary>
        /// Returns false when no callback is set, which tells the caller to fall back to other
        /// output.
        /// </summary>
        private static bool WriteProtocol(string msg = "\n", int leadingBlanks = 0)
        {
            if (ProtocolCB == null)
                return false;
            ProtocolCB(msg, leadingBlanks);
            return true;
        }

        /// <summary>
        /// Builds the caller's message, a blank line, the exception message, the inner exception
        /// message, the server's extended error for DirectoryServicesCOMException, then the stack
        /// trace.
        /// </summary>
        private static string GetExceptionText(string msg, Exception e)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine(msg);
            stringBuilder.AppendLine();
            stringBuilder.AppendLine("Exception Message: " + e.Message);
            if (e.InnerException != null)
            {
                stringBuilder.AppendLine(e.InnerException.Message);
            }
            if (e is DirectoryServicesCOMException ex)
            {
                stringBuilder.AppendLine("ExtendedErrorMessage: " + ex.ExtendedErrorMessage);
            }
            stringBuilder.Append(e.StackTrace);
            return stringBuilder.ToString();
        }

        private static void DebugOut(string fName, SearchResultCollection ldapInfo)
        {
            if (!Debug)
                return;
            if (ldapInfo == null)
                return;
            foreach (SearchResult item in ldapInfo)
            {
                DebugOut(fName, item);
            }
        }

        /// <summary>
        /// Writes each attribute with its first value under a header that defaults to the entry's
        /// path; entries without attributes are skipped.
        /// </summary>
        private static void DebugOut(string fName, SearchResult searchResult, string header = null)
        {
            if (!Debug)
                return;
            ICollection propertyNames = searchResult.Properties.PropertyNames;
            if (propertyNames == null)
                return;
            if (propertyNames.Count == 0)
                return;
            if (header == null)
                header = searchResult.Path;
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("  *** " + header + " ***");
            foreach (string item in propertyNames)
            {
                try
                {
                    // showException is false so a failing attribute becomes an error line in the
                    // dump instead of opening a dialog.
                    stringBuilder.AppendLine("  " + item + ": " + GetPropertyValue(searchResult, item, false));
                }
                catch (Exception ex)
                {
                    stringBuilder.AppendLine("  " + item + " -> " + ex.Message);
                }
            }
            DebugOut(fName, stringBuilder.ToString());
        }

        /// <summary>
        /// Holds one synchronized writer per file path, opened on first write and kept open; the
        /// StreamWriter constructor overwrites an existing file, so output starts afresh the first
        /// time a file is written in a run.
        /// </summary>
        private static readonly Dictionary<string, TextWriter> DebugDict = new Dictionary<string, TextWriter>();
        private static void DebugOut(string fName, string text)
        {
            if (!Debug)
                return;
            if (string.IsNullOrEmpty(text))
                return;
            string fPath = Path.Combine(RegistryManager.INOTMP, fName);
            if (!DebugDict.ContainsKey(fPath))
            {
                DebugDict.Add(fPath, TextWriter.Synchronized(new StreamWriter(fPath)));
            }
            TextWriter textWriter = DebugDict[fPath];
            textWriter.Write(text + "\r\n");
            // Flushed after each write so the file can be read while the program runs.
            textWriter.Flush();
        }

        const string LdapIniFile = "inoldap.ini";
        const string LdapEnvSection = "LDAP Sync";
        /// <summary>
        /// Filled on the first call and never reloaded; it stays empty or partial if reading the
        /// ini file failed.
        /// </summary>
        private static Dictionary<string, string> LdapDict = null;
        /// <summary>
        /// Looks up entryName in the LDAP Sync section of inoldap.ini in RegistryManager.INODIR;
        /// returns null when the entry is absent.
        /// </summary>
        internal static string GetValueFromLdapIniFile(string entryName)
        {
            string result;
            if (LdapDict == null)
            {
                LdapDict = new Dictionary<string, string>();
                try
                {
                    string iniPath = Path.Combine(RegistryManager.INODIR, LdapIniFile);
                    InoIniFileHelper ini = new InoIniFileHelper(iniPath);
                    var names = ini.GetValueNames(LdapEnvSection);
                    foreach (var n in names)
                    {
                        var v = ini.GetValue(LdapEnvSection, n);
                        // Add throws on a repeated name; the catch below traces that, and the
                        // remaining entries are not loaded.
                        LdapDict.Add(n, v);

                        string text = iniPath + "::[LDAP Sync] : " + n + " = " + v;
                        Tracer.Print(text, false);
                    }
                }
                catch (Exception ex)
                {
                    string text = "GetValueFromLdapIniFile -> " + ex.Message;
                    Tracer.Print(text, true);
                }
            }
            return LdapDict.TryGetValue(entryName, out result) ? result : null;
        }
    }
}
