/*
 * Combinable options stored as a long; each member is its own bit, from 1 to 8.
 */
using System;

namespace RenmeNia.Windows.Controls.RichText
{
	[Flags]
	public enum ExtRichTextOptions : long
	{
		NoContextMenu = 1,
		OpenSpec = 2,
		Locking = 4,
		PageOption = 8,
	}
}
