/*
 * Reads and writes a per-model AllRoles login flag in User.xml through one shared instance, timing
 * each access with a tracer. ReadAllRolesFlag applies the first AllRoles attribute found on a
 * Login element to the given login and records that a flag was read. WriteAllRolesFlag replaces
 * the file with a single Login element carrying the login's current value. Failures in either
 * method are traced and logged rather than thrown.
 */
using RenmeNia.API.srv;
using RenmeNia.Core.Logging;
using RenmeNia.Util.InternalDebug;
using System;
using System.Xml;

namespace RenmeNia.Util.ConfigurationFile
{
    public class UserFile
    {
        private UserFile()
        {
        }
        /// <summary>
        /// Lazy creates the instance on the first access to Instance, using its default thread-safe
        /// initialization.
        /// </summary>
        private static readonly Lazy<UserFile> instance = new Lazy<UserFile>(() => new UserFile());

        public static UserFile Instance => instance.Value;

        #region UserFile: Properties
        /// <summary>
        /// Becomes true once any read finds the AllRoles attribute; nothing in this class sets it
        /// back to false.
        /// </summary>
        public bool FlagWasRead
        {
            get;
            private set;
        }

        #endregion

        #region UserFile: Methods

        #region UserFile: ReadAllRolesFlag
        private const string XMLTAG_LOGIN = "Login";

        public void ReadAllRolesFlag(ModelLogin login, Model mdl)
        {
            string path = ConfigFile.GetPath("User.xml", mdl, null);

            UserFileTracer.SetStartTime();
            try
            {
                ConfigFile cfgFile = new ConfigFile(path);
                if (cfgFile.Root != null)
                {
                    foreach (XmlNode node in cfgFile.Root.GetElementsByTagName(XMLTAG_LOGIN))
                    {
                        if (!(node is XmlElement)) return;
                        XmlAttribute attr = XmlHelper.GetXmlAttribute(node, XMLTAG_ALLROLES);
                        if (attr != null)
                        {
                            // Only the exact lowercase text true enables all roles; any other
                            // value, True included, turns it off. The loop stops at the first
                            // Login element that carries the attribute.
                            login.SetUseAllRoles((string.Equals(attr.Value, bool.TrueString.ToLower())), false);
                            FlagWasRead = true;
                            break;
                        }
                    }
                }
                UserFileTracer.PrintTime(path + " read");
            }
            catch (Exception ex)
            {
                UserFileTracer.PrintTime(path + " read -> " + ex.Message);
                Log.WritingIniFileErrorOut(path, ex);
            }
        }

        #endregion

        #region UserFile: WriteAllRolesFlag
        private const string XMLTAG_ALLROLES = "AllRoles";

        public void WriteAllRolesFlag(ModelLogin login, Model mdl)
        {
            string path = ConfigFile.GetPath("User.xml", mdl, null);

            UserFileTracer.SetStartTime();
            try
            {
                ConfigFile cfgFile = new ConfigFile();
                // The new document holds only this Login element, so the file is overwritten
                // rather than merged.
                XmlHelper.CreateXmlAttribute(XmlHelper.CreateXmlElement(cfgFile.Root, XMLTAG_LOGIN), XMLTAG_ALLROLES, login.UseAllRoles);

                cfgFile.Write(path);
                UserFileTracer.PrintTime(path + " written");
            }
            catch (Exception ex)
            {
                UserFileTracer.PrintTime(path + " written -> " + ex.Message);
                Log.WritingIniFileErrorOut(path, ex);
            }
        }
        
        #endregion

        #region UserFile: UserFileTracer

        Tracer _userFileTracer;

        private Tracer UserFileTracer
        {
            // Created on first use and reused by later reads and writes.
            get { return _userFileTracer ?? (_userFileTracer = Tracer.Get("UserFile")); }
        }

        #endregion

        #endregion
    }
}
