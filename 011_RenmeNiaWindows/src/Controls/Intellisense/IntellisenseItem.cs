using RenmeNia.API.icw2elem;
using System;

namespace RenmeNia.Windows.Controls.Intellisense
{
	public class IntellisenseItem : IComparable
	{
		public string DisplayBitmap { get; }
		public string DisplayText { get; }
		public string Url { get; }
		public ELElement OH { get; private set; }

		public IntellisenseItem()
		{
			// The default item stands for an empty suggestion list and shows the "no suggestions"
			// text.
			DisplayText = RenmeNia.Nls.NlsName.NoSuggestions;
		}

		public IntellisenseItem(string displayText, string url = null, string bmp = null, ELElement oh = null)
		{
			this.DisplayText = displayText;
			this.Url = url;
			this.DisplayBitmap = bmp;
			this.OH = oh;
		}
		#region Overrides of Object

		/// <summary>
		/// Compares the current instance with another object of the same type and returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
		/// </summary>
		/// <returns>
		/// A value that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This instance precedes <paramref name="obj"/> in the sort order. Zero This instance occurs in the same position in the sort order as <paramref name="obj"/>. Greater than zero This instance follows <paramref name="obj"/> in the sort order.
		/// </returns>
		/// <param name="obj">An object to compare with this instance. </param>
		/// <exception cref="ArgumentException">
		/// <paramref name="obj"/> is not the same type as this instance. </exception>
		public int CompareTo(object obj)
		{
			// Any object that is not an IntellisenseItem throws InvalidCastException here; null
			// throws NullReferenceException when read below.
			var other = (IntellisenseItem)obj;
			// Ordered by display text ignoring case under the current culture, then by bitmap
			// name.
			var compareValue = string.Compare(this.DisplayText, other.DisplayText, StringComparison.CurrentCultureIgnoreCase);
			if (compareValue != 0)
				return compareValue;
			return string.Compare(this.DisplayBitmap, other.DisplayBitmap, StringComparison.CurrentCultureIgnoreCase);
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <returns>
		/// true if the specified object  is equal to the current object; otherwise, false.
		/// </returns>
		/// <param name="obj">The object to compare with the current object. </param><filterpriority>2</filterpriority>
		public override bool Equals(object obj)
		{
			// Unlike CompareTo, which ignores case, equality is case-sensitive and also checks Url
			// and OH, so items ordered as equal can still be unequal.
			if (obj is IntellisenseItem other)
				return
					this.DisplayText == other.DisplayText
					&& this.DisplayBitmap == other.DisplayBitmap
					&& this.Url == other.Url
					&& (this.OH?.Equals(other.OH) ?? other.OH == null);
			else
				return false;
		}

		#endregion
    }
}
