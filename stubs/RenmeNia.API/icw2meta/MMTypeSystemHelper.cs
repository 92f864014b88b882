// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2model;
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2meta
{
	public static class MMTypeSystemHelper
	{
		public static List<MMTypeSystem> GetTypeSystems(SrvContext model) => model.Elements.Values.OfType<MMTypeSystem>().ToList();

		/// <summary>The database schemas (packages) a mapping may target, those named first where names are given.</summary>
		public static ARG_TreeArgNameAbleSelectDlgNode GetMappingTargetDBSchema(SrvContext context, string schemaPackageName, IEnumerable<string> typeNames) =>
			ADM2AttrModifyAbleHelper.GetAsTree(context, context.Elements.Values.OfType<MEPackage>().Where(p => schemaPackageName == null || p.Name == schemaPackageName).OfType<ADClientAble>().ToList(), null, false, true, false);

		/// <summary>The packages a mapping may target.</summary>
		public static ARG_TreeArgNameAbleSelectDlgNode GetMappingTargetPackage(SrvContext context, IEnumerable<ELElement> elements, object filter) =>
			ADM2AttrModifyAbleHelper.GetAsTree(context, context.Elements.Values.OfType<MEPackage>().OfType<ADClientAble>().ToList(), null, false, true, true);
	}
}
