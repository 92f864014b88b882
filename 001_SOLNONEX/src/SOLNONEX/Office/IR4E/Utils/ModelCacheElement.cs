#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SOLNONEX.Office.ApplicationController;
using SOLNONEX.Office.ApplicationController.Classes;
using SOLNONEX.Office.IR4E.UserPanels;
using static SOLNONEX.Office.IR4E.UserPanels.Settings;
using SOLNONEX.Office.IR4E.Utils.Helpers;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Interfaces;
using RenmeNia.API.icw2elem;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Internationalization;

#endregion

namespace SOLNONEX.Office.IR4E.Utils
{
    /// <summary>
    /// This utility is used to cache the specified elements (by parameter)
    /// </summary>
    public class ModelCacheElement
    {
        #region Variables

        /// <summary>
        /// List of roots of the elements to be loaded
        /// </summary>
        TableElementNodeList _roots;

        /// <summary>
        /// List of the stereotypes used by the elements to be loaded
        /// </summary>
        private List<IStereotype> _stereotypes;

        /// <summary>
        /// Application controller associated with the cache handler (AppControllerHanlder)
        /// The ModelCache will use this instance since is cross application.
        /// </summary>
        private readonly ApplicationController.ApplicationController _appController =
            AppControllerHandlers.Instance.AppController;

        #endregion
        #region Events Handlers

        /// <summary>
        /// Fires when the list of elements (including their children) has been loaded.
        /// </summary>
        public event LoadedElementsHandler LoadedElements;

        /// <summary>
        /// Fires when the list of stereotypes has been loaded
        /// </summary>
        public event LoadedStereotypesHandler LoadedStereotypes;
        #endregion

        #region Properties

       
        /// <summary>
        /// Columns of the item view associated with a model-cache
        /// It must be cached to be able to track user customizations on them
        /// </summary>
        public ObservableCollection<GridColumn> JanusColumns { get; set; }
        /// <summary>
        /// List of roots of the elements to be loaded
        /// </summary>
        public TableElementNodeList Roots
        {
            get { return _roots; }
            set
            {
                if (_roots == value) return;
                _roots = value;
                LoadedElements?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// List of the stereotypes used by the elements to be loaded
        /// </summary>
        public List<IStereotype> Stereotypes
        {
            get { return _stereotypes; }
            set
            {
                if (_stereotypes == value) return;
                _stereotypes = value;
                LoadedStereotypes?.Invoke(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// BBTs associated to the stereotypes used to cache the elements
        /// </summary>
        public Dictionary<SerializableBBT, IStereotype> BuildingBlockTemplates { get; set; }
        /// <summary>
        /// Requested model for the elements to be loaded
        /// </summary>
        public IModel Model { get; set; }
        #endregion
        private readonly List<IStereotype> _lastStereoForbbt;
        #region Methods

        public void ReloadBuildingBlockTemplates()
        {
            if (ReferenceEquals(_lastStereoForbbt,Stereotypes)) return;
            BuildingBlockTemplates = new Dictionary<SerializableBBT, IStereotype>();
            foreach (var stereotype in Stereotypes)
            {
                var bbtDictionary = _appController.GetOwnerBuildingBlocks(stereotype, Model, K_OFFICE.K_WORD_APP);
                SerializableBBT bbt = null;
                System.Runtime.Serialization.IFormatter formatter =
                    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                formatter.Binder = new SerializableTemplateBinder();
                foreach (var templateAndSt in bbtDictionary)
                {
                    if (templateAndSt.Key == null || templateAndSt.Key.Content == null) continue;
                    templateAndSt.Key.Content.Seek(0, System.IO.SeekOrigin.Begin);
                    try
                    {
                        var template = formatter.Deserialize(templateAndSt.Key.Content) as SerializableBBT;
                        if (template != null)
                        {
                            bbt = template;
                        }
                    }
                    catch (Exception ex)
                    {
                        ApplicationLogManager.ProcessError(ex, Resources.MessageTitleGetTemplatesFromServer, false);
                    }
                    if (bbt != null)
                    {
                        bbt = CorrectTemplateMapping(bbt, templateAndSt.Value);
                        BuildingBlockTemplates.Add(bbt, templateAndSt.Value);
                    }
                    bbt = null;
                    templateAndSt.Key.Content.Seek(0, System.IO.SeekOrigin.Begin);
                }
            }
        }

        /// <summary>
        /// Corrects the template mapping based on the stereotype cells known to the server
        /// </summary>
        private SerializableBBT CorrectTemplateMapping(SerializableBBT bbt, IStereotype stereotypeAssociated)
        {
            try
            {
                if (bbt == null) return null;

                bbt.StereotypeUuid = stereotypeAssociated.Uuid; //Overwrite
                var newBbt = false;
                if (bbt.StereotypeUuid == null)
                {
                    bbt.StereotypeUuid = stereotypeAssociated.Uuid;
                }
                if (bbt.TemplateMappings == null)
                {
                    bbt.TemplateMappings = new Dictionary<string, string>();
                    newBbt = true;
                }
                foreach (var cell in bbt.Cells)
                {
                    if (cell.Identifier == null)
                    {
                        cell.Identifier = "";
                    }
                    else
                    {
                        if (newBbt)

                            bbt.TemplateMappings.Add(cell.Identifier, cell.Identifier);
                    }
                }
                if (bbt.TemplateMappings != null)
                {
                    foreach (var mapping in bbt.TemplateMappings)
                    {
                        var serverMapping = stereotypeAssociated.GetCellIdentifier(mapping.Key);
                        if (!string.IsNullOrEmpty(serverMapping))
                        {
                            var c = bbt.Cells.FirstOrDefault(p => p.Identifier.Equals(mapping.Key));
                            if (c != null)
                            {
                                c.Identifier = serverMapping;
                            }
                        }
                    }
                    if (newBbt)
                    {
                        {
                            foreach (var key in bbt.TemplateMappings.Keys.ToList())
                            {
                                bbt.TemplateMappings[key] = stereotypeAssociated.GetCellIdentifier(key);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, null, false);
            }
            return bbt;
        }


        #endregion

        #region Constructors

        /// <summary>
        /// Requests a cache stub for the specified model
        /// </summary>
        /// <param name="modelName">Name of the model requested</param>
        public ModelCacheElement(IModel modelName)
        {
            Model = modelName;
            Roots = null;
            Stereotypes = null;
            BuildingBlockTemplates = null;
        }

        /// <summary>
        /// Sets a list of cached elements with this component
        /// </summary>
        /// <param name="modelName">Name of the model to be cached</param>
        /// <param name="roots">Root(s) of the list of elements to be cached</param>
        /// <param name="stereo">Stereotypes of the roots</param>
        /// <param name="bbts">BBTs of the stereotypes</param>
        public ModelCacheElement(IModel modelName, TableElementNodeList roots, List<IStereotype> stereo,
            Dictionary<SerializableBBT, IStereotype> bbts)
        {
            Model = modelName;
            Roots = roots;
            Stereotypes = stereo;
            BuildingBlockTemplates = bbts;
        }

        #endregion

        #region Search Functions

        /// <summary>
        /// Gets the bbt with the given name, preferring the one associated to the given stereotype
        /// </summary>
        /// <param name="name">template name</param>
        /// <param name="stereotypeUuid">stereotype uuid</param>
        /// <returns>SerializableBbt</returns>
        public SerializableBBT GetBuildingBlockTemplate(string name, string stereotypeUuid)
        {
            if (!string.IsNullOrEmpty(stereotypeUuid))
            {
                var bbt = BuildingBlockTemplates.FirstOrDefault(p => p.Key.Name == name && p.Value.Uuid == stereotypeUuid).Key;
                if (bbt != null)
                {
                    return bbt;
                }
            }
            return BuildingBlockTemplates.FirstOrDefault(p => p.Key.Name == name).Key;
        }

        /// <summary>
        /// Gets all the bbts associated to a stereotype
        /// </summary>
        /// <param name="stereotypeUuid">stereotype uuid</param>
        /// <returns>List of bbts</returns>
        public List<SerializableBBT> GetBuildingBlockTemplatesForStereotype(string stereotypeUuid)
        {
            if (!string.IsNullOrEmpty(stereotypeUuid))
                return
                    BuildingBlockTemplates.Where(p => p.Value.Uuid.Equals(stereotypeUuid))
                        .Select(x => x.Key)
                        .ToList();
            return null;
        }
        #endregion


        /// <summary>
        /// Gets the type connection.
        /// </summary>
        /// <value>The get type connection.</value>
        public List<TypeInterpreter> GetTypeConnection
        {
            get
            {
                List<TypeInterpreter> types = new List<TypeInterpreter>();
                try
                {
                    foreach (var stereo in Stereotypes)
                    {

                        if (types.Count(p => p.Name.Equals(stereo.TypeOfElement)) > 0)
                        {
                            types.First(p => p.Name.Equals(stereo.TypeOfElement)).Stereotypes.Add(stereo.Uuid);
                        }
                        else
                        {
                            TypeInterpreter ti = new TypeInterpreter()
                            {
                                Name = stereo.TypeOfElement,
                                Stereotypes = new List<string>() { stereo.Uuid },
                                FilterName = KnownType.GetFilterText(stereo.TypeOfElement),
                                AssociatedImage = stereo.TypeImage,
                            };
                            types.Add(ti);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ApplicationLogManager.ProcessError(ex, null, false);
                }
                return types;
            }
        }
    }
}
