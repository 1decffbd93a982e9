// Stands in for the Unity engine: MonoBehaviour, coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class MonoBehaviour : Behaviour
{
    internal bool _awoken;
    internal bool _started;

    internal override void OnCloned()
    {
        _awoken = false;
        _started = false;
    }

    /// <summary>
    /// Starts even when the object is inactive. Unity refuses in that case and logs an error.
    /// </summary>
    public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
    public Coroutine StartCoroutine(string methodName, object value)
    {
        return Engine.Call(this, methodName, value) is IEnumerator e ? Engine.StartCoroutine(this, e, methodName) : null;
    }

    public void StopCoroutine(string methodName) { Engine.StopCoroutines(c => c.Owner == this && c.Name == methodName); }
}

public class YieldInstruction
{
}

public sealed class WaitForSeconds : YieldInstruction
{
    internal readonly float Seconds;

    public WaitForSeconds(float seconds) { Seconds = seconds; }
}

// A running coroutine: a stack of nested enumerators and what the top one waits for.
public sealed class Coroutine : YieldInstruction
{
    internal readonly MonoBehaviour Owner;
    internal readonly string Name;
    internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
    internal object Wait;
    internal float ResumeAt;
    internal int Frame = -1;
    internal bool Done;

    internal Coroutine(MonoBehaviour owner, IEnumerator root, string name)
    {
        Owner = owner;
        Name = name;
        Stack.Push(root);
    }

    private bool Ready()
    {
        return Time.frameCount > Frame && (!(Wait is WaitForSeconds) || Time.time >= ResumeAt) && (!(Wait is Coroutine c) || c.Done);
    }

    // Runs the coroutine on until it yields something not yet ready, or ends.
    internal void Step()
    {
        while (!Done && Ready())
        {
            IEnumerator top = Stack.Peek();
            bool more;
            try
            {
                more = top.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                Done = true;
                return;
            }
            Wait = null;
            Frame = -1;
            if (!more)
            {
                Stack.Pop();
                Done |= Stack.Count == 0;
            }
            else if (top.Current is IEnumerator nested)
            {
                Stack.Push(nested);
            }
            else
            {
                Wait = top.Current;
                Frame = Time.frameCount;
                if (Wait is WaitForSeconds w)
                {
                    ResumeAt = Time.time + w.Seconds;
                }
            }
        }
    }
}
