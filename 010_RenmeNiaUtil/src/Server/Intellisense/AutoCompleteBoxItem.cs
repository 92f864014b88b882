/*
 * Represents one entry of an auto-complete list box. An entry can come from a Node (display text,
 * icon name, canonical name and its Oh object), from plain text, or be the localized
 * no-suggestions placeholder. Every constructor and SetDisplayText rebuild the visual content, and
 * CompareTo orders entries when lists of them are sorted.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using RenmeNia.IconLibrary;
using RenmeNia.Nls;
using RenmeNia.API.icw2elem;

namespace RenmeNia.Util.Server.Intellisense
{
	public class AutoCompleteBoxItem : ListBoxItem, IComparable
	{
		/// <summary>
		/// Placeholder entry with no icon, canonical name or Oh, so it shows only the
		/// no-suggestions text.
		/// </summary>
		public AutoCompleteBoxItem()
		{
			this._DisplayText = NlsName.NoSuggestions;
			this.SetContent();
		}
		public AutoCompleteBoxItem(Node item)
		{
			this._Oh = item.Oh;
			this._DisplayText = item.DisplayText;
			this._DisplayBitmap = item.DisplayIcon;
			this._CanonicalName = item.CanonicalName;
			this.SetContent();
		}
		public AutoCompleteBoxItem(string displayText)
		{
			this._DisplayText = displayText;
			this._CanonicalName = displayText;
			this.SetContent();
		}
		public void SetDisplayText(string displayText, string canonicalName)
		{
			this._DisplayText = displayText;
			this._CanonicalName = canonicalName;
			this.SetContent();
		}
		/// <summary>
		/// With an icon name, the content becomes a horizontal panel holding a 15-wide icon with a
		/// 10-unit right margin, followed by the text; without one, the content is just the display
		/// text string.
		/// </summary>
		private void SetContent()
		{
			if (this.DisplayBitmap != null)
			{
				TextBlock tbTypeName = new TextBlock
				{
					Text = this.DisplayText
				};
				System.Windows.Controls.Image imgTypeIcon = new System.Windows.Controls.Image
				{
					Width = 15.0,
					Margin = new Thickness(0.0, 0.0, 10.0, 0.0),
					Source = IconLoader.Instance.GetSmallIcon(this.DisplayBitmap)
				};
				StackPanel sp = new StackPanel
				{
					Orientation = System.Windows.Controls.Orientation.Horizontal
				};
				sp.Children.Add(imgTypeIcon);
				sp.Children.Add(tbTypeName);
				this.Content = sp;
				return;
			}
			this.Content = this.DisplayText;
		}
		/// <summary>
		/// Expects obj to be another entry. A single-character entry from "&lt;&gt;():," sorts
		/// after every normal entry; for example, "(" against "Int" returns 1. Two punctuation
		/// entries, or two normal ones, compare by current culture ignoring case.
		/// </summary>
		public int CompareTo(object obj)
		{
			string thisString = this.DisplayText;
			string otherString = ((AutoCompleteBoxItem)obj).DisplayText;
			bool thisIsSpecialChar = thisString.Length == 1 && "<>():,".Contains(thisString);
			bool otherIsSpecialChar = otherString.Length == 1 && "<>():,".Contains(otherString);
			if (thisIsSpecialChar && !otherIsSpecialChar)
			{
				return 1;
			}
			if (otherIsSpecialChar && !thisIsSpecialChar)
			{
				return -1;
			}
			return string.Compare(thisString, otherString, StringComparison.CurrentCultureIgnoreCase);
		}
		public string DisplayBitmap
		{
			get
			{
				return this._DisplayBitmap;
			}
		}
		public string DisplayText
		{
			get
			{
				return this._DisplayText;
			}
		}
		public object Oh
		{
			get
			{
				return this._Oh;
			}
		}
		public string CanonicalName
		{
			get
			{
				return this._CanonicalName;
			}
		}
		private string _DisplayBitmap;
		private string _DisplayText;
		private object _Oh;
		private string _CanonicalName;
	}
}
