/*
 * Modal password prompt that logs in the admin for one model. OK first asks RepService whether the
 * model's server answers, then calls LoginModelAdmin with the typed password. On success the
 * dialog closes with DialogResult true. On failure the exception text is shown inline and the
 * dialog stays open.
 */
using RenmeNia.API;
using RenmeNia.API.srv;
using System;
using System.Windows;
using System.Windows.Controls;

namespace RenmeNia.ApplicationFramework.Repository
{
  /// <summary>
  /// Repräsentiert ein Login-Dialog fuer die Model-Ebene.
  /// </summary>
  public partial class ModelAdminLoginDialog : RenmeNia.Windows.Controls.ModalDialog
  {
    #region Membervariables
    private Model _Model;
    #endregion

    #region Constructor
    /// <summary>
    /// Instanziiert ein neues Login-Dialog.
    /// </summary>
    /// <param name="model">Die Ziel-Modell-Instanz.</param>
    public ModelAdminLoginDialog(Model model)
    {
      this._Model = model;
      this.InitializeComponent();
      RenmeNia.Windows.FocusHelper.Set(this.uxPassword);
    }
    #endregion

    #region Control events
    private void IDOK_Click(object sender, RoutedEventArgs e)
    {
      // With default arguments, IsRepositoryReachable shows its own error message, so returning
      // here just keeps the dialog open.
      if (!RepService.Instance.IsRepositoryReachable(_Model.Server))
        return;

      try
      {
        _Model.LoginModelAdmin(uxPassword.Password);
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
      // Typing in the password box clears a stale error from the last failed attempt.
      uxError.Text = null;
    }
    #endregion
  }
}
