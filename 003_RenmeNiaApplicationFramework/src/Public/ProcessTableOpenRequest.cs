using RenmeNia.Util.Public;

namespace RenmeNia.ApplicationFramework.Public
{
	/// <summary>
	/// Request to open the process table (property content) of elements.
	/// </summary>
	public class ProcessTableOpenRequest : ElementRequest
	{
		private ProcessTableOpenRequest(ElementSet elSet)
			: base(RequestType.OpenProcessTable, elSet)
		{
		}

		public static ProcessTableOpenRequest CreateProcessTableOpenRequest(ElementSet elements)
		{
			return new ProcessTableOpenRequest(elements);
		}
	}
}
