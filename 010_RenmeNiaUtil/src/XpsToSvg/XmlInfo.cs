using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml;

namespace RenmeNia.Util.XpsToSvg
{
	/// <summary>
	/// Base class for parsing XmlAttributes
	/// </summary>
	internal class XmlInfo
	{
		protected XmlElement Element { get; }

		public XmlInfo(XmlElement el)
		{
			Element = el;
		}
		/// <summary>
		/// Gets a Rect from the comma separated X,Y,Width,Height value of an attribute
		/// </summary>
		protected Rect GetRectAttribute(XmlElement el, string key)
		{
			// split the attribute at , and translate the values to Rect format
			string[] split = el.GetAttribute(key).Split(',');
			return new Rect(double.Parse(split[0], CultureInfo.InvariantCulture), double.Parse(split[1], CultureInfo.InvariantCulture), double.Parse(split[2], CultureInfo.InvariantCulture), double.Parse(split[3], CultureInfo.InvariantCulture));
		}
		/// <summary>
		/// Gets a color from an attribute having the color (#ABCDEF formats to Color)
		/// </summary>
		protected Color? GetColorAttribute(XmlElement el, string key)
		{
			// do not return a value if there is a xml resource reference
			string attr = el.GetAttribute(key);
			if (XpsXmlParser.IsResourceRef(attr))
				return null;
			// dont return a value if the string is blank. This is required to correct morphology issues observed during conversion.
			if (string.IsNullOrEmpty(attr))
				return null;
			// return a color value from the attribute
			return (Color)ColorConverter.ConvertFromString(attr);
		}

		/// <summary>
		/// returns a double value from an attribute, double values are stored as string and convert
		/// is inconsistent in converting it from string
		/// </summary>
		protected double? GetDoubleAttribute(XmlElement el, string key)
		{
			// do not return a value if the string is blank. This is required to correct morphology issues observed during conversion.
			string attr = el.GetAttribute(key);
			if (string.IsNullOrEmpty(attr))
				return null;
			// double values are stored as string and convert is inconsistent in converting it from string.
			return double.Parse(attr, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// returns integer value from an attribute. It also uses the GetDoubleAttribute to achieve better parsing
		/// </summary>
		protected int? GetIntAttribute(XmlElement el, string key)
		{
			try
			{
				var attr = el.GetAttribute(key);
				if (string.IsNullOrEmpty(attr))
					return null;
				return int.Parse(attr);
			}
			catch
			{
				var attr = GetDoubleAttribute(el, key);
				if (attr != null)
					return (int)Convert.ToInt32(attr);
				else
					return null;
			}
		}
		/// <summary>
		/// gets a matrix tranform from an attribute
		/// </summary>
		protected MatrixTransform GetMatrixTransformAttribute(XmlElement el, string key)
		{
			// do not return a value if the string is blank. This is required to correct morphology issues observed during conversion.
			var attr = el.GetAttribute(key);
			if (string.IsNullOrEmpty(attr))
				return null;
			return Transform.Parse(attr) as MatrixTransform;
		}

		/// <summary>
		/// gets a geometry from an attribute. The attribute is stored as string and we are parsing it from the string
		/// </summary>
		protected Geometry GetGeometryAttribute(XmlElement el, string key)
		{
			// do not return a value if the string is blank. This is required to correct morphology issues observed during conversion.
			var attr = el.GetAttribute(key);
			if (string.IsNullOrEmpty(attr))
				return null;
			return Geometry.Parse(attr);
		}
		/// <summary>
		/// returns an only child from an element if it has a single child matching the given name
		/// </summary>
		protected XmlElement GetOnlyChild(XmlElement el, string childName)
		{
			if (el == null)
				return null;
			if (el.ChildNodes.Count == 1)
			{
				XmlElement child = el.FirstChild as XmlElement;
				if (child != null && child.Name == childName)
					return child;
			}
			return null;
		}
		/// <summary>
		/// returns a path from the element with properties set from it.
		/// </summary>
		protected Path GetPath(XmlElement el)
		{
			//Create a new path object and set its properties from the attributes provided in the element
			Path p = new Path();

			var matrix = GetMatrixTransformAttribute(el, "RenderTransform");
			if (matrix != null)
				p.RenderTransform = matrix as Transform;

			Color? strokeColor = GetColorAttribute(el, "Stroke");
			if (strokeColor != null)
				p.Stroke = new SolidColorBrush((Color)strokeColor);

			double? strokeThickness = GetDoubleAttribute(el, "StrokeThickness");
			if (strokeThickness != null)
				p.StrokeThickness = (double)strokeThickness;

			int? miterLimits = GetIntAttribute(el, "StrokeMiterLimits");
			if (miterLimits != null)
				p.StrokeMiterLimit = (double)miterLimits;

			string dashCap = el.GetAttribute("StrokeDashCap");

			if (dashCap == "Round")
				p.StrokeDashCap = PenLineCap.Round;
			else if (dashCap == "Triangle")
				p.StrokeDashCap = PenLineCap.Triangle;
			else if (dashCap == "Flat")
				p.StrokeDashCap = PenLineCap.Flat;
			else if (dashCap == "Square")
				p.StrokeDashCap = PenLineCap.Square;


			double? dashOffset = GetDoubleAttribute(el, "StrokeDashOffset");
			if (dashOffset != null)
				p.StrokeDashOffset = (double)dashOffset;
			string dashAray = el.GetAttribute("StrokeDashArray");

			if (!string.IsNullOrEmpty(dashAray))
			{
				string[] dashes = dashAray.Split(' ');
				DoubleCollection doubleCollectionDash = new DoubleCollection();
				foreach (string dash in dashes)
				{
					doubleCollectionDash.Add(double.Parse(dash, CultureInfo.InvariantCulture));
				}
				p.StrokeDashArray = doubleCollectionDash;
			}


			Color? fill = GetColorAttribute(el, "Fill");
			if (fill != null)
				p.Fill = new SolidColorBrush((Color)fill);

			double? opacity = GetDoubleAttribute(el, "Opacity");
			if (opacity != null)
				p.Opacity = (double)opacity;

			Geometry geo = GetGeometryAttribute(el, "Data");

			if (geo != null)
				p.Data = geo;
			else
			{
				XmlElement dataEl = GetOnlyChild(el, "Path.Data");
				XmlElement pathGEl = GetOnlyChild(dataEl, "PathGeometry");
				XmlElement pathFEl = GetOnlyChild(pathGEl, "PathFigure");

				if (pathFEl != null)
				{
					PathFigure pf = new PathFigure();
					string startPoint = pathFEl.GetAttribute("StartPoint");
					if (startPoint != null)
					{
						pf.StartPoint = Point.Parse(startPoint);
					}
					pf.IsClosed = pathFEl.GetAttribute("IsClosed") == "true";
					foreach (var child in pathFEl.ChildNodes)
					{
						XmlElement childEl = child as XmlElement;
						if (childEl != null)
						{
							// Points are separated by spaces, with X and Y joined by a comma
							// inside each point.
							var points = childEl.GetAttribute("Points").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
							PointCollection pc = new PointCollection();
							foreach (var point in points)
							{
								Point pt = Point.Parse(point);
								pc.Add(pt);
							}
							if (childEl.Name == "PolyBezierSegment")
							{
								PolyBezierSegment pbs = new PolyBezierSegment
								{
									Points = pc
								};
								pf.Segments.Add(pbs);
							}
							if (childEl.Name == "PolyLineSegment")
							{
								PolyLineSegment pls = new PolyLineSegment
								{
									Points = pc
								};
								pf.Segments.Add(pls);
							}
						}
					}
					// The figure is written out and parsed again to get a frozen geometry from the
					// same invariant text form.
					Geometry geometry = Geometry.Parse(pf.ToString(CultureInfo.InvariantCulture));
					p.Data = geometry;
				}
			}

			Geometry clip = GetGeometryAttribute(el, "Clip");
			if (clip != null)
				p.Clip = clip;
			return p;
		}
	}
}
