using System.Collections.Generic;
using RenmeNia.ApplicationFramework.Find;

namespace RenmeNia.Dialog.Public.Find {
   /// <summary>
   ///   Arguments for find options
   /// </summary>
   public class SearchOptionsArgs {

      /// <summary>
      ///  List of script search place holder argument
      /// </summary>
      public List<HandleScriptSearchPlaceHolderArgs> ScriptArgs { get; } = new List<HandleScriptSearchPlaceHolderArgs>();
      /// <summary>
      ///   List of find parameter place holder argument
      /// </summary>
      public List<FindParameterHandlePlaceHolderArgs> ParamArgs { get; } = new List<FindParameterHandlePlaceHolderArgs>();

      /// <summary>
      ///   Create search options for find incremental
      /// </summary>
      /// <returns>created search options</returns>
      public UsePlaceholdersSearchOptions CreateUseSearchOptions() {
         // Each call of the delegate hands out the next recorded shell and advances the counter,
         // so placeholders must be requested in the same order they were gathered by the "only"
         // options; a request past the end throws ArgumentOutOfRangeException.
         int idxScript = 0;
         var scriptSearchOptions = new ScriptSearchOptionsUsePlaceholders(() => ScriptArgs[idxScript++].Shell);
         int idxParam = 0;
         // The parameter counter is separate from the script counter, so both lists are consumed
         // independently in recording order.
         var findParameterOptions = new FindParameterUsePlaceholders(() => ParamArgs[idxParam++].Data);

         return new UsePlaceholdersSearchOptions(scriptSearchOptions, findParameterOptions);
      }

      /// <summary>
      ///   Create search options for find script for get placeholders
      /// </summary>
      /// <returns>created search options</returns>
      public OnlyPlaceholdersSearchOptions CreateOnlySearchOptions() {
         // Every placeholder reported during the gathering pass is appended to ScriptArgs;
         // returning true lets the search continue so that all of them get collected.
         var scriptSearchOptionsOnlyPlaceholders = new ScriptSearchOptionsOnlyPlaceholders(args => {
            ScriptArgs.Add(args);
            return true; //continue
         });
         // Parameter placeholders are collected into ParamArgs in the order they are reported,
         // which is the order CreateUseSearchOptions later replays.
         var findParameterOptions = new FindParameterOnlyPlaceholders(args => {
            ParamArgs.Add(args);
            return true; //continue
         });

         return new OnlyPlaceholdersSearchOptions(scriptSearchOptionsOnlyPlaceholders, findParameterOptions);
      }

      /// <summary>
      ///   Create search options for find extended script for get placeholders
      /// </summary>
      /// <returns>created search options</returns>
      public OnlyPlaceholdersSearchOptionsExtended CreateOnlySearchOptionsExtended() {
         // This works like CreateOnlySearchOptions, but the extended parameter handler is used so
         // that its entries can carry ParamTerms for GetParameters.
         var scriptSearchOptionsOnlyPlaceholders = new ScriptSearchOptionsOnlyPlaceholders(args => {
            ScriptArgs.Add(args);
            return true; //continue
         });
         var findParameterOptions = new FindParameterOnlyPlaceholdersExtended(args => {
            ParamArgs.Add(args);
            return true; //continue
         });

         return new OnlyPlaceholdersSearchOptionsExtended(scriptSearchOptionsOnlyPlaceholders, findParameterOptions);
      }

   }
}
