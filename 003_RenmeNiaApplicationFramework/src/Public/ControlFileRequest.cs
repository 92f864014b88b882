/*
 * Request of type HandleControlFile carrying a control file path. The constructor is protected, so
 * callers get instances from the static CreateControlFileRequest, which forwards to a private
 * factory. The constructor assigns through the virtual ControlFilePath property.
 */
namespace RenmeNia.ApplicationFramework.Public
{
	/// <summary>ControlFileRequest</summary>
	public class ControlFileRequest : Request
	{
	    private string _ControlFilePath;

	  /// <summary>Constructor of ControlFileRequest</summary>
	    protected ControlFileRequest(RequestType type,
			string controlFilePath) : base(type)
	    {	         
	      	ControlFilePath = controlFilePath;
	   	}

		public virtual string ControlFilePath
        {
            get { return _ControlFilePath; }
            set { _ControlFilePath = value; }
        }

		private static ControlFileRequest sCreateControlFileRequest(
			string controlFilePath)
		{
			return new ControlFileRequest(RequestType.HandleControlFile,
				controlFilePath);
		}

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Innovator", "10.1")]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static ControlFileRequest CreateControlFileRequest(string controlFilePath)
		{
			return sCreateControlFileRequest(controlFilePath);
		}
	}
}
