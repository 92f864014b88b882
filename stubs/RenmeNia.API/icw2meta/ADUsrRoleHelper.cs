// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2meta
{
	public static class ADUsrRoleHelper
	{
		/// <summary>Adds a role to the model.</summary>
		public static ADUsrRole Create(SrvContext model, string name)
		{
			var role = model.Add(new ADUsrRole(), model.AsExcellenceModel.ModelRoot);
			role.Name = name;
			return role;
		}
	}
}
