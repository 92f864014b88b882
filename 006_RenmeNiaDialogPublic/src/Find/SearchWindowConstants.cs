using RenmeNia.API.icw2meta;

namespace RenmeNia.Dialog.Public.Find {
   /// <summary>
   /// Constants for the search window
   /// </summary>
   public static class SearchWindowConstants {
      /// <summary>
      /// The name search attributes type.
      /// </summary>
      public static System.Type NameSearchBasetype { get; } = typeof(ADClientAble);

      /// <summary>
      /// The text search attributes type.
      /// </summary>
      public static System.Type TextSearchBasetype { get; } = typeof(MMTextAble);

      /// <summary>
      /// The stereotype search attributes type.
      /// </summary>
      public static System.Type PropertySearchBasetype { get; } = typeof(MMStereotypeAble);

      /// <summary>
      /// The option search attributes type.
      /// </summary>
      public static System.Type OptionSearchBasetype { get; } = typeof(API.icw2db.DBSQLObject);
   }
}
