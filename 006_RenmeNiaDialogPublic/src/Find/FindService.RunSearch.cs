using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using RenmeNia.ApplicationFramework.Find;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Dialog.Public.FindAdvanced.InoGrammar;
using RenmeNia.IconLibrary;
using RenmeNia.Util.Public;

namespace RenmeNia.Dialog.Public.Find {
   /// <summary>
   ///   Provider for all your find needs.
   /// </summary>
   public partial class FindService {
      #region Singleton

      /// <summary>
      /// Lazy gives thread-safe, one-time creation on first access.
      /// </summary>
      private static readonly Lazy<FindService> LazyInstance = new Lazy<FindService>(() => new FindService());

      /// <summary>
      ///   Singleton instance of this class.
      /// </summary>
      public static FindService Instance => LazyInstance.Value;

      #endregion Singleton

      #region const

      /// <summary>
      /// Purpose for searches in model wide configuration
      /// </summary>
      private const string PURPOSE = "RenmeNia.Find";

      #endregion const

      /// <summary>
      ///   Runs a search by the given name. Will return the first occurrence of a searchname whether user or model search, run
      ///   a user search.
      /// </summary>                                                            
      /// <param name="name">The searchname.</param>
      /// <param name="model">The current model context</param>
      /// <param name="canceled">Indicating if the search was canceled by the user.</param>                                                              
      /// <param name="searchOptions">Optional search options<seealso cref="SearchOptions"/> and <seealso cref="OnlyPlaceholdersSearchOptions"/></param>  
      ///
      /// <returns>Search result as ElementSet(git a collection of icw2elem::ADClientAble) </returns>
      public ElementSet RunSearch(string name, out bool canceled, Model model = null, IFindOptions searchOptions = null) {
         // canceled is set up front so it has a value even if the first lookup throws.
         canceled = false;
         int errCount = 0;
         var userFind = new ElementSet();
         var modelFind = new ElementSet();

         try {
            userFind = FindDialog.FindElements(name, false, false, out canceled, model, searchOptions);
            // A cancel in the user search stops at once; the model search is not tried.
            if (canceled) {
               return new ElementSet();
            }
         }
         catch (Exception ex) {
            // A missing query is counted instead of thrown, so that the model search can still
            // run.
            if (ex is QueryNotFoundException) {
               errCount++;
            }
            else {
               throw;
            }
         }
         // A non-empty user result wins, and the model search is skipped.
         if (userFind.Any()) {
            return userFind;
         }

         try {
            // This step is reached when the user search is empty or missing; its cancel flag is
            // passed back to the caller.
            modelFind = FindDialog.FindElements(name, true, false, out canceled, model, searchOptions);
         }
         catch (Exception ex) {
            if (ex is QueryNotFoundException) {
               errCount++;
            }
            else {
               throw;
            }
         }
         // The error is thrown only when the query exists in neither place; an empty result from a
         // found query returns an empty set.
         if (errCount > 1) {
            throw new QueryNotFoundException(name);
         }


         return modelFind;
      }

      /// <summary>
      /// Runs a search by the given name. Will return the first occurrence of a searchname whether user or model search,
      /// run a user search.
      /// </summary>
      /// <param name="name">The searchname.</param>
      /// <param name="model">The current model context</param>
      /// <returns>Search result as ElementSet(git a collection of icw2elem::ADClientAble)</returns>
      [Obsolete("Please use RunSearch(string, out bool, Model) instead.", true)]
      public ElementSet RunSearch(string name, Model model = null)
         => RunSearch(name, out _, model);

      /// <summary>
      /// Runs a user search by the given name.
      /// </summary>
      /// <param name="name">The searchname.</param>
      /// <param name="canceled">Indicating if the search was canceled by the user.</param>
      /// <param name="model">Model</param>
      /// <param name="searchOptions">Optional search options<seealso cref="SearchOptions"/> and <seealso cref="OnlyPlaceholdersSearchOptions"/></param>
      /// <returns>Search result as ElementSet(git a collection of icw2elem::ADClientAble)</returns>
      public ElementSet RunUserSearch(string name, out bool canceled, Model model = null, IFindOptions searchOptions = null)
         => FindDialog.FindElements(name, false, false, out canceled, model, searchOptions);

      /// <summary>
      /// Runs a user search by the given name.
      /// </summary>
      /// <param name="name">The searchname.</param>
      /// <param name="model">Model</param>
      /// <returns>Search result as ElementSet(git a collection of icw2elem::ADClientAble)</returns>
      [Obsolete("Please use RunUserSearch(string, out bool, Model) instead.", true)]
      public ElementSet RunUserSearch(string name, Model model = null)
         => RunUserSearch(name, out _, model);

      /// <summary>
      /// Runs a model wide search by the given name.
      /// </summary>
      /// <param name="name">The searchname.</param>
      /// <param name="canceled">Indicating if the search was canceled by the user.</param>
      /// <param name="model">Model</param>
      /// <param name="searchOptions">Optional search options<seealso cref="SearchOptions"/> and <seealso cref="OnlyPlaceholdersSearchOptions"/></param>
      /// <returns>Search result as ElementSet(git a collection of icw2elem::ADClientAble)</returns>
      public ElementSet RunModelSearch(string name, out bool canceled, Model model = null, IFindOptions searchOptions = null)
         => FindDialog.FindElements(name, true, false, out canceled, model, searchOptions);

      /// <summary>
      /// Runs a model wide search by the given name.
      /// </summary>
      /// <param name="name">The searchname.</param>
      /// <param name="model">The current model context</param>
      /// <returns>Search result as ElementSet(git a collection of icw2elem::ADClientAble)</returns>
      [Obsolete("Please use RunModelSearch(string, out bool, Model) instead.", true)]
      public ElementSet RunModelSearch(string name, Model model = null) => RunModelSearch(name, out _, model);

      /// <summary>
      /// Runs a model wide search by the given ApplicationConfiguration.
      /// </summary>
      /// <param name="appConf">The application configuration object.</param>
      /// <param name="canceled">Indicating if the search was canceled by the user.</param>
      /// <param name="model">The current model context</param>
      /// <returns>Search result as ElementSet(git a collection of icw2elem::ADClientAble)</returns>
      public ElementSet RunModelSearch(ADApplicationConfiguration appConf, out bool canceled, Model model = null) {
         // The out parameter is overwritten by FindElements.
         canceled = false;
         return FindDialog.FindElements(appConf, true, false, out canceled, model);
      }

      /// <summary>
      /// Runs a model wide search by the given ApplicationConfiguration.
      /// </summary>
      /// <param name="appConf">The application configuration object.</param>
      /// <param name="model">The current model context</param>
      /// <returns>Search result as ElementSet(git a collection of icw2elem::ADClientAble)</returns>
      [Obsolete("Please use RunModelSearch(ADApplicationConfiguration, out bool, Model) instead.", true)]
      public ElementSet RunModelSearch(ADApplicationConfiguration appConf, Model model = null) {
         return RunModelSearch(appConf, out _, model);
      }

      #region Advanced Find

      /// <summary>
      ///   Iterate over all items of a given icw2elem::ELElementList list calculating the
      ///   matching result icw2elem::XFindResult for a given term <>icw2elem::ARG_XFindTerm>.
      /// </summary>
      /// <param name="sqlText">SQL code block with a SELECT statement<param>
      /// <param name="canceled">Indicating if the search was canceled by the user.</param>
      /// <param name="model">Find the elements in this model</param>
      /// <param name="placeholders">The dictionary with place holder</param>
      /// <returns>Search result as ElementSet(git a collection of icw2elem::ELElement)</returns>
      [Obsolete("Please use FindByCode(string, out bool, Model, Dictionary<string, string>) instead.", true)]
      public ElementSet FindByCode(string sqlText, Model model = null, Dictionary<string, string> placeholders = null) => FindByCode(sqlText, out _, model, placeholders);

      #endregion Advanced Find

      #region Find

      /// <summary>
      ///   Get all searches (sorted by name) of the current model user.
      /// </summary>
      /// <returns>List of search names</returns>
      public List<string> GetUserSearchList() {
         // The result is sorted in place, so the order does not depend on what GetQueryList
         // returns.
         Finder.Instance.GetQueryList(out List<string> result);
         result.Sort();
         return result;
      }

      /// <summary>
      ///   Get all searches (sorted by name) of the current model.
      /// </summary>
      /// <param name="model">Model where to search also can pass null to use the default Model (Ino.Model)</param>
      /// <returns>List of search names</returns>
      public List<string> GetModelSearchList(Model model = null) {
         model = model ?? Ino.Model;
         List<string> result = new List<string>();
         // current model query list
         var sqls = model.AsExcellenceModel.ModelRoot.GetApplicationConfigurationByPurpose(PURPOSE);
         // Without any configurations, an empty list is returned.
         if (!sqls.Any()) {
            return result;
         }

         foreach (var acbj in sqls) {
            result.Add(acbj.DisplayName);
         }

         result.Sort();
         return result;
      }

      /// <summary>
      ///   Get all ADApplicationConfigurations (sorted by name) of the current model.
      /// </summary>
      /// <param name="model">Model where to search also can pass null to use the default Model (Ino.Model)</param>
      /// <returns>List of ADApplicationConfigurations</returns>
      public List<ADApplicationConfiguration> GetModelSearchIdList(Model model = null) {
         model = model ?? Ino.Model;
         // The order is by display name through OrderBy, with the default string comparer.
         return new List<ADApplicationConfiguration>(model.AsExcellenceModel.ModelRoot.GetApplicationConfigurationByPurpose(PURPOSE).OrderBy(x => x.DisplayName));
      }
   
      #endregion Find
   }
}
