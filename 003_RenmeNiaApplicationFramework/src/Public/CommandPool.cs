/*
 * Keeps one process-wide registry of routed commands. Built-in commands are read by reflection
 * from InoCommands, and plugins can add further commands. Init must run first; until it does,
 * registration and installation return without binding anything. Registering a command parses its
 * ShortcutText into a key and modifiers, records an entry and rewrites ShortcutText for display.
 * InstallBindings then attaches every command to a UI element with the shared executed and
 * can-execute callbacks. Every key gesture goes to one dispatcher command, whose handler finds the
 * matching entry and runs the first command that can execute, built-in entries before plugin
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using ActiproSoftware.Windows.Controls.Ribbon.Input;

using RenmeNia.Util.Public;
using RenmeNia.Util.Command;
using RenmeNia.Nls;

namespace RenmeNia.ApplicationFramework.Public
{
	public class CommandPool
	{
		#region Fields

		/// <summary>
		/// Set once by Init and used by all static entry points; a second Init call leaves it
		/// unchanged.
		/// </summary>
		private static CommandPool Instance;

		/// <summary>
		/// Keyed by Identifier; a plugin identifier already in this dictionary or the plugin
		/// dictionary is rejected.
		/// </summary>
		private Dictionary<string, ExtCommand> _inoCommandDictionary = new Dictionary<string, ExtCommand>();
		private Dictionary<string, ExtCommand> _plgCommandDictionary = new Dictionary<string, ExtCommand>();
		/// <summary>
		/// Each entry pairs a key name and modifiers with its command and KeyBinding, and is
		/// searched by KeyDispatcherExecutedHandler.
		/// </summary>
		private List<KeyBindingEntry> _inoKeyEntries = new List<KeyBindingEntry>();
		private List<KeyBindingEntry> _plgKeyEntries = new List<KeyBindingEntry>();
		/// <summary>
		/// Static record of plugin commands already bound by InstallPluginBindings, so repeated
		/// calls only bind commands registered since then.
		/// </summary>
		private static List<ExtCommand> _pluginCommands = new List<ExtCommand>();

		private ExecutedRoutedEventHandler _executedCallback;
		private CanExecuteRoutedEventHandler _canExeCallback;
		/// <summary>
		/// Remembers the element last passed to InstallPluginBindings, so a later call with no
		/// argument binds to the same element.
		/// </summary>
		private static UIElement _pluginUIElement;

		private static ActiproSoftware.Windows.Controls.Ribbon.Input.RibbonCommand _keyDispatcher;

		/// <summary>
		/// Evaluated once per instance; when true, RegisterKeyBinding returns at once, so no key
		/// entries are made and ShortcutText stays as written.
		/// </summary>
		private bool _isHelpGeneration = NlsMenu.TabStart.Contains("<§>");

		#endregion

		#region Init

		public static void Init(ExecutedRoutedEventHandler executedCb, CanExecuteRoutedEventHandler canExeCb)
		{
			if (Instance != null)
				return;

			CommandPool pool = new CommandPool();
			pool._executedCallback = executedCb;
			pool._canExeCallback = canExeCb;

			// Instance is assigned only after the built-in commands are registered;
			// RegisterInoCommands works on the new object's own fields.
			pool.RegisterInoCommands();
			Instance = pool;
		}

		/// <summary>
		/// Does not throw for a single bad command: each problem becomes a message, and the
		/// messages are joined with newlines. Returns null when there are no messages, or when Init
		/// has not run or the list is null.
		/// </summary>
		public static string RegisterPluginCommands(Assembly a, List<ExtCommand> pluginCmds)
		{
			if (Instance == null || pluginCmds == null)
				return null;

			KeyConverter keycv = new KeyConverter();

			string errors = string.Empty;

			foreach (ExtCommand cmd in pluginCmds)
			{
				if (cmd == null)
					continue;

				try
				{
					if (!string.IsNullOrEmpty(cmd.Identifier))
					{
						ExtCommand tempCmd;
						if (!Instance._plgCommandDictionary.TryGetValue(cmd.Identifier, out tempCmd) && !Instance._inoCommandDictionary.TryGetValue(cmd.Identifier, out tempCmd))
							Instance._plgCommandDictionary.Add(cmd.Identifier, cmd);
						else
							errors = AppendError(errors, string.Format(NlsErr.LogAssemblyErrorCommandAlreadyAssigned, cmd.Identifier));

						Instance.RegisterKeyBinding(cmd, Instance._plgKeyEntries, keycv);
					}
					else
						errors = AppendError(errors, NlsErr.LogAssemblyErrorNoCommandID);
				}
				catch (Exception ex)
				{
					// Catching per command lets the remaining commands still be registered after
					// one fails.
					errors = AppendError(errors, ex.Message);
				}
			}

			if (!string.IsNullOrEmpty(errors))
				return errors;

			return null;
		}

		public static void InstallBindings(UIElement el)
		{
			if (Instance == null)
				return;

			InstallBindings(el, Instance._executedCallback, Instance._canExeCallback);
		}

		/// <summary>
		/// Binds built-in and plugin commands with the given callbacks, then adds their key
		/// bindings and the dispatcher binding to the element.
		/// </summary>
		public static void InstallBindings(UIElement el, ExecutedRoutedEventHandler executedCb, CanExecuteRoutedEventHandler canExeCb)
		{
			if (Instance == null || executedCb == null || canExeCb == null)
				return;

			foreach (var cmd in Instance._inoCommandDictionary.Values)
				el.CommandBindings.Add(new CommandBinding(cmd, executedCb, canExeCb));

			foreach (var cmd in Instance._plgCommandDictionary.Values)
				el.CommandBindings.Add(new CommandBinding(cmd, executedCb, canExeCb));

			Instance.InstallInoKeyBindings(el);
			Instance.InstallPluginKeyBindings(el);
		}

		public static void InstallPluginBindings(UIElement el = null)
		{
			if (el == null)
				el = _pluginUIElement;
			else
				_pluginUIElement = el;

			if (Instance == null || Instance._executedCallback == null || Instance._canExeCallback == null)
  				return;

			foreach (var cmd in Instance._plgCommandDictionary.Values)
			{
				// Because _pluginCommands is static, a command bound here is skipped on later
				// calls, even when a different element is passed.
				if (!_pluginCommands.Contains(cmd))
				{
					_pluginCommands.Add(cmd);
					el.CommandBindings.Add(new CommandBinding(cmd, Instance._executedCallback, Instance._canExeCallback));
				}
			}

			Instance.InstallPluginKeyBindings(el);
		}

		/// <summary>
		/// Reads the declared public properties of InoCommands and registers each value that is an
		/// ExtCommand. A duplicate identifier logs a warning and keeps the first command, and any
		/// exception is logged before the loop continues.
		/// </summary>
		private void RegisterInoCommands()
		{
			PropertyInfo[] properties = typeof(RenmeNia.Util.Command.InoCommands).GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public);

			KeyConverter keycv = new KeyConverter();

			foreach (PropertyInfo property in properties)
			{
				object cmdObj = property.GetValue(null, null);
				ExtCommand cmd = cmdObj as ExtCommand;
				if (cmd != null)
				{
					try
					{
						ExtCommand tempCmd;
						if (!_inoCommandDictionary.TryGetValue(cmd.Identifier, out tempCmd))
							_inoCommandDictionary.Add(cmd.Identifier, cmd);
						else
							Logger.Warning(NlsText.Get(NlsErr.LogFrameworkAmbiguousCommand, cmd.Identifier), false);

						RegisterKeyBinding(cmd, _inoKeyEntries, keycv);

					}
					catch (Exception ex)
					{
						Logger.ExceptionOut(ex);
					}
				}
			}
		}

		/// <summary>
		/// Unlike the overload that returns error text, this throws on the first command with no
		/// identifier or a taken identifier; commands processed before it stay registered.
		/// </summary>
		public static void RegisterPluginCommands(List<ExtCommand> pluginCmds)
		{
			if (Instance == null || pluginCmds == null)
				return;

			KeyConverter keycv = new KeyConverter();

			foreach (ExtCommand cmd in pluginCmds)
			{
				if (cmd == null)
					continue;

				if (!string.IsNullOrEmpty(cmd.Identifier))
				{
					ExtCommand tempCmd;
					if (!Instance._plgCommandDictionary.TryGetValue(cmd.Identifier, out tempCmd) && !Instance._inoCommandDictionary.TryGetValue(cmd.Identifier, out tempCmd))
						Instance._plgCommandDictionary.Add(cmd.Identifier, cmd);
					else
						throw new Exception(String.Format(NlsErr.LogAssemblyErrorCommandAlreadyAssigned, cmd.Identifier));

					Instance.RegisterKeyBinding(cmd, Instance._plgKeyEntries, keycv);
				}
				else
					throw new Exception(NlsErr.LogAssemblyErrorNoCommandID);
			}
		}

		/// <summary>
		/// Example: errors "" and e "A" give "A"; errors "A" and e "B" give "A", a newline, then
		/// "B".
		/// </summary>
		private static string AppendError(string errors, string e)
		{
			if (!string.IsNullOrEmpty(errors))
				return errors + Environment.NewLine + e;
			return e;
		}

		/// <summary>
		/// ShortcutText is a key name, optionally preceded by a token of modifier letters. For
		/// example, "cs F5" gives key F5 with Control and Shift, and "F5" gives F5 alone. Letters
		/// are matched with Contains, so their order does not matter; with three or more tokens,
		/// key stays null and nothing is registered.
		/// </summary>
		private void RegisterKeyBinding(ExtCommand cmd, List<KeyBindingEntry> entryList, KeyConverter keycv)
		{
			if (_isHelpGeneration)
				return;

			if (cmd.ShortcutText != null)
			{
				string key = null;
				ModifierKeys flags = ModifierKeys.None;

				var splits = cmd.ShortcutText.Split(new char[] { ' ' });

				switch (splits.Count())
				{
					case 1:
						key = splits[0];
						break;
					case 2:
						key = splits[1];
						if (splits[0].Contains("c"))
							flags |= ModifierKeys.Control;
						if (splits[0].Contains("s"))
							flags |= ModifierKeys.Shift;
						if (splits[0].Contains("a"))
							flags |= ModifierKeys.Alt;
						break;
				}

				if (key != null)
				{
					try
					{
						// An unknown key name makes the conversion throw; the catch logs a warning
						// and leaves ShortcutText unchanged.
						Key convertedKey = (Key)keycv.ConvertFromInvariantString(key);

						// Every KeyBinding targets the shared dispatcher. Its parameter entry
						// carries only the key and modifiers, which the executed handler uses to
						// find the real command.
						KeyBinding binding = new KeyBinding(KeyDispatcher, convertedKey, flags);
						binding.CommandParameter = new KeyBindingEntry(key, flags, null, null);
						entryList.Add(new KeyBindingEntry(key, flags, cmd, binding));

						// Uses the resource "Key" + key if it exists, otherwise the raw key name.
						// Prefixes are inserted in the order Shift, Alt, Ctrl, each at position 0,
						// so "cs F5" with no resource reads as the localized Ctrl+Shift+F5.
						string visualKeyRepresentation = NlsMenu.ResourceManager.GetString("Key" + key);
						cmd.ShortcutText = visualKeyRepresentation != null ? visualKeyRepresentation : key;
						if ((flags & ModifierKeys.Shift) == ModifierKeys.Shift)
							cmd.ShortcutText = cmd.ShortcutText.Insert(0, NlsMenu.KeyShift + "+");
						if ((flags & ModifierKeys.Alt) == ModifierKeys.Alt)
							cmd.ShortcutText = cmd.ShortcutText.Insert(0, NlsMenu.KeyAlt + "+");
						if ((flags & ModifierKeys.Control) == ModifierKeys.Control)
							cmd.ShortcutText = cmd.ShortcutText.Insert(0, NlsMenu.KeyCtrl + "+");
					}
					catch
					{
						Logger.Warning(String.Format(NlsErr.LogFrameworkInvalidShortcut, key, cmd.LabelTitle), false);
					}
				}
			}
		}

		private void InstallInoKeyBindings(UIElement element)
		{
			foreach (var x in _inoKeyEntries)
				element.InputBindings.Add(x.Binding);

			// The dispatcher binding lets the gestures added above reach
			// KeyDispatcherExecutedHandler.
			element.CommandBindings.Add(new CommandBinding(KeyDispatcher, KeyDispatcherExecutedHandler, KeyDispatcherCanExecuteHandler));
		}

		private void InstallPluginKeyBindings(UIElement element)
		{
			foreach (var x in _plgKeyEntries)
				element.InputBindings.Add(x.Binding);

			element.CommandBindings.Add(new CommandBinding(KeyDispatcher, KeyDispatcherExecutedHandler, KeyDispatcherCanExecuteHandler));
		}

		#endregion

		/// <summary>
		/// Created lazily on first use and shared by every KeyBinding and dispatcher binding.
		/// </summary>
		private static ActiproSoftware.Windows.Controls.Ribbon.Input.RibbonCommand KeyDispatcher
		{
			get
			{
				if (_keyDispatcher == null)
					_keyDispatcher = new ActiproSoftware.Windows.Controls.Ribbon.Input.RibbonCommand("KeyDispatcher", typeof(ActiproSoftware.Windows.Controls.Ribbon.Ribbon), "", null, "");

				return _keyDispatcher;
			}
		}

		/// <summary>
		/// Always true, so a gesture always reaches the executed handler, which checks the real
		/// command.
		/// </summary>
		private void KeyDispatcherCanExecuteHandler(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		/// <summary>
		/// Looks for entries with the same key string and modifiers, built-in entries first. The
		/// first one whose command can execute runs and ends the search; if none can, the gesture
		/// does nothing.
		/// </summary>
		private void KeyDispatcherExecutedHandler(object sender, ExecutedRoutedEventArgs e)
		{
			var element = sender as IInputElement;
			if (element != null)
			{
				var keyEntry = e.Parameter as KeyBindingEntry;
				foreach (var x in _inoKeyEntries)
					if (keyEntry.Key == x.Key && keyEntry.Modifiers == x.Modifiers)
					{
						var command = x.Command;
						if (command.CanExecute(null, element))
						{
							command.Execute(null, element);
							return;
						}
					}
				foreach (var x in _plgKeyEntries)
					if (keyEntry.Key == x.Key && keyEntry.Modifiers == x.Modifiers)
					{
						var command = x.Command;
						if (command.CanExecute(null, element))
						{
							command.Execute(null, element);
							return;
						}
					}
			}
		}
	}
}
