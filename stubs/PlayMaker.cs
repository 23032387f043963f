// Stand-in for the PlayMaker plug-in: Movement.cs imports its namespace and calls nothing of it.
// A namespace reaches another assembly only through a type in it, hence the empty class.
namespace HutongGames.PlayMaker
{
    internal static class Placeholder { }
}
