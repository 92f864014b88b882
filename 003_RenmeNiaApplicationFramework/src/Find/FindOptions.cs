/*
 * Defines the option bag passed to a search and the placeholder modes that can be put into it.
 * FindOptions holds options in a dictionary keyed by object. The FindParameterOptions family
 * shares one key, OptionKey, so a bag holds at most one of these modes under that key. The
 * subclasses choose among three ways: handling placeholders through a
 * FindParameterHandlePlaceHolder or its extended form, filling them through a
 * FindParameterUsePlaceHolder, or using no placeholders at all.
 */
using System.Collections.Generic;

namespace RenmeNia.ApplicationFramework.Find
{
    public class FindOptions : IFindOptions
    {
        /// <summary>
        /// The dictionary is created once per instance and cannot be replaced, only filled.
        /// </summary>
        public Dictionary< object , object > Options { get; } = new Dictionary<object, object>();
    }

    public abstract class FindParameterOptions
    {
        /// <summary>
        /// Returns typeof(FindParameterOptions) itself, not the runtime type, so every subclass
        /// maps to this same key.
        /// </summary>
        public static object OptionKey => typeof(FindParameterOptions);
    }

    public abstract class FindParameterOnlyPlaceholdersBase : FindParameterOptions
    {
        /// <summary>
        /// Cancel is optional in the derived constructors and may be null.
        /// </summary>
        protected FindParameterOnlyPlaceholdersBase(System.Action cancel)
        {
            Cancel = cancel;
        }

        public System.Action Cancel { get; }
    }

    public class FindParameterOnlyPlaceholders : FindParameterOnlyPlaceholdersBase
    {
        public FindParameterOnlyPlaceholders(FindParameterHandlePlaceHolder findParameterHandlePlaceHolder, System.Action cancel = null) : base(cancel)
        {
            FindParameterHandlePlaceHolder = findParameterHandlePlaceHolder;
        }

        public FindParameterHandlePlaceHolder FindParameterHandlePlaceHolder { get; }
    }

    public class FindParameterOnlyPlaceholdersExtended : FindParameterOnlyPlaceholdersBase
    {
        public FindParameterOnlyPlaceholdersExtended(FindParameterHandlePlaceHolderExtended findParameterHandlePlaceHolder, System.Action cancel = null) : base(cancel )
        {
            FindParameterHandlePlaceHolder = findParameterHandlePlaceHolder;
        }

        public FindParameterHandlePlaceHolderExtended FindParameterHandlePlaceHolder { get; }
    }

    public class FindParameterUsePlaceholders : FindParameterOptions
    {
        public FindParameterUsePlaceholders(FindParameterUsePlaceHolder findParameterUsePlaceHolder)
        {
            FindParameterUsePlaceHolder = findParameterUsePlaceHolder;
        }

        public FindParameterUsePlaceHolder FindParameterUsePlaceHolder { get; }
    }

    /// <summary>
    /// Carries no data; its type alone marks a search without placeholders.
    /// </summary>
    public class FindParameterNoPlaceholders : FindParameterOptions
    {
       
    }
}
