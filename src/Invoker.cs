/*
 * Runs a method after a delay without needing a MonoBehaviour of the caller: InvokeDelayed hands
 * the call to one hidden runner object that survives scene loads and counts the time in its
 * Update. The delay is real time, so a message still hides while the game is paused. A call
 * whose delay is not above zero runs on the next frame; a call on a destroyed object is dropped.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Invoker
{
    private class Entry
    {
        public Invokable func;
        public float time;
    }

    private class Runner : MonoBehaviour
    {
        public readonly List<Entry> entries = new List<Entry>();

        void Update()
        {
            // Entries are taken out before they run, so a call that schedules another is safe.
            for (int i = 0; i < entries.Count; i++)
            {
                if (entries[i].time <= Time.realtimeSinceStartup)
                {
                    Entry entry = entries[i];
                    entries.RemoveAt(i);
                    i--;
                    Object target = entry.func.Target as Object;
                    if (entry.func.Target is Object && target == null)
                    {
                        continue;
                    }
                    entry.func();
                }
            }
        }
    }

    private static Runner runner;

    public static void InvokeDelayed(Invokable func, float delay)
    {
        if (func == null)
        {
            return;
        }
        if (runner == null)
        {
            GameObject obj = new GameObject("Invoker");
            Object.DontDestroyOnLoad(obj);
            runner = obj.AddComponent<Runner>();
        }
        runner.entries.Add(new Entry { func = func, time = Time.realtimeSinceStartup + delay });
    }
}
