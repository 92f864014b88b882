using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.CodeDom.Compiler;
using System.Diagnostics;

using RenmeNia.Util.Public;
using RenmeNia.Util.Url;
using RenmeNia.Util;
using RenmeNia.API.icw2meta;
using RenmeNia.IconLibrary;
using RenmeNia.Nls;

using ActiproSoftware.Windows.Controls.Docking;
using Side = ActiproSoftware.Windows.Controls.Side;
using RenmeNia.API.icw2elem;
using ContentManager=RenmeNia.ApplicationFramework.ContentManager;
using RenmeNia.ApplicationFramework.ContentManager;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using RenmeNia.API.srv;
using static RenmeNia.API.srv.LicenseServer;


namespace RenmeNia.ApplicationFramework.Public 
{	
	public class ModelDockSite {
		#region Attributes
		private Model _Model;
		private ModelLogin _Login;
		public bool IsRefreshLock;
		protected bool IsSelectionChangedLock;
		protected ElementSet CurrentElementSet;
		protected bool CurrentContextFlag;
		protected ContentManager.Intern.CheckSelectionMask SelMask;
		internal ADClientAble _ContextElement;
		internal ElementSet _Selection = new ElementSet();

		internal ModelDockSite( ContentManager.Intern.ExtDockSite site ) {		
			
			
			
		}

		// Eigentlich kein Accessor Method, aber es war keine andere Stelle da
		public ContentManager.Intern.ExtToolWindow GetToolWindow(string name) {
			foreach (ToolWindow currentToolWindow in Ino.DockingManager.ToolWindows) {
				if (currentToolWindow.Name == name) {
					return currentToolWindow as ContentManager.Intern.ExtToolWindow;
				}
			}
			return null;
		}

		public void RemoveDeletedElementsFromSelection(List<ADClientAble> affectedElements) 
		{
			_Selection.ExceptWith(affectedElements);
			if (affectedElements.Contains(_ContextElement))
			{
				_ContextElement = null;
			}
		}

		#endregion

		#region Accessor methods

		public virtual List <IToolWorkArea> ToolWorkAreas { 
			get { return getToolWorkAreas(); }
		}

		public virtual List <IDocWorkArea> DocumentWorkAreas { 
			get { return getDocumentWorkAreas(); }
		}

		public virtual List <IElemWorkArea> ElementWorkAreas { 
			get { return getElementWorkAreas(); }
		}

		public virtual Model Model { 
			get { return _Model; }
			set { _Model = value; }
		}

		public virtual ModelLogin Login { 
			get { return _Login; }
			set { _Login = value; }
		}

		public virtual IWorkArea ActiveWorkArea { 
			get { 
				
				DockingWindow activeWindow = Ino.DockingManager.ActiveWindow;
				if (!(activeWindow is ContentManager.Intern.IExtWindow)) {
					return null;
				}
				return (IWorkArea) ((ContentControl)activeWindow).Content;
			}
		}
		public IElemWorkArea PrimaryDocument 
		{
			get { return Ino.DockingManager.PrimaryWorkArea as IElemWorkArea; }
		}


		public virtual ElementSet Selection { 
			get { return getSelection(); }
		}

		public virtual ADClientAble ContextElement { 
			get { return getContextElement(); }
		}

		public virtual ExtRibbonWindow Window { 
			get { return getWindow(); }
		}

		public virtual RenmeNia.Windows.Controls.Ribbon.ExtRibbon Ribbon { 
			get { return getRibbon(); }
		}

		#endregion

		#region Data access methods

		/// <summary>
		/// Returns the <see cref="IToolWorkArea"/> to the given tool window type, or null 
		/// if such a window does not exists.
		/// </summary>
		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode]
		public virtual IToolWorkArea GetToolWorkArea(string toolWindowType) {
			return oGetToolWorkArea(toolWindowType);
		}

		/// <summary>
		/// Returns the <see cref="IDocWorkArea"/> to the given component Id and document Id, or null 
		/// if such a window does not exists.
		/// </summary>
		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode]
		public virtual IDocWorkArea GetDocWorkArea(string componentID, string documentID) {
			return oGetDocWorkArea(componentID, documentID);
		}

		/// <summary>
		/// Returns the <see cref="IDocWorkArea"/> to the given component Id and element, or null 
		/// if such a window does not exists.
		/// </summary>
		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode]
		public virtual IDocWorkArea GetDocWorkArea(string componentID, ADClientAble element) {
			return oGetDocWorkArea(componentID, element);
		}

		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode]
		public virtual void ActivateToolWindow(string name) {
			oActivateToolWindow(name);
		}

		/// <summary>
		/// Creates a new <see cref="Control"/> that contains the given tool work area. The
		/// return value can be shown by calling <see cref="Show(Control,WindowPosition)"/> or <see cref="Dock(Control,WindowPosition)"/>.
		/// </summary>
		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode]
		public virtual Control CreateToolWindow(string caption, ImageSource image, IToolWorkArea content) {
			return oCreateToolWindow(caption, image, content);
		}

		/// <summary>
		/// Creates a new <see cref="Control"/> that contains the given document work area. The
		/// return value can be shown by calling <see cref="ShowDocumentWindow(Control, bool)"/>.
		/// </summary>
		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode]
		public virtual Control CreateDocumentWindow(string caption, ImageSource image, IDocWorkArea content) {
			return oCreateDocumentWindow(caption, image, content);
		}
		
		/// <summary>
		/// Returns the UUID of an element. 
		/// </summary>
		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode]
		public virtual string GetUUIDFromElement(ELElement element) {
			return GetUuidFromElement(element);
		}

		/// <summary>
		/// Returns an adclient element instance from the UUID of an element.
		/// </summary>
		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode]
		public virtual ADClientAble GetElementFromUUID(string identifier) {
			return GetElementFromUuid(identifier);
		}

		/// <summary>
		/// Deprecated, use <see cref="GetDocWorkArea(string,ADClientAble)"/>. Returns the number of open documents that
		/// use the given lock unit.
		/// </summary>
		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode]
		public virtual int GetDocumentCount(ADClientAble lockUnit) {
			return oGetDocumentCount(lockUnit);
		}

		#endregion
		
		
		public event DocuGenerationFinishedEventHandler DocuGenerationFinished;
		
		public void FireDocuGenerationFinishedEvent(bool isSuccess, string errorMessage)
		{
			var handler = DocuGenerationFinished;
			if (handler != null)
				handler(this, new DocuGenerationFinishedEventArgs(isSuccess, errorMessage));
		}
		
		private ExtRibbonWindow getWindow(){
			return Ino.Window;
		}
		
		private RenmeNia.Windows.Controls.Ribbon.ExtRibbon getRibbon(){
			return Ino.Ribbon;
		}
		
		#region Private methods
		private static string GetUuidFromElement(ELElement element)
		{
			if (element != null) {
				InnoUrl innoUrl = new InnoUrl(element,  false);
				return innoUrl.ToString();
			}
			return null;
		}

		private ADClientAble GetElementFromUuid(string identifier)
		{
			InnoUrl innoUrl = new InnoUrl(identifier);
			return InnoUrl.FindByUuid(Model, innoUrl.Uuid) as ADClientAble;
		}

		private Control oCreateToolWindow(string caption, ImageSource image, IToolWorkArea content) {
			return CreateToolWindow(caption, image, null, content);
		}

		private void Show(Control win, bool focus = false) {
			if(win is ContentManager.Intern.ExtDocumentWindow) {
				((ContentManager.Intern.ExtDocumentWindow) win).Activate(focus);
				return;
			}
			if(win is ContentManager.Intern.ExtToolWindow) {
				((ContentManager.Intern.ExtToolWindow) win).Show();
				return;
			}
		}

       public virtual Control CreateToolWindow(string caption, ImageSource image, string toolTip, IToolWorkArea content) {
			if(image == null) {
				image = IconLoader.Instance.GetSmallIcon("prp_plugin");
			}
			
			foreach(ToolWindow currentToolWindow in Ino.DockingManager.ToolWindows) {
				ContentManager.Intern.IExtWindow currentElementWindow = currentToolWindow as ContentManager.Intern.IExtWindow;
				if(currentElementWindow != null && ((ContentControl)currentToolWindow).Content != null) {
					IToolWorkArea toolWorkArea = currentElementWindow.ToolWorkArea;
					if(content.ToolWindowType == toolWorkArea.ToolWindowType) {
						throw new Exception(string.Format( NlsErr.DuplicateToolWindowType, caption, content.ToolWindowType));
					}
				}
			}
			return new ContentManager.Intern.ExtToolWindow(this, caption, toolTip, content) {
				ImageSource = image
			};
		}
		
		public Control CreateDocumentWindow(string caption, ImageSource image, IDocWorkArea content, bool isRecent, bool canRaft){
		
			if(image == null) {
				image = new BitmapImage(new Uri(@"pack://application:,,,/RenmeNia.ApplicationFramework;component/images/DocumentWindow_16.png"));
			}
			return new ContentManager.Intern.ExtDocumentWindow(this, caption, content, isRecent, canRaft) {
				ImageSource = image
			};
		}
		
		public Control CreateDocumentWindow(string caption, ImageSource image, IDocWorkArea content, bool isRecent){
		
			if(image == null) {
				image = new BitmapImage(new Uri(@"pack://application:,,,/RenmeNia.ApplicationFramework;component/images/DocumentWindow_16.png"));
			}
			return new ContentManager.Intern.ExtDocumentWindow(this, caption, content, isRecent) {
				ImageSource = image
			};
		}

		private Control oCreateDocumentWindow(string caption, ImageSource image, IDocWorkArea content) {
					if(image == null) {
						image = new BitmapImage(new Uri(@"pack://application:,,,/RenmeNia.ApplicationFramework;component/images/DocumentWindow_16.png"));
					}
					return new ContentManager.Intern.ExtDocumentWindow(this, caption, content) {
						ImageSource = image
					};
		}

		public void ShowDocumentWindow(Control win, bool focus = true) 
        {
			Show(win, focus);
		}

		internal class WindowPosDesc {
			internal WindowPosition Pos;
			internal string WindowName;
			internal Side DefaultPos;

			internal WindowPosDesc(WindowPosition ppos, string pwindowName,  Side pdefaultPos) {
				Pos = ppos;
				WindowName = pwindowName;
				DefaultPos = pdefaultPos;
			}
		}

		public void Dock(Control win, WindowPosition pos) 
        {
			SetWindowPosition(win, pos, true);
		}

		public void Dock(Control win, WindowPosition pos, bool isViewMenuEntry) 
        {
			SetWindowPosition(win, pos, true);
			ContentManager.Intern.ExtToolWindow toolWindow = win as ContentManager.Intern.ExtToolWindow;
			if(toolWindow != null)
			{
				toolWindow.IsViewMenuEntry = isViewMenuEntry;
			}
		}

		public void Show(Control win, WindowPosition pos) 
        {
			SetWindowPosition(win, pos, false);
		}

		private void SetWindowPosition(Control win, WindowPosition pos, bool hidden) 
        {
			string windowName = "uxResultPane";
			Side defaultPos = Side.Bottom;
			var windowPosDescs = new List<WindowPosDesc>();
			windowPosDescs.Add(new WindowPosDesc(WindowPosition.Document, "DocumentContainer", Side.Top));
			windowPosDescs.Add(new WindowPosDesc(WindowPosition.Details, "uxDetailPane", Side.Right));
			windowPosDescs.Add(new WindowPosDesc(WindowPosition.Navigation, "uxModelTree", Side.Left));
			windowPosDescs.Add(new WindowPosDesc(WindowPosition.Preview, "uxMiniViewPane", Side.Right));
			windowPosDescs.Add(new WindowPosDesc(WindowPosition.Results, "uxResultPane", Side.Bottom));
			windowPosDescs.Add(new WindowPosDesc(WindowPosition.Properties, "uxPropPane", Side.Right));
			foreach (var currentDesc in windowPosDescs) 
            {
				if (currentDesc.Pos == pos) 
                {
					windowName = currentDesc.WindowName;
					defaultPos = currentDesc.DefaultPos;
					break;
				}
			}
			if(win is ContentManager.Intern.ExtToolWindow) {
				((ContentManager.Intern.ExtToolWindow) win).Show(windowName, defaultPos, hidden);
				return;
			}
		}

		public bool IsLicenseValid(License license)
		{
			return LicenseManager.Instance.IsLicenseValid(new List<License>(){license});
		}

		public bool IsLicenseValid(List<License> licenses)
		{
			return LicenseManager.Instance.IsLicenseValid(licenses);
		}

		public bool IsLicenseReadOnly
		{
			get { return LicenseManager.Instance.IsLicenseReadOnly; }
		}

		public void LockLicense(License license)
		{
			LicenseManager.Instance.LicenseLock(license);
		}

		private void oActivateToolWindow(string name) {
		    foreach (ToolWindow currentToolWindow in Ino.DockingManager.ToolWindows) {
				ContentManager.Intern.IExtWindow currentExtToolWindow = currentToolWindow as ContentManager.Intern.IExtWindow;
				if (currentExtToolWindow != null && currentExtToolWindow.ToolWorkArea != null && currentExtToolWindow.ToolWorkArea.ToolWindowType == name) {
					WorkArea.ActivateDelayed(currentExtToolWindow.ToolWorkArea);
					return;
				}
			}
		}

		private IToolWorkArea oGetToolWorkArea(string toolWindowType) {
		    foreach (ToolWindow currentElementWindow in Ino.DockingManager.ToolWindows) {
				ContentManager.Intern.IExtWindow currentElementWindowExt = currentElementWindow as ContentManager.Intern.IExtWindow;
		        if (currentElementWindowExt != null && currentElementWindowExt.ToolWorkArea != null &&
					currentElementWindowExt.ToolWorkArea.ToolWindowType == toolWindowType)
				{
					return (IToolWorkArea) currentElementWindowExt.WorkArea;
				}
			}
			return null;
		}

		private IDocWorkArea oGetDocWorkArea(string componentId, string documentId) {
		    foreach (DocumentWindow currentElementWindow in Ino.DockingManager.DocumentWindows) {
				ContentManager.Intern.IExtWindow currentExtElementWindow = currentElementWindow as ContentManager.Intern.IExtWindow;
				if (currentExtElementWindow != null) {
					IElemWorkArea elemWorkArea = currentExtElementWindow.ElemWorkArea;
					if(elemWorkArea != null
						&& WorkArea.GetComponentIdentifier(elemWorkArea) == componentId
						&& WorkArea.GetDocumentIdentifier(elemWorkArea) == documentId) {
						return elemWorkArea;
					}
				}
			}
			return null;
		}

		private int oGetDocumentCount(ADClientAble lockUnit) {
			int num = 0;
		    foreach (IDocWorkArea currentDocWorkArea in DocumentWorkAreas) {
				IElemWorkArea elemWorkArea = currentDocWorkArea as IElemWorkArea;
				if(elemWorkArea != null && lockUnit.Equals(WorkArea.GetInfo(elemWorkArea).LockUnit)) {
					num++;
				}
			}
			return num;
		}

		private IDocWorkArea oGetDocWorkArea(string componentId, ADClientAble el) {
			if(el == null) {
				return null;
			}
		    foreach (DocumentWindow currentElementWindow in Ino.DockingManager.DocumentWindows) {
				ContentManager.Intern.IExtWindow currentExtElementWindow = currentElementWindow as ContentManager.Intern.IExtWindow;
				if (currentExtElementWindow != null) {
					IElemWorkArea elemWorkArea = currentExtElementWindow.ElemWorkArea;
					if(elemWorkArea != null
						&& WorkArea.GetComponentIdentifier(elemWorkArea) == componentId
						&& object.Equals(WorkArea.GetElement(elemWorkArea), el)) {
						return elemWorkArea;
					}
				}
			}
			return null;
		}

		private ElementSet getSelection() {
			return _Selection;
		}

		private ADClientAble getContextElement() {
			return _ContextElement;
		}

		private List<IDocWorkArea> getDocumentWorkAreas() {
			var WorkAreaListe = new List<IDocWorkArea>();
		    foreach (DocumentWindow currentElementWindow in Ino.DockingManager.DocumentWindows) {
				ContentManager.Intern.IExtWindow currentExtElementWindow = currentElementWindow as ContentManager.Intern.IExtWindow;
				if (currentExtElementWindow != null) {
					WorkAreaListe.Add(currentExtElementWindow.DocWorkArea);
				}
			}
			return WorkAreaListe;
		}

		private List<IElemWorkArea> getElementWorkAreas() {
			var WorkAreaListe = new List<IElemWorkArea>();
		    foreach (DocumentWindow currentElementWindow in Ino.DockingManager.DocumentWindows) {
				ContentManager.Intern.IExtWindow currentExtElementWindow = currentElementWindow as ContentManager.Intern.IExtWindow;
				if(currentExtElementWindow != null && currentExtElementWindow.ElemWorkArea != null) {
					WorkAreaListe.Add(currentExtElementWindow.ElemWorkArea);
				}
			}
			return WorkAreaListe;
		}

		private List<IToolWorkArea> getToolWorkAreas() {
			var WorkAreaListe = new List<IToolWorkArea>();
		    foreach (ToolWindow currentElementWindow in Ino.DockingManager.ToolWindows) {
				ContentManager.Intern.IExtWindow currentExtElementWindow = currentElementWindow as ContentManager.Intern.IExtWindow;
				if(currentExtElementWindow != null) {
					WorkAreaListe.Add(currentExtElementWindow.ToolWorkArea);
				}
			}
			return WorkAreaListe;
		}
		#endregion
	}
}
