/*
 * Provides the pieces used to parameterise a find: a three-way combinator with implicit values 0
 * to 2, an options bag keyed and valued by object, and delegate signatures for placeholder
 * handling. Two of the signatures take an argument object and return bool, and one takes no
 * arguments and returns an object.
 */
using System.Collections.Generic;
using RenmeNia.API.srv;
using RenmeNia.Util.Public;
using RenmeNia.API.icw2elem;
using System.Windows;

namespace RenmeNia.ApplicationFramework.Find
{
    public enum SearchCombinator
    {
        And,
        Or,
        Nor
    }

    public interface IFindOptions
    {
        Dictionary<object, object> Options { get; }
    }

    public delegate bool FindParameterHandlePlaceHolder(FindParameterHandlePlaceHolderArgs args);
    public delegate bool FindParameterHandlePlaceHolderExtended(FindParameterHandlePlaceHolderArgsExtended args);
    public delegate object FindParameterUsePlaceHolder();
}
