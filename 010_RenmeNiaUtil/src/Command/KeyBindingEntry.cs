namespace RenmeNia.Util.Command
{
   /// <summary> bind a command to a key </summary>
   public class KeyBindingEntry
   {
      /// <summary>
      /// Stores the four values as given. Nothing checks that Key, Modifiers and Command agree with
      /// Binding.
      /// </summary>
      public KeyBindingEntry(string key, System.Windows.Input.ModifierKeys modifiers, Public.ExtCommand command, System.Windows.Input.KeyBinding binding)
      {
         Key = key;
         Modifiers = modifiers;
         Command = command;
         Binding = binding;
      }
      
      private static KeyBindingEntry NewKeyBindingEntry(string key, System.Windows.Input.ModifierKeys modifiers, Public.ExtCommand command, System.Windows.Input.KeyBinding binding)
      {
         return new KeyBindingEntry(key, modifiers, command, binding);
      }

      /// <summary>
      /// Kept as text; this class does not check that it names a valid WPF Key.
      /// </summary>
      private string _Key;
      /// <summary> the key name (WPF.Key name) </summary>
      public virtual string Key
      {
         get { return _Key; }
         set { _Key = value; }
      }

      private System.Windows.Input.ModifierKeys _Modifiers;
      /// <summary> the modifiers (WPF.ModifierKeys) </summary>
      public virtual System.Windows.Input.ModifierKeys Modifiers
      {
         get { return _Modifiers; }
         set { _Modifiers = value; }
      }

      private Public.ExtCommand _Command;
      /// <summary> the command to execute </summary>
      public virtual Public.ExtCommand Command
      {
         get { return _Command; }
         set { _Command = value; }
      }

      private System.Windows.Input.KeyBinding _Binding;
      /// <summary> the key binding (WPF.KeyBinding) </summary>
      public virtual System.Windows.Input.KeyBinding Binding
      {
         get { return _Binding; }
         set { _Binding = value; }
      }
   }
}
