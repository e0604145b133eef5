// Stand-in for the Java side of the analytics library that ComValnolorEvents binds
// (class com/valnolor/events/Events): getInstance hands out its one instance, and
// sendEvent records each event it receives and writes it to the program's output.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Valnolor.Events
{
    public class events_library
    {
        public static readonly events_library instance = new events_library();
        public List<string> received = new List<string>();

        public static java_class java_class()
        {
            var c = new java_class("com/valnolor/events/Events");
            c.methods["getInstance()Lcom/valnolor/events/Events;"] = (self, args) => instance;
            c.methods["sendEvent(Ljava/lang/String;Ljava/lang/String;)V"] = (self, args) => ((events_library)self).send_event((string)args[0], (string)args[1]);
            return c;
        }

        object send_event(string name, string value)
        {
            lock (received) received.Add(name);
            Console.WriteLine("events: sendEvent(\"" + name + "\", \"" + value + "\")");
            return null;
        }
    }
}
