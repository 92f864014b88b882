// Stand-in for the VSTO runtime (Microsoft.Office.Tools.Ribbon): the ribbon base class, the factory
// and the ribbon collection behind Globals.Ribbons.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools.Ribbon
{
	/// <summary>A ribbon the add-in hands to the host.</summary>
	public interface IRibbonExtension
	{
	}

	public interface OfficeRibbon
	{
		event EventHandler Close;
		event RibbonUIEventHandler Load;
		event RibbonLoadImageEventHandler LoadImage;
		object Context { get; }
		bool Global { get; set; }
		RibbonOfficeMenu OfficeMenu { get; }
		string RibbonId { get; }
		bool StartFromScratch { get; set; }
		IList<RibbonTab> Tabs { get; }
		string RibbonType { get; set; }
	}

	public interface RibbonReadOnlyCollection
	{
		IRibbonExtension GetRibbon(Type customRibbonType);
		IList<IRibbonExtension> GetRibbonContextCollection(object contextWindow, Type customRibbonType);
	}

	/// <summary>Creates the ribbon controls and keeps the ribbons made with it.</summary>
	public class RibbonFactory
	{
		internal readonly List<RibbonBase> Ribbons = new List<RibbonBase>();

		public RibbonButton CreateRibbonButton() => new RibbonButtonImpl();
		public RibbonToggleButton CreateRibbonToggleButton() => new RibbonToggleButtonImpl();
		public RibbonComboBox CreateRibbonComboBox() => new RibbonComboBoxImpl();
		public RibbonDropDownItem CreateRibbonDropDownItem() => new RibbonDropDownItemImpl();
		public RibbonGallery CreateRibbonGallery() => new RibbonGalleryImpl();
		public RibbonLabel CreateRibbonLabel() => new RibbonLabelImpl();
		public RibbonSeparator CreateRibbonSeparator() => new RibbonSeparatorImpl();
		public RibbonDialogLauncher CreateRibbonDialogLauncher() => new RibbonDialogLauncherImpl();
		public RibbonGroup CreateRibbonGroup() => new RibbonGroupImpl();
		public RibbonTab CreateRibbonTab() => new RibbonTabImpl();
	}

	/// <summary>A ribbon: tabs of groups of controls. The host calls PerformLoad once it has shown it.</summary>
	public class RibbonBase : Component, OfficeRibbon, RibbonComponent, IRibbonExtension
	{
		private readonly RibbonOfficeMenuImpl _officeMenu = new RibbonOfficeMenuImpl();
		private IRibbonUI _ribbonUI;

		public RibbonBase(RibbonFactory factory)
		{
			Factory = factory;
			factory.Ribbons.Add(this);
			Tabs = new ChildList<RibbonTab>(this);
		}

		public RibbonFactory Factory { get; }

		public OfficeRibbon Base => this;

		public event EventHandler Close;
		public event RibbonUIEventHandler Load;
		public event RibbonLoadImageEventHandler LoadImage;

		public object Context { get; internal set; }
		public bool Global { get; set; }
		public RibbonOfficeMenu OfficeMenu => _officeMenu;
		public string RibbonId => GetType().FullName;
		public bool StartFromScratch { get; set; }
		public IList<RibbonTab> Tabs { get; }
		public string RibbonType { get; set; }

		public RibbonComponent Parent => null;
		public IRibbonUI RibbonUI => _ribbonUI;
		public object Tag { get; set; }
		public string Name { get; set; }

		/// <summary>
		/// These layout calls do nothing in this stub; in VSTO, SuspendLayout and ResumeLayout hold
		/// back and then apply the layout of the ribbon's controls.
		/// </summary>
		public void ResumeLayout(bool performLayout) { }
		public void PerformDynamicLayout() { }
		public void PerformLayout() { }
		public void ResumeLayout() { }
		public void SuspendLayout() { }

		/// <summary>Raises Load with the host's ribbon handle.</summary>
		public void PerformLoad(IRibbonUI ribbonUI = null)
		{
			_ribbonUI = ribbonUI;
			Load?.Invoke(this, new RibbonUIEventArgs(ribbonUI));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Close?.Invoke(this, EventArgs.Empty);
				Factory.Ribbons.Remove(this);
			}
			base.Dispose(disposing);
		}
	}

	/// <summary>The ribbons made with one factory, found by their type.</summary>
	public class RibbonCollectionBase
	{
		private readonly RibbonFactory _factory;

		public RibbonCollectionBase(RibbonFactory factory)
		{
			_factory = factory;
		}

		public T GetRibbon<T>() where T : RibbonBase => _factory.Ribbons.OfType<T>().FirstOrDefault();

		public IRibbonExtension GetRibbon(Type customRibbonType) => _factory.Ribbons.FirstOrDefault(customRibbonType.IsInstanceOfType);

		public IList<IRibbonExtension> GetRibbonContextCollection(object contextWindow, Type customRibbonType)
			=> _factory.Ribbons.Where(r => customRibbonType.IsInstanceOfType(r) && (contextWindow == null || r.Context == null || Equals(r.Context, contextWindow))).Cast<IRibbonExtension>().ToList();
	}
}
