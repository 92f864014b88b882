/*
 * Holds the seven fixed application items of the status bar, each created once with this object,
 * and hands them out in the one order that ExtStatusBar uses for placement. ModelItemsVisible
 * toggles them together through the owning bar, whose StatusBar reference must be set before the
 * setter is used.
 */
using System.Collections.Generic;
using System.Windows;

using RenmeNia.Util;
using RenmeNia.Nls;

using RenmeNia.ApplicationFramework.ContentManager.Intern;
using RenmeNia.ApplicationFramework.ModelConfiguration;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Windows.Controls.Ribbon;

using ActiproSoftware.Windows.Controls.Ribbon.UI;


namespace RenmeNia.ApplicationFramework.StatusBar
{
    public class StatusBarApplicationItems
    {
        /// <summary>
        /// Readonly instances: every getter and every Items list return the same objects, so
        /// reference checks such as Contains in ClearWorkAreaItems work.
        /// </summary>
        private readonly StatusBarApplItemModel modelItem = new StatusBarApplItemModel();
        private readonly StatusBarApplItemSelection selectionItem = new StatusBarApplItemSelection();
        private readonly StatusBarApplItemUser userItem = new StatusBarApplItemUser();
        private readonly StatusBarApplItemAllRoles allRolesItem = new StatusBarApplItemAllRoles();
        private readonly StatusBarApplItemRole roleItem = new StatusBarApplItemRole();
        private readonly StatusBarApplItemChangeSet csItem = new StatusBarApplItemChangeSet();
        private readonly StatusBarApplItemLang langItem = new StatusBarApplItemLang();

        internal ExtStatusBar StatusBar
        {
            get; set;
        }

        public virtual StatusBarApplItemModel ModelItem
        {
            get { return getModelItem(); }
        }

        public virtual StatusBarApplItemLang LangItem
        {
            get { return getLangItem(); }
        }

        public virtual StatusBarApplItemChangeSet ChangeSetItem
        {
            get { return getChangeSetItem(); }
        }

        public virtual StatusBarApplItemUser UserItem
        {
            get { return getUserItem(); }
        }

        public virtual StatusBarApplItemRole RoleItem
        {
            get { return getRoleItem(); }
        }

        public virtual StatusBarApplItemAllRoles AllRolesItem
        {
            get { return getAllRolesItem(); }
        }

        public virtual StatusBarApplItemSelection SelectionItem
        {
            get { return getSelectionItem(); }
        }

        public virtual List<StatusBarItemBase> Items
        {
            get { return getItems(); }
        }

        /// <summary>
        /// The getter reads only the model item's visibility, so items that collapsed themselves,
        /// such as the change-set item, do not affect the result.
        /// </summary>
        public virtual bool ModelItemsVisible
        {
            get { return getModelItemsVisible(); }
            set { SetModelItemsVisible(value); }
        }

        private StatusBarApplItemModel getModelItem()
        {
            return modelItem;
        }

        private StatusBarApplItemSelection getSelectionItem()
        {
            return selectionItem;
        }

        private StatusBarApplItemAllRoles getAllRolesItem()
        {
            return allRolesItem;
        }

        private StatusBarApplItemRole getRoleItem()
        {
            return roleItem;
        }

        private StatusBarApplItemUser getUserItem()
        {
            return userItem;
        }

        private StatusBarApplItemLang getLangItem()
        {
            return langItem;
        }

        private StatusBarApplItemChangeSet getChangeSetItem()
        {
            return csItem;
        }

        private List<StatusBarItemBase> getItems()
        {
            // A new list on every call, so changes to it do not alter the item set. The order puts
            // selectionItem last, which makes it the rightmost application item and the end point
            // for SetModelItemsVisible.
            return new List<StatusBarItemBase>() { modelItem, langItem, csItem, userItem, allRolesItem, roleItem, selectionItem };
        }

        private void SetModelItemsVisible(bool value)
        {
            // Changes every status bar child from the left up to and including the selection item,
            // separators included; a null StatusBar throws here.
            StatusBar.SetItemVisibilityUntilItem(selectionItem, value ? Visibility.Visible : Visibility.Collapsed);
        }

        private bool getModelItemsVisible()
        {
            return modelItem.Visibility == Visibility.Visible;
        }
    }
}
