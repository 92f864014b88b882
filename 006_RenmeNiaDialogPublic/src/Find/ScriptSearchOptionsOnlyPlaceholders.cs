using System;

namespace RenmeNia.Dialog.Public.Find {
   /// <summary>
   /// Script search option to handle the placeholders.
   /// </summary>
   public class ScriptSearchOptionsOnlyPlaceholders : ScriptSearchOptions {
      /// <summary>
      /// Create the overwritten search options with the input of two handles.
      /// </summary>
      /// <param name="handlePlaceHolder">Handle for getting the script placeholders.</param>
      /// <param name="cancel">Cancel method</param>
      public ScriptSearchOptionsOnlyPlaceholders(HandleScriptSearchPlaceHolder handlePlaceHolder, Action cancel = null) {
         // Cancel may be null, and then no cancel action is available.
         HandlePlaceHolder = handlePlaceHolder;
         Cancel = cancel;
      }

      /// <summary>
      /// Handle for getting the script placeholders.
      /// </summary>
      public HandleScriptSearchPlaceHolder HandlePlaceHolder { get; }

      /// <summary>
      /// Cancel method
      /// </summary>
      public Action Cancel { get; }
   }
}
