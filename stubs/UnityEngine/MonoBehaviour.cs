// Stand-in for the Unity engine (UnityEngine): MonoBehaviour (coroutines, Invoke), Coroutine, WaitForSeconds
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (go == null || !go.activeInHierarchy)
            {
                EngineHost.Log?.Invoke("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            EngineHost.coroutines.Add(c);
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(EngineHost.FindMethod(GetType(), methodName, null)?.Invoke(this, null) as IEnumerator);

        public void StopCoroutine(IEnumerator routine) => EngineHost.coroutines.ForEach(c => { if (c.owner == this && c.root == routine) c.done = true; });
        public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) routine.done = true; }
        public void StopAllCoroutines() => EngineHost.coroutines.ForEach(c => { if (c.owner == this) c.done = true; });

        public void Invoke(string methodName, float time) => EngineHost.invokes.Add(new EngineHost.Invocation { mb = this, method = methodName, due = Time.time + time, repeat = -1 });
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            EngineHost.invokes.Add(new EngineHost.Invocation { mb = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        public void CancelInvoke() => EngineHost.invokes.RemoveAll(i => i.mb == this);
        public void CancelInvoke(string methodName) => EngineHost.invokes.RemoveAll(i => i.mb == this && i.method == methodName);
        public bool IsInvoking() => EngineHost.invokes.Exists(i => i.mb == this);
        public bool IsInvoking(string methodName) => EngineHost.invokes.Exists(i => i.mb == this && i.method == methodName);

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // A running coroutine: a stack of enumerators (a yielded IEnumerator runs nested), stepped once a frame.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitFor;
        float waitUntil;
        internal int lastFrame = -1;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            root = routine;
            stack.Push(routine);
        }

        /// <summary>
        /// Only an unfinished WWW, an unfinished Coroutine or a pending WaitForSeconds holds the
        /// coroutine back here. Any other yielded value resumes at the next Step rather than at the
        /// point Unity schedules it.
        /// </summary>
        internal bool Waiting =>
            (waitFor is WWW w && !w.isDone) || (waitFor is Coroutine c && !c.done) || (waitFor is WaitForSeconds && Time.time < waitUntil);

        internal void Step()
        {
            lastFrame = Time.frameCount;
            if (done || Waiting) return;
            waitFor = null;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    EngineHost.LogException(e, "coroutine of " + owner);
                    done = true;
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                object cur = top.Current;
                if (cur is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                waitFor = cur;
                if (cur is WaitForSeconds ws) waitUntil = Time.time + ws.seconds;
                if (cur is Coroutine c && c.done) continue;
                return;
            }
        }
    }
}
