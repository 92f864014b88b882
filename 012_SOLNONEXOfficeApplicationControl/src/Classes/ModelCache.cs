using System;
using RenmeNia.API.srv;
using RenmeNia.Util;
using SOLNONEX.Office.ApplicationController.Classes.GenericTypes;

namespace SOLNONEX.Office.ApplicationController.Classes
{
    /// <summary>
    /// Model cache class
    /// </summary>
    internal class ModelCache : IDisposable
    {
        /// <summary>
        /// Gets or sets the cache.
        /// </summary>
        /// <value>
        /// The cache.
        /// </value>
        public Cache Cache { get; set; }

        /// <summary>
        /// Gets the model.
        /// </summary>
        /// <value>
        /// The model.
        /// </value>
        public ModelElement Model { get; private set; }

        /// <summary>
        /// Gets the manager.
        /// </summary>
        /// <value>
        /// The manager.
        /// </value>
        public LicenseManager Manager { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModelCache"/> class.
        /// </summary>
        /// <param name="m">The model to cache.</param>
        /// <param name="licenseManager">The license manager.</param>
        public ModelCache(Model m, LicenseManager licenseManager)
        {
            // The repository model is wrapped so a serializable description can be kept alongside
            // the live handle.
            Model = new ModelElement(m);
            Manager = licenseManager;
            // The cache is built from the wrapper, so Model must be assigned before this line.
            Cache = new Cache(Model);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Dispose leaves the instance unusable; Cache is cleared but not set to null, and a
            // second call clears it again.
            Model = null;
            Manager = null;
            Cache.Clear();
        }
    }
}
