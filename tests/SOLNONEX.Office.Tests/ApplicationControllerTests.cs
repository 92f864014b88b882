using System;
using System.IO;
using System.Linq;
using RenmeNia.API.client;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.icw2model;
using RenmeNia.API.srv;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Converters;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.Interfaces;
using Xunit;
using SOLNONEX.Office.ApplicationController;
using ApiModel = RenmeNia.API.srv.Model;
using Model = SOLNONEX.Office.Shared.Classes.Model;

namespace SOLNONEX.Office.Tests
{
    // ApplicationController holds a WPF field and does not load under Mono; its calls go straight
    // through to InnovatorAPI, which these tests drive.
    public class ApplicationControllerTests
    {
        // A repository on the licence server this machine is set to, with one model, one user and a
        // chapter under which requirements can be created.
        static ApiModel Repository(out string name, out MERequirement chapter)
        {
            name = "Rep" + Guid.NewGuid().ToString("N");
            var server = LicenseServer.GetLicenseServer("127.0.0.1.10001").AddServer(name, "127.0.0.1", 10002);
            server.RepositoryAdminLogin(server.AdminPassword);
            var model = server.CreateModel("Reqs", K_ADMODEL.Excellence);
            var user = new InoUser { Name = "anna", Password = "secret" };
            user.Roles.Add("Author");
            model.GetUsers().Add(user);
            var stereotype = model.Add(new MMStereotype { Name = "Requirement", VOclOfStereotypeClass = typeof(MERequirement) });
            chapter = model.Add(new MERequirement { Name = "Chapter", Stereotype = stereotype }, model.AsExcellenceModel.ModelRoot);
            model.Add(new MMCreateTemplate { Stereotype = stereotype, ElementClass = typeof(MERequirement) });
            return model;
        }

        // What ApplicationController's constructor sets up.
        static InnovatorAPI Api()
        {
            SOLNONEX.Office.ApplicationController.Classes.KnownType.InitializeTypes();
            return new InnovatorAPI();
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            string repository;
            MERequirement chapter;
            Repository(out repository, out chapter);
            var controller = Api();
            Assert.ThrowsAny<Exception>(() => controller.Login("127.0.0.1", 10001, repository, new Model("Reqs", ModelType.Inox, repository), "anna", "Author", "wrong"));
            Assert.Empty(controller.Models);
        }

        [Fact]
        public void LoginWithoutLicenceGivesNoModel()
        {
            string repository;
            MERequirement chapter;
            var model = Repository(out repository, out chapter);
            var controller = Api();
            Assert.Empty(controller.Login("127.0.0.1", 10001, repository, new Model("Reqs", ModelType.Inox, repository), "anna", "Author", "secret"));
            Assert.Empty(controller.Models);
            Assert.False(model.HasLogin);
        }

        [Fact]
        public void ElementIsInsertedUnderItsParentAndDeleted()
        {
            string repository;
            MERequirement chapter;
            var apiModel = Repository(out repository, out chapter);
            // Behind the licence: the user is logged in on the model already.
            apiModel.LoginUser("anna", "secret", "Author");
            var controller = Api();
            IModel model = controller.SetLogin(apiModel, null);

            TableElementNodeList list = controller.GetITableElements(model, true);

            ITableElementNode parent = list[chapter.UUID];
            var template = controller.GetTemplates(parent.Element).Single();
            ITableElementNode created = controller.Insert(parent, template.Key, 0);
            Assert.Equal(new[] { created.Element.UUID }, chapter.GetOwnedElement<MERequirement>().Select(e => e.UUID));
            Assert.Same(parent, created.Parent);

            controller.Delete(created.Element);
            Assert.Empty(chapter.GetOwnedElement<MERequirement>());
            Assert.Empty(parent.Sons);
        }
    
        [Fact]
        public void StatusTellsWhichSideChanged()
        {
            string repository;
            MERequirement chapter;
            var apiModel = Repository(out repository, out chapter);
            apiModel.LoginUser("anna", "secret", "Author");
            var controller = Api();
            IModel model = controller.SetLogin(apiModel, null);
            ITableElement local = controller.GetITableElements(model, true)[chapter.UUID].Element;
            Assert.Equal(SyncronizationStatus.Synchronized, controller.GetSyncronizationStatus(local));

            chapter.Name = "Chapter 1";
            Assert.Equal(SyncronizationStatus.IncomingChanges, controller.GetSyncronizationStatus(local));

            chapter.Name = "Chapter";
            local.Cells.Values.Single(c => c.Name == "Name").Value = "Introduction";
            Assert.Equal(SyncronizationStatus.OutgoingChanges, controller.GetSyncronizationStatus(local));
        }

        // The grid's columns are the cells' identifiers: the name and requirement attributes by the
        // names the add-ins look up, each stereotype property by its own name.
        [Fact]
        public void OnlineListHasAColumnForEachAttributeAndProperty()
        {
            string repository;
            MERequirement chapter;
            var apiModel = Repository(out repository, out chapter);
            apiModel.Add(new MMStereotypeProperty { Name = "Priority" }, chapter.Stereotype);
            apiModel.Add(new MMStereotypeProperty { Name = "Rationale" }, chapter.Stereotype);
            var scope = apiModel.Add(new MERequirement { Name = "Scope", Stereotype = chapter.Stereotype }, chapter);
            apiModel.LoginUser("anna", "secret", "Author");
            var controller = Api();

            TableElementNodeList list = controller.GetITableElements(controller.SetLogin(apiModel, null), true);

            Assert.Empty(new[] { KVattrToString.ElNamedElementName, KVattrToString.ReqId, KVattrToString.ReqText, KVattrToString.ReqIndexHierarchy, "Priority", "Rationale" }.Except(list.Columns));
            Assert.Equal("Scope", list[scope.UUID].Element.GetValue(KVattrToString.ElNamedElementName));
            Assert.Equal("1.1", list[scope.UUID].Element.GetValue(KVattrToString.ReqIndexHierarchy));
        }

        [Fact]
        public void RoleIsTheOneLoggedInWith()
        {
            string repository;
            MERequirement chapter;
            var apiModel = Repository(out repository, out chapter);
            apiModel.GetUsers().Single().Roles.Add("Configurator");
            apiModel.LoginUser("anna", "secret", "Configurator");
            var controller = Api();
            IModel model = controller.SetLogin(apiModel, null);
            Assert.Equal("Configurator", controller.GetRole(model));
            Assert.True(controller.IsConfigurator(model));

            controller.ChangeRole("Author", model);
            Assert.Equal("Author", controller.GetRole(model));
            Assert.False(controller.IsConfigurator(model));
        }

        [Fact]
        public void BuildingBlocksAreNotListedAsTypes()
        {
            string repository;
            MERequirement chapter;
            var apiModel = Repository(out repository, out chapter);
            chapter.Stereotype.CreateBuildingBlock("Chapter template", K_OFFICE.K_WORD, new MemoryStream(new byte[] { 1 }));
            apiModel.LoginUser("anna", "secret", "Author");
            var controller = Api();

            Assert.Equal(new[] { "Requirement" }, controller.GetAllStereotypes(controller.SetLogin(apiModel, null)).Select(s => s.Name));
        }
    }
}
