// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
namespace RenmeNia.API.icw2elem
{
	public enum K_TYPE
	{
		NONE,
		ARRAY,
		BDecimal,
		BOOLEAN,
		Binary,
		CBOOL,
		CLIST,
		CURRENT_USER_ID,
		CVARS,
		Char,
		DATE,
		DATE_TIME,
		Decimal,
		Enum,
		Formatted,
		ITEM,
		Integer,
		KT_LONGTEXT,
		KT_STRING,
		LIST,
		Meta,
		NONE_CONTAINER,
		TIME,
		TIMESTAMP,
		TimeStamp
	}
}
