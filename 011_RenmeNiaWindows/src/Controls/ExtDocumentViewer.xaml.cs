/*
 * Document viewer that shows an XPS document supplied as a stream. The bytes are copied into a
 * memory stream and opened as a package. The package is registered in PackageStore under a pack
 * URI built from this instance's hash code, and its fixed document sequence becomes the displayed
 * document. The viewer starts disabled and without page borders. It refits to one page across
 * whenever its render size changes. The finalizer unregisters the URI and closes the document,
 * package and stream.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Windows.Controls;
using ActiproSoftware.Windows.Controls;
using ActiproSoftware.Windows.Controls.Docking;
using System.Windows.Documents;
using System.IO.Packaging;
using RenmeNia.Util.Extensions;

namespace RenmeNia.Windows.Controls
{
    public partial class ExtDocumentViewer : DocumentViewer
    {
        /// <summary>
        /// Last seen render size, so refitting runs only on a real size change and not on every
        /// layout pass that the refit itself triggers.
        /// </summary>
        private Size _layout;
        private MemoryStream _tmpStream;
        private XpsDocument _xpsDoc;
        private Package _container;
        private Uri _uri = null;

        public ExtDocumentViewer()
        {
            this.InitializeComponent();
            this.IsEnabled = false;
            this.ShowPageBorders = false;
        }

        ~ExtDocumentViewer()
        {
            if (_uri != null)
            {
                PackageStore.RemovePackage(_uri);
            }
            if (_xpsDoc != null)
            {
                _xpsDoc.Close();
            }
            if (_container != null)
            {
                _container.Close();
            }
            if (_tmpStream != null)
            {
                _tmpStream.Close();
            }
        }

        public bool SetXpsContent(Stream xpsStream)
        {
            bool retVal = false;
            byte[] buffer = xpsStream.ToByteArray();

            if (buffer != null)
            {
                // The hash code keeps URIs of different viewers apart in most cases, but hash
                // codes are not guaranteed to be unique.
                string packageUriString = "pack://temp" + GetHashCode().ToString() + ".xps";
                try
                {
                    _tmpStream = new MemoryStream(buffer);
                    _container = Package.Open(_tmpStream);
                    _uri = new Uri(packageUriString);
                    // Removes any package registered under this URI, for example by an earlier
                    // call on the same viewer, because AddPackage throws when the URI is already
                    // in use.
                    PackageStore.RemovePackage(_uri);
                    PackageStore.AddPackage(_uri, _container);
                    _xpsDoc = new XpsDocument(_container, CompressionOption.Maximum, packageUriString);
                    FixedDocumentSequence fds = _xpsDoc.GetFixedDocumentSequence();
                    this.Document = fds;
                    retVal = true;
                }
                catch (FileFormatException)
                {
                }
            }
            // False when the stream gives no bytes or is not a valid package
            // (FileFormatException); any other exception propagates to the caller.
            return retVal;
        }

        /// <summary>
        /// Fitting one page across changes layout again, but the stored size stops a repeat unless
        /// the size actually changed.
        /// </summary>
        private void PART_ContentHost_LayoutUpdated(object sender, EventArgs e)
        {
            if (!this.RenderSize.Equals(_layout))
            {
                _layout = this.RenderSize;
                this.FitToMaxPagesAcross(1);
            }
        }
    }
}
