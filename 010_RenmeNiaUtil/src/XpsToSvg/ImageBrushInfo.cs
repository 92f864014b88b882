/*
 * Holds an image brush's source, viewbox and viewport as read from XML. Once SetImageSize has
 * decoded the base64 image, it also holds the pixel size and the scale that stretches the image to
 * the viewport. Before that call every size and scale is zero, so Attributes would yield a zero
 * width and height and a zero patternTransform matrix.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Xml;

namespace RenmeNia.Util.XpsToSvg
{
	internal class ImageBrushInfo : BrushInfo
	{
		internal string ImageSource { get; }
		internal Rect Viewbox { get; }
		internal Rect Viewport { get; }
		private int _imageWidth;
		private int _imageHeight;
		private double _scaleX;
		private double _scaleY;
		internal ImageBrushInfo(XmlElement brushEl) : base(brushEl)
		{
			ImageSource = brushEl.GetAttribute("ImageSource");
			Viewbox = GetRectAttribute(brushEl, "Viewbox");
			Viewport = GetRectAttribute(brushEl, "Viewport");
		}
		internal void SetImageSize(string base64String)
		{

			Image image = Image.FromStream(new MemoryStream(Convert.FromBase64String(base64String)));
			this._imageWidth = image.Width;
			this._imageHeight = image.Height;
			// The viewport size is rounded before dividing: a 99.6 wide viewport over a 50 pixel
			// image gives 100 / 50 = 2.
			_scaleX = Math.Round(Viewport.Width) / _imageWidth;
			_scaleY = Math.Round(Viewport.Height) / _imageHeight;
		}
		internal string Attributes
		{
			get
			{
				return $"{ImageSizeAttributes} {PatternTransformAttribute}";
			}
		}
		internal string ImageSizeAttributes
		{
			get
			{
				return $"width=\"{_imageWidth}\" height=\"{_imageHeight}\"";
			}
		}
		internal string PatternTransformAttribute
		{
			get
			{
				// No patternTransform is written when both scales are exactly 1.
				return IsUnscaled ? "" : ("patternTransform=\"matrix(" + GfxElement.GetDouble(_scaleX, 8) + ",0,0," + GfxElement.GetDouble(_scaleY, 8) + ",0,0)\"");
			}
		}

		internal bool IsUnscaled
		{
			get
			{
				return _scaleX == 1 && _scaleY == 1;
			}
		}

	}
}
