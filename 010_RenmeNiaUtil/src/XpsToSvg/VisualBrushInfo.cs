/*
 * Reads the viewbox, the viewport and an inner path from a visual brush element. It expects
 * VisualBrush.Visual, then Canvas, then Path, each as the only child of the one before. Any other
 * shape leaves Geo null.
 */
using System.Windows;
using System.Windows.Shapes;
using System.Xml;

namespace RenmeNia.Util.XpsToSvg
{
	internal class VisualBrushInfo : BrushInfo
	{
		internal Rect Viewbox { get; }
		internal Rect Viewport { get; }
		internal Path Geo { get; }
		internal VisualBrushInfo(XmlElement brushEl) : base(brushEl)
		{
			Viewbox = GetRectAttribute(brushEl, "Viewbox");
			Viewport = GetRectAttribute(brushEl, "Viewport");
			// GetOnlyChild returns null on a null parent, so one missing level ends the chain
			// safely.
			XmlElement visualEl = GetOnlyChild(brushEl, "VisualBrush.Visual");
			XmlElement canvasEl = GetOnlyChild(visualEl, "Canvas");
			XmlElement pathEl = GetOnlyChild(canvasEl, "Path");
			if (pathEl != null)
				Geo = GetPath(pathEl);
		}
	}
}
