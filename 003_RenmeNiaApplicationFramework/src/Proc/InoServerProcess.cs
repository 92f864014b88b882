namespace RenmeNia.ApplicationFramework.Proc
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// A server program of the installation. Besides a started process it can take over a running
    /// server by its pid (Id); IsActive tells whether that server still runs.
    /// </summary>
    public abstract class InoServerProcess : InoProcess
    {
        private Process _attached;

        protected InoServerProcess(string program, string args = null)
            : base(program, args)
        {
        }

        public string InoHost { get; set; }

        /// <summary>
        /// Pid of the server. Setting it takes over the running process with that pid; an
        /// ArgumentException tells that none runs.
        /// </summary>
        public new int Id
        {
            get { return _attached?.Id ?? base.Id; }
            set { _attached = Process.GetProcessById(value); }
        }

        public bool IsActive
        {
            get
            {
                try
                {
                    return _attached != null ? !_attached.HasExited : !HasExited;
                }
                catch (InvalidOperationException)
                {
                    // never started
                    return false;
                }
            }
        }

        public abstract void Stop(string args, int waitTime = 0);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _attached?.Dispose();
            base.Dispose(disposing);
        }
    }
}
