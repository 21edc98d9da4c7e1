using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("CylaRio for CYTEREN")]
[assembly: AssemblyProduct("CylaRio for CYTEREN")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("Tests")]
