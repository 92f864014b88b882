/*
 * Base of the drop-target markers: two targets are equal exactly when their runtime types match,
 * and the hash code follows the type.
 */
using RenmeNia.Windows.Controls.TreeGrid.Drop;

namespace RenmeNia.Windows.Controls.TreeGrid.Drop.Target
{
	public abstract class TreeGridDropTarget
	{
		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			return this.GetType() == obj.GetType();

		}
		public override int GetHashCode()
		{
			return this.GetType().GetHashCode();
		}

	}
}
