// Stand-in for the Infragistics WPF DockManager assembly attributes: maps the XAML namespace
// http://infragistics.com/DockManager onto the stand-in's CLR namespace.
using System.Reflection;
using System.Windows.Markup;

[assembly: AssemblyTitle("Infragistics.DockManager.Stub")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: XmlnsDefinition("http://infragistics.com/DockManager", "Infragistics.Windows.DockManager")]
[assembly: XmlnsPrefix("http://infragistics.com/DockManager", "igDock")]
