// Stand-in for UnityEngine.MonoBehaviour: the base of scripts, with coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>Runs the routine up to its first yield now; refused on an inactive object, as in Unity.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (isDestroyed || !owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine);
            Engine.coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine) { routine?.Stop(); }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in Engine.coroutines.ToArray())
            {
                if (c.owner == this && c.routine == routine)
                {
                    c.Stop();
                }
            }
        }

    }
}
