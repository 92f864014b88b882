/*
 * Text column wrapper that passes a binding and two styles through to the underlying
 * DataGridTextColumn. Binding is a plain property held in a field, and it is pushed to RawColumn
 * when set and again in InitRawColumn. The styles are dependency properties, pushed in
 * InitRawColumn and again on each change. Several members cast RawColumn to DataGridTextColumn, so
 * the raw column must be of that type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace RenmeNia.Windows.Controls.TreeGrid
{
    public class TreeGridTextColumn : TreeGridColumn
    {
        public static readonly System.Windows.DependencyProperty ElementStyleProperty = DependencyProperty.Register("ElementStyle", typeof(System.Windows.Style), typeof(TreeGridColumn));
        public static readonly System.Windows.DependencyProperty EditingElementStyleProperty = DependencyProperty.Register("EditingElementStyle", typeof(System.Windows.Style), typeof(TreeGridColumn));


        /// <summary>
        /// Not a dependency property, so it cannot be set by a style or a data binding, and a
        /// change raises no property change notification.
        /// </summary>
        public virtual System.Windows.Data.Binding Binding
        {
            get
            {
                return getBinding();
            }
            set
            {
                setBinding(value);
            }
        }

        public virtual System.Windows.Style ElementStyle
        {
            get { return (System.Windows.Style)GetValue(ElementStyleProperty); }
            set { SetValue(ElementStyleProperty, value); }
        }

        public virtual System.Windows.Style EditingElementStyle
        {
            get { return (System.Windows.Style)GetValue(EditingElementStyleProperty); }
            set { SetValue(EditingElementStyleProperty, value); }
        }

        private Binding _Binding;
        private Binding getBinding()
        {
            return _Binding;
        }
        private void setBinding(Binding value)
        {
            _Binding = value;

            // Before the raw column exists, the value only waits in the field; InitRawColumn
            // applies it later.
            if (RawColumn != null)
            {
                ((DataGridTextColumn)RawColumn).Binding = Binding;
            }
        }

        protected internal override void InitRawColumn()
        {
            base.InitRawColumn();
            ((DataGridTextColumn)RawColumn).Binding = Binding;
            // A null style is skipped, so the raw column keeps its own default style.
            if (ElementStyle != null)
            {
                ((DataGridTextColumn)RawColumn).ElementStyle = ElementStyle;
            }

            if (EditingElementStyle != null)
            {
                ((DataGridTextColumn)RawColumn).EditingElementStyle = EditingElementStyle;
            }
        }

        protected override TreeGridColumn CreateInstance()
        {
            return new TreeGridTextColumn();
        }

        /// <summary>
        /// Only Binding is copied; the two styles are not.
        /// </summary>
        protected override void Assign(TreeGridColumn source)
        {
            base.Assign(source);
            var source2 = source as TreeGridTextColumn;
            if (source2 != null)
            {
                Binding = source2.Binding;
            }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == ElementStyleProperty)
            {
                // The type check also skips the update while RawColumn is still null.
                if (RawColumn is DataGridTextColumn)
                {
                    // A null style clears the raw column's local value so that it falls back to
                    // its default, instead of storing null there.
                    if (ElementStyle != null)
                        ((DataGridTextColumn)RawColumn).ElementStyle = ElementStyle;
                    else RawColumn.ClearValue(DataGridTextColumn.ElementStyleProperty);
                }
            }
            else if (e.Property == EditingElementStyleProperty)
            {
                if (RawColumn is DataGridTextColumn)
                {
                    if (EditingElementStyle != null)
                        ((DataGridTextColumn)RawColumn).EditingElementStyle = EditingElementStyle;
                    else RawColumn.ClearValue(DataGridTextColumn.EditingElementStyleProperty);
                }
            }
        }
    }
}
