using System.Collections.Generic;

namespace RenmeNia.Windows.Controls.MultiLineBlock
{
	/// <summary>
	/// Quotes stick to the text beside them: a quote at the start of the line or after another wrap
	/// character opens a word and moves to the next line with it; any other quote closes the word
	/// before it and stays at the end of the broken line.
	/// </summary>
	public class BindToNowrapCharactersWrapper : IWrapper
	{
		private readonly Dictionary<string, IWrapper> _wrapStrings;

		public BindToNowrapCharactersWrapper(Dictionary<string, IWrapper> wrapStrings)
		{
			_wrapStrings = wrapStrings;
		}

		#region IWrapper Members

		public WrapResult Wrap(string wrapping, string line, int index)
		{
			bool opens = index == 0 || _wrapStrings.ContainsKey(line[index - 1].ToString());
			return opens
				? PrefixWrapper.Instance.Wrap(wrapping, line, index)
				: PostfixWrapper.Instance.Wrap(wrapping, line, index);
		}

		#endregion
	}
}
