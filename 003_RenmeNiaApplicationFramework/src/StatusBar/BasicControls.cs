/*
 * Builds the status bar as a one-row Grid in which each item and each separator has its own
 * column, plus a popup for switching roles. ExtStatusBar waits for Loaded, places the application
 * items left to right, hides them and calls RefreshModel, which shows and refreshes them only when
 * a model login exists. Items added later sit to the right, and ClearWorkAreaItems strips them
 * from the right end; this relies on Children and ColumnDefinitions staying index-aligned.
 * RolePopup lists the login's roles as buttons and switches role on click.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

using RenmeNia.Util;
using RenmeNia.Util.InternalDebug;
using RenmeNia.Util.Public;
using RenmeNia.Windows;
using RenmeNia.Windows.StandardDialog;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;

using RenmeNia.ApplicationFramework.Public;

using ActiproSoftware.Windows.Themes;

namespace RenmeNia.ApplicationFramework.StatusBar
{
    public class ExtStatusBar : Grid
    {
        private static ExtStatusBar _Self = null;
        private StatusBarWorkAreaItems _WorkAreaItems = null;
        private StatusBarApplicationItems _ApplicationItems = null;

        private int ColumnCount
        {
            get
            {
                return ColumnDefinitions.Count;
            }
        }

        public ExtStatusBar()
        {
            // Set before the print-only check, so Self is this bar even in that mode; there
            // ApplicationItems stays null and no Loaded handler is attached.
            _Self = this;

            if (Ino.PrintDiagramSvgOnly)
            {
                return;
            }

            InternalTracer.Startup.CurrentEntry.Print("ExtStatusBar", true);
            
            _ApplicationItems = new StatusBarApplicationItems() { StatusBar = this };
            Loaded += ExtStatusBar_Loaded;
        }

        private void ExtStatusBar_Loaded(object sender, EventArgs args)
        {
            // Unsubscribing first makes the setup run for the first Loaded only; a second run
            // would try to add the same items again.
            Loaded -= ExtStatusBar_Loaded;
            InternalTracer.Startup.CurrentEntry.Print("ExtStatusBar_Loaded", true);

            foreach (StatusBarItemBase item in ApplicationItems.Items)
            {
                AddItem(item);
            }
            // The items are hidden right away; RefreshModel below shows them again only when a
            // model login exists.
            ApplicationItems.ModelItemsVisible = false;

            _WorkAreaItems = new StatusBarWorkAreaItems();
            _WorkAreaItems.StatusBar = this;

            RefreshModel();
        }

        private Separator AddSeparator()
        {
            ColumnDefinition separatorColumn = new ColumnDefinition();
            separatorColumn.Width = GridLength.Auto;
            ColumnDefinitions.Add(separatorColumn);

            Separator separator = new Separator();
            separator.SetValue(Grid.ColumnProperty, ColumnCount - 1);
            // Because of `as`, a missing resource leaves Style null instead of throwing.
            separator.Style = TryFindResource(SharedResourceKeys.StatusBarEmbeddedSeparatorStyleKey) as Style;
            Children.Add(separator);
            return separator;
        }

        private void oRefreshSelection(ElementSet elSet)
        {
            if (Ino.PrintDiagramSvgOnly)
            {
                return;
            }

            foreach (StatusBarItemBase item in ApplicationItems.Items)
            {
                item.RefreshSelection(elSet);
            }

        }

        private void oRefreshModel()
        {
            if (Ino.HasModelLogin)
            {
                // Visibility is switched on before the items refresh, so an item whose
                // RefreshModel collapses itself, as the change-set item can, stays collapsed.
                ApplicationItems.ModelItemsVisible = true;
                foreach (StatusBarItemBase item in ApplicationItems.Items)
                {
                    item.RefreshModel();
                    item.UpdateTheme();
                }
            }
            else
            {
                ApplicationItems.ModelItemsVisible = false;
                ApplicationItems.ModelItem.ClearIcon();
                ApplicationItems.ModelItem.Text = "";
                ApplicationItems.RoleItem.Text = "";
                ApplicationItems.UserItem.Text = "";
            }
        }

        internal void SetItemVisibilityUntilItem(StatusBarItemBase lastItem, Visibility value)
        {
            // lastItem itself is changed before the loop stops; if it is not a child, every child
            // is changed. Separators count as children and are switched too.
            foreach (object child in Children)
            {
                ((FrameworkElement)child).Visibility = value;
                if (lastItem == child)
                {
                    break;
                }
            }
        }

        public void AddItem(StatusBarItemBase item)
        {
            FrameworkElement itemEl = item as FrameworkElement;
            // WPF allows only one logical parent, so an element that already has a parent is only
            // logged and skipped.
            if (itemEl != null && itemEl.Parent != null)
            {
                Logger.Warning(String.Format("Statusbar-Item hat bereits einen Vater vom Typ {0} ({1}, {2})", itemEl.Parent.GetType(), ColumnCount, ColumnDefinitions.Count), false);
                return;
            }

            // Every item but the first gets its own separator column in front of it, stored in
            // item.Separator. Example: the first item goes to column 0; the second adds a
            // separator at column 1 and sits at column 2.
            if (ColumnCount > 0)
            {
                item.Separator = AddSeparator();
            }

            Children.Add(item);

            ColumnDefinition columnDef = new ColumnDefinition();
            // The selection item takes all remaining width, at least 100, while the other items
            // size to their content.
            if (item is StatusBarApplItemSelection)
            {
                columnDef.Width = new GridLength(1, GridUnitType.Star);
                columnDef.MinWidth = 100;
            }
            else
            {
                columnDef.Width = GridLength.Auto;
            }
            ColumnDefinitions.Add(columnDef);

            item.SetValue(Grid.ColumnProperty, ColumnCount - 1);

        }

        internal void ClearWorkAreaItems()
        {
            // Removes children from the right until the first application item, with i indexing
            // both collections; this works because AddItem adds exactly one column per child, in
            // the same order. Example: [model, sep, …, selection, sep, wa1, sep, wa2] loses wa2,
            // sep, wa1 and sep, then stops at selection.
            for (int i = Children.Count - 1; i >= 0; i--)
            {
                if (Children[i] is Separator || !(ApplicationItems.Items.Contains(Children[i] as StatusBarItemBase)))
                {
                    Children.RemoveAt(i);
                    ColumnDefinitions.RemoveAt(i);
                }
                else
                {
                    break;
                }
            }
        }

        public static ExtStatusBar Self
        {
            get { return _Self; }
            set { _Self = value; }
        }

        public virtual StatusBarWorkAreaItems WorkAreaItems
        {
            get { return _WorkAreaItems; }
        }

        public virtual StatusBarApplicationItems ApplicationItems
        {
            get { return _ApplicationItems; }
        }

        public virtual void RefreshModel()
        {
            oRefreshModel();
        }

        public virtual void RefreshSelection(ElementSet elSet)
        {
            DateTime start = DateTime.Now;
            oRefreshSelection(elSet);
            PerformanceTest.AddTime("ExtStatusBar::RefreshSelection", TimeDiff.MilliSeconds(start));
        }
    }

    internal class RolePopup : Popup
    {
        /// <summary>
        /// Remains false when the constructor returns early, so a popup without content reports
        /// that it cannot be opened.
        /// </summary>
        private bool _CanBeOpened = false;
        internal virtual bool CanBeOpened
        {
            get { return _CanBeOpened; }
        }

        internal RolePopup(double buttonMinWidth)
        {
            // With no model login, or while a model or role login is in progress, Child stays
            // null.
            if (!Ino.HasModelLogin)
            {
                return;
            }
            if (Ino.Site.Login.LoginStatus == K_LOGSTATUS.ED_DOMODELLOGIN || Ino.Site.Login.LoginStatus == K_LOGSTATUS.ED_DOROLELOGIN)
            {
                return;
            }

            // Switching is allowed when the login may save the model or role, or during
            // translation.
            _CanBeOpened = !Ino.Site.Login.IsReadOnly(ROMode.SaveModelOrRole, false) || ModelLogin.InTranslation;
            StaysOpen = false;

            ARG_ADMdlUserListRole lstRole = Ino.Site.Login.ID.GetListRole(null);

            StackPanel buttonContainer = new StackPanel();
            buttonContainer.Orientation = Orientation.Vertical;
            buttonContainer.HorizontalAlignment = HorizontalAlignment.Stretch;
            buttonContainer.MinWidth = buttonMinWidth;
            buttonContainer.Background = Brushes.Transparent;

            foreach (string roleString in lstRole.SeqName)
            {
                if (LicenseManager.Instance.IsInformationArchitectExtended && roleString.Equals("Mapping ERDB"))
                    continue;

                Button button = new Button();
                button.Click += buttonControl_Click;
                button.Focusable = false;
                // The role name rides in Tag, so one shared click handler serves every button.
                button.Tag = roleString;
                button.Content = new TextBlock() { Text = roleString };
                button.HorizontalAlignment = HorizontalAlignment.Stretch;
                buttonContainer.Children.Add(button);
            }

            FrameworkElement res;
            // More than ten roles go into a ScrollViewer 200 high so the popup does not grow past
            // that; ten or fewer are shown directly.
            if (buttonContainer.Children.Count > 10)
            {
                res = new ScrollViewer() { Content = buttonContainer, Height = 200 };
            }
            else
            {
                res = buttonContainer;
            }
            Child = res;
        }

        private void buttonControl_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn != null)
            {
                // A non-null result from SwitchRole is shown as an error; the popup closes either
                // way.
                string oldRole = ModelOperation.SwitchRole(btn.Tag as string);
                if (oldRole != null)
                {
                    Msg.Error(oldRole);
                }

                IsOpen = false;
            }
        }
    }
}
