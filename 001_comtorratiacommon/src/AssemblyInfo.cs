using System.Runtime.CompilerServices;

// The tests point the update client's setting (UpdateServiceUrl) at their own update lists.
[assembly: InternalsVisibleTo("Tests")]
