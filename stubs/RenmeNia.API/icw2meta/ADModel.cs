// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using RenmeNia.API.icw2elem;
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2meta
{
	public class ADModel : ADM2AttrModifyAble
	{
		public bool ChangeSetOptionLogIsActive { get; set; }
		public bool ChangeSetOptionLogIsAnonym { get; set; }
		public bool ChangeSetOptionSetIsActive { get; set; }
		public K_LOCALE ModelLocaleCode { get; set; }
		public RepositoryServer Repository => (Context as Model)?.Server;

		/// <summary>The model's stereotypes; building blocks (templates kept as stereotypes) are none.</summary>
		public List<MMStereotype> GetStereotypes() => Context.Elements.Values.OfType<MMStereotype>().Where(s => !(s is MMStereotypeBuildingBlock)).ToList();
		public List<ADUsrRole> GetOwnedUsrRole() => GetOwnedElement<ADUsrRole>();
		public List<ARG_ADUsrRoleInfo> GetListRole() => GetOwnedUsrRole().Select(r => new ARG_ADUsrRoleInfo { Role = r }).ToList();

		/// <summary>The languages of the model: its translations.</summary>
		public List<ARG_M2LocaleDetails> GetM2LocaleDetails() =>
			GetOwnedElement<ADModelTranslation>().Select(t => new ARG_M2LocaleDetails
			{
				Name = t.Name, Code = t.LocaleCode.ToString(), KLocale = t.LocaleCode, LocaleCode = t.LocaleCode, Bitmap = t.DisplayBitmap,
				IsModelLocale = t.LocaleCode == ModelLocaleCode, OhTrans = t, OhLocale = t.Locale, OhLang = t,
			}).ToList();

		public List<ADApplicationConfiguration> GetApplicationConfigurationByPurpose(string purpose) =>
			GetOwnedElement<ADApplicationConfiguration>().Where(c => c.Purpose == purpose).ToList();

		/// <summary>The model's content for selection: the elements directly under the model.</summary>
		public ARG_TreeArgNameAbleSelectDlgNode GetModelContentList() =>
			ADM2AttrModifyAbleHelper.GetAsTree(Context, GetOwnedElement<ADClientAble>(), null, false, false, false);

		/// <summary>Writes the model's elements as XML.</summary>
		public Stream ExtractRep(K_EXTRACTMODE mode)
		{
			var stream = new MemoryStream();
			var doc = new XmlDocument();
			doc.AppendChild(Write(doc, this));
			doc.Save(stream);
			stream.Position = 0;
			return stream;
		}

		private static XmlElement Write(XmlDocument doc, ELElement e)
		{
			var x = doc.CreateElement("Element");
			x.SetAttribute("Class", e.GetType().Name);
			x.SetAttribute("UUID", e.UUID);
			x.SetAttribute("Id", e.ClientId.ToString());
			if (e.Name != null)
				x.SetAttribute("Name", e.Name);
			if (e.Stereotype != null)
				x.SetAttribute("Stereotype", e.Stereotype.UUID);
			foreach (var child in e.Owned)
				x.AppendChild(Write(doc, child));
			return x;
		}

		/// <summary>Writes the identities (id, class, UUID) of the elements for a comparison with another model.</summary>
		public ARG_DiffFinder GetDiffFinderFill(object options, List<ELElement> elements, K_DIFF_MODE mode)
		{
			var doc = new XmlDocument();
			var root = doc.AppendChild(doc.CreateElement("Diff"));
			foreach (var e in elements ?? Context.Elements.Values.ToList())
			{
				var x = doc.CreateElement("Element");
				x.SetAttribute("Id", e.ClientId.ToString());
				x.SetAttribute("Class", e.GetType().FullName);
				x.SetAttribute("UUID", e.UUID);
				root.AppendChild(x);
			}
			var stream = new MemoryStream();
			doc.Save(stream);
			stream.Position = 0;
			return new ARG_DiffFinder { XmlFile = stream };
		}

		/// <summary>Maps the elements written by another model's GetDiffFinderFill to the elements of this model with the same UUID.</summary>
		public ARG_DiffFind GetDiffFind(object options, Stream xmlFile)
		{
			var doc = new XmlDocument();
			doc.Load(xmlFile);
			var result = new ARG_DiffFind();
			foreach (XmlElement x in doc.DocumentElement.ChildNodes)
			{
				var own = Context.FindByUUID(x.GetAttribute("UUID"));
				if (own != null)
					result.SeqMappedInstances.Add(new ARG_DiffMap { OhThisModel = own as ADM2AttrModifyAble, IdOtherModel = int.Parse(x.GetAttribute("Id")) });
			}
			return result;
		}
	}
}
