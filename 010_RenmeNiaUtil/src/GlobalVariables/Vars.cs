/*
 * Holds shared constants and static settings: program names, option strings, a model file
 * extension, a lazily obtained print queue and start permissions. PrintingQueue caches the queue
 * it takes from a PrintDialog on first read, and its setter can replace it. The CanStart
 * properties ask InoProgramDir whether a named program can run, and most also require an
 * ApplicationInfo flag. They are evaluated again on each read.
 */
using System;
using System.Printing;
using System.Windows.Controls;
using RenmeNia.Core;
using RenmeNia.Core.Registry;

namespace RenmeNia.Util.GlobalVariables
{
    /// <summary>
    /// Represents a class, that handles some global variables
    /// </summary>
    public static class Vars
    {
        #region Properties

        //Constants
        public const string BoolValTrue = "isTrue";
        public const string BoolValFalse = "isFalse";
        public const string RanorexOpt = "/Ranorex";
        /// <summary>
        /// These are program names without extension; three of them are checked by the CanStart
        /// properties below.
        /// </summary>
        public const string INOTR_EXE = "inotr";
        public const string INOSRV_EXE = "inosrv";
        public const string INOLSRV_EXE = "inolsrv";
        public const string INOCONF_EXE = "inoconf";
        public const string INNOVATOR_EXE = "Innovator";
        public const string INNOADMIN_EXE = "InnoAdministration";
        public const string INNONOTIFY_EXE = "InnoNotify";
        public const string INNOPROXY_EXE = "InnoProxy";
        public const string INNOSVG_EXE = "InnoSvg";
        public const string INNOREST_EXE = "InnoRest";
        public const string INOMDL_EXTENSION = ".inomdl";

        /// <summary>
        /// Backing field for PrintingQueue, null until a read succeeds or a value is set.
        /// </summary>
        private static PrintQueue _printQueue;

        /// <summary>
        /// Gets/Sets Parameter IsRanorex
        /// </summary>
        public static bool IsRanorex { get; set; } = false;

        /// <summary>
        /// Gets Parameter IsApp.
        /// </summary>
        public static bool IsApp { get { return ApplicationInfo.IsApp; } }


        /// <summary>
        /// Gets printing queue.
        /// </summary>
        public static PrintQueue PrintingQueue
        {
            get
            {
                // While the field stays null, each read tries again, so a failed attempt is not
                // cached.
                if (_printQueue == null)
                {
                    try
                    {
                        _printQueue = new PrintDialog().PrintQueue;
                    }
                    catch (Exception ex)
                    {
                        // The failure is only logged as a warning, so this read returns null.
                        Public.Logger.Warning(ex.Message);
                    }
                }

                return _printQueue;
            }
            set
            {
                // Setting null makes the next read query a new PrintDialog.
                _printQueue = value;
            }
        }
        /// <summary>
        /// Gets Parameter CanStartInosrv
        /// </summary>
        public static bool CanStartInosrv { get { return InoProgramDir.CanExecuteProgram(INOSRV_EXE); } }

        /// <summary>
        /// Gets Parameter CanStartInoAdministration
        /// </summary>
        public static bool CanStartInoAdministration { get { return InoProgramDir.CanExecuteProgram(INNOADMIN_EXE) && ApplicationInfo.CanStartInoAdministration; } }

        /// <summary>
        /// Gets Parameter CanStartInoConf
        /// </summary>
        public static bool CanStartInoConf { get { return InoProgramDir.CanExecuteProgram(INOCONF_EXE) && ApplicationInfo.CanStartInoConf; } }

        /// <summary>
        /// Gets Parameter ReadHKCU
        /// </summary>
        public static bool ReadHKCU { get { return ApplicationInfo.ReadHKCU; } }
        #endregion
    }
}
