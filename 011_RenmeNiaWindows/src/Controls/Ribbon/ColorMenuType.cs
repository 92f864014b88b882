/*
 * Names three color menu kinds: Null, Standard and Highlight.
 */
namespace RenmeNia.Windows.Controls.Ribbon
{
	public enum ColorMenuType
	{
		Null,
		Standard,
		Highlight
	}
}
