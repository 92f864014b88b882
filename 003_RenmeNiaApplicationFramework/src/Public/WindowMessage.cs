using System;
using System.Collections.Generic;

using RenmeNia.ApplicationFramework.ContentManager.Intern;
using RenmeNia.ApplicationFramework.ContentManager.Messages;
using RenmeNia.ApplicationFramework.StatusBar;
using RenmeNia.Util;
using RenmeNia.Util.InternalDebug;
using RenmeNia.Util.Public;
using RenmeNia.Util.Server.Intellisense;
using RenmeNia.Util.Windows;
using RenmeNia.Windows;
using RenmeNia.Windows.Controls.Ribbon;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using RenmeNia.Windows.StandardDialog;
using System.Windows.Threading;
using RenmeNia.Nls;

namespace RenmeNia.ApplicationFramework.Public
{
	/// <summary>
	/// Enthält Grundfunktionalität für Fensternachrichten, die von der Innovator 16 verarbeitet werden.
	/// </summary>
	public class WindowMessage
	{
		#region Properties

		/// <summary>
		/// Holt den Typ der Nachricht
		/// </summary>
		public virtual WindowMessageType Type => _Type;
		private WindowMessageType _Type;

		/// <summary>
		/// Liefert true wenn die Nachricht ein Kommandonachrichtentyp des angegebenen Typs ist.
		/// Es sind auch Filterungen mit '|' möglich.
		/// </summary>
		public bool IsCommandOfType(CommandMessageType commandTypeMask)
		{
			return oIsCommandOfType(commandTypeMask);
		}

		#endregion

		#region Model Refresh

		/// <summary>
		/// Sendet eine Modell-Refreshnachricht an das InternalModelDockSite.
		/// Die Fensternachrichten werden an alle Fenster im Arbeitsbereich verteilt.
		/// </summary>
		/// <param name="mode">Der Modus des Refreshs.</param>
		public static void RefreshModel(RefreshMode mode)
		{
			sRefreshModel(mode);
		}

		/// <summary>
		/// Sendet eine Modell-Refreshnachricht an das InternalModelDockSite.
		/// Die Fensternachrichten werden an alle Fenster im Arbeitsbereich verteilt.
		/// </summary>
		/// <param name="mode">Der Modus des Refreshs.</param>
		/// <param name="data">Die verknüpften Daten zum Refresh-Modus.</param>
		public static void RefreshModel(RefreshMode mode, object data)
		{
			sRefreshModel(mode, data);
		}

		/// <summary>
		/// Sendet eine Modell-Refreshnachricht an das InternalModelDockSite.
		/// Die Fensternachrichten werden an alle Fenster im Arbeitsbereich verteilt.
		/// </summary>
		/// <param name="mode">Der Modus des Refreshs.</param>
		/// <param name="elSet">Das Elementset</param>
		public static void RefreshModel(RefreshMode mode, ElementSet elSet)
		{
			sRefreshModel(mode, elSet);
		}

		/// <summary>
		/// Sendet eine Modell-Refreshnachricht an das InternalModelDockSite.
		/// Die Fensternachrichten werden an alle Fenster im Arbeitsbereich mit Ausnahme des
		/// Arbeitsbereichs sender verteilt.
		/// </summary>
		/// <param name="mode">Der Modus des Refreshs.</param>
		/// <param name="elSet">Das Elementset</param>
		/// <param name="sender">Der Arbeitsbereich aus dem die Nachricht die Nachricht abgeschickt wurde.</param>
		public static void RefreshModel(RefreshMode mode, ElementSet elSet, IWorkArea sender)
		{
			sRefreshModel(mode, elSet, (IMessageHandable)sender);
        }

        /// <summary>
        /// Sendet eine Modell-Refreshnachricht an das InternalModelDockSite.
        /// Die Fensternachrichten werden an alle Fenster im Arbeitsbereich mit Ausnahme des
        /// Arbeitsbereichs sender verteilt.
        /// </summary>
        /// <param name="mode">Der Modus des Refreshs.</param>
        /// <param name="data">Die verknüpften Daten zum Refresh-Modus.</param>
        /// <param name="elSet">Das Elementset</param>
        /// <param name="sender">Der Arbeitsbereich aus dem die Nachricht die Nachricht abgeschickt wurde.</param>
        public static void RefreshModel(RefreshMode mode, object data, ElementSet elSet, IMessageHandable sender)
		{
			sRefreshModel(mode, data, elSet, sender);
        }

		#endregion

		#region Other Messages

		/// <summary>
		/// Sendet die Nachricht, dass die angegebenen Elemente aus dem Modell gelöscht werden sollen.
		/// </summary>
		/// <param name="elements">Das Element-Set, das gelöscht werden soll.</param>
		public static void SendDeletingMessage(ElementSet elements)
		{
			sSendDeletingMessage(elements);
		}

		/// <summary>
		/// Sendet die Nachricht, dass die angegebenen Elemente entsperrt werden müssen.
		/// </summary>
		public static void SendUnlockingMessage(ElementSet elements)
		{
			sSendUnlockingMessage(elements);
		}

		/// <summary>
		/// Sendet die Nachricht, dass die Optionen geändert wurden.
		/// </summary>
		public static void SendOptionChangedMessage(OptionType option)
		{
			sSendOptionChangedMessage(option);
		}

		/// <summary>
		/// Sendet die Nachricht, ein Änderungssatz-Kommando ausgeführt oder abgebrochen wurde.
		/// </summary>
		/// <param name="cs">Der Änderungssatz, für den das Kommando ausgeführt wurde</param>
		/// <param name="cmd">Das Kommando</param>
		public static void SendCSCommandMessage(RenmeNia.API.icw2meta.ADChangeSet cs, CSCommand cmd)
		{
			sSendCSCommandMessage(cs, cmd);
		}

        /// <summary>
        /// Sendet die Nachricht, dass ein Änderungssatz-Kommando ausgeführt oder abgebrochen wurde.
        /// </summary>
        /// <param name="cs">Die Änderungssätze, für die das Kommando ausgeführt wurde</param>
        /// <param name="cmd">Das Kommando</param>
        public static void SendCSCommandMessage(List<RenmeNia.API.icw2meta.ADChangeSet> cs, CSCommand cmd)
        {
            sSendCSCommandMessage(cs, cmd);
        }

		/// <summary>
		/// Sendet die Nachricht, dass der Änderungssatz gewechselt werden soll.
		/// </summary>
		public static bool SendSwitchChangeSetMessage()
		{
			return sSendSwitchChangeSetMessage();
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Erzeugt eine Zustandsnachricht mit dem angegebenen Typ.
		/// </summary>
		/// <param name="type">Der Typ der Nachricht.</param>
		/// <param name="isCancelAllowed">Ist eine Ablehnung der anfragenden Nachricht möglich?</param>
		/// <remarks>Diese Zustandsnchricht verwendet, wenn für eine weitere für diese Nachricht spezialisierte
		/// Nachricht kein weiterer Typ benötigt wird.</remarks>
		public WindowMessage(WindowMessageType type, bool isCancelAllowed = false)
		{
			this._Type = type;
			this._isCancelAllowed = isCancelAllowed;
		}

		private bool oIsCommandOfType(CommandMessageType commandTypeMask)
		{
			CommandWindowMessage cmd = this as CommandWindowMessage;
			// Any shared bit counts as a match, so a mask of A|B matches a command of type A or of
			// type B. Messages that are not command messages never match.
			return cmd != null && (cmd.CommandType & commandTypeMask) != 0;
		}

		#endregion

		#region Cancel/cancellation

		/// <summary>
		/// Holt bzw. setzt ob die Nachricht abgebrochen wurde.
		/// </summary>
		public bool IsCancelled
		{
			get { return this._isCancelled; }
			set
			{
				// Cancellation is one-way. Setting false never clears it, and setting true has no
				// effect unless cancelling was allowed at construction.
				if (this._isCancelAllowed && value)
				{
					this._isCancelled = true;
				}
			}
		}

		private bool _isCancelAllowed;
		private bool _isCancelled;

		private static bool _isBackstageRefreshPending;

		#endregion


		// Static

		internal static List<IMessageHandable> RegisteredMessageHandlers = new List<IMessageHandable>();

		public static void ExecuteCreateRefresh(RenmeNia.API.icw2elem.ELElement owner, ElementSet newEls, IMessageHandable sender = null)
		{
			// Only ADClientAble owners are passed on. Any other owner is treated as no owner at
			// all.
			if (!(owner is RenmeNia.API.icw2meta.ADClientAble))
				owner = null;

			// SendElementsCreatedMessage inkl. nachgelagert erstellte Owner
			CreatedElementsInfo createdElsInfoAll = new CreatedElementsInfo();
			// The initial owner and elements go into the total first, and every later batch is
			// appended to it.
			createdElsInfoAll.Add(owner as RenmeNia.API.icw2meta.ADClientAble, newEls);
			CreatedElementsInfo createdElsInfo = SendElementsCreatedMessage(owner as RenmeNia.API.icw2meta.ADClientAble, newEls);
			var pendingCreateElsList = createdElsInfo.AsList();
			// Handlers of a created-message can report further created elements, such as owners
			// made afterwards. This loop sends a created-message for each reported batch and
			// repeats until a round reports nothing new. That way the final refresh covers every
			// generation of created elements. The loop only ends once handlers stop returning
			// results.
			while (pendingCreateElsList.Count > 0)
			{
				createdElsInfo = new CreatedElementsInfo();
				foreach (var item in pendingCreateElsList)
				{
					createdElsInfo.Add(SendElementsCreatedMessage(item.Item1, item.Item2));
					createdElsInfoAll.Add(item.Item1, item.Item2);
				}
				pendingCreateElsList = createdElsInfo.AsList();
			}

			var refData = new CreatedElementsRefreshInfo(createdElsInfoAll);
			RefreshModel(RefreshMode.Create, refData, refData.NewElements(), sender);
		}

		#region private statics

		private static void sRefreshModel(RefreshMode mode)
		{
			sRefreshModel(mode, null, null, null);
		}
		private static void sRefreshModel(RefreshMode mode, object data)
		{
			sRefreshModel(mode, data, null, null);
		}

		private static void sRefreshModel(RefreshMode mode, ElementSet elSet)
		{
			sRefreshModel(mode, null, elSet, null);
		}

		private static void sRefreshModel(RefreshMode mode, ElementSet elSet, IMessageHandable sender)
		{
			sRefreshModel(mode, null, elSet, sender);
		}

		private static void sRefreshModel(RefreshMode mode, object data, ElementSet elSet, IMessageHandable sender)
		{
			// While FrameworkManager.ChangeLockRefreshLock is set, ChangeLock refreshes are
			// dropped completely and nothing is deferred.
			if (mode == RefreshMode.ChangeLock && FrameworkManager.ChangeLockRefreshLock)
				return;

			InternalModelDockSite site = Ino.Site as InternalModelDockSite;
			if (site == null || site.IsInvalid)
				return;

			if (!CheckRefreshData(mode, data, elSet))
				return;

            // Sperre aktivieren, so dass keine weiteren Refreshes ausgeführt werden während dieser läuft
            site.IsRefreshLock = true;

            // The lock is released in finally, so an exception in a work area cannot leave the
            // site locked. The selection update and fatal-error cleanup below only run when no
            // exception escapes.
            try {
				MouseCursor.SetWaitCursorUntilApplIsIdle();

				ExtStatusBar.Self.RefreshModel();
				// The status bar selection is refreshed only for modes that can change how the
				// selected elements are shown.
				if (mode == RefreshMode.ChangeName || mode == RefreshMode.Command || mode == RefreshMode.ChangeStereoM2Attribute)
					ExtStatusBar.Self.RefreshSelection(site.Selection);

				// The classifier cache is cleared only for name, stereotype, imported-profile,
				// command and create changes. For Command it is cleared even without elSet. The
				// other modes need a non-null elSet.
				if ((mode == RefreshMode.Command || elSet != null) &&
					(mode == RefreshMode.ChangeName ||
					mode == RefreshMode.ChangeStereotype ||
					mode == RefreshMode.ChangeImportedProfiles ||
					mode == RefreshMode.Command || mode == RefreshMode.Create))
				{
					ModelClassifierCache.Clear();
				}

				RefreshWindowMessage rm = RefreshWindowMessage.CreateRefreshMessage(mode, data, elSet, sender);

            	foreach (IWorkArea ewa in site.GetWorkAreas())
            	{
					// While the application menu is open, no work area receives the message.
					// Instead a flag records that one Command refresh must run later in
					// HandlePendingRefreshMessage. The original mode, data and elements are not
					// kept, so that later refresh is always a plain Command refresh. With no work
					// areas the flag is never set.
					if (Windows.Controls.Ribbon.ExtRibbon.Instance.IsApplicationMenuOpen)
					{
						_isBackstageRefreshPending = true;
					}
					else if (((System.Windows.UIElement)ewa).IsVisible || ewa is IDocWorkArea)
					{
						WorkArea.SendMessage(ewa, rm);
					}
					else
					{
						var wnd = WorkArea.GetWindow(ewa);
						if (wnd != null)
							wnd.IsPendingRefreshMessage = true;
					}
            	}

				// Registered handlers are called after the work-area loop, and also while the
				// application menu is open.
				site.CallRegisteredMessageHandlers(rm);
			}
			finally
			{
                site.IsRefreshLock = false;
            }

			//Anwendung der internen Selektion im aktiven Arbeitsbereich (falls dort die Auswahl durchgereicht wird)
			IWorkArea awa = site.ActiveWorkArea;
			// The active work area's selection is applied to the site only after the refresh lock
			// is released and all work areas have refreshed. The second argument is true only for
			// ContextElement propagation.
			if (awa != null && WorkArea.GetSelectionPropagation(awa) != SelectionType.None)
				site.SetSelection(WorkArea.GetSelection(awa), WorkArea.GetSelectionPropagation(awa) == SelectionType.ContextElement, true);

			// wichtig: FatalErrors darf nicht über DockWindow-Nachricht bereinigt werden, da es für
			//					nicht sichtbare DockWindows (Bug 320561-32)
			site.CleanUpFatalErrors();

			MemoryTracer.Print();
		}

		internal static void HandlePendingRefreshMessage()
		{
			if (_isBackstageRefreshPending)
			{
				// The flag is cleared after the call even if RefreshModel returns early, for
				// example when the site is invalid. The pending refresh is then not retried.
				RefreshModel(RefreshMode.Command);
				_isBackstageRefreshPending = false;
			}
		}

		/// <summary>
		/// Returns false only for a detected problem, after logging a warning. Any exception,
		/// including the one thrown for an unlisted mode, is swallowed by the catch, and the method
		/// then returns true.
		/// </summary>
		private static bool CheckRefreshData(RefreshMode mode, object data, ElementSet elSet)
		{
			try
			{
				string problem = null;
				bool needsElements = false;
				bool needsOneElement = false;

				switch (mode)
				{
					case RefreshMode.ChangePicture:
					case RefreshMode.ChangeContent:
					case RefreshMode.ChangeContainer:
					case RefreshMode.ChangeOrder:
						needsOneElement = true;
						break;

					case RefreshMode.ChangeName:
					case RefreshMode.ChangeStereotype:
					case RefreshMode.ChangeImportedProfiles:
					case RefreshMode.ChangeLabel:
					case RefreshMode.ChangeSpecification:
					case RefreshMode.ChangeStereoProperty:
					case RefreshMode.ChangeDisplayLanguageText:
					case RefreshMode.ChangeStereoM2Attribute:
						needsElements = true;
						break;

					case RefreshMode.Command:
					case RefreshMode.Content:
					case RefreshMode.ChangeLock:
					case RefreshMode.ChangeDisplayLanguages:
					case RefreshMode.ChangeReferences:
					case RefreshMode.ChangeAnnotations:
						break;

					case RefreshMode.Create:
						if (!(data is CreatedElementsRefreshInfo))
							problem = "data nicht vom Typ CreatedElementsRefreshInfo";
						needsElements = true;
						break;

					case RefreshMode.AddDiagramGraphic:
						if (data == null)
							problem = "data ist null";
						needsElements = true;
						break;

					case RefreshMode.ChangeApplicationConfiguration:
						if (data == null || !(data is string))
							problem = "data enthält keinen Purpose";
						needsOneElement = true;
						break;

					default:
						throw new ArgumentOutOfRangeException("mode");
				}

				// The element counts are checked only when the data check passed, so only the
				// first problem is logged.
				if (problem == null)
				{
					if (needsElements)
					{
						// A null set and an empty set are treated the same way.
						if (elSet == null || elSet.Count == 0)
							problem = "Leere Elementmenge elSet";
					}
					if (needsOneElement)
					{
						// Modes that need one element require exactly one. For example, 0 or 2
						// elements are rejected.
						if (elSet == null || elSet.Count != 1)
							problem = "Elementmenge hat nicht genau ein Element";
					}
				}

				if (problem != null)
				{
					Logger.Warning(string.Format("RefreshModel mit RefreshMode {0}: {1}", mode, problem), true);
					return false;
				}
			}
			catch { } //ignore

			return true;
		}


		#endregion

		#region Deleting, Unlocking

		private static CreatedElementsInfo SendElementsCreatedMessage(RenmeNia.API.icw2meta.ADClientAble owner, ElementSet newEls)
		{
			// Unlike the other senders, this uses a direct cast and does no null check. It throws
			// if the site is not an InternalModelDockSite, and a null site surfaces as a
			// NullReferenceException on the call.
			InternalModelDockSite site = (InternalModelDockSite)Ino.Site;
			var msg = new ElementsCreatedWindowMessage(owner, newEls);
			site.SendModelMessage(msg);
			return msg.Result;
		}

		private static void sSendDeletingMessage(ElementSet elements)
		{
			InternalModelDockSite site = Ino.Site as InternalModelDockSite;
			if (site == null)
				return;

			ElementWindowMessage msg = ElementWindowMessage.CreateDeletingMessage(elements);
			site.SendModelMessage(msg);
		}

		private static void sSendUnlockingMessage(ElementSet elements)
		{
			InternalModelDockSite site = Ino.Site as InternalModelDockSite;
			if (site == null)
				return;

			ElementWindowMessage msg = ElementWindowMessage.CreateUnlockingMessage(elements);
			site.SendModelMessage(msg);
		}

		private static void sSendOptionChangedMessage(OptionType optType)
		{
			InternalModelDockSite site = Ino.Site as InternalModelDockSite;
			if (site == null)
				return;
			OptionsWindowMessage msg = OptionsWindowMessage.CreateOptionsMessage(optType);
			site.SendModelMessage(msg);
		}
		#endregion

		#region ChangeSet

		private static void sSendCSCommandMessage(RenmeNia.API.icw2meta.ADChangeSet cs, CSCommand cmd)
		{
            // A single change set is wrapped in a list, so both overloads produce the same
            // list-based message.
            sSendCSCommandMessage(new List<RenmeNia.API.icw2meta.ADChangeSet>() { cs }, cmd);
		}

        private static void sSendCSCommandMessage(List<RenmeNia.API.icw2meta.ADChangeSet> cs, CSCommand cmd)
		{
			InternalModelDockSite site = Ino.Site as InternalModelDockSite;
			if (site == null)
				return;

			CSCommandWindowMessage msg = CSCommandWindowMessage.CreateCSCommandMessage(cs, cmd);
			site.SendModelMessage(msg);
		}

		private static bool sSendSwitchChangeSetMessage()
		{
			InternalModelDockSite site = Ino.Site as InternalModelDockSite;
			if (site == null)
				return false;

			CancelWindowMessage msg = CancelWindowMessage.CreateSwitchChangeSetMessage();
			// Returns false when there is no site. Otherwise it returns whatever SendCancelMessage
			// reports for the switch request.
			return site.SendCancelMessage(msg);
		}

		public static bool CheckChangeSetSwitch(string header, string text)
		{
			bool cSSwitch = SendSwitchChangeSetMessage();
			// The user is asked only when the switch message returned true. Only Yes yields true;
			// No and Cancel both yield false.
			if (cSSwitch)
				cSSwitch = AskBox.Show(Ino.Window, header, string.Format("{0} {1}", text, NlsDlg.ChangeSetAskCSSwitch), AskBoxType.Info, AskBoxButtons.YesNoCancel) == AskBoxResult.Yes;
			return cSSwitch;
		}
		#endregion

		#region ContextMenu
		public static void SendContextMenuChangedMessage(IWorkArea sender, ContextMenu ctxMenu)
		{
			try
			{
				// Exceptions here, including a failed site cast, are logged and not passed to the
				// caller.
				ContextMenuChangedWindowMessage ctxMenuMsg = new ContextMenuChangedWindowMessage(sender, ctxMenu);
				((InternalModelDockSite)Ino.Site).SendModelMessage(ctxMenuMsg);
			}
			catch (Exception ex)
			{
				Logger.ExceptionOut(ex);
			}
		}
		#endregion

		#region Interfaces Export
		public static void SendExportMessage(string id, List<string> files, object data)
		{
			// There is no try block here, so a failed site cast or send reaches the caller.
			WindowMessage msg = ExportWindowMessage.CreateExportMessage(id, files, data);
			((InternalModelDockSite)Ino.Site).SendModelMessage(msg);
		}
		#endregion

		#region IMessageHandable

		public static void RegisterMessageHandler(IMessageHandable ctrl)
		{
			// Registering the same handler again is ignored, so a handler is never called twice
			// for one message.
			if (!RegisteredMessageHandlers.Contains(ctrl))
			{
				InternalTracer.Framework.Print(string.Format("Register Message Handler - {0}", ctrl.GetType()));
				RegisteredMessageHandlers.Add(ctrl);
			}	
		}

        public static void UnregisterMessageHandler(IMessageHandable ctrl)
        {
			// Removal is deferred to ApplicationIdle on the docking dispatcher. Until then the
			// handler stays registered and can still receive messages. If the same handler
			// registers again before the removal runs, the deferred removal still takes it out.
			Ino.DockingManager.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (System.Threading.SendOrPostCallback)
				delegate
				{
					if (RegisteredMessageHandlers.Contains(ctrl))
					{
						InternalTracer.Framework.Print(string.Format("Unregister Message Handler - {0}", ctrl.GetType()));
						RegisteredMessageHandlers.Remove(ctrl);
					}
				}, null);
		}
		#endregion
	}
}
