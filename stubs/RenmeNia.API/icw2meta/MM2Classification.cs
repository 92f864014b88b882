// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.

namespace RenmeNia.API.icw2meta
{
	public class MM2Classification : ADM2AttrModifyAble
	{
		/// <summary>The classification this one derives from, if any.</summary>
		public MM2Classification BaseClassification { get; set; }

		/// <summary>The stereotype at the root of the derivation.</summary>
		public MMStereotype RootStereotype
		{
			get
			{
				var c = this;
				while (c.BaseClassification != null)
					c = c.BaseClassification;
				return c as MMStereotype ?? this as MMStereotype;
			}
		}
	}
}
