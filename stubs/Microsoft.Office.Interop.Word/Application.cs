// Stand-in for Office (Word interop): an in-memory Word application with its documents and events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
	public enum WdContentControlType
	{
		wdContentControlRichText = 0,
		wdContentControlText = 1,
		wdContentControlPicture = 2,
		wdContentControlComboBox = 3,
		wdContentControlDropdownList = 4,
		wdContentControlBuildingBlockGallery = 5,
		wdContentControlDate = 6,
		wdContentControlGroup = 7,
		wdContentControlCheckBox = 8
	}

	public enum WdListType
	{
		wdListNoNumbering = 0
	}

	public enum WdRecoveryType
	{
		wdPasteDefault = 0
	}

	public delegate void ApplicationEvents4_DocumentChangeEventHandler();
	public delegate void ApplicationEvents4_DocumentBeforeCloseEventHandler(Document Doc, ref bool Cancel);

	public class Options
	{
		/// <summary>Typing replaces the selected text.</summary>
		public bool ReplaceSelection { get; set; } = true;
	}

	/// <summary>The application's members (the events are on Application).</summary>
	public class _Application
	{
		internal _Application()
		{
			Documents = new Documents((Application)this);
		}

		public Documents Documents { get; }

		public Document ActiveDocument => Documents.Active ?? throw new System.Runtime.InteropServices.COMException("No document is open.");

		public Selection Selection => Documents.Active?.Selection;

		public Options Options { get; } = new Options();

		public bool ScreenUpdating { get; set; } = true;

		public bool DisplayAlerts { get; set; } = true;

		public bool Visible { get; set; } = true;

		public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument) => Quit(SaveChanges, OriginalFormat, RouteDocument);

		/// <summary>
		/// Only closes each open document, handing SaveChanges on to Close, which ignores it, so
		/// nothing is saved here; Word's Quit also ends the application and saves or discards
		/// changes as SaveChanges asks.
		/// </summary>
		public void Quit(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null)
		{
			foreach (var document in Documents.Cast<Document>().ToList())
				document.Close(SaveChanges);
		}
	}

	public class Application : _Application
	{
		public event ApplicationEvents4_DocumentChangeEventHandler DocumentChange;
		public event ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose;

		internal void OnDocumentChange() => DocumentChange?.Invoke();

		internal bool OnDocumentBeforeClose(Document document)
		{
			bool cancel = false;
			DocumentBeforeClose?.Invoke(document, ref cancel);
			return cancel;
		}
	}

	public class Documents : IEnumerable
	{
		private readonly List<Document> _documents = new List<Document>();
		private int _created;

		internal Documents(Application application)
		{
			Application = application;
		}

		public Application Application { get; }

		internal Document Active { get; set; }

		public int Count => _documents.Count;

		/// <summary>
		/// A name that matches no document gives null in this stub, unlike Word, which raises an
		/// error.
		/// </summary>
		public Document this[object Index] => Index is string name ? _documents.FirstOrDefault(d => d.Name == name || d.FullName == name) : _documents[Convert.ToInt32(Index) - 1];

		public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible) => Add(Template, NewTemplate, DocumentType, Visible);

		/// <summary>A new empty document; it becomes the active one.</summary>
		public Document Add(object Template = null, object NewTemplate = null, object DocumentType = null, object Visible = null)
		{
			// Template and the other arguments are ignored, so the new document always starts
			// empty; Word bases the new document on the given template.
			var document = new Document(Application, "Document" + ++_created);
			_documents.Add(document);
			document.Activate();
			return document;
		}

		/// <summary>Opens a document by file name. The stand-in reads no file: the document starts empty.</summary>
		public Document Open(object FileName, params object[] Args)
		{
			var file = Convert.ToString(FileName);
			var existing = _documents.FirstOrDefault(d => string.Equals(d.FullName, file, StringComparison.OrdinalIgnoreCase));
			if (existing != null) return existing;
			var document = new Document(Application, System.IO.Path.GetFileName(file)) { FullNameValue = file };
			_documents.Add(document);
			document.Activate();
			return document;
		}

		internal void Activate(Document document)
		{
			if (Active == document) return;
			Active = document;
			Application.OnDocumentChange();
		}

		internal bool Close(Document document)
		{
			if (Application.OnDocumentBeforeClose(document)) return false;
			_documents.Remove(document);
			if (Active == document)
			{
				Active = _documents.LastOrDefault();
				Application.OnDocumentChange();
			}
			return true;
		}

		public IEnumerator GetEnumerator() => _documents.ToList().GetEnumerator();
	}
}
