using System.Collections.Generic;
using DiffMatchPatch;

namespace RenmeNia.Util.TextDiff
{
    /// <summary>
    /// Character diff of two texts for display: the parts both share (EQUAL), the parts only the
    /// left has (DELETE) and only the right has (INSERT), in text order, merged into readable
    /// word-sized pieces.
    /// </summary>
    public static class DiffTest
    {
        public static List<Diff> Execute(string left, string right)
        {
            var dmp = new diff_match_patch();
            List<Diff> diffs = dmp.diff_main(left ?? string.Empty, right ?? string.Empty);
            dmp.diff_cleanupSemantic(diffs);
            return diffs;
        }
    }
}
