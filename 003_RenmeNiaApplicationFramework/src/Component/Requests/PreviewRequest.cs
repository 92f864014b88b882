using System.Windows;
using RenmeNia.Windows;
using RenmeNia.ApplicationFramework.Public;

namespace RenmeNia.ApplicationFramework.Component.Requests
{
	public class PreviewRequest : Request
	{
		object		_DocumentParts			;
		string		_Name					;
		object		_RuntimeInformation		;

		public virtual object DocumentParts
		{
			get
			{
				
				return _DocumentParts;
			}
			set
			{
				
				_DocumentParts = value;
			}
		}
		public virtual string Name
		{
			get
			{
				
				return _Name;
			}
			set
			{
				
				_Name = value;
			}
		}
		public virtual object RuntimeInformation
		{
			get
			{
				
				return _RuntimeInformation;
			}
			set
			{
				
				_RuntimeInformation = value;
			}
		}
		#region "InnovatorCSharp"
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Innovator", "10.1")]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static PreviewRequest CreatePreviewRequest(object docParts, string name, object runtimeInfo)
		{
			return sCreatePreviewRequest(docParts, name, runtimeInfo);
		}
		#endregion
		
		
		public 
		PreviewRequest() : base(RequestType.OpenPreview)
		{
		}
		
		private static 
		PreviewRequest sCreatePreviewRequest(object docParts, string name, object runtimeInfo)
		{
			return new PreviewRequest(){DocumentParts=docParts,Name=name,RuntimeInformation=runtimeInfo};
		}
	}
}
