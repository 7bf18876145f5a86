using System.Reflection;

//
// Allgemeine Informationen ueber die Assembly; SWNTInfoDialog zeigt Produktname und Version
// (Application.ProductName / Application.ProductVersion).
//
[assembly: AssemblyTitle("NTMonitor")]
[assembly: AssemblyProduct("NTMonitor")]
[assembly: AssemblyVersion("1.0.0.0")]
