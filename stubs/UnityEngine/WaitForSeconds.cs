// Stand-in for the Unity engine's WaitForSeconds: a coroutine resumes once this time has passed.
namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
