using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Markup;

namespace RenmeNia.Windows.Controls.ExtListView
{

    public class ExtGridView : GridView
    {

        #region Events

        #region Click
        private GridViewColumnHeader _LastHeaderClicked = null;
        private System.ComponentModel.ListSortDirection? _LastDirection = null;
        #endregion

        #region Adorner
        #region header templates

        private static DataTemplate headerTemplateArrowDown = null;
        private static DataTemplate headerTemplateArrowUp = null;
        #endregion
        #endregion

        #endregion
        private ExtListView _Parent;

        #region Events


        #region IsHeaderVisible

        /// <summary>
        /// Identifies the <see cref="IsHeaderVisible"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsHeaderVisibleProperty =
            DependencyProperty.Register("IsHeaderVisible", typeof(bool), typeof(ExtGridView),
            new FrameworkPropertyMetadata(true));

        /// <summary>
        /// Indicates whether header is visible.
        /// </summary>
        /// <returns>true if header is visible; otherwise false.</returns>
        public bool IsHeaderVisible
        {
            get
            {
                return (bool)this.GetValue(ExtGridView.IsHeaderVisibleProperty);
            }
            set
            {
                this.SetValue(ExtGridView.IsHeaderVisibleProperty, value);
            }
        }

        #endregion

        #region IsSortingOnHeaderClick

        /// <summary>
        /// Identifies the <see cref="IsSortingOnHeaderClick"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSortingOnHeaderClickProperty =
            DependencyProperty.Register("IsSortingOnHeaderClick", typeof(bool), typeof(ExtGridView));

        /// <summary>
        /// Indicates whether a click on a header sorts by its column.
        /// </summary>
        /// <returns>true if sorting on header click is enabled; otherwise false.</returns>
        public virtual bool IsSortingOnHeaderClick
        {
            get
            {
                return (bool)this.GetValue(ExtGridView.IsSortingOnHeaderClickProperty);
            }
            set
            {
                this.SetValue(ExtGridView.IsSortingOnHeaderClickProperty, value);
            }
        }

        #endregion

        #region AutoAdjustColumns

        /// <summary>
        /// Identifies the <see cref="AutoAdjustColumns"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AutoAdjustColumnsProperty =
            DependencyProperty.Register("AutoAdjustColumns", typeof(bool), typeof(ExtGridView));

        /// <summary>
        /// Indicates whether column widths are adjusted automatically.
        /// </summary>
        /// <returns>true if columns are adjusted automatically; otherwise false.</returns>
        public virtual bool AutoAdjustColumns
        {
            get
            {
                return (bool)this.GetValue(ExtGridView.AutoAdjustColumnsProperty);
            }
            set
            {
                this.SetValue(ExtGridView.AutoAdjustColumnsProperty, value);
            }
        }

        #endregion
        #endregion

        #region Contructur

        public ExtGridView()
            : base()
        {
            if (headerTemplateArrowUp == null)
                headerTemplateArrowUp =
                XamlReader.Parse("<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"><DockPanel><TextBlock Text=\"{Binding}\" HorizontalAlignment=\"Center\" /><Path Data=\"M5,10L15,10 10,5 5,10\" Fill=\"#FF808080\" StrokeThickness=\"1\" Name=\"arrow\" /></DockPanel></DataTemplate>") as DataTemplate;

            if (headerTemplateArrowDown == null)
                headerTemplateArrowDown =
                XamlReader.Parse("<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"><DockPanel><TextBlock Text=\"{Binding}\" HorizontalAlignment=\"Center\" /><Path Data=\"M5,5L10,10 15,5 5,5\" Fill=\"#FF808080\" StrokeThickness=\"1\" Name=\"arrow\" /></DockPanel></DataTemplate>") as DataTemplate;


            this.IsSortingOnHeaderClick = true;
            this.AutoAdjustColumns = true;
        }

        public ExtGridView(ExtListView parent)
            : this()
        {
            _Parent = parent;
        }



        #endregion

        #region Sorting
        /// <summary>
        /// Sorts by the selected column.
        /// </summary>
        internal void Sort(GridViewColumnHeader byHeader)
        {
            if (byHeader == null)
                return;
            System.ComponentModel.ListSortDirection? dir = null;

            if (byHeader != null && byHeader.Role != GridViewColumnHeaderRole.Padding)
            {
                if (byHeader != _LastHeaderClicked)
                    dir = System.ComponentModel.ListSortDirection.Ascending;
                else
                {
                    if (_LastDirection == null)
                        dir = System.ComponentModel.ListSortDirection.Ascending;
                    else if (_LastDirection == System.ComponentModel.ListSortDirection.Ascending)
                        dir = System.ComponentModel.ListSortDirection.Descending;
                    else
                        dir = null;
                }

                ValueHelper sortBy = getMemberNameByHeader(byHeader.Column.Header);
                if (sortBy == null)
                    return;
                applySort(sortBy.HeaderValue, dir);

                if (dir == System.ComponentModel.ListSortDirection.Ascending)
                    byHeader.Column.HeaderTemplate = headerTemplateArrowUp;
                else if (dir == System.ComponentModel.ListSortDirection.Descending)
                    byHeader.Column.HeaderTemplate = headerTemplateArrowDown;
                else
                    byHeader.Column.HeaderTemplate = null;

                adjustColumn(byHeader.Column);

                if (_LastHeaderClicked != null && _LastHeaderClicked != byHeader)
                    _LastHeaderClicked.Column.HeaderTemplate = null;

                _LastHeaderClicked = byHeader;
                _LastDirection = dir;
            }
        }

        private void applySort(string sortBy, System.ComponentModel.ListSortDirection? direction)
        {
            if (Parent != null && Parent.ItemsSource != null)
            {
                bool adjust = AutoAdjustColumns;
                AutoAdjustColumns = false;

                ICollectionView dataView = CollectionViewSource.GetDefaultView(Parent.ItemsSource);

                dataView.SortDescriptions.Clear();
                if (direction != null)
                {
                    SortDescription sd = new SortDescription(sortBy, (System.ComponentModel.ListSortDirection)direction);
                    dataView.SortDescriptions.Add(sd);
                }
                dataView.Refresh();
                AutoAdjustColumns = adjust;
            }
        }
        #endregion

        #region login for ExportToClipboard

        #region data access routines

        private ValueHelper getMemberNameByHeader(object header)
        {
            foreach (GridViewColumn col in this.Columns)
            {
                if (col.Header == header)
                {
                    if (col.CellTemplateSelector != null)
                    {
                        if (col is ExtGridViewColumn)
                        {
                            ExtGridViewColumn insextcol = (ExtGridViewColumn)col;
                            if (insextcol.ColumnType == null)
                                return null;

                            return new ValueHelper(insextcol.ColumnType.ToString());
                        }

                        else
                            continue;
                    }

                    Binding bind = col.DisplayMemberBinding as Binding;
                    if (bind == null)
                        return null;
                    if (bind.Path == null)
                        return null;

                    return new ValueHelper(bind.Path.Path, bind.Converter, bind.ConverterParameter, bind.ConverterCulture);
                }
            }
            return null;
        }
        private ValueHelper getMemberName(GridViewColumn col)
        {
            if (col.CellTemplateSelector != null)
            {
                if (col is ExtGridViewColumn)
                {

                    ExtGridViewColumn insextcol = (ExtGridViewColumn)col;
                    if (insextcol.ColumnType == null)
                        return null;

                    return new ValueHelper(insextcol.ColumnType.ToString());
                }
            }
            else
            {
                Binding bind = col.DisplayMemberBinding as Binding;

                if ((bind == null) || (bind.Path == null))
                    return null;

                return new ValueHelper(bind.Path.Path, bind.Converter, bind.ConverterParameter, bind.ConverterCulture);
            }

            return null;
        }
        internal virtual ExtListView Parent
        {
            get
            {
                return _Parent;
            }
            set
            {
                _Parent = value;
            }
        }

        #endregion 
        #region Export
        #region oAdjustColumns
        private void oAdjustColumns()
        {
            if (this.AutoAdjustColumns)
            {
                foreach (GridViewColumn col in this.Columns)
                {
                    adjustColumn(col);
                }
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        [System.Diagnostics.DebuggerNonUserCode]
        public virtual void AdjustColumns()
        {
            this.oAdjustColumns();
        }
        private void adjustColumn(GridViewColumn col)
        {
            if (double.IsNaN(col.Width))
            {
                col.Width = col.ActualWidth;
                if (col is ExtGridViewColumn)
                    col.Width = ((ExtGridViewColumn)col).MaxWidth;
                else
                    col.Width = double.NaN;
            }
        }
        #endregion

        #region OnPropertyChanged

        /// <summary>
        /// Updates the column header style when <see cref="IsHeaderVisible"/> changes.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.Property == IsHeaderVisibleProperty && e.NewValue is bool)
            {
                Style style = new Style();
                style.TargetType = typeof(GridViewColumnHeader);
                if ((bool)e.NewValue)
                {
                    style.Setters.Add(new Setter(GridViewColumnHeader.VisibilityProperty, Visibility.Visible));
                }
                else
                {
                    style.Setters.Add(new Setter(GridViewColumnHeader.VisibilityProperty, Visibility.Collapsed));
                }

                this.ColumnHeaderContainerStyle = style;
            }
        }
        #endregion

        
       
        #region export to clipboard

                      
        private void exportToClipboard()
        {
            string html = this.toHtml();
            string text = this.toText();

            System.Windows.Clipboard.Clear();
            DataObject data = new DataObject();
            data.SetData(DataFormats.Html, html, true);
            data.SetData(DataFormats.Text, text, true);
            System.Windows.Clipboard.SetDataObject(data, true);
        }
        #region html
        private string toHtml()
        {
            string start = "###START##";
            string end = "###END####";
            int offset = 10;   // header string length
            string htmlString = "Version:1.0" + Environment.NewLine
                                 + "StartHTML:-1" + Environment.NewLine
                                 + "EndHTML:-1" + Environment.NewLine
                                 + "StartFragment:" + start + Environment.NewLine
                                 + "EndFragment:" + end + Environment.NewLine
                                 + "<!--StartFragment-->";

            string prolog = (htmlString.Length - start.Length + offset).ToString();
            string helper = prolog;
            for (int i = 0; i < (offset - prolog.Length); i++)
                helper = helper.Insert(0, "0");

            htmlString = htmlString.Replace(start, helper) + "<TABLE>";

            string epilog = "</TABLE>";
            string dataStart = "";
            string rowStart = "<TR>";
            string rowEnd = "</TR>";
            string dataEntryStart = "<TD>";
            string dataEntryEnd = "</TD>";
            string emptyCell = dataEntryStart + dataEntryEnd;

            htmlString = this.export(htmlString, epilog, dataStart, rowStart, rowEnd, dataEntryStart, dataEntryEnd, emptyCell);

            htmlString = htmlString + Environment.NewLine + "<!--EndFragment-->";

            int epilogEnd = htmlString.Length - end.Length;
            helper = epilogEnd.ToString();
            for (int i = 0; i < (offset - epilogEnd.ToString().Length); i++)
                helper = helper.Insert(0, "0");
            htmlString = htmlString.Replace(end, helper);

            return htmlString;
        }
        #endregion
        #region toText
        private string toText()
        {
            string prolog = "";
            string epilog = "";
            string dataSeparator = "\t";
            string rowStart = "";
            string rowEnd = Environment.NewLine;

            string dataEntryStart = "";
            string dataEntryEnd = "";
            string emptyCell = "\t";

            return this.export(prolog, epilog, dataSeparator, rowStart, rowEnd, dataEntryStart, dataEntryEnd, emptyCell);

        }
        #endregion

        private string export(string prolog, string epilog, string dataSeparator, string rowStart, string rowEnd, string dataEntryStart, string dataEntryEnd, string emptyCellValue)
        {

            StringBuilder sb = new StringBuilder();
            List<string> headerOrder = new List<string>();
            Dictionary<string, ValueHelper> nameLookup = new Dictionary<string, ValueHelper>();


            sb.Append(prolog);

            if (this.IsHeaderVisible)
            {
                // export header names 
                sb.Append(rowStart);
                foreach (GridViewColumn col in this.Columns)
                {
                    sb.Append(dataEntryStart + col.Header + dataEntryEnd + dataSeparator);
                    ValueHelper m = getMemberNameByHeader(col.Header);
                    if (m == null)
                    {
                        headerOrder.Add(null);
                        continue;
                    }
                    string name = m.HeaderValue;
                    headerOrder.Add(name);
                    nameLookup.Add(name, m);
                }
                sb.Append(rowEnd);
            }
            else
            {
                foreach (GridViewColumn col in this.Columns)
                {
                    ValueHelper m = getMemberName(col);
                    if (m == null)
                    {
                        headerOrder.Add(null);
                        continue;
                    }
                    string name = m.HeaderValue;
                    headerOrder.Add(name);
                    nameLookup.Add(name, m);
                }
            }

            foreach (object source in Parent.Items)
            {
                sb.Append(rowStart);
                PropertyInfo[] pifs = source.GetType().GetProperties();

                List<string> items = new List<string>();
                for (int i = 0; i < headerOrder.Count; i++)
                {
                    items.Add(emptyCellValue);
                }

                for (int i = 0; i < pifs.Length; i++)
                {
                    PropertyInfo pi = pifs[i];
                    if (headerOrder.Contains(pi.Name))
                    {
                        object val = pi.GetValue(source, null);
                        if (val != null)
                        {
                            string o = dataEntryStart + nameLookup[pi.Name].Convert(val) + dataEntryEnd + dataSeparator;
                            int ind = headerOrder.IndexOf(pi.Name);
                            items[ind] = o;
                        }
                    }
                }

                foreach (string s in items)
                    sb.Append(s);

                sb.Append(rowEnd);
            }
            sb.Append(epilog);
            return sb.ToString();
        }
        #endregion
        #endregion
        #endregion

        #region inner class ValueHelper

        internal class ValueHelper
        {
            private string name;
            private IValueConverter converter;
            private object parameter;
            private System.Globalization.CultureInfo culture;
            public string Name
            {
                get
                {
                    return this.doConvert(name);
                }
                private set { name = value; }
            }

            public ValueHelper(string name, IValueConverter converter, object parameter, System.Globalization.CultureInfo culture)
            {
                this.name = name;
                this.converter = converter;
                this.parameter = parameter;
                this.culture = culture;
            }
            public ValueHelper(string name)
                : this(name, null, null, null)
            { }
            public string HeaderValue
            {
                get { return name; }
            }
            public string Convert(object val)
            {
                return this.doConvert(val);
            }
            private string doConvert(object val)
            {
                if (converter == null)
                    return val.ToString();

                object o = converter.Convert(val, null, this.parameter, this.culture);
                if (o is string)
                    return (string)o;
                if (o != null)
                    return o.ToString();
                return "";
            }
        }
        #endregion
    }
}
