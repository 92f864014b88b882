// Stand-in for the Xceed DataGrid for WPF (Xceed.Wpf.DataGrid): views and themes.
using System.Collections.ObjectModel;
using System.Windows;

namespace Xceed.Wpf.DataGrid.Views
{
	public abstract class Theme : DependencyObject { }

	public class ZuneNormalColorTheme : Theme { }

	public abstract class ViewBase : DependencyObject
	{
		public Theme Theme { get; set; }
		public ObservableCollection<DataTemplate> FixedHeaders { get; } = new ObservableCollection<DataTemplate>();
	}

	public class TableView : ViewBase { }
}
