// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;

namespace RenmeNia.API.srv
{
	/// <summary>A program version "major.minor[.build]"; null stands for this client's own version.</summary>
	public class InoVersion
	{
		public InoVersion(string version)
		{
			VersionStr = version ?? typeof(InoVersion).Assembly.GetName().Version.ToString(2);
			Version.TryParse(VersionStr.Contains(".") ? VersionStr : VersionStr + ".0", out _version);
		}

		private readonly Version _version;
		public string VersionStr { get; }

		private int Compare(InoVersion other, bool majorMinorOnly)
		{
			if (_version == null || other?._version == null)
				return string.CompareOrdinal(VersionStr, other?.VersionStr);
			if (majorMinorOnly)
				return new Version(_version.Major, _version.Minor).CompareTo(new Version(other._version.Major, other._version.Minor));
			return _version.CompareTo(other._version);
		}

		public bool IsEqual(InoVersion other, bool majorMinorOnly) => Compare(other, majorMinorOnly) == 0;
		public bool IsGreaterOrEqual(InoVersion other, bool majorMinorOnly) => Compare(other, majorMinorOnly) >= 0;
		public bool IsGreaterOrEqual(string other, bool majorMinorOnly) => IsGreaterOrEqual(new InoVersion(other), majorMinorOnly);
		public override string ToString() => VersionStr;
	}
}
