// Stand-in for the VSTO runtime (Microsoft.Office.Tools): the add-in base, its factory and its custom task panes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.Office.Tools
{
	/// <summary>What Globals.Factory hands out; the ribbon factory is one per add-in.</summary>
	public class Factory
	{
		private readonly RibbonFactory _ribbonFactory = new RibbonFactory();

		public RibbonFactory GetRibbonFactory() => _ribbonFactory;
	}

	/// <summary>A pane of the host's window showing a user control.</summary>
	public class CustomTaskPane : IDisposable
	{
		private bool _visible;

		internal CustomTaskPane(UserControl control, string title, object window)
		{
			Control = control;
			Title = title;
			Window = window;
		}

		public event EventHandler VisibleChanged;

		public UserControl Control { get; }

		public string Title { get; }

		public object Window { get; }

		public int Width { get; set; } = 300;

		public int Height { get; set; } = 300;

		public MsoCTPDockPositionRestrict DockPositionRestrict { get; set; }

		public bool Visible
		{
			get => _visible;
			set
			{
				if (_visible == value) return;
				_visible = value;
				VisibleChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public void Dispose() => Control?.Dispose();
	}

	public class CustomTaskPaneCollection : IEnumerable<CustomTaskPane>, IDisposable
	{
		private readonly List<CustomTaskPane> _panes = new List<CustomTaskPane>();

		public int Count => _panes.Count;

		public CustomTaskPane this[int index] => _panes[index];

		/// <summary>
		/// This overload leaves Window null in this stub, whereas VSTO ties a pane added this way
		/// to the host's active window.
		/// </summary>
		public CustomTaskPane Add(UserControl control, string title) => Add(control, title, null);

		public CustomTaskPane Add(UserControl control, string title, object window)
		{
			var pane = new CustomTaskPane(control, title, window);
			_panes.Add(pane);
			return pane;
		}

		public bool Remove(CustomTaskPane customTaskPane)
		{
			customTaskPane?.Dispose();
			return _panes.Remove(customTaskPane);
		}

		public void RemoveAt(int index) => Remove(_panes[index]);

		public void Dispose()
		{
			foreach (var pane in _panes.ToList()) Remove(pane);
		}

		public IEnumerator<CustomTaskPane> GetEnumerator() => _panes.ToList().GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	/// <summary>The add-in as the host loads it: the host calls OnStartup after loading and OnShutdown before unloading.</summary>
	public abstract class AddInBase : Component
	{
		protected AddInBase(Factory factory)
		{
			Factory = factory;
		}

		public Factory Factory { get; }

		public CustomTaskPaneCollection CustomTaskPanes { get; } = new CustomTaskPaneCollection();

		public event EventHandler Startup;

		public event EventHandler Shutdown;

		public virtual void OnStartup() => Startup?.Invoke(this, EventArgs.Empty);

		public virtual void OnShutdown()
		{
			Shutdown?.Invoke(this, EventArgs.Empty);
			CustomTaskPanes.Dispose();
		}
	}
}
