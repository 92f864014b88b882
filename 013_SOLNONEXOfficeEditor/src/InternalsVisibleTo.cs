using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("SOLNONEX.Office.Tests")]
