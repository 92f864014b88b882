using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using RenmeNia.Nls;
using RenmeNia.Util.Document;

namespace RenmeNia.Windows.Controls.RichText
{
	/// <summary>
	/// Image links: a hyperlink to an attachment whose "width" parameter is the shown width (0 for
	/// the source size, -1 for a link shown as text). The picture sits in a Grid inside an
	/// InlineUIContainer, the only inline of the link.
	/// </summary>
	public static class HyperlinkImageExtensions
	{
		private const string PARAM_WIDTH = "width";

		public static InlineUIContainer CreateContainer(Image image, string tag, int width, int height)
		{
			var grid = new Grid { Width = width, Height = height, Tag = tag };
			grid.Children.Add(image);
			return new InlineUIContainer(grid);
		}

		/// <summary>
		/// Width of the picture itself, in device-independent units; 0 without a picture.
		/// </summary>
		public static int GetSourceWidth(this Image image)
		{
			return image.Source == null ? 0 : (int)Math.Round(image.Source.Width);
		}

		public static int GetSourceHeight(this Image image)
		{
			return image.Source == null ? 0 : (int)Math.Round(image.Source.Height);
		}

		/// <summary>
		/// Height that keeps the picture's proportions at the given width.
		/// </summary>
		public static int GetHeight(this Image image, int width)
		{
			int sourceWidth = image.GetSourceWidth();
			return sourceWidth <= 0 ? 0 : (int)Math.Round((double)width * image.GetSourceHeight() / sourceWidth);
		}

		/// <summary>
		/// Shows the picture and its grid at the width, keeping the proportions.
		/// </summary>
		public static void SetSize(this Image image, int width)
		{
			int height = image.GetHeight(width);
			image.Width = width;
			image.Height = height;
			if (image.Parent is Grid grid)
			{
				grid.Width = width;
				grid.Height = height;
			}
		}

		/// <summary>
		/// The image link that shows the picture, or null.
		/// </summary>
		public static Hyperlink GetHyperlink(this Image image)
		{
			DependencyObject current = image;
			while (current != null && !(current is Hyperlink))
				current = LogicalTreeHelper.GetParent(current);
			return current as Hyperlink;
		}

		/// <summary>
		/// The grid that holds the picture of an image link, or null when the link shows text.
		/// </summary>
		public static Grid GetImageGrid(this Hyperlink hlink)
		{
			return (hlink.Inlines.FirstInline as InlineUIContainer)?.Child as Grid;
		}

		public static Image GetImage(this Hyperlink hlink)
		{
			return hlink.GetImageGrid()?.Children.OfType<Image>().FirstOrDefault();
		}

		/// <summary>
		/// Puts a new hyperlink with the same content in place of this one, its address carrying the
		/// width (-1: shown as text); returns the new link.
		/// </summary>
		public static Hyperlink Recreate(this Hyperlink hlink, int width)
		{
			var newLink = new Hyperlink();
			while (hlink.Inlines.FirstInline != null)
			{
				Inline inline = hlink.Inlines.FirstInline;
				hlink.Inlines.Remove(inline);
				newLink.Inlines.Add(inline);
			}
			hlink.SiblingInlines.InsertAfter(hlink, newLink);
			hlink.SiblingInlines.Remove(hlink);
			newLink.SetAttributes(WithWidth(hlink, width));
			newLink.InstallClickAction();
			return newLink;
		}

		/// <summary>
		/// Shows an image link whose picture cannot be loaded as text saying so.
		/// </summary>
		public static void ReplaceInvalidImage(this Hyperlink hlink)
		{
			hlink.Inlines.Clear();
			hlink.Inlines.Add(new Run(NlsErr.NoValidImageData));
			hlink.ClearValue(Inline.TextDecorationsProperty);
			hlink.SetAttributes(WithWidth(hlink, -1));
		}

		private static string WithWidth(Hyperlink hlink, int width)
		{
			var url = hlink.GetInternInnoUrl();
			if (url == null)
				return hlink.GetHyperlinkUri();
			url.AddParameter(PARAM_WIDTH, width.ToString(CultureInfo.InvariantCulture));
			return url.ToString();
		}
	}

	/// <summary>
	/// Address changes of hyperlinks made in the editor.
	/// </summary>
	public static class HyperlinkEditExtensions
	{
		/// <summary>
		/// Sets the address and shows it as tool tip.
		/// </summary>
		public static void SetAttributes(this Hyperlink hlink, string url)
		{
			hlink.SetHyperlinkUri(url);
			hlink.UpdateAttributes(false);
		}

		public static void SetAttributes(this Hyperlink hlink, Uri url)
		{
			hlink.SetAttributes(url?.OriginalString);
		}

		/// <summary>
		/// Replaces the address with the one entered in the edit dialog.
		/// </summary>
		public static void ReplaceNavigateUri(this Hyperlink hlink, string url)
		{
			hlink.SetAttributes(url);
		}
	}
}
