/*
 * Column wrapper whose cells come from data templates, and which can be marked as the tree column
 * of its grid. When it is not the tree column, its template dependency properties are bound
 * through to the underlying RawColumn. When it is the tree column, it registers itself as the
 * grid's TreeColumn instead, and the cell template binding is removed. InitRawColumn handles the
 * state at creation, while SetTreeGrid and each IsTreeColumn change keep the grid's TreeColumn and
 * the cell template binding in step later on.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace RenmeNia.Windows.Controls.TreeGrid
{
    public class TreeGridTemplateColumn : TreeGridColumn
    {
        public static readonly System.Windows.DependencyProperty CellTemplateProperty = DependencyProperty.Register("CellTemplate", typeof(DataTemplate), typeof(TreeGridTemplateColumn));
        /// <summary>
        /// Registered without metadata, so IsTreeColumn is false until set.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsTreeColumnProperty = DependencyProperty.Register("IsTreeColumn", typeof(bool), typeof(TreeGridTemplateColumn));
        public static readonly System.Windows.DependencyProperty CellEditingTemplateProperty = DependencyProperty.Register("CellEditingTemplate", typeof(DataTemplate), typeof(TreeGridTemplateColumn));
        public static readonly System.Windows.DependencyProperty CellEditingTemplateSelectorProperty = DependencyProperty.Register("CellEditingTemplateSelector", typeof(DataTemplateSelector), typeof(TreeGridTemplateColumn));
        public static readonly System.Windows.DependencyProperty CellTemplateSelectorProperty = DependencyProperty.Register("CellTemplateSelector", typeof(DataTemplateSelector), typeof(TreeGridTemplateColumn));

        public virtual DataTemplate CellTemplate
        {
            get { return (DataTemplate)GetValue(CellTemplateProperty); }
            set { SetValue(CellTemplateProperty, value); }
        }

        public virtual bool IsTreeColumn
        {
            get { return (bool)GetValue(IsTreeColumnProperty); }
            set { SetValue(IsTreeColumnProperty, value); }
        }

        public virtual DataTemplate CellEditingTemplate
        {
            get { return (DataTemplate)GetValue(CellEditingTemplateProperty); }
            set { SetValue(CellEditingTemplateProperty, value); }
        }

        public virtual DataTemplateSelector CellEditingTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(CellEditingTemplateSelectorProperty); }
            set { SetValue(CellEditingTemplateSelectorProperty, value); }
        }

        public virtual DataTemplateSelector CellTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(CellTemplateSelectorProperty); }
            set { SetValue(CellTemplateSelectorProperty, value); }
        }

        protected internal override void InitRawColumn()
        {
            base.InitRawColumn();
            // A tree column binds none of the four template properties to the raw column.
            if (!IsTreeColumn)
            {
                Bind(DataGridTemplateColumn.CellTemplateProperty);
                Bind(DataGridTemplateColumn.CellTemplateSelectorProperty);
                Bind(DataGridTemplateColumn.CellEditingTemplateProperty);
                Bind(DataGridTemplateColumn.CellEditingTemplateSelectorProperty);
            }
            else
            {
                // Tree stays null until SetTreeGrid is called, and SetTreeGrid registers the
                // column at that point.
                if (Tree != null)
                {
                    Tree.TreeColumn = this;
                }
            }
        }

        private ITreeGrid Tree;

        public void SetTreeGrid(ITreeGrid tree)
        {
            Tree = tree;
            SynchronieIsTreeColumn();
        }

        /// <summary>
        /// Only the CellTemplate binding is toggled here; the selector and editing template
        /// bindings made in InitRawColumn are left as they are.
        /// </summary>
        private void SynchronieIsTreeColumn()
        {
            if (Tree != null)
            {
                if (!IsTreeColumn)
                {
                    Bind(DataGridTemplateColumn.CellTemplateProperty);
                }
                else
                {
                    BindingOperations.ClearBinding(RawColumn, DataGridTemplateColumn.CellTemplateProperty);
                }

                if (IsTreeColumn)
                {
                    Tree.TreeColumn = this;
                }
                else
                {
                    // The grid's TreeColumn is cleared only when it points at this column, so
                    // switching off some other column keeps the current tree column registered.
                    if (Tree.TreeColumn == this)
                    {
                        Tree.TreeColumn = null;
                    }
                }
            }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // Each IsTreeColumn change, including one made by Assign, re-syncs the grid when Tree
            // is set.
            if (e.Property == IsTreeColumnProperty)
            {
                SynchronieIsTreeColumn();
            }
        }


        /// <summary>
        /// Returns a blank column of this same type, which Assign then fills in.
        /// </summary>
        protected override TreeGridColumn CreateInstance()
        {
            return new TreeGridTemplateColumn();
        }

        /// <summary>
        /// Copies only the two templates and IsTreeColumn. Setting IsTreeColumn through its
        /// property raises OnPropertyChanged when the value differs, which updates the grid's
        /// TreeColumn.
        /// </summary>
        protected override void Assign(TreeGridColumn source)
        {
            base.Assign(source);
            var source2 = source as TreeGridTemplateColumn;
            if (source2 != null)
            {
                CellEditingTemplate = source2.CellEditingTemplate;
                CellTemplate = source2.CellTemplate;
                IsTreeColumn = source2.IsTreeColumn;
            }
        }
    }
}
