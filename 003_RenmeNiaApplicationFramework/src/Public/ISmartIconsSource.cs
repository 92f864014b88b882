/*
 * Lists smart icon definitions. For one icon ID and a list of elements, it fills an out dictionary
 * of icon URI strings per element and returns bool.
 */
using System.Collections.Generic;
using RenmeNia.API.icw2elem;

namespace RenmeNia.ApplicationFramework.Public
{
    public interface ISmartIconsSource
    {
        List<SmartIconDefinition> GetSmartIconDefinitions();
        bool GetSmartIcons(string smartIconID, List<ELElement> elements, out Dictionary<ELElement, List<string>> iconURIs);
    }
}
