/*
 * Keeps login data per repository and model (user name, role, repository, model) for the task
 * pane, and stores it in the workbook's custom XML parts with each value encrypted by
 * SecurityClass. Equals and GetHashCode compare host, port, repository, model name and model type,
 * so entries can be matched across the task pane list, the user settings and the stored parts.
 * SaveLoginsDataInXML matches the workbook's "LogginData" parts against the task pane's LogInData
 * list, then updates, deletes or adds parts. LoadLoginsDataFromXML fills that list from the parts
 * only when it is empty, then takes user names and roles from the loaded user settings. Property
 * setters raise PropertyChanged so the task pane can refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.Office.Tools.Excel;
using RenmeNia.Util.RegistryManager;
using SOLNONEX.Office.IR4E.Utils.Conversion;
using SOLNONEX.Office.IR4E.Utils.Helpers;
using SOLNONEX.Office.Shared;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.Interfaces;
// ReSharper disable NonReadonlyMemberInGetHashCode

namespace SOLNONEX.Office.IR4E.Utils
{
    /// <summary>
    /// This class stores all login user relevant data during runtime and learns user settings from XML-File
    /// </summary>
    [Serializable]
    public class LogInDataInSettings : INotifyPropertyChanged
    {

        #region Fields 

        /// <summary>
        /// The string fields start as empty strings, so IsSessionStored and the comparisons in
        /// Equals do not see null on a new instance.
        /// </summary>
        private string _xmlTag = "";
        private string _userName = "";
        private string _host = "";
        private string _repositoryName = "";
        private string _role = "";
        private int _port;
        private IModel _model;

        /// <summary>
        /// Sessionstatus of the user - will not be saved in XML.
        /// </summary>
        [NonSerialized]
        private SessionStatus _status;
        #endregion

        #region DataStructure

        /// <summary>
        /// This method override the check for Equal
        /// </summary>
        public override bool Equals(object obj)
        {
            // UserName and Role are not compared, so two entries for the same repository and model
            // are equal whatever user they hold; Contains and IndexOf in LoadLoginsDataFromXML
            // rely on this.
            var data = obj as LogInDataInSettings;
            if (data == null)
            {
                return false;
            }
            // Host and Port come from their registry-backed getters, not from the values stored
            // through their setters.
            if (Host.Equals(data.Host))
            {
                // Without a model, ModelName is "" and ModelType is Inox, so two model-less
                // entries with the same repository name compare equal.
                if (Port.Equals(data.Port) &&
                    RepositoryName.Equals(data.RepositoryName) && ModelName.Equals(data.ModelName))
                {
                    if (ModelType.Equals(data.ModelType))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// This methode definies the GetHashCode methode because of Equals overriding 
        /// </summary>
        public override int GetHashCode()
        {
            // Concatenates the same values Equals compares, so equal objects get equal hashes; for
            // example host "h", port 80, repository "r", model "m" and type Package hash the
            // string "h80rmPackage".
            return (Host + Port + RepositoryName + ModelName + ModelType).GetHashCode();
        }

        /// <summary>
        /// The name of the XML-Tag in which Logindata are stored.
        /// </summary>
        public string XmlTag
        {
            get
            {
                return _xmlTag;
            }
            set
            {
                // The event is raised only when the value really changes; assigning the same value
                // again is silent.
                if (_xmlTag != value)
                {
                    _xmlTag = value;
                    NotifyPropertyChanged("XmlTag");
                }
            }
        }

        /// <summary>
        /// The username. 
        /// </summary>
        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                if (_userName != value)
                {
                    _userName = value;
                    NotifyPropertyChanged("UserName");
                }
            }
        }

        /// <summary>
        /// The Hostname.
        /// </summary>
        public string Host
        {
            get
            {
                // Returns the registry host name no matter what was assigned through the setter.
                return RegistryManager.INOHOSTNAME;
            }
            set
            {
                this._host = value;
            }
        }

        /// <summary>
        /// The Port number.
        /// </summary>
        public int Port
        {
            get
            {
                // Returns the registry port no matter what was assigned through the setter.
                return RegistryManager.INOHOSTPORT;
            }
            set
            {
                this._port = value;
            }
        }

        /// <summary>
        /// The model.
        /// </summary>
        public IModel Model
        {
            get
            {
                return _model;
            }
            set
            {
                // Compares references, so the event fires only for a different model object;
                // renaming the current model through ModelName raises no event.
                if (_model != value)
                {
                    _model = value;
                    NotifyPropertyChanged("Model");
                }
            }
        }

        /// <summary>
        /// The model name.
        /// </summary>
        public string ModelName
        {
            get
            {
                // With no model the name reads as "" and the setter below does nothing.
                if (_model == null)
                {
                    return "";
                }
                return _model.Name;
            }
            set
            {
                if (_model != null)
                {
                    _model.Name = value;
                }
            }
        }

        /// <summary>
        /// The model type.
        /// </summary>
        public ModelType ModelType
        {
            get
            {
                if (_model == null)
                {
                    // Inox is returned only when there is no model; models built in
                    // LoadLoginsDataFromXML start as Package.
                    return ModelType.Inox;
                }
                return _model.ModelType;
            }
            set
            {
                if (_model != null)
                {
                    _model.ModelType = value;
                }
            }
        }

        /// <summary>
        /// The Repository name.
        /// </summary>
        public string RepositoryName
        {
            get
            {
                return _repositoryName;
            }
            set
            {
                if (_repositoryName != value)
                {
                    _repositoryName = value;
                    NotifyPropertyChanged("RepositoryName");
                }
            }
        }

        /// <summary>
        /// The Role - if more then one role is available for user and database.
        /// </summary>
        public string Role
        {
            get
            {
                return _role;
            }
            set
            {
                if (_role != value)
                {
                    _role = value;
                    NotifyPropertyChanged("Role");
                }
            }
        }

        /// <summary>
        /// Sessionstatus of the user.
        /// </summary>
        public SessionStatus Status
        {
            get
            {
                return _status;
            }
            set
            {
                // The backing field is NonSerialized, so after deserialization the status is back
                // at its default value.
                if (_status != value)
                {
                    _status = value;
                    NotifyPropertyChanged("Status");
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The standard constructor.
        /// </summary>
        public LogInDataInSettings()
        {
        }

        #endregion

        #region Custom Methods

        /// <summary>
        /// This methode checks wether a login state is saved or not.
        /// </summary>
        public bool IsSessionStored()
        {
            // A session counts as stored as soon as a non-empty user name has been set.
            return !_userName.Equals("");
        }

        #endregion

        #region GUIStuff

        /// <summary>
        /// Notify defintion for this class.
        /// </summary>
        [field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This method is used for update operation in the Task Pane when user is logged in.
        /// </summary>
        private void NotifyPropertyChanged(String propName)
        {
            // Without subscribers nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
        #endregion

        #region Settings

        /// <summary>
        /// Store all login data to xml in given workbook.
        /// </summary>
        public static void SaveLoginsDataInXML(Microsoft.Office.Interop.Excel.Workbook workBook)
        {
            try
            {
                // Without a task pane the method returns at once and the workbook's parts stay
                // unchanged.
                var taskPane = TaskPaneHelper.Instance.TaskPane;
                if (taskPane == null) return;

                var list = TaskPaneHelper.Instance.TaskPane.Settings.LogInData;
                List<LogInDataInSettings> addedData = new List<LogInDataInSettings>();

                // ToList takes a snapshot of the parts, so calling Delete inside the loop does not
                // change the sequence being walked.
                foreach (Microsoft.Office.Core.CustomXMLPart part in workBook.CustomXMLParts.Cast<Microsoft.Office.Core.CustomXMLPart>().ToList())
                    if (part.DocumentElement.BaseName.StartsWith("LogginData"))
                    {
                        // An empty or missing login list removes every stored login part.
                        if (list == null || list.Count == 0)
                        {
                            part.Delete();
                        }
                        else
                        {
                            string repName = "";
                            string modelName = "";
                            // Package is kept when the part has no modelType node or its decrypted
                            // text does not parse as a ModelType.
                            ModelType modelType = ModelType.Package;
                            Microsoft.Office.Core.CustomXMLNode node = null;
                            Microsoft.Office.Core.CustomXMLNode roleNode = null;
                            foreach (Microsoft.Office.Core.CustomXMLNode childNode in part.DocumentElement
                                .ChildNodes)
                            {
                                switch (childNode.BaseName)
                                {
                                    case "name":
                                        node = childNode;
                                        break;
                                    case "role":
                                        roleNode = childNode;
                                        break;
                                    case "repository":
                                        repName = SecurityClass.DecryptString(childNode.Text);
                                        break;
                                    case "model":
                                        modelName = SecurityClass.DecryptString(childNode.Text);
                                        break;
                                    case "modelType":
                                        if (Enum.TryParse(SecurityClass.DecryptString(childNode.Text), out ModelType res))
                                            modelType = res;
                                        break;
                                }
                            }

                            // A part matches a list entry by repository, model name and type only;
                            // host and port are not compared here.
                            var foundData = list.FirstOrDefault(p => p.RepositoryName.Equals(repName) &&
                                                                     p.ModelName.Equals(modelName) &&
                                                                     p.ModelType == modelType);
                            // A part is kept only when it matches an entry and has both a name and
                            // a role node; otherwise it is deleted, and the entry, not being in
                            // addedData, is written again as a new part below.
                            if (foundData != null && node != null && roleNode != null)
                            {
                                string oldUser = SecurityClass.DecryptString(node.Text);
                                string oldRole = SecurityClass.DecryptString(roleNode.Text);
                                // Entries recorded here already have a part and are skipped when
                                // new parts are added.
                                addedData.Add(foundData);

                                //check for update XML data
                                if (!foundData.UserName.Equals(oldUser))
                                {
                                    node.Text = SecurityClass.EncryptString(foundData.UserName);
                                }

                                // The role is rewritten only when exactly one of the old and new
                                // roles is empty; for example "" to "admin" is written, but "a" to
                                // "b" leaves the stored text as it is.
                                if (String.IsNullOrEmpty(foundData.Role) && !String.IsNullOrEmpty(oldRole) ||
                                    !String.IsNullOrEmpty(foundData.Role) && String.IsNullOrEmpty(oldRole))
                                {
                                    roleNode.Text = SecurityClass.EncryptString(foundData.Role);
                                }
                            }
                            else
                            {
                                part.Delete();
                            }
                        }
                    }

                // Missing.Value fills the optional COM argument of CustomXMLParts.Add.
                Object missingType = System.Reflection.Missing.Value;

                //add new logins to file
                for (int i = 0; i < list.Count; i++)
                {
                    // Contains uses Equals, so an entry counts as stored when host, port,
                    // repository, model name and type match.
                    if (!addedData.Contains(list[i]))
                    {
                        // The root element is "LogginData" plus the model's hash code, and both
                        // methods find parts by that prefix; every entry written here must have
                        // its Model set.
                        string xmlString = "<LogginData" + list[i].Model.GetHashCode() + ">" +
                                           "<name>" +
                                           SecurityClass.EncryptString(list[i].UserName) + "</name>" +
                                           "<role>" +
                                           SecurityClass.EncryptString(list[i].Role) + "</role>" +
                                           "<repository>" +
                                           SecurityClass.EncryptString(list[i].RepositoryName) + "</repository>" +
                                           "<model>" +
                                           SecurityClass.EncryptString(list[i].ModelName) + "</model>" +
                                           "<modelType>" +
                                           SecurityClass.EncryptString(list[i].ModelType.ToString()) + "</modelType>" +
                                           "</LogginData" + list[i].Model.GetHashCode() + ">";

                        // Each new part is added with all five values encrypted, in the same node
                        // names the loop above reads.
                        workBook.CustomXMLParts.Add(xmlString, missingType);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception goes to ProcessError; parts already deleted, changed or added stay
                // that way.
                ex.ProcessError();
            }
        }

        /// <summary>
        /// Load all login data to xml for given workbook.
        /// </summary>
        public static void LoadLoginsDataFromXML(Microsoft.Office.Interop.Excel.Workbook workBook)
        {
            try
            {
                // An existing non-empty list means the logins were already loaded, so the workbook
                // is not read again.
                var list = TaskPaneHelper.Instance.TaskPane.Settings.LogInData;
                //only load if not loaded already
                if (list != null && list.Count > 0) return;

                var userSettings = TaskPaneHelper.Instance.TaskPane.Settings.LoadLoginUserSettings();

                foreach (Microsoft.Office.Core.CustomXMLPart part in workBook.CustomXMLParts)
                    if (part.DocumentElement.BaseName.StartsWith("LogginData"))
                    {
                        // Each part gets a new model that starts as Package with empty strings, so
                        // missing nodes keep these defaults.
                        IModel model = new Model("", ModelType.Package, "");
                        var loginData = new LogInDataInSettings();

                        foreach (Microsoft.Office.Core.CustomXMLNode childNode in part.DocumentElement.ChildNodes)
                        {
                            switch (childNode.BaseName)
                            {
                                case "name":
                                    loginData.UserName = SecurityClass.DecryptString(childNode.Text);
                                    break;
                                case "role":
                                    loginData.Role = SecurityClass.DecryptString(childNode.Text);
                                    break;
                                case "repository":
                                    loginData.RepositoryName = SecurityClass.DecryptString(childNode.Text);
                                    // The repository name is copied to the model as well, so the
                                    // model knows its repository.
                                    model.Repository = loginData.RepositoryName;
                                    break;
                                case "model":
                                    model.Name = SecurityClass.DecryptString(childNode.Text);
                                    break;
                                case "modelType":
                                    // Text that does not parse as a ModelType leaves the model at
                                    // Package.
                                    if (Enum.TryParse(SecurityClass.DecryptString(childNode.Text),
                                            out ModelType resModelType))
                                    {
                                        model.ModelType = resModelType;
                                    }

                                    break;
                            }
                        }

                        loginData.Model = model;
                        // Entries loaded from the workbook always start logged out.
                        loginData.Status = SessionStatus.IsLoggedOut;

                        list.Add(loginData);
                    }

                // User names and roles read from the parts are replaced here: an entry found in
                // the user settings takes that user and role, and any other entry is cleared to
                // empty strings. For example, a part holding user "x" for a repository missing
                // from the settings ends with UserName "", so IsSessionStored returns false for
                // it.
                foreach (var val in list)
                {
                    if (userSettings.Contains(val))
                    {
                        // IndexOf uses the same Equals as Contains, so the first settings entry
                        // with the same host, port, repository, model name and type is used.
                        var index = userSettings.IndexOf(val);
                        val.UserName = userSettings[index].UserName;
                        val.Role = userSettings[index].Role;
                    }
                    else
                    {
                        val.UserName = "";
                        val.Role = "";
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors go to ProcessError, and entries already added to the list stay there.
                ex.ProcessError();
            }
        }
        #endregion
    }
}
