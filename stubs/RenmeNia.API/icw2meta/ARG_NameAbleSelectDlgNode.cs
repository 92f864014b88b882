// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.

namespace RenmeNia.API.icw2meta
{
	/// <summary>An element as a selection dialog shows it.</summary>
	public class ARG_NameAbleSelectDlgNode
	{
		public ARG_NameAbleSelectDlgNode() { }

		public ARG_NameAbleSelectDlgNode(ADClientAble oh, string strName, string bitmap, bool isSelectAble, bool isReference, ADClientAble ohReference, string strInfo, string strType, bool isExpandable, bool isCreated, bool isHidden)
		{
			Oh = oh as ADM2AttrModifyAble; StrName = strName; Bitmap = bitmap; IsSelectAble = isSelectAble; IsReference = isReference;
			OhReference = ohReference; StrInfo = strInfo; StrType = strType; IsExpandable = isExpandable; IsCreated = isCreated; IsHidden = isHidden;
		}

		internal ARG_NameAbleSelectDlgNode(ADClientAble oh) : this(oh, oh.DisplayName, oh.DisplayBitmap, true, false, null, null, oh.Stereotype?.Name ?? oh.GetType().Name, oh.Owned.Count > 0, false, false) { }

		public string Bitmap { get; set; }
		public bool IsReference { get; set; }
		public bool IsSelectAble { get; set; }
		public ADM2AttrModifyAble Oh { get; set; }
		public string StrType { get; set; }
		public string StrName { get; set; }
		public ADClientAble OhReference { get; set; }
		public string StrInfo { get; set; }
		public bool IsExpandable { get; set; }
		public bool IsCreated { get; set; }
		public bool IsHidden { get; set; }

		public string Name { get; set; }
	}
}
