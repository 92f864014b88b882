/*
 * Adds two values that ExtGridView reads from its columns. ColumnType is a dependency property,
 * and its ToString() becomes the sort and export member name for columns that use a cell template
 * selector. MaxWidth is the width ExtGridView assigns when it readjusts a column whose Width is
 * auto (NaN).
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace RenmeNia.Windows.Controls.ExtListView
{
    [Localizability(LocalizationCategory.None, Readability = Readability.Unreadable)]
    [ContentProperty("Header")]
    [StyleTypedProperty(Property = "HeaderContainerStyle", StyleTargetType = typeof(GridViewColumnHeader))]
    public class ExtGridViewColumn : GridViewColumn
    {

        #region Properties

        #region ColumnType

        /// <summary>
        /// Identifies the <see cref="ColumnType"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ColumnTypeProperty =
            DependencyProperty.Register("ColumnType", typeof(object), typeof(ExtGridViewColumn));

        /// <summary>
        /// Gets or sets the column type of this column.
        /// </summary>
        public virtual object ColumnType
        {
            get
            {
                return this.GetValue(ExtGridViewColumn.ColumnTypeProperty);
            }
            set
            {
                this.SetValue(ExtGridViewColumn.ColumnTypeProperty, value);
            }
        }

        #endregion

        #region MaxWidth
        private void setMaxWidth(double value)
        {
            this.maxWidth = value;
        }
        private double getMaxWidth()
        {
            return this.maxWidth;
        }

        /// <summary>
        /// Starts as NaN, so a column that never sets MaxWidth gets NaN again from
        /// ExtGridView.adjustColumn and stays auto-sized.
        /// </summary>
        private double maxWidth = double.NaN;
        /// <summary>
        /// Holds Width of a "close" column
        /// </summary>
        public virtual double MaxWidth
        {
            // This is backed by an ordinary field, not a dependency property, so it cannot be the
            // target of a binding or a style setter.
            get
            {
                return this.getMaxWidth();
            }
            set
            {
                this.setMaxWidth(value);
            }
        }

        #endregion

        #endregion

    }
}
