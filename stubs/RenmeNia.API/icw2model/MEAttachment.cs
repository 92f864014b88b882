// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2meta;

namespace RenmeNia.API.icw2model
{
	public class MEAttachment : ADM2AttrModifyAble
	{
		private byte[] _content = new byte[0];

		/// <summary>Stores the attachment's file.</summary>
		public void SetAttachment(string fileName, byte[] content)
		{
			Name = fileName;
			_content = content ?? new byte[0];
			Touch();
		}

		public ARG_FileAbleProperties GetAttachment() => new ARG_FileAbleProperties(Name, _content);
	}
}
