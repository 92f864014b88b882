using RenmeNia.API.client;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using RenmeNia.API.srv.excellence;
using RenmeNia.API.util;
using RenmeNia.Core.Registry;
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Util.Windows;
using RenmeNia.Windows;
using RenmeNia.Windows.StandardDialog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace RenmeNia.ApplicationFramework.Repository
{
  /// <summary>
  /// Wrapper-Klasse, um diverse Dienst-Funktionen bereit zu stellen.
  /// </summary>
  public class RepService
  {
    #region Member
    private readonly Dictionary<string, RepositoryServer> _repositoriesWithLogin = new Dictionary<string, RepositoryServer>();
    private static Stream _CopyData = null;
    private static readonly int _SrvConnectTimeout;
    #endregion
    #region Properties
    #region singleton instance
    private static readonly Lazy<RepService> instance = new Lazy<RepService>(() => new RepService());
    /// <summary>
    /// singleton instance
    /// </summary>
    public static RepService Instance => instance.Value;
    #endregion
    public static bool CanStartInosrv
    {
      get
      {
        return InoProgramDir.CanExecuteProgram("inosrv");
      }
    }
    public static bool CopyDataAvailable
    {
      get
      {
        return _CopyData != null;
      }
    }

    public static int LongTimeout { get; } = 2_000;

    public static int Timeout { get; }

    private static string LoginUserName => SystemUtils.DomainSystemUser;
    #endregion

    #region constructor
    static RepService()
    {
      var repTimeout = RegMan.CurrentVersion.GetIntValue(RegistryEntry.RepConnectTimeout, 0);
      var srvTimeout = RegMan.CurrentVersion.GetIntValue(RegistryEntry.SrvConnectTimeout, 0);
      // The registry value for the server connect is in seconds and becomes milliseconds here,
      // e.g. 5 gives 5000; zero or missing falls back to LongTimeout, 2000 ms.
      _SrvConnectTimeout = srvTimeout != 0 ? srvTimeout * 1000 : LongTimeout;
      // Unlike the connect timeout, this value is taken as milliseconds unchanged; zero or missing
      // gives 500 ms. It only bounds the wait for a disconnect.
      Timeout = repTimeout != 0 ? repTimeout : 500;
    }

    private RepService()
    {
    }
    #endregion

    #region public functions

    /// <summary>
    /// Closed Repositories etc.
    /// </summary>
    public void Close()
    {
      // Each logout is attempted separately and failures are ignored, so one dead server cannot
      // stop the others from being logged out or the cache from being cleared.
      foreach (var repository in _repositoriesWithLogin.Values) {
        try { repository.Logout(); } catch { } }
      _repositoriesWithLogin.Clear();
      CopyDataFree();
    }
    /// <summary>
    /// Checks manually if the given repository is reachable.
    /// </summary>
    /// <param name="rep">The repository.</param>
    /// <param name="showErrMsg">decide wether to show the errormsg</param>
    /// <param name="thowException">decide whether to rethrow the exception</param>
    /// <returns>True when the connection to the repository is established.</returns>
    public bool IsRepositoryReachable(RepositoryServer rep, bool showErrMsg = true, bool thowException = false)
    {
      try
      {
        // The connection is only a probe; the finally block always disconnects it again, whether
        // the probe succeeded or not.
        ConnectWithTimeout(rep);
        return true;
      }
      catch (Exception ex)
      {
        // thowException takes precedence over showErrMsg, so a rethrown failure is never also
        // shown as a message.
        if (thowException) throw;
        if (showErrMsg) MainThreadError(ex.Message);
        return false;
      }
      finally
      {
        Disconnect(rep);
      }
    }
    private static void ConnectWithTimeout(RepositoryServer rep)
    {
      Exception connectException = null;
      // Connect runs on a background thread so a hanging connect cannot block the caller longer
      // than the timeout and cannot keep the process alive on exit.
      var t = new Thread(() =>
      {
        try
        {
          rep.Connect();
        }
        catch (Exception ex)
        {
          connectException = ex;
        }
      })
      { IsBackground = true };

      t.Start();
      t.Join(_SrvConnectTimeout);

      // An exception from the connect thread is rethrown on the calling thread; a thread still
      // running after the timeout counts as a failure even though it keeps trying in the
      // background.
      if (connectException != null)
        throw connectException;
      if (t.IsAlive)
        throw new Exception(NlsText.Get(NlsDlg.CannotConnectToRepository, rep.Name));
    }
    private static void Disconnect(RepositoryServer rep)
    {
      // Disconnect errors are swallowed and the wait is bounded by Timeout, so a slow disconnect
      // never holds up the caller.
      var timeout = new Thread(() => { try { rep.Disconnect(); } catch { } }) { IsBackground = true };
      timeout.Start();
      timeout.Join(Timeout);
    }

    /// <summary>
    /// Notifies the service that the given instance has an open session.
    /// </summary>
    /// <param name="rep">The instance.</param>
    public void RepositoriesWithLoginAdd(RepositoryServer rep)
    {
      var info = RepInfo(rep);
      // The key is built from name, pid, host and IP, so a restarted server with a new pid gets a
      // separate entry; a second add for the same key keeps the first instance.
      if (!_repositoriesWithLogin.ContainsKey(info))
        _repositoriesWithLogin.Add(info, rep);
    }

    /// <summary>
    /// Removes a repository instance from the cached instances.
    /// </summary>
    /// <param name="rep">The repository instance.</param>
    public void RepositoriesWithLoginRemove(RepositoryServer rep)
    {
      var info = RepInfo(rep);
      if (_repositoriesWithLogin.ContainsKey(info))
        _repositoriesWithLogin.Remove(info);
    }

    /// <summary>
    /// Update the repositories instances known from the service.
    /// </summary>
    /// <param name="foundRepInfoList">List of actually available repositories.</param>
    public void RepositoriesWithLoginUpdate(List<string> foundRepInfoList)
    {
      var notFoundRep = new List<string>();
      // Keys to drop are collected first because removing entries while enumerating the
      // dictionary's keys would throw.
      foreach (var key in _repositoriesWithLogin.Keys)
      {
        if (!foundRepInfoList.Contains(key))
          notFoundRep.Add(key);
      }

      foreach (var rep in notFoundRep)
        _repositoriesWithLogin.Remove(rep);
    }
    /// <summary>
    /// Get the shared repository instance, instead of the given one.  
    /// </summary>
    /// <param name="rep">The original repository instance.</param>
    /// <returns>The cached instance with a logged in session.</returns>
    public RepositoryServer RepositoryWithLogin(RepositoryServer rep)
    {
      string key = RepInfo(rep);
      if (_repositoriesWithLogin.ContainsKey(key))
        return _repositoriesWithLogin[key];

      return null;
    }

    /// <summary>
    /// Get an identifier for the repository instance.
    /// </summary>
    /// <param name="rep">The repository.</param>
    /// <returns>An identifier string consiting of name, pid, hostname and IP.</returns>
    public static string RepInfo(RepositoryServer rep)
    {
      var builder = new StringBuilder();
      builder.Append(rep.Name);
      builder.Append(" | " + rep.Pid);
      builder.Append(" | " + rep.HostName);
      builder.Append(" | " + rep.IpAdr);

      return builder.ToString();
    }
    /// <summary>
    /// Starts the AdminLoginDialog
    /// </summary>
    /// <param name="rep">The repository to log in.</param>
    /// <returns>True when dialog finished with DialogResult == true.</returns>
    public bool AdminLogin(RepositoryServer rep)
    {
      try
      {
        if (rep.IsSingleSignOn)
        { if (IsRepositoryReachable(rep)) rep.RepositoryAdminLogin(null); }
        else
          new RepLoginDialog(rep).ShowDialog();
      }
      catch
      {
        // Any failure is turned into a rights message for version-model or single sign-on
        // repositories; only a password login rethrows the original exception.
        if (rep.IsVersionModel)
          throw new Exception(NlsText.Get(NlsDlg.VersionRepAdminRightMissingForCommand, rep.Models[0].Name, LoginUserName));
        if (rep.IsSingleSignOn)
          throw new Exception(NlsText.Get(NlsDlg.DataRepAdminRightMissingForCommand, rep.Name, LoginUserName));
        throw;
      }
      finally
      {
        // Runs even after a failure, so a login that succeeded before a later exception is still
        // cached.
        if (rep.HasLogin) RepositoriesWithLoginAdd(rep);
      }
      return rep.HasLogin;
    }

    /// <summary>
    /// Performs an implicit SSO login via AdminLogin if the repository is SSO.
    /// Returns true only when the login was performed here (caller should logout).
    /// </summary>
    public bool TryImplicitLoginForSso(RepositoryServer rep)
    {
      // Returns true only when this call performed the login, so callers log out only sessions
      // they opened themselves.
      return rep.IsSingleSignOn
             && !rep.HasLogin
             && Instance.AdminLogin(rep);
    }

    /// <summary>
    /// Logsout an admin from the given repository instance.
    /// </summary>
    /// <param name="rep">Repository</param>
    /// <param name="showErrMsg">decide whether to show the errormsg</param>
    /// <returns>False if an exception occured.</returns>
    public bool AdminLogout(RepositoryServer rep, bool showErrMsg = true)
    {
      if (!rep.HasLogin)
        return false;

      try
      {
        if (IsRepositoryReachable(rep, showErrMsg))
          rep.Logout();
      }
      finally
      {
        RepositoriesWithLoginRemove(rep);
      }

      return !rep.HasLogin;
    }

    /// <summary>
    /// Starts an asynchronous inoupdate.
    /// </summary>
    /// <param name="rep">The repository to update.</param>
    public void Update(RepositoryServer rep)
    {
      // autoLogout is captured before the thread starts so the background thread logs out only a
      // login it opened.
      var autoLogout = Instance.TryImplicitLoginForSso(rep);
      if (rep.HasLogin == false)
        return;

      // The update thread is not a background thread, so the process waits for a running update
      // before exiting.
      var t = new Thread(() =>
      {
        try { rep.Update(); }
        catch (Exception ex) { MainThreadError(ex.Message); }
        finally
        {
          if (autoLogout)
            Instance.AdminLogout(rep);
        }
      });
      t.Start();
    }

    /// <summary>
    /// Checks if the repository can be shutdown.
    /// </summary>
    /// <param name="rep">The repository to check.</param>
    /// <param name="dontAsk">If true the dialog box with the question is not shown</param>
    /// <returns>True if can be shutdown.</returns>
    public bool CanShutdown(RepositoryServer rep, bool dontAsk = false)
    {
      if (!IsRepositoryReachable(rep))
        return false;

      if (rep.IsVersionModel)
      {
        if (!rep.UserHasVersionPrivileges)
        {
          Msg.Error(NlsText.Get(NlsDlg.VersionRepAdminRightMissingForCommand, rep.Models[0].Name, LoginUserName));
          return false;
        }
      }
      else
      {
        if (!rep.UserHasAdminPrivileges)
        {
          Msg.Error(NlsText.Get(NlsDlg.DataRepAdminRightMissingForCommand, rep.Name, LoginUserName));
          return false;
        }
      }

      // Users still logged into models get a read-only list to confirm; the yes/no question is
      // only asked when nobody is logged in and dontAsk is false.
      var listUsers = ADRepositoryHelper.GetListModelLogin(rep);
      if (listUsers.Count > 0)
      {
        var stb = "";
        foreach (var user in listUsers)
          stb += user + "\n";
        var commdialog = new MultiLineEditDialog(null, false)
        {
          BitmapName = "Help_32",
          Title = NlsMenu.RepShutdown,
          HeaderText = NlsDlg.Shutdown2,
          LabelText = NlsDlg.Shutdown1,
          InputText = stb,
          IsReadOnly = true
        };
        commdialog.ShowDialog();
        if (commdialog.DialogResult == false)
          return false;
      }
      else if (!dontAsk)
      {
        var result = AskBox.Show(Application.Current.MainWindow, NlsMenu.RepShutdown,
          rep.IsVersionModel ? NlsDlg.Shutdown2Version : NlsDlg.Shutdown2, AskBoxType.Question,
          AskBoxButtons.YesNo);
        if (result == AskBoxResult.No)
          return false;
      }

      return true;
    }
    /// <summary>
    /// Checks if the repository can be shutdown.
    /// </summary>
    /// <param name="rep">The repository to check.</param>
    /// <param name="hasRights">If the user has permission to shut down this repo</param>
    /// <returns>True if can be shutdown.</returns>
    public bool CanExplicitlyShutdown(RepositoryServer rep, bool hasRights)
    {
      if (!IsRepositoryReachable(rep))
        return false;

      if (!hasRights)
        return false;

      var listUsers = ADRepositoryHelper.GetListModelLogin(rep);
      if (listUsers.Count > 0)
      {
        var stb = "";
        foreach (var user in listUsers)
          stb += user + "\n";
        var commdialog = new MultiLineEditDialog(null, false)
        {
          BitmapName = "Help_32",
          Title = NlsMenu.RepShutdown,
          HeaderText = NlsDlg.Shutdown2,
          LabelText = NlsDlg.Shutdown1,
          InputText = stb,
          IsReadOnly = true
        };
        commdialog.ShowDialog();
        if (commdialog.DialogResult == false)
          return false;
      }

      // The yes/no question is always asked here, even after the user list was confirmed.
      var result = AskBox.Show(Application.Current.MainWindow, NlsMenu.RepShutdown,
        rep.IsVersionModel ? NlsDlg.Shutdown2Version : NlsDlg.Shutdown2, AskBoxType.Question,
        AskBoxButtons.YesNo);
      if (result == AskBoxResult.No)
        return false;

      return true;
    }

    /// <summary>
    /// Starts an asynchronous repository shutdown.
    /// </summary>
    /// <param name="rep">The repository to shutdown.</param>
    /// <param name="dontAsk">If true the dialog box with the question is not shown</param>
    public bool Shutdown(RepositoryServer rep, bool dontAsk = false)
    {
      if (!CanShutdown(rep, dontAsk))
        return false;

      // The result is not kept, so a login made here for single sign-on is not logged out; the
      // thread only logs out after a failed shutdown and always drops the cache entry.
      Instance.TryImplicitLoginForSso(rep);
      if (rep.HasLogin == false)
        return false;

      var t = new Thread(() =>
      {
        try { rep.Shutdown(); }
        catch (Exception ex) { MainThreadError(ex.Message); if (rep.HasLogin) Instance.AdminLogout(rep, false); }
        finally { RepositoriesWithLoginRemove(rep);}
      });
      t.Start();
      return true;
    }

    /// <summary>
    /// Copies the version file of a model.
    /// </summary>
    /// <param name="mdl">The source model.</param>
    public void CopyModel(ExcellenceModel mdl)
    {
      var logOut = false;
      MouseCursor.SetWaitCursorUntilApplIsIdle();
      try
      {
        logOut = Instance.TryImplicitLoginForSso(mdl.Server);
        if (mdl.Server.HasLogin)
        {
          // Any previous copy is released first, deleting its temporary file, so only one copied
          // version file exists at a time.
          CopyDataFree();
          var tmpStrm = ADModelHelper.GetVersionFile(mdl, mdl.Server.Login.AsExcellence.LoginId, K_ADMODEL.IdentAudit, mdl.Name);

          if (tmpStrm is FileStream)
            _CopyData = tmpStrm;
          else
          {
            string dataFile = null;
            // A non-file stream is written to a temporary file so the copy lives on disk and is
            // deleted again by CopyDataFree.
            SystemUtils.WriteStreamToFile(ref dataFile, tmpStrm);
            _CopyData = new FileStream(dataFile, FileMode.Open);
          }
        }
      }
      catch (Exception ex)
      {
        Msg.Error(ex.Message);
      }
      finally 
      {
        if (logOut) Instance.AdminLogout(mdl.Server);
      }
    }

    /// <summary>
    /// Pastes a version file to repository.
    /// </summary>
    /// <param name="rep">The repository to create the model.</param>
    /// <returns>The name of the model.</returns>
    public string PasteModel(RepositoryServer rep)
    {
      var logOut = false;
      MouseCursor.SetWaitCursorUntilApplIsIdle();
      try
      {
        logOut = Instance.TryImplicitLoginForSso(rep);
        if (rep.HasLogin)
          return ADModelHelper.CreateByFile(rep, rep.Login.AsExcellence.LoginId, _CopyData, null, null, null).Name;
      }
      catch (Exception ex)
      {
        Msg.Error(ex.Message);
      }
      finally
      {
        if (logOut) Instance.AdminLogout(rep);
      }
      return null;
    }
    #endregion

    #region private functions
    private static void MainThreadError(string text)
    {
      Application.Current.Dispatcher?.Invoke(DispatcherPriority.Background, new ThreadStart(() =>
      {
        // The dispatched callback sets the configured culture so the message appears in the
        // application's language.
        Thread.CurrentThread.CurrentCulture = RenmeNia.Util.RegistryManager.RegistryManager.CultureInfo;
        Msg.Error(text);
      }));
    }
    private void CopyDataFree()
    {
      // The stream is closed before its file is deleted, because an open FileStream would keep the
      // file locked.
      _CopyData?.Close();
      var fileStream = _CopyData as FileStream;
      if (fileStream != null)
        File.Delete(fileStream.Name);
      _CopyData = null;
    }
    #endregion
  }
}
