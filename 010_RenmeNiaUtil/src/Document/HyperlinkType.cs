namespace RenmeNia.Util.Document
{
   using System;
   using API.icw2elem;

   [Flags]
   public enum HyperlinkType : long
   {
      IntElement = 0x01,
      ExtElement = 0x02,
      Image = 0x04,
      IOSpec = 0x08,
      // specific R3AsciiCoding (search for "Other_" for detail infos)
      Other = 0x10,
      /// <summary>
      /// Flags: values combine by OR. None is its own bit, not zero.
      /// </summary>
      None = 0x20
   }
}
