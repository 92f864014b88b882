// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2class;
using RenmeNia.API.srv;
using RenmeNia.API.client;
using RenmeNia.API.icw2model;

namespace RenmeNia.API.icw2meta
{
	public class ARG_M2LocaleDetails
	{
		public string Bitmap { get; set; }
		public string Code { get; set; }
		public bool IsModelLocale { get; set; }
		public K_LOCALE KLocale { get; set; }
		public string Name { get; set; }
		public ADM2AttrModifyAble OhLocale { get; set; }
		public ADM2AttrModifyAble OhTrans { get; set; }
	

		public K_LOCALE LocaleCode { get; set; }
		public ADM2AttrModifyAble OhLang { get; set; }
	}
}
