// Stand-in for the VSTO runtime (Microsoft.Office.Tools.Word): the factory of a Word add-in.
namespace Microsoft.Office.Tools.Word
{
	/// <summary>Globals.Factory of a Word add-in.</summary>
	public class ApplicationFactory : Microsoft.Office.Tools.Factory
	{
	}
}
