namespace RenmeNia.IconLibrary
{
	/// <summary>
	/// Which of the <see cref="IconLoader"/>'s icon kinds an icon control shows, and in which order it falls back.
	/// </summary>
	public enum IconStrategy
	{
		Small,
		Large,
		Xaml,
		XamlLargeSmall,
		LargeSmall,
		RedefinedLprom2018
	}
}
