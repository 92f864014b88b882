/*
 * Runs the transformator executable to convert a repository from a source directory into a target
 * directory, collecting any failure text in ErrorMessage, which stays null on success.
 */
namespace RenmeNia.ApplicationFramework.Proc
  {
    using System;
    using System.Text;
    using Nls;
    using Util;
    using RenmeNia.Util.Public;
    using System.IO;

    public sealed class TransformatorProcess : InoProcess
    {
        private readonly string _source;
        private readonly string _target;

        public TransformatorProcess(string source, string target)
            : base("inotr")
        {
            _source = source;
            _target = target;
        }
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Arguments are /c, /e with an error file named after the source plus .err, then the
        /// quoted source and target. A nonzero exit gives a message with the exit code plus the
        /// error file's ASCII text; a start failure gives the exception text. The error file is
        /// deleted afterwards.
        /// </summary>
        public void Run() {
            var errName = Path.ChangeExtension(_source, ".err");
            if (errName == null) return;

            var args = new StringBuilder();
            args.Append("/c");
            args.Append(" /e\"" + errName + "\"");
            args.Append(" \"" + _source + "\"");
            args.Append(" \"" + _target + "\"");
            StartInfo.Arguments = args.ToString();

            ErrorMessage = null;
            try {
                Start();
                WaitForExit();
                if (ExitCode != 0) {
                    ErrorMessage = NlsText.Get(NlsErr.ApplicationFinishedWithErrcode, INOTR_EXE, ExitCode);

                    if (File.Exists(errName)) {
                        ErrorMessage = ErrorMessage + "\n" + File.ReadAllText(errName, Encoding.ASCII);
                    }
                }
            }
            catch (Exception ex) {
                ErrorMessage = "inotr:\n" + ex.Message;
            }

            if (File.Exists(errName)) {
                File.Delete(errName);
            }
        }
    }
}
