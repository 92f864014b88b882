using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Printing;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using RenmeNia.Util.RegistryManager;

namespace RenmeNia.Util.XpsToSvg
{
	/// <summary>
	/// A page is the root container: it owns the extracted fonts and the images for the whole
	/// conversion and writes the final SVG document.
	/// </summary>
	internal class GfxPage : GfxContainer
	{
		internal readonly Dictionary<string, GfxFont> _fonts;
		private readonly Dictionary<string, string> _images;

		private string _inoTmpDir = null;
		internal GfxPage(Xps2SvgConverter cv, XmlRootInfo rootInfo, IEnumerable<XpsFont> fonts, IEnumerable<XpsImage> images) : base(cv,null, null)
		{
			_fonts = LoadFonts(fonts);
			_images = LoadImages(images);
		}

		/// <summary>
		/// Created lazily and cached, so every font folder and the later delete all use the same
		/// timestamped directory; the timestamp has millisecond resolution.
		/// </summary>
		private string InoTmpDir
		{
			get
			{
				// Read the value from registry if it is not read yet
				if (_inoTmpDir == null)
				{
					_inoTmpDir = System.IO.Path.Combine(System.IO.Path.GetFullPath(RegistryManager.RegistryManager.INOTMP), "SvgGeneration", "InoSVG" + DateTime.Now.ToString("yyyyMMddHHmmssfff"));
					Directory.CreateDirectory(_inoTmpDir);
				}

				return _inoTmpDir;
			}
		}

		/// <summary>
		/// Fonts are keyed by GfxFont.ID; two fonts with the same ID make Dictionary.Add throw.
		/// Folders are numbered from 1 in enumeration order, e.g. the second font goes to
		/// "2/2.ttf".
		/// </summary>
		private Dictionary<string, GfxFont> LoadFonts(IEnumerable<XpsFont> xpsFonts)
		{
			Dictionary<string, GfxFont> ret = new Dictionary<string, GfxFont>();
			int i = 1;
			//We are making unique font folders because the files cannot be overwritten during our current run. 
			foreach (XpsFont xFont in xpsFonts)
			{
				string fontdir = System.IO.Path.Combine(InoTmpDir,i.ToString());
				Directory.CreateDirectory(fontdir);
				string fontpath = System.IO.Path.Combine(fontdir, i.ToString() + ".ttf");
				i++;
				GfxFont f = new GfxFont(fontpath, xFont);
				ret.Add(f.ID, f);

			}
			return ret;
		}

		/// <summary>
		/// Fonts are freed first so their files can be released before the directory delete is
		/// attempted.
		/// </summary>
		internal void Free()
		{
			foreach(GfxFont font in _fonts.Values)
			{
				font.Free();
			}
			// Create a timer which calls the event handler to wait for all the attempts to delete the files and the directory
			DispatcherTimer deleteTimer = new DispatcherTimer();
			deleteTimer.Tick += TempDirDeleteTimer;
			deleteTimer.Interval = TimeSpan.FromSeconds(1);
			deleteTimer.Start();
		}

		/// <summary>
		/// The timer is disabled before the attempt so a slow delete cannot re-enter; on failure it
		/// is re-enabled and retries every second until the delete succeeds.
		/// </summary>
		private void TempDirDeleteTimer(Object sender, EventArgs e)
		{
			DispatcherTimer source = (DispatcherTimer)sender;
			source.IsEnabled = false;
			try
			{
				Directory.Delete(InoTmpDir, true);
			}
			catch
			{
				source.IsEnabled = true;  //Continue trying to delete the temp dir while it's unlocked
			}
		}

		/// <summary>
		/// Images are held as base64 text keyed by their package URI; a duplicate URI makes Add
		/// throw.
		/// </summary>
		private Dictionary<string, string> LoadImages(IEnumerable<XpsImage> xpsImages)
		{
			Dictionary<string, string> ret = new Dictionary<string, string>();
			foreach (XpsImage xImage in xpsImages)
			{
				using (Stream imgStream = xImage.GetStream())
				{
					// A single Read may return fewer bytes than asked for, so reads repeat until
					// the buffer is full; lengths above int.MaxValue do not fit the array.
					byte[] bytes = new byte[imgStream.Length];
					int read = 0, n;
					while (read < bytes.Length && (n = imgStream.Read(bytes, read, bytes.Length - read)) > 0)
						read += n;
					string dataString = Convert.ToBase64String(bytes);
					ret.Add(xImage.Uri.ToString(), dataString);
				}
			}
			return ret;
		}

		/// <summary>
		/// Matches by substring, so a reference that contains the package URI (for example with a
		/// prefix) still resolves; the first matching key in dictionary order wins.
		/// </summary>
		internal string GetImage(string id)
		{
			if (id == null)
				return null;
			foreach(string uri in _images.Keys)
			{
				if (id.Contains(uri))
					return _images[uri];
			}
			
			return null;
		}
		/// <summary>
		/// Optimizes the XPS elements of the page
		/// </summary>
		internal override void Optimize()
		{
			foreach (GfxElement el in this.Children)
			{
				//Optimize should be called once on every element so that all redundant information is removed.
				el.Optimize();
			}
		}

		internal override GfxCanvas GetProcessContainer()
		{
			foreach (GfxElement child in Children)
			{
				GfxCanvas container = child.GetProcessContainer();
				if (container != null)
					return container;
			}
			return null;
		}
		internal override void GetProcesses(GfxCanvas cv, List<GfxCanvas> ret)
		{
			foreach (GfxElement child in Children)
			{
				child.GetProcesses(cv, ret);
			}
		}

		/// <summary>
		/// Non-process, non-filled-frame children are taken out first so MoveProcess runs against a
		/// container holding only processes and frames; they are re-added afterwards, ending up
		/// after the moved processes in child order.
		/// </summary>
		internal void MoveProcesses(GfxCanvas container, List<GfxCanvas> processes)
		{
			//move all children of the container that are not processes into a temp list
			List<GfxElement> tempChildren = new List<GfxElement>();
			foreach (GfxElement child in container.Children)
			{
				if (!child.IsProcess && !child.IsFilledFrame)
					tempChildren.Add(child);
			}
			//remove these children so the processes do not overlap with them
			foreach (GfxElement tc in tempChildren)
			{
				container.Children.Remove(tc);
			}
			//move the process so they are translated to their parent process container
			foreach (GfxCanvas process in processes)
			{
				process.MoveProcess(container);
			}
			//add back the removed children
			foreach (GfxElement child in tempChildren)
			{
				container.Children.Add(child);
			}
		}
		/// <summary>
		/// Check if the given Canvas is a shapegroup
		/// </summary>
		private bool IsShapeGroup(GfxContainer root)
		{
			GfxCanvas cv = root as GfxCanvas;
			//Check if the item is a canvas, if its just a translation and has no opacity
			if (cv == null || !cv.IsTranslation || cv.CanvasOpacity < 1)
				return false;
			foreach (var child in cv.Children)
			{
				GfxPath p = child as GfxPath;
				//Check if the item is a path and not an Image
				if (p == null || p is GfxImage)
					return false;
			}
			//If it has passed above checks, the item is a shape group
			return true;
		}
		/// <summary>
		/// Recursively find all shape groups
		/// </summary>
		internal void GetShapeGroups(GfxContainer root, List<GfxCanvas> ret)
		{
			if (IsShapeGroup(root))
			{
				ret.Add((GfxCanvas)root);
			}

			foreach (GfxElement child in root.Children)
			{
				GfxCanvas childCv = child as GfxCanvas;
				if (childCv != null)
				{
					GetShapeGroups(childCv, ret);
				}
			}

		}
		/// <summary>
		/// Remove all shape groups defined in the list and move the children
		/// </summary>

		internal void ResolveShapeGroups()
		{
			List<GfxCanvas> shapeGroups = new List<GfxCanvas>();

			GetShapeGroups(this, shapeGroups);
			//Move all the children in a shape group to the parent group level and remove the shape group itself
			foreach(GfxCanvas shapeGroup in shapeGroups)
			{
				GfxContainer Parent = shapeGroup.Parent;
				int index = Parent.Children.IndexOf(shapeGroup);
				Matrix m = shapeGroup.TransformationMatrix;
				foreach (GfxElement element in shapeGroup.Children)
				{
					element.TranslateTransformation(m.OffsetX, m.OffsetY);
					Parent.Children.Insert(index++, element);
					element.Parent = Parent;
				}
				Parent.Children.Remove(shapeGroup);
			}
			
		}
		/// <summary>
		///Generate a SVG
		/// </summary>
		internal void Generate(StringBuilder sb, double width, double height)
		{
			GenerateHeader(sb, width, height);
			GenerateDefs(sb);
			foreach (var child in Children)
				child.Generate(sb);
			sb.AppendLine("</svg>");
		}
		/// <summary>
		/// Generate the header required for SVG
		/// </summary>
		private void GenerateHeader(StringBuilder sb, double width, double height)
		{
			sb.AppendLine(@"<?xml version=""1.0"" encoding=""UTF-8""?>");
			
			// The pt size and the viewBox use the same scaled numbers, so one user unit maps to
			// one point.
			sb.AppendLine($"<svg xmlns=\"http://www.w3.org/2000/svg\" xmlns:xlink=\"http://www.w3.org/1999/xlink\" width=\"{GetDouble(width * SCALE)}pt\" height=\"{GetDouble(height * SCALE)}pt\" viewBox=\"0 0 {GetDouble(width * SCALE)} {GetDouble(height * SCALE)}\" version=\"1.1\">");
		}
		/// <summary>
		/// Generate a defination section required in SVG for certain fills
		/// </summary>
		private void GenerateDefs(StringBuilder sb)
		{
			List<GfxPattern> patterns = new List<GfxPattern>();
			foreach (GfxElement child in Children)
				child.CollectPatterns(patterns);
			if (patterns.Count == 0)
				return;
			BrushInfoList imagePatterns= new BrushInfoList();
			sb.AppendLine("<defs>");
			foreach (GfxPattern p in patterns)
			{
				
				GfxImagePattern im = p as GfxImagePattern;
				if (im != null)
				{
					ImageBrushInfo info = im.BrushInfo;
					if (info != null)
					{
						if (imagePatterns.Contains(info.Key))
						{
							p.Index = imagePatterns.IndexOf(info.Key);
						}
						else
						{
							imagePatterns.Add(info);
							p.Index = imagePatterns.IndexOf(info.Key);
							p.Generate(sb);
						}
					}
				}
				else
				{
					GfxImageClip cl = p as GfxImageClip;
					if (cl != null)
						cl.Generate(sb);
				}
			}
			sb.AppendLine("</defs>");
		}

	}
}
