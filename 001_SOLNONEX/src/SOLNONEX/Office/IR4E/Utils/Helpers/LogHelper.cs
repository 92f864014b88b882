/*
 * LogHelper signs the user into models through the shared application controller, logs them out,
 * and keeps the task pane's stored login entries in step with each session. One Login overload
 * replays a stored settings entry with fresh credentials. The other shows the login dialog,
 * registers the resulting model, then finds or creates the matching settings entry and saves it to
 * the active workbook. Both overloads show and log errors on failure, and on unexpected failures
 * they call LogoutFromModel to clean up. LogoutFromModel saves workbook-side login, layout and
 * state data before asking the controller to log out.
 */
using Excel = Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using RenmeNia.Dialog.Public.Login;
using RenmeNia.Windows.StandardDialog;
using System.Windows;
using RenmeNia.API.net;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Interfaces;
using RenmeNia.API.srv;
using RenmeNia.API.icw2elem;
using RenmeNia.API.srv.protocol;
using RenmeNia.API.srv.excellence;
using RenmeNia.API.util;
using RenmeNia.API;
using System.ComponentModel;
using ICWUtilIfc = RenmeNia.API.util.IIWUtil3;
using SOLNONEX.Office.IR4E.UserPanels;
using SOLNONEX.Office.IR4E.Utils.Data;
using SOLNONEX.Office.IR4E.Windows;
using SOLNONEX.Office.Shared;
using SOLNONEX.Office.Shared.Exceptions;
using SOLNONEX.Office.Shared.Internationalization;
using System.IO;
using System.Windows.Documents;


namespace SOLNONEX.Office.IR4E.Utils.Helpers
{
    /// <summary>
    /// Helper to handle authentication in Innovator.
    /// </summary>
    public class LogHelper
    {
        /// <summary>
        /// Handler to hold application controller       
        /// </summary>        
        private static readonly ApplicationController.ApplicationController APP_CONTROLLER = AppControllerHandlers.Instance.AppController;
        /// <summary>
        /// Holds singleton instance.
        /// </summary>        
        private static LogHelper _instance;

        /// <summary>
        /// Gets singleton instance.
        /// </summary>
        public static LogHelper Instance
        {
            get
            {
                // The instance is created on first access and the same object is returned on every
                // later access.
                if (_instance == null)
                {
                    _instance = new LogHelper();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Gets host device name.
        /// </summary>
        public string HostName
        {
            // Each read goes back to the registry manager, so the value is never cached in this
            // class.
            get { return RenmeNia.Util.RegistryManager.RegistryManager.INOHOSTNAME; }
        }

        /// <summary>
        /// Gets host port.
        /// </summary>
        public int Port
        {
            get { return RenmeNia.Util.RegistryManager.RegistryManager.INOHOSTPORT; }
        }

        public string INODIR
        {
            get { return RenmeNia.Util.RegistryManager.RegistryManager.INODIR; }
        }

        /// <summary>
        /// Scans the task pane's stored logins for an entry whose name, type and repository all
        /// match the model, and returns null when none does. On the first full match it refreshes
        /// Role and UserName from the dialog's login before returning it. The user name prefers the
        /// model user's display name, then the model admin's, then the login id's own.
        /// </summary>
        private LogInDataInSettings DoesModelAlreadyExists(IModel model, LogWindow loginWindow)
        {
            foreach (LogInDataInSettings logindata in TaskPaneHelper.Instance.TaskPane.Settings.LogInData)
            {
                // An entry with the same name but a different type or repository is skipped, and
                // the scan goes on.
                if (logindata.ModelName.Equals(model.Name))
                {
                    if (logindata.ModelType.Equals(model.ModelType) && logindata.RepositoryName.Equals(model.Repository))
                    {
                        ExcellenceLogin login = loginWindow.Model.AsExcellenceModel.Login as ExcellenceLogin;
                        logindata.Role = login.LoginId.RoleName;
                        if (login.LoginId.MdlUser != null)
                        {
                            logindata.UserName = login.LoginId.MdlUser.DisplayName;
                        }
                        else if (login.LoginId.MdlAdmin != null)
                        {
                            logindata.UserName = login.LoginId.MdlAdmin.DisplayName;
                        }
                        else
                        {
                            logindata.UserName = login.LoginId.DisplayName;
                        }
                        return logindata;
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Logs client into Innovator using stored log in data.
        /// </summary>
        /// <param name="sheet"> Desired excel sheet</param>
        /// <param name="settings">Log in data from Settings</param>
        /// <param name="password"> Credentials password</param>
        /// <param name="newUser"> Credentials Username</param>
        /// <param name="newRole">Credentials Role</param>
        /// <returns></returns>
        public bool Login(Excel.Worksheet sheet, LogInDataInSettings settings, string password, string newUser, string newRole)
        {
            // Without a settings entry or a host, there is nothing to connect to, so the method
            // returns before any server call.
            if (settings == null)
                return false;

            try
            {
                if (string.IsNullOrEmpty(settings.Host)) return false;

                IModel model = null;
                try
                {
                    // The stored host, port, repository and model are combined with the new
                    // credentials. The entry's UserName and Role are overwritten only once this
                    // call has returned without throwing.
                    List<IModel> models = APP_CONTROLLER.Login(settings.Host, settings.Port, settings.RepositoryName, settings.Model, newUser, newRole, password, sheet);
                    settings.UserName = newUser;
                    settings.Role = newRole;

                    // only take the first model from the returned list of the models.
                    if (models.Count > 0)
                    {
                        model = models[0];
                    }
                }
                catch (ModelHasLoginException ex)
                {
                    WindowManager.ShowError(ex.Message, Resources.MessageTitleLogin);
                    ApplicationLogManager.ProcessError(ex, Resources.SettingsBtnLogIn);
                    return false;
                }

                // An empty model list leaves model null, so the session status and tab visibility
                // stay as they were.
                if (model != null)
                {
                    settings.Status = SessionStatus.IsLoggedIn;
                    TaskPaneHelper.Instance.TaskPane.Settings.UpdateTabsVisibility(model, sheet);                                          
                }
            }
            catch (InoNetException ex)
            {
                // Network failures are shown and logged under "Settings" without attempting a
                // logout.
                WindowManager.ShowError(ex.Message, Resources.MessageTitleLogin);
                ApplicationLogManager.ProcessError(ex, "Settings", false);
                return false;
            }
            catch (System.Exception ex)
            {
                // The inner exception is matched by exact type, so only a LicSrvErrorException
                // itself shows the outer message. Any other failure shows the generic login error
                // followed by the inner message, or by the outer message when there is no inner
                // one.
                if (ex.InnerException != null && ex.InnerException.GetType() == typeof(RenmeNia.API.srv.protocol.LicSrvErrorException))
                {
                    WindowManager.ShowError(ex.Message, Resources.MessageTitleLogin);
                }
                else
                {
                    WindowManager.ShowError(Resources.MesageErrorLogin + Environment.NewLine + (ex.InnerException!=null? ex.InnerException.Message : ex.Message) , Resources.MessageTitleLogin);
                }

                // The cleanup logout runs with a null model, and anything it throws is swallowed
                // so that the original error is still logged below.
                try
                {
                    LogHelper.Instance.LogoutFromModel(null, true);
                }  catch(System.Exception){  }


                ApplicationLogManager.ProcessError(ex, Resources.MessageTitleLogin);
            }
            return false;
        }

        /// <summary>
        /// Logs client into Innovator.
        /// </summary>
        /// <returns></returns>
        public bool Login(Excel.Worksheet sheet, string mdl, string rep)
        {
            try
            {
                if (string.IsNullOrEmpty(HostName)) return false;

                // The dialog is opened for the license server with the requested model and
                // repository, and ShowDialog blocks until the user closes it.
                LogWindow logWindow = new LogWindow(RenmeNia.Util.LicenseManager.Instance.LicenseServer, mdl, rep, null, false, null, null, false, false);
                logWindow.ShowInTaskbar = true;
                logWindow.ResizeMode = ResizeMode.NoResize;
                logWindow.ShowDialog();

                // Only a confirmed dialog goes on; a cancelled or closed dialog changes nothing.
                if (logWindow.DialogResult == true)
                {
                    // When the login id carries a locale, the error is shown. If the dialog had
                    // already logged in, that model is logged out before returning, so no session
                    // is left open.
                    if (logWindow.Model.Login.AsExcellence.LoginId.Locale != null)
                    {
                        Msg.Error(Resources.ErrorNoDisplayLanguage);
                        if (logWindow.DidLogin)
                            logWindow.Model.Logout(true);
                        return false;
                    }

                    IModel model;

                    try
                    {
                        // SetLogin registers the dialog's logged-in model with the application
                        // controller. A ModelHasLoginException from it stops the method before any
                        // settings are touched.
                        model = APP_CONTROLLER.SetLogin(logWindow.Model, RenmeNia.Util.LicenseManager.Instance, sheet);
                    }
                    catch (ModelHasLoginException ex)
                    {
                        WindowManager.ShowError(ex.Message, Resources.MessageTitleLogin);
                        ApplicationLogManager.ProcessError(ex, Resources.MessageTitleLogin, false);
                        return false;
                    }

                    // The existing entry is looked up first. A match also gets its user and role
                    // refreshed from the dialog.
                    LogInDataInSettings logdata = DoesModelAlreadyExists(model, logWindow);
                    string repository = model.Repository;
                    // Only the last path segment is kept, so "Data\Repos\Main" becomes "Main" when
                    // the separator is a backslash. A name without a separator is kept unchanged.
                    // The trimmed name is only used when a new entry is added.
                    if (repository.Contains(Path.DirectorySeparatorChar))
                    {
                        int index = repository.LastIndexOf(Path.DirectorySeparatorChar);
                        repository = repository.Substring(index + 1);
                    }

                    ExcellenceLogin login = logWindow.Model.AsExcellenceModel.Login as ExcellenceLogin;
                    if (logdata == null)
                    {
                        string userName;


                        if (login.LoginId.MdlUser != null)
                        {
                            userName = login.LoginId.MdlUser.DisplayName;
                        }
                        else if (login.LoginId.MdlAdmin != null)
                        {
                            userName = login.LoginId.MdlAdmin.DisplayName;
                        }
                        else
                        {
                            userName = login.LoginId.DisplayName;
                        }
                        // The user name is chosen in the same order as in DoesModelAlreadyExists.
                        // The returned index is used to fetch the entry that was just added.
                        int index = TaskPaneHelper.Instance.TaskPane.Settings.AddNewLogInData(userName, login.LoginId.RoleName, logWindow.Model.Server.LicenseServer.Host, logWindow.Model.Server.LicenseServer.Port, model, repository, SessionStatus.IsLoggedIn);
                        logdata = TaskPaneHelper.Instance.TaskPane.Settings.LogInData[index];
                    }
                    else
                    {
                        // For a known entry only the status changes; its host, port and repository
                        // are kept.
                        logdata.Status = SessionStatus.IsLoggedIn;
                    }

                    // The logins are written to the active workbook's XML first. The entry's own
                    // settings are saved next, and the tabs are then updated for the new model.
                    LogInDataInSettings.SaveLoginsDataInXML(Globals.ThisAddIn.Application.ActiveWorkbook);
                    TaskPaneHelper.Instance.TaskPane.Settings.SaveLoginSettings(logdata);
                    TaskPaneHelper.Instance.TaskPane.Settings.UpdateTabsVisibility(model, sheet);                                       
                }
            }
            catch (InoNetException ex)
            {
                WindowManager.ShowError(ex.Message, Resources.MessageTitleLogin);
                ApplicationLogManager.ProcessError(ex, "Settings", false);
                return false;
            }
            catch (System.Exception ex)
            {
                if (ex.InnerException != null && ex.InnerException.GetType() == typeof(RenmeNia.API.srv.protocol.LicSrvErrorException))
                {
                    WindowManager.ShowError(ex.Message, Resources.MessageTitleLogin);
                }
                else
                {
                    WindowManager.ShowError(Resources.MesageErrorLogin + Environment.NewLine + (ex.InnerException != null ? ex.InnerException.Message : ex.Message), Resources.MessageTitleLogin);
                }

                try
                {
                    // The same guarded cleanup runs as in the stored-settings overload, so that a
                    // failed logout cannot hide the logged error.
                    LogoutFromModel(null, true);
                }
                catch (System.Exception) { }


                ApplicationLogManager.ProcessError(ex, Resources.MessageTitleLogin);
            }
            return false;
        }



        /// <summary>
        /// Logs client out of Innovator.
        /// </summary>
        /// <param name="model">Model to logout</param>
        /// <param name="doNotRemoveLicense">Do not remove license.</param>
        /// <param name="dontAskForLicenseRemoval">Do not ask for license removal.</param>
        /// <returns></returns>
        public bool LogoutFromModel(IModel model, bool doNotRemoveLicense, bool dontAskForLicenseRemoval= false)
        {
            bool success = true;
            try
            {


                // With no models registered there is nothing to log out, so it returns true
                // without saving anything.
                if (APP_CONTROLLER.Models.Count == 0)
                {
                    return true;
                }

                // Workbook data is saved only when a workbook is active: first the login XML, then
                // the grid layout for the model, then the state.
                if (Globals.ThisAddIn.Application.ActiveWorkbook != null)
                {
                    LogInDataInSettings.SaveLoginsDataInXML(Globals.ThisAddIn.Application.ActiveWorkbook);
                    ExcelGridLayoutHelper.SaveJanusLayoutToXml(model);
                    
                    try
                    {
                        // A failure while saving state is logged and does not prevent the logout
                        // below.
                        StateManager.Save(ExcelCOMMethods.Instance.GetWorkbook(Globals.ThisAddIn.Application), model, null);
                    }
                    catch (System.Exception ex)
                    {
                        ApplicationLogManager.ProcessError(ex, Resources.MessageUnknownError, true);
                    }
                    
                }
                

                // The controller logout runs whether or not a workbook was active. The model may
                // be null here, as it is when this is called from the Login cleanup.
                APP_CONTROLLER.Logout(model, false);
            }
            catch (System.Exception ex)
            {
                // Any other failure is logged and turns the result into false instead of being
                // rethrown.
                ApplicationLogManager.ProcessError(ex, null, false);
                success = false;
            }

            return success;
        }
        
        public bool LogoutFromSpecificModel(IModel model)
        {
            try
            {
                return true;
            }
            catch (System.Exception)
            {

            }

            return false;
        }
    }
}
