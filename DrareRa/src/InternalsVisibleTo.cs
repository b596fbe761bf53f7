using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo( "DrareRa.Tests" )]
