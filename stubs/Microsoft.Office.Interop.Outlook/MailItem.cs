// Stand-in for Office (Outlook interop): a mail item with subject, body and attachments, kept in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Outlook
{
	public enum OlAttachmentType
	{
		olByValue = 1,
		olByReference = 4,
		olEmbeddeditem = 5,
		olOLE = 6
	}

	public enum OlItemType
	{
		olMailItem,
		olAppointmentItem,
		olContactItem,
		olTaskItem,
		olJournalItem,
		olNoteItem,
		olPostItem,
		olDistributionListItem,
		olMobileItemSMS = 11,
		olMobileItemMMS
	}

	public class Attachment
	{
		public string DisplayName { get; set; }

		public string PathName { get; internal set; }

		public OlAttachmentType Type { get; internal set; }
	}

	public class Attachments : IEnumerable
	{
		private readonly List<Attachment> _attachments = new List<Attachment>();

		public int Count => _attachments.Count;

		/// <summary>Attaches a file by path; Type, Position and DisplayName may be left out.</summary>
		public Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null)
		{
			var path = Convert.ToString(Source);
			var attachment = new Attachment
			{
				PathName = path,
				Type = Type is OlAttachmentType t ? t : OlAttachmentType.olByValue,
				DisplayName = DisplayName as string ?? System.IO.Path.GetFileName(path)
			};
			int index = Position is int p && p >= 1 && p <= _attachments.Count ? p - 1 : _attachments.Count;
			_attachments.Insert(index, attachment);
			return attachment;
		}

		public IEnumerator GetEnumerator() => _attachments.ToList().GetEnumerator();
	}

	public class _MailItem
	{
		public string Subject { get; set; }

		public string Body { get; set; }

		public Attachments Attachments { get; } = new Attachments();

		/// <summary>Whether Display was asked for; the stand-in shows no window.</summary>
		public bool Displayed { get; private set; }

		public void Display(object Modal = null) => Displayed = true;
	}
}
