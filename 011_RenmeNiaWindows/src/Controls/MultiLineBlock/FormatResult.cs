namespace RenmeNia.Windows.Controls.MultiLineBlock
{
	/// <summary>
	/// Outcome of laying out text with one wrap strategy: whether all lines fit the height and
	/// every piece fit the width. The strategy is taken only when both are true.
	/// </summary>
	public struct FormatResult
	{
		public bool FitsVertical;
		public bool FitsHorizontal;

		public FormatResult(bool fitsVertical, bool fitsHorizontal)
		{
			this.FitsVertical = fitsVertical;
			this.FitsHorizontal = fitsHorizontal;
		}

		public bool IsTrue()
		{
			return FitsVertical && FitsHorizontal;
		}
	}
}
