// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv.excellence;

namespace RenmeNia.API.util
{
	/// <summary>
	/// The files an engineering action program reads and writes: the input names the action and
	/// the selected elements (by UUID); the output holds the exit value, a message and the
	/// elements the program hands back.
	/// </summary>
	public static class EngineeringAction
	{
		public static string SerializeActionToFile(ExcellenceModel model, List<ELObject> selection, ARG_MMEvalAction action)
		{
			var doc = new XmlDocument();
			var root = (XmlElement)doc.AppendChild(doc.CreateElement("EngineeringAction"));
			root.SetAttribute("Model", model?.Name);
			root.SetAttribute("Name", action.StrName);
			root.SetAttribute("Exec", action.StrExec);
			root.SetAttribute("WorkDir", action.StrWorkDir);
			root.SetAttribute("Args", action.StrArgs);
			foreach (var e in selection.OfType<ELElement>())
			{
				var x = doc.CreateElement("Element");
				x.SetAttribute("UUID", e.UUID);
				root.AppendChild(x);
			}
			var file = Path.Combine(Path.GetTempPath(), "engact_" + System.Guid.NewGuid().ToString("N") + ".xml");
			doc.Save(file);
			return file;
		}

		/// <summary>Reads the output file; exitValue is -1 when it can't be read.</summary>
		public static void DeserializeActionFromFile(ExcellenceModel model, string file, out int exitValue, out IList<ELObject> elements, out string output, out string message)
		{
			elements = new List<ELObject>();
			output = null;
			try
			{
				var doc = new XmlDocument();
				doc.Load(file);
				var root = doc.DocumentElement;
				exitValue = int.Parse(root.GetAttribute("Exit"));
				message = root.GetAttribute("Message");
				output = root.InnerText;
				foreach (XmlElement x in root.GetElementsByTagName("Element"))
				{
					var e = model?.FindByUUID(x.GetAttribute("UUID"));
					if (e != null)
						elements.Add(e);
				}
			}
			catch (System.Exception ex) when (ex is IOException || ex is XmlException || ex is System.FormatException)
			{
				exitValue = -1;
				message = ex.Message;
			}
		}
	}
}
