// Stand-in for the Kakera plug-in (image picker): the game only imports the namespace, so it just has to exist.
// An empty namespace is not visible from another assembly; one internal type makes it so.
namespace Kakera {
	internal static class Placeholder { }
}
