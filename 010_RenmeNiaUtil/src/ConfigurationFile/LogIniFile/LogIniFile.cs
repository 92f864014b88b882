/*
 * Keeps the recent-login list that is stored in Logins.xml. Reading builds one ordered list with
 * pinned entries first, each group sorted newest timestamp first. Writing saves Excellence-type
 * entries from the first twenty positions and rebuilds the application's jump list from the same
 * entries. Every constructor reads the file at once, so callers change the in-memory list through
 * Insert, Remove, RemoveAt or ChangePinState and must call WriteIniFile to keep the change.
 * RecentLoginListUpdate chains these steps for one login, and a read with the license server check
 * also flags running servers and drops entries whose model file is gone.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using RenmeNia.API;
using RenmeNia.API.client;
using RenmeNia.API.icw2elem;
using RenmeNia.API.srv;
using RenmeNia.Core.Logging;
using RenmeNia.Nls;
using RenmeNia.Nls.IcwModel;
using RenmeNia.Util.Extensions;
using RenmeNia.Util.InternalDebug;
using RenmeNia.Util.Url;
using ReachFramework = System.Windows;
using System.Xml;
using System.Windows.Shell;
using RenmeNia.API.util;

namespace RenmeNia.Util.ConfigurationFile.LogIniFile
{
    public class LogIniFile
    {
        /// <summary>
        /// Model from the previous RecentLoginListUpdate call that had a login, shared by all
        /// instances, so a repeated update for an equal model skips the file read and write.
        /// </summary>
        private static Model? _lastRecentModel;

        public string? IniFile { get; set; }
        private static Tracer? _logIniFileTracer;
        /// <summary>
        /// Created on first use and then reused by every instance.
        /// </summary>
        private static Tracer LogIniFileTracer => _logIniFileTracer ??= Tracer.Get("LogIniFile");
        /// <summary>
        /// In-memory recent-login list; ReadIniFile replaces it after each parsed node, and its
        /// order is the order that is written and offered in the jump list.
        /// </summary>
        public List<LogEntry> LogEntry { get; private set; } = [];
        /// <summary>
        /// Result of the last ReadIniFile; RecentLoginListUpdate writes only when it is true, so a
        /// file that could not be read is not replaced by a list built from a partial or empty
        /// read.
        /// </summary>
        private bool _readSucceeded;

        /// <summary>
        /// Reads the file immediately; checkLicSrv turns on the license server query and the model
        /// file checks, which can remove entries and rewrite the file.
        /// </summary>
        public LogIniFile(bool checkLicSrv)
        {
            ReadIniFile(checkLicSrv);
        }

        /// <summary>
        /// Reads without the license server check, so no entries are removed or rewritten while
        /// loading.
        /// </summary>
        public LogIniFile() : this(false) { }

        /// <summary>
        /// License server of the current license manager, used as the host to query for active
        /// projects.
        /// </summary>
        private LicenseServer OwnLicSrv => LicenseManager.Instance.LicenseServer;

        /// <summary>
        /// Updates list of recent connection about connection via login dialog etc.
        /// If the passed model have the same current connection details as the last internal known model the passed model is representing
        /// no update will be performed.
        /// </summary>
        /// <param name="mdl">The model which current connection details should be used for update of recent login list.</param>
        /// <param name="fileName">Defines connections target. If set it it contains the file path to the model file otherwise the server/model is defined by the model name.</param>
        /// <returns>Entry which was placed as first at the recent login list. <c>Null</c> if no update was performed.</returns>
        public static LogEntry? RecentLoginListUpdate(Model mdl, string? fileName = null)
        {
            // Without a login nothing is recorded, and _lastRecentModel keeps its previous value.
            if (!mdl.HasLogin)
            {
                return null;
            }

            // The model root's bitmap name is stored as the entry's symbol, with a fixed default
            // symbol when it is empty.
            string imageFile = mdl.AsExcellenceModel.ModelRoot.Bitmap;
            if (string.IsNullOrEmpty(imageFile))
            {
                imageFile = @"crep_i4umodel";
            }

            // User and role come from the login cache of the model's login id, not from the model
            // itself.
            var lastLogin = mdl.Login.AsExcellence.LoginId.GetLoginCache();
            var userName = lastLogin.UserName;
            var roleName = lastLogin.RoleName;

            // For file-based connections only the last path segment is shown as the model name,
            // while the full path is kept in the entry's Path.
            var modelName = string.IsNullOrEmpty(fileName) ? mdl.Name! : Path.GetFileName(fileName);
            // Private servers are recorded under the localized model-file label instead of a
            // server name. The timestamp is the UTC date as a long date string, which ReadIniFile
            // later parses with DateTime.TryParse for sorting. New entries start unpinned, and
            // Insert copies the pin state of an equal existing entry.
            var newEntry = new LogEntry(mdl.Server.IsPrivate ? NlsName.ModelFile : mdl.Server.Name, mdl.ModelType.ToString(), imageFile, modelName, userName, roleName,
                true, SystemUtils.FQHostName, DateTime.UtcNow.ToLongDateString(), lastLogin.LogStatus, LicenseManager.Instance.Edition, false, fileName, mdl.VersionName);

            // only update list if needed
            if (!mdl.Equals(_lastRecentModel))
            {
                // A fresh instance rereads the file, so entries written since any earlier read are
                // kept before the new entry is put at the front.
                var iniFile = new LogIniFile();
                if (iniFile._readSucceeded)
                {
                    // Insert drops the equal older entry, so one connection appears only once and
                    // moves to the top.
                    iniFile.Insert(newEntry);
                    iniFile.WriteIniFile();
                }
            }

            // mark this model as last accessed
            _lastRecentModel = mdl;
            // The new entry is returned even when the model matched the previous one and the file
            // was left alone; null comes only from a model without login.
            return newEntry;
        }

        /// <summary>
        /// Writes logins file entries.
        /// </summary>
        public void WriteIniFile()
        {
            var fName = ConfigFile.GetPath(@"Logins.xml");
            LogIniFileTracer.SetStartTime();
            try
            {
                // Login nodes are added to this handler's root, and the handler is written to the
                // logins file at the end.
                var handler = new ConfigFile();

                JumpList? jList = null;
                // A jump list is only available while a WPF application is running; otherwise only
                // the file is written.
                if (ReachFramework.Application.Current is not null)
                {
                    jList = JumpList.GetJumpList(ReachFramework.Application.Current);
                }

                // Cleared first, so the jump list holds the same entries as the file after this
                // write.
                jList?.JumpItems.Clear();

                // Only the first twenty positions are considered, and entries of another model
                // type among them are skipped without being replaced. For example, if 3 of the
                // first 20 are another type, 17 nodes are written and every entry past position 20
                // is dropped.
                for (var i = 0; i < LogEntry.Count && i < 20; i++)
                {
                    if (LogEntry[i].MTypeName.Equals(K_ADMODEL.Excellence.ToString()))
                    {
                        var xNode = XmlHelper.CreateXmlElement(handler.Root, "Login");
                        XmlHelper.CreateXmlAttribute(xNode, "RepType", LogEntry[i].RepositoryType.ToString());
                        XmlHelper.CreateXmlAttribute(xNode, "Repository", LogEntry[i].RepName);
                        XmlHelper.CreateXmlAttribute(xNode, "Modeltype", LogEntry[i].MTypeName);
                        XmlHelper.CreateXmlAttribute(xNode, "Symbol", LogEntry[i].SymbolName);
                        XmlHelper.CreateXmlAttribute(xNode, "Model", LogEntry[i].ModelName);
                        XmlHelper.CreateXmlAttribute(xNode, "User", LogEntry[i].UserName);
                        XmlHelper.CreateXmlAttribute(xNode, "Role", LogEntry[i].RoleName);
                        XmlHelper.CreateXmlAttribute(xNode, "Machine", LogEntry[i].MachineName);
                        XmlHelper.CreateXmlAttribute(xNode, "Timestamp", LogEntry[i].TimeStamp);
                        XmlHelper.CreateXmlAttribute(xNode, "LogStatus", LogEntry[i].LogStatus.ToString());
                        XmlHelper.CreateXmlAttribute(xNode, "Edition", LogEntry[i].Edition.ToString());
                        // Invariant culture writes True or False, which bool.Parse in ReadIniFile
                        // accepts.
                        XmlHelper.CreateXmlAttribute(xNode, "Pinned", LogEntry[i].IsPinned.ToString(CultureInfo.InvariantCulture));
                        // Null path and version are written as empty strings; ReadIniFile turns
                        // empty values back into null.
                        XmlHelper.CreateXmlAttribute(xNode, "Path", LogEntry[i].Path ?? "");
                        XmlHelper.CreateXmlAttribute(xNode, "Version", LogEntry[i].VersionName ?? "");

                        if (jList is not null)
                        {
                            AddToJumpList(jList, LogEntry[i]);
                        }
                    }
                }

                // Nothing changes in the shell's jump list until Apply commits the rebuilt items.
                jList?.Apply();

                handler.Write(fName);
                LogIniFileTracer.PrintTime(fName + @" written");
            }
            catch (Exception ex)
            {
                // Any failure is traced and logged, and the caller is not told; the file and jump
                // list may be left partly updated.
                LogIniFileTracer.PrintTime(fName + @" written -> " + ex.Message);
                Log.WritingIniFileErrorOut(fName, ex);
            }

        }

        /// <summary>
        /// Reads inifile entries
        /// </summary>
        public bool ReadIniFile(bool checkLicSrv)
        {
            // Stays true unless an exception reaches the catch below, which also stores it in
            // _readSucceeded.
            var returnValue = true;
            var fName = ConfigFile.GetPath(@"Logins.xml");
            LogIniFileTracer.SetStartTime();
            // Set when a file-based entry is removed, so the corrected list is written back after
            // reading.
            var hasFixed = false;

            try
            {
                var handler = new ConfigFile(fName);
                // With no root the list keeps its current content and the read still counts as
                // successful.
                if (handler.Root is not null)
                {
                    // Kept apart while parsing and joined after each node, which keeps pinned
                    // entries ahead of all others.
                    List<LogEntry> pinnedEntries = [];
                    List<LogEntry> normalEntries = [];
                    foreach (XmlNode node in handler.Root.GetElementsByTagName("Login"))
                    {
                        // Non-element matches are skipped.
                        if (node is XmlElement)
                        {
                            var attRepositoryName = XmlHelper.GetXmlAttribute(node, "Repository");
                            var attModelType = XmlHelper.GetXmlAttribute(node, "Modeltype");
                            var attSymbolName = XmlHelper.GetXmlAttribute(node, "Symbol");
                            var attModelName = XmlHelper.GetXmlAttribute(node, "Model");
                            var attUserName = XmlHelper.GetXmlAttribute(node, "User");
                            var attRoleName = XmlHelper.GetXmlAttribute(node, "Role");
                            var attMachineName = XmlHelper.GetXmlAttribute(node, "Machine");
                            var attTimeStamp = XmlHelper.GetXmlAttribute(node, "Timestamp");
                            var attLogStatus = XmlHelper.GetXmlAttribute(node, "LogStatus");
                            var attEdition = XmlHelper.GetXmlAttribute(node, "Edition");
                            var attPinned = XmlHelper.GetXmlAttribute(node, "Pinned");
                            var attPath = XmlHelper.GetXmlAttribute(node, "Path");
                            var attVersionName = XmlHelper.GetXmlAttribute(node, "Version");

                            // Nodes missing any required attribute are skipped silently.
                            // Path and Version are optional here.
                            if (attRepositoryName is not null && attModelType is not null && attSymbolName is not null && attModelName is not null && attUserName is not null && attRoleName is not null
                                && attMachineName is not null && attTimeStamp is not null && attLogStatus is not null && attEdition is not null && attPinned is not null)
                            {
                                string userName = attUserName.Value;
                                string roleName = attRoleName.Value;
                                K_LOGSTATUS loginStatus;
                                // Guest and model admin logins show the localized status name as
                                // user and role, so the stored names are ignored.
                                if (attLogStatus.Value.Equals(K_LOGSTATUS.Guest.ToString()))
                                {
                                    loginStatus = K_LOGSTATUS.Guest;
                                    userName = roleName = NlsK_LOGSTATUS.Guest;
                                }
                                else if (attLogStatus.Value.Equals(K_LOGSTATUS.ModelAdmin.ToString()))
                                {
                                    loginStatus = K_LOGSTATUS.ModelAdmin;
                                    userName = roleName = NlsK_LOGSTATUS.ModelAdmin;
                                }
                                else if (attLogStatus.Value.Equals(K_LOGSTATUS.Simulate.ToString()))
                                {
                                    // Simulated logins keep their stored user and role names.
                                    loginStatus = K_LOGSTATUS.Simulate;
                                }
                                else
                                {
                                    // Any other text, including unknown values, is read as a
                                    // normal login.
                                    loginStatus = K_LOGSTATUS.Normal;
                                }
                                LicenseEdition edition;
                                if (attEdition.Value.Equals(LicenseEdition.Integration.ToString()))
                                {
                                    edition = LicenseEdition.Integration;
                                }
                                else if (attEdition.Value.Equals(LicenseEdition.InnovatorCommunicator.ToString()))
                                {
                                    edition = LicenseEdition.InnovatorCommunicator;
                                }
                                else if (attEdition.Value.Equals(LicenseEdition.InnovatorCommunicator_Free.ToString()))
                                {
                                    edition = LicenseEdition.InnovatorCommunicator_Free;
                                }
                                else if (attEdition.Value.Equals(LicenseEdition.Community.ToString()))
                                {
                                    edition = LicenseEdition.Community;
                                }
                                else if (attEdition.Value.Equals(LicenseEdition.Professional.ToString()))
                                {
                                    edition = LicenseEdition.Professional;
                                }
                                else
                                {
                                    // An unknown edition text falls back to Standard.
                                    edition = LicenseEdition.Standard;
                                }
                                // bool.Parse throws on any text other than true or false in any
                                // letter case, which ends the whole read in the catch with a false
                                // result.
                                var isPinned = bool.Parse(attPinned.Value);
                                // An empty path becomes null, so the entry is treated as a server
                                // connection rather than a model file.
                                string? path = attPath is not null && !String.IsNullOrEmpty(attPath.Value) ? attPath.Value : null;
                                string? versionName = attVersionName is not null && !String.IsNullOrEmpty(attVersionName.Value) ? attVersionName.Value : null;

                                var entry = new LogEntry(attRepositoryName.Value, attModelType.Value, attSymbolName.Value, attModelName.Value, userName, roleName,
                                             true, attMachineName.Value, attTimeStamp.Value, loginStatus, edition, isPinned, path, versionName);
                                // Entries equal to one already read are skipped, so the first
                                // occurrence in the file wins.
                                if (!LogEntry.Contains(entry))
                                {
                                    if (entry.IsPinned)
                                    {
                                        // pinned entries should be at top
                                        bool inserted = false;
                                        // An unparsable timestamp becomes DateTime.MinValue and so
                                        // sorts after every dated entry.
                                        if (!DateTime.TryParse(entry.TimeStamp, out DateTime newEntryTime))
                                        {
                                            newEntryTime = DateTime.MinValue;
                                        }
                                        // The new entry goes before the first pinned entry that is
                                        // strictly older, keeping newest first. For example, times
                                        // 10, 8, 5 and a new 7 give 10, 8, 7, 5; an equal time
                                        // goes after the existing one, keeping file order.
                                        foreach (var pinned in pinnedEntries)
                                        {
                                            if (!DateTime.TryParse(pinned.TimeStamp, out DateTime pinnedEntryTime))
                                            {
                                                pinnedEntryTime = DateTime.MinValue;
                                            }
                                            if (pinnedEntryTime.Ticks < newEntryTime.Ticks)
                                            {
                                                pinnedEntries.Insert(pinnedEntries.IndexOf(pinned), entry);
                                                inserted = true;
                                                break;
                                            }
                                        }
                                        if (!inserted)
                                        {
                                            pinnedEntries.Add(entry);
                                        }
                                    }
                                    else
                                    {
                                        // sort the entries
                                        bool inserted = false;
                                        // Same ordering as for pinned entries: unparsable
                                        // timestamps count as oldest.
                                        if (!DateTime.TryParse(entry.TimeStamp, out DateTime newEntryTime))
                                        {
                                            newEntryTime = DateTime.MinValue;
                                        }
                                        foreach (var item in normalEntries)
                                        {
                                            if (!DateTime.TryParse(item.TimeStamp, out DateTime itemEntryTime))
                                            {
                                                itemEntryTime = DateTime.MinValue;
                                            }
                                            // Inserted before the first strictly older entry, so
                                            // equal timestamps keep their file order.
                                            if (itemEntryTime.Ticks < newEntryTime.Ticks)
                                            {
                                                normalEntries.Insert(normalEntries.IndexOf(item), entry);
                                                inserted = true;
                                                break;
                                            }
                                        }
                                        if (!inserted)
                                        {
                                            normalEntries.Add(entry);
                                        }
                                    }
                                    // Rebuilt after every accepted node, so the Contains check
                                    // above sees all entries read so far.
                                    LogEntry = pinnedEntries.Concat(normalEntries).ToList();
                                }
                            }
                        }
                    }

                    // The license server is queried only when asked for and only when there is
                    // something to check.
                    if (checkLicSrv && LogEntry.Count > 0)
                    {
                        // Project data from the main host's license server gives the repositories
                        // whose models are currently active.
                        var pData = LicenseServer.GetLicenseServer(OwnLicSrv.MainInohost).ProjectGetDataList(true, new InoVersion((string?)null));
                        var listCurrentAndActiveModels = new HashSet<string>();
                        foreach (var project in pData)
                        {
                            // The set holds keys in the form repository::model, matching the keys
                            // built for server entries below.
                            listCurrentAndActiveModels.AddRange(GetActiveModels(project.RepositoryList));
                        }
                        for (var i = 0; i < LogEntry.Count; i++)
                        {
                            var entry = LogEntry[i];
                            var path = entry.Path;
                            // Every entry starts as not running; only the checks below set it to
                            // true.
                            entry.ServerRunning = false;
                            if (string.IsNullOrEmpty(path))
                            {
                                LogEntry[i].ServerRunning = false;
                                // Only the last segment of the stored repository name is compared,
                                // because GetActiveModels also keys on a short repository name.
                                var repName = Path.GetFileName(LogEntry[i].RepName); //So only the File Name is used for checking if it is running on the system
                                var checkString = $@"{repName}::{LogEntry[i].ModelName}";
                                LogEntry[i].ServerRunning = listCurrentAndActiveModels.Contains(checkString);
                            }
                            else
                            {
                                // If the folder cannot be reached the entry is kept and stays not
                                // running, so an unavailable drive or share does not erase it.
                                if (IsDirectoryReachable(entry))
                                {
                                    if (ModelFileExists(entry))
                                    {
                                        entry.ServerRunning = true;
                                    }
                                    else
                                    {
                                        // The folder is reachable but the file is gone, so the
                                        // entry is dropped. Decrementing i makes the next entry,
                                        // which moved into this index, get checked too.
                                        LogEntry.Remove(entry);
                                        i--;
                                        hasFixed = true;
                                    }
                                }
                            }

                        }
                    }
                }
                LogIniFileTracer.PrintTime(fName + @" read");
            }
            catch (Exception ex)
            {
                // A failed read may leave a partly filled list; the false result stops
                // RecentLoginListUpdate from writing it back.
                LogIniFileTracer.PrintTime(fName + @" read -> " + ex.Message);
                Log.ReadingIniFileErrorOut(fName, ex);
                returnValue = false;
            }

            // corrected or restored lost nodes
            if (hasFixed)
            {
                // Writes the list without the removed file entries and also rebuilds the jump
                // list.
                WriteIniFile();
            }

            _readSucceeded = returnValue;
            return returnValue;
        }

        /// <summary>
        /// Collects repository::model keys for the Excellence models of every repository server
        /// that lacks the PrivateUnknownHost flag. A name that spans several lines is cut down to
        /// its last line, so "a\nb" yields keys starting with "b::".
        /// </summary>
        private HashSet<string> GetActiveModels(IEnumerable<RepositoryServer> listRep)
        {
            var listOfCurrentAndActiveModels = new HashSet<string>();
            foreach (var repServer in listRep)
            {
                if (!repServer.Status.HasFlag(ServerStatus.PrivateUnknownHost))
                {
                    var repName = repServer.Name!;
                    if (repName.Contains("\n"))
                    {
                        var nameArr = repName.Split(new[] { "\n" }, StringSplitOptions.None);
                        repName = nameArr[nameArr.Length - 1];
                    }
                    //open connection = visible
                    foreach (var model in repServer.Models.Where(mod => mod.ModelType.Equals(K_ADMODEL.Excellence)))
                    {
                        listOfCurrentAndActiveModels.Add($@"{repName}::{model.Name}");
                    }
                }
            }
            return listOfCurrentAndActiveModels;
        }

        /// <summary>
        /// Adds one entry to the jump list unless a task with the same description or a path item
        /// with the same path is already there. Because WriteIniFile clears the list first, this
        /// skips later entries that repeat an earlier display name or path in the same write.
        /// </summary>
        private void AddToJumpList(JumpList jList, LogEntry newEntry, int? pos = default)
        {
            if (jList is null)
            {
                return;
            }
            foreach (var item in jList.JumpItems)
            {
                if (item is JumpTask jumpItem && jumpItem.Description.Equals(GetEntryDescription(newEntry)))
                {
                    // get out of method
                    return;
                }
                else if (item is JumpPath jumpPath && jumpPath.Path.Equals(newEntry.Path))
                {
                    // get out of method
                    return;
                }
            }

            // entry not fond -> add
            if (string.IsNullOrEmpty(newEntry.Path))
            {
                // Server entries become tasks that restart the entry executable with -U and a URL
                // built from repository and model name.
                var innoUrl = new InnoUrl(newEntry.RepName, newEntry.ModelName, K_ADMODEL.Excellence);
                // The entry assembly's location with .dll replaced by .exe serves as both icon
                // source and launch path; it is null when there is no entry assembly.
                var mExecutableFile = Assembly.GetEntryAssembly()?.Location.Replace(".dll", ".exe");
                var newJumpTask = new JumpTask
                {
                    Title = newEntry.DisplayName,
                    Description = GetEntryDescription(newEntry),
                    IconResourcePath = mExecutableFile,
                    IconResourceIndex = 0,
                    CustomCategory = NlsWin.StartNetworkLogins,
                    ApplicationPath = mExecutableFile,
                    Arguments = @"-U " + innoUrl
                };
                // A non-negative pos inserts at that index, otherwise the item is appended;
                // WriteIniFile passes none, so jump list order follows the entry list.
                if (pos is not null && pos >= 0)
                {
                    jList.JumpItems.Insert(pos.Value, newJumpTask);
                    return;
                }
                else
                {
                    jList.JumpItems.Add(newJumpTask);
                }
            }
            else if (ModelFileExists(newEntry)) // only add if file path is valid
            {
                var jumpPath = new JumpPath
                {
                    Path = newEntry.Path,
                    CustomCategory = NlsWin.StartRecentLocalLogins
                };
                if (pos is not null && pos >= 0)
                {
                    jList.JumpItems.Insert(pos.Value, jumpPath);
                    return;
                }
                else
                {
                    jList.JumpItems.Add(jumpPath);
                }
            }

        }

        /// <summary>
        /// Used as the duplicate key for jump tasks; a null entry yields an empty string.
        /// </summary>
        private string GetEntryDescription(LogEntry? newEntry)
        {
            if (newEntry is null)
            {
                return string.Empty;
            }
            return newEntry.DisplayName;

        }

        /// <summary>
        /// Checks only the entry's folder, letting ReadIniFile tell an unreachable location, which
        /// is kept, from a missing file in a reachable folder, which is removed.
        /// </summary>
        private static bool IsDirectoryReachable(LogEntry le)
        {
            return DirectoryHelper.Exists(Path.GetDirectoryName(le.Path), 1000);
        }

        private static bool ModelFileExists(LogEntry le)
        {
            return FileHelper.Exists(le.Path, 1000);
        }

        /// <summary>
        /// Removes at most one entry equal to newEntry, passes its pin state on, and puts newEntry
        /// at the front. The break matters because removing from a list while enumerating it throws
        /// on the next step.
        /// </summary>
        public void Insert(LogEntry newEntry)
        {
            // remove old ones
            foreach (var item in from le in LogEntry
                                 where le.Equals(newEntry)
                                 select le)
            {
                newEntry.IsPinned = item.IsPinned; // change status if new entry is pinned anyway
                LogEntry.Remove(item);
                break;
            }
            LogEntry.Insert(0, newEntry);
        }

        /// <summary>
        /// Throws when index is outside the current list.
        /// </summary>
        public void RemoveAt(int index)
        {
            LogEntry.RemoveAt(index);
        }

        /// <summary>
        /// Removes only the first equal entry; returning right away avoids enumerating the list
        /// after it changed.
        /// </summary>
        public void Remove(LogEntry entry)
        {
            foreach (var item in from le in LogEntry
                                 where le.Equals(entry)
                                 select le)
            {
                LogEntry.Remove(item);
                return;
            }
        }

        /// <summary>
        /// Changes only the in-memory flag; the pinned-first order is rebuilt on the next read, and
        /// WriteIniFile must be called to keep the change.
        /// </summary>
        public void ChangePinState(LogEntry entry, bool pinned)
        {
            foreach (var item in from t in LogEntry
                                 where t.Equals(entry)
                                 select t)
            {
                item.IsPinned = pinned;
                return;
            }
        }

        /// <summary>
        /// Reads the file again on every call, without the license check, and returns the first
        /// entry whose repository and model names match exactly and case-sensitively; because of
        /// the read order this is a pinned or the newest entry.
        /// </summary>
        public static LogEntry? FindEntry(string repName, string modelName)
        {
            var logIniFile = new LogIniFile();
            foreach (var entry in logIniFile.LogEntry)
            {
                if (entry.RepName.Equals(repName) && entry.ModelName.Equals(modelName))
                {
                    return entry;
                }
            }
            return null;
        }
    }

}
