namespace RenmeNia.ApplicationFramework.Proc
{
    using System.Diagnostics;
    using RenmeNia.Util;
    using RenmeNia.Util.GlobalVariables;

    /// <summary>
    /// A program of the installation (e.g. "inoconf" or "InnoNotify\InnoNotify"), started from the
    /// program directory with the given arguments.
    /// </summary>
    public class InoProcess : Process
    {
        public const string INOTR_EXE = Vars.INOTR_EXE;

        public InoProcess(string program, string args = null)
        {
            StartInfo.FileName = InoProgramDir.GetAbsName(program + ".exe");
            StartInfo.UseShellExecute = false;
            if (args != null)
                StartInfo.Arguments = args;
        }
    }
}
