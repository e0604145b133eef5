// Stand-ins for the outside services the game calls: Firebase's push service (a token made
// once per install) and the tracker that the token is handed to (it records each call and
// writes it to the program's output).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;

namespace Firebase.Iid
{
    public class FirebaseInstanceId
    {
        public static FirebaseInstanceId Instance = new FirebaseInstanceId();

        public string Token
        {
            get
            {
                using (var store = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    if (!store.FileExists("push_token.txt"))
                        using (var w = new StreamWriter(store.OpenFile("push_token.txt", FileMode.Create))) w.Write(Guid.NewGuid().ToString("N"));
                    using (var r = new StreamReader(store.OpenFile("push_token.txt", FileMode.Open))) return r.ReadToEnd();
                }
            }
        }
    }
}

namespace Com.Valnolor.Tracker
{
    public class Tracker
    {
        public static Tracker Instance = new Tracker();
        public List<string> calls = new List<string>();

        public void AddPushToken(string token) { record("AddPushToken " + token); }

        public void RemovePushToken(string token) { record("RemovePushToken " + token); }

        void record(string call)
        {
            lock (calls) calls.Add(call);
            Console.WriteLine("tracker: " + call);
        }
    }
}
