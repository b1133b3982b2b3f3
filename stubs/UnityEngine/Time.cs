// Stand-in for the Unity engine's clock and player loop: Step advances the clock one frame, calls
// FixedUpdate and Update of every live behaviour, then resumes the coroutines that are due.
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static float time { get; private set; }

        public static void Step(float deltaTime)
        {
            time += deltaTime;
            var behaviours = MonoBehaviour.live.ToArray();
            foreach (var name in new[] { "FixedUpdate", "Update" })
            {
                foreach (var behaviour in behaviours)
                {
                    behaviour.GetType().GetMethod(name, Flags)?.Invoke(behaviour, null);
                }
            }

            foreach (var behaviour in behaviours)
            {
                behaviour.ResumeCoroutines();
            }
        }
    }
}
