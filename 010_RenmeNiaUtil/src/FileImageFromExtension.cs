/*
 * Looks up the shell icon associated with a file's extension and returns it either as a
 * System.Drawing Icon or wrapped in a WPF Image control. The public static methods forward to one
 * lazily created instance, so its extension-keyed dictionaries keep their contents across calls.
 * To get an icon without touching the real file, a lookup normally creates an empty temporary file
 * with the same extension, extracts that file's associated icon and then deletes it. Names without
 * an extension use the dot-prefixed file name as their key.
 */
using System;
using System.Collections.Generic;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.IO;
using System.Windows;
using WF =  System.Windows.Forms;
using RenmeNia.Util;
using System.Drawing;

namespace RenmeNia.Util
{
    public class FileImageFromExtension
    {
        /// <summary>
        /// Keys include the leading dot, such as ".pdf", and an entry is added only after a
        /// successful conversion.
        /// </summary>
        Dictionary<string, BitmapSource> _bitmaps = new Dictionary<string, BitmapSource>();
        Dictionary<string, Icon> _icons = new Dictionary<string, Icon>();

        private static FileImageFromExtension instance;

        /// <summary>
        /// Built on first access and then shared by both public methods.
        /// </summary>
        private static FileImageFromExtension Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FileImageFromExtension();
                }

                return instance;
            }
        }

        private static System.Windows.Controls.Image sGetImageFromExtension(string filename) {
            return Instance.ImageFromDictionary(filename);
        }
        
        private static Icon sGetIconFromExtension(string filename) {
            return Instance.IconFromDictionary(filename);
        }

        private Icon IconFromDictionary(string filename)
        {
            string key;

            // For example, "report.pdf" gives ".pdf" and "Makefile" gives ".Makefile".
            if (Path.HasExtension(filename))
                key = Path.GetExtension(filename);
            else
                key = "." + Path.GetFileNameWithoutExtension(filename);
            
            Icon source = null;
            // Any exception during lookup or extraction is swallowed, so the caller gets null
            // instead of an exception.
            try
            {
                if (!_icons.TryGetValue(key, out source))
                {
                    string tmpFile = FileHelper.GetInoTmpFileName();
                    // The temporary name takes the key as its extension, so the icon extracted
                    // from it is the one registered for that file type.
                    tmpFile = Path.ChangeExtension(tmpFile, key);
                    // If a file with that temporary name already exists, the icon comes from the
                    // given filename, and the existing file is neither overwritten nor deleted.
                    if (File.Exists(tmpFile))
                    {
                        source = Icon.ExtractAssociatedIcon(filename);
                    }
                    else
                    {
                        // Creating the empty file and closing it at once releases the handle
                        // before extraction and deletion.
                        File.OpenWrite(tmpFile).Close();
                        source = Icon.ExtractAssociatedIcon(tmpFile);
                        File.Delete(tmpFile);
                    }
                }
            }
            catch (Exception)
            {
            }
            return source;
        }

        private System.Windows.Controls.Image ImageFromDictionary(string filename)
        {
            BitmapSource source;
            string key;
            if (Path.HasExtension(filename))
                key = Path.GetExtension(filename);
            else
                key = "." + Path.GetFileNameWithoutExtension(filename);
            // Unlike the Icon path, this method has no catch, so file or extraction errors reach
            // the caller.
            if (!_bitmaps.TryGetValue(key, out source))
            {
                string tmpFile = FileHelper.GetInoTmpFileName();
                tmpFile = Path.ChangeExtension(tmpFile, key);
                System.Drawing.Icon icon;
                if (File.Exists(tmpFile))
                {
                    icon = System.Drawing.Icon.ExtractAssociatedIcon(filename);
                }
                else
                {
                    File.OpenWrite(tmpFile).Close();
                    icon = System.Drawing.Icon.ExtractAssociatedIcon(tmpFile);
                    File.Delete(tmpFile);
                }
                // A null icon is neither converted nor cached, so the next call for that key tries
                // again.
                if (icon != null)
                {
                    // Int32Rect.Empty and empty size options convert the whole icon at its own
                    // size.
                    source = Imaging.CreateBitmapSourceFromHIcon(icon.Handle,
                        Int32Rect.Empty,
                        BitmapSizeOptions.FromEmptyOptions());
                    _bitmaps.Add(key, source);
                }
                    }

            // Each call builds a new Image that shares the cached BitmapSource, and when there is
            // no icon the Image has no source rather than being null.
            var img = new System.Windows.Controls.Image();
            if (source != null)
            {
                img.Source = source;
            }

            return img;
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Innovator", "10.1")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static System.Windows.Controls.Image GetImageFromExtension(string filename)
        {
            return sGetImageFromExtension(filename);
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Innovator", "10.1")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static Icon GetIconFromExtension(string filename)
        {
            return sGetIconFromExtension(filename);
        }
    }
}
