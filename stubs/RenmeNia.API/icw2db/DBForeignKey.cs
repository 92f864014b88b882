// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.

namespace RenmeNia.API.icw2db
{
	public class DBForeignKey : DBSQLObject
	{
	}
}
