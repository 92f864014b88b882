using System;
using System.Linq;
using RenmeNia.API.client;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.icw2model;
using RenmeNia.API.srv;
using SOLNONEX.Office.Shared.Classes;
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
    }
}
