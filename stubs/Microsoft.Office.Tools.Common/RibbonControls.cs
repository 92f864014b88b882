// Stand-in for the VSTO runtime (Microsoft.Office.Tools.Ribbon): ribbon controls the add-ins build
// through the factory. The host raises their events (PerformClick and the like).
using System;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools.Ribbon
{
	public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);
	public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);
	public delegate void RibbonLoadImageEventHandler(object sender, RibbonLoadImageEventArgs e);

	public class RibbonControlEventArgs : EventArgs
	{
		public RibbonControlEventArgs(RibbonControl control)
		{
			Control = control;
		}

		public RibbonControl Control { get; }
	}

	public class RibbonUIEventArgs : EventArgs
	{
		public RibbonUIEventArgs(IRibbonUI ribbonUI)
		{
			RibbonUI = ribbonUI;
		}

		public IRibbonUI RibbonUI { get; }
	}

	/// <summary>
	/// This stub's version is empty, whereas VSTO's carries the name of the requested image and an
	/// Image property that the handler sets.
	/// </summary>
	public class RibbonLoadImageEventArgs : EventArgs
	{
	}

	public interface RibbonComponent
	{
		RibbonComponent Parent { get; }
		IRibbonUI RibbonUI { get; }
		object Tag { get; set; }
		string Name { get; set; }
		void ResumeLayout(bool performLayout);
		void PerformDynamicLayout();
		void PerformLayout();
		void ResumeLayout();
		void SuspendLayout();
	}

	public interface RibbonControl : RibbonComponent
	{
		string Id { get; }
		bool Enabled { get; set; }
		bool Visible { get; set; }
	}

	/// <summary>Members shared by the controls that show a label, an image and tips.</summary>
	public interface RibbonLabeledControl : RibbonControl
	{
		string Label { get; set; }
		Image Image { get; set; }
		string OfficeImageId { get; set; }
		bool ShowImage { get; set; }
		bool ShowLabel { get; set; }
		string ScreenTip { get; set; }
		string SuperTip { get; set; }
		RibbonControlSize ControlSize { get; set; }
		string KeyTip { get; set; }
	}

	public interface RibbonButton : RibbonLabeledControl
	{
		event RibbonControlEventHandler Click;
		string Description { get; set; }
		/// <summary>Raises Click as the host does when the user clicks.</summary>
		void PerformClick();
	}

	public interface RibbonToggleButton : RibbonButton
	{
		bool Checked { get; set; }
	}

	/// <summary>
	/// This stub declares no members of its own, while VSTO's check box has a label, a Checked
	/// state and a Click event.
	/// </summary>
	public interface RibbonCheckBox : RibbonControl
	{
	}

	public interface RibbonLabel : RibbonControl
	{
		string Label { get; set; }
		bool ShowLabel { get; set; }
		string ScreenTip { get; set; }
		string SuperTip { get; set; }
	}

	public interface RibbonSeparator : RibbonControl
	{
	}

	public interface RibbonDropDownItem : RibbonComponent
	{
		string Label { get; set; }
		Image Image { get; set; }
		string OfficeImageId { get; set; }
		string ScreenTip { get; set; }
		string SuperTip { get; set; }
	}

	public interface RibbonComboBox : RibbonLabeledControl
	{
		event RibbonControlEventHandler TextChanged;
		IList<RibbonDropDownItem> Items { get; }
		string Text { get; set; }
		string SizeString { get; set; }
		/// <summary>Sets Text and raises TextChanged, as the host does when the user picks or types a value.</summary>
		void PerformTextChanged(string text);
	}

	public interface RibbonGallery : RibbonLabeledControl
	{
		event RibbonControlEventHandler Click;
		IList<RibbonDropDownItem> Items { get; }
		IList<RibbonControl> Buttons { get; }
		RibbonDropDownItem SelectedItem { get; set; }
		int ColumnCount { get; set; }
		int RowCount { get; set; }
		bool ShowItemLabel { get; set; }
		bool ShowItemSelection { get; set; }
		/// <summary>Selects the item and raises Click, as the host does when the user picks it.</summary>
		void PerformClick(RibbonDropDownItem item);
	}

	public interface RibbonDialogLauncher : RibbonComponent
	{
		Image Image { get; set; }
		string OfficeImageId { get; set; }
		string ScreenTip { get; set; }
		string SuperTip { get; set; }
	}

	public interface RibbonGroup : RibbonControl
	{
		event RibbonControlEventHandler DialogLauncherClick;
		string Label { get; set; }
		IList<RibbonControl> Items { get; }
		RibbonDialogLauncher DialogLauncher { get; set; }
	}

	public interface RibbonTab : RibbonComponent
	{
		string Label { get; set; }
		bool Visible { get; set; }
		IList<RibbonGroup> Groups { get; }
	}

	public interface RibbonOfficeMenu : RibbonComponent
	{
		IList<RibbonControl> Items { get; }
	}

	#region Implementations

	/// <summary>Common state of every ribbon component.</summary>
	internal abstract class RibbonComponentImpl : RibbonComponent
	{
		private static int _nextId;

		public RibbonComponent Parent { get; internal set; }
		public IRibbonUI RibbonUI => (Parent as RibbonComponent)?.RibbonUI;
		public object Tag { get; set; }
		public string Name { get; set; }
		public string Id { get; } = "__vsto_" + ++_nextId;
		public bool Enabled { get; set; } = true;
		public bool Visible { get; set; } = true;
		/// <summary>
		/// As on RibbonBase, the layout calls are empty in this stub, unlike VSTO's, which suspend
		/// and resume layout of the controls.
		/// </summary>
		public void ResumeLayout(bool performLayout) { }
		public void PerformDynamicLayout() { }
		public void PerformLayout() { }
		public void ResumeLayout() { }
		public void SuspendLayout() { }
	}

	internal abstract class RibbonLabeledControlImpl : RibbonComponentImpl
	{
		public string Label { get; set; }
		public Image Image { get; set; }
		public string OfficeImageId { get; set; }
		public bool ShowImage { get; set; }
		public bool ShowLabel { get; set; } = true;
		public string ScreenTip { get; set; }
		public string SuperTip { get; set; }
		public RibbonControlSize ControlSize { get; set; }
		public string KeyTip { get; set; }
	}

	/// <summary>A list that makes the owner the parent of what is added.</summary>
	internal class ChildList<T> : System.Collections.ObjectModel.Collection<T>
	{
		private readonly RibbonComponent _owner;

		public ChildList(RibbonComponent owner)
		{
			_owner = owner;
		}

		protected override void InsertItem(int index, T item)
		{
			if (item is RibbonComponentImpl component) component.Parent = _owner;
			base.InsertItem(index, item);
		}
	}

	internal class RibbonButtonImpl : RibbonLabeledControlImpl, RibbonButton
	{
		public event RibbonControlEventHandler Click;
		public string Description { get; set; }
		public virtual void PerformClick()
		{
			if (Enabled && Visible) Click?.Invoke(this, new RibbonControlEventArgs(this));
		}
	}

	internal class RibbonToggleButtonImpl : RibbonButtonImpl, RibbonToggleButton
	{
		public bool Checked { get; set; }
		public override void PerformClick()
		{
			if (!Enabled || !Visible) return;
			Checked = !Checked;
			base.PerformClick();
		}
	}

	internal class RibbonLabelImpl : RibbonComponentImpl, RibbonLabel
	{
		public string Label { get; set; }
		public bool ShowLabel { get; set; } = true;
		public string ScreenTip { get; set; }
		public string SuperTip { get; set; }
	}

	internal class RibbonSeparatorImpl : RibbonComponentImpl, RibbonSeparator
	{
	}

	internal class RibbonDropDownItemImpl : RibbonComponentImpl, RibbonDropDownItem
	{
		public string Label { get; set; }
		public Image Image { get; set; }
		public string OfficeImageId { get; set; }
		public string ScreenTip { get; set; }
		public string SuperTip { get; set; }
	}

	internal class RibbonComboBoxImpl : RibbonLabeledControlImpl, RibbonComboBox
	{
		public RibbonComboBoxImpl()
		{
			Items = new ChildList<RibbonDropDownItem>(this);
		}

		public event RibbonControlEventHandler TextChanged;
		public IList<RibbonDropDownItem> Items { get; }
		public string Text { get; set; }
		public string SizeString { get; set; }

		public void PerformTextChanged(string text)
		{
			if (!Enabled || !Visible) return;
			Text = text;
			TextChanged?.Invoke(this, new RibbonControlEventArgs(this));
		}
	}

	internal class RibbonGalleryImpl : RibbonLabeledControlImpl, RibbonGallery
	{
		private int _selected = -1;

		public RibbonGalleryImpl()
		{
			Items = new ChildList<RibbonDropDownItem>(this);
			Buttons = new ChildList<RibbonControl>(this);
		}

		public event RibbonControlEventHandler Click;
		public IList<RibbonDropDownItem> Items { get; }
		public IList<RibbonControl> Buttons { get; }

		public RibbonDropDownItem SelectedItem
		{
			get => _selected >= 0 && _selected < Items.Count ? Items[_selected] : null;
			set => _selected = value == null ? -1 : Items.IndexOf(value);
		}

		public int ColumnCount { get; set; }
		public int RowCount { get; set; }
		public bool ShowItemLabel { get; set; } = true;
		public bool ShowItemSelection { get; set; }

		public void PerformClick(RibbonDropDownItem item)
		{
			if (!Enabled || !Visible) return;
			SelectedItem = item;
			Click?.Invoke(this, new RibbonControlEventArgs(this));
		}
	}

	internal class RibbonDialogLauncherImpl : RibbonComponentImpl, RibbonDialogLauncher
	{
		public Image Image { get; set; }
		public string OfficeImageId { get; set; }
		public string ScreenTip { get; set; }
		public string SuperTip { get; set; }
	}

	internal class RibbonGroupImpl : RibbonComponentImpl, RibbonGroup
	{
		private RibbonDialogLauncher _launcher;

		public RibbonGroupImpl()
		{
			Items = new ChildList<RibbonControl>(this);
		}

		public event RibbonControlEventHandler DialogLauncherClick;
		public string Label { get; set; }
		public IList<RibbonControl> Items { get; }

		public RibbonDialogLauncher DialogLauncher
		{
			get => _launcher;
			set
			{
				_launcher = value;
				if (value is RibbonComponentImpl component) component.Parent = this;
			}
		}
	}

	internal class RibbonTabImpl : RibbonComponentImpl, RibbonTab
	{
		public RibbonTabImpl()
		{
			Groups = new ChildList<RibbonGroup>(this);
		}

		public string Label { get; set; }
		public IList<RibbonGroup> Groups { get; }
	}

	internal class RibbonOfficeMenuImpl : RibbonComponentImpl, RibbonOfficeMenu
	{
		public RibbonOfficeMenuImpl()
		{
			Items = new ChildList<RibbonControl>(this);
		}

		public IList<RibbonControl> Items { get; }
	}

	#endregion
}
