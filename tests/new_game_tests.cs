/*
 * new_game is the shared path the other files start from: main menu, the new game info, Ready, the
 * story and help closed, then a wait for play in zone 6. The test here walks the same screens by
 * hand. It first cancels back to the menu, then renames all four members and gives member 0 class
 * 6. Last, it checks that the party arrives in the start zone with that class.
 */
using db1;
using Xunit;

public class new_game_tests
{
    /// <summary>From the main menu of a fresh install through party creation, the story and
    /// the tutorial, into the start zone.</summary>
    public static void new_game(game_session s)
    {
        start_tests.at_main_menu(s);
        s.press("New Game");
        s.close(Game1.WT_NEW_INFO);
        s.press("Ready");
        s.close(Game1.WT_STORY);
        s.close(Game1.WT_HELP);
        s.until(g => g.mode == Game1.MODE_PLAY && g.hold < 1 && g.zone.id == 6, 300, "the start zone");
    }

    [Fact]
    public void party_creation_names_and_classes_the_members_and_the_party_lands_in_the_start_zone()
    {
        using (var s = game_session.start(true))
        {
            start_tests.at_main_menu(s);
            s.press("New Game");
            s.close(Game1.WT_NEW_INFO);
            s.press("Class Info");
            s.close(Game1.WT_CLASS_HELP);
            s.press("Cancel");
            s.until(g => g.mode == Game1.MODE_MAIN && game_session.find(g, "New Game") > 0, 300, "the main menu");

            s.press("New Game");
            s.close(Game1.WT_NEW_INFO);
            for (int k = 0; k < 4; k++)
            {
                // find with a button type and k yields the rename button of member k.
                s.press(s.call(g => game_session.find(g, Game1.BTN_PARTY_RENAME, k)));
                s.type("HERO" + k);
                // The comparison ignores case, so the stored name may differ from the typed HERO0
                // only in its casing.
                Assert.Equal("Hero" + k, s.call(g => g.pc[k].name), true);
            }
            int b = s.call(g =>
            {
                // Scans from the highest button index down to 1 for an active class button with
                // val 0 (member 0) and val2 6 (class 6); 0 is returned when none matches.
                for (int i = g.buttons - 1; i > 0; i--)
                    if (g.button[i].active == 1 && g.button[i].type == Game1.BTN_PARTY_CLASS && g.button[i].val == 0 && g.button[i].val2 == 6) return i;
                return 0;
            });
            s.press(b);
            Assert.Equal(6, s.call(g => g.pc[0].cls));
            s.press("Ready");
            Assert.Contains("New Game", Com.Valnolor.Events.events_library.instance.received);
            s.close(Game1.WT_STORY);
            s.close(Game1.WT_HELP);
            s.until(g => g.mode == Game1.MODE_PLAY && g.zone.id == 6, 300, "the start zone");
            // Locations are in pixels, 32 per tile, so 160,160 is tile 5,5.
            Assert.Equal(new[] { 5 * 32, 5 * 32 }, s.call(g => new[] { g.pc[0].loc.x, g.pc[0].loc.y }));
            Assert.Equal(6, s.call(g => g.pc[0].cls));
        }
    }
}
