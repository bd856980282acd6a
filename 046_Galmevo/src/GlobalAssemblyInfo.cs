using System.Resources;
using System.Reflection;

[assembly: AssemblyCompany("Galmevo")]
[assembly: AssemblyProduct("Galmevo Explosives Technology Blasting Software")]
[assembly: AssemblyCopyright("Copyright © Galmevo 2009 - 2016")]
[assembly: AssemblyFileVersion("6.27.2.0")]
[assembly: AssemblyInformationalVersion("6.27.2.0")]
[assembly: AssemblyVersion("6.27.2.0")]
[assembly: NeutralResourcesLanguage("en")]
