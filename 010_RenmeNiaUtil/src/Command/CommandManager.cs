/*
 * Looks up command objects by key in a XAML resource dictionary that is loaded once, on the first
 * lookup, and then kept in a static field.
 */
using System;
using System.Windows;
using RenmeNia.Util.Public;

namespace RenmeNia.Util.Command
{
    public static class CommandManager
    {
        private static ResourceDictionary? _cmdDict;

        internal static ExtCommand? Get(string key)
        {
            _cmdDict ??= new ResourceDictionary { Source = new Uri(@"RenmeNia.Util;component/Command\cmddict.xaml", UriKind.Relative) };
            return (ExtCommand)_cmdDict[key];
        }
    }
}
