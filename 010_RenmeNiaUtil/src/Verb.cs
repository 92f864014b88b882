namespace RenmeNia.Util
{
   /// <summary>  The Verb enumeration used for the Innovator-Util.dll
   /// </summary>
   public enum Verb { Open, Edit, New, Print, Printto, OpenAsReadOnly };
}
