using System;
using System.Collections.Generic;

namespace RenmeNia.Dialog.Public.Find {
   /// <summary>
   /// Search option to handle the script.
   /// See also <see cref="ScriptSearchOptionsOnlyPlaceholders"/> or <see cref="ScriptSearchOptionsUsePlaceholders"/>
   /// </summary>
   public abstract class ScriptSearchOptions {
      /// <summary>
      /// Key Object for identify this option in Dictionary.
      /// </summary>
      public static object OptionKey { get; } = typeof(ScriptSearchOptions);
   }
}
