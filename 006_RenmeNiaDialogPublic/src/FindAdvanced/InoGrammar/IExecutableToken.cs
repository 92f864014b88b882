using RenmeNia.ApplicationFramework.Find;
using RenmeNia.Dialog.Public.FindAdvanced.Util;
using RenmeNia.Util.Public;
using System.Collections.Generic;
using ELem = RenmeNia.API.icw2elem.ELElement;

namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{
    /// <summary>
    /// A parsed query that can be run; after a failed run, ErrorPos and ErrorText describe the
    /// error.
    /// </summary>
    internal interface IExecutableToken
    {
        /// <summary>
        /// A fsql can be executed. In case of an error, ErrorPos is initialized with a position string can be used for error report.
        /// </summary>
        /// <param name="placeHolders">Some context for the query.</param>
        /// <param name="elements">Elements to execute th query for. Relevant for temporary queries like a modal find result.</param>
        /// <param name="recursive">Indicates if the query should be executed recursively. Applies only to the "selected" scope.</param>
        /// <param name="canceled">Indicates that executtion wasn't completed due to cancelation being required.</param>
        /// <param name="searchOptions">Holds the state of the find result list.</param>
        /// <returns>Elements found for the query.</returns>
        internal ElementSet ExecuteSearch(FSQLPlaceHolders placeHolders, List<ELem> elements, bool recursive, out bool canceled, IFindOptions searchOptions);
        /// <summary>
        /// Position in the query text where the error was found, for use in an error report.
        /// </summary>
        internal int ErrorPos { get; }
        /// <summary>
        /// Error message to show together with ErrorPos.
        /// </summary>
        internal string ErrorText { get; }
    }
}
