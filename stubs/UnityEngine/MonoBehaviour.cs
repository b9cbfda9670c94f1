// Stand-in for the Unity engine's MonoBehaviour: the base of the game's scripts. Its messages
// (Awake, OnEnable, Start, FixedUpdate, Update, OnDisable, OnDestroy, OnTriggerEnter2D) are found
// by name and called by the engine loop (Engine.cs); coroutines are run by Coroutines.cs.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;     // Awake has run
        internal bool m_Live;       // OnEnable has run and OnDisable has not since
        internal bool m_Started;    // Start has run

        /// <summary>Starts a coroutine; it runs at once up to its first yield.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine, null);

        /// <summary>Starts the coroutine method of that name (any access, base classes too).</summary>
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = Messages.InvokeCoroutineMethod(this, methodName, value);
            return routine == null ? null : Coroutines.Start(this, routine, methodName);
        }

        /// <summary>Stops every coroutine of this script that was started by that name.</summary>
        public void StopCoroutine(string methodName) => Coroutines.Stop(this, c => c.m_MethodName == methodName);
        public void StopAllCoroutines() => Coroutines.Stop(this, c => true);
    }
}
