/*
 * Drives a running game through its settings and help windows, reading state off the Game1
 * instance through s.call. The settings test flips all seven options and checks that each value
 * changed. It then starts again with start(false) and expects the same values back, so its two
 * sessions must run in this order. The help test opens each page in turn and checks the first info
 * line of the help window.
 */
using System;
using db1;
using Xunit;

public class menu_tests
{
    /// <summary>
    /// The order must match settings(), since the check below pairs the two by index.
    /// </summary>
    static readonly string[] toggles = { "Sound", "Music", "Controls", "Speed", "AutoBuff", "Totals", "3D" };

    static int[] settings(Game1 g)
    {
        return new[] { g.sound_off, g.music_off, g.controls, g.fast_battle, g.autorefresh, g.show_dmg, g.allow_3d };
    }

    [Fact]
    public void each_setting_toggles_and_is_kept_in_settings_dat_across_a_restart()
    {
        int[] before, after;
        using (var s = game_session.start(true))
        {
            start_tests.at_main_menu(s);
            before = s.call(settings);
            s.press("Settings");
            foreach (string t in toggles) s.press(t);
            after = s.call(settings);
            // Only a change is required, not a given value, so any defaults pass; the label names
            // the option that failed.
            for (int i = 0; i < toggles.Length; i++) Assert.True(before[i] != after[i], toggles[i]);
            s.press("Done");
            Assert.Equal(0, s.call(g => g.win_ref[Game1.WT_SETTINGS]));
        }
        using (var s = game_session.start(false))
        {
            start_tests.at_main_menu(s);
            Assert.Equal(after, s.call(settings));
        }
    }

    [Fact]
    public void each_help_page_opens_and_closes()
    {
        using (var s = game_session.start(true))
        {
            start_tests.at_main_menu(s);
            s.press("Help");
            foreach (var page in new[] { Tuple.Create("Credits", "CREDITS"), Tuple.Create("Controls", "CONTROLS"), Tuple.Create("Saving", "SAVING YOUR GAME"), Tuple.Create("Update Log", "Initial release for Android"), Tuple.Create("About", "ABOUT") })
            {
                s.press(page.Item1);
                Assert.Contains(page.Item2, s.call(g => g.window[g.win_ref[Game1.WT_HELP]].info[0]));
            }
            s.close(Game1.WT_HELP);
            s.press("Help");
            s.back();
            Assert.Equal(0, s.call(g => g.win_ref[Game1.WT_HELP]));
        }
    }
}
