/*
 * Wrapping contract that returns a WrapResult, plus a delegate that turns a word into syllables.
 */
namespace RenmeNia.Windows.Controls.MultiLineBlock
{
	public interface IWrapper
	{
		WrapResult Wrap(string wrapping, string line, int index);
	}

	public delegate string[] MultiLineBlockSyllableListCallback(string word);
}
