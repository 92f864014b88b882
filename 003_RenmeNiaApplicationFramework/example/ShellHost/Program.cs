using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using RenmeNia.API.client;
using RenmeNia.API.icw2elem;
using RenmeNia.API.srv;
using RenmeNia.ApplicationFramework.HelpGeneration;
using RenmeNia.ApplicationFramework.InterProcessCommunication;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.ApplicationFramework.Services;
using RenmeNia.Dialog.Public.Login;
using RenmeNia.Util;
using RenmeNia.Windows.StandardDialog;
using LocalServer = RenmeNia.ApplicationFramework.Local.Server;

namespace ShellHost
{
    /// <summary>
    /// Does the host program's part for the application framework and no more: registers the
    /// services, opens the main window (ShellWindow) and logs in, with 006's LogWindow on the
    /// licence server of INOHOST, or on the local model file given as
    /// "RenmeNia.openLocalServer=file.inomdl". The program then registers with the licence server;
    /// behind the licence the model goes to the site and its IPC wait handle is installed.
    /// "ShellHost.exe /HelpWriter" writes the help file of the window's ribbon instead.
    /// </summary>
    internal static class Program
    {
        private const string HelpWriterSwitch = "/HelpWriter";

        [STAThread]
        private static int Main(string[] args)
        {
            try
            {
                ServiceManager.Init();
                if (!ServiceManager.CheckRegistration(null))
                    return 1;
                Console.WriteLine("Services registered: " + ServiceManager.Instance.ServiceList.Count);

                // A local model file is served by the local repository server program, which the
                // server started here runs.
                string localFile = args.Select(a => a.Split(new[] { '=' }, 2))
                    .Where(p => p.Length == 2 && p[0] == IPC.OptionOpenLocalServer).Select(p => p[1]).FirstOrDefault();
                var localServer = localFile != null ? new LocalServer() : null;
                return Run(args.Contains(HelpWriterSwitch), localServer, localFile);
            }
            catch (Exception ex)
            {
                // Under Mono the run stops at the first WPF part: PresentationFramework is missing.
                Console.Error.WriteLine(ex.GetType().Name + ": " + ex.Message);
                return 2;
            }
        }

        /// <summary> the parts that need WPF </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int Run(bool writeHelp, LocalServer localServer, string localFile)
        {
            var application = new Application();
            var window = new ShellWindow();
            if (writeHelp)
            {
                HelpWriter.Execute(window.Ribbon);
                return 0;
            }

            Model model;
            if (localServer != null)
            {
                if (!localServer.Open(localFile, null))
                    return 1;
                model = localServer.ExcellenceModel;
            }
            else
            {
                // Under a subscription licence the subscription user logs in to the service first.
                foreach (Service service in ServiceManager.Instance.ServiceList)
                    if (new SubscriptionLoginDialog(service, LicenseManager.Instance.LicenseServer.SubscriptionUser.Email, true, null).DialogResult != true)
                        return 1;
                // The repository API stand-in keeps its repositories in memory: one model to log in
                // to, as "user" (no password) in the role "Author".
                var repository = LicenseManager.Instance.LicenseServer.AddServer("Repository", "127.0.0.1", 18401);
                repository.RepositoryAdminLogin();
                var user = new InoUser { Name = "user" };
                user.Roles.Add("Author");
                repository.CreateModel("Model", K_ADMODEL.Excellence).GetUsers().Add(user);
                var login = new LogWindow(LicenseManager.Instance.LicenseServer) { ShowInTaskbar = true };
                if (login.ShowDialog() != true)
                    return 1;
                model = login.Model;
            }

            // The licence check: a refusal of the licence server ends the log-in here.
            try
            {
                LicenseManager.Instance.LicenseServerRegister(a => DispatcherHelper.ApplicationIdle(a), InoProgram.InoProgramType, LicenseServer.License.None);
            }
            catch (Exception ex)
            {
                Msg.Error(ex.Message);
                model.Logout();
                localServer?.Close();
                return 3;
            }

            // Behind the licence: the model goes to the site, and other copies find it by its wait handle.
            window.DockingManager.Data.LocalServer = localServer;
            Ino.Model = model;
            window.DockingManager.Data.Initialize(model);
            if (localFile != null)
                IPC.InstallWaitHandle(localFile);
            else
                IPC.InstallWaitHandle(model.Name, model.Server.Name);
            application.Run(window);
            IPC.UninstallWaitHandle();
            LicenseManager.Instance.LicenseServerUnregister();
            return 0;
        }
    }
}
