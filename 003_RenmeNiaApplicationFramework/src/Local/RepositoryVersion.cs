/*
 * Parses dotted version strings into five numeric levels and compares two versions to decide
 * whether a repository can be used as is, opened, transformed or not at all. The constructor fills
 * the fields, the static comparison reads them, and ToString prints the first four levels.
 */
namespace RenmeNia.ApplicationFramework.Local;

public class RepositoryVersion
{
    public static Compatibility GetCompatibility(RepositoryVersion current, RepositoryVersion other)
    {
        return sGetCompatibility(current, other);
    }

    public override string ToString()
    {
        return oToString();
    }

    #region Fields

    /// <summary>
    /// Every level starts at -1 and stays -1 when the constructor returns early, so a version built
    /// from a too-short string compares below any parsed version.
    /// </summary>
    private readonly int _major = -1;
    private readonly int _minor = -1;
    private readonly int _patchLevel = -1;
    private readonly int _bugfixLevel = -1;
    private readonly int _repairLevel = -1;

    #endregion

    #region Constructor

    public RepositoryVersion(string info)
    {
        string[] vInfo = info.Split('.');
        if (vInfo.Length < 4)
        {
            return;        
        }
        _major = int.Parse(vInfo[0]);
        _minor = int.Parse(vInfo[1]);
        _patchLevel = int.Parse(vInfo[2]);
        _bugfixLevel = int.Parse(vInfo[3]);
        if (vInfo.Length > 4)
        {
            _repairLevel = int.Parse(vInfo[4]);
        }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// The comparison uses only major, minor and repair level, in that order, and the first
    /// difference decides the result. Example: current "10.2.0.0.3" against other "10.2.1.5.1" has
    /// equal major and minor, then repair 3 &gt; 1, so the result is Openable.
    /// </summary>
    private static Compatibility sGetCompatibility(RepositoryVersion current, RepositoryVersion other)
    {           
        if (current._major < other._major)
        {
            return Compatibility.Incompatible;
        }

        if (current._major > other._major)
        {
            return Compatibility.Transformable;
        }

        if (current._minor < other._minor)
        {
            return Compatibility.Incompatible;
        }

        if (current._minor > other._minor)
        {
            return Compatibility.Transformable;
        }

        if (current._repairLevel < other._repairLevel)
        {
            return Compatibility.Incompatible;
        }

        if (current._repairLevel > other._repairLevel)
        {
            return Compatibility.Openable;
        }

        return Compatibility.Equal;
    }

    private string oToString()
    {
        return string.Format("{0}.{1}.{2}.{3}", _major, _minor, _patchLevel, _bugfixLevel);
    }

    #endregion
}
