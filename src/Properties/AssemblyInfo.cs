using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("AldaVio.Tests")]
