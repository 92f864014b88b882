// Stand-in for the VSTO runtime (Microsoft.VisualStudio.Tools.Applications.Runtime): the mark the host
// looks for on the add-in class it starts.
using System;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class StartupObjectAttribute : Attribute
	{
		public StartupObjectAttribute(int order)
		{
			Order = order;
		}

		public int Order { get; }
	}
}
