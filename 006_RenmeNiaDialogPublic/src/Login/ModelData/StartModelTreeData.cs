using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.API.srv;
using RenmeNia.Nls;
using RenmeNia.IconLibrary;
using RenmeNia.Util.Versioning.Classes;
using System.Windows.Media;
using RenmeNia.API.icw2elem;
using RenmeNia.API.util;
using RenmeNia.Util.Server;

namespace RenmeNia.Dialog.Public.Login.ModelData
{
    /// <summary>
    /// An immutable base class for every data which could be shown in <see cref="StartModelDialog"/>.
    /// </summary>
    /// <remarks>
    /// This class is intended to be derived by children inside
    /// this module. Never create objects of or derive from this class inside other
    /// modules because this class might change at any time without notice. Neither this class, nor any derived type will obtain
    /// a virtual layer.
    /// </remarks>
    public abstract class StartModelTreeData
    {
        #region c'tor
        /// <summary>
        /// Creates the base node.
        /// </summary>
        /// <param name="kind">The kind of this node; this is used to determine strings, (tool)tips, icon and actions that are allowed
        /// (for example check whether or not this item is selectable).</param>
        protected StartModelTreeData(StartModelTreeNodeKind kind)
        {
            // Kind is fixed at construction; derived classes pick it through their base call.
            Kind = kind;
        }
        #endregion
        /// <summary>
        /// Gets the kind of this node.
        /// </summary>
        public virtual StartModelTreeNodeKind Kind { get; }

        #region Name
        /// <summary>
        /// Gets or sets the name of this node.
        /// </summary>
        /// <remarks>Used to display in the TreeGridColumn.</remarks>
        public virtual string Name { get; set; }
        #endregion

        #region IconName
        /// <summary>
        /// Gets or sets the name of the icon of this node.
        /// </summary>
        public virtual string IconName { get; set; }
        #endregion

        #region Icon
        /// <summary>
        /// Gets or sets the icon
        /// </summary>
        /// <remarks>Supported types are Bitmap and BitmapImage.</remarks>
        public virtual ImageSource Icon { get; set; }
        #endregion

        #region Tooltip
        /// <summary>
        /// Gets or sets the tooltip.
        /// </summary>
        /// <remarks>Supported types are string for text-only tooltips and UIElements for multi-line/complex
        /// tooltips.</remarks>
        public virtual object Tooltip { get; set; }
        #endregion

        #region StateSymbol
        /// <summary>
        /// Gets or sets the state icon.
        /// </summary>
        /// <remarks>Supported types are Bitmap and BitmapImage.</remarks>
        public virtual ImageSource StateIcon { get; set; }
        #endregion

        #region Tooltip
        /// <summary>
        /// Gets or sets the state tooltip.
        /// </summary>
        /// <remarks>Supported types are string for text-only tooltips and UIElements for multi-line/complex
        /// tooltips.</remarks>
        public virtual object StateTooltip { get; set; }
        #endregion

        /// <summary>
        /// Gets or sets the last known login time.
        /// </summary>
        /// <value>The last known login time.</value>
        public string LastKnownLoginTime { get; set; }

        /// <summary>
        /// Gets or sets the last known login role.
        /// </summary>
        /// <value>The last known login role.</value>
        public string LastKnownLoginRole { get; set; }

        /// <summary>
        /// Returns the last known login time parsed as number.
        /// </summary>
        public long LastKnownLoginTimeAsNumber =>
            string.IsNullOrWhiteSpace(LastKnownLoginTime)
                ? 0
                : DateTime.Parse(LastKnownLoginTime).ToFileTime();

        /// <summary>
        /// Gets or sets a special string to sort by
        /// </summary>
        public string SortName { get; set; }
    }
}
