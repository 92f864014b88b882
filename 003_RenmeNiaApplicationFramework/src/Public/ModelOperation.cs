using RenmeNia.API.icw2dg;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using RenmeNia.API.util;
using RenmeNia.ApplicationFramework.ContentManager.Intern;
using RenmeNia.Util.ConfigurationFile.LogIniFile;
using RenmeNia.Util.FrameworkWrapper;
using RenmeNia.Util.Public;
using RenmeNia.Util.Server;
using RenmeNia.Windows.Utilities;
using System;
using System.Collections.Generic;
using LOC = RenmeNia.Nls.NlsWin;
using ERR = RenmeNia.Nls.NlsErr;
using MMENU = RenmeNia.Nls.NlsMenu;
using RenmeNia.Windows.StandardDialog;
using System.Windows;
using WIN = RenmeNia.Nls.NlsWin;
using Microsoft.Win32;
using RenmeNia.Util;
using System.Runtime.Remoting.Messaging;
using System.Windows.Controls;
using RenmeNia.Windows.Controls.Ribbon;

namespace RenmeNia.ApplicationFramework.Public
{
  /// <summary>
  /// Provides static methods for controlling the current user session with Innovator.
  /// </summary>
  public static class ModelOperation
  {
    /// <summary>
    /// Log in as admistrator.
    /// </summary>
    /// <param name="password">Administrator password.</param>
    /// <returns>If logging in fails the reason why it failed is returned as a (localized) text.<br />
    /// <b>null</b> is returned to indicate that the logout was successful and that the application has either already switched to another role or is about to do so.</returns>
    public static String AdminLogin(String password)
    {
      // Login and logout share one path, so both clear the cache, reset the login and announce the
      // role switch the same way.
      return AdminChangeLogin(true, password);
    }

    /// <summary>
    /// Log in as API administrator.
    /// <seealso cref="AdminLogin"/>
    /// </summary>
    /// <param name="password">Administrator password.</param>
    /// <returns>If logging in fails the reason why it failed is returned as a (localized) text.<br />
    /// <b>null</b> is returned to indicate that the logout was successful and that the application has either already switched to another role or is about to do so.</returns>
    public static String ApiAdminLogin(String password)
    {
      // Without an internal dock site there is no model login to raise.
      InternalModelDockSite ids = Ino.Site as InternalModelDockSite;
      if (ids == null)
        return ERR.NoModelLogin;
      // Read-only logins are refused, as are users that have neither admin nor API admin
      // privileges.
      if (ids.Login.IsReadOnly(ROMode.CreateReturnNull) || (!ids.Model.AsExcellenceModel.UserHasAdminPrivileges && !ids.Model.AsExcellenceModel.UserHasApiAdminPrivileges))
        return LOC.ReadAccessOnly;

      try
      {
        // The first argument requests login; any failure is returned as its message instead of
        // being thrown.
        ids.Model.LoginSuperUser(true, password);
      }
      catch (Exception ex)
      {
        return ex.Message;
      }

      // The cache is cleared before the login is reset, so data read under the old rights is not
      // reused with the new ones.
      ids.Model.Server.Connection.CacheClear();
      ids.SetLogin(ids.Model);
      // This may only flag the switch as pending while the application menu is open; see
      // SendMessage.
      SendMessage(ids, WindowMessageType.SwitchRole);
      StatusBar.ExtStatusBar.Self.RefreshModel();
      return null;
    }


    /// <summary>
    /// Log out as administrator.
    /// </summary>
    /// <returns>If logging out fails the reason why it failed is returned as a (localized) text.<br />
    /// <b>null</b> is returned to indicate that the logout was successful and that the application has either already switched to another role or is about to do so.</returns>
    public static String AdminLogout()
    {
      return AdminChangeLogin(false);
    }

    /// <summary>
    /// login true raises to super user with pwd; login false drops back, and then pwd stays null.
    /// </summary>
    private static String AdminChangeLogin(Boolean login, String pwd = null)
    {
      InternalModelDockSite ids = Ino.Site as InternalModelDockSite;
      if (ids == null)
        return ERR.NoModelLogin;

      // Privileges are checked only for login; logout is always allowed.
      if (login && (ids.Login.IsReadOnly(ROMode.CreateReturnNull) || !ids.Model.AsExcellenceModel.UserHasAdminPrivileges))
        return LOC.ReadAccessOnly;
      // Locks are released before leaving admin mode, so none stay held under admin rights; a
      // failure in the unlock is not checked here.
      if (!login)
        UnlockAllElements(); //MCS-10517

      try
      {
        ids.Model.LoginSuperUser(login, pwd);
      }
      catch (Exception ex)
      {
        return ex.Message;
      }

      ids.Model.Server.Connection.CacheClear();
      ids.SetLogin(ids.Model);

      SendMessage(ids, WindowMessageType.SwitchRole);
      StatusBar.ExtStatusBar.Self.RefreshModel();
      return null;
    }

    public static String SwitchRole(String roleName, Boolean? useAllRoles = null)
    {
      InternalModelDockSite ids = Ino.Site as InternalModelDockSite;
      if (ids == null)
        return ERR.NoModelLogin;

      try
      {
        // The role is changed only when it differs from the current one, which avoids a server
        // round trip for the same role.
        if (!string.Equals(roleName, Ino.Site.Login.RoleName))
          ids.Login.ID.ModifyRole(roleName);
        // A null useAllRoles leaves the current setting unchanged.
        if (useAllRoles != null)
          ids.Login.SetUseAllRoles(useAllRoles.Value, true);
      }
      catch (Exception ex)
      {
        return ex.Message;
      }

      string configKey = null;

      // Private servers key the recent login entry by the open document name; other servers pass
      // null.
      if (Ino.Model.Server.IsPrivate)
        configKey = Ino.Window.DocumentName;

      LogIniFile.RecentLoginListUpdate(ids.Model, configKey);

      // Once the role is changed on the server, a UI refresh failure is only logged and null is
      // still returned, so the caller sees success.
      try
      {
        ids.SetLogin(ids.Model);
        SendMessage(ids, WindowMessageType.SwitchRole);
        FrameworkAccess.RefreshUserAccount();
      }
      catch (Exception ex)
      {
        Logger.ExceptionOut(ex);
      }

      StatusBar.ExtStatusBar.Self.RefreshModel();
      return null;
    }

    public static void Lock(ElementSet elSet)
    {
      InternalModelDockSite ids = Ino.Site as InternalModelDockSite;
      if (ids == null)
        throw new Exception(ERR.NoModelLogin);

      // Lock expects a non-null set, unlike Unlock, which accepts null.
      List<ADLockAble> list = elSet.ToList<ADLockAble>();
      // An empty set returns at once, without an undo block or a refresh.
      if (list == null || list.Count == 0)
        return;
      try
      {
        // add transaction block for undo/redo
        String cmdInfo = UndoHelper.GetCommandIdentifikation(list.Count == 1 ? MMENU.UndoOperationLock : String.Format(MMENU.UndoOperationLock2, list.Count), null);
        // All locks run inside one command sequence, so a single undo reverts them together; the
        // label gives the count when there is more than one element.
        ids.Model.BeginCommandSequence(cmdInfo, null);

        ADLockAbleHelper.LockCmd(ids.Model, list);
      }
      finally
      {
        // The sequence is always closed, even when locking throws, so no sequence stays open; the
        // exception still reaches the caller and the refresh is skipped.
        ids.Model.EndCommandSequence();
      }
      ElementSet changedElements = ElementSet.FromList(list);
      WindowMessage.RefreshModel(RefreshMode.ChangeLock, changedElements);
    }

    public static void Unlock(ElementSet elSet)
    {
      InternalModelDockSite ids = Ino.Site as InternalModelDockSite;
      if (ids == null)
        throw new Exception(ERR.NoModelLogin);

      List<ADLockAble> list = elSet == null ? null : elSet.ToList<ADLockAble>();
      if (list == null || list.Count == 0)
        return;

      // Windows are told before the unlock, so they can check in or release the elements while
      // they are still locked.
      ElementSet changedElements = ElementSet.FromList(list);
      WindowMessage.SendUnlockingMessage(changedElements); //give opened windows the change to handle CheckIn or Unlock for the selected or all elements

      try
      {
        // add transaction block for undo/redo
        String cmdInfo = UndoHelper.GetCommandIdentifikation(list.Count == 1 ? MMENU.UndoOperationUnlock : String.Format(MMENU.UndoOperationUnlock2, list.Count), null);
        ids.Model.BeginCommandSequence(cmdInfo, null);

        ADLockAbleHelper.UnlockCmd(ids.Model, list);
      }
      finally
      {
        // Closed in every case; an exception from UnlockCmd still propagates and the refresh is
        // skipped.
        ids.Model.EndCommandSequence();
      }
      WindowMessage.RefreshModel(RefreshMode.ChangeLock, changedElements);
    }

    public static String UnlockAllElements(Boolean refresh = true)
    {
      InternalModelDockSite ids = Ino.Site as InternalModelDockSite;
      if (ids == null)
        return ERR.NoModelLogin;

      //close losing / gaining focus notifier / notificationview
      ElemWorkAreaMessageHandler.FinishingWindowsStart();
      // Null means all elements of the login.
      WindowMessage.SendUnlockingMessage(null);
      ElemWorkAreaMessageHandler.FinishingWindowsEnd();

      try
      {
        //undo/redo operation only if unlock would be used; undo in this case does not make sense
        String cmdInfo = UndoHelper.GetCommandIdentifikation(MMENU.UndoOperationUnlockAll, null);
        ids.Model.BeginCommandSequence(cmdInfo, null);

        // Null unlocks every element held by this login.
        ids.Login.ID.UnlockCmd(null);
      }
      catch (Exception ex)
      {
        // The error is returned as text, but the finally block still closes the command sequence.
        return ex.Message;
      }
      finally
      {
        ids.Model.EndCommandSequence();
      }
      // Callers that refresh on their own, such as AdminChangeLogin, can skip this refresh.
      if (refresh)
        WindowMessage.RefreshModel(RefreshMode.ChangeLock);
      return null;
    }

    public static String UnlockRecursive(ElementSet elSet)
    {
      InternalModelDockSite ids = Ino.Site as InternalModelDockSite;
      if (ids == null)
        return ERR.NoModelLogin;

      //close losing / gaining focus notifier / notificationview
      ElemWorkAreaMessageHandler.FinishingWindowsStart();
      // Only the given set is announced, while the unlock then also reaches the children of those
      // elements.
      WindowMessage.SendUnlockingMessage(elSet); //give opened windows the change to handle CheckIn or Unlock for the selected or all elements
      ElemWorkAreaMessageHandler.FinishingWindowsEnd();

      try
      {
        //undo/redo operation only if unlock would be used; undo in this case does not make sense
        String cmdInfo = UndoHelper.GetCommandIdentifikation(MMENU.UndoOperationUnlockRecursively, null);
        ids.Model.BeginCommandSequence(cmdInfo, null);

        // Only elements that are ADClientAble are passed; others in the set are ignored.
        ids.Login.ID.UnlockRecursive(ListUtil.Filter<ADClientAble>(elSet));
        // The refresh runs inside the sequence, before EndCommandSequence, unlike the other unlock
        // methods.
        WindowMessage.RefreshModel(RefreshMode.ChangeLock);
        return null;
      }
      catch (Exception ex)
      {
        return ex.Message;
      }
      finally
      {
        ids.Model.EndCommandSequence();
      }
    }

    /// <summary>
    /// Executes a method of the applications Document Generator. This method can be used for direct calls to the Document Generator Feature (e.g. directly calling the print preview).
    /// </summary>
    /// <param name="cmd">Name of the command to execute.</param>
    /// <param name="label">Label used for the progress dialog when executing the command.</param>
    /// <param name="selection">Selection of elements in which context the command is to be executed.</param>
    /// <param name="outputFilePath">Path of the output file.</param>
    public static void ExecuteDocuCommand(DGCommand cmd, String label, ElementSet selection, String outputFilePath)
    {
      Action cancelCallback;
      // The cancel delegate is dropped, so a command started this way cannot be cancelled by the
      // caller.
      ExecuteDocuCommand(cmd, label, selection, outputFilePath, null, null, out cancelCallback);
    }

    /// <summary>
    /// Executes a method of the applications Document Generator. This method can be used for direct calls to the Document Generator Feature (e.g. directly calling the print preview).
    /// </summary>
    /// <param name="cmd">Name of the command to execute.</param>
    /// <param name="label">Label used for the progress dialog when executing the command.</param>
    /// <param name="selection">Selection of elements in which context the command is to be executed.</param>
    /// <param name="outputFilePath">Path of the output file.</param>
    /// <param name="progressCallback">Callback delegate to supervise progress. Must be <b>null</b> if no progess information is needed.</param>
    /// <param name="askBoxResult">Whether the asking box shall be shown or not. If <b>null</b> then it is asked according to the global registry settings.</param>
    /// <param name="cancelCallback">Receives a delegate to cancel the command.</param>
    public static void ExecuteDocuCommand(DGCommand cmd, String label, ElementSet selection, String outputFilePath, Action<DocuProgressInfo> progressCallback, Boolean? askBoxResult, out Action cancelCallback)
    {
      FrameworkAccess.ExecuteDocuCommand(cmd, label, selection, outputFilePath, progressCallback, askBoxResult, out cancelCallback);
    }

    private static void SendMessage(ModelDockSite site, WindowMessageType type)
    {
      // is ApplicationMenu is open the send message will be pending (avoid excludings)
      if(type == WindowMessageType.SwitchRole && Ino.Ribbon.IsApplicationMenuOpen == true)
      { // wait for close applicationMenu (ApplicationMenu_PopupClosed)
        ExtDockSite.Instance.IsPendingSwitchRole = true;
        return;
      }

      // Every message type other than a deferred role switch is sent at once; the cast throws if
      // the site is not internal.
      WindowMessage msg = new WindowMessage(type, false);
      ((InternalModelDockSite)site).SendModelMessage(msg);
    }

    public static bool CheckDeletion(List<ELElement> elements, bool isCanExecute)
    {

      // A set made only of application configurations is always allowed, before any mode or
      // handler check; an empty list also passes here.
      bool bDeleteApplConfig = true;
      foreach (var el in elements)
      {
        if(!(el is ADApplicationConfiguration))
        {
          bDeleteApplConfig = false;
          break;
        }
      }

      if (bDeleteApplConfig)
        return true;

      // Response file mode blocks every other deletion, and no component handler is asked.
      if (Ino.Site.Login.HasNoElementDeletionMode)
        return false; // lock the deletion for ResponseFile calls

      // Throws if the site is not internal or not set. The first handler that vetoes stops the
      // loop and is logged by name.
      foreach (IApplicationComponent component in ((InternalModelDockSite)Ino.Site).Components)
      {
        try
        {
          IDeletionHandler del = component as IDeletionHandler;
          if (del != null)
          {
            if (!del.CheckDeletion(elements, isCanExecute))
            {
              Logger.Warning(string.Format(ERR.LogAssemblyWarningSuppressedDeletion, FrameworkManager.GetIdentifier(component)), true);
              return false;
            }
          }
        }
        catch (Exception ex)
        {
          // A handler that throws does not veto; the exception is reported and the next component
          // is still asked.
          FrameworkManager.HandleCommandDispatcherException(ex, component.GetType(), "IDeletionHandler.CheckDeletion");
        }
      }
      // Deletion is allowed when no handler vetoed it.
      return true;
    }
  }
}
