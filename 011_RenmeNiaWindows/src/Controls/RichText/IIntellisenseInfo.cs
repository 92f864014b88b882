/*
 * Contract that supplies an intellisense list for a previous Hyperlink, the separator and
 * whitespace characters, and a callback run after an entry is inserted.
 */
using System;
using System.Collections.Generic;

namespace RenmeNia.Windows.Controls.RichText
{
	public interface IIntellisenseInfo
	{
		IntellisenseList GetList(System.Windows.Documents.Hyperlink prevLink);
		List<char> Separators { get; }
		List<char> WhiteSpaces { get; }
		Action EntryInsertedCallback { get; }
	}
}
