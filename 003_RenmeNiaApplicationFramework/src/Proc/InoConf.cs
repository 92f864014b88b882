/*
 * Launches and stops the external inoconf program for a model, optionally aimed at a selected
 * element. Jump turns a selection into a URL string and passes it to Start, which builds switches
 * from the model and its server and starts the process. Stop sends a matching command with -S, and
 * acts only after a Start that did not fail, using the remembered model name.
 */
using System;
using System.Text;
using RenmeNia.API.client;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2model;
using RenmeNia.API.srv;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Util.RegistryManager;
using RenmeNia.Util.Url;

namespace RenmeNia.ApplicationFramework.Proc
{
    public static class InoConf
    {
        #region Members

        /// <summary>
        /// Set just before launching and cleared on failure or by Stop, so Stop sends its command
        /// at most once per successful Start.
        /// </summary>
        private static bool _started;
        /// <summary>
        /// Captured by Start; Stop sends this name, not the name of the model it is given.
        /// </summary>
        private static string _modelName;

        #endregion Members

        #region Static methods

        public static void Jump(ELElement selection)
        {
            // Does nothing when the selection is null or its context is not a Model.
            Model mdl = selection?.Context as Model;
            if (mdl != null)
                Jump(mdl, selection);
        }

        public static void Jump(Model mdl, ELElement selection)
        {
            string uri = null;

            if (selection != null)
            {
                // An assignable element with no MESystemModel owner is addressed itself, otherwise
                // through its meta classification; any other element is addressed itself.
                uri = (selection is ELContAsgnAble
                        ? new InnoUrl(
                                ((ELContAsgnAble)selection).GetOwnerTransitive<MESystemModel>(K_CONTROL_OPTION.UsesCache).Count < 1
                                ? selection
                                : selection.MetaClassification,
                            false)
                        : new InnoUrl(selection, false))
                    .ToString();
            }

            Start(mdl, uri);
        }

        public static void Start(Model mdl, string uri = null)
        {
            try
            {
                // This exception is caught by the handler below and passed to
                // FrameworkManager.HandleException.
                if (!RenmeNia.Util.GlobalVariables.Vars.CanStartInoConf)
                    throw new Exception(NlsErr.ProgramCannotBeExecuted);

                InoHost inoHost = mdl.Server.LicenseServer.InoHost;
                _modelName = mdl.Name;
                StringBuilder args = new StringBuilder();

                args.Append("-I " + inoHost.InoHostStr + " ");
                args.Append("-R \"" + mdl.Server.Name + "\" ");
                args.Append("-M \"" + _modelName + "\" ");

                if (!string.IsNullOrEmpty(mdl.VersionName))
                    args.Append("-V \"" + mdl.VersionName + "\" ");

                // Example: server R1, model M1, no version, type 2 and no URI give -I <host> -R
                // "R1" -M "M1" -T "2".
                args.Append("-T \"" + ((int)mdl.ModelType).ToString() + "\" ");

                if (uri != null)
                    args.Append("-U \"" + uri + "\" ");

                using (InoProcess process = new InoProcess("inoconf", args.ToString()))
                {
                    // Set before starting so that a launch that throws is undone by the catch
                    // block.
                    _started = true;
                    process.Start();
                }
            }
            catch (Exception ex)
            {
                _started = false;
                FrameworkManager.HandleException(ex, ex.Message);
            }
        }

        public static void Stop(Model mdl)
        {
            if (!_started)
                return;

            _started = false;

            try
            {
                StringBuilder args = new StringBuilder();

                args.Append("-I " + RegistryManager.INOHOST + " ");
                args.Append("-S ");
                args.Append("-R \"" + mdl.Server.Name + "\" ");
                args.Append("-M \"" + _modelName + "\" ");
                args.Append("-T \"" + ((int)mdl.ModelType).ToString() + "\" ");

                using (InoProcess process = new InoProcess("inoconf", args.ToString()))
                {
                    process.Start();
                    // Waits at most 2000 ms; any failure while building or running the stop
                    // command is ignored.
                    process.WaitForExit(2000);
                }
            }
            catch { }
        }

        #endregion Static methods
    }
}
