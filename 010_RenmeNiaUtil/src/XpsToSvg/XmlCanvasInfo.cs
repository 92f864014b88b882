using System.Windows;
using System.Windows.Media;
using System.Xml;

namespace RenmeNia.Util.XpsToSvg
{
	internal class XmlCanvasInfo : XmlInfo
	{
		internal double Opacity { get; }
		internal string Name { get; }
		internal MatrixTransform RenderTransform { get; }

		public XmlCanvasInfo(XmlElement cv) : base(cv)
		{
			Name = cv.GetAttribute("Name");
			RenderTransform = GetMatrixTransformAttribute(cv, "RenderTransform");
			double? opacity = GetDoubleAttribute(cv, "Opacity");
			// A missing Opacity means fully opaque.
			Opacity = (opacity != null) ? (double)opacity : 1.0;
		}
		/// <summary>
		/// TryGet single child XmlCanvasInfo, returns null if the element does not have a single child that is a canvas.
		/// </summary>
		public XmlCanvasInfo GetSingleChildInfo()
		{
			if (Element.ChildNodes.Count == 1)
			{
				XmlElement child = Element.ChildNodes[0] as XmlElement;
				if (child != null && child.Name == "Canvas")
					return new XmlCanvasInfo(child);
			}
			return null;
		}
	}
}
