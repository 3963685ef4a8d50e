// Stand-in for the Unity engine: ScaleMode, how GUI.DrawTexture fits a texture into its rect. Not Unity's code; written from the game's callers.
namespace UnityEngine
{
    public enum ScaleMode
    {
        StretchToFill = 0
    }
}
