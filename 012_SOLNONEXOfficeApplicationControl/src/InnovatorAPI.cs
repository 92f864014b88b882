/*
 * Keeps the user's logins to repository models together with a cache of each model's elements, and
 * serves the table elements, stereotypes, templates and building blocks of those models. Each
 * login is a ModelCache in _caches paired, at the same index, with the licence-server address in
 * _adresses, so both lists are changed together. Login finds the server and model and logs the
 * user in, then SetLogin takes the licence, stores the cache and raises ModelLoggedIn; Logout
 * gives back the licence, ends the login and raises ModelLoggedOut. Most other methods first look
 * up the cache by IModel, which throws NotLoggedInException for a model that is not logged in.
 * They then read, compare or change elements through the API objects behind the table elements.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RenmeNia.API.icw2elem;
using RenmeNia.API.client;
using RenmeNia.API.icw2meta;
using RenmeNia.API.icw2model;
using RenmeNia.API.srv;
using RenmeNia.Util;
using SOLNONEX.Office.ApplicationController.Classes;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.Exceptions;
using SOLNONEX.Office.Shared.Interfaces;
using SOLNONEX.Office.Shared.Internationalization;
using Model = RenmeNia.API.srv.Model;

namespace SOLNONEX.Office.ApplicationController
{
    /// <summary>
    /// The repository side of the <see cref="ApplicationController"/>: the models logged in through
    /// the repository API, with a cache of their elements per model.
    /// </summary>
    internal class InnovatorAPI
    {
        /// <summary>
        /// Parallel to _adresses: entry i of each belongs to the same login.
        /// </summary>
        private readonly List<ModelCache> _caches = new List<ModelCache>();
        /// <summary>
        /// Holds "host.port" for logins made through Login and "" for logins taken over with
        /// SetLogin.
        /// </summary>
        private readonly List<string> _adresses = new List<string>();

        /// <summary>
        /// Raised only after the cache is stored; ModelLoggedOut is raised after removal, even when
        /// the API logout throws.
        /// </summary>
        public event EventHandler<EventArgs.ModelLoggedInEventArgs> ModelLoggedIn;
        public event EventHandler<EventArgs.ModelLoggedOutEventArgs> ModelLoggedOut;

        #region Logins

        /// <summary>The logged in models.</summary>
        public List<IModel> Models
        {
            // A new list on each call, in login order.
            get { return _caches.Select(c => (IModel)c.Model).ToList(); }
        }

        /// <summary>The repository of each logged in model, in the order of <see cref="Models"/>.</summary>
        public List<string> Repositories
        {
            get { return _caches.Select(c => c.Model.Repository).ToList(); }
        }

        /// <summary>The licence server ("host.port") each model was logged in through, in the order of <see cref="Models"/>.</summary>
        public List<string> Adress
        {
            // A copy, so callers cannot change the list that FindServer and
            // GetCountForModelsUsingLicense read.
            get { return new List<string>(_adresses); }
        }

        public List<IModel> Login(string host, int port, string repositoryName, IModel model, string userName, string role, string password)
        {
            return Login(host, port, repositoryName, model, userName, role, password, null);
        }

        /// <summary>
        /// Logs the user in on the model of the repository; the licence must be granted as well (see <see cref="LockLicense"/>).
        /// Returns the logged in models.
        /// </summary>
        public List<IModel> Login(string host, int port, string repositoryName, IModel model, string userName, string role, string password, object tag)
        {
            if (model == null) { throw new ArgumentNullException(nameof(model)); }
            // Checked before contacting any server; SetLogin checks again on the wrapped model.
            if (FindCache(model) != null) { throw new ModelHasLoginException(model, Resources.ExModelHasLoginException); }

            // Host "srv" with port 4000 gives "srv.4000", the same string FindServer tries first
            // and GetCountForModelsUsingLicense counts.
            string adress = host + "." + port;
            // FindModel throws RepositoryNotFoundException or ModelNotFoundException before any
            // login is attempted.
            Model apiModel = FindModel(FindServer(repositoryName, adress), repositoryName, model.Name);
            // A null role is passed on as an empty string.
            apiModel.LoginUser(userName, password, role ?? "");

            SetLogin(apiModel, LicenseManager.Instance, tag, adress);
            return Models;
        }

        public IModel SetLogin(Model loggedInModel, LicenseManager licenseManager)
        {
            return SetLogin(loggedInModel, licenseManager, null);
        }

        /// <summary>Takes over a model the user is already logged in on.</summary>
        public IModel SetLogin(Model loggedInModel, LicenseManager licenseManager, object tag)
        {
            // The empty address is never tried by FindServer and never counted by
            // GetCountForModelsUsingLicense.
            return SetLogin(loggedInModel, licenseManager, tag, "");
        }

        private IModel SetLogin(Model loggedInModel, LicenseManager licenseManager, object tag, string adress)
        {
            if (loggedInModel == null) { throw new ArgumentNullException(nameof(loggedInModel)); }
            // The cache is built first because its Model is the IModel wrapper that FindCache
            // compares against.
            var cache = new ModelCache(loggedInModel, licenseManager);
            if (FindCache(cache.Model) != null) { throw new ModelHasLoginException(cache.Model, Resources.ExModelHasLoginException); }
            // Taken before anything is stored: when the licence is refused, LockLicense logs out
            // and throws, so no cache is added and no event is raised.
            LockLicense(loggedInModel, licenseManager ?? LicenseManager.Instance);
            // The two Adds keep the same index in both lists; Logout removes at that shared index.
            _caches.Add(cache);
            _adresses.Add(adress);
            ModelLoggedIn?.Invoke(this, new EventArgs.ModelLoggedInEventArgs(cache.Model, tag));
            return cache.Model;
        }

        /// <summary>
        /// The licence check of every login: the login takes the program's licence from the licence server,
        /// given back at logout (<see cref="LicenseHelper.UnregisterLicense(IModel)"/>). When the server refuses,
        /// the model is logged out and the refusal is thrown with the server's exception as InnerException.
        /// </summary>
        private static void LockLicense(Model loggedInModel, LicenseManager licenseManager)
        {
            try
            {
                licenseManager.LicenseLock(LicenseServer.License.PM);
            }
            catch (Exception ex)
            {
                // Ends the new login before throwing, so a refused login leaves no open session.
                loggedInModel.Logout();
                ApplicationLogManager.LogMessage("Login refused: " + ex.Message);
                // Any failure of the licence server is rethrown as InvalidOperationException with
                // the same message.
                throw new InvalidOperationException(ex.Message, ex);
            }
        }

        public void Logout(IModel model, bool doNotRemoveLicense)
        {
            Logout(model, doNotRemoveLicense, null);
        }

        public void Logout(IModel model, bool doNotRemoveLicense, object tag)
        {
            // Throws for an unknown model before the licence or any list is touched.
            var cache = GetCache(model);
            // With doNotRemoveLicense the licence registration is kept.
            if (!doNotRemoveLicense) { LicenseHelper.UnregisterLicense(model); }
            try
            {
                cache.Model.Model.Logout();
            }
            finally
            {
                int index = _caches.IndexOf(cache);
                _caches.RemoveAt(index);
                _adresses.RemoveAt(index);
                IModel loggedOut = cache.Model;
                cache.Dispose();
                ModelLoggedOut?.Invoke(this, new EventArgs.ModelLoggedOutEventArgs(loggedOut));
            }
        }

        public bool ValidateModelLogin(IModel model)
        {
            var cache = FindCache(model);
            // Unlike GetCache this returns false instead of throwing, and it is also false when
            // the API reports the login as ended.
            return cache != null && cache.Model.Model.HasLogin;
        }

        public Model GetModel(IModel model)
        {
            return GetCache(model).Model.Model;
        }

        public LoginProblems IsConnectionInformationValid(string repositoryName)
        {
            // Only checks that some server knows the repository; with a null address, only the
            // licence servers already used and the default one are asked.
            return FindServer(repositoryName, null) == null ? LoginProblems.RespositoryNotFound : LoginProblems.None;
        }

        /// <summary>Number of logged in models that were reached through the given host and port.</summary>
        public int GetCountForModelsUsingLicense(string host, int port)
        {
            // Exact string match: two models logged in through "srv.4000" give 2 for host "srv"
            // and port 4000; models taken over with SetLogin are never counted.
            return _adresses.Count(a => a == host + "." + port);
        }

        #endregion Logins

        #region Users and roles

        public bool IsConfigurator(IModel model)
        {
            // Compares the current role with "Configurator", ignoring case.
            return string.Equals(GetRole(model), "Configurator", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>A special user (one of the login kinds, such as the guest) logs in without a role.</summary>
        public bool IsSpecialUser(string userName, string role)
        {
            // True when the user name equals one of the K_LOGSTATUS names, ignoring case; the role
            // does not enter the check.
            return !string.IsNullOrEmpty(userName) && Enum.GetNames(typeof(K_LOGSTATUS)).Any(n => n.Equals(userName, StringComparison.OrdinalIgnoreCase));
        }

        public List<string> GetRolesForUser(string user, IModel model)
        {
            string recentRole;
            // The recent role that the API returns is discarded.
            return GetModel(model).GetUserRoleList(new InoUser { Name = user }, out recentRole);
        }

        public List<string> GetRolesForUser(string repositoryName, string modelName, ModelType type, string userName)
        {
            string recentRole;
            // The model is looked up by repository and model name through FindServer, not among
            // the logged-in caches.
            return FindModel(repositoryName, modelName, type).GetUserRoleList(new InoUser { Name = userName }, out recentRole);
        }

        public List<string> GetAllUsers(string repositoryName, string modelName, ModelType type)
        {
            return FindModel(repositoryName, modelName, type).GetUsers(false).Select(u => u.Name).ToList();
        }

        /// <summary>The login this program holds on the model, shown with the host it was made on.</summary>
        public List<Login> GetCurrentLogins(string repositoryName, string modelName, ModelType type)
        {
            var login = FindModel(repositoryName, modelName, type).Login;
            var logins = new List<Login>();
            // The model has one login, so the list holds zero or one entry.
            if (login != null) { logins.Add(new Login(login.LoginId.User?.Name, login.RoleName, login.LoginId.HostDisplay)); }
            return logins;
        }

        /// <summary>Logs the user in again in the other role.</summary>
        public void ChangeRole(string role, IModel model)
        {
            var apiModel = GetModel(model);
            var user = apiModel.Login.LoginId.User;
            // Logs in again with the name and password stored in the current login and only the
            // role changed.
            apiModel.LoginUser(user.Name, user.Password, role);
        }

        public string GetRole(IModel model)
        {
            return GetModel(model).Login.RoleName;
        }

        #endregion Users and roles

        #region Elements

        /// <summary>
        /// The elements of every known type in the model, as a tree; with reload the cache is
        /// filled anew from the repository.
        /// </summary>
        public TableElementNodeList GetITableElements(IModel model, bool reload)
        {
            var cache = GetCache(model);
            // A filled cache is reused unless reload is set; a model without elements is therefore
            // read again on each call.
            if (!reload && cache.Cache.ModifyableCollection.Count > 0) { return cache.Cache.ModifyableCollection; }

            cache.Cache.Clear();
            var elements = new List<ADClientAble>();
            foreach (var type in KnownType.KnownTypes)
            {
                // An element returned by more than one known type is added once.
                elements.AddRange(type.GetAllElements(cache.Model.Model).Where(e => !elements.Contains(e)));
            }
            foreach (var element in elements)
            {
                // Every element is inserted before any parent link is made, so owners are found
                // regardless of the order in which they were read.
                cache.Cache.Insert(GetTabElement(element));
            }
            foreach (var element in elements.OfType<ELContAsgnAble>())
            {
                var node = cache.Cache[((ELElement)(object)element).UUID];
                var owner = element.Owner as ELElement;
                // An element whose owner is not in the cache stays without a parent and is one of
                // the roots of the tree.
                if (node != null && owner != null && cache.Cache.ModifyableCollection.ContainsUUID(owner.UUID))
                {
                    var parent = cache.Cache[owner.UUID];
                    node.Parent = parent;
                    parent.Sons.Add(node);
                }
            }
            return cache.Cache.ModifyableCollection;
        }

        /// <summary>The elements with the given UUIDs, from the cache or read anew from the repository.</summary>
        public List<ITableElement> GetITableElements(IModel model, List<string> uuiDs, TableElementSource source)
        {
            var cache = GetCache(model);
            var result = new List<ITableElement>();
            foreach (string uuid in uuiDs)
            {
                // From the cache a clone is returned, so edits by the caller leave the cached copy
                // unchanged; otherwise the element is read anew from the repository.
                ITableElement element = source == TableElementSource.Cache
                    ? cache.Cache.GetITableElementBaseCache(uuid)?.Clone()
                    : ReadFromRepository(cache, uuid);
                // UUIDs not found are skipped, so the result may be shorter than the input but
                // keeps its order.
                if (element != null) { result.Add(element); }
            }
            return result;
        }

        public Dictionary<string, ITableElement> GetSecondLayer(IModel model)
        {
            return GetCache(model).Cache.SecondLayerCollection;
        }

        /// <summary>Creates an element of the template under the parent, at the position among its sons.</summary>
        public ITableElementNode Insert(ITableElementNode parent, string stereotypeTemplateUuid, int position)
        {
            var cache = GetCache(parent.Element.Model);
            var parentElement = ApiElement(parent.Element) as MEModelElement;
            // A template UUID that matches nothing leaves the template null, and that null is
            // passed on to InsertElement.
            var template = GetCreateTemplates(parentElement).FirstOrDefault(t => t.UUID == stereotypeTemplateUuid);
            var created = parentElement == null ? null : KnownType.InsertElement(parentElement, cache.Model.Model, template);
            // Both a parent that has no model element behind it and a failed insert end here.
            if (created == null)
            {
                throw new InsertTableElementException(parent.Element, Resources.ExItemNotInModel);
            }

            cache.Cache.Insert(GetTabElement(created));
            var node = cache.Cache[((ELElement)(object)created).UUID];
            node.Parent = parent;
            // The position is clamped to the sons: -3 gives 0, and 10 with four sons gives 4, that
            // is, appended.
            parent.Sons.Insert(Math.Max(0, Math.Min(position, parent.Sons.Count)), node);
            // The repository order is then written to match the new order of the sons.
            SetChildsOrder(parent);
            return node;
        }

        public void Delete(ITableElement element)
        {
            var cache = GetCache(element.Model);
            var apiElement = ApiElement(element) as ELElement;
            if (apiElement == null) { throw new TableElementNotFoundException(Resources.ExTableElementNotFound + element.UUID); }
            // Deleted in the repository first; the cache follows.
            apiElement.Delete();

            // Looked up only when present, so the indexer is never asked for a missing UUID.
            var node = cache.Cache.ModifyableCollection.ContainsUUID(element.UUID) ? cache.Cache[element.UUID] : null;
            if (node?.Parent != null) { node.Parent.Sons.Remove(node); }
            cache.Cache.Remove(element.UUID);
        }

        public bool ChangeParent(ITableElement son, ITableElement parent)
        {
            var sonElement = ApiElement(son) as ELContAsgnAble;
            var parentElement = ApiElement(parent) as ELContainerAble;
            if (sonElement == null || parentElement == null) { return false; }
            // Only the repository moves the element; the cache tree is left as it was.
            sonElement.MoveTo(parentElement);
            return true;
        }

        /// <summary>Orders the node's elements in the repository as its sons are ordered.</summary>
        public void SetChildsOrder(ITableElementNode node)
        {
            var owner = ApiElement(node.Element) as ELContainerAble;
            if (owner == null) { return; }
            // Sons whose API element cannot be contained are left out of the order that is
            // written.
            owner.SetOwnedElementOrder(node.Sons.Select(s => ApiElement(s.Element)).OfType<ELContAsgnAble>().ToList());
        }

        /// <summary>The templates that can be created under the element: template UUID and stereotype UUID.</summary>
        public List<KeyValuePair<string, string>> GetTemplates(ITableElement element)
        {
            // The stereotype UUID is null for a template without a stereotype.
            return GetCreateTemplates(ApiElement(element) as ADM2AttrModifyAble)
                .Select(t => new KeyValuePair<string, string>(t.UUID, (t.Stereotype as ELElement)?.UUID)).ToList();
        }

        public List<IStereotype> GetTemplatesAsIStereotype(ITableElement element)
        {
            return GetCreateTemplates(ApiElement(element) as ADM2AttrModifyAble)
                .Where(t => t.Stereotype != null)
                .Select(t => ToStereotype(t.Stereotype, element.Model)).ToList();
        }

        public List<ITableElement> GetContainers(IModel model)
        {
            var cache = GetCache(model);
            // Each container becomes a new Element wrapper; none of them is added to the cache.
            return GetPossibleContainers(model, false).OfType<ADClientAble>()
                .Select(c => (ITableElement)new Element(GetTabElement(c), cache.Model)).ToList();
        }

        public List<ELContainerAble> GetPossibleContainers(IModel model, bool onlyHierAble)
        {
            var root = GetModel(model).AsExcellenceModel.ModelRoot;
            // Profiles are left out; with onlyHierAble only MEHierarchyAble containers remain.
            return root.GetOwnedElementTransitiveDownExcludeProfiles<ELContainerAble>(K_CONTROL_OPTION.PackageModified)
                .Where(c => !onlyHierAble || c is MEHierarchyAble).ToList();
        }

        public bool IsRequirement(ITableElementNode node)
        {
            return KnownType.IsRequirement(ApiElement(node.Element));
        }

        public bool IsRequirementInModel(ITableElement element, IModel model)
        {
            var cache = FindCache(model);
            // False when the model is not logged in; the element is searched in the repository, so
            // one that is already deleted is not a requirement.
            return cache != null && KnownType.IsRequirement(FindInRepository(cache, element.UUID));
        }

        public bool IsRequirementInModel(ITableElementNode node, IModel model)
        {
            return IsRequirementInModel(node.Element, model);
        }

        /// <summary>Cell values that are absolute URIs, with the name of their cell.</summary>
        public Dictionary<Uri, string> GetLinks(ITableElementNode node)
        {
            var links = new Dictionary<Uri, string>();
            foreach (var cell in node.Element.Cells.Values)
            {
                Uri uri;
                // Only values that parse as absolute URIs count; for a URI that occurs in several
                // cells, the first cell's name is kept.
                if (cell != null && Uri.TryCreate(cell.Value, UriKind.Absolute, out uri) && !links.ContainsKey(uri))
                {
                    links.Add(uri, cell.Name);
                }
            }
            return links;
        }

        #endregion Elements

        #region Stereotypes

        public List<IStereotype> GetAllStereotypes(IModel model)
        {
            var cache = GetCache(model);
            return cache.Model.Model.AsExcellenceModel.ModelRoot.GetStereotypes().Select(s => ToStereotype(s, cache.Model)).ToList();
        }

        public bool DoesStereotypeExist(IModel model, IStereotype stereotype)
        {
            // Compared by Uuid; each call reads every stereotype of the model anew.
            return stereotype != null && GetAllStereotypes(model).Any(s => s.Uuid == stereotype.Uuid);
        }

        public IStereotype GetStereotype(ITableElementNode elementNode)
        {
            // The stereotype already held by the node is preferred to a lookup in the repository.
            if (elementNode.ElementStereotype != null) { return elementNode.ElementStereotype; }
            var stereotypeAble = ApiElement(elementNode.Element) as MMStereotypeAble;
            return stereotypeAble?.Stereotype == null ? null : ToStereotype(stereotypeAble.Stereotype, elementNode.Element.Model);
        }

        /// <summary>
        /// For each stereotype that can be created under the item, the stereotypes that its own
        /// templates create.
        /// </summary>
        public Dictionary<IStereotype, List<IStereotype>> GetStereotypeHierarchy(IModel model, ITableElement item, object tag)
        {
            var result = new Dictionary<IStereotype, List<IStereotype>>();
            // Two levels only: for each stereotype creatable under the item, the stereotypes that
            // its own templates create; templates without a stereotype are skipped at both levels.
            foreach (var template in GetCreateTemplates(ApiElement(item) as ADM2AttrModifyAble).Where(t => t.Stereotype != null))
            {
                var children = GetCreateTemplates(template.Stereotype as ADM2AttrModifyAble)
                    .Where(t => t.Stereotype != null).Select(t => ToStereotype(t.Stereotype, model)).ToList();
                result[ToStereotype(template.Stereotype, model)] = children;
            }
            return result;
        }

        /// <summary>UUIDs of the nodes whose stereotype is one of the given; not exact also takes stereotypes of the same element type.</summary>
        public List<string> FilterByStereotype(List<ITableElementNode> nodes, List<IStereotype> filterStereotypes, bool isExact, IModel model)
        {
            var uuids = new HashSet<string>(filterStereotypes.Select(s => s.Uuid));
            var types = new HashSet<string>(filterStereotypes.Select(s => s.TypeOfElement));
            // Take a filter stereotype A of element type T: exact keeps only nodes whose
            // stereotype has A's Uuid, while not exact also keeps nodes with any stereotype of
            // type T. Nodes without a stereotype never match.
            return nodes.Where(n => n.ElementStereotype != null
                    && (uuids.Contains(n.ElementStereotype.Uuid) || (!isExact && types.Contains(n.ElementStereotype.TypeOfElement))))
                .Select(n => n.Element.UUID).ToList();
        }

        #endregion Stereotypes

        #region Building blocks

        public Dictionary<IBuildingBlock, IStereotype> GetOwnerBuildingBlocks(IStereotype stereo, IModel model, K_OFFICE appType)
        {
            var result = new Dictionary<IBuildingBlock, IStereotype>();
            // Every building block of the application type maps to the same stereotype; none when
            // the stereotype is not a StereotypeElement.
            foreach (var bb in BuildingBlocks(stereo, appType))
            {
                result.Add(new BuildingBlockElement(bb), stereo);
            }
            return result;
        }

        public IBuildingBlock GetSpecificBuildingBlock(IStereotype stereo, IModel model, string name, K_OFFICE appType)
        {
            // The first block whose name matches exactly, case included; null when none matches.
            var bb = BuildingBlocks(stereo, appType).FirstOrDefault(b => b.Name == name);
            return bb == null ? null : new BuildingBlockElement(bb);
        }

        public IBuildingBlock CreateBuildingBlock(IStereotype stereotype, IModel model, Stream toWrite, string name, K_OFFICE typeOfApp)
        {
            // The cast throws for any IStereotype that is not a StereotypeElement.
            var mmStereotype = ((StereotypeElement)stereotype).GetMMStereotype;
            return new BuildingBlockElement(mmStereotype.CreateBuildingBlock(name, typeOfApp, toWrite));
        }

        public void UpdateBuildingBlock(IBuildingBlock bb, string name, Stream toWrite)
        {
            ((BuildingBlockElement)bb).MMStereoBuildBlock.Update(name, toWrite);
        }

        public bool DeleteBuildingBlock(IBuildingBlock buildingBlock, IStereotype stereotype)
        {
            var element = buildingBlock as BuildingBlockElement;
            // False for other IBuildingBlock types; otherwise the block is deleted in the
            // repository.
            if (element == null) { return false; }
            element.MMStereoBuildBlock.Delete();
            return true;
        }

        #endregion Building blocks

        #region Synchronisation

        public List<string> GetUnsynchronizedCells(ITableElement element)
        {
            Dictionary<string, bool> cellStatus;
            IsSyncronizedWithRepository(element, out cellStatus);
            // The cell names whose status is true; empty when the element is gone from the
            // repository and no status was produced.
            return cellStatus == null ? new List<string>() : cellStatus.Where(p => p.Value).Select(p => p.Key).ToList();
        }

        public bool? IsSyncronizedWithCache(ITableElement element)
        {
            Dictionary<string, bool> cellStatus;
            return IsSyncronizedWithCache(element, out cellStatus);
        }

        /// <summary>Null when the element is not in the cache.</summary>
        public bool? IsSyncronizedWithCache(ITableElement element, out Dictionary<string, bool> cellStatus)
        {
            cellStatus = null;
            var cached = GetCache(element.Model).Cache.GetITableElementBaseCache(element.UUID);
            // Null tells "not cached" apart from "cached but different".
            if (cached == null) { return null; }
            return Syncronization.AreSyncronized(element, cached, out cellStatus);
        }

        public bool IsSyncronizedWithRepository(ITableElement element)
        {
            Dictionary<string, bool> cellStatus;
            return IsSyncronizedWithRepository(element, out cellStatus);
        }

        public bool IsSyncronizedWithRepository(ITableElement element, out Dictionary<string, bool> cellStatus)
        {
            cellStatus = null;
            var repository = ReadFromRepository(GetCache(element.Model), element.UUID);
            // An element that is gone from the repository counts as not synchronized, and its cell
            // status stays null.
            if (repository == null) { return false; }
            return Syncronization.AreSyncronized(element, repository, out cellStatus);
        }

        public SyncronizationStatus GetSyncronizationStatus(ITableElement element)
        {
            var cache = GetCache(element.Model);
            // Compares three versions: the edited element, the cached copy and the repository
            // copy, either of the last two possibly null.
            return Syncronization.GetSyncronizationStatus(element, cache.Cache.GetITableElementBaseCache(element.UUID), ReadFromRepository(cache, element.UUID));
        }

        public List<SyncronizationStatus> GetSyncronizationStatus(List<ITableElement> elements, IModel model)
        {
            return elements.Select(GetSyncronizationStatus).ToList();
        }

        public SyncronizationStatus GetStatus(ITableElementNode node, IModel model)
        {
            return GetSyncronizationStatus(node.Element);
        }

        /// <summary>Sets each node's status (and with updateActions its action); true for the nodes that are not synchronized.</summary>
        public Dictionary<ITableElementNode, bool> GetStatus(TableElementNodeList nodes, IModel model, bool updateActions)
        {
            var result = new Dictionary<ITableElementNode, bool>();
            foreach (var node in nodes)
            {
                var status = GetStatus(node, model);
                node.Status = status;
                if (updateActions)
                {
                    // Incoming changes and changes on both sides take the repository's version,
                    // outgoing changes are written to the model, and every other status gets no
                    // action.
                    node.SyncrAction = status == SyncronizationStatus.IncomingChanges || status == SyncronizationStatus.BothChanged
                        ? SyncronizationAction.ReplaceLocaly
                        : status == SyncronizationStatus.OutgoingChanges ? SyncronizationAction.ReplaceInModel : SyncronizationAction.None;
                }
                // True means the node is not synchronized.
                result[node] = status != SyncronizationStatus.Synchronized;
            }
            return result;
        }

        /// <summary>
        /// Writes the node's changed cells to the repository (unless localOnly), then the cache and
        /// the node take the repository's values.
        /// </summary>
        public void Syncronize(ITableElementNode node, bool localOnly)
        {
            var cache = GetCache(node.Element.Model);
            var repository = ReadFromRepository(cache, node.Element.UUID) as Element;
            if (repository == null)
            {
                throw new SyncronizationFailedException(node.Element, Resources.ExSyncronizationFailed, SyncronizationError.UpdateError);
            }
            if (!localOnly)
            {
                foreach (var pair in node.Element.Cells)
                {
                    // Writes only cells that the repository has, whose value differs and that are
                    // not read-only.
                    if (repository.CellExists(pair.Key) && repository.GetValue(pair.Key) != pair.Value.Value && !pair.Value.IsReadOnly)
                    {
                        repository.ChangeValue(pair.Key, pair.Value.Value);
                    }
                }
                // Read again so that the cache and the node take what the repository holds after
                // the writes.
                repository = (Element)ReadFromRepository(cache, node.Element.UUID);
            }
            cache.Cache.Replace(node.Element.UUID, repository);
            node.Element.UpdateFromSource(repository);
            node.Status = SyncronizationStatus.Synchronized;
            node.SyncrAction = SyncronizationAction.None;
        }

        #endregion Synchronisation

        #region Helpers

        private ModelCache FindCache(IModel model)
        {
            // A null model gives no cache; otherwise matched through Equals of the cached IModel.
            return model == null ? null : _caches.FirstOrDefault(c => c.Model.Equals(model));
        }

        private ModelCache GetCache(IModel model)
        {
            var cache = FindCache(model);
            if (cache == null) { throw new NotLoggedInException(Resources.ExNotLoggedIn, model); }
            return cache;
        }

        /// <summary>The repository server, asked of the given licence server, else of those already used and the default one.</summary>
        private RepositoryServer FindServer(string repositoryName, string adress)
        {
            var adresses = new List<string> { adress };
            adresses.AddRange(_adresses.Where(a => !string.IsNullOrEmpty(a)));
            adresses.Add(null);
            // Tried in order: the given address, the addresses in use, then null for the default
            // server; Distinct keeps first occurrences and the search stops at the first server
            // found. A null address with "a.1" in use gives null, "a.1", so the default server is
            // asked first.
            return adresses.Distinct().Select(a => LicenseServer.GetLicenseServer(a).FindServer(repositoryName)).FirstOrDefault(s => s != null);
        }

        private Model FindModel(string repositoryName, string modelName, ModelType type)
        {
            return FindModel(FindServer(repositoryName, null), repositoryName, modelName);
        }

        private static Model FindModel(RepositoryServer server, string repositoryName, string modelName)
        {
            if (server == null) { throw new RepositoryNotFoundException(Resources.ExRepNotFound, repositoryName); }
            Model model = server.Models.FirstOrDefault(m => m.Name == modelName);
            // The exception reports the model as type Inox, whatever type was asked for.
            if (model == null) { throw new ModelNotFoundException(Resources.ExModelNotFound, new Shared.Classes.Model(modelName, ModelType.Inox, repositoryName)); }
            return model;
        }

        private static ARG_TabElement GetTabElement(ADClientAble element)
        {
            return ((ADM2AttrModifyAble)element).GetTabElement(false, null, KnownType.WantsFreeText(element), null);
        }

        private static ADClientAble ApiElement(ITableElement element)
        {
            // Null for a table element that is not an Element or has no API element behind it.
            return (element as Element)?.TabElement?.OhElem;
        }

        /// <summary>The element as the repository holds it now, or null when it is gone.</summary>
        private static ITableElement ReadFromRepository(ModelCache cache, string uuid)
        {
            var element = FindInRepository(cache, uuid);
            return element == null ? null : new Element(GetTabElement(element), cache.Model);
        }

        private static ADClientAble FindInRepository(ModelCache cache, string uuid)
        {
            // Scans the elements of all known types on each call and returns the first one whose
            // UUID matches.
            return KnownType.KnownTypes.SelectMany(t => t.GetAllElements(cache.Model.Model))
                .FirstOrDefault(e => ((ELElement)(object)e).UUID == uuid);
        }

        private static List<MMCreateTemplate> GetCreateTemplates(ADM2AttrModifyAble parent)
        {
            if (parent == null) { return new List<MMCreateTemplate>(); }
            return parent.GetTabCreateTemplate(null, true, K_VATTR.MMELEMENT_SEQ_TCREATETEMPLATE).Select(t => t.OhTmpl).ToList();
        }

        private static IStereotype ToStereotype(MMStereotype stereotype, IModel model)
        {
            return new StereotypeElement(((ADM2AttrModifyAble)stereotype).GetTabElement(false, null, KnownType.WantsFreeText(stereotype), null), model);
        }

        private static IEnumerable<MMStereotypeBuildingBlock> BuildingBlocks(IStereotype stereotype, K_OFFICE appType)
        {
            var mmStereotype = (stereotype as StereotypeElement)?.GetMMStereotype;
            if (mmStereotype == null) { return Enumerable.Empty<MMStereotypeBuildingBlock>(); }
            // Only the blocks for the given application type; filtered lazily, when the caller
            // enumerates.
            return mmStereotype.BuildingBlocks.Where(b => b.OfficeApplication == appType);
        }

        #endregion Helpers
    }
}
