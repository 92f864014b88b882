/*
 * Supplies a list of HomepageEntry items and accepts one back to handle, returning bool.
 */
using System.Collections.Generic;

namespace RenmeNia.ApplicationFramework.Public
{
    public interface IHomepageAble
    {
        bool HandleEntry(HomepageEntry entry);
        List<HomepageEntry> GetHomepageEntries();
    }
}
