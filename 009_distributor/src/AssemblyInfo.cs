using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

// Les informations générales relatives à un assembly dépendent de l'ensemble
// des attributs suivants. Changez les valeurs de ces attributs pour modifier les informations
// associées à un assemblage.
[assembly: AssemblyTitle("Dranelio.Mail.Distributor")]
[assembly: AssemblyDescription("Dranelio mail distributor by Jean Dupont")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Dranelio LLC")]
[assembly: AssemblyProduct("Dranelio.Mail.Distributor")]
[assembly: AssemblyCopyright("Copyright © Dranelio 2011")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// Un assembly peut être étiqueté ainsi : indiquez false pour ComVisible ou supprimez l'attribut.
[assembly: ComVisible(false)]

// Le GUID suivant sert d'identificateur de typelib si ce projet est exposé à COM.
[assembly: Guid("dbb78c89-1bf5-4a40-a553-69df477d6fbb")]

// Les informations de version pour un assembly se composent des quatre valeurs suivantes :
//
// Version principale
// Version secondaire
// Numéro de build
// Révision
[assembly: AssemblyVersion("1.0.0.18")]
[assembly: AssemblyFileVersion("1.0.0.18")]
[assembly: SecurityTransparent]
