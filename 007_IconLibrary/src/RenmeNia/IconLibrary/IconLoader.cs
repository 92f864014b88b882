/*
 * Loads icons and bitmaps for WPF by name, looking first in resources embedded in this assembly
 * and then in file-system folders registered as search roots. Name lookups cache their result,
 * including misses as null, in per-kind dictionaries keyed by the lower-cased name without
 * extension and guarded by one static lock. SetIconDirectories fills the search roots at startup:
 * it may first copy icon folders into a deployment folder, then adds that folder, the INOICON list
 * and the icons folder under INODIR. Adding or clearing a root empties all caches so earlier
 * misses are retried. The overlay methods stack status overlays on a base icon into frozen
 * DrawingImages.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;
using RenmeNia.Core.Logging;
using RenmeNia.Core.Registry;
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Util.InternalDebug;
using RenmeNia.Util.RegistryManager;

namespace RenmeNia.IconLibrary
{
	/// <summary>
	/// Singleton Klasse zum Laden von Icons (resp. Images). Unterstützte Bildformate: PNG, BMP, XAML (UserControl), Overlays: PNG
	/// </summary>
	/// <remarks>
	/// Kann mit den Environment-Variablen <see cref="RegistryEntry.INOICON"/> (semicolon separierte Liste) und <see cref="RegistryEntry.INODIR"/> erweitert werden.
	/// Die entsprechenden Icon-Pfade werden in die Pfad-Suche aufgenommen.
	/// Die Suche erfolgt in den bekannten Pfaden rescursiv (Kind-Ordner werden nicht berücksichtigt).
	/// </remarks>
	public class IconLoader
	{
		/// <summary>
		/// Lazy&lt;T&gt; defaults to thread-safe initialization, so only one instance is created
		/// even if several threads read Instance first.
		/// </summary>
		private static readonly Lazy<IconLoader> LazyInstance = new Lazy<IconLoader>(() => new IconLoader());
		public static IconLoader Instance => LazyInstance.Value;

		/// <summary>
		/// Assembly containing this class; its manifest resources are searched before any
		/// file-system root.
		/// </summary>
		private readonly Assembly _iconAssembly;

		/// <summary>
		/// A null value records a miss, so later calls for that name skip the search until
		/// CacheClear runs.
		/// </summary>
		private Dictionary<string, BitmapImage> _smallIcons;
		private Dictionary<string, BitmapImage> _largeIcons;
		private Dictionary<string, ControlTemplate> _xamlIcons;
		private Dictionary<string, BitmapImage> _bitmaps;

		/// <summary>
		/// Overlay bitmaps are keyed by overlay name; composed overlay images by a key built from
		/// the base bitmap's hash code plus the overlay names, see GetOverlayImage.
		/// </summary>
		private Dictionary<string, BitmapImage> _overlayBitmaps;
		private Dictionary<string, ImageSource> _overlayImages;

		/// <summary>
		/// Embedded icons sit below BASE_NAME in one subfolder per kind, while plain bitmaps sit
		/// directly below BITMAP_FOLDER.
		/// </summary>
		private const string BASE_NAME = "RenmeNia.IconLibrary.icons";
		private const string BITMAP_FOLDER = "RenmeNia.IconLibrary.bitmaps";

		/// <summary>
		/// For PNG files DEFAULT and LARGE become the folders png_default and png_large; XAML is
		/// both folder name and extension.
		/// </summary>
		private const string DEFAULT = "default";
		private const string LARGE = "large";
		private const string XAML = "xaml";
		private const string PNG = "png";
		private const string BMP = "bmp";
		/// <summary>
		/// Event log source used when FindIconFile reports an error for a root.
		/// </summary>
		private const string EVENT_LOG_SOURCE = "Innovator Alerts";

		/// <summary>
		/// Roots in insertion order; FindIconFile tries them in this order, so the first root
		/// holding a matching file wins.
		/// </summary>
		private readonly List<string> _iconSearchPath;




		/// <summary>
		/// Private so only LazyInstance creates it; the root list starts empty, so until roots are
		/// added only embedded resources are found.
		/// </summary>
		private IconLoader()
		{
			_iconSearchPath = new List<string>();
			_iconAssembly = Assembly.GetExecutingAssembly();

			CacheInit();
		}

		/// <summary>
		/// A root already in the list (exact, case-sensitive match) is ignored; a missing folder
		/// throws with a localized message; a successful add clears all caches so names cached as
		/// missing are looked up again.
		/// </summary>
		public void AddIconPath(string searchPathRoot)
		{
			if (_iconSearchPath.Contains(searchPathRoot))
			{
				return;
			}
			if (!Directory.Exists(searchPathRoot))
			{
				Trace("AddIconPath(" + searchPathRoot + ") -> Verzeichnis existiert nicht");
				throw new Exception(NlsText.Get(NlsErr.EnvDirNotExists, searchPathRoot));
			}
			Trace("AddIconPath(" + searchPathRoot + ") -> ok");
			_iconSearchPath.Add(searchPathRoot);
			CacheClear();
		}

		/// <summary>
		/// Embedded resources stay available after this; only file lookups stop finding anything.
		/// </summary>
		public void ClearIconPaths()
		{
			_iconSearchPath.Clear();
			CacheClear();
		}

		/// <summary>
		/// Setzt die Icon-Pfade (nicht allgemeine Suchpfade).
		/// In diesen Pfaden erwartet der <see cref="IconLoader"/> Unterordner für die einzelnen Icontypen.
		/// Die Pfade werden aus der Environment-Variable <see cref="RegistryEntry.INOICON"/> gelesen.
		/// </summary>
		public static string SetIconDirectories(bool copyIcons)
		{
			// Errors are collected instead of stopping at the first one, so one bad entry does not
			// keep the others from being added; null is returned when nothing failed.
			var errSb = new StringBuilder();
			// Deployment runs first, so its destination becomes the first search root and takes
			// precedence over INOICON and INODIR entries.
			SetIconDeployment(copyIcons, errSb);
			var iconPaths = RegistryManager.GetValue(RegistryEntry.INOICON);
			if (!string.IsNullOrWhiteSpace(iconPaths))
			{
				// Each entry may hold %VAR% references, expanded before the folder check; a
				// failing entry adds its message under the INOICON heading and the loop continues.
				var paths = iconPaths.Split(';');
				foreach (var iPath in paths)
				{
					try
					{
						var uip = Environment.ExpandEnvironmentVariables(iPath);
						Instance.AddIconPath(uip);
					}
					catch (Exception ex)
					{
						errSb.AppendLine(NlsName.EnvVar + " 'INOICON':\n" + ex.Message);
					}
				}
			}

			try
			{
				// The icons folder below INODIR is tried last; if it is missing only its error is
				// recorded.
				var iconPath = Path.Combine(RegistryManager.INODIR, "icons");
				Instance.AddIconPath(iconPath);
			}
			catch (Exception ex)
			{
				errSb.AppendLine(ex.Message);
			}

			return errSb.Length > 0 ? errSb.ToString() : null;
		}

		/// <summary>
		/// Kopiert die Icons vom Pfad <see cref="RegistryEntry.ICON_LOCATION"/> nach <see cref="RegistryEntry.ICON_PATH"/>.
		/// </summary>
		private static void SetIconDeployment(bool copyIcons, StringBuilder errSb)
		{
			// Read even when copying is off, because the destination is still registered as a
			// search root at the end.
			var dstPath = RegistryManager.GetValue(RegistryEntry.ICON_PATH);

			//Icons kopieren
			if (copyIcons)
			{
				var srcPath = RegistryManager.GetValue(RegistryEntry.ICON_LOCATION);

				if (!string.IsNullOrEmpty(dstPath) && !Directory.Exists(dstPath))
				{
					//Wenn dstPath angegeben, aber nicht vorhanden --> Verzeichnis neu erzeugen.
					try
					{
						Directory.CreateDirectory(dstPath);
					}
					catch (Exception ex)
					{
						errSb.AppendLine(NlsName.EnvVar + " 'ICONS_PATH':\n" + ex.Message + "\n");
						// Without a destination folder the whole step is abandoned, including
						// registering the destination as a root.
						return;
					}
				}

				// fileCount sums what CopyDir returns and overallCount its out count; the trace
				// reports them as files copied out of total.
				int fileCount = 0, overallCount = 0;
				var invalidSrcPaths = new List<string>();
				//Icon-Ordner aus den Quellpfaden kopieren
				var srcPaths = srcPath.Split(';');
				var strSection = InternalTracer.Startup.StartSection("CopyIcons(" + srcPath + " -> " + dstPath + ")");
				try
				{
					foreach (var sPath in srcPaths)
					{
						if (!string.IsNullOrWhiteSpace(sPath))
						{
							// Missing sources are collected once each and reported together after
							// the loop rather than stopping the copy.
							if (!Directory.Exists(sPath))
							{
								if (!invalidSrcPaths.Contains(sPath))
									invalidSrcPaths.Add(sPath);
							}
							else if (!string.Equals(sPath, dstPath, StringComparison.InvariantCultureIgnoreCase))
							{
								// Reached only for an existing source that differs from the
								// destination ignoring case, so a folder is never copied onto
								// itself.
								fileCount += DirectoryHelper.CopyDir(sPath, dstPath, out var copiedCount, strSection);
								overallCount += copiedCount;
							}
						}
					}
				}
				catch (Exception ex)
				{
					// A copy failure records its message and returns, so the destination is not
					// registered as a root.
					errSb.AppendLine(string.Format(ex.Message));
					return;
				}
				if (invalidSrcPaths.Count > 0)
				{
					var msg = NlsName.EnvVar + " 'ICON_DEPLOYMENT_PATH':\n";
					foreach (var invalidSrcPath in invalidSrcPaths)
					{
						msg += string.Format(NlsErr.EnvDirNotExists, invalidSrcPath) + "\n";
					}
					errSb.AppendLine(msg);
				}

				strSection.Print($"{fileCount} of {overallCount} files copied");
				strSection.Close();
			}

			// Runs whether or not copying happened.
			if (!string.IsNullOrWhiteSpace(dstPath))
			{
				try
				{
					Instance.AddIconPath(dstPath);
				}
				catch (Exception ex)
				{
					errSb.AppendLine(NlsName.EnvVar + " 'ICON_PATH':\n" + ex.Message + "\n");
				}
			}
		}

		/// <summary>
		/// Das Icon mit dem Namen im Format PNG wird als BitmapImage zurückgegeben. 16x16.
		/// </summary>
		public BitmapImage GetSmallIcon(string name)
		{
			// Embedded png_default resource first, then per root the png_default folder for .png
			// and the default folder for .bmp.
			return GetCachedIcon(_smallIcons, DEFAULT, name, PNG, BMP);
		}

		/// <summary>
		/// Das Icon mit dem Namen im Format PNG wird als BitmapImage zurückgegeben. 32x32.
		/// </summary>
		public BitmapImage GetLargeIcon(string name)
		{
			// Same lookup with the large folders; small and large caches are separate, so one name
			// can resolve to different images in each.
			return GetCachedIcon(_largeIcons, LARGE, name, PNG, BMP);
		}

		/// <summary>
		/// Das Icon im XAML-Format (Xaml-User-Control) wird als ControlTemplate zurückgegeben
		/// </summary>
		public ControlTemplate GetXamlIcon(string name)
		{
			// Start tick for the duration written to the trace when parsing fails.
			var startTime = DateTime.Now.Ticks;
			name = RemoveExtensionAndToLower(name);
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}

			// A cached null means an earlier load failed or found nothing, so null is returned
			// without searching again.
			if (CacheGetValue(_xamlIcons, name, out ControlTemplate cachedIcon))
			{
				return cachedIcon;
			}
			var strResource = BASE_NAME + "." + XAML + "." + name + ".xaml";	//Working-Sample: RenmeNia.IconLibrary.icons.xaml.arrow_left.xaml
			// The embedded resource wins; otherwise the first root holding xaml/<name>.xaml is
			// used.
			var manifestStream = _iconAssembly.GetManifestResourceStream(strResource);
			try
			{
			if (manifestStream != null)
			{
				// XamlReader.Load returns an object; anything that is not a ControlTemplate
				// becomes null through the as cast.
				cachedIcon = XamlReader.Load(new XmlTextReader(manifestStream)) as ControlTemplate;
			}
			else
			{
				var fileInfo = FindIconFile(XAML, name, XAML);
				if (fileInfo != null)
				{
					// Files from search roots are parsed with DTD processing prohibited.
					cachedIcon = XamlReader.Load(new XmlTextReader(new StreamReader(fileInfo.FullName)) { DtdProcessing = DtdProcessing.Prohibit }) as ControlTemplate;
				}
			}
				// Builds the template's content once, so a XamlParseException raised while
				// building it is handled by the catch below rather than by the caller.
				cachedIcon?.LoadContent();
			}
			catch (XamlParseException ex)
			{
				// Only XamlParseException is caught; the name is then cached as null and not
				// retried until the cache is cleared, while any other exception propagates and
				// caches nothing.
				Trace(startTime, "GetXamlIcon(" + strResource + ") -> " + ex.Message, true);
				cachedIcon = null;
			}
			// Stored even when null.
			CacheAdd(_xamlIcons, name, cachedIcon);
			return cachedIcon;
		}

		/// <summary>
		/// Das Icon mit dem Namen im Format <paramref name="subDir"/> wird als BitmapImage zurückgegeben.
		/// Kommt aus der eingebetteten Ressource oder aus den registrierten Suchpfaden.
		/// </summary>
		private BitmapImage GetCachedIcon(IDictionary<string, BitmapImage> cache, string subDir, string name, params string[] extensions)
		{
			//Umwandlung in ToLower
			name = RemoveExtensionAndToLower(name);
			// Null input, or a name that is empty after removing the extension such as ".png",
			// returns null and is not cached.
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}

			if (CacheGetValue(cache, name, out var cachedIcon))
			{
				// Stream-backed images share one stream across callers; it is rewound before
				// handing the image out again so readers of StreamSource start at the beginning.
				if (cachedIcon?.StreamSource != null) cachedIcon.StreamSource.Position = 0;
				return cachedIcon;
			}
			// Misses are cached as null too; because CacheAdd keeps the first entry, two threads
			// loading the same name at once each return their own image but only the first one is
			// stored.
			cachedIcon = GetIcon(subDir, name, extensions);
			CacheAdd(cache, name, cachedIcon);
			return cachedIcon;
		}

		/// <summary>
		/// Das Icon mit dem Namen <paramref name="name"/> wird als BitmapImage zurückgegeben.
		/// </summary>
		private BitmapImage GetIcon(string subDir, string name, params string[] extensions)
		{
			// Embedded icons are always PNG whatever extensions are asked for; the extension list
			// applies only to the file-system search.
			var strResource = BASE_NAME + "." + PNG + "_" + subDir + "." + name + "." + PNG;	//Working-Sample: RenmeNia.IconLibrary.icons.png_default.abacus.png
			var manifestStream = _iconAssembly.GetManifestResourceStream(strResource);
			if (manifestStream != null)
			{
				// The manifest stream stays attached as the image's StreamSource, which is why
				// cached images rewind it.
				return GetBitmap(manifestStream);
			}

			//In allen Pfaden suchen
			var fileInfo = FindIconFile(subDir, name, extensions);
			if (fileInfo != null)
			{
				// File-based images are read completely during creation, see GetBitmap(Uri).
				return GetBitmap(new Uri(fileInfo.FullName));
			}

			return null;
		}

		/// <summary>
		/// Sucht die Datei in den registrierten Pfaden (File-System) --> returns FileInfo
		/// </summary>
		public FileInfo FindIconFile(string subDir, string name, params string[] extensions)
		{
			// With no roots it returns null without tracing a miss.
			if (_iconSearchPath.Count == 0)
			{
				return null;
			}

			var startTime = DateTime.Now.Ticks;

			//In allen Pfaden suchen
			foreach (var basePath in _iconSearchPath)
			{
				try
				{
					// Extensions are tried in the given order within one root before moving to the
					// next root; e.g. name "abc", subDir "default", extensions png then bmp checks
					// <root>/png_default/abc.png, then <root>/default/abc.bmp.
					foreach (var ext in extensions)
					{
						var dirPath = Path.Combine(basePath, subDir);
						// The extension is compared after lower-casing, so "PNG" also maps to the
						// png_ folder.
						if (ext.ToLower().Equals(PNG))
						{
							dirPath = Path.Combine(basePath, "png_" + subDir);
						}
						var fName = name + "." + ext;
						var fileInfo = new FileInfo(Path.Combine(dirPath, fName));
						if (fileInfo.Exists)
						{
							Trace(startTime, fName + " -> von '" + dirPath + "' geladen");
							return fileInfo;
						}
					}
				}
				catch (Exception ex)
				{
					// A failure in one root is traced and written to the event log, then the next
					// root is tried.
					var s = "IconLoader Error - Name '" + name + "', Directory '" + basePath + "' -> " + ex.Message;
					Trace(startTime, s, true);
					EventLog.WriteEntry(EVENT_LOG_SOURCE, s, EventLogEntryType.Error);
				}
			}

			// Reached only when no root holds the file; traced with stack.
			Trace(startTime, "Icon '" + name + "' im Format '" + subDir + " " + string.Join(",", extensions) + "' nicht im Pfad " + string.Join(",", _iconSearchPath) + " gefunden!", true);
			return null;
		}

		/// <summary>
		/// Called only from the constructor; CacheClear relies on these dictionaries already
		/// existing.
		/// </summary>
		private void CacheInit()
		{
			lock (CacheLock)
			{
				_smallIcons = new Dictionary<string, BitmapImage>();
				_largeIcons = new Dictionary<string, BitmapImage>();
				_xamlIcons = new Dictionary<string, ControlTemplate>();
				_bitmaps = new Dictionary<string, BitmapImage>();
				_overlayBitmaps = new Dictionary<string, BitmapImage>();
				_overlayImages = new Dictionary<string, ImageSource>();
			}
		}

		/// <summary>
		/// Clears all six caches together under the lock, forcing every name to be looked up again.
		/// </summary>
		public void CacheClear()
		{
			lock (CacheLock)
			{
				_smallIcons.Clear();
				_largeIcons.Clear();
				_xamlIcons.Clear();
				_bitmaps.Clear();
				_overlayBitmaps.Clear();
				_overlayImages.Clear();
			}
		}

		/// <summary>
		/// First writer wins: an existing entry, even a null one, is never replaced, so a cached
		/// miss persists until CacheClear.
		/// </summary>
		private static void CacheAdd(IDictionary<string, BitmapImage> iconCache, string name, BitmapImage bim)
		{
			lock (CacheLock)
			{
				if (!iconCache.ContainsKey(name))
				{
					iconCache.Add(name, bim);
				}
			}
		}

		/// <summary>
		/// Same first-writer-wins rule for composed overlay images.
		/// </summary>
		private static void CacheAdd(IDictionary<string, ImageSource> iconCache, string name, ImageSource image)
		{
			lock (CacheLock)
			{
				if (!iconCache.ContainsKey(name))
				{
					iconCache.Add(name, image);
				}
			}
		}

		/// <summary>
		/// Same first-writer-wins rule for XAML templates.
		/// </summary>
		private static void CacheAdd(IDictionary<string, ControlTemplate> iconCache, string name, ControlTemplate tpl)
		{
			lock (CacheLock)
			{
				if (!iconCache.ContainsKey(name))
				{
					iconCache.Add(name, tpl);
				}
			}
		}

		/// <summary>
		/// Reads take the same lock as writes, since a Dictionary may be read only while no other
		/// thread writes to it.
		/// </summary>
		private static bool CacheGetValue(IDictionary<string, BitmapImage> iconCache, string name, out BitmapImage bim)
		{
			lock (CacheLock)
			{
				return iconCache.TryGetValue(name, out bim);
			}
		}

		private static bool CacheGetValue(IDictionary<string, ImageSource> iconCache, string name, out ImageSource image)
		{
			lock (CacheLock)
			{
				return iconCache.TryGetValue(name, out image);
			}
		}

		private static bool CacheGetValue(IDictionary<string, ControlTemplate> iconCache, string name, out ControlTemplate tpl)
		{
			lock (CacheLock)
			{
				return iconCache.TryGetValue(name, out tpl);
			}
		}



		/// <summary>
		/// Kopiert die PNG-Datei, aus der, im Image mit <paramref name="fileName"/> benannten, Ressource an den Ort <paramref name="dest"/>.
		/// Wenn kein Bild mit dem Namen existiert wird ein Fehler geworfen.
		/// </summary>
		public void ExportPngImage(string fileName, string dest)
		{
			// Uses the small-icon lookup, so fileName may carry an extension and any case; a name
			// found nowhere throws.
			var bi = GetSmallIcon(fileName);

			if (bi == null)
			{
				throw new Exception("ImageNotFound");
			}

			// Three sources in order: an embedded stream is copied byte for byte, a file-backed
			// image is copied as a file, anything else is re-encoded as PNG.
			if (bi.StreamSource != null)
			{
				using (var fs = File.OpenWrite(dest))
				{
					// The shared stream is rewound first because other readers may have left it at
					// the end.
					bi.StreamSource.Position = 0;
					bi.StreamSource.CopyTo(fs);
					fs.Close();
				}
			}
			else
			{
				if (bi.UriSource != null && !string.IsNullOrEmpty(bi.UriSource.LocalPath))
				{
					// File.Copy without the overwrite flag throws if dest already exists.
					File.Copy(bi.UriSource.LocalPath, dest);
				}
				else
				{
					var encoder = new PngBitmapEncoder();
					encoder.Frames.Add(BitmapFrame.Create(bi));
					using (var fs = File.OpenWrite(dest))
					{
						encoder.Save(fs);
					}
				}
			}
		}

		/// <summary>
		/// Das Bild (PNG) mit dem Namen, ohne Extension, wird als BitmapImage zurückgegeben
		/// </summary>
		public BitmapImage GetBitmap(string name)
		{
			// Start tick for the trace duration.
			var startTime = DateTime.Now.Ticks;
			name = RemoveExtensionAndToLower(name);
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}

			// Same caching rule as the icon caches: a cached null returns at once, a stream-backed
			// image is rewound.
			if (CacheGetValue(_bitmaps, name, out BitmapImage cachedIcon))
			{
				if (cachedIcon != null && cachedIcon.StreamSource != null) cachedIcon.StreamSource.Position = 0;
				return cachedIcon;
			}

			// Only embedded resources are searched, never the file-system roots; e.g. "Logo.PNG"
			// becomes RenmeNia.IconLibrary.bitmaps.logo.png.
			var strResource = BITMAP_FOLDER + "." + name + "." + PNG;
			var manifestStream = _iconAssembly.GetManifestResourceStream(strResource);
			if (manifestStream != null)
			{
				cachedIcon = GetBitmap(manifestStream);
				Trace(startTime, strResource + " -> geladen");
			}
			else
			{
				// A miss is traced with stack and then cached as null like a hit.
				Trace(startTime, strResource + " -> nicht gefunden", true);
			}

			CacheAdd(_bitmaps, name, cachedIcon);
			return cachedIcon;
		}



		#region overlay Support

		/// <summary>
		/// Returns a BitmapImage from png resource with given icon (iconName) as base and the optional
		/// overlay icons.
		/// </summary>
		public ImageSource GetSmallIconWithOverlay(string iconName, bool isAccess, bool? isOwnLock = null, bool? isOtherLock = null, bool? isReference = null, bool? isCallMultiple = null, bool? isCallService = null)
		{
			// A missing base icon makes GetOverlayImage return null, so an overlay is never drawn
			// alone here.
			var icon = GetSmallIcon(iconName);
			return GetOverlayImage(icon, isAccess, isOwnLock, isOtherLock, isReference, isCallMultiple, isCallService);
		}




		/// <summary>
		/// Returns given BitmapImage with the given optional overlay icons as ImageSource.
		/// </summary>
		public ImageSource GetOverlayImage(BitmapImage bim, bool isAccess, bool? isOwnLock = null, bool? isOtherLock = null, bool? isReference = null, bool? isCallMultiple = null, bool? isCallService = null)
		{
			if (bim == null)
			{
				return null;
			}

			// At most one access or lock overlay is chosen, see GetOverlayType.
			var overlayCondition = GetOverlayType(isAccess, isOwnLock, isOtherLock);
			// The order in which names are added is the drawing order, so the access or lock
			// overlay is drawn last, on top of the others.
			var overlays = new List<string>();

			// Nullable flags count only when explicitly true; null and false both mean no overlay.
			if (isReference == true)
			{
				overlays.Add(GetOverlayBitmapName(OverlayType.Reference));
			}
			if (isCallMultiple == true)
			{
				overlays.Add(GetOverlayBitmapName(OverlayType.CallMultiple));
			}
			if (isCallService == true)
			{
                overlays.Add(GetOverlayBitmapName(OverlayType.CallService));
			}
			if (overlayCondition != OverlayType.None)
			{
				overlays.Add(GetOverlayBitmapName(overlayCondition));
			}

			if (overlays.Count == 0)
			{
				//no overlay desired..
				return bim;
			}

			// The key joins the base bitmap's hash code with the overlay names in order, e.g. hash
			// 42 with Reference and OwnLocked gives "42 Reference OwnLocked"; hits depend on the
			// same BitmapImage instance being passed again, which the icon caches provide.
			var cacheKey = bim.GetHashCode().ToString();
			foreach (var o in overlays)
			{
				cacheKey += " " + o;
			}
			//but caching!
			if (CacheGetValue(_overlayImages, cacheKey, out ImageSource cachedImage))
			{
				return cachedImage;
			}

			// Base first, then each overlay drawn on top at its own pixel size from the top-left
			// corner.
			var dg = new DrawingGroup();

			// Base icon
			OverlayAddBitmapToDrawingGroup(dg, bim);
			// Overlay icons
			foreach (var o in overlays)
			{
				// Each name goes through GetOverlayBitmap, which throws if the overlay cannot be
				// loaded, so the whole call fails rather than returning a partial image.
				OverlayAddBitmapToDrawingGroup(dg, o);
			}

			var result = new DrawingImage(dg);
			// Frozen so the image is read-only and can be shared from the cache and used on other
			// threads.
			result.Freeze();

			CacheAdd(_overlayImages, cacheKey, result);

			return result;
		}




		/// <summary>
		/// Returns a BitmapImage from png resource with given icon (iconName) as base and the overlay icon (overlayType).
		/// </summary>
		public ImageSource GetSmallIconWithOverlay(string iconName, OverlayType overlayType)
		{
			// The OverlayType overloads compose on every call; only GetOverlayImage caches its
			// results.
			var bim = GetSmallIcon(iconName);
			var overlay = GetOverlayBitmap(overlayType);

			return GetBitmapWithOverlay(bim, overlay);
		}

		/// <summary>
		/// Unlike the single-overlay version, a null base or overlay is just skipped while drawing,
		/// so an image is returned even when all three are null.
		/// </summary>
		public ImageSource GetSmallIconWithOverlay(string iconName, OverlayType overlayType1, OverlayType overlayType2)
		{
			var bim = GetSmallIcon(iconName);
			var overlay1 = GetOverlayBitmap(overlayType1);
			var overlay2 = GetOverlayBitmap(overlayType2);

			return GetBitmapWithOverlay(bim, overlay1, overlay2);
		}



		/// <summary>
		/// Same as the small-icon version, but the base comes from the embedded bitmaps folder
		/// through GetBitmap.
		/// </summary>
		public ImageSource GetBitmapWithOverlay(string iconName, OverlayType overlayType1, OverlayType overlayType2)
		{
			var bim = GetBitmap(iconName);
			var overlay1 = GetOverlayBitmap(overlayType1);
			var overlay2 = GetOverlayBitmap(overlayType2);

			return GetBitmapWithOverlay(bim, overlay1, overlay2);
		}

		public ImageSource GetBitmapWithOverlay(string bitmapName, OverlayType overlayType)
		{
			var bim = GetBitmap(bitmapName);
			var overlay = GetOverlayBitmap(overlayType);

			return GetBitmapWithOverlay(bim, overlay);
		}





		/// <summary>
		/// Returns given BitmapImage with the given overlay as ImageSource.
		/// </summary>
		public ImageSource GetBitmapWithOverlay(BitmapImage bim, OverlayType overlayType)
		{
			// Resolves the overlay through the overlay cache, then composes without caching.
			var overlay = GetOverlayBitmap(overlayType);

			return GetBitmapWithOverlay(bim, overlay);
		}



		/// <summary>
		/// Returns given BitmapImage with the given overlay as ImageSource.
		/// </summary>
		private static ImageSource GetBitmapWithOverlay(BitmapImage bim, BitmapImage overlay)
		{
			// Overlay missing returns the base unchanged, possibly null; base missing returns the
			// overlay alone.
			if (overlay == null)
			{
				return bim;
			}
			if (bim == null)
			{
				return overlay;
			}

			var dg = new DrawingGroup();
			// Base icon
			OverlayAddBitmapToDrawingGroup(dg, bim);
			// Overlay icon
			OverlayAddBitmapToDrawingGroup(dg, overlay);

			var result = new DrawingImage(dg);
			result.Freeze();

			return result;
		}

		/// <summary>
		/// Returns given BitmapImage with the given overlay as ImageSource.
		/// </summary>
		private static ImageSource GetBitmapWithOverlay(BitmapImage bim, BitmapImage overlay1, BitmapImage overlay2)
		{
			// No null shortcut here: null images are skipped by OverlayAddBitmapToDrawingGroup, so
			// the result is a frozen DrawingImage even with nothing to draw.
			var dg = new DrawingGroup();
			// Base icon
			OverlayAddBitmapToDrawingGroup(dg, bim);
			// Overlay icon
			OverlayAddBitmapToDrawingGroup(dg, overlay1);
			OverlayAddBitmapToDrawingGroup(dg, overlay2);

			var result = new DrawingImage(dg);
			result.Freeze();

			return result;
		}

		/// <summary>
		/// Overlay files are named after the enum member, e.g. OverlayType.OwnLocked loads
		/// overlays/ownlocked.png after lower-casing.
		/// </summary>
		private BitmapImage GetOverlayBitmap(OverlayType overlayType)
		{
			var name = GetOverlayBitmapName(overlayType);
			return GetOverlayBitmap(name);
		}

		/// <summary>
		/// Return bitmap as image for overlay without scaling!
		/// </summary>
		private BitmapImage GetOverlayBitmap(string name)
		{
			var startTime = DateTime.Now.Ticks;

			name = RemoveExtensionAndToLower(name);
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}

			if (CacheGetValue(_overlayBitmaps, name, out BitmapImage cachedIcon))
			{
				return cachedIcon;
			}

			try
			{
				// Loaded from the library's WPF resources through a pack URI rather than a
				// manifest resource, with OnLoad caching so a missing resource fails here.
				cachedIcon = GetBitmap(new Uri("pack://application:,,,/RenmeNia.IconLibrary;component/overlays/" + name + "." + PNG));
				Trace(startTime, "GetOverlayBitmap(" + name + ") -> geladen");
			}
			catch (Exception ex)
			{
				var msg = "GetOverlayBitmap(" + name + ") -> " + ex.Message;
				Trace(startTime, msg, true);
				// Errors are rethrown as a plain Exception naming the overlay; nothing is cached,
				// so the next call tries again.
				throw new Exception(msg);
			}

			CacheAdd(_overlayBitmaps, name, cachedIcon);
			return cachedIcon;
		}

		/// <summary>
		/// Returns the according type of overlay based on the conditions.
		/// </summary>
		private static OverlayType GetOverlayType(bool isAccess, bool? isOwnLock, bool? isOtherLock)
		{
			//frist the simple check with no true(and false) in isOwnLock and isOtherLock
			if (isAccess == true)
			{
				// With access, an own lock takes precedence over another user's lock; e.g. both
				// true gives OwnLocked.
				if (isOwnLock == true)
				{
					return OverlayType.OwnLocked;
				}
				else if (isOtherLock == true)
				{
					return OverlayType.OtherLocked;
				}
                return OverlayType.None;    //if is Access without locks.. then return, no overlay type available
			}

			// no access
			//if own lock is asigned, Access-Conflict can result..
			if (isOwnLock == true)
			{
				// Without access isOtherLock is ignored: an own lock gives AccessConflict,
				// anything else HasNoAccess, so missing access always yields an overlay.
				return OverlayType.AccessConflict;
			}

			return OverlayType.HasNoAccess;
		}

		private static string GetOverlayBitmapName(OverlayType overlayType)
		{
			// The member name serves as the overlay file name and as part of the composed-image
			// cache key, so renaming a member changes both.
			return overlayType.ToString();
		}

		/// <summary>
		/// Needs the instance's overlay cache, so unlike the bitmap variant it is not static.
		/// </summary>
		private void OverlayAddBitmapToDrawingGroup(DrawingGroup drawingGroup, string overlayBitmapName)
		{
			var overlay = GetOverlayBitmap(overlayBitmapName);
			OverlayAddBitmapToDrawingGroup(drawingGroup, overlay);
		}

		private static void OverlayAddBitmapToDrawingGroup(DrawingGroup drawingGroup, BitmapImage bitmapImage)
		{
			if (bitmapImage == null)
			{
				return;
			}

			// Drawn at pixel size from the origin without scaling, so an overlay the same size as
			// the base covers all of it and its transparent pixels let the base show through.
			var baseRect = new Rect(0, 0, bitmapImage.PixelWidth, bitmapImage.PixelHeight);
			var overlay = new ImageDrawing(bitmapImage, baseRect);

			drawingGroup.Children.Add(overlay);
		}

		#endregion

		#region Helper

		/// <summary>
		/// The stream is kept as StreamSource and not closed, which is why callers rewind it before
		/// reuse.
		/// </summary>
		private static BitmapImage GetBitmap(Stream inputStream)
		{
			var bim = new BitmapImage();
			bim.BeginInit();
			bim.StreamSource = inputStream;
			bim.EndInit();

			return bim;
		}

		private static BitmapImage GetBitmap(Uri uri)
		{
			var bim = new BitmapImage();
			bim.BeginInit();
			bim.UriSource = uri;
			// Because the content is read during EndInit, a missing or unreadable file throws
			// here, which lets GetOverlayBitmap catch the error.
			bim.CacheOption = BitmapCacheOption.OnLoad;	//force loading the uri content (some filelocks bug fixed :)
			bim.EndInit();

			return bim;
		}

		/// <summary>
		/// Null stays null; e.g. "Folder\Abacus.PNG" becomes "abacus", so callers may pass paths or
		/// extensions in any case.
		/// </summary>
		private static string RemoveExtensionAndToLower(string name)
		{
			if (name == null)
			{
				return null;
			}
			var iconName = Path.GetFileNameWithoutExtension(name);
			return iconName.ToLower();
		}

		/// <summary>
		/// Liefert die ResourceNamen der großen Sprach-Icons (ohne Extension)
		/// </summary>
		public List<string> GetLargeIconNames(string prefix)
		{
			// Matches embedded large icons whose resource name contains .lng_ and strips the
			// prefix and .png, leaving names such as lng_x.
			var list = new List<string>();

			foreach (var resourceName in _iconAssembly.GetManifestResourceNames())
			{
				if (resourceName.Contains("icons.png_large" + ".lng_"))	//only Languageicons!
				{
					list.Add(resourceName.Replace("RenmeNia.IconLibrary.icons.png_large" + ".", "").Replace("." + PNG, ""));
				}
			}

			return list;
		}

		/// <summary>
		/// Liefert alle kleinen PNG-Icons aus den eingebetteten Ressourcen und den Suchpfaden (Name, Bild, eingebettet)
		/// </summary>
		public List<(string, BitmapImage, bool)> GetAllPngImages()
		{
			// Embedded icons come first and win over files of the same name; file names are
			// compared case-sensitively against the extension-free resource names.
			var startTime = DateTime.Now.Ticks;
			var images = new List<(string, BitmapImage, bool)>();

			foreach (var resourceName in _iconAssembly.GetManifestResourceNames())
			{
				if (resourceName.Contains("icons.png_default."))
				{
					var iconName = resourceName.Replace(BASE_NAME + ".png_default.", "").Replace("." + PNG, "");
					// Loaded through GetSmallIcon, so they also land in the small-icon cache.
					images.Add((iconName, GetSmallIcon(iconName), true));
				}
			}

			foreach (var basePath in _iconSearchPath)
			{
				// Only each root's png_default folder is listed, not its subfolders.
				var dirPath = Path.Combine(basePath, "png_" + DEFAULT);
				if (!Directory.Exists(dirPath))
				{
					continue;
				}

				foreach (var file in Directory.EnumerateFiles(dirPath, "*.png").ToList())
				{
					var fileName = Path.GetFileName(file).Replace("." + PNG, "");
					if (images.Any(p => string.Equals(fileName, p.Item1)))
					{
						continue;
					}

					// File icons go into the bitmaps cache, not the small-icon cache, keyed by the
					// file name as found without lower-casing.
					if (CacheGetValue(_bitmaps, fileName, out BitmapImage cachedIcon))
					{
						if (cachedIcon != null && cachedIcon.StreamSource != null) cachedIcon.StreamSource.Position = 0;
						images.Add((fileName, cachedIcon, false));
					}
					else
					{
						// FindIconFile searches all roots in order, so the file returned may come
						// from an earlier root than the one being listed.
						var fileInfo = FindIconFile(DEFAULT, fileName, PNG);
						if (fileInfo != null)
						{
							cachedIcon = GetBitmap(new Uri(fileInfo.FullName));
							images.Add((fileName, cachedIcon, false));
							CacheAdd(_bitmaps, fileName, cachedIcon);
						}
					}
				}
			}

			Trace(startTime, "GetAllPngImages: " + images.Count + " Files.");
			return images;
		}


		/// <summary>
		/// Static, so the static cache helpers can use it; all six caches share this single lock.
		/// </summary>
		private static readonly object CacheLock = new object();

		#endregion

		#region Logging

		/// <summary>
		/// Running sum of every traced duration, shared by all calls.
		/// </summary>
		private static long _totalTime;

		private static Tracer _tracer;
		private static Tracer Tracer
		{
			get
			{
				// Created on first use and reused afterwards.
				return _tracer ?? (_tracer = Tracer.Get("IconLoader"));
			}
		}

		private static void Trace(string msg)
		{
			Tracer.Print(msg);
		}

		private static void Trace(long startTime, string msg, bool withStack = false)
		{
			// Ticks are 100 ns, so this gives whole milliseconds by integer division; e.g. 25,000
			// ticks becomes 2 ms.
			var duration = (DateTime.Now.Ticks - startTime) / TimeSpan.TicksPerMillisecond;
			_totalTime += duration;
			Tracer.Print($"{msg} ({duration}ms, Total: {_totalTime}ms)", withStack);
		}

		#endregion
	}
}
