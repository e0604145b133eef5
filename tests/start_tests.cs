/*
 * at_main_menu waits for the main menu to show New Game, then also requires Load Game, Settings
 * and Help; the other files call it to begin. The tests here check that the game reaches that menu
 * on a first and a second start, and that Back there ends it. They also check that the push token
 * goes to the tracker only on the first start.
 */
using System.Linq;
using db1;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class start_tests
{
    public static void at_main_menu(game_session s)
    {
        s.until(g => g.mode == Game1.MODE_MAIN && g.hold < 1 && game_session.find(g, "New Game") > 0, 900, "the main menu");
        foreach (string b in new[] { "Load Game", "Settings", "Help" }) Assert.True(s.call(g => game_session.find(g, b)) > 0, b);
    }

    [Fact]
    public void the_game_starts_to_the_main_menu_fresh_and_again_and_back_there_ends_it()
    {
        using (var s = game_session.start(true)) at_main_menu(s);
        using (var s = game_session.start(false))
        {
            at_main_menu(s);
            s.run(g => s.activity.device.back());
            Assert.True(s.ended(5000));
        }
    }

    [Fact]
    public void the_push_token_goes_to_the_tracker_once_per_install_and_new_game_reaches_the_analytics()
    {
        var tracker = Com.Valnolor.Tracker.Tracker.Instance;
        // Cleared under the list's own lock so the checks below see only the calls made from this
        // point.
        lock (tracker.calls) tracker.calls.Clear();
        using (var s = game_session.start(true))
        {
            at_main_menu(s);
            string token = Firebase.Iid.FirebaseInstanceId.Instance.Token;
            Assert.Equal(new[] { "RemovePushToken " + token, "AddPushToken " + token }, tracker.calls);
            Assert.True(Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(s.activity).GetBoolean("resent_token", false));
        }
        using (var s = game_session.start(false))
        {
            at_main_menu(s);
            // The second start adds no calls, so the count stays at the two from the first.
            Assert.Equal(2, tracker.calls.Count);
            s.press("New Game");
            s.close(Game1.WT_NEW_INFO);
            s.press("Ready");
            Assert.Contains("New Game", Com.Valnolor.Events.events_library.instance.received);
        }
    }
}
