namespace RenmeNia.Dialog.Public.Find {
   /// <summary>
      ///   Activates also the place holders replacing the place holders by entered data.
      /// </summary>
      public class ScriptSearchOptionsNoPlaceholders : ScriptSearchOptions {
         /// <summary>
         /// Default ctor
         /// </summary>
         /// <param name="placeHolders">The place holders which will be used for making a delta with place holder in script</param>
         public ScriptSearchOptionsNoPlaceholders(System.Collections.Generic.Dictionary<string,string> placeHolders) {
            // The dictionary is stored as given, and it stays a public field that callers can
            // replace.
            PlaceHolders = placeHolders;
         }

         /// <summary>
         ///   The dictionary with all place holder
         /// </summary>
         public System.Collections.Generic.Dictionary<string, string> PlaceHolders;
      }
   }
