/*
 * Shows a modal sign-in window whose OK button asks a Service to check the user name and password.
 * An empty error text counts as success: it sets DialogResult to true and closes the window. Any
 * other close first asks the user to confirm abandoning registration. The registration and
 * forgotten-password links use a language-dependent vendor page, unless the configuration names an
 * identity server host, in which case a path under that host is used. Messages go to the shared
 * "SubscriptionService" tracer.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using RenmeNia.ApplicationFramework.InterProcessCommunication;
using RenmeNia.Core.Logging;
using RenmeNia.Core.Services;
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Util.Help;
using RenmeNia.Windows;
using RenmeNia.Windows.Controls;
using RenmeNia.Windows.Controls.GlassWindow2;
using RenmeNia.Windows.StandardDialog;
using RegistryManager = RenmeNia.Util.RegistryManager.RegistryManager;

namespace RenmeNia.ApplicationFramework.Services
{
    /// <summary>
    /// Interaktionslogik für RegistrationDialogWindow.xaml
    /// </summary>
    public partial class RegistrationDialog : InoGlassWindow
    {
        /// <summary>
        /// CheckLogin on this object decides success. The base Service returns an empty string,
        /// which this dialog treats as success.
        /// </summary>
        private readonly Service _service;
        private static Tracer _tracer;

        public RegistrationDialog(Service service)
        {
            InitializeComponent();
            _service = service;
            Loaded += WhenLoaded;
            // ShowDialog blocks here until the window closes.
            ShowDialog();
        }


        private void WhenLoaded(object sender, RoutedEventArgs e)
        {
            Loaded -= WhenLoaded;
            // The no-account element is hidden on every load.
            uxNoAccount.Visibility = Visibility.Collapsed;
            // When the user field already has text, focus goes straight to the password box.
            if (!string.IsNullOrEmpty(uxUser.Text))
            {
                FocusHelper.SetDelayed(uxPassword);
            }
            else
            {
                FocusHelper.SetDelayed(uxUser);
            }
        }
        
        private void Registration_Click(object sender, RoutedEventArgs e)
        {
            string url = RegistryManager.IsLanguageGerman
                ? @"https://www.vendor.example/no_cache/de/support/registrierung.html"
                : @"https://www.vendor.example/no_cache/en/support/registration.html";
            string host = StaticServices.Configuration["idsrv.host.url"];
            // A configured host replaces the default page. For example, host "h" becomes "h/" and
            // yields "h/idsrv/SelfService/home/register". A host already ending in "/" is not
            // given a second slash.
            if (!string.IsNullOrEmpty(host))
            {
                if (!host.EndsWith("/"))
                {
                    host = host + "/";
                }
                url = host + "idsrv/SelfService/home/register";
            }
            // This link opens through UrlManager, while the password link starts a shell process.
            UrlManager.JumpToUrl(url, null);
        }

        private void PasswordForgotten_Click(object sender, RoutedEventArgs e)
        {
            string url = RegistryManager.IsLanguageGerman
                ? @"https://www.vendor.example/de/support/customer-login/passwort-vergessen.html"
                : @"https://www.vendor.example/en/support/customer-login/forgot-your-password.html";
            string host = StaticServices.Configuration["idsrv.host.url"];
            if (!string.IsNullOrEmpty(host))
            {
                if (!host.EndsWith("/"))
                {
                    host = host + "/";
                }
                url = host + "idsrv/SelfService/ResetPassword";
            }
            
            // UseShellExecute hands the URL to the shell, which opens it in the default handler.
            Process.Start(new ProcessStartInfo { FileName = url, UseShellExecute = true });
            Trace("Change Password: " + url);
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            string errorText;
            string infoText;
            errorText = _service.CheckLogin(uxUser.Text, uxPassword.Password, out infoText);
            if (string.IsNullOrEmpty(errorText))
            {
                // DialogResult is set before Close so that GlassWindow_Closing skips its
                // confirmation question.
                DialogResult = true;
                this.Close();
            }
            else
            {
                uxError.Text = errorText;
                // Only the user name and the error are traced, not the password.
                Trace("Login " + uxUser.Text + " : " + errorText);
            }
        }

        private void GlassWindow_Closing(object sender, CancelEventArgs e)
        {
            // This runs for every close other than a successful login, including the window's
            // close button. A No answer cancels the close. Any other answer lets it close with
            // DialogResult not true.
            if (DialogResult != true)
            {
                AskBoxResult result = AskBox.Show(NlsDlg.RegistrationDialogHeader, NlsDlg.RegistrationAbortRegistrationQuestion);
                if (result == AskBoxResult.No)
                {
                    e.Cancel = true;
                }
            }
        }

        private void UxUser_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Editing either field clears a stale error message.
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
                // The tracer is created on first use and shared by all instances.
                return _tracer ?? (_tracer = Tracer.Get("SubscriptionService"));
            }
        }

        private static void Trace(string msg, bool withStack = false)
        {
            Tracer.Print(msg, withStack);
        }
    }
}
