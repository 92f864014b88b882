using System.CodeDom.Compiler;
using System.Diagnostics;

using RenmeNia.Util.Public;
using RenmeNia.Util;

namespace RenmeNia.ApplicationFramework.Public {
	public class ReopenRequest : Request {
		private string _DocumentIdentifier;
		private ElementSet _SelectedElements;

		public virtual string DocumentIdentifier {
			get { return _DocumentIdentifier;}
			set { _DocumentIdentifier = value;}
		}

		public virtual ElementSet SelectedElements {
			get { return _SelectedElements;}
			set { _SelectedElements = value;}
		}

		private ReopenRequest( RequestType type, string windowID ) : base( type ) {
			DocumentIdentifier = windowID;
		}

		private static ReopenRequest sCreateReopenRequest(string windowID) {
		    return new ReopenRequest(RequestType.ReopenDocument, windowID);
		}
	
		private static ReopenRequest sCreateReopenRequest(string windowID, ElementSet selEls) {
		    return new ReopenRequest(RequestType.ReopenDocument, windowID){SelectedElements = selEls};
		}

		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode]
		public static ReopenRequest CreateReopenRequest(string windowID, ElementSet selEls) {
			return sCreateReopenRequest(windowID, selEls);
		}
	}
}
