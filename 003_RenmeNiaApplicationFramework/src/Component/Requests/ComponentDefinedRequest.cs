using System.Windows;
using RenmeNia.Windows;
using RenmeNia.Util;
using RenmeNia.ApplicationFramework.Public;
namespace RenmeNia.ApplicationFramework.Component.Requests
{
	public class ComponentDefinedRequest : Request
	{
		object _Data;
		ComponentDefinedRequest
		(RequestType type,
	 object data) : base(type)
		{
			Data = data;
		}
		static ComponentDefinedRequest sCreateComponentDefinedRequest(object data)
		{
			return new ComponentDefinedRequest(RequestType.ComponentDefined, data);
		}
		public virtual object Data
		{
			get { return _Data; }
			set
			{
				_Data = value;
			}
		}
		#region "InnovatorCSharp"
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Innovator", "10.1")]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static ComponentDefinedRequest CreateComponentDefinedRequest(object data)
		{
			return sCreateComponentDefinedRequest(data);
		}
		#endregion
	}
}
