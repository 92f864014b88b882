using System;
using RenmeNia.API.icw2meta;
using RenmeNia.IconLibrary;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Threading;

namespace RenmeNia.Dialog.Public.Find {
   /// <summary> simple container for ItemsSource<para></para>
   /// if you want to sort use: Array.Sort(reference);
   /// </summary>
   public class FindStereotypeListEntry : IComparable {
      /// <summary>
      /// Display name for front end display
      /// </summary>
      public string Name { get; set; }
     
      /// <summary>
      /// Display name for front end display
      /// </summary>
      public string DisplayName { get; set; }
      /// <summary>
      /// Bitmap image for front end display
      /// </summary>
      public BitmapImage BitmapSource { get; set; }

      /// <summary>
      /// Meta Stereotype of the CME <see cref="MMStereotype"/>
      /// </summary>
      public MMStereotype OhStereo { get; set; }

      /// <summary>
      /// Browsable instance type
      /// </summary>
      public Type Vocl { get; set; }

      /// <summary>
      /// Uuid of the IOM browsable element
      /// </summary>
      public string Uuid { get; set; }

      /// <summary>
      /// Name for comparison
      /// </summary>
      public string CompareName {
         get {
            string aux = DisplayName;
            // Text after the first "»" is moved in front; for example, "«A»B" becomes "B «A»". A
            // display name with no "»" is returned unchanged.
            if (DisplayName.Contains("»")) {
               string[] auxArr = DisplayName.Split('»');
               aux = auxArr[1] + " " + auxArr[0] + "»";
            }

            return aux;
         }
      }

      /// <summary>
      /// Construtor
      /// </summary>
      /// <param name="displayName">Display name</param>
      /// <param name="ohStereo">MMStereotype</param>
      /// <param name="uuid">Uuid of the IOM browsable element</param>
      /// <param name="vocl">ELElement</param>
      /// <param name="bitmap">BitMap image</param>
      /// <param name="name">Name of the element</param>
      public FindStereotypeListEntry(MMStereotype ohStereo, Type vocl, string name, string displayName, string bitmap, string uuid) {
         OhStereo = ohStereo;
         Vocl = vocl;
         Name = name;

         // The icon is loaded only without a WPF application or on the dispatcher thread; on other
         // threads BitmapSource stays null.
         if (Application.Current?.Dispatcher?.Thread == null ||
             Equals(Application.Current.Dispatcher.Thread, Thread.CurrentThread)) {
            //Load only when no application is present or on the wpf main thread.
            BitmapSource = IconLoader.Instance.GetSmallIcon(bitmap);
         }

         Uuid = uuid;

         // The name is reordered as in CompareName, but with the trailing part trimmed; for
         // example, "«S» X" gives "X «S»". DisplayName is stored in this reordered form.
         if (displayName.Contains("»")) {
            var auxArr = displayName.Split('»');
            DisplayName = auxArr[1].Trim() + " " + auxArr[0] + "»";
         }
         else {
            DisplayName = displayName;
         }
      }

      /// <summary>
      /// Overridden so we can correctly display this class.
      /// </summary>
      public override string ToString() {
         return DisplayName;
      }
   
      /// <summary>
      /// Sorting is by the reordered DisplayName; a non-entry argument throws InvalidCastException.
      /// </summary>
      int IComparable.CompareTo(Object obj) {
         FindStereotypeListEntry otherSideObject = (FindStereotypeListEntry) obj;
         return DisplayName.CompareTo(otherSideObject.DisplayName);
      }

      /// <inheritdoc />
      public override bool Equals(Object obj) {
         // Equality rests on Uuid only, so entries with different names but the same Uuid are
         // equal.
         if (!(obj is FindStereotypeListEntry)) {
            return false;
         }
         // Return true if the fields match:
         return string.Equals(Uuid, ((FindStereotypeListEntry) obj).Uuid);
      }

      /// <inheritdoc />
      public override int GetHashCode() {
         // This matches Equals, with a null Uuid hashing to 0.
         return Uuid?.GetHashCode() ?? 0;
      }
   }
}
