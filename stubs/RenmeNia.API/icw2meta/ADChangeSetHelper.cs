// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2meta
{
	public static class ADChangeSetHelper
	{
		public static ARG_ChangeSetDlgInit GetConfigChangeSetDlgInit(SrvContext model) =>
			new ARG_ChangeSetDlgInit { IsAnonym = model.AsExcellenceModel.ModelRoot.ChangeSetOptionLogIsAnonym };
	}

	public class ARG_ChangeSetDlgInit
	{
		public bool IsAnonym { get; set; }
	}
}
