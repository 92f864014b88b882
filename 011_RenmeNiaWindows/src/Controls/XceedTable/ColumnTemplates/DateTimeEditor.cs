using System;
using System.Windows;
using System.Windows.Media;
using ActiproSoftware.Windows.Controls.Editors;
using RenmeNia.Windows.Controls.DateTimeEdit;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates
{
    /// <summary>
    /// Editor for date-time cells; a cleared box gives no value.
    /// </summary>
    internal class DateTimeEditor : BaseTemplate
    {
        protected DateTimeEditBox DTCtrl;

        public DateTimeEditor()
            : this(new InoDateTimeEditBox())
        {
        }

        protected DateTimeEditor(DateTimeEditBox dtCtrl)
        {
            DTCtrl = dtCtrl;
            DTCtrl.IsNullAllowed = true;
            DTCtrl.BorderThickness = new Thickness(0);
            DTCtrl.Background = Brushes.Transparent;
            DTCtrl.ValueChanged += DTCtrl_ValueChanged;
            Container.Children.Add(DTCtrl);
        }

        void DTCtrl_ValueChanged(object sender, RoutedPropertyChangedEventArgs<DateTime?> e)
        {
            // Before Loaded the change comes from OnPropertyChanged and is not written back.
            if (IsLoaded) Value = DTCtrl.Value;
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == ValueProperty)
            {
                DTCtrl.Value = CellValue(e.NewValue) as DateTime?;
            }
        }
    }

    /// <summary>
    /// Date-time editor using a date-only edit box.
    /// </summary>
    internal class DateEditor : DateTimeEditor
    {
        public DateEditor()
            : base(new InoDateEditBox())
        {
        }
    }
}
