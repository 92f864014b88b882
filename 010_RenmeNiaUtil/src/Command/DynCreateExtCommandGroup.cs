namespace RenmeNia.Util.Command
{
   /// <summary> list of the DynCreateExtCommands of a ribbon group </summary>
   public class DynCreateExtCommandGroup
   {
      #region ----- private ------------------------------------------------------------------------

      /// <summary>
      /// Starts as an empty list, but the Commands setter can replace it with any list, including
      /// null.
      /// </summary>
      System.Collections.Generic.List<DynCreateExtCommand> _Commands = new System.Collections.Generic.List<DynCreateExtCommand>();

      string _Title;
      string _BitmapName;
      /// <summary>
      /// Starts false, so a new group is hidden until IsVisible is set.
      /// </summary>
      bool _IsVisible;

      #endregion

      #region ----- public -------------------------------------------------------------------------

      /// <summary> name of the ribbon group </summary>
      public virtual string Title
      {
         get { return _Title; }
         set { _Title = value; }
      }

      /// <summary> icon of the ribbon group </summary>
      public virtual string BitmapName
      {
         get { return _BitmapName; }
         set { _BitmapName = value; }
      }

      /// <summary> is this menu group visible </summary>
      public virtual bool IsVisible
      {
         get { return _IsVisible; }
         set { _IsVisible = value; }
      }

      /// <summary> all commands of this group </summary>
      public virtual System.Collections.Generic.List<DynCreateExtCommand> Commands
      {
         get { return _Commands; }
         set { _Commands = value; }
      }

      #endregion
   }
}
