/*
 * Reads, edits and saves XML configuration files whose settings sit under one root element, and
 * builds the paths where those files live. Each instance holds one XmlDocument and its Root
 * element. The named-configuration methods find child elements by tag and by a name attribute,
 * then change them in memory, so the caller must call Write afterwards; RenameConfiguration is the
 * one that saves on its own. Static helpers build paths under the INOHOME registry directory or a
 * model's settings folder, serialize objects with XmlSerializer, and remember widget paths in
 * MiscGui.xml.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ATT = System.Diagnostics.CodeAnalysis.SuppressMessageAttribute;
using RenmeNia.API.srv;
using RenmeNia.Nls;
using RenmeNia.Util.InternalDebug;
using RenmeNia.Util.RegistryManager;

namespace RenmeNia.Util.ConfigurationFile
{
    #region class ConfigFile
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification=Decision.ByDesign)]
    public class ConfigFile
    {
        /// <summary>
        /// The loaded or newly built document; every instance method works on it, and Write saves
        /// it.
        /// </summary>
        private readonly XmlDocument _document;
        /// <summary>
        /// Name of the section in MiscGui.xml that holds one child element per widget identifier.
        /// </summary>
        private const string SECTION_NAME_PATHS = "Paths";
        private const string ATTRIBUTE_NAME_PATH = "Path";

        /// <summary>
        /// The configuration's root element. It stays null when the path constructor is given a
        /// missing file in a missing directory, which is why callers check it before use.
        /// </summary>
        public XmlElement Root { get; private set; }

        /// <summary>
        /// Vytvoří nový textový konfigurační soubor
        /// </summary>
        public ConfigFile()
            : this("1.0", "UTF-8")
        {
        }

        /// <summary>
        /// Vytvoří nový textový konfigurační soubor
        /// </summary>
        public ConfigFile(string path) :  this(path, false, null)
        { }

        /// <summary>
        /// Vytvoří nový textový konfigurační soubor
        /// </summary>
        /// <param name="ownRoot">pokud je node konfigurace  vlastním prvkem</param>
        /// <param name="root">název vlastního node, na který se navazuje </param>
        public ConfigFile(string path, bool ownRoot = false, string root = null)
        {
            // With ownRoot false, the root argument is ignored and the element is always named
            // "Root".
            string rootName = ownRoot ? root : "Root";

            // A missing file gets a fresh document with a declaration and root, but only when its
            // directory exists; otherwise _document and Root both stay null.
            if (!File.Exists(path))
            {
                if (DirectoryHelper.Exists(Path.GetDirectoryName(path)))
                {
                    _document = new XmlDocument();
                    var declaration = _document.CreateXmlDeclaration("1.0", "UTF-8", null);
                    _document.AppendChild(declaration);

                    Root = XmlHelper.CreateXmlElement(_document, rootName);
                }
            }
            else
            {
                _document = new XmlDocument();
                try
                {
                    _document.Load(path);
                }
                catch (Exception err)
                {
                    // A load failure is only logged, and the code below then looks for or creates
                    // the root in whatever the document holds.
                    Log.ReadingIniFileErrorOut(path, err);
                }

                // If the root is not found, it is created, so a loaded file without the expected
                // root still gets one.
                Root = XmlHelper.GetXmlElement(_document, rootName);
                if (Root == null)
                    Root = XmlHelper.CreateXmlElement(_document, rootName);
            }
        }

        /// <summary>
        /// The int argument is never read and only selects this overload. Load errors are not
        /// caught here and reach the caller, and Root is not created when it is absent.
        /// </summary>
        public ConfigFile(string path, int dummy)
        {
            _document = new XmlDocument();
            _document.Load(path);
            Root = XmlHelper.GetXmlElement(_document, "Root");
        }

        [DebuggerStepThrough]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string GetPath(string name, string subDir)
        {
            return GetPathFunction(name, subDir);
        }

        /// <summary>
        /// A private server's files go under the temp path, for example tmp\Srv\sub\name. Any other
        /// server's files go to INOHOME\ModelSettings\&lt;ModelToFilename&gt;\sub\name; with a null
        /// subDir that level is left out.
        /// </summary>
        public static string GetPath(string name, Model mdl, string subDir = null)
        {
            RepositoryServer server = mdl.Server;
            if (server.IsPrivate)
            {
                if (subDir == null)
                    return Path.Combine(FileHelper.GetInoTmpPath(), server.Name, name);
                else
                    return Path.Combine(FileHelper.GetInoTmpPath(), server.Name, subDir, name);
            }
            return GetPathFunction(name, "ModelSettings", ModelToFilename(mdl), subDir);
        }

        [DebuggerStepThrough]
        public static string GetPath(string name)
        {
            return GetPathFunction(name);
        }

        /// <summary>
        /// Returns a localized error message, or null when the name is usable. The first character
        /// of the name found in the invalid-filename set is the one reported.
        /// </summary>
        public static string CheckFileName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return NlsText.Get(NlsErr.InvalidEmptyName);

            var illegalCharacters = Path.GetInvalidFileNameChars();

            foreach (var illegalCharacter in name)
            {
                foreach (var character in illegalCharacters)
                {
                    if (illegalCharacter == character)
                        return NlsText.Get(NlsErr.InvalidCharacter, illegalCharacter);
                }
            }
            return null;
        }

        /// <summary>
        /// Parses value as a whole XML document and evaluates tag as XPath from the document node,
        /// so "Config" matches only a root element named Config. A match is deep-imported into the
        /// same document. Empty input, no match, malformed XML or a bad XPath all return null.
        /// </summary>
        public static XmlNode XmlNodeFromXmlText(string tag, string value)
        {
            if (string.IsNullOrEmpty(value))
                return null;

            XmlDocument doc = new XmlDocument();
            var xmlRoot=XmlHelper.CreateXmlElement(doc, "Root");
            try
            {
                doc.LoadXml(value);
                var node = doc.SelectSingleNode(tag);
                if(node==null)
                    return null;
                var ownerDoc = xmlRoot.OwnerDocument;
                if (ownerDoc == null)
                    return null;
                return ownerDoc.ImportNode(node, true);
            }
            catch
            {
                return null;
            }
            
        }




        /// <summary>
        /// Creates any missing directories before saving. A path whose directory part is null, such
        /// as a drive root, saves nothing.
        /// </summary>
        public void Write(string path)
        {
            string directory = Path.GetDirectoryName(path);
            if (directory== null)
                return;
            Directory.CreateDirectory(directory);
            _document.Save(path);
        }

        /// <summary>
        /// LoadXml replaces the declaration and root that the private constructor built, so Root is
        /// looked up again. It is null if the XML has no "Root" element.
        /// </summary>
        public static ConfigFile Create(string xml, string encoding = "UTF-8", string version = "1.0")
        {
            ConfigFile configfile = new ConfigFile(version, encoding);
            configfile._document.LoadXml(xml);
            configfile.Root = XmlHelper.GetXmlElement(configfile._document, "Root");
            return configfile;
        }

        /// <summary>
        /// Vrátí seznam uzlů
        /// </summary>
        public static List<XmlNode> GetConfigList(string path, string listTag)
        {
            List<XmlNode> result = new List<XmlNode>();
            var xdoc = new ConfigFile(path);
            if (xdoc.Root != null)
            {
                // GetElementsByTagName returns a live list; copying it into a List gives callers a
                // snapshot that later edits do not shift.
                var configurationsNodes = xdoc.Root.GetElementsByTagName(listTag);
                foreach(var node in configurationsNodes)
                {
                    result.Add((XmlNode)node);
                }
            }
            return result;
        }
        private List<XmlNode> GetConfigList(string listTag)
        {
            List<XmlNode> result = new List<XmlNode>();

                if (Root != null)
                {
                    var configurationsNodes = Root.GetElementsByTagName(listTag);
                    foreach (var node in configurationsNodes)
                    {
                        result.Add((XmlNode)node);
                    }
                }
            

            return result;
        }

        /// <summary>
        /// A node without the name attribute contributes an empty string.
        /// </summary>
        public static List<string> GetUserConfigurationNames(string path, string confTag, string nameAtt = "Name")
        {
            return GetConfigList(path, confTag).
                Select(node => XmlHelper.GetXmlAttributeValue(node, nameAtt, "")).ToList();
        }

        private List<string> GetUserConfigurationNames(string confTag, string nameAtt = "Name")
        {
            return this.GetConfigList( confTag).
                Select(node => XmlHelper.GetXmlAttributeValue(node, nameAtt, "")).ToList();
        }

        /// <summary>
        /// Returns the first node whose name attribute equals name (ordinal, case-sensitive). Any
        /// exception while loading or comparing is swallowed, and null is returned, as it is when
        /// nothing matches.
        /// </summary>
        public static XmlNode GetNodeByName(string path, string confTag, string name, string nameAtt = "Name")
        {
            try
            {
                return GetConfigList(path, confTag).FirstOrDefault(
                        node => XmlHelper.GetXmlAttribute(node, nameAtt).Value.Equals(name)
                    );
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Renames only the first matching element and writes the file straight away. It returns
        /// false and leaves the file untouched when no element matches.
        /// </summary>
        public static bool RenameConfiguration(string path, string confTag,string oldName, string newName, string nameAtt = "Name")
        {
            ConfigFile xdoc = new ConfigFile(path);
            foreach (XmlElement list in xdoc.Root.GetElementsByTagName(confTag))
            {
              
                XmlAttribute nameAttr = XmlHelper.GetXmlAttribute(list, nameAtt);
                if (string.Equals(nameAttr.Value, oldName))
                {
                    nameAttr.Value = newName;
                    xdoc.Write(path);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Removes the first match from Root in memory only; the caller must call Write to keep the
        /// change. A null name matches the first node that lacks the attribute.
        /// </summary>
        public bool DeleteConfiguration( string confTag, string name, string nameAtt = "Name")
        {
           

            if (Root != null)
            {
                var nodes = this.GetConfigList(confTag);
                foreach (XmlNode list in nodes)
                {
                    if (string.Equals(XmlHelper.GetXmlAttribute(list, nameAtt)?.Value, name))
                    {
                        Root.RemoveChild(list);
                        return true;
                    }
                }
            }

            return false;
        }
        

        /// <summary>
        /// Attributes are paired by index, so listVal needs at least as many entries as listAtt.
        /// </summary>
        public void AppendNewSimpleConfiguration( string confTag, List<string> listAtt, List<string> listVal)
        {
            XmlNode newConf = XmlHelper.CreateXmlElement(Root, confTag);
            for (int i = 0;i< listAtt.Count; i++)
            {
                XmlHelper.CreateXmlAttribute(newConf, listAtt[i], listVal[i]);
            }
        }
        /// <summary>
        /// Returns true when a new element was created and false when an existing one was updated.
        /// On update, listed attributes are overwritten or added, and attributes not in listAtt are
        /// kept. The change is in memory until Write is called.
        /// </summary>
        public bool SaveSimpleConfiguration(string confTag,List<string> listAtt, List<string> listVal, string name, string nameAtt = "Name")
        {
            bool createIt = false;
            XmlNode config = null;
            foreach (XmlNode list in this.GetConfigList(confTag))
            {
                if (string.Equals(XmlHelper.GetXmlAttribute(list, nameAtt)?.Value, name))
                {
                    config = list;
                    break;
                }
            }
            if (config == null)
            {
                createIt = true;
                config = XmlHelper.CreateXmlElement(Root, confTag);
                XmlHelper.CreateXmlAttribute(config, nameAtt, name);
                for(int i=0; i<listAtt.Count;i++)
                {
                    XmlHelper.CreateXmlAttribute(config, listAtt[i], listVal[i]);
                }
            }
            else
            {
                for (int i = 0; i < listAtt.Count; i++)
                {
                    XmlAttribute attNode = XmlHelper.GetXmlAttribute(config, listAtt[i]);
                    if (attNode == null)
                        XmlHelper.CreateXmlAttribute(config, listAtt[i], listVal[i]);
                    else
                        attNode.Value = listVal[i];
                }
            }


            return createIt;
        }

        /// <summary>
        /// Appends the smallest positive number that makes the name unique; with "Cfg" and "Cfg1"
        /// taken, "Cfg" becomes "Cfg2". If wantedName itself is free, it is returned unchanged even
        /// when "Cfg1" exists. Comparison is case-sensitive.
        /// </summary>
        public string MakeUniqueName(string confTag, string wantedName, string nameAtt = "Name")
        {
            List<string> listEleNames = this.GetUserConfigurationNames(confTag, nameAtt);

            int postFix = 0;
            if (listEleNames.Any(x => String.Equals(x, wantedName)))
            {
                postFix++;
                while (listEleNames.Any(x => String.Equals(x, wantedName + postFix.ToString())))
                    postFix++;
            }
            if (postFix > 0)
                wantedName = wantedName + postFix.ToString();

            return wantedName;
        }

        #region Serialization

        /// <summary>
        /// FileMode.Create truncates any existing file. A null path or a null directory part writes
        /// nothing.
        /// </summary>
        public static void Write(string path, Type type, Object data)
        {
            if (path == null)
                return;
            string directory = Path.GetDirectoryName(path);
            if (directory == null)
                return;
            Directory.CreateDirectory(directory);
            FileStream fileStream = new FileStream(path, FileMode.Create);
            XmlSerializer serializer = new XmlSerializer(type);
            
            serializer.Serialize(fileStream, data);
            fileStream.Close();
        }


        /// <summary>
        /// Any failure, such as a missing file or data that does not match the type, returns null;
        /// the finally block still closes the stream.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            if (path == null)
                return null;
            FileStream fileStream = null;
            try
            {
            fileStream = new FileStream(path, FileMode.Open);
            XmlSerializer serializer = new XmlSerializer(type);
            
            return serializer.Deserialize(fileStream);
            }
            catch
            {
                return null;
            }
            finally
            {
                if (fileStream != null)
                    fileStream.Close();
            }
        }

        #endregion

        #region WidgetPaths

        /// <summary>
        /// Stores path under an element named after identifier inside the Paths section of
        /// MiscGui.xml, so identifier must be a valid XML element name. Errors are logged, not
        /// thrown.
        /// </summary>
        public static void SavePath(string identifier, string path)
        {
            try
            {
                string configPath = GetPath("MiscGui.xml");
                var xdoc = new ConfigFile(configPath);
                if (xdoc.Root != null)
                {
                    // The first Paths element found at any depth is used; it is created under Root
                    // when there is none.
                    var recentPaths = xdoc.Root.GetElementsByTagName(SECTION_NAME_PATHS);
                    XmlElement pathsNode;
                    if (recentPaths.Count > 0)
                    {
                        pathsNode = (XmlElement)recentPaths[0];
                        var entrys = pathsNode.GetElementsByTagName(identifier);
                        XmlElement node;
                        if (entrys.Count > 0)
                        {
                            node = (XmlElement)entrys[0];
                            XmlHelper.CreateXmlAttribute(node, ATTRIBUTE_NAME_PATH, path);
                        }
                        else
                        {
                            node = XmlHelper.CreateXmlElement(pathsNode, identifier);
                        }
                        XmlHelper.CreateXmlAttribute(node, ATTRIBUTE_NAME_PATH, path);
                    }
                    else
                    {
                        pathsNode = XmlHelper.CreateXmlElement(xdoc.Root, SECTION_NAME_PATHS);
                        XmlElement node = XmlHelper.CreateXmlElement(pathsNode, identifier);
                        XmlHelper.CreateXmlAttribute(node, ATTRIBUTE_NAME_PATH, path);
                    }
                    xdoc.Write(configPath);
                }
            }
            catch (Exception err)
            {
                Log.WritingIniFileErrorOut(path, err);
            }
        }

        /// <summary>
        /// Falls back to the user's documents folder when defVal is null. A stored path is returned
        /// only if that directory still exists; otherwise the default is returned.
        /// </summary>
        public static string LoadPath(string identifier, string defVal=null)
        {
            string result = defVal;

            try
            {
                // The default is resolved inside the try block, so if that lookup throws, the
                // caller's original defVal (possibly null) is returned.
                if (defVal == null)
                {
                    defVal = RegistryManager.RegistryManager.UserApplicationDocuments;
                }
                result = defVal;

                string configPath = GetPath("MiscGui.xml");
                var xdoc = new ConfigFile(configPath);
                if (xdoc.Root != null)
                {
                    var recentPaths = xdoc.Root.GetElementsByTagName(SECTION_NAME_PATHS);
                    if (recentPaths.Count > 0)
                    {
                        var pathsNode = (XmlElement)recentPaths[0];
                        var entrys = pathsNode.GetElementsByTagName(identifier);
                        if (entrys.Count > 0)
                        {
                            var node = (XmlElement)entrys[0];
                            result = XmlHelper.GetXmlAttributeValue(node, ATTRIBUTE_NAME_PATH, defVal);
                        }
                    }
                }
                if (!DirectoryHelper.Exists(result))
                {
                    result = defVal;
                }
            }
            catch (Exception err)
            {
                Log.ReadingIniFileErrorOut(result, err);
            }
            return result;
        }

        #endregion

        #region Private Functions

        [DebuggerStepThrough]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object", Justification=Decision.ByDesign)]
        private ConfigFile(string version, string encoding)
        {
            _document = new XmlDocument();
            var declaration = _document.CreateXmlDeclaration(version, encoding, null);
            _document.AppendChild(declaration);

            Root = XmlHelper.CreateXmlElement(_document, "Root");
        }

        [DebuggerStepThrough]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        private static string GetPathFunction(string name, string subDir1 = null, string subDir2 = null, string subDir3 = null)
        {
            string path = RegistryManager.RegistryManager.INOHOME;
            if (string.IsNullOrEmpty(path))
                return null;
            if (subDir1 != null)
                path = Path.Combine(path, subDir1);
            if (subDir2 != null)
                path = Path.Combine(path, subDir2);
            if (subDir3 != null)
                path = Path.Combine(path, subDir3);

            return (name != null) ? Path.Combine(path, name) : path;
        }

        /// <summary>
        /// A version model shares one folder across versions, named Name.UUID, unless
        /// SettingsPerVersion is set. Otherwise the name is ServerName.ModelType.Name. Invalid
        /// file-name characters become '_', so "A/B" gives "A_B".
        /// </summary>
        private static string ModelToFilename(Model mdl)
        {
            if (mdl == null)
                return null;
            if (mdl.IsVersionModel && !GlobalOptions.SettingsPerVersion)
            {
                StringBuilder s = new StringBuilder(mdl.Name + "." + mdl.UUID);
                foreach (char c in Path.GetInvalidFileNameChars())
                {
                    s.Replace(c, '_');
                }
                return s.ToString();
            }
            else
            {
                StringBuilder s = new StringBuilder(mdl.Server.Name + "." + mdl.ModelType.ToString() + "." + mdl.Name);
                foreach (char c in Path.GetInvalidFileNameChars())
                {
                    s.Replace(c, '_');
                }
                return s.ToString();
            }
        }

        #endregion
    }
    #endregion
}
