using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using SOLNONEX.Office.IR4E.Utils.Helpers;

using SOLNONEX.Office.Shared.Interfaces;

namespace SOLNONEX.Office.IR4E.Utils.Data
{
    /// <summary>
    /// Class to manage different loggged in models
    /// </summary>
    public class LoggedInModels
    {
        private static LoggedInModels _instance;
        private static readonly object _lockObject = new object();

        private readonly ObservableCollection<IModel> _models;
        /// <summary>
        /// Keyed by model. The same model is always added to both this dictionary and _models, and
        /// always removed from both, so the two stay in step.
        /// </summary>
        private readonly Dictionary<IModel, ModelCacheElement> _cachedModels;

        #region Events

        /// <summary>
        /// Gets called when a model was added
        /// </summary>
        public event EventHandler<ModelEventArgs> CacheModelAdded;

        /// <summary>
        /// Gets called when a model was removed
        /// </summary>
        public event EventHandler<ModelEventArgs> CacheModelRemoved;

        #endregion

        #region Accessors

        /// <summary>
        /// Gets the <see cref="ModelCacheElement"/> with the specified model.
        /// </summary>        
        public ModelCacheElement this[IModel model]
        {
            get { return this.GetModelCache(model); }
        }

        /// <summary>
        /// Gets the models.
        /// </summary>        
        public ObservableCollection<IModel> Models
        {
            get { return this._models; }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Adds the specified model.
        /// </summary>        
        public void Add(IModel model, ModelCacheElement element)
        {
            // Dictionary.Add throws on a duplicate model. It runs before the collection is
            // changed, so a duplicate leaves both collections untouched.
            this._cachedModels.Add(model, element);
            this._models.Add(model);
            this.RaiseModelAdded(model);
        }

        /// <summary>
        /// Removes the specified model.
        /// </summary>        
        public void Remove(IModel model)
        {
            try
            {
                var pane = TaskPaneHelper.Instance.TaskPane;
                // Without a task pane there is no dispatcher to marshal onto, so nothing is
                // removed.
                if (pane == null) return;

                // The removal runs on the pane's UI thread, because the ObservableCollection may
                // be bound to UI and its change notifications must come from that thread.
                pane.Dispatcher.Invoke(new Action(() =>
                                                        {
                                                            // The collection is only touched and the event only
                                                            // raised when the model was actually cached. This
                                                            // makes a repeated Remove a no-op.
                                                            if (this._cachedModels.Remove(model))
                                                            {
                                                                this._models.Remove(model);
                                                                this.RaiseModelRemoved(model);
                                                            }
                                                        }));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets the model cache for the given model
        /// </summary>        
        public ModelCacheElement GetModelCache(IModel model)
        {
            // Returns null for an unknown model instead of throwing.
            if (this.HasModel(model))
            {
                return this._cachedModels[model];
            }

            return null;
        }

        /// <summary>
        /// Determines whether the local dictionary has the specified model.
        /// </summary>        
        public bool HasModel(IModel model)
        {
            return this._cachedModels.ContainsKey(model);
        }

        #endregion

        #region Private methods

        private void RaiseModelAdded(IModel model)
        {
            // Handlers run synchronously on the caller's thread. For Add, that is whichever thread
            // called Add.
            if (this.CacheModelAdded != null)
            {
                this.CacheModelAdded(this, new ModelEventArgs(model));
            }
        }

        private void RaiseModelRemoved(IModel model)
        {
            if (this.CacheModelRemoved != null)
            {
                this.CacheModelRemoved(this, new ModelEventArgs(model));
            }
        }

        #endregion

        #region Constructor

        private LoggedInModels()
        {
            this._cachedModels = new Dictionary<IModel, ModelCacheElement>();
            this._models = new ObservableCollection<IModel>();
        }

        #endregion

        #region Singleton

        /// <summary>
        /// Gets the single instance of this object
        /// </summary>
        public static LoggedInModels Instance
        {
            get
            {
                // Creation is locked so that concurrent first access creates only one instance.
                // The collections themselves are not guarded by this lock.
                lock (_lockObject)
                {
                    if (_instance == null)
                    {
                        _instance = new LoggedInModels();
                    }

                    return _instance;
                }
            }
        }

        #endregion
    }

    /// <summary>
    ///  Event arguments containing model or accessing server.
    /// </summary>
    public class ModelEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the model. (in case the model is available)
        /// </summary>
        /// <value>The model.</value>
        public IModel Model { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModelEventArgs"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        public ModelEventArgs(IModel model)
        {
            this.Model = model;
        }
    }
}
