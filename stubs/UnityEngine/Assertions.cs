// Stands in for Unity's UnityEngine.Assertions: a failed assertion logs an error, as in a player build.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
        public static void IsTrue(bool condition, string message = null) { if (!condition) Debug.LogError("Assertion failed: " + message); }
    }
}
