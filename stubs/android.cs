// Stand-in for the parts of Xamarin.Android (Mono.Android) that the game calls: the
// activity and its context, intents, shared preferences.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;

namespace Android.Graphics
{
    public class Paint { }
}

namespace Android.Views
{
    public class View { }
    public class ViewGroup : View { }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object { }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        string text;

        public static Uri Parse(string text) { return new Uri { text = text }; }

        public override string ToString() { return text; }
    }
}

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000 }

    public class ActivityNotFoundException : Exception { }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";
        public string action;
        public Android.Net.Uri data;
        public ActivityFlags flags;

        public Intent(string action, Android.Net.Uri uri) { this.action = action; data = uri; }

        public Intent AddFlags(ActivityFlags f) { flags |= f; return this; }
    }

    public class Context
    {
        /// <summary>Each intent an activity was asked to start, in order: nothing here opens it.</summary>
        public static List<Intent> started = new List<Intent>();

        /// <summary>
        /// Only records the intent and prints it: no activity starts, and an unmatched intent does
        /// not throw ActivityNotFoundException as Android's StartActivity can.
        /// </summary>
        public virtual void StartActivity(Intent intent)
        {
            lock (started) started.Add(intent);
            Console.WriteLine("android: StartActivity " + intent.action + " " + intent.data + " flags " + intent.flags);
        }
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        void Apply();
    }

    public interface ISharedPreferences
    {
        bool GetBoolean(string key, bool def_value);
        ISharedPreferencesEditor Edit();
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
    }

    public class Application
    {
        public static Android.Content.Context Context = new Android.Content.Context();
    }

    public class Activity : Android.Content.Context
    {
        protected virtual void OnCreate(Android.OS.Bundle saved_state) { }

        /// <summary>
        /// Empty in this stub, unlike Android, where Finish closes the activity.
        /// </summary>
        public virtual void Finish() { }

        public virtual void SetContentView(Android.Views.View view) { }

        /// <summary>What Android does to start an activity: create it, then its OnCreate.</summary>
        public static void start(Activity activity) { activity.OnCreate(null); }
    }
}

namespace Android.Preferences
{
    using Android.Content;

    // The install's default preferences: key=value lines in the app's isolated storage, as
    // Android keeps them in the app's data folder.
    public class PreferenceManager : ISharedPreferences, ISharedPreferencesEditor
    {
        const string FILE = "shared_prefs.txt";
        Dictionary<string, string> values = new Dictionary<string, string>();

        public static ISharedPreferences GetDefaultSharedPreferences(Context context)
        {
            var p = new PreferenceManager();
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (store.FileExists(FILE))
                    using (var r = new StreamReader(store.OpenFile(FILE, FileMode.Open)))
                        for (string line; (line = r.ReadLine()) != null; )
                            p.values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
            }
            return p;
        }

        public bool GetBoolean(string key, bool def_value) { return values.ContainsKey(key) ? values[key] == "true" : def_value; }

        /// <summary>
        /// Returns the preferences themselves, so each Put is seen by reads at once, before Apply,
        /// unlike Android, whose editor holds changes until Apply or Commit.
        /// </summary>
        public ISharedPreferencesEditor Edit() { return this; }

        public ISharedPreferencesEditor PutBoolean(string key, bool value) { values[key] = value ? "true" : "false"; return this; }

        public void Apply()
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            using (var w = new StreamWriter(store.OpenFile(FILE, FileMode.Create)))
                foreach (var v in values) w.WriteLine(v.Key + "=" + v.Value);
        }
    }
}
