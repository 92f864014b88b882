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

		/// <summary>The database schemas (packages) a mapping may target: those of the name where one is given, and of the stereotypes where any are given.</summary>
		public static ARG_TreeArgNameAbleSelectDlgNode GetMappingTargetDBSchema(SrvContext context, string schemaPackageName, List<MMStereotype> stereotypes) =>
			ADM2AttrModifyAbleHelper.GetAsTree(context, context.Elements.Values.OfType<MEPackage>()
				.Where(p => (schemaPackageName == null || p.Name == schemaPackageName) && (stereotypes == null || stereotypes.Count == 0 || stereotypes.Contains(p.Stereotype)))
				.OfType<ADClientAble>().ToList(), null, false, true, false);

		/// <summary>The packages a mapping may target: all of them, or those whose stereotype has the name given in filter.</summary>
		public static ARG_TreeArgNameAbleSelectDlgNode GetMappingTargetPackage(SrvContext context, bool allIds, string filter) =>
			ADM2AttrModifyAbleHelper.GetAsTree(context, context.Elements.Values.OfType<MEPackage>().Where(p => allIds || filter == null || p.Stereotype?.Name == filter)
				.OfType<ADClientAble>().ToList(), null, false, true, true);
	}
}
