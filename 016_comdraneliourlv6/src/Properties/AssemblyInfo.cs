using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Enterprise.Tests")]
[assembly: InternalsVisibleTo("com.dranelio.business.admin")]
[assembly: InternalsVisibleTo("com.dranelio.oxygen")]
