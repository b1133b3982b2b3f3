// Stand-in for the Unity engine's MonoBehaviour: a live behaviour with a transform and coroutines,
// stepped by Time.Step.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();

        private readonly List<Coroutine> coroutines = new List<Coroutine>();

        public MonoBehaviour()
        {
            live.Add(this);
        }

        public Transform transform { get; } = new Transform();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(routine);
            coroutines.Add(coroutine);
            Resume(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            coroutines.Remove(coroutine);
        }

        internal void ResumeCoroutines()
        {
            foreach (var coroutine in coroutines.ToArray())
            {
                if (coroutine.resumeAt <= Time.time)
                {
                    Resume(coroutine);
                }
            }
        }

        private void Resume(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                coroutines.Remove(coroutine);
                return;
            }

            // Here any other yielded value waits one frame; Unity instead runs a yielded
            // IEnumerator or Coroutine to its end first.
            var wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.resumeAt = Time.time + (wait != null ? wait.seconds : 0f);
        }
    }
}
