// Stands in for Unity's UnityEngine.Assertions, a namespace that a file of the game names and
// calls nothing in.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
