using System;
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.srv;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Util.Public;
using RenmeNia.API.icw2meta;
using RenmeNia.API.icw2elem;
using RenmeNia.ApplicationFramework.Find;
using RenmeNia.Dialog.Public.FindAdvanced.InoGrammar;
using RenmeNia.Nls;
using RenmeNia.Util;

namespace RenmeNia.Dialog.Public.Find {
   public partial class FindService {
      /// <summary>
      /// Get parameter from SearchOptions by setting getValue in the Action for all places holders in SearchAll.
      /// </summary> 
      /// <param name="args"> Gets the arguments of the specific type from the dictionary. IDictionary[:]</param>
      /// <returns>InserableTuple with all possible parameters <paramref name="args"/>> </returns>
      public List<(string, string)> GetParameters(SearchOptionsArgs args) {
         // A null argument yields an empty list rather than an exception.
         if (args == null) {
            return new List<(string,string)>();
         }
       
         var parameter = new List<(string, string)>();
         foreach (var arg in args.ParamArgs) {
            // Only extended parameter entries carry terms, so plain entries add nothing to the
            // result.
            if (arg is FindParameterHandlePlaceHolderArgsExtended argEx) {
               foreach (var paramTerm in argEx.ParamTerms) {
                  var (term, text) = paramTerm;
                  // A value is added only if GetValue invokes the callback, and several
                  // invocations add several pairs, so the result count need not match the term
                  // count.
                  Finder.Instance.GetValue(term, s => {
                     parameter.Add((Finder.Instance.GetPlaceholderFromString(text), s));
                  });
               }
            }
         }
       
         foreach (var arg in args.ScriptArgs) {
            // Script entries whose shell is not an FSQLShell are skipped; each placeholder key is
            // normalised through GetPlaceholderFromString, and its already-entered value is taken
            // over.
            if (arg.Shell is FSQLShell shell) {
               foreach (var placeHolder in shell.PlaceHolders) {
                  parameter.Add((Finder.Instance.GetPlaceholderFromString(placeHolder.Key), placeHolder.Value));
               }
            }
         }
       
         // Duplicates are kept; the same placeholder from two sources appears twice.
         return parameter;
      }

      /// <summary>
      ///   Iterate over all items of a given icw2elem::ELElementList list calculating the
      ///   matching result icw2elem::XFindResult for a given term <>icw2elem::ARG_XFindTerm>.
      /// </summary>
      /// <param name="sqlText">SQL code block with a SELECT statement<param>
      /// <param name="canceled">Indicating if the search was canceled by the user.</param>
      /// <param name="model">Find the elements in this model</param>
      /// <param name="placeholders">The dictionary with place holder</param>
      /// <returns>Search result</returns>
      public ElementSet FindByCode(string sqlText, out bool canceled, Model model = null, Dictionary<string, string> placeholders = null) {

         // A null model falls back to the default Ino.Model.
         var context = model ?? Ino.Model;
         var find = new FSQLShell(context, null, sqlText, placeholders);
         // The placeholders are given both to the shell constructor and to GetSearchResult.
         return ElementSet.FromList(find.GetSearchResult(placeholders, out canceled));
      }

      /// <summary>
      ///   Iterate over all items of a given icw2elem::ELElementList list calculating the
      ///   matching result icw2elem::XFindResult for a given term <>icw2elem::ARG_XFindTerm>.
      /// </summary>
      /// <param name="sqlText">SQL code block with a SELECT statement<param>
      /// <param name="elements">The elements where to find the facet</param>
      /// <param name="canceled">Indicating if the search was canceled by the user.</param>
      /// <param name="recursive">If ReturnForFind is true, find recursive</param>
      /// <param name="model">Find the elements in this model</param>
      /// <param name="placeholders">The dictionary with place holder</param>
      /// <returns>Search result</returns>
      public ElementSet FindByCode(string sqlText, out bool canceled, List<ELElement> elements, bool recursive, Model model = null, Dictionary<string, string> placeholders = null) {
         var context = model ?? Ino.Model;
         var find = new FSQLShell(context, null, sqlText, placeholders);
         // The search runs only over the given elements, and it descends into them when recursive
         // is true.
         return ElementSet.FromList(find.GetSearchResult(elements, recursive, placeholders, out canceled));
      }

      /// <summary>
      ///   Calculate the iteractiin over all items of a given icw2elem::ELElementList list calculating the
      ///   matching result icw2elem::XFindResult for a given terms <code>icw2elem::ARG_XFindTerm</code>.<br/>
      ///   return a IList of ADClientAbles (can be compared with Equals) and a list of XFindResult fort SelectionHandling
      /// </summary>
      /// <param name="sqlTexts">List of SQL code block with a SELECT statement (use same order like terms)<param>
      /// <param name="model">Find the elements in this model</param>
      /// <param name="elements">List of elements for search</param>
      /// <param name="recursive">Search recursive</param>
      /// <param name="withConfig">if true process searchspace by config</param>
      /// <param name="sortit">if true sorts list by name (not name, comparename)</param>
      /// <returns>Search result as list of IList of ADClientAbles (can be compared with Equals) and a list of XFindResult</returns>
      public Dictionary<string, ElementSet> FindByCodeBulk(List<string> sqlTexts, List<ELElement> elements, bool recursive, bool withConfig, bool sortit, Model model = null) {

         // sqlTextsWithCode and termsLst grow together, so index i of the bulk result belongs to
         // sqlTextsWithCode[i].
         SrvContext context = model ?? Ino.Model;
         Dictionary<string, ElementSet> dictSet = new Dictionary<string, ElementSet>();
         List<string> sqlTextsWithCode = new List<string>();
         List<ARG_XFindTerm> termsLst = new List<ARG_XFindTerm>();
         foreach (string sqlText in sqlTexts) {
            //no double codes needed
            if (!sqlTextsWithCode.Contains(sqlText)) {
               var find = new FSQLShell(model ?? Ino.Model, null, sqlText, null);
               ARG_XFindTerm term = find.GetArg();
               // Texts that produce no term are left for the per-text pass below.
               if (term != null) {
                  sqlTextsWithCode.Add(sqlText);
                  termsLst.Add(term);
               }
            }
         }

         // Every text that produced a term is searched in a single bulk call instead of one call
         // per text.
         var resultLst = ELElementHelper.GetXFindBulk(context, elements, recursive, withConfig, sortit, termsLst);
         for (int index = 0; index < resultLst.Count; index++) {
            // This guard stops a repeated key from throwing in Dictionary.Add.
            if (!dictSet.ContainsKey(sqlTextsWithCode[index])) {
               dictSet.Add(sqlTextsWithCode[index], ElementSet.FromList(resultLst[index].SeqResult));
            }
         }

         //now process the sqlText Terms (without meta code)
         foreach (string sqlText in sqlTexts) {
            // This picks up the texts that produced no term and runs each one separately; canceled
            // is ignored here.
            if (!dictSet.ContainsKey(sqlText)) {
               var find = new FSQLShell(model ?? Ino.Model, null, sqlText, null);
               var resultList = find.GetSearchResult(elements, recursive, null, out bool canceled);
               dictSet.Add(sqlText, ElementSet.FromList(resultList));
            }
         }

         // The dictionary is keyed by the distinct sqlText, so duplicate inputs share one entry.
         return dictSet;
      }
   }
}
