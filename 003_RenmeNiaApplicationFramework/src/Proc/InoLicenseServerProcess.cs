/*
 * Runs the inolsrv license server with the host switch placed before any extra arguments. Stop
 * does nothing if this process has exited; otherwise it launches a second inolsrv with the same
 * host and the caller's arguments and waits for it.
 */
using System.Text;

namespace RenmeNia.ApplicationFramework.Proc
{
    public sealed class InoLicenseServerProcess : InoServerProcess
    {
        #region Methods

        public override void Stop(string args, int waitTime = 0)
        {
            oStop(args, waitTime);
        }

        #endregion Methods

        #region Constructors

        public InoLicenseServerProcess(string inohost = null, string args = null)
            : base("inolsrv", args)
        {
            InoHost = inohost;

            // *** ARGUMENTS ***
            StringBuilder sbArgs = new StringBuilder();

            if (!string.IsNullOrEmpty(inohost))
                sbArgs.Append("-I " + inohost + " ");

            if (!string.IsNullOrEmpty(args))
                sbArgs.Append(args);

            // Replaces the arguments given to the base; host srv1 and args -x give "-I srv1 -x",
            // and a null host leaves only the args.
            StartInfo.Arguments = sbArgs.ToString();
        }

        #endregion Constructors

        #region Private methods

        private void oStop(string args, int waitTime = 0)
        {
            if (HasExited)
                return;

            using (InoLicenseServerProcess serverProc = new InoLicenseServerProcess(InoHost, args))
            {
                serverProc.Start();

                // A waitTime of zero or less waits without limit.
                if (waitTime > 0)
                    serverProc.WaitForExit(waitTime);
                else
                    serverProc.WaitForExit();
            }
        }

        #endregion Private methods
    }
}
