using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("ZalveVan.Tests")]
[assembly: InternalsVisibleTo("SignIn")]
