/*
 * A text box limited to unformatted text, built on the autocomplete box. A preview CanExecute
 * handler disables the built-in formatting commands, and a shared style zeroes paragraph margins.
 * Paste is rebound so that rich clipboard content is repaired first, then pasted, corrected,
 * relinked and given the default font set by SetFontAttributes. ResetAttributes strips local
 * formatting from the document and each element but keeps hyperlink colour and underline.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Linq;

using RenmeNia.Nls;
using RenmeNia.Util.Document;
using RenmeNia.Util.Public;
using RenmeNia.Util.Extensions;

namespace RenmeNia.Windows.Controls.RichText
{
	public class PlainTextBox : IntelliRichTextBox
	{
		FontFamily _ff;
		double _fs;
 
		/// <summary>
		/// Commands that EditCommandCanExecute disables: alignment, indentation, font size, bold,
		/// italic, underline, lists and sub/superscript.
		/// </summary>
		private static readonly RoutedUICommand[] BuiltInCommands = new RoutedUICommand[] {
			EditingCommands.AlignCenter,
			EditingCommands.AlignJustify,
			EditingCommands.AlignLeft,
			EditingCommands.AlignRight,
			EditingCommands.DecreaseFontSize,
			EditingCommands.DecreaseIndentation,
			EditingCommands.IncreaseFontSize,
			EditingCommands.IncreaseIndentation,
			EditingCommands.ToggleBold,
			EditingCommands.ToggleItalic,
			EditingCommands.ToggleUnderline,
			EditingCommands.ToggleBullets,
			EditingCommands.ToggleNumbering,
			EditingCommands.ToggleSubscript,
			EditingCommands.ToggleSuperscript,
			};

		static Style _plainTextStyle;

		/// <summary>
		/// Built on first use and shared by every instance as the implicit Paragraph style.
		/// </summary>
		static Style PlainTextStyle
		{
			get
			{
				if (_plainTextStyle == null)
				{
					_plainTextStyle = new Style(typeof(Paragraph));
					_plainTextStyle.Setters.Add(new Setter(Paragraph.MarginProperty, new Thickness(0, 0, 0, 0)));
				}

				return _plainTextStyle;
			}
		}

		public PlainTextBox()
		{
			// The described style sets the margin and padding between paragraphs to zero.
			Resources.Add(typeof(Paragraph), PlainTextStyle);
			
			// Prevent all properties changing.
			CommandManager.AddPreviewCanExecuteHandler(this, EditCommandCanExecute);
			
			// Restrict also the use of pasting rich text.
			var pasteTextCommandBinding = new CommandBinding(ApplicationCommands.Paste, OnPaste, OnCanExecutePaste);
			CommandBindings.Add(pasteTextCommandBinding);
		}

		/// <summary>
		/// These values are reapplied after each paste; a null family or non-positive size skips
		/// that step.
		/// </summary>
		protected void SetFontAttributes(FontFamily ff, double fs)
		{
			_ff = FontFamily = ff;
			_fs = FontSize = fs;
		}

		public void Free()
		{
			// releases bindings created in constructor
			CommandManager.RemovePreviewCanExecuteHandler(this, EditCommandCanExecute);
			// Clears every command binding on the control, not only the paste binding.
			CommandBindings.Clear();
		}
		/// <summary>
		/// As a preview handler it runs before the RichTextBox's own handling, so marking a listed
		/// command non-executable and handled disables its menu items and shortcuts.
		/// </summary>
		private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			if (!(e.Command is RoutedUICommand))
				return;
			foreach (RoutedUICommand command in BuiltInCommands)
			{
				if (e.Command.Equals(command))
				{
					e.CanExecute = false;
					e.Handled = true;
				}
			}
		}

		private static void OnCanExecutePaste(object target, CanExecuteRoutedEventArgs args)
		{
			// Paste is disabled whenever the clipboard holds an image, even if text is also
			// present.
			args.CanExecute = Clipboard.ContainsText() && !Clipboard.ContainsImage();
			args.Handled = true;
		}

		/// <summary>
		/// Resets font attributes
		/// </summary>
		/// <remarks>Resets FontFamily, Foreground, TextDecorations, FontSize, FontStyle,
		/// FontWeight (Bold), TextAlignment, Language, XmlSpace</remarks>
		public void ResetAttributes()
		{
			ResetAttributes(Document, false);

			DocumentParser.ParseAll(Document, ResetAttributesTravCb, null);
		}

		private static void ResetAttributesTravCb(TextElement el, object data)
		{

			ResetAttributes(el, HyperlinkUtils.GetParentHyperlink(el) != null);
		}

		/// <summary>
		/// Only local values are inspected; styled or inherited values remain. Foreground and
		/// TextDecorations stay inside a hyperlink so links keep their look.
		/// </summary>
		private static void ResetAttributes(DependencyObject obj, bool isInHyperlink)
		{
			var lve = obj.GetLocalValueEnumerator();
			while (lve.MoveNext())
			{
				var prop = lve.Current.Property;
				switch (prop.Name)
				{
					case "Tag":
					case "Margin":
					case "TextAlignment":
					case "CultureSource":
					case "FontFamily":
					case "FontWeight":
					case "Background" :
					case "FontSize":
					case "Language":
					case "XmlSpace":
					case "FontStyle":
					case "AllowDrop":
					case "ToolTip":
	 
						obj.ClearValue(prop);
						break;
					case "Foreground":
					case "TextDecorations":
						if (!isInHyperlink)
						{
							obj.ClearValue(prop);
						}
						break;
				}
			}
		}
		protected virtual void OnPaste(object sender, ExecutedRoutedEventArgs e)
		{
			var rtb = sender as PlainTextBox;
			var dataObj = Clipboard.GetDataObject();
			if (dataObj == null)
				return;
			// Modern formats are used first, if not present Text.
			if (Clipboard.ContainsText())
			{
				RTTracer.SetStartTime();

				var f = dataObj.GetFormats(false);
				if (f.Contains(DataFormats.Xaml) || f.Contains(DataFormats.Rtf))
				{
					// When RepairRichText returns false nothing is pasted and the event stays
					// unhandled.
					var hasRepaired = FlowDocClipboard.RepairRichText(_ff, _fs, false, true);
					RTTracer.PrintTime("PlainTextBox.OnPaste.RepairRichText");
					if (!hasRepaired)
						return;
				}

				// BeginChange and EndChange group the paste and its follow-up corrections into one
				// change block, so they undo as one step.
				rtb.BeginChange();
				try
				{
					rtb.Paste();
					RTTracer.PrintTime("PlainTextBox.OnPaste.Paste");
					rtb.Document.CorrectText();
					RTTracer.PrintTime("PlainTextBox.OnPaste.CorrectText");
					rtb.Document.UpdateHyperlinks(true);
					RTTracer.PrintTime("PlainTextBox.OnPaste.UpdateHyperlinks");
				}
				catch (Exception ex)
				{
					// A failing step is only logged; the font defaults are still applied and the
					// change block closed.
					Logger.ExceptionOut(ex);
				}

				if (_ff != null)
				{
					RichTextCommandDispatcher.ExecuteEditApplyDefFontFamily(rtb, _ff);
				}
				if (_fs > 0)
				{
					RichTextCommandDispatcher.ExecuteEditApplyDefFontSize(rtb, _fs);
				}
				rtb.EndChange();

				RTTracer.PrintTime("PlainTextBox.OnPaste");
			}
			// Also reached when the clipboard holds no text, in which case nothing is pasted.
			e.Handled = true;
		}
	}
}
