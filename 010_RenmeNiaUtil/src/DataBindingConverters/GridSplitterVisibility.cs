/*
 * Shows or hides one grid row or column and its splitter while keeping the sizes the user chose.
 * Bindings mirror the Height or Width of the managed definition and its base definition into
 * Length1 and Length2. OnPropertyChanged stores changes to those lengths in the remembered pair
 * only while IsVisible is true. Changing IsVisible, directly or through Bind, runs SyncIsVisible.
 * Hiding saves both lengths and sets the managed definition to Auto. Showing writes the lengths
 * back from RestoreFunc or from the remembered pair. RememberFunc, when set, receives every saved
 * pair.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;

namespace RenmeNia.Util.DataBindingConverters {
	public class GridSplitterVisibility : DependencyObject {
		public static readonly DependencyProperty Length1Property =
			DependencyProperty.Register("Length1", typeof(GridLength), typeof(GridSplitterVisibility));
		public static readonly DependencyProperty Length2Property =
			DependencyProperty.Register("Length2", typeof(GridLength), typeof(GridSplitterVisibility));
		public static readonly DependencyProperty IsVisibleProperty =
			DependencyProperty.Register("IsVisible", typeof(bool), typeof(GridSplitterVisibility));

		(GridLength, GridLength) _remember = (new GridLength(1, GridUnitType.Star), new GridLength(1, GridUnitType.Star));

		#region Construction

		public GridSplitterVisibility(RowDefinition row, RowDefinition baseRow, GridSplitter splitter = null) { 
			Splitter = splitter;
			Row = row;
			BaseRow = baseRow;
			// IsVisible defaults to false, so setting it to true raises a change and runs
			// SyncIsVisible. RestoreFunc is still unset at this point, so the 1* defaults are
			// applied to both definitions. Starting true also ensures that a later false from Bind
			// is a real change, which hides the row.
			IsVisible = true; // Must always start visible!
			// Bindings without a mode copy each definition's Height into Length1 and Length2, so
			// dragging the splitter shows up as a property change.
			var beRow = new Binding("Height") { Source = Row };
			BindingOperations.SetBinding(this, Length1Property, beRow);
			var beBaseRow = new Binding("Height") { Source = BaseRow };
			BindingOperations.SetBinding(this, Length2Property, beBaseRow);
		}

		public GridSplitterVisibility(ColumnDefinition col, ColumnDefinition baseCol, GridSplitter splitter = null) { 
			Splitter = splitter;
			Col = col;
			BaseCol = baseCol;
			IsVisible = true; // Must always start visible!
			var beCol = new Binding("Width") { Source = Col };
			BindingOperations.SetBinding(this, Length1Property, beCol);
			var beBaseCol = new Binding("Width") { Source = BaseCol };
			BindingOperations.SetBinding(this, Length2Property, beBaseCol);
		}

		#endregion Construction

		#region Properties

		public RowDefinition Row { get; }
		public RowDefinition BaseRow { get; }
		public GridSplitter Splitter { get; }
		public ColumnDefinition Col { get; }
		public ColumnDefinition BaseCol { get; }

		/// <summary>
		/// Setting the pair while visible applies it to the definitions at once. While hidden, the
		/// pair is only stored until the next show.
		/// </summary>
		public (GridLength, GridLength) Remember {
			get { return _remember; }
			set { 
				_remember = value;
				if (IsVisible) SyncIsVisible();
			}
		}

		public GridLength Length1 {
			get { return (GridLength)GetValue(Length1Property); }
			set { SetValue(Length1Property, value); }
		}
		public GridLength Length2 {
			get { return (GridLength)GetValue(Length2Property); }
			set { SetValue(Length2Property, value); }
		}
		public Action<(GridLength, GridLength)> RememberFunc { get; set; }
		public Func<(GridLength, GridLength)> RestoreFunc { get; set; }

		public bool IsVisible {
			get { return (bool)GetValue(IsVisibleProperty); }
			set { SetValue(IsVisibleProperty, value); }
		}

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e) {
			base.OnPropertyChanged(e);
			if (e.Property == IsVisibleProperty) {
				SyncIsVisible();
			}
			else if (e.Property == Length1Property) { // Length1 should only ever be private set by our framework, so user explicitly changed the 1st length!
				if (IsVisible) { // Only remember if user changed the length while splitter is visible!
					// This guard also keeps the Auto size written while hiding out of the
					// remembered pair.
					_remember.Item1 = Length1;
					RememberFunc?.Invoke(Remember);
				}
			}
			else if (e.Property == Length2Property) { // Length2 should only ever be private set by our framework, so user explicitly changed the 2nd length!
				if (IsVisible) { // Only remember if user changed the length while splitter is visible!
					_remember.Item2 = Length2;
					RememberFunc?.Invoke(Remember);
				}
			}
		}

		#endregion Properties

		#region Methods

		void SyncIsVisible() {
			if (IsVisible) {
				// RestoreFunc wins when it is set; otherwise the stored pair is used. Writing the
				// sizes raises Length1 and Length2 changes while visible, which store the same
				// values again.
				var(g1, g2) = RestoreFunc?.Invoke() ?? Remember;
				if (Row != null) {
					Row.Height = g1;
					BaseRow.Height = g2;
				}
				else if (Col != null) {
					Col.Width = g1;
					BaseCol.Width = g2;
				}
				if (Splitter != null) Splitter.Visibility = Visibility.Visible;
			}
			else {
				// Copies of both current lengths are saved before the managed definition becomes
				// Auto. The base definition keeps its size.
				if (Row != null && BaseRow != null) {
					var g1 = new GridLength(Row.Height.Value, Row.Height.GridUnitType);
					var g2 = new GridLength(BaseRow.Height.Value, BaseRow.Height.GridUnitType);
					_remember = (g1, g2);
					RememberFunc?.Invoke(Remember);
					Row.Height = GridLength.Auto;
				}
				else if (Col != null) {
					var g1 = new GridLength(Col.Width.Value, Col.Width.GridUnitType);
					var g2 = new GridLength(BaseCol.Width.Value, BaseCol.Width.GridUnitType);
					_remember = (g1, g2);
					RememberFunc?.Invoke(Remember);
					Col.Width = GridLength.Auto;
				}
				if (Splitter != null) Splitter.Visibility = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// propName is a binding path on source. Each change of that property flows into IsVisible
		/// and triggers the sync.
		/// </summary>
		public void Bind(object source, string propName) {
			var be = new Binding(propName) { Source = source };
			BindingOperations.SetBinding(this, IsVisibleProperty, be);
		}

		#endregion Methods
	}
}
