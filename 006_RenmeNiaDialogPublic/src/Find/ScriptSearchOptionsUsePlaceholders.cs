namespace RenmeNia.Dialog.Public.Find {
   /// <summary>
   /// Option configured for use the placeholder.
   /// </summary>
   public class ScriptSearchOptionsUsePlaceholders : ScriptSearchOptions {
      /// <summary>
      /// Create with use place holder
      /// </summary>
      /// <param name="usePlaceHolder">Use place holder</param>
      public ScriptSearchOptionsUsePlaceholders(UseScriptSearchPlaceHolder usePlaceHolder) {
         // The delegate supplies the shell for each script placeholder when the search runs.
         UsePlaceHolder = usePlaceHolder;
      }

      /// <summary>
      /// Use place holder
      /// </summary>
      public UseScriptSearchPlaceHolder UsePlaceHolder { get; }
   }
}
