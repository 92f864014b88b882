// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace RenmeNia.API.icw2meta
{
	public class ARG_MMEvalAction
	{
		public List<string> SeqClassPath { get; set; } = new List<string>();
		public List<string> SeqVirtMach { get; set; } = new List<string>();
		public string StrArgs { get; set; }
		public string StrExec { get; set; }
		public string StrName { get; set; }
		public string StrWorkDir { get; set; }
		public bool WaitForSignal { get; set; }
		public bool WithDialog { get; set; }

		public ARG_MMEvalAction() { }

		public ARG_MMEvalAction(string name, string exec, string workDir, string args, bool waitForSignal, bool withDialog, IEnumerable<string> virtMach, IEnumerable<string> classPath)
		{
			StrName = name; StrExec = exec; StrWorkDir = workDir; StrArgs = args; WaitForSignal = waitForSignal; WithDialog = withDialog;
			SeqVirtMach = virtMach?.ToList() ?? new List<string>();
			SeqClassPath = classPath?.ToList() ?? new List<string>();
		}
	}
}
