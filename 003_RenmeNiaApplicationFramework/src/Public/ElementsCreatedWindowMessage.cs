using RenmeNia.API.icw2meta;

namespace RenmeNia.ApplicationFramework.Public
{
	/// <summary>
	/// ElementsCreatedMessage signals that elements have been created using a dialog.
	/// </summary>
	public class ElementsCreatedWindowMessage : ElementWindowMessage
	{
		/// <summary>
		/// The owner of the dialog.
		/// </summary>
		public ADClientAble Owner { get; private set; }
		
		/// <summary>
		/// Additional informations of element creation process.
		/// </summary>
		public CreatedElementsInfo Result { get; private set; }

		/// <summary>
		/// Result starts as an empty CreatedElementsInfo so receivers can fill it in without a null
		/// check.
		/// </summary>
		public ElementsCreatedWindowMessage(ADClientAble owner, RenmeNia.Util.Public.ElementSet newEls)
			: base(WindowMessageType.ElementsCreated, newEls)
		{
			Owner = owner;
			Result = new CreatedElementsInfo();
		}
	}
}
