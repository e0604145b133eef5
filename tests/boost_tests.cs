/*
 * Tests the Boost button on the overworld HUD. Each test levels the leader of a new game, leads
 * the party into zone 1 and taps Boost. The results are checked through the game's buttons, its
 * event counts, the intents recorded in Android.Content.Context.started and a private frame
 * counter read by reflection. At level 2 the first tap shows only an explanation and a second tap
 * opens the ad; at level 10 the first tap opens the ad. Closing the ad with X starts a boost that
 * counts down frame by frame.
 */
using System;
using System.Reflection;
using db1;
using Xunit;

public class boost_tests
{
    /// <summary>Frames of boost left (the HUD shows them as "Boost Active (seconds)").</summary>
    static int boost(Game1 g)
    {
        // The counter is non-public, so it is read by reflection; if the field is renamed,
        // GetField returns null and the test fails here.
        return (int)typeof(Game1).GetField("boost_ad_watched", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(g);
    }

    /// <summary>A new game whose leader has reached level lv (the play that earns it
    /// skipped), out into the overworld.</summary>
    static void at_level(game_session s, int lv)
    {
        new_game_tests.new_game(s);
        // The fresh game shows no BTN_AD_INT button before the level-up.
        Assert.Equal(0, s.call(g => game_session.find(g, Game1.BTN_AD_INT, 0)));
        s.run(g => g.levelup(0, lv));
        s.enter(-1, 0, 1);
        s.until(g => game_session.find(g, "Boost") > 0, 60, "the Boost button");
    }

    static int ad_window(Game1 g)
    {
        // The ad window is found through its close button: the win_parent of the BTN_AD_INT_DONE
        // button, or 0 when find reports none.
        int b = game_session.find(g, Game1.BTN_AD_INT_DONE, 0);
        return b > 0 ? g.button[b].win_parent : 0;
    }

    [Fact]
    public void boost_explains_itself_then_shows_the_ad_whose_image_opens_its_link_and_whose_close_starts_the_boost()
    {
        using (var s = game_session.start(true))
        {
            at_level(s, 2);
            // The counts are taken before any tap, so the asserts below compare against these
            // baselines and measure only this test's taps.
            int watch = game_session.events("Watch Ad - Custom"), click = game_session.events("Watch Ad - Custom Click");
            s.press("Boost");
            s.dismiss("By viewing a brief advertisement you will gain a temporary boost to luck");
            // The first tap records no ad view and opens no ad window.
            Assert.Equal(watch, game_session.events("Watch Ad - Custom"));
            Assert.Equal(0, s.call(ad_window));

            s.press("Boost");
            s.until(g => ad_window(g) > 0, 30, "the ad");
            Assert.Equal(watch + 1, game_session.events("Watch Ad - Custom"));
            int image = s.call(g => game_session.find(g, Game1.BTN_AD_INT_CUSTOM, 0));
            Assert.True(image > 0);
            // The image is the ad sheet's tile, 450 wide, centred on the view.
            Assert.Equal(new[] { 6749, 450, 1 }, s.call(g => new[] { g.button[image].tile[0], g.tile[6749].rect.Width, g.texture[g.tile[6749].texture] != null && g.tile[6749].texture == g.TEXTURE_AD ? 1 : 0 }));
            Assert.Equal(s.call(ad_window), s.call(g => g.button[image].win_parent));
            Assert.True(s.call(g =>
            {
                for (int b = 1; b < g.buttons; b++)
                    if (g.button[b].active == 1 && g.button[b].win_parent == ad_window(g) && g.button[b].text_tile == "Advertisement") return true;
                return false;
            }), "the ad is marked as one");

            int started;
            // The count is read under the list's lock, so the tap's intent is the entry at index
            // started.
            lock (Android.Content.Context.started) started = Android.Content.Context.started.Count;
            s.press(image);
            Assert.Equal(click + 1, game_session.events("Watch Ad - Custom Click"));
            lock (Android.Content.Context.started)
            {
                Assert.Equal(started + 1, Android.Content.Context.started.Count);
                var intent = Android.Content.Context.started[started];
                Assert.Equal(Android.Content.Intent.ActionView, intent.action);
                Assert.StartsWith("https://control.kochava.com/v1/cpi/click?", intent.data.ToString());
                Assert.Equal(Android.Content.ActivityFlags.NewTask, intent.flags);
            }
            // Opening the link starts no boost.
            Assert.Equal(0, s.call(boost));

            s.press("X");
            s.until(g => ad_window(g) == 0, 30, "the ad closed");
            int left = s.call(boost);
            // The range allows for frames that pass between the ad closing and this read.
            Assert.InRange(left, 1700, 1800);
            s.frames(10);
            Assert.True(s.call(boost) < left, "the boost runs down");
        }
    }

    [Fact]
    public void from_level_10_boost_shows_the_ad_without_its_explanation()
    {
        using (var s = game_session.start(true))
        {
            at_level(s, 10);
            int watch = game_session.events("Watch Ad - Custom");
            s.press("Boost");
            s.until(g => ad_window(g) > 0, 30, "the ad");
            Assert.Equal(watch + 1, game_session.events("Watch Ad - Custom"));
            s.press("X");
            s.until(g => ad_window(g) == 0, 30, "the ad closed");
            Assert.InRange(s.call(boost), 1700, 1800);
        }
    }
}
