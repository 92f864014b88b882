using System.IO;

namespace RenmeNia.Util
{
    /// <summary>
    /// The folder of the installed programs (INODIR)
    /// </summary>
    public static class InoProgramDir
    {
        public static string ProgramDirectory => RegistryManager.RegistryManager.INODIR;

        /// <summary> the folder this program runs from </summary>
        public static string ActProgramDirectory => Path.GetDirectoryName(typeof(InoProgramDir).Assembly.Location);

        public static string GetAbsName(string fileName)
        {
            return Path.Combine(ProgramDirectory, fileName);
        }

        /// <summary> true when the program (name without ".exe") is installed </summary>
        public static bool CanExecuteProgram(string program)
        {
            return File.Exists(GetAbsName(program + ".exe"));
        }
    }
}
