using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace SOLNONEX.Office.Shared.Controls.Synchronization{
	/// <summary>
	/// Reads statuses stored by an earlier version: assembly versions in the stored type names are
	/// dropped, so the types resolve to the ones loaded now.
	/// </summary>
	public class Version1ToVersion2DeserializationBinder : SerializationBinder {
		static readonly Regex AssemblyDetails = new Regex(@",\s*(Version|Culture|PublicKeyToken)=[^,\]]*");

		public override Type BindToType(string assemblyName, string typeName) {
			string shortTypeName = AssemblyDetails.Replace(typeName, "");
			string shortAssemblyName = AssemblyDetails.Replace(assemblyName, "");
			Type type = Type.GetType(shortTypeName + ", " + shortAssemblyName, false);
			if (type == null && shortAssemblyName == Assembly.GetExecutingAssembly().GetName().Name) {
				type = Assembly.GetExecutingAssembly().GetType(shortTypeName, false);
			}
			return type ?? Type.GetType(typeName + ", " + assemblyName, true);
		}
	}
}
