using System;
using System.Collections.Concurrent;
using System.IO.IsolatedStorage;
using System.Threading;
using db1;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

/// <summary>
/// The game as Android starts it: Activity1 on a thread of its own, with the stand-in phone
/// (device) for its touch screen and Back key. Calls reach the game on its own thread.
/// </summary>
public sealed class game_session : IDisposable
{
    // MonoGame takes the first thread that makes a game as its UI thread for good, so every
    // game of the test run runs on this one.
    static BlockingCollection<Action> ui = new BlockingCollection<Action>();
    static Thread ui_thread = start_ui();
    static System.Collections.Generic.List<Game> ended_games = new System.Collections.Generic.List<Game>();
    public Activity1 activity = new Activity1();
    public Game1 game;
    ManualResetEventSlim over = new ManualResetEventSlim();
    Exception failed;

    static Thread start_ui()
    {
        var t = new Thread(() => { foreach (Action a in ui.GetConsumingEnumerable()) a(); }) { IsBackground = true };
        t.Start();
        return t;
    }

    /// <summary>A fresh install has nothing in the app's isolated storage.</summary>
    public static void clear_install()
    {
        using (var store = IsolatedStorageFile.GetUserStoreForApplication())
        {
            foreach (string d in store.GetDirectoryNames("*")) store.DeleteDirectory(d);
            foreach (string f in store.GetFileNames("*")) store.DeleteFile(f);
        }
    }

    public static game_session start(bool fresh)
    {
        if (fresh) clear_install();
        var s = new game_session();
        ui.Add(() =>
        {
            try { Android.App.Activity.start(s.activity); }
            catch (Exception e) { s.failed = e; }
            // An ended game is kept, its content unloaded: disposing it would shut the sound
            // system for the next one, and a finalizer would tear down its window while the
            // next one runs.
            if (s.activity.game != null)
            {
                s.activity.game.Content.Unload();
                ended_games.Add(s.activity.game);
            }
            s.over.Set();
        });
        while (s.activity.device == null && !s.over.IsSet) Thread.Sleep(10);
        s.game = (Game1)s.activity.game;
        // The game counts frames, not seconds: the tests run them as fast as the machine can.
        s.run(g => g.IsFixedTimeStep = false);
        return s;
    }

    /// <summary>Runs f on the game's thread after its next frame and returns what it gives.</summary>
    public T call<T>(Func<Game1, T> f)
    {
        var done = new ManualResetEventSlim();
        T result = default(T);
        Exception error = null;
        activity.device.post(() => { try { result = f(game); } catch (Exception e) { error = e; } done.Set(); });
        while (!done.Wait(50))
            if (over.IsSet) throw new Exception("the game ended", failed);
        if (error != null) throw new Exception("call failed", error);
        return result;
    }

    public void run(Action<Game1> a) { call(g => { a(g); return 0; }); }

    public void frames(int n) { for (int i = 0; i < n; i++) run(g => { }); }

    /// <summary>Waits, a frame at a time, until cond holds; fails after max frames.</summary>
    public void until(Func<Game1, bool> cond, int max = 600, string what = null)
    {
        for (int i = 0; i < max; i++) if (call(cond)) return;
        throw new Exception("timed out waiting for " + (what ?? "a condition"));
    }

    /// <summary>A finger on a point of the 800x480 view for two frames, then lifted; a button
    /// fires up to five frames after it is hit.</summary>
    public void tap(int x, int y)
    {
        Vector2 at = call(g =>
        {
            Rectangle w = g.Window.ClientBounds;
            float scale = Math.Min(w.Width / (float)g.VIEW_W, w.Height / (float)g.VIEW_H);
            return new Vector2((w.Width - g.VIEW_W * scale) / 2 + x * scale, (w.Height - g.VIEW_H * scale) / 2 + y * scale);
        });
        var d = activity.device;
        run(g => { d.touch(TouchLocationState.Pressed, at); d.post(() => d.post(() => d.touch(TouchLocationState.Released, at))); });
        frames(8);
    }

    /// <summary>Index of an active, enabled button labelled text, 0 if there is none.</summary>
    public static int find(Game1 g, string text)
    {
        for (int b = g.buttons - 1; b > 0; b--)
            if (g.button[b].active == 1 && g.button[b].disabled != 1 && g.button[b].text_label == text) return b;
        return 0;
    }

    /// <summary>Index of an active, enabled button of the given type and val, 0 if there is none.</summary>
    public static int find(Game1 g, int type, int val)
    {
        for (int b = g.buttons - 1; b > 0; b--)
            if (g.button[b].active == 1 && g.button[b].disabled != 1 && g.button[b].type == type && g.button[b].val == val) return b;
        return 0;
    }

    /// <summary>Taps the middle of the button labelled text, in its window, once it can be tapped.</summary>
    public void press(string text)
    {
        int b = 0;
        until(g => g.hold < 1 && (b = find(g, text)) > 0, 300, "button " + text);
        press(b);
    }

    /// <summary>Taps the middle of button b, in its window.</summary>
    public void press(int b)
    {
        Rectangle r = call(g => new Rectangle(g.window[g.button[b].win_parent].x + g.button[b].rect.X, g.window[g.button[b].win_parent].y + g.button[b].rect.Y, g.button[b].rect.Width, g.button[b].rect.Height));
        tap(r.Center.X, r.Center.Y);
    }

    /// <summary>Clears the on-screen keyboard's field, types text key by key, and taps Done.</summary>
    public void type(string text)
    {
        int chars = call(g => g.window[g.button[find(g, "Del")].win_parent].input.Length);
        for (int i = 0; i < chars; i++) press("Del");
        foreach (char c in text) press(c.ToString());
        press("Done");
    }

    public static bool open(Game1 g, int type) { return g.win_ref[type] > 0 && g.window[g.win_ref[type]].active == 1; }

    /// <summary>Waits for the window of the given type, then taps OK until it has closed, page by page.</summary>
    public void close(int type)
    {
        until(g => open(g, type), 300, "window " + type);
        for (int i = 0; i < 20 && call(g => open(g, type)); i++) press("OK");
        Assert.False(call(g => open(g, type)), "window " + type + " closes");
    }

    /// <summary>The phone's Back key, pressed once.</summary>
    public void back()
    {
        run(g => activity.device.back());
        frames(2);
    }

    public bool ended(int ms) { return over.Wait(ms); }

    public void Dispose()
    {
        if (!over.IsSet) run(g => g.Exit());
        over.Wait();
    }
}
