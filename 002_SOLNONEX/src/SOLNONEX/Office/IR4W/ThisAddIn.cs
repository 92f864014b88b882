using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using SOLNONEX.Office.IR4W.Utils;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Controls.Synchronization;
using SOLNONEX.Office.Shared.Interfaces;

namespace SOLNONEX.Office.IR4W
{
    /// <summary>
    /// The add-in as Word loads it: joins the application's events to the add-in's handlers and
    /// keeps what belongs to a document (its UUID, its stored log-ins) in the document's custom
    /// XML parts. The task pane and the session of a document are set up by the ribbon when the
    /// user connects (DocumentSessionManager).
    /// </summary>
    [Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObject(0)]
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.AddInBase
    {
        /// <summary>
        /// Root element of the custom XML part that names a document.
        /// </summary>
        private const string DocumentUuidPart = "IR4WDocument";

        /// <summary>
        /// Root element of a custom XML part that holds one stored log-in (children in IndexXML order).
        /// </summary>
        private const string StoredSessionPart = "IR4WSession";

        /// <summary>
        /// Called by the host when it loads the add-in into the given Word.
        /// </summary>
        public ThisAddIn(Microsoft.Office.Tools.Word.ApplicationFactory factory, Application application) : base(factory)
        {
            Globals.Factory = factory;
            Globals.ThisAddIn = this;
            Application = application;
            Startup += ThisAddIn_Startup;
            Shutdown += ThisAddIn_Shutdown;
        }

        public Application Application { get; }

        /// <summary>
        /// The settings of the model the user works with (sync options, refresh interval).
        /// </summary>
        public ModelSettings CurrentModelSettings { get; set; } = new ModelSettings();

        /// <summary>
        /// Set while offline requirements are converted; the document's control events are then ignored.
        /// </summary>
        public bool IsConversionBeingMade { get; set; }

        /// <summary>
        /// The ribbons the host shows; it raises their Load once they are shown.
        /// </summary>
        public Microsoft.Office.Tools.Ribbon.IRibbonExtension[] CreateRibbonObjects()
        {
            return new Microsoft.Office.Tools.Ribbon.IRibbonExtension[] { new InnoreqRibbon() };
        }

        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            // The designer hides the ribbon's tab; the add-in shows it once it runs.
            Globals.Ribbons.InnoreqRibbon.tabFeatures.Visible = true;
            Application.DocumentBeforeClose += Application_DocumentBeforeClose;
            if (Application.Documents.Count > 0)
                LoadEvents(Application.ActiveDocument);
        }

        private void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
            Application.DocumentBeforeClose -= Application_DocumentBeforeClose;
        }

        /// <summary>
        /// A document that closes takes its session with it.
        /// </summary>
        private void Application_DocumentBeforeClose(Document doc, ref bool cancel)
        {
            try
            {
                var uuid = GetUUIDOfDocument(doc, false);
                if (uuid != null)
                    DocumentSessionManager.Instance.AddInList.Remove(uuid);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Document(ex, false);
            }
        }

        /// <summary>
        /// Joins the content control events of the document to the add-in, once per document.
        /// </summary>
        public void LoadEvents(Document document)
        {
            if (document == null || _documentsWithEvents.Contains(document))
                return;
            _documentsWithEvents.Add(document);
            document.ContentControlOnEnter += TriggerVstoDocumentContentControlOnEnter;
            document.ContentControlOnExit += Document_ContentControlOnExit;
        }

        private readonly List<Document> _documentsWithEvents = new List<Document>();

        private void Document_ContentControlOnExit(ContentControl contentControl, ref bool cancel)
        {
            TriggerVstoDocumentContentControlOnExit(contentControl);
        }

        #region Document identity

        /// <summary>
        /// The UUID of the active document, which is given one when it has none; null when no
        /// document is open.
        /// </summary>
        public string GetUUIDOfDocument()
        {
            try
            {
                if (Application.Documents.Count == 0)
                    return null;
                return GetUUIDOfDocument(Application.ActiveDocument, true);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The UUID stored in the document; with create, a document without one gets a new one.
        /// </summary>
        public string GetUUIDOfDocument(Document document, bool create)
        {
            if (document == null)
                return null;
            foreach (CustomXMLPart part in document.CustomXMLParts)
            {
                if (part.DocumentElement != null && part.DocumentElement.BaseName == DocumentUuidPart)
                    return part.DocumentElement.Text;
            }
            if (!create)
                return null;
            var uuid = Guid.NewGuid().ToString();
            document.CustomXMLParts.Add("<" + DocumentUuidPart + ">" + uuid + "</" + DocumentUuidPart + ">");
            return uuid;
        }

        /// <summary>
        /// True when the session belongs to the active document.
        /// </summary>
        public bool IsCurrentSession(PlugInClone session)
        {
            if (session == null)
                return false;
            var uuid = GetUUIDOfDocument();
            return uuid != null && uuid.Equals(session.UUID);
        }

        #endregion

        #region Stored log-ins

        /// <summary>
        /// Stores a log-in in the session's document and returns the tag it is found by later.
        /// </summary>
        public string StoreLogginSessionInXML(PlugInClone session, string userName, string host, string port, string repository, string model, string role, string modelType, int index)
        {
            try
            {
                var values = new[] { userName, host, port, repository, model, role, modelType };
                var xml = new StringBuilder("<" + StoredSessionPart + ">");
                for (int i = 0; i < values.Length; i++)
                {
                    var name = ((IndexXML)(i + 1)).ToString();
                    xml.Append("<" + name + ">" + System.Security.SecurityElement.Escape(values[i] ?? "") + "</" + name + ">");
                }
                xml.Append("</" + StoredSessionPart + ">");
                return session.DocumentAttached.CustomXMLParts.Add(xml.ToString()).Id;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Document(ex);
            }
            return null;
        }

        /// <summary>
        /// Changes user, role and repository of a stored log-in.
        /// </summary>
        public void UpdateStoredSessionInXML(PlugInClone session, string userName, string role, string repository, string xmlTag)
        {
            var part = GetStoredSession(session, xmlTag);
            if (part == null)
                return;
            SetStoredValue(part, IndexXML.Name, userName);
            SetStoredValue(part, IndexXML.Role, role);
            SetStoredValue(part, IndexXML.Repository, repository);
        }

        public void RemoveStoredSession(PlugInClone session, string xmlTag)
        {
            GetStoredSession(session, xmlTag)?.Delete();
        }

        /// <summary>
        /// The log-ins stored in the document, each with its values in IndexXML order and its tag.
        /// </summary>
        public List<KeyValuePair<string, List<string>>> GetStoredSessions(Document document)
        {
            var result = new List<KeyValuePair<string, List<string>>>();
            foreach (CustomXMLPart part in document.CustomXMLParts)
            {
                if (part.DocumentElement == null || part.DocumentElement.BaseName != StoredSessionPart)
                    continue;
                var values = new List<string>();
                foreach (CustomXMLNode node in part.DocumentElement.ChildNodes)
                    values.Add(node.Text);
                result.Add(new KeyValuePair<string, List<string>>(part.Id, values));
            }
            return result;
        }

        private static CustomXMLPart GetStoredSession(PlugInClone session, string xmlTag)
        {
            if (session == null || session.DocumentAttached == null || xmlTag == null)
                return null;
            return session.DocumentAttached.CustomXMLParts.Cast<CustomXMLPart>().FirstOrDefault(p => p.Id == xmlTag);
        }

        private static void SetStoredValue(CustomXMLPart part, IndexXML index, string value)
        {
            var node = part.DocumentElement.SelectSingleNode(index.ToString());
            if (node != null)
                node.Text = value ?? "";
        }

        #endregion

        #region Grid layouts

        /// <summary>
        /// Saves the tree's and the grid's layout for the model in the layout file.
        /// </summary>
        public bool SaveJanusLayout(PlugInClone session, IModel model)
        {
            try
            {
                if (session == null || session.TaskPane == null || model == null)
                    return false;
                var tree = session.TaskPane.Janus.treeView.SaveLayoutFile();
                var grid = session.TaskPane.Janus.gridView.SaveLayoutFile();
                if (string.IsNullOrEmpty(tree) && string.IsNullOrEmpty(grid))
                    return false;
                var path = CurrentModelSettings.GetJanusLayoutPath;
                var xml = new XmlDocument { XmlResolver = null };
                xml.Load(path);
                var modelTag = DocumentStatusRecorder.GetModelTagForXmlGridStructure(model);
                var list = xml.GetElementsByTagName(modelTag);
                XmlNode entry = list.Count > 0 ? list[0] : xml.DocumentElement.AppendChild(xml.CreateElement(modelTag));
                entry.RemoveAll();
                entry.AppendChild(xml.CreateElement("tree")).InnerText = tree ?? "";
                entry.AppendChild(xml.CreateElement("grid")).InnerText = grid ?? "";
                xml.Save(path);
                return true;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex);
            }
            return false;
        }

        /// <summary>
        /// Loads the saved layouts of the model into the tree and the grid; false when none is saved
        /// or one fails to load.
        /// </summary>
        public bool LoadJanusLayout(PlugInClone session, IModel model)
        {
            try
            {
                if (session == null || session.TaskPane == null || model == null)
                    return false;
                var xml = new XmlDocument { XmlResolver = null };
                xml.Load(CurrentModelSettings.GetJanusLayoutPath);
                var list = xml.GetElementsByTagName(DocumentStatusRecorder.GetModelTagForXmlGridStructure(model));
                if (list.Count == 0)
                    return false;
                var tree = list[0].SelectSingleNode("tree")?.InnerText;
                var grid = list[0].SelectSingleNode("grid")?.InnerText;
                var treeLoaded = session.TaskPane.Janus.treeView.LoadLayoutFile(tree);
                var gridLoaded = session.TaskPane.Janus.gridView.LoadLayoutFile(grid);
                return treeLoaded && gridLoaded;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex);
            }
            return false;
        }

        #endregion

        /// <summary>
        /// The settings of one model, kept per user in the add-in's settings file.
        /// </summary>
        public class ModelSettings
        {
            public IModel Model;
            public string Repository;
            public bool HideNewElementWindow;
            public bool SyncBeforeEditor;
            public bool SyncAfterEditor;
            public bool SyncEverytime;
            public bool RefreshGrid;
            public double RefreshInterval;

            public ModelSettings()
            {
            }

            public ModelSettings(IModel model, string repository)
            {
                Model = model;
                Repository = repository;
            }

            /// <summary>
            /// The settings file; made with an empty root the first time, so that it can always be loaded.
            /// </summary>
            public string GetSettingsFilePath => GetFile("InnovatorSettings.xml");

            /// <summary>
            /// The file of the tree's and grid's layouts per model.
            /// </summary>
            public string GetJanusLayoutPath => GetFile("GridSettings.xml");

            private static string GetFile(string name)
            {
                var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SOLNONEX GmbH", "I4MW");
                Directory.CreateDirectory(folder);
                var path = Path.Combine(folder, name);
                if (!File.Exists(path))
                    File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\" ?><Innovator></Innovator>", Encoding.ASCII);
                return path;
            }

            /// <summary>
            /// Sets the flag of one option; the interval and the columns are not flags.
            /// </summary>
            public void ChangeStateOfProperty(ModelProperties property, bool state)
            {
                switch (property)
                {
                    case ModelProperties.NewTemplate:
                        HideNewElementWindow = state;
                        break;
                    case ModelProperties.SyncBefore:
                        SyncBeforeEditor = state;
                        break;
                    case ModelProperties.SyncAfter:
                        SyncAfterEditor = state;
                        break;
                    case ModelProperties.SyncEveryChange:
                        SyncEverytime = state;
                        break;
                    case ModelProperties.Refresh:
                        RefreshGrid = state;
                        break;
                }
            }

            public void LoadAndApplySettings(Dictionary<ModelProperties, bool> settings)
            {
                foreach (var item in settings)
                    ChangeStateOfProperty(item.Key, item.Value);
            }
        }
    }
}
