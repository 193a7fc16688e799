using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("Try GDI+")]
[assembly: AssemblyDescription("Type GDI+ drawing code, render it at once and look at the result through a screen magnifier.")]
[assembly: AssemblyCompany("TryGdiPlus")]
[assembly: AssemblyProduct("TryGdiPlus")]
[assembly: AssemblyCopyright("Copyright © TryGdiPlus")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("TryGdiPlus.Tests")]
