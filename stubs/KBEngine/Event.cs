// Stand-in for the KBEngine client plugin's event module (KBEngine.Event): the game and the client
// plugin exchange named events; "in" events go to the plugin, "out" events come back to the game.
// Plain replacement, single-threaded: queued events are dispatched when processed.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace KBEngine
{
    public class Event
    {
        class Pair
        {
            public object obj;
            public string method;
        }

        static Dictionary<string, List<Pair>> eventsIn = new Dictionary<string, List<Pair>>();
        static Dictionary<string, List<Pair>> eventsOut = new Dictionary<string, List<Pair>>();
        static List<KeyValuePair<string, object[]>> firedIn = new List<KeyValuePair<string, object[]>>();
        static List<KeyValuePair<string, object[]>> firedOut = new List<KeyValuePair<string, object[]>>();

        public static void registerIn(string eventName, object obj, string method)
        {
            Register(eventsIn, eventName, obj, method);
        }

        public static void registerOut(string eventName, object obj, string method)
        {
            Register(eventsOut, eventName, obj, method);
        }

        public static void deregisterIn(object obj)
        {
            Deregister(eventsIn, obj);
        }

        public static void deregisterOut(object obj)
        {
            Deregister(eventsOut, obj);
        }

        public static void fireIn(string eventName, params object[] args)
        {
            firedIn.Add(new KeyValuePair<string, object[]>(eventName, args));
        }

        public static void fireOut(string eventName, params object[] args)
        {
            firedOut.Add(new KeyValuePair<string, object[]>(eventName, args));
        }

        public static void processInEvents()
        {
            Process(eventsIn, firedIn);
        }

        public static void processOutEvents()
        {
            Process(eventsOut, firedOut);
        }

        static void Register(Dictionary<string, List<Pair>> events, string eventName, object obj, string method)
        {
            if (!events.ContainsKey(eventName))
            {
                events[eventName] = new List<Pair>();
            }
            events[eventName].Add(new Pair { obj = obj, method = method });
        }

        static void Deregister(Dictionary<string, List<Pair>> events, object obj)
        {
            foreach (List<Pair> pairs in events.Values)
            {
                pairs.RemoveAll(p => p.obj == obj);
            }
        }

        static void Process(Dictionary<string, List<Pair>> events, List<KeyValuePair<string, object[]>> fired)
        {
            KeyValuePair<string, object[]>[] pending = fired.ToArray();
            fired.Clear();
            foreach (KeyValuePair<string, object[]> e in pending)
            {
                List<Pair> pairs;
                if (!events.TryGetValue(e.Key, out pairs))
                {
                    continue;
                }
                foreach (Pair p in pairs.ToArray())
                {
                    MethodInfo m = p.obj.GetType().GetMethod(p.method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                    try
                    {
                        m.Invoke(p.obj, e.Value);
                    }
                    catch (TargetInvocationException ex)
                    {
                        Dbg.ERROR_MSG("Event::process: " + e.Key + ": " + ex.InnerException);
                    }
                }
            }
        }
    }
}
