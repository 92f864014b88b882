using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms.Integration;
using SOLNONEX.Office.IR4W.UserControls;
using SOLNONEX.Office.Shared.Interfaces;

namespace SOLNONEX.Office.IR4W.Utils
{
    /// <summary>
    /// The sessions of the open documents, keyed by document UUID. A document is connected when
    /// it has a session: its own task pane, controller and ribbon state.
    /// </summary>
    public class DocumentSessionManager
    {
        private static readonly DocumentSessionManager _instance = new DocumentSessionManager();

        private DocumentSessionManager()
        {
        }

        public static DocumentSessionManager Instance => _instance;

        /// <summary>
        /// Document UUID -> session.
        /// </summary>
        public Dictionary<string, PlugInClone> AddInList { get; } = new Dictionary<string, PlugInClone>();

        /// <summary>
        /// True when the active document has a session.
        /// </summary>
        public bool IsAddInConnected
        {
            get
            {
                var uuid = Globals.ThisAddIn.GetUUIDOfDocument();
                return uuid != null && AddInList.ContainsKey(uuid);
            }
        }

        /// <summary>
        /// A document must be open to connect it.
        /// </summary>
        public bool CanConnectAddin()
        {
            return Globals.ThisAddIn.Application.Documents.Count > 0;
        }

        public PlugInClone SessionGet(string uuid)
        {
            if (uuid == null)
                return null;
            PlugInClone session;
            return AddInList.TryGetValue(uuid, out session) ? session : null;
        }

        /// <summary>
        /// The session whose settings panel has the given hash code.
        /// </summary>
        public PlugInClone SearchForSession(IModel model, int settingsHashCode)
        {
            return AddInList.Values.FirstOrDefault(s => s != null && s.TaskPane != null && s.TaskPane.Settings.GetHashCode() == settingsHashCode);
        }

        /// <summary>
        /// Gives the active document, named by uuid, a session with its task pane, unless it has one.
        /// </summary>
        public void ConnectAddIn(string uuid)
        {
            if (uuid == null || AddInList.ContainsKey(uuid))
                return;
            var document = Globals.ThisAddIn.Application.ActiveDocument;
            var session = new PlugInClone(document, uuid);
            AddInList.Add(uuid, session);

            var taskPane = new InnoreqTaskPane();
            var control = new System.Windows.Forms.UserControl();
            control.Controls.Add(new ElementHost { Dock = System.Windows.Forms.DockStyle.Fill, Child = taskPane });
            var pane = Globals.ThisAddIn.CustomTaskPanes.Add(control, "Innovator", document);
            taskPane.Pane = pane;
            session.CustomTaskPaneHashCode = pane.GetHashCode();
            session.TaskPane = taskPane;
            session.ApplicationController = SOLNONEX.Office.ApplicationController.ApplicationController.Instance;
            session.Ribbon = Globals.Ribbons.InnoreqRibbon;

            // The log-ins stored in the document are offered in the settings, logged out.
            foreach (var stored in Globals.ThisAddIn.GetStoredSessions(document))
            {
                var v = stored.Value;
                int port;
                int.TryParse(v[(int)IndexXML.Port - 1], out port);
                taskPane.Settings._AddNewLogInData(session, v[(int)IndexXML.Name - 1], v[(int)IndexXML.Role - 1], v[(int)IndexXML.Host - 1], port,
                    v[(int)IndexXML.Model - 1], v[(int)IndexXML.Repository - 1], v[(int)IndexXML.ModelType - 1], SessionStatus.IsLoggedOut, stored.Key);
            }
            // The document's offline requirements belong to its offline model, chosen until a model is logged in.
            taskPane.Settings.CreateOfflineModel(session);
        }

        /// <summary>
        /// Shows the task pane of the document's session on its settings tab.
        /// </summary>
        public void DisplayeExistingPanel(string uuid)
        {
            var session = SessionGet(uuid);
            if (session == null || session.TaskPane == null)
                return;
            session.TaskPane.Pane.Visible = true;
            session.TaskPane.tabControl.SelectedItem = session.TaskPane.tabSettings;
        }
    }
}
