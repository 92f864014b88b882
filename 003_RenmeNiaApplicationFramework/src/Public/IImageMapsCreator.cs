/*
 * Produces image map entries and writes SVG output to a given file name.
 */
using System.Collections.Generic;
using RenmeNia.Util;
using RenmeNia.Util.Url;

namespace RenmeNia.ApplicationFramework.Public
{
    public interface IImageMapsCreator
    {
        IEnumerable<ImageMapEntry> CreateImageMaps();
        void SaveSvg(string fileName);
    }
}
