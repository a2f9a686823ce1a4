// Stand-in for the HighlightingSystem asset: the files only import its namespace, and use none of its classes.
namespace HighlightingSystem
{
	// Stand-in only: a namespace without a type is not emitted, so `using HighlightingSystem;` needs one.
	internal static class StandInMarker {}
}
