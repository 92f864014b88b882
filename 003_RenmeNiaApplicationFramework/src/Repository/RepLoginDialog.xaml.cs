/*
 * Modal password prompt for repository admin login. RepService.AdminLogin opens it for
 * repositories without single sign-on, then caches the repository if HasLogin is set. OK checks
 * reachability first, then calls RepositoryAdminLogin and closes with DialogResult true. A failed
 * login shows its message inline so the user can retry.
 */
using RenmeNia.API;
using RenmeNia.API.client;
using RenmeNia.API.srv;
using RenmeNia.Util.Help;
using System;
using System.Windows;
using System.Windows.Controls;

namespace RenmeNia.ApplicationFramework.Repository
{
  /// <summary>
  /// Repräsentiert ein Login-Dialog fuer die Repository-Ebene.
  /// </summary>
  public partial class RepLoginDialog : RenmeNia.Windows.Controls.ModalDialog
  {
    #region Membervariables
    private RepositoryServer _Repository;
    #endregion

    #region Constructor
    /// <summary>
    /// Instanziiert ein neues Login-Dialog.
    /// </summary>
    /// <param name="rep">Das Zielrepository.</param>
    public RepLoginDialog(RepositoryServer rep)
    {
      this._Repository = rep;
      this.InitializeComponent();
      // Links the dialog to the help topic key "DLG_ADMIN_REPLOGIN".
      HelpStarter.CreateHelpStarter(this, "DLG_ADMIN_REPLOGIN");
      RenmeNia.Windows.FocusHelper.Set(this.uxPassword);
    }
    #endregion

    #region Control events
    private void IDOK_Click(object sender, RoutedEventArgs e)
    {
      // An unreachable repository already produced an error box inside IsRepositoryReachable, so
      // nothing more is shown here.
      if (!RepService.Instance.IsRepositoryReachable(_Repository))
        return;

      try
      {
        _Repository.RepositoryAdminLogin(uxPassword.Password);
        DialogResult = true;
        Close();
      }
      catch (Exception ex)
      {
        uxError.Text = ex.Message;
      }
    }

    private void IDCancel_Click(object sender, RoutedEventArgs e)
    {
      Close();
    }

    private void UxPassword_OnPasswordChanged(object sender, RoutedEventArgs e)
    {
      uxError.Text = null;
    }
    #endregion
  }
}
