namespace RenmeNia.Util.ConfigurationFile.LogIniFile
{
   public enum RepositoryFileType
   {
      Standard = 0,

      Local = 1, // e.g. notes-file for culture override

      /// <summary>
      /// No member has the value 2; Version is set to 3 explicitly.
      /// </summary>
      Version = 3
   }
}
