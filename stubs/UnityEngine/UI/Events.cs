// Stands in for Unity's UnityEngine.Events, a namespace that two files of the game name and use
// nothing from.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
