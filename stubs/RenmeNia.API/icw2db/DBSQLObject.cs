// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2meta;

namespace RenmeNia.API.icw2db
{
	/// <summary>Base of the database objects of a model.</summary>
	public class DBSQLObject : ADM2AttrModifyAble
	{
	}
}
