using System;
using System.Collections.Generic;

namespace RenmeNia.Windows.Controls.ElementFilterControl
{
    /// <summary>
    /// Control that splits filter nodes into a shown list and a hidden list.
    /// </summary>
    public interface IElementFilterControl
    {
        /// <summary>
        /// A list of hidden items.  If you choose to use this item, you must set it to a new List&lt;IElementFilterNode&gt;()
        /// before autoadding items.  If you don't use it, you should set it to null.
        /// </summary>
        List<IElementFilterNode> HideList { get; set; }

        /// <summary>
        /// A list of shown items.  If you choose to use this item, you must set it to a new List&lt;IElementFilterNode&gt;()
        /// before autoadding items.  If you don't use it, you should set it to null.
        /// </summary>
        List<IElementFilterNode> ShowList { get; set; }

        /// <summary>
        /// Moves the given nodes into the hidden list.
        /// </summary>
        void HideItems(List<IElementFilterNode> itemsToHide);
        /// <summary>
        /// Moves the given nodes into the shown list.
        /// </summary>
        void ShowItems(List<IElementFilterNode> itemsToShow);
        bool IsReadOnly { get; set; }

        /// <summary>
        /// This is a control you can expect to call manually.  It notifies its parent that the user has changed conditions.
        /// </summary>
        void ConditionsChanged();

        /// <summary>
        /// A handler to display a properties dialog.
        /// </summary>
        bool ShowPropertiesDialog(IElementFilterNode node);

        /// <summary>
        /// Whether this will display a dialog upon double clicking an item in the hidden list.  This normally happens only in
        /// ShownHiddenFilterControl and pertains to multiple shown hidden lists.
        /// </summary>
        bool ShowDialogOnHide { get; set; }
    }

    /// <summary>
    /// Node in a filter list. IComparable lets node lists be ordered.
    /// </summary>
    public interface IElementFilterNode : IComparable
    {
        /// <summary>
        /// The name of the bitmap used to display this node.
        /// </summary>
        string BitmapName { get; set; }
        /// <summary>
        /// The name to display at this node.
        /// </summary>
        string Name { get; set; }
        /// <summary>
        /// A count of how many items this node represents, for foldering purposes.
        /// </summary>
        int Count { get; set; }
        /// <summary>
        /// Use whatevah.
        /// </summary>
        object Identifier { get; }
        /// <summary>
        /// Method used for tooltips.
        /// </summary>
        string ConvertTooltip();
        /// <summary>
        /// When this is true, normal (non-editing) interactions can occur.  When this is false, the user is merely
        /// expanding, demoting, or promoting the node based on its Identifier/Store object.
        /// </summary>
        bool IsNotReadOnly { get; }

        /// <summary>
        /// The name of a default image to use, when there is a dialog to edit this node.
        /// </summary>
        string PropertiesDialogBitmapName { get; }
        /// <summary>
        /// To use when a title must be specified for a dialog.
        /// </summary>
        string PropertiesDialogTTHeader { get; }
        /// <summary>
        /// To use when a description must be specified for a dialog.
        /// </summary>
        string PropertiesDialogTTDescription { get; }
    }
}
