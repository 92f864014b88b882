// Stand-in for Office: the clipboard that Excel and Word share inside this process.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Microsoft.Office.Interop.Excel")]
[assembly: InternalsVisibleTo("Microsoft.Office.Interop.Word")]

namespace Microsoft.Office.Core
{
	/// <summary>What the last Copy put on the clipboard: its text, and the object copied when it came from Office.</summary>
	internal static class OfficeClipboard
	{
		internal static string Text { get; set; }

		internal static object Source { get; set; }
	}
}
