using System;
using System.Collections.Concurrent;
using System.IO.IsolatedStorage;
using System.Linq;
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
        Vector2 at = call(g => screen(g, x, y));
        var d = activity.device;
        run(g => { d.touch(TouchLocationState.Pressed, at); d.post(() => d.post(() => d.touch(TouchLocationState.Released, at))); });
        frames(8);
    }

    /// <summary>The point of the window for a point of the 800x480 view.</summary>
    public static Vector2 screen(Game1 g, int x, int y)
    {
        Rectangle w = g.Window.ClientBounds;
        float scale = Math.Min(w.Width / (float)g.VIEW_W, w.Height / (float)g.VIEW_H);
        return new Vector2((w.Width - g.VIEW_W * scale) / 2 + x * scale, (w.Height - g.VIEW_H * scale) / 2 + y * scale);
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

    /// <summary>Index of an active, enabled button of the given type, val and val2, 0 if there is none.</summary>
    public static int find(Game1 g, int type, int val, int val2)
    {
        for (int b = g.buttons - 1; b > 0; b--)
            if (g.button[b].active == 1 && g.button[b].disabled != 1 && g.button[b].type == type && g.button[b].val == val && g.button[b].val2 == val2) return b;
        return 0;
    }

    /// <summary>Index of an active button, enabled or not, of the given type and val2, 0 if there is none.</summary>
    public static int find2(Game1 g, int type, int val2)
    {
        for (int b = g.buttons - 1; b > 0; b--)
            if (g.button[b].active == 1 && g.button[b].type == type && g.button[b].val2 == val2) return b;
        return 0;
    }

    /// <summary>Index of an active button, enabled or not, of the given type, val and val2, 0 if there is none.</summary>
    public static int find3(Game1 g, int type, int val, int val2)
    {
        for (int b = g.buttons - 1; b > 0; b--)
            if (g.button[b].active == 1 && g.button[b].type == type && g.button[b].val == val && g.button[b].val2 == val2) return b;
        return 0;
    }

    /// <summary>Taps the middle of the button labelled text, in its window, once it can be tapped.</summary>
    public void press(string text)
    {
        int b = 0;
        until(g => g.hold < 1 && (b = find(g, text)) > 0, 300, "button " + text);
        press(b);
    }

    /// <summary>Taps the middle of button b, in its window, once the window is open (a window
    /// takes no tap while it opens).</summary>
    public void press(int b)
    {
        until(g => g.window[g.button[b].win_parent].opening < 1, 300, "the window of button " + b);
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

    /// <summary>Back to the pause menu, Main Menu, Load Game and Slot 1, until the saved party
    /// stands in play.</summary>
    public void load_slot_1()
    {
        back();
        press("Main Menu");
        press("Load Game");
        press("Slot 1");
        until(g => g.mode == Game1.MODE_PLAY && g.hold < 1, 300, "the loaded game");
    }

    /// <summary>The phone's Back key, pressed once.</summary>
    public void back()
    {
        run(g => activity.device.back());
        frames(2);
    }

    /// <summary>Zone and tile of the leader.</summary>
    public static int[] where(Game1 g) { return new[] { g.zone.id, g.pc[0].loc.x / 32, g.pc[0].loc.y / 32 }; }

    // The on-screen pad (controls on) is the bottom-left square of tile 1662's size, the action
    // button the bottom-right one; both move up 80 while the ad banner shows (level above 1).
    public static int[] pad(Game1 g, int dx, int dy, int right)
    {
        int w = g.tile[1662].rect.Width, h = g.tile[1662].rect.Height;
        int ad = g.PAID_VERSION == 0 && g.pc[0].stat_cur[7] > 1 ? -80 : 0;
        return new[] { (right == 1 ? g.VIEW_W - w / 2 : w / 2) + dx * w / 3, g.VIEW_H - h / 2 + ad + dy * h / 3 };
    }

    /// <summary>Once the party stands in play, holds a finger on the pad towards dx,dy until
    /// cond holds, lifts it and waits for the step to end. A touch the game lets pass (it still
    /// waits for the lift of the tap that closed a talk) is lifted and made again, as a player
    /// would.</summary>
    public void hold_pad(int dx, int dy, Func<Game1, bool> cond, string what)
    {
        var d = activity.device;
        Vector2 at = call(g => { int[] p = pad(g, dx, dy, 0); return screen(g, p[0], p[1]); });
        until(g => g.mode == Game1.MODE_PLAY && g.hold < 1 && g.pc[0].loc.x == g.pc[0].dest.x && g.pc[0].loc.y == g.pc[0].dest.y, 300, "the party standing");
        int[] before = call(g => new[] { g.pc[0].dest.x, g.pc[0].dest.y, g.pc[0].face });
        Func<Game1, bool> taken = g => cond(g) || g.pc[0].dest.x != before[0] || g.pc[0].dest.y != before[1] || g.pc[0].face != before[2];
        for (int i = 0; i < 2; i++)
        {
            run(g => d.touch(TouchLocationState.Pressed, at));
            bool ok = false;
            for (int f = 0; f < 5 && !ok; f++) ok = call(taken);
            if (ok) break;
            run(g => d.touch(TouchLocationState.Released, at));
        }
        try { until(cond, 600, what); }
        finally { run(g => d.touch(TouchLocationState.Released, at)); }
        until(g => g.pc[0].loc.x == g.pc[0].dest.x && g.pc[0].loc.y == g.pc[0].dest.y, 100, "the step");
    }

    /// <summary>Walks steps tiles towards dx,dy on the pad.</summary>
    public void walk(int dx, int dy, int steps)
    {
        int[] to = call(g => new[] { g.pc[0].dest.x / 32 + dx * steps, g.pc[0].dest.y / 32 + dy * steps });
        hold_pad(dx, dy, g => g.pc[0].dest.x / 32 == to[0] && g.pc[0].dest.y / 32 == to[1], "the party at " + to[0] + "," + to[1]);
    }

    /// <summary>Walks towards dx,dy until the screen fades, and waits for play in the zone.</summary>
    public void enter(int dx, int dy, int zone)
    {
        hold_pad(dx, dy, g => g.hold > 0, "the way out");
        until(g => g.zone.id == zone && g.hold < 1 && g.mode == Game1.MODE_PLAY, 300, "zone " + zone);
    }

    /// <summary>Taps the pad's action button: the leader uses what it faces.</summary>
    public void action()
    {
        int[] at = call(g => pad(g, 0, 0, 1));
        tap(at[0], at[1]);
    }

    /// <summary>Turns the leader towards the npc next to it (a solid npc stops the step) and
    /// taps the action button.</summary>
    public void talk(int dx, int dy)
    {
        int face = dx < 0 ? 0 : dx > 0 ? 2 : dy < 0 ? 1 : 3;
        hold_pad(dx, dy, g => g.pc[0].face == face, "the turn");
        action();
    }

    /// <summary>Whether an active window shows text in its title or on its page.</summary>
    public static bool shown(Game1 g, string text)
    {
        for (int w = 1; w < g.windows; w++)
            if (g.window[w].active == 1 && ((g.window[w].title ?? "").Contains(text) || (g.window[w].infos > 0 && (g.window[w].info[g.window[w].cur_info] ?? "").Contains(text)))) return true;
        return false;
    }

    /// <summary>Taps OK until the message window with text in its title or page has gone.</summary>
    public void dismiss(string text)
    {
        until(g => shown(g, text), 300, "the message " + text);
        for (int i = 0; i < 10 && call(g => shown(g, text)); i++) press("OK");
        Assert.False(call(g => shown(g, text)), "the message " + text + " closes");
    }

    /// <summary>The top focused window with text, 0 if there is none.</summary>
    public static int text_window(Game1 g)
    {
        for (int w = g.windows - 1; w > 0; w--)
            if (g.window[w].active == 1 && g.window[w].focus == 1 && g.window[w].info != null) return w;
        return 0;
    }

    /// <summary>Waits for a text window, returns its pages, and pages it with OK until it has
    /// closed (the next window may take its slot at once).</summary>
    public string read()
    {
        int w = 0;
        until(g => (w = text_window(g)) > 0, 300, "a text window");
        string first = call(g => g.window[w].info[0]);
        string text = call(g => string.Join("|", g.window[w].info.Take(g.window[w].infos)));
        Func<Game1, bool> still = g => g.window[w].active == 1 && g.window[w].info[0] == first;
        for (int i = 0; i < 20 && call(still); i++) press("OK");
        Assert.False(call(still), "the text window closes");
        return text;
    }

    /// <summary>How many times the game has logged the event name.</summary>
    public static int events(string name)
    {
        var r = Com.Valnolor.Events.events_library.instance.received;
        lock (r) return r.FindAll(e => e == name).Count;
    }

    public bool ended(int ms) { return over.Wait(ms); }

    public void Dispose()
    {
        if (!over.IsSet) run(g => g.Exit());
        over.Wait();
    }
}
