using System.Linq;
using System.Xml;

namespace RenmeNia.Util.XpsToSvg
{
	/// <summary>
	/// specializes from <see cref="XmlInfo"/> to Parse root xml
	/// </summary>
	internal class XmlRootInfo : XmlInfo
	{
		/// <summary>
		/// Width and Height are required; if either is missing, the cast of null throws.
		/// </summary>
		internal int Width { get; }
		internal int Height { get; }
		internal XmlRootInfo(XmlElement root) : base(root)
			{
				Width = (int)GetIntAttribute(root, "Width");
				Height = (int)GetIntAttribute(root, "Height");
			}
	}
}
