namespace RenmeNia.Util.FrameworkWrapper
{
   using System.Collections.Generic;

   using RestServices.Classes.Hub;

   /// <summary> callback delegates to call FrameworkWrapper methods </summary>
   public delegate ModelOfAlias ResolveAliasCallback(List<ModelOfAlias> modelList);
}
