// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2elem;
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2meta
{
	/// <summary>Application configurations stored in a model, grouped by purpose.</summary>
	public static class ADApplicationConfigurationHelper
	{
		public static ADApplicationConfiguration Create(SrvContext model, string name, string purpose, string value, K_CONFIGOPTION option = default(K_CONFIGOPTION))
		{
			var root = model.AsExcellenceModel.ModelRoot;
			var conf = model.Add(new ADApplicationConfiguration { Purpose = purpose, ConfigValue = value }, root);
			conf.Name = name;
			return conf;
		}

		public static List<ARG_ConfigPurpose> GetConfigurationsOfPurpose(SrvContext model, string purpose)
		{
			var confs = model.AsExcellenceModel.ModelRoot.GetApplicationConfigurationByPurpose(purpose);
			return confs.Count == 0 ? new List<ARG_ConfigPurpose>() : new List<ARG_ConfigPurpose> { new ARG_ConfigPurpose(purpose, confs) };
		}
	}

	public class ARG_ConfigPurpose
	{
		public ARG_ConfigPurpose(string purpose, IEnumerable<ADApplicationConfiguration> confs)
		{
			StrPurpose = purpose;
			SeqEntry = confs.Select(c => new ARG_ConfigEntry { StrName = c.Name, OhConf = c }).ToList();
		}

		public string StrPurpose { get; }
		public List<ARG_ConfigEntry> SeqEntry { get; }
	}

	public class ARG_ConfigEntry
	{
		public string StrName { get; set; }
		public ADApplicationConfiguration OhConf { get; set; }
	}
}
