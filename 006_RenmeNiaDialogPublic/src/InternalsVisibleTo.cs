using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("RenmeNia.Dialog.Public.Tests")]
