// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RenmeNia.API.icw2model;
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2elem
{
	public static class ELPictureAbleHelper
	{
		/// <summary>The pictures (attachments) with the ids.</summary>
		public static List<ARG_Picture> GetPictureList(SrvContext context, List<int> ids) =>
			ids.Select(context.FindByClientId).OfType<MEAttachment>().Select(a =>
			{
				using (var s = a.GetAttachment().ValFile.File)
				using (var m = new MemoryStream())
				{
					s.CopyTo(m);
					return new ARG_Picture { OhElem = a, SeqData = m.ToArray() };
				}
			}).ToList();
	}

	public class ARG_Picture
	{
		public ELElement OhElem { get; set; }
		public byte[] SeqData { get; set; }
	}
}
