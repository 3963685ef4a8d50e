// Stand-in for the Unity engine: Time, the fixed-step game clock. Not Unity's code; written from the game's callers.
namespace UnityEngine
{
    /// <summary>
    /// Game time; every frame lasts Engine.StepSeconds.
    /// </summary>
    public static class Time
    {
        public static float deltaTime
        {
            get { return Engine.StepSeconds; }
        }

        public static float smoothDeltaTime
        {
            get { return Engine.StepSeconds; }
        }

        public static float fixedDeltaTime
        {
            get { return Engine.StepSeconds; }
        }

        /// <summary>
        /// Game seconds since the start (0 in the first frame).
        /// </summary>
        public static float time
        {
            get { return (float)Engine.ms_dTime; }
        }
    }
}
