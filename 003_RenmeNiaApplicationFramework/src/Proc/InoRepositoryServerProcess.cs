/*
 * Runs the inosrv repository server for one named repository. The constructor sets the host switch
 * plus any extra arguments, and Start appends the quoted repository name before launching. Stop
 * does nothing once this process has exited; otherwise it starts a second instance with the same
 * name, host and the caller's arguments, then waits for it.
 */
using System.Text;

namespace RenmeNia.ApplicationFramework.Proc
{
    public sealed class InoRepositoryServerProcess : InoServerProcess
    {
        #region Members

        private string _RepName;

        #endregion Members

        #region Propertys

        public string RepName
        {
            get
            {
                return _RepName;
            }
            set
            {
                _RepName = value;
            }
        }

        #endregion Propertys

        #region Methods

        public bool Start()
        {
            return oStart();
        }

        public override void Stop(string args, int waitTime = 0)
        {
            oStop(args, waitTime);
        }

        #endregion Methods

        #region Constructors

        public InoRepositoryServerProcess(string repName, string inohost = null, string args = null)
            : base("inosrv", null)
        {
            InoHost = inohost;
            RepName = repName;

            // *** ARGUMENTS ***
            StringBuilder sbArgs = new StringBuilder();

            if (!string.IsNullOrEmpty(inohost))
                sbArgs.Append("-L " + inohost + " ");

            if (!string.IsNullOrEmpty(args))
                sbArgs.Append(args);

            // The base receives null arguments, so this string is the whole command line until
            // Start adds the name.
            StartInfo.Arguments = sbArgs.ToString();
        }

        #endregion Constructors

        #region Private methods

        private bool oStart()
        {
            // Example: host srv1, args -x and repository Main give -L srv1 -x "Main".
            StartInfo.Arguments += " \"" + RepName + "\"";

            return base.Start();
        }

        private void oStop(string args, int waitTime = 0)
        {
            if (HasExited)
                return;

            using (InoRepositoryServerProcess serverProc = new InoRepositoryServerProcess(RepName, InoHost, args))
            {
                // This Start is the one declared here, so the stop command also ends with the
                // quoted repository name.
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
