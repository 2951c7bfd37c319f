using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("AldaVio.Tests")]
[assembly: AssemblyProduct("AldaVio Download Manager")]
