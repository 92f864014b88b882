using System.Collections.Generic;
using RenmeNia.ApplicationFramework.Find;
using RenmeNia.Dialog.Public.FindAdvanced.InoGrammar;

namespace RenmeNia.Dialog.Public.Find {
   /// <summary>
   /// Base class which can be used for all search options.
   /// </summary>
   public abstract class SearchOptions : IFindOptions {
      /// <summary>
      /// SearchOptions construct with corresponding ScriptSearchOptions and FindParameterOptions.
      /// </summary>
      /// <param name="scriptSearchOptions"></param>
      /// <param name="findParameterOptions"></param>
      protected SearchOptions(ScriptSearchOptions scriptSearchOptions, FindParameterOptions findParameterOptions) {
         // Both entries are always present, keyed by each option type's static OptionKey, so a
         // consumer can look up either kind of option without a missing-key check.
         Options = new Dictionary<object, object> {
            [ScriptSearchOptions.OptionKey] = scriptSearchOptions,
            [FindParameterOptions.OptionKey] = findParameterOptions
         };
      }

      /// <summary>
      /// Dictionary with options and keys.
      /// Keys see <see cref="ScriptSearchOptions.OptionKey"/>
      /// </summary>
      public Dictionary<object, object> Options { get; }
   }
}
