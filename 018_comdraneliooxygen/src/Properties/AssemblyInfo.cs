using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;

[assembly: AssemblyTitle("Oxygen")]
[assembly: AssemblyDescription("Oxygen admin client")]
[assembly: AssemblyProduct("Oxygen V3")]
[assembly: ComVisible(false)]
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

// Sent to the Oxygen services at log in (OxygenApplication.AppVersion).
[assembly: AssemblyVersion("3.0.0.0")]
[assembly: AssemblyFileVersion("3.0.0.0")]
