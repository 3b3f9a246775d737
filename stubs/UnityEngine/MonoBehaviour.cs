// Stand-in for the Unity engine: MonoBehaviour (coroutines, Invoke) and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal readonly Engine.Messages messages;
        internal readonly List<Coroutine> routines = new List<Coroutine>();
        internal bool awoken, onEnabled, started;   // onEnabled: OnEnable ran and OnDisable has not since

        public MonoBehaviour() { messages = Engine.MessagesOf(GetType()); }

        /// <summary>
        /// Unlike Unity's MonoBehaviour, this stub offers no StopCoroutine or StopAllCoroutines.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new ArgumentNullException(nameof(routine));
            if (!this.Live().go.activeInHierarchy || go.asset)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.StartCoroutine(this, routine);
        }

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this.Live(), methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this.Live(), methodName, time, repeatRate);
        public void CancelInvoke() => Engine.CancelInvoke(this.Live(), null);
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal double until;
        internal int frame;   // the frame it last ran in: it runs at most once a frame
        internal bool done;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// The base operation reports itself finished at once; Unity's reports the real state of
        /// the work.
        /// </summary>
        public virtual bool isDone => true;
    }
}
