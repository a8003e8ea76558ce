// Stand-in for the Unity engine (UnityEngine): coroutines and the yield instructions WaitForSeconds and
// WaitForEndOfFrame. Plain replacement so the game's scripts run outside Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait
        {
            Running,
            NextFrame,
            Seconds,
            EndOfFrame
        }

        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly MonoBehaviour owner;
        internal bool finished;
        internal Wait wait;
        internal int waitFrame;
        internal float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Due(int frame, float time)
        {
            if (finished || waitFrame >= frame)
            {
                return false;
            }
            return wait == Wait.NextFrame || (wait == Wait.Seconds && resumeAt <= time + EngineLoop.Epsilon);
        }

        internal void Step()
        {
            wait = Wait.Running;
            while (!finished)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (finished)
                {
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        Stop();
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                waitFrame = Time.frameCount;
                if (current is WaitForSeconds seconds)
                {
                    wait = Wait.Seconds;
                    resumeAt = Time.time + seconds.seconds;
                }
                else if (current is WaitForEndOfFrame)
                {
                    wait = Wait.EndOfFrame;
                }
                else
                {
                    // Anything else that is yielded, including a Coroutine returned by
                    // StartCoroutine, resumes on the next frame here; in Unity, yielding a
                    // Coroutine waits until that coroutine has finished.
                    wait = Wait.NextFrame;
                }
                return;
            }
        }

        internal void Stop()
        {
            finished = true;
            EngineLoop.coroutines.Remove(this);
        }
    }
}
