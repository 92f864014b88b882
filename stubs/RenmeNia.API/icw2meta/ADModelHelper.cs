// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using RenmeNia.API.icw2elem;
using RenmeNia.API.srv;
using RenmeNia.API.srv.excellence;

namespace RenmeNia.API.icw2meta
{
	/// <summary>Creating models from files and branches, and reading them back.</summary>
	public static class ADModelHelper
	{
		/// <summary>A new model on the server made of the content of another model (a branch of it).</summary>
		public static ARG_CreateRepository CreateBranch(RepositoryServer server, ADModel source, string versionName, string description, bool subBranch, bool withChangeSets, bool withNotifications, string displayName)
		{
			var model = (ExcellenceModel)source.Context;
			var branch = (ExcellenceModel)server.CreateModel(displayName ?? model.Name + "_" + versionName, K_ADMODEL.Excellence);
			branch.XmlInfo = new ModelXmlInfo { VersionName = versionName, VersionDescription = description, ParentVersionUUID = model.XmlInfo?.VersionUUID };
			using (var data = source.ExtractRep(default(K_EXTRACTMODE)))
				Read(branch, data);
			return new ARG_CreateRepository { RepositoryPathBelowInoprj = server.Name + "/" + branch.Name };
		}

		/// <summary>A new model on the server read from a file written by ExtractRep.</summary>
		public static Model CreateByFile(RepositoryServer server, ADLogin login, Stream data, string name, object options1, object options2)
		{
			var doc = new XmlDocument();
			doc.Load(data);
			var model = (ExcellenceModel)server.CreateModel(name ?? doc.DocumentElement.GetAttribute("Name"), K_ADMODEL.Excellence);
			data.Position = 0;
			Read(model, data);
			return model;
		}

		private static void Read(ExcellenceModel model, Stream data)
		{
			var doc = new XmlDocument();
			doc.Load(data);
			var stereotypes = new Dictionary<ELElement, string>();
			foreach (XmlElement x in doc.DocumentElement.ChildNodes)
				Read(model, x, model.ModelRoot, stereotypes);
			foreach (var pair in stereotypes)
				pair.Key.Stereotype = model.FindByUUID(pair.Value) as MMStereotype;
		}

		private static void Read(ExcellenceModel model, XmlElement x, ELElement owner, Dictionary<ELElement, string> stereotypes)
		{
			var type = typeof(ELElement).Assembly.GetTypes().FirstOrDefault(t => t.Name == x.GetAttribute("Class") && typeof(ELElement).IsAssignableFrom(t)) ?? typeof(RenmeNia.API.icw2model.MEModelElement);
			var e = (ELElement)Activator.CreateInstance(type);
			e.UUID = x.GetAttribute("UUID");
			model.Add(e, owner);
			if (x.HasAttribute("Name"))
				e.Name = x.GetAttribute("Name");
			if (x.HasAttribute("Stereotype"))
				stereotypes[e] = x.GetAttribute("Stereotype");
			foreach (XmlElement child in x.ChildNodes)
				Read(model, child, e, stereotypes);
		}

		public static ELElement GetFindElementById(SrvContext model, Type type, int clientId)
		{
			var e = model.FindByClientId(clientId);
			return e != null && (type == null || type.IsInstanceOfType(e)) ? e : null;
		}

		/// <summary>The model's content as a file.</summary>
		public static Stream GetVersionFile(Model model, ADLogin login, K_ADMODEL kind, string name) => model.AsExcellenceModel.ModelRoot.ExtractRep(default(K_EXTRACTMODE));
	}
}
