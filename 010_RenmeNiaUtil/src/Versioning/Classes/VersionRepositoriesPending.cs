using System.Collections.Generic;

namespace RenmeNia.Util.Versioning.Classes
{
    /// <summary>
    /// The version repositories whose state change is still pending (shown in the tree until the server reports it).
    /// </summary>
    public class VersionRepositoriesPending : List<VersionRepository>
    {
    }
}
