using RenmeNia.API.icw2meta;

namespace RenmeNia.Dialog.Public.Find {
   /// <summary>
   /// Arguments for handle the script search place holder
   /// </summary>
   public class HandleScriptSearchPlaceHolderArgs {
      /// <summary>
      /// Create with shell , ADApplicationConfiguration and search name.
      /// </summary>
      /// <param name="shell">Arguments shell</param>
      /// <param name="applicationConfiguration">Additional the ADApplicationConfiguration</param>
      /// <param name="searchName">Additional the search name</param>
      public HandleScriptSearchPlaceHolderArgs(object shell, ADApplicationConfiguration applicationConfiguration, string searchName) {
         // Shell is typed object; GetParameters reads placeholders from it only when it is an
         // FSQLShell.
         Shell = shell;
         ApplicationConfiguration = applicationConfiguration;
         SearchName = searchName;
      }
   
      /// <summary>
      /// Arguments shell
      /// </summary>
      public object Shell { get;}

      /// <summary>
      /// Indicates if "Search by Model" search
      /// </summary>
      public bool IsModelSearch => ApplicationConfiguration != null;

      /// <summary>
      /// Optional the ADApplicationConfiguration.
      /// </summary>
      public ADApplicationConfiguration ApplicationConfiguration { get;}

      /// <summary>
      /// Optional the search name.
      /// </summary>
      public string SearchName { get; }
   }
}
