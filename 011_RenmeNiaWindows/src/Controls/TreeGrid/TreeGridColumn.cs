/*
 * Wraps a WPF DataGridColumn so column settings can live on a standalone object and be attached
 * to, detached from, or moved between grid columns. Header, template, visibility, read-only flag
 * and sort settings are dependency properties that InitRawColumn binds onto the attached column by
 * matching property name. The three width values are plain fields, copied onto the column on
 * attach and read back from it on detach. Assigning RawColumn drives the sequence: the old column
 * is detached and its live widths saved, then the new column is bound and given those widths.
 * CellStyle is pushed by a property-change hook instead of a binding.
 */
using RenmeNia.Windows.Controls.TreeGrid.Handler;

using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace RenmeNia.Windows.Controls.TreeGrid
{
    public abstract class TreeGridColumn : DependencyObject
    {
        /// <summary>
        /// Holds MinWidth while no grid column is attached. It starts at the double default of 0.
        /// </summary>
        private double _MinWidth;

        /// <summary>
        /// The grid column currently attached, or null. While it is set, the width properties read
        /// and write through it.
        /// </summary>
        private DataGridColumn _RawColumn;

        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            "Header", typeof(object), typeof(TreeGridColumn));

        public static readonly DependencyProperty HeaderTemplateProperty = DependencyProperty.Register(
            "HeaderTemplate", typeof(DataTemplate), typeof(TreeGridColumn));

        public static readonly DependencyProperty TooltipHandlerProperty = DependencyProperty.Register(
            "TooltipHandler", typeof(ITreeGridColumnTooltipHandler), typeof(TreeGridColumn));

        public static readonly DependencyProperty VisibilityProperty = DependencyProperty.Register(
            "Visibility", typeof(Visibility), typeof(TreeGridColumn));

        public static readonly DependencyProperty DisplayIndexProperty = DependencyProperty.Register(
            "DisplayIndex", typeof(int), typeof(TreeGridColumn));

        public static readonly DependencyProperty SortMemberPathProperty = DependencyProperty.Register(
            "SortMemberPath", typeof(string), typeof(TreeGridColumn));

        /// <summary>
        /// A shared 1* star length, i.e. the column takes one share of the remaining space.
        /// </summary>
        public static DataGridLength WidthStar = new DataGridLength(1, DataGridLengthUnitType.Star);

        public static readonly DependencyProperty SortDirectionProperty = DependencyProperty.Register(
          "SortDirection", typeof(ListSortDirection?), typeof(TreeGridColumn));

        public static readonly DependencyProperty CellStyleProperty = DependencyProperty.Register(
         "CellStyle", typeof(Style), typeof(TreeGridColumn));

        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
         "IsReadOnly", typeof(bool), typeof(TreeGridColumn));

        public static readonly DependencyProperty NameProperty = DependencyProperty.Register(
         "Name", typeof(string), typeof(TreeGridColumn));

        /// <summary>
        /// Width used while detached. It starts as Auto and is handed to each newly attached
        /// column.
        /// </summary>
        private DataGridLength _Width = new DataGridLength(1, DataGridLengthUnitType.Auto);

        private double _MaxWidth = double.PositiveInfinity;

        /// <summary>
        /// Records every property bound through Bind, BindTwoWay or BindTwoWayBack, so
        /// ClearRawColumn knows which bindings to clear.
        /// </summary>
        private List<DependencyProperty> Binded = new List<DependencyProperty>();

        public TreeGridColumn()
        {
            // Overrides the bool default of false, so new columns start read-only unless a caller
            // or Assign changes it.
            this.IsReadOnly = true;
        }

        #region Properties

        #region Header

        public virtual object Header
        {
            get
            {
                return GetValue(HeaderProperty);
            }
            set
            {
                SetValue(HeaderProperty, value);
            }
        }

        #endregion

        #region HeaderTemplate

        public virtual DataTemplate HeaderTemplate
        {
            get
            {
                return (DataTemplate)GetValue(HeaderTemplateProperty);
            }
            set
            {
                SetValue(HeaderTemplateProperty, value);
            }
        }

        #endregion

        #region TooltipHandler

        public virtual ITreeGridColumnTooltipHandler TooltipHandler
        {
            get
            {
                return (ITreeGridColumnTooltipHandler)GetValue(TooltipHandlerProperty);
            }
            set
            {
                SetValue(TooltipHandlerProperty, value);
            }
        }
        #endregion

        #region Visibility

        public virtual Visibility Visibility
        {
            get
            {
                return (Visibility)GetValue(VisibilityProperty);
            }
            set
            {
                SetValue(VisibilityProperty, value);
            }
        }

        #endregion

        #region Width
        public virtual DataGridLength Width
        {
            get
            {
                // When attached, the grid column's width is returned rather than the field, so
                // user resizing shows up here.
                if (RawColumn != null)
                {
                    return RawColumn.Width;
                }
                else
                {
                    return _Width;
                }
            }
            set
            {
                // The field is updated even when attached, so the value survives if the column is
                // later detached.
                _Width = value;
                if (RawColumn != null)
                {
                    RawColumn.Width = value;
                }
            }
        }
        #endregion

        #region MinWidth
        public virtual double MinWidth
        {
            get
            {
                if (RawColumn != null)
                {
                    return RawColumn.MinWidth;
                }
                else
                {
                    return _MinWidth;
                }
            }
            set
            {
                _MinWidth = value;
                if (RawColumn != null)
                {
                    RawColumn.MinWidth = value;
                }
            }
        }

        #endregion

        #region MaxWidth
        public virtual double MaxWidth
        {
            get
            {
                if (RawColumn != null)
                {
                    return RawColumn.MaxWidth;
                }
                else
                {
                    return _MaxWidth;
                }
            }
            set
            {
                _MaxWidth = value;
                if (RawColumn != null)
                {
                    RawColumn.MaxWidth = value;
                }
            }
        }
        #endregion

        #region DisplayIndex
        public virtual int DisplayIndex
        {
            get
            {
                return (int)GetValue(DisplayIndexProperty);
            }
            set
            {
                SetValue(DisplayIndexProperty, value);
            }
        }
        #endregion

        #region SortMemberPath

        public virtual string SortMemberPath
        {
            get
            {
                return (string)GetValue(SortMemberPathProperty);
            }
            set
            {
                SetValue(SortMemberPathProperty, value);
            }
        }

        #endregion

        #region SortDirection
        public virtual ListSortDirection? SortDirection
        {
            get
            {
                return (ListSortDirection?)GetValue(SortDirectionProperty);
            }
            set
            {
                SetValue(SortDirectionProperty, value);
            }
        }

        #endregion

        #region CellStyle

        public virtual Style CellStyle
        {
            get
            {
                return (Style)GetValue(CellStyleProperty);
            }
            set
            {
                SetValue(CellStyleProperty, value);
            }
        }

        #endregion

        #region IsReadOnly

        public virtual bool IsReadOnly
        {
            get
            {
                return (bool)GetValue(IsReadOnlyProperty);
            }
            set
            {
                SetValue(IsReadOnlyProperty, value);
            }
        }

        #endregion
        #region RawColumn

        public DataGridColumn RawColumn {
            get {
                return this._RawColumn;
            }
            set {
                // Guards against reassigning the same column, which would otherwise clear and
                // re-add its bindings for nothing.
                if (!ReferenceEquals(_RawColumn, value))
                {
                    if (RawColumn != null)
                    {
                        // Detaching first saves the old column's widths, so they carry over. For
                        // example, if a user widens column A to 150 and RawColumn is then set to
                        // B, ClearRawColumn stores 150 in _Width and InitRawColumn gives B a width
                        // of 150.
                        ClearRawColumn();
                    }
                    _RawColumn = value;
                    if (RawColumn != null)
                    {
                        InitRawColumn();
                    }
                }
            }
        }

        protected internal virtual void ClearRawColumn()
        {
            // These reads go through the properties while RawColumn is still set, so they capture
            // the grid column's current sizes. They must run before _RawColumn is nulled.
            _Width = Width;
            _MinWidth = MinWidth;
            _MaxWidth = MaxWidth;
            // Calls ClearBinding on the still-attached grid column for each property in Binded.
            foreach (var prop in Binded)
            {
                BindingOperations.ClearBinding(RawColumn, prop);
            }
            _RawColumn = null;
        }
        /// <summary>
        /// Called by the RawColumn setter after _RawColumn already holds the new column, because
        /// every step below dereferences RawColumn.
        /// </summary>
        protected internal virtual void InitRawColumn()
        {
            // Bind uses the target property's own name as the binding path, so it relies on this
            // class declaring a property with the same name.
            Bind(DataGridColumn.HeaderProperty);
            Bind(DataGridColumn.HeaderTemplateProperty);
            Bind(DataGridColumn.VisibilityProperty);
            // Assigning through the properties writes each stored width onto the now-attached
            // column.
            Width = _Width;
            MinWidth = _MinWidth;
            MaxWidth = _MaxWidth;
            Bind(DataGridColumn.IsReadOnlyProperty);
		    // The binding direction is reversed here: this object is the target and the grid
		    // column is the source. DisplayIndex therefore starts from the grid's value, and later
		    // changes flow both ways.
		    BindTwoWayBack(DisplayIndexProperty);
		    Bind(DataGridColumn.SortMemberPathProperty);
            // Two-way, so a sort direction set by the grid, such as a header click, is written
            // back to SortDirection.
            BindTwoWay(DataGridColumn.SortDirectionProperty);

            // Copied once here instead of bound. Later changes are handled in OnPropertyChanged.
            if (this.CellStyle != null)
            {
                this.RawColumn.CellStyle = this.CellStyle;
            }
        }

        #endregion
        internal void Bind(DependencyProperty targetProperty)
        {
            // BindingMode.Default defers to the grid column property's metadata to decide the
            // direction.
            Bind(targetProperty.Name, targetProperty, BindingMode.Default);
        }

        internal void BindTwoWay(DependencyProperty targetProperty)
        {
            Bind(targetProperty.Name, targetProperty, BindingMode.TwoWay);
        }

        internal void BindTwoWayBack(DependencyProperty targetProperty)
        {
            var b = new Binding(targetProperty.Name);
            b.Source = this.RawColumn;
            b.Mode = BindingMode.TwoWay;
            BindingOperations.SetBinding(this, targetProperty, b);
            Binded.Add(targetProperty);
        }

        /// <summary>
        /// Creates a binding whose source is this object and whose target is the attached grid
        /// column's property, then records the property in Binded.
        /// </summary>
        internal void Bind(string path, DependencyProperty targetProperty, BindingMode mode)
        {
            var b = new Binding(path);
            b.Source = this;
            b.Mode = mode;
            BindingOperations.SetBinding(this.RawColumn, targetProperty, b);
            Binded.Add(targetProperty);
        }

        public virtual string Name
        {
            get
            {
                return (string)GetValue(NameProperty);
            }
            set
            {
                SetValue(NameProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// CreateInstance lets each subclass supply its own concrete type, and Assign then fills
        /// the new instance from this one.
        /// </summary>
        public virtual TreeGridColumn Copy()
        {
            TreeGridColumn result = CreateInstance();
            result.Assign(this);
            return result;
        }

        protected abstract TreeGridColumn CreateInstance();

        /// <summary>
        /// If the source is attached, its Width, MinWidth and MaxWidth getters return the grid
        /// column's live sizes. DisplayIndex and SortDirection are not copied, so the copy keeps
        /// its own values for them.
        /// </summary>
        protected virtual void Assign(TreeGridColumn source)
        {
            this.Header = source.Header;
            this.HeaderTemplate = source.HeaderTemplate;
            this.IsReadOnly = source.IsReadOnly;
            this.Visibility = source.Visibility;
            this.Width = source.Width;
            this.MinWidth = source.MinWidth;
            this.MaxWidth = source.MaxWidth;
            this.SortMemberPath = source.SortMemberPath;
            this.CellStyle = source.CellStyle;
            this.TooltipHandler = source.TooltipHandler;
            this.Name = source.Name;
        }

        #region Methods

        /// <summary>
        /// Keeps the attached grid column's CellStyle in step with this object's CellStyle whenever
        /// it changes, because that property is not bound.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (ReferenceEquals(e.Property, CellStyleProperty))
            {
                if (this.RawColumn != null)
                {
                    if (CellStyle != null)
                    {
                        this.RawColumn.CellStyle = this.CellStyle;
                    }
                    else
                    {
                        // Setting null would store null as a local value on the grid column.
                        // ClearValue removes the local value instead, so a style from elsewhere
                        // can apply again.
                        this.RawColumn.ClearValue(DataGridColumn.CellStyleProperty);
                    }
                }
            }
        }

        #endregion
    }
}
