using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("ZalveVan.Tests")]
