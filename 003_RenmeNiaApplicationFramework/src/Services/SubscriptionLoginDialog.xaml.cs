/*
 * Shows the modal sign-in window for subscription accounts. It can prefill the user name and lock
 * it, and it attaches to the main window when one exists. OK passes the credentials to
 * Service.CheckLogin. On success the window closes and any info text is shown afterwards. On
 * failure the error is shown, and if the user text parses as a mail address, SubscriptionService
 * supplies a new change-password URL that controls whether the forgotten-password link is shown.
 * That link sends an asynchronous GET with the user's email and reports the outcome in the error
 * text.
 */
using System;
using System.Diagnostics;
using System.Net.Mail;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using RenmeNia.Core.Logging;
using RenmeNia.Core.Services;
using RenmeNia.Nls;
using RenmeNia.RestServices.SubscriptionClient.Classes;
using RenmeNia.Util.Help;
using RenmeNia.Windows;
using RenmeNia.Windows.Controls;
using RenmeNia.Windows.Controls.GlassWindow2;
using RenmeNia.Windows.StandardDialog;
using RadioButton = System.Windows.Controls.RadioButton;

namespace RenmeNia.ApplicationFramework.Services
{
    /// <summary>
    /// Interaktionslogik für SubscriptionLoginDialog.xaml
    /// </summary>
    public partial class SubscriptionLoginDialog : InoGlassWindow
    {
        private readonly Service _service;
        /// <summary>
        /// This is not readonly because Ok_Click replaces it after a failed login.
        /// </summary>
        private string _changePasswordUrl;
        /// <summary>
        /// Never null. It is used as the fallback user name when the field is blank.
        /// </summary>
        private readonly string _user;
        private static Tracer _tracer;

        public SubscriptionLoginDialog(Service service, string user, bool userReadOnly, string changePasswordUrl)
        {
            InitializeComponent();
            HelpStarter.CreateHelpStarter(this, "DLG_LOGIN_ACCOUNT");
            _service = service;
            _user = user ?? string.Empty;
            uxUser.Text = _user;
            uxUser.IsReadOnly = userReadOnly;
            _changePasswordUrl = changePasswordUrl;
            Loaded += WhenLoaded;
            // If assigning Owner throws, the window is put back in the taskbar.
            if (Public.Ino.Window != null)
            {
                ShowInTaskbar = false;
                try
                {
                    Owner = Public.Ino.Window;
                }
                catch
                {
                    ShowInTaskbar = true;
                }
            }
            // A null or empty URL hides the forgotten-password link.
            UxPasswordForgottenLink.Visibility = string.IsNullOrEmpty(changePasswordUrl) ? Visibility.Collapsed : Visibility.Visible;
            ShowDialog();
        }

        private void WhenLoaded(object sender, RoutedEventArgs e)
        {
            Loaded -= WhenLoaded;
            if (!string.IsNullOrEmpty(uxUser.Text))
            {
                FocusHelper.SetDelayed(uxPassword);
            }
            else
            {
                FocusHelper.SetDelayed(uxUser);
            }
        }

        private void PasswordForgotten_Click(object sender, RoutedEventArgs e)
        {
            // The trimmed field text is preferred. Only when it is blank is the name given at
            // construction used.
            string user = uxUser.Text.Trim();
            if (string.IsNullOrEmpty(user))
            {
                user = _user;
            }

            if (string.IsNullOrEmpty(user))
            {
                Msg.Error(NlsErr.SpecifyAUserName);
                return;
            }

            SendRequest(user);
        }

        /// <summary>
        /// async void: an exception from GetAsync is caught and traced here. The user name is escaped as
        /// the email query value, e.g. "a b@x" becomes "a%20b%40x".
        /// </summary>
        private async void SendRequest(string userName)
        {
            var client = new HttpClient();
            var url = _changePasswordUrl + "?email=" + Uri.EscapeDataString(userName);
            Trace("Change Password: " + url);
            HttpResponseMessage response;
            try
            {
                // The await resumes on the UI thread, so the uxError updates below happen on that
                // thread.
                response = await client.GetAsync(url);
            }
            catch (Exception ex)
            {
                Trace("Change Password: " + ex.Message);
                uxError.Text = ex.Message;
                return;
            }
            // A failed status also hides the link. It only reappears after a failed login yields a
            // new URL.
            if (response.IsSuccessStatusCode)
            {
                uxError.Text = NlsDlg.PasswordChangedYouGotMail;
            }
            else
            {
                uxError.Text = NlsDlg.UserNameOrPasswordWrong;
                UxPasswordForgottenLink.Visibility = Visibility.Collapsed;
            }
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            string errorText;
            string infoText;
            errorText = _service.CheckLogin(uxUser.Text, uxPassword.Password, out infoText);
            if (string.IsNullOrEmpty(errorText))
            {
                // DialogResult is set before Close. The info message appears after closing, owned
                // by the main window.
                this.DialogResult = true;
                this.Close();
                if (infoText != null)
                {
                    Msg.Info(Public.Ino.Window, NlsDlg.TitleInformation, infoText);
                    Trace("Login " + uxUser.Text + " : " + infoText);
                }
            }
            else
            {
                uxError.Text = errorText;
                Trace("Login " + uxUser.Text + " : " + errorText);
                string user = uxUser.Text.Trim();
                try
                {
                    Trace("Login for User '" + user + "' failed.");
                    // The MailAddress constructor throws on text that is not an address, which
                    // acts as the format check. Such user names end in the catch and hide the
                    // link.
                    var mailAddress = new MailAddress(user);
                    // The cast goes through object. A service of another type throws here and is
                    // handled by the same catch.
                    var service = (SubscriptionService)(object)_service;
                    _changePasswordUrl = service.UpdateChangePasswordUrl(user);
                    // A whitespace-only URL also hides the link.
                    UxPasswordForgottenLink.Visibility = string.IsNullOrWhiteSpace(_changePasswordUrl) ? Visibility.Collapsed : Visibility.Visible;
                }
                catch(Exception ex)
                {
                    Trace("Login: GetDomainInfo: " + ex.Message);
                    UxPasswordForgottenLink.Visibility = Visibility.Collapsed;
                    return;
                }
            }
        }

        /// <summary>
        /// Editing either field clears the previous error message.
        /// </summary>
        private void UxUser_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            uxError.Text = null;
        }

        private void UxPassword_OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            uxError.Text = null;
        }

        private static Tracer Tracer
        {
            get
            {
                // This uses the same tracer name as RegistrationDialog, so both dialogs log to one
                // place.
                return _tracer ?? (_tracer = Tracer.Get("SubscriptionService"));
            }
        }

        private static void Trace(string msg, bool withStack = false)
        {
            Tracer.Print(msg, withStack);
        }
    }
}
