/*
 * Handles server errors that end a session and logs the user back in to a repository model.
 * HandleSrvException looks at a server exception. For a server restart, or a message saying the
 * login was not found, it asks whether to log in again. On yes it calls the status-based LoginDlg
 * and re-initializes the site. The LoginDlg overloads and LoginDlgByUrl first try TryReLogin with
 * several login kinds, then fall back to a role login or a login window. Their finally blocks
 * record the recent login when model.HasLogin is set. PerformLogin does an explicit login by user
 * kind and reports whether it threw.
 */
using System;
using System.Collections.Generic;
using RenmeNia.API.icw2elem;
using RenmeNia.API.srv;
using RenmeNia.ApplicationFramework.ContentManager.Intern;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Util;

namespace RenmeNia.Dialog.Public.Login
{
    public static class LoginHelper
    {
        private static string NewLine
        {
            get { return Environment.NewLine; }
        }
        /// <summary>
        /// Set only while the relogin prompt is open: assigned just before ShowDialog and cleared
        /// in that block's finally. HandleSrvException returns early while it is non-null, so an
        /// error raised during the prompt does not open a second prompt.
        /// </summary>
        private static ReloginAskBox _reloginAskBoxDlg;

        /// <summary>
        /// Returns the exception the caller should use from here on. That is the original exception
        /// when nothing applies. It is a rebuilt SrvExceptionNotRunning that carries the model
        /// name, or a SrvExceptionRelogin message once a relogin succeeds. It can also be whatever
        /// the relogin threw.
        /// </summary>
        public static Exception HandleSrvException(SrvErrorException srvEx)
        {
            // Returns the exception unchanged when the window is exiting, when there is no site,
            // or when a relogin prompt is already showing.
            if (Ino.Window.IsExiting)
                return srvEx;
            if (Ino.Site == null)
                return srvEx;
            if (_reloginAskBoxDlg != null)
                return srvEx;

            InternalModelDockSite site = (InternalModelDockSite)Ino.Site;
            API.srv.excellence.ExcellenceModel model = site.Model.AsExcellenceModel;
            // The name in the messages is the model's own name for a version model, and the server
            // name otherwise.
            string modelName = model.IsVersionModel ? model.Name : model.Server.Name;
                        
            // A not-running server gets a rebuilt exception with a localized message naming the
            // model or server. The rebuilt exception is reported through FrameworkManager and
            // returned, and no relogin is offered.
            if (srvEx is SrvExceptionNotRunning)
            {
                srvEx = new SrvExceptionNotRunning(string.Format(Core.Nls.NetMsgNotRunning, modelName));
                FrameworkManager.HandleException(srvEx);
                return srvEx;
            }
            bool serverRestart = srvEx is SrvExceptionRestart;
            // A lost login is recognized only by the message text starting with this error string.
            bool loginNotFoundError = srvEx.Message.StartsWith(Nls.NlsErr.SRV2_ERR_MSG_INVALID_ARG_PB_LOGIN_NOT_FOUND);
            if (serverRestart || loginNotFoundError)
            {
                string serverRestarted = string.Format(Core.Nls.NetMsgRestarted, modelName);
                string invalidLogin = Nls.NlsErr.InvalidLogin;

                // Captured before the prompt so the relogin can ask for the same user, role and
                // login status.
                string userName = site.Login.UserName;
                string userRole = site.Login.RoleName;
                K_LOGSTATUS loginStatus = site.Login.LoginStatus;

                string caption = serverRestart ? serverRestarted : invalidLogin;

                string text = Nls.NlsWin.DoYouWantToLoginAgain;

                //check if Server with same more than one authentification types
                var server = model.Server.LicenseServer.FindServer(model.Server.Name, true);
                // Finds the server by name through the license server. If no server is found, or
                // its single sign-on flag differs from the model's server, no relogin is offered
                // and the original exception is returned.
                if (server == null || server.IsSingleSignOn != model.Server.IsSingleSignOn)
                {
                    return srvEx;
                }

                // The site stays invalid while the user decides. It is reset after a failed prompt
                // or a successful login. It stays set when the user declines or the relogin ends
                // without a login.
                site.IsInvalid = true;
                bool loginAgain;
                try
                {
                    // ShowDialog blocks until the prompt closes. A null DialogResult, such as a
                    // prompt closed without a choice, counts as "no".
                    _reloginAskBoxDlg = new ReloginAskBox(caption, text);
                    _reloginAskBoxDlg.ShowDialog();
                    loginAgain = _reloginAskBoxDlg.DialogResult.GetValueOrDefault();
                }
                catch (InvalidOperationException)
                {
                    // If showing the prompt throws InvalidOperationException, this closes the
                    // prompt, restores the site and returns the same relogin message as a
                    // successful relogin, without logging in.
                    _reloginAskBoxDlg?.Close();
                    site.IsInvalid = false;
                    return new SrvExceptionRelogin(string.Format(Nls.NlsWin.LoginUserLoggedInAgain, userName) + NewLine + NewLine + Nls.NlsWin.SelectedActionNotPerformedAfterRelogin);
                }
                finally
                {
                    // Cleared on every outcome so a later server error can prompt again.
                    _reloginAskBoxDlg = null;
                }

                if (loginAgain)
                {
                    try
                    {
                        // The login flag is reset first, so HasLogin afterwards reflects only this
                        // relogin attempt.
                        model.ResetHasLogin();
                        LoginDlg(model, userName, userRole, loginStatus);
                        if (model.HasLogin)
                        {
                            site.Initialize(model);
                            site.IsInvalid = false;
                            if (loginStatus == K_LOGSTATUS.ModelAdmin)
                                ModelOperation.AdminLogout();

                            // Refresh model dockable pane to sync url. 
                            WindowMessage.RefreshModel(RefreshMode.Content, "Refresh");

                            // Tells the caller that the user is logged in again and that the
                            // interrupted action was not carried out.
                            return new SrvExceptionRelogin(string.Format(Nls.NlsWin.LoginUserLoggedInAgain, userName) + NewLine + NewLine + Nls.NlsWin.SelectedActionNotPerformedAfterRelogin);
                        }
                    }
                    catch (Exception exc)
                    {
                        // Any exception from the relogin is handed back to the caller, not thrown.
                        return exc;
                    }
                }
                else
                {
                    // Declining closes the main window. The original exception is still returned
                    // at the end.
                    Ino.Window.Close();
                }
            }
            return srvEx;
        }

        /// <summary>
        /// Takes the user and role from the first recent-login entry whose model name and server
        /// name both match exactly. Both stay null when no entry matches. It then passes them to
        /// the overload that takes closeOnCancel.
        /// </summary>
        public static void LoginDlg(API.srv.Model model, bool closeOnCancel)
        {
            string username = null, role = null;

            Util.ConfigurationFile.LogIniFile.LogIniFile recentLoginLog = new Util.ConfigurationFile.LogIniFile.LogIniFile(false);
            foreach (Util.ConfigurationFile.LogIniFile.LogEntry entry in recentLoginLog.LogEntry)
            {
                if (entry.ModelName.Equals(model.Name) && entry.RepName.Equals(model.Server.Name))
                {
                    username = entry.UserName;
                    role = entry.RoleName;
                    break;
                }
            }

            LoginDlg(model, username, role, closeOnCancel);
        }

        /// <summary>
        /// Maps the earlier login status to a preferred kind: User uses NET, ActSrv uses ACTSRV,
        /// and any other status uses MODEL. That kind is tried first, then every other value of
        /// K_LOGINKIND. For example, ActSrv tries ACTSRV, then MODEL and NET. If all of them fail,
        /// the fallback depends on the status and on single sign-on. A connection is opened first,
        /// and the finally either records the login or disconnects.
        /// </summary>
        public static void LoginDlg(API.srv.Model model, string myUserName, string userRole, K_LOGSTATUS myLoginKind)
        {
            model.Server.Connect();
            try
            {
                K_LOGINKIND lk = K_LOGINKIND.MODEL;
                if (myLoginKind == K_LOGSTATUS.User)
                {
                    lk = K_LOGINKIND.NET;
                }
                else if (myLoginKind == K_LOGSTATUS.ActSrv)
                {
                    lk = K_LOGINKIND.ACTSRV;
                }

                // first try login with default login kind for logstatus
                if (model.TryReLogin(lk, null))
                {
                    return;
                }


                // if default does not work then try other login kinds
                foreach (K_LOGINKIND kind in Enum.GetValues(typeof(K_LOGINKIND)))
                {
                    if (kind == lk)
                        continue;

                    if (model.TryReLogin(kind, null))
                    {
                        return;
                    }
                }

                // User and ActSrv statuses skip straight to the window or fallback below. For any
                // other status on a single sign-on server, a role is required and the user is
                // logged in by that role.
                switch (myLoginKind)
                {
                    case K_LOGSTATUS.User:
                    case K_LOGSTATUS.ActSrv:
                        // nothing to do here
                        break;

                    default:
                        if (model.Server.IsSingleSignOn)
                        {
                            if (userRole == null)
                            {
                                throw new ArgumentException(Nls.NlsErr.UserNoValueForRole);
                            }

                            try
                            {
                                model.LoginUser(userRole);
                                return;
                            }
                            catch
                            {
                                // If the role login fails, this calls the overload taking
                                // closeOnCancel as true, so cancelling its login window exits the
                                // program.
                                LoginDlg(model, myUserName, userRole, true);
                                return;
                            }
                        }
                        break;
                }

                // if relogin fails, ask open dialog for login
                if (!model.Server.IsSingleSignOn)
                {
                    //shows login password form
                    //actually it will be shown (showing dialog) at the creation of instance
                    ModelLoginPasswordWindow dlg = new ModelLoginPasswordWindow(model, myUserName, userRole, myLoginKind);
                }
                else if (myLoginKind == K_LOGSTATUS.User
                    && model.AsExcellenceModel.UserHasAdminPrivileges)
                {
                    // On a single sign-on server, a user with admin rights in the model is logged
                    // in as model admin.
                    model.AsExcellenceModel.LoginModelAdmin(false);
                }
                else
                {
                    // Other single sign-on cases fall back to the recent-login lookup. Cancelling
                    // there exits the program.
                    LoginDlg(model, true);
                }
            }
            finally
            {
                // recent login functions do not belong here
                if (model.HasLogin)
                {
                    // The finally also runs after the early returns, so a successful TryReLogin is
                    // added to the recent-login list. Without a login, the connection opened at
                    // the top is closed.
                    Util.ConfigurationFile.LogIniFile.LogIniFile.RecentLoginListUpdate(model, null);
                }
                else
                {
                    model.Server.Disconnect();
                }
            }
        }

        /// <summary>
        /// Tries the MODEL, NET and ACTSRV relogins in that fixed order. If all fail, a silent
        /// performance test that has a role logs in directly and exits with code 0 on failure.
        /// Otherwise a login window opens, and cancelling it exits the program when closeOnCancel
        /// is set. Exceptions are shown in an error box, not rethrown.
        /// </summary>
        public static void LoginDlg(API.srv.Model model, string userName, string userRole, bool closeOnCancel)
        {
            model.Server.Connect();
            try
            {
                // first try relogin with last known login method
                if (model.TryReLogin(K_LOGINKIND.MODEL, null))
                {
                    return;
                }
                if (model.TryReLogin(K_LOGINKIND.NET, null))
                {
                    return;
                }
                if (model.TryReLogin(K_LOGINKIND.ACTSRV, null))
                {
                    return;
                }
                else
                {
                    if (PerformanceTest.RunningSilent && !string.IsNullOrWhiteSpace(userRole))
                    {
                        LogUserKind kind = LogUserKind.USER;
                        // The role text is compared with the localized names of the model-admin
                        // and guest statuses. Any other text logs in as a plain user.
                        if (string.Equals(userRole, Nls.IcwModel.NlsK_LOGSTATUS.ModelAdmin))
                        {
                            kind = LogUserKind.ADMIN;
                        }
                        else if (string.Equals(userRole, Nls.IcwModel.NlsK_LOGSTATUS.Guest))
                        {
                            kind = LogUserKind.GUEST;
                        }
                        if (!PerformLogin(model, kind, userName, userRole, null))
                        {
                            ExitProgram(0);
                        }
                    }
                    else
                    {
                        // DialogResult is read right after the window is built. Only an explicit
                        // false ends the program; a null result does not.
                        ModelLoginWindow dlg = new ModelLoginWindow(model, userName, userRole, false);
                        // if user clicked "Cancel", exit program
                        if (dlg.DialogResult == false && closeOnCancel)
                        {
                            ExitProgram(0);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Windows.StandardDialog.Msg.Error(exc);
            }
            finally
            {
                if (model.HasLogin)
                {
                    Util.ConfigurationFile.LogIniFile.LogIniFile.RecentLoginListUpdate(model, null);
                }
                else
                {
                    model.Server.Disconnect();
                }
            }
        }

        /// <summary>
        /// Without single sign-on, this goes to the recent-login dialog with closeOnCancel false,
        /// so cancelling does not exit. With single sign-on it tries the three relogins, then a
        /// role-based login. Next it tries a guest login when a guest exists, and finally a login
        /// window.
        /// </summary>
        public static void LoginDlgByUrl(API.srv.Model model)
        {
            if (!model.Server.IsSingleSignOn)
            {
                LoginDlg(model, false);
                return;
            }
            //so user logged-in as current windows user

            try
            {
                // first try relogin with last known login method
                bool success = model.TryReLogin(K_LOGINKIND.MODEL, null);
                if (!success)
                {
                    success = model.TryReLogin(K_LOGINKIND.NET, null);
                }
                if (!success)
                {
                    success = model.TryReLogin(K_LOGINKIND.ACTSRV, null);
                }
                // Success is judged by model.HasLogin; the success flag only stops further
                // TryReLogin attempts after the first one that succeeds.
                if (model.HasLogin)
                {
                    return;
                }

                // checks if sso + user privilege,  starts it full client or asks role
                ModelLoginSsoUser(model);
                if (model.HasLogin)
                {
                    return;
                }

                bool userExist;
                bool guestExist;
                bool disabledLoginKind;

                string message = "";
                ModelLoginWindow.GetLoginInfo(model.AsExcellenceModel, ref message, out userExist, out guestExist, out disabledLoginKind);

                // When a guest login exists, a guest login with an empty password is tried. If
                // that throws, a login window opens prefilled with the guest name. Otherwise the
                // window opens empty.
                if (guestExist)
                {
                    try
                    {
                        model.LoginModelGuest("");
                    }
                    catch
                    {
                        // autologin is off. showing dialog
                        new ModelLoginWindow(model, Nls.IcwModel.NlsK_LOGSTATUS.Guest, null, false);
                    }
                }
                else
                {
                    new ModelLoginWindow(model, null, null, false);
                }
            }
            finally
            {
                // recent login functions do not belong here
                if (model.HasLogin)
                {
                    // This finally only updates the recent-login list; the connection is not
                    // closed here.
                    Util.ConfigurationFile.LogIniFile.LogIniFile.RecentLoginListUpdate(model, null);                    
                }
            }
        }


        /// <summary>
        /// Shows a wait cursor and starts timing, then logs in by kind. It returns true when the
        /// chosen call does not throw. It returns false after showing the error.
        /// </summary>
        internal static bool PerformLogin(API.srv.Model model, LogUserKind kind, string user, string role, string password)
        {
            Util.Windows.MouseCursor.SetWaitCursorUntilApplIsIdle();            
            PerformanceTest.MeasureTimeUntilApplIsIdle("LoginUser");
            try
            {
                switch (kind)
                {
                    case LogUserKind.ADMIN:
                        // A single sign-on admin needs no password; otherwise the given password
                        // is used.
                        if (model.Server.IsSingleSignOn)
                        {
                            model.LoginModelAdmin(false);
                        }
                        else
                        {
                            model.LoginModelAdmin(password);
                        }
                        break;
                    case LogUserKind.GUEST:
                        model.LoginModelGuest(password);
                        break;
                    case LogUserKind.USER:
                        // A single sign-on user needs a role and logs in by it. Otherwise a MODEL
                        // relogin is tried first. Only if that fails is the user logged in with
                        // name, password and role, using an empty role when the role is null.
                        if (model.Server.IsSingleSignOn)
                        {
                            if (role == null)
                            {
                                throw new ArgumentException("no value given for argument userRole");
                            }
                            model.LoginUser(role);
                        }
                        else if (!model.TryReLogin(K_LOGINKIND.MODEL, null))
                        {
                            model.LoginUser(user, password, role != null ? role : "");
                        }
                        break;
                }
                return true;
            }
            catch (Exception exc)
            {
                Windows.StandardDialog.Msg.Error(exc);
                return false;
            }
            finally
            {
                // recent login functions do not belong here
                if (model.HasLogin)
                {
                    Util.ConfigurationFile.LogIniFile.LogIniFile.RecentLoginListUpdate(model, null);
                }
            }
        }

        /// <summary>
        /// Reads the current system user's roles and logs in with a null role. With the extended
        /// license, if there are at least two roles and the first equals a fixed role name, the
        /// second role is used instead; for example, [that name, "Reader"] logs in as "Reader". Any
        /// failure is swallowed, and the server is disconnected when there is no login.
        /// </summary>
        static void ModelLoginSsoUser(API.srv.Model model)
        {
            RepositoryServer server = model.Server;
            server.Connect();

            try
            {
                string currentRoleName = null;

                string sysUser;
                List<string> roles = model.GetUserRoleList(null, out sysUser);

                if (LicenseManager.Instance.IsInformationArchitectExtended)
                {
                    if (roles.Count > 1)
                    {
                        if (roles[0].Equals("Mapping ERDB"))
                        {
                            currentRoleName = roles[1];
                        }
                    }
                }

                // starts it full client or asks role
                model.LoginUser(currentRoleName);
            }
            catch
            {
                // do nothing
            }
            finally
            {
                if (!model.HasLogin)
                {
                    server.Disconnect();
                }
            }
        }

        /// <summary>
        /// Unregisters from the license server before ending the process with the given exit code;
        /// the callers here pass 0.
        /// </summary>
        private static void ExitProgram(int exitValue)
        {
            LicenseManager.Instance.LicenseServerUnregister();
            Environment.Exit(exitValue);
        }
    }
}
