/*
 * Holds a recent-document entry's component, URL and bitmap name, and derives from component and
 * URL the document ID that lookups compare against.
 */
namespace RenmeNia.ApplicationFramework.ContentManager.Intern
{
	public class DocRefData
	{
		private string _componentID;
		private string _docURL;
		private string _docID;
		private string _displayBitmap;
		
		internal DocRefData(string componentId, string docUrl, string displayBitmap)
		{
			_componentID = componentId;
			_docURL = docUrl;
			_displayBitmap = displayBitmap;
			_docID = GetDocumentID(componentId, _docURL);
		}
		
		public static string GetDocumentID(string componentId, string docUrl)
		{
			string docId = string.Empty;
			try
			{
				if (RenmeNia.Util.Url.InnoUrl.CheckValid(docUrl))
				{
					string uuid = RenmeNia.Util.Url.InnoUrl.Parse(docUrl).Uuid;
					// A valid URL yields its UUID, or the whole URL when the UUID is empty. An
					// invalid URL leaves the ID part empty, and a parse exception falls back to
					// the URL. Example: component "C" and a URL with UUID "U" give "C\nU".
					docId = string.IsNullOrEmpty(uuid)? docUrl : uuid;
				}
			}
			catch
			{
				docId = docUrl;
			}
			return componentId + "\n" + docId;
		}

		public string ComponentIdentifier
		{
			get {return _componentID;}
        }

		public string DocumentURL
		{
			get {return _docURL;}
        }

		public string DocumentID
		{
			get {return _docID;}
        }
		
		public string DisplayBitmap
		{
			get {return _displayBitmap;}
        }
    }
}
