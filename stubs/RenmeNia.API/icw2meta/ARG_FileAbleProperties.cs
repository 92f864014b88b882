// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.IO;

namespace RenmeNia.API.icw2meta
{
	/// <summary>A file stored with an element.</summary>
	public class ARG_FileAbleProperties
	{
		public ARG_FileAbleProperties(string name, byte[] content) { ValFile = new ARG_InoFile(name, content); }

		public ARG_InoFile ValFile { get; }
	}

	/// <summary>Name and content of a stored file; File reads the content.</summary>
	public class ARG_InoFile
	{
		private readonly byte[] _content;

		public ARG_InoFile(string name, byte[] content) { Name = name; _content = content; }

		public string Name { get; }
		public Stream File => new MemoryStream(_content, false);
	}
}
