// Stand-in for the Unity engine's Coroutine: a running routine and the time it resumes at.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal readonly IEnumerator routine;
        internal float resumeAt;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }
    }
}
