using System;

static class AssemblyVersionInfo
{
	public const int MAJOR_VERSION = 16;
	public const int MINOR_VERSION = 1;
	public const int PATCH_LEVEL = 1;
	public const int BUGFIX_LEVEL = 30731;

	public const string BUILD_NAME = "16.1";

	/// <summary>
	/// Joins the major and minor numbers only, giving "16.1", the same text as BUILD_NAME.
	/// </summary>
	public static readonly String ShortInfo = String.Format("{0}.{1}", MAJOR_VERSION, MINOR_VERSION);
	/// <summary>
	/// Adds the patch level as a third part, giving "16.1.1".
	/// </summary>
	public static readonly String Info = String.Format("{0}.{1}.{2}", MAJOR_VERSION, MINOR_VERSION, PATCH_LEVEL);
	public static readonly String ProductName = "Innovator 16.1";
}
