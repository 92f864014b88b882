/*
 * Creates tree-grid node data and fills it from a browser node: leaf flag, name, path and type
 * texts, times, and the visibility of the label and notification parts. Item creation and
 * initialisation are separate calls, with Init expecting an item made by Create.
 */
using RenmeNia.API.icw2meta;
using RenmeNia.Controls.ADClientAbleName;
using RenmeNia.Util;
using RenmeNia.Util.ConfigurationFile;
using System.Windows;

namespace RenmeNia.Controls.TreeGridForADClientAble
{
    public class TreeGridNodeDataForADClientAbleFactory : IADClientAbleNameItemFactoryForARG_XBrowserNodeRep
    {
        ADClientAbleNameItem IADClientAbleNameItemFactoryForARG_XBrowserNodeRep.Create()
        {
            return new TreeGridNodeDataForADClientAble();
        }
        void IADClientAbleNameItemFactoryForARG_XBrowserNodeRep.Init(ADClientAbleNameItem item, ARG_XBrowserNodeRep arg)
        {
            // An item of another type becomes null here and the next line throws.
            TreeGridNodeDataForADClientAble myItem = item as TreeGridNodeDataForADClientAble;
            myItem.IsLeaf = arg.IsLeaf;
            myItem.SetNamePathType(arg.SeqText);
            // Only history-capable elements have creation and modification times; all others get
            // the minimum DateTime value.
            if (arg.OhElem is ADHistoryAble)
            {
                myItem.Created = arg.TimeCreation;
                myItem.Changed = arg.TimeModification;
            }
            else
            {
                myItem.Created = new System.DateTime(0);
                myItem.Changed = new System.DateTime(0);
            }
            myItem.LabelVisibility = Visibility.Collapsed;
            // The label shows only when the item has a text colour and the colour display mode is
            // Label.
            if (myItem.TextColour != null && GlobalOptions.ColourDisplayMode == ColorSelection.Label)
            {
                myItem.LabelVisibility = Visibility.Visible;
            }
            if (GlobalOptions.Notification)
                myItem.NotificationVisibility = Visibility.Visible;
            else
                myItem.NotificationVisibility = Visibility.Collapsed;
        }
    }
}
