// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
namespace RenmeNia.API.util
{
	public static class SystemUtilsService
	{
		public static SocketProxy SocketProxy { get; set; } = new SocketProxy();
	}
}
