/*
 * Holds display and lock data for an element shown in a tab: name, bitmap, color, namespace, lock
 * unit and access flags. The cache-based constructor fills these from an element cache; the other
 * constructors leave most fields at their defaults. GetOverlayImage, IsLockable and SetTab are
 * public virtual wrappers over private methods that read the fields. SetTab pushes the overlay
 * image and display name into a work area.
 */
using System.IO;
using System.Windows.Media;

using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.Util;

namespace RenmeNia.ApplicationFramework.Public
{
    public class DocumentInfo
    {
        private bool _HasReadRights = false;


        private string _DisplayName;
        private string _DisplayBitmap;
        private string _DisplayColor;
        private string _Namespace;

        private ADLockAble _LockUnit;

        private bool _HasOwnLock = false;
        private bool _HasOtherLock = false;
        private bool _HasAccess = false;

        public virtual bool HasReadRights
        {
            get { return _HasReadRights; }
            set { _HasReadRights = value; }
        }

		/// <summary>
		/// A null cache leaves every field at its default, including HasReadRights false. A cache
		/// with no lock data means no locks and no access, but read rights are granted.
		/// </summary>
		public DocumentInfo(ARG_ElementCache info)
		{
			if (info != null)
			{
				_DisplayName = info.DisplayName;
				_DisplayColor = info.DisplayColor;
				// Keeps only the bare file name, so a path ending in icons/folder.png becomes
				// folder, the name later passed to the icon loader.
				_DisplayBitmap = Path.GetFileNameWithoutExtension(info.DisplayBitmap);
				_Namespace = info.NamespaceName;

				_LockUnit = info.UnitToLock as ADLockAble;

				ARG_LockableCache lockInfos = info.ValLockable;
				if (lockInfos == null)
				{
					_HasOwnLock = false;
					_HasOtherLock = false;
					_HasAccess = false;
					_HasReadRights = true;
				}
				else
				{
					_HasOwnLock = lockInfos.HasOwnLock;
					// HasLock true with HasOwnLock false gives HasOtherLock true; an own lock
					// always forces it false.
					_HasOtherLock = lockInfos.HasLock && !lockInfos.HasOwnLock;

					_HasAccess = ModelLogin.HasAccess(lockInfos.HasAccess);

					_HasReadRights = lockInfos.HasRead;
				}
			}
		}

        public DocumentInfo()
        {
        }

        public DocumentInfo(string bitmapName)
        {
            _DisplayBitmap = bitmapName;
        }

        public virtual string DisplayName
        {
            get { return _DisplayName; }
            set { _DisplayName = value; }
        }

        public virtual string DisplayBitmap
        {
            get { return _DisplayBitmap; }
            set { _DisplayBitmap = value; }
        }

        public virtual string DisplayColor
        {
            get { return _DisplayColor; }
            set { _DisplayColor = value; }
        }

        public virtual string Namespace
        {
            get { return _Namespace; }
            set { _Namespace = value; }
        }

        public virtual ADLockAble LockUnit
        {
            get { return _LockUnit; }
            set { _LockUnit = value; }
        }

        public virtual bool HasOwnLock
        {
            get { return _HasOwnLock; }
            set { _HasOwnLock = value; }
        }

        public virtual bool HasOtherLock
        {
            get { return _HasOtherLock; }
            set { _HasOtherLock = value; }
        }

        public virtual bool HasAccess
        {
            get { return _HasAccess; }
            set { _HasAccess = value; }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Innovator", "10.1")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public virtual ImageSource GetOverlayImage()
        {
            return this.oGetOverlayImage();
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Innovator", "10.1")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public virtual bool IsLockable()
        {
            return this.oIsLockable();
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Innovator", "10.1")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public virtual void SetTab(IElemWorkArea work)
        {
            this.oSetTab(work);
        }

        /// <summary>
        /// Returns null when no bitmap name is set or when the icon loader throws, since the
        /// exception is swallowed. In single-user mode it loads the plain icon; otherwise it loads
        /// the icon with access and lock overlays.
        /// </summary>
        private ImageSource oGetOverlayImage()
        {
            try
            {
                if (!string.IsNullOrEmpty(_DisplayBitmap))
                    if (LicenseManager.IsSingleUser())
                        return RenmeNia.IconLibrary.IconLoader.Instance.GetSmallIcon(_DisplayBitmap);
                    else
                        return RenmeNia.IconLibrary.IconLoader.Instance.GetSmallIconWithOverlay(_DisplayBitmap, _HasAccess, _HasOwnLock, _HasOtherLock);
            }
            catch { }

            return null;
        }

        /// <summary>
        /// True only when there is a lock unit, the user has access, and neither the user nor
        /// anyone else holds a lock.
        /// </summary>
        private bool oIsLockable()
        {
            return (_LockUnit != null && _HasAccess && !_HasOwnLock && !_HasOtherLock);
        }

        /// <summary>
        /// Gets the image through the virtual GetOverlayImage, so a subclass override also changes
        /// the tab's image.
        /// </summary>
        private void oSetTab(IElemWorkArea work)
        {
            IElemWorkArea wrk = (IElemWorkArea)work;
            wrk.SetImage(GetOverlayImage());
            wrk.SetTitle(_DisplayName);
        }
    }
}
