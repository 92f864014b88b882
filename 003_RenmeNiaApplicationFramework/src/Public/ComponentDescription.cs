/*
 * Read-only description of a component: a purpose text, whether it can be deactivated, and whether
 * it starts active, the last two defaulting to true.
 */
namespace RenmeNia.ApplicationFramework.Public
{
	public class ComponentDescription
	{
		private string _purpose;
		private bool _canBeDeactivated;
		private bool _isActiveInitially;

		public virtual string Purpose
		{
			get
			{
				return _purpose;
			}
		}

		public bool CanBeDeactivated
		{
			get
			{
				return _canBeDeactivated;
			}
		}

		public bool IsActiveInitially
		{
			get
			{
				return _isActiveInitially;
			}
		}
		
		public ComponentDescription(string purpose, bool canBeDeactivated = true, bool isActiveInitially = true)
		{
			_purpose = purpose;
			_canBeDeactivated = canBeDeactivated;
			_isActiveInitially = isActiveInitially;
		}
	}
}
