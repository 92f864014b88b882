/*
 * Parses a path element into a WPF Path through the shared GetPath.
 */
using System.Windows.Shapes;
using System.Xml;

namespace RenmeNia.Util.XpsToSvg
{
	internal class XmlPathInfo : XmlInfo
	{
		internal Path PathObject { get; }
		
		public XmlPathInfo(XmlElement el) : base(el)
		{
			PathObject = GetPath(el);
		}
	}
}
