using System;
using System.Collections.Generic;
using SOLNONEX.Office.Shared.ApplicationLog;
using RenmeNia.API;
using RenmeNia.API.client;
using RenmeNia.API.srv;
using RenmeNia.Util;
using SOLNONEX.Office.Shared.Interfaces;

namespace SOLNONEX.Office.ApplicationController
{
    /// <summary>
    /// This class creates a specific licence type for PM Advanced. 
    ///  
    /// This class does not handle the 100 seat restriction (mostly because it doesn't need too) - that is handled in the License Manager itself 
    ///   
    /// This class wraps the License Manager class in order to provide a simpler single class to be shared by the ribbon, active document pane, and (now) webview (since each method needs to be largely the same, with some depending on the presense of a Model object 
    /// </summary>
    public static class LicenseHelper
    {
        /// <summary>
        /// [boolean value] True if the the program has successfully been licensed
        /// </summary>
        private static bool _programRegistered = false;

        /// <summary>
        /// Registers the application to be licensed.  This will assign the code an 
        /// ID tied to the program type and license.  When the ID is registered, the system will either register
        /// or look for the already registered license. 
        /// </summary>
        /// <returns>[boolean value] True if the Application is licensed and licenses are available.  False otherwise.</returns>
        public static bool RegisterLicense()
        {
            //if the program has already been registered, return true
            if (_programRegistered)
            { 
                // Once a registration has been fired, later calls short-circuit here, so the
                // server request is sent at most once per registered period; only the
                // parameterless UnregisterLicense clears the flag.
                return true;
            }
            // The manager is a shared singleton, so registration state here and in the manager can
            // diverge if something else registers or unregisters directly.
            LicenseManager manager = LicenseManager.Instance;

            //if the license server isn't registered, return false as it can't license anything
            if (!manager.LicenseServer.IsRegistered) 
            {
                // Returns without setting _programRegistered, so a later call retries once the
                // licence server reports itself registered.
                return false;
            }

            //register the program - the server has been validated - this will fire a request to 
            // the server to validate the program capabilities, count the licenses, etc. 
            manager.LicenseServerRegister(
                delegate (Action lastAction)
                {
                    // The manager hands back its final action through this callback, and it is
                    // queued to run when the application is idle rather than on the calling
                    // thread.
                    DispatcherHelper.ApplicationIdle(() => lastAction());
                }, //this is how the thread marshalling gets dealt with 
                //program type and license
                InoProgram.ProgType.PMAdv,
                LicenseServer.License.PM);
            
            // Set as soon as the request is issued, not when it succeeds, so true here does not
            // prove a seat was granted.
            _programRegistered = true;

            return true;
        }

        /// <summary>
        /// Unregisters the licenses, based on the model sent in. 
        /// </summary>
        /// <param name="model">[IModel] the model that licenses will be unregistered for. </param>
        public static void UnregisterLicense(IModel model)
        {
            try
            {
                // Both the model lookup and the unlock sit inside the try, so an unknown model or
                // a failed unlock is only logged and never reaches the caller.
                Model mod = ApplicationController.Instance.GetModel(model);
                //unregister the licenses held by the model
                LicenseManager.Instance.LicenseUnlock(mod);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.LogMessage("Could not unregister license: -> \n" + ex.Message);
            }
        }

        /// <summary>
        /// Unregisters the seat from the LQSserver
        /// Note that UnregisterLicense must first be called before this method
        /// </summary>
        public static void UnregisterLicense()
        {
            // Without a prior RegisterLicense there is no seat to give back, so this is a no-op.
            if (!_programRegistered) { return; }

            try
            {
                LicenseManager.Instance.LicenseServerUnregister();
            }
            catch(Exception ex)
            {
                ApplicationLogManager.LogMessage("Could not unregister license: -> \n" + ex.Message);
            }
            finally
            {
                // Cleared in finally so a failed unregister still lets a later RegisterLicense
                // start over instead of short-circuiting on a stale flag.
                _programRegistered = false;
            }
        }

        /// <summary>
        /// Returns if there is a valid license available
        /// </summary>
        public static bool IsValidLicense
        {
            get 
            {
                // Reflects only the licence server's registration, not whether this program has
                // registered or holds a seat.
                return 
                    LicenseManager.Instance.LicenseServer.IsRegistered;
            }
        }

        /// <summary>
        /// Unregisters all licenses that are held for a list of models. 
        /// </summary>
        /// <param name="allModels">[List(IModel)] all the models to unregister</param>
        public static void UnregisterAllLicenses(List<IModel> allModels)
        {
            try
            {
                // With no models there are no per-model locks, so only the server seat is
                // released; with models, the seat itself is left registered.
                if (allModels == null || allModels.Count == 0) { UnregisterLicense(); return; }

                foreach (IModel mod in allModels)
                {
                    // An exception from one model is already caught inside UnregisterLicense, so
                    // one failure does not stop the loop.
                    UnregisterLicense(mod);
                }
            }
            catch(Exception)
            {
                // blank catch - this should never block
            }
        }
    }
}
