using System;
using System.CodeDom.Compiler;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace RenmeNia.Windows.Controls.ExtListView
{
    [StyleTypedProperty(Property = "ItemContainerStyle", StyleTargetType = typeof(ExtListViewItem))]
    public class ExtListView : ListView
    {
        private ExtGridView gridView
        {
            get { return View as ExtGridView; }
        }

        public ExtListView()
        {
            AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(gridViewColumnHeader_Click));
            Initialized += new EventHandler(ExtListView_Initialized);
        }

        private void ExtListView_Initialized(object sender, EventArgs e)
        {
            if (this.gridView != null)
            {
                gridView.Parent = this;
            }
            setStyles();
        }

        private void setStyles()
        {
            var styles = new ResourceDictionary();
            styles.Source = new Uri("pack://application:,,,/RenmeNia.Windows;component/Styles/DataGrid.xaml");
            if (styles != null)
            {
                if (this.gridView != null)
                {
                    var gridViewItemContainerStyle = styles["GridViewItemContainerStyle"] as Style;
                    Resources.Add(typeof (ExtListViewItem), gridViewItemContainerStyle);

                    var gridViewColumnHeaderStyle = styles["GridViewColumnHeaderStyle"] as Style;
                    Resources.Add(typeof (GridViewColumnHeader), gridViewColumnHeaderStyle);
                }
                else
                {
                    var listViewItemContainerStyle = styles["ListViewItemContainerStyle"] as Style;
                    Resources.Add(typeof (ExtListViewItem), listViewItemContainerStyle);
                }
            }
        }


        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);

            if (e.Action != NotifyCollectionChangedAction.Reset && this.gridView != null)
            {
                gridView.AdjustColumns();
            }
        }


        protected override DependencyObject GetContainerForItemOverride()
        {
            return new ExtListViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is ExtListViewItem;
        }

        private void gridViewColumnHeader_Click(object sender, RoutedEventArgs e)
        {
            if (this.gridView != null)
            {
                var currHeader = e.OriginalSource as GridViewColumnHeader;
                if (currHeader != null)
                {
                    gridView.Sort(e.OriginalSource as GridViewColumnHeader);
                }
            }
        }

        private UIElement oGetMouseOverItem()
        {
            UIElement result = null;

            for (int i = 0; i < this.Items.Count; i++)
            {
                var item = this.ItemContainerGenerator.ContainerFromIndex(i) as UIElement;
                if (item != null && item.IsMouseOver)
                {
                    result = item;
                    break;
                }
            }

            return result;
        }

        [GeneratedCode("Innovator", "10.1")]
        [DebuggerNonUserCode]
        public virtual UIElement GetMouseOverItem()
        {
            return oGetMouseOverItem();
        }
    }
}
