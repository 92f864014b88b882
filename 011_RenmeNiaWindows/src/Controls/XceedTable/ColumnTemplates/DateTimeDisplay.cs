using System;
using System.Windows;
using RenmeNia.Util.Sys;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates
{
    /// <summary>
    /// Shows the date and time of a date-time value; an empty text for other values.
    /// </summary>
    internal class DateTimeDisplay : StringDisplay
    {
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == ValueProperty)
            {
                textBlock.Text = GetDisplayString(CellValue(e.NewValue) as DateTime?);
            }
        }

        protected virtual string GetDisplayString(DateTime? dt)
        {
            return InoDateTime.GetDateTimeDisplayString(dt);
        }
    }

    /// <summary>
    /// Shows only the date part of the date-time value.
    /// </summary>
    internal class DateDisplay : DateTimeDisplay
    {
        protected override string GetDisplayString(DateTime? dt)
        {
            return dt.HasValue ? InoDateTime.GetDateDisplayString(dt.Value) : "";
        }
    }
}
