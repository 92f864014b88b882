// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
namespace RenmeNia.API.icw2elem
{
	public enum LicenseEdition
	{
		None,
		All,
		BusinessAnalyst,
		Community,
		EnterpriseArchitect,
		InformationArchitect,
		InnovatorCommunicator,
		InnovatorCommunicator_Free,
		Integration,
		NoneAndReadOnly,
		Professional,
		SoftwareArchitect,
		Standard
	}
}
