// Stand-in for the Unity engine: PrimitiveType. Not Unity's code; written from the game's callers.
namespace UnityEngine
{
    public enum PrimitiveType
    {
        Plane = 4
    }
}
