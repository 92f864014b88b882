using RenmeNia.API.icw2meta;
using RenmeNia.Util.Public;

namespace RenmeNia.ApplicationFramework.Public
{
	/// <summary>
	/// Request to open the specification (text) of elements: TextValue names a text other than the
	/// normal property text, Locale the language, TabID the text tab to show.
	/// </summary>
	public class SpecOpenRequest : ElementRequest
	{
		private SpecOpenRequest(ElementSet elSet, MMTextValue textValue, string locale, MMText tabID)
			: base(RequestType.OpenSpecification, elSet)
		{
			TextValue = textValue;
			Locale = locale;
			TabID = tabID;
		}

		public virtual MMTextValue TextValue { get; set; }
		public virtual string Locale { get; set; }
		public virtual MMText TabID { get; set; }

		public static SpecOpenRequest CreateOpenSpecificationRequest(ElementSet elements, MMTextValue textValue, string locale, MMText tabID)
		{
			return new SpecOpenRequest(elements, textValue, locale, tabID);
		}
	}
}
