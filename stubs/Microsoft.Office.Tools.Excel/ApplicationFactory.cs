// Stand-in for the VSTO runtime (Microsoft.Office.Tools.Excel): the factory of an Excel add-in.
namespace Microsoft.Office.Tools.Excel
{
	/// <summary>Globals.Factory of an Excel add-in.</summary>
	public class ApplicationFactory : Microsoft.Office.Tools.Factory
	{
	}
}
