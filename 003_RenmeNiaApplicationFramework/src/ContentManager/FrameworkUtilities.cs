/*
 * Helpers that build a document location URI from a URL and a component, and find the matching
 * entry in the ribbon's recent-document list.
 */
using System;
using RenmeNia.ApplicationFramework.ContentManager.Intern;
using Ino = RenmeNia.ApplicationFramework.Public.Ino;
using ActiproSoftware.Windows.DocumentManagement;

namespace RenmeNia.ApplicationFramework.ContentManager
{
	public static class FrameworkUtilities
	{
		internal static System.Uri GetDocumentLocation(string component, string docURL)
		{
			// Appends the component as a query parameter, e.g. "a?id=1" with "C" gives
			// "a?id=1&component=C".
			return new RenmeNia.Util.ExtUri(docURL + "&component=" + component);
		}
		internal static DocumentReference GetDocumentReference(string component, string docURL)
		{
			var id = DocRefData.GetDocumentID(component, docURL);
			foreach (DocumentReference docRef in Ino.Ribbon.RecentDocMenu.Manager.Documents)
			{
				var data = (DocRefData)docRef.Tag;
				if (id == data.DocumentID)
					return docRef;
			}
			return null;
		}
	}
}
