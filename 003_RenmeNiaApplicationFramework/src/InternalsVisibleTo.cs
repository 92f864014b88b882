using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("RenmeNia.ApplicationFramework.Tests")]
