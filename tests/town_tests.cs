/*
 * Takes a new party into Larkwood and through the town: the pause menu and suspend slot, the herb
 * and gem shops, and the inn's rest, saves and party management. It also loads a saved slot after
 * a restart and plays through the Elder's bracelet quest. Movement, talk and waits go through
 * game_session; state checks read Game1 through s.call, and where yields zone, tile x and tile y.
 * saved() reads slot files straight from isolated storage and treats an empty file as no save,
 * because loading leaves empty files behind.
 */
using System;
using System.IO.IsolatedStorage;
using db1;
using Xunit;

public class town_tests
{

    static int count(Game1 g, int item) { return g.check_inv(item); }

    /// <summary>The button of the inventory slot that holds item in the sell window.</summary>
    static int sell_slot(Game1 g, int item)
    {
        // The 88 inventory slots are searched in order; the first holding a nonzero count of the
        // item wins, and the result is the sell button for that slot index.
        for (int k = 0; k < 88; k++)
            if (g.party.inv_item[k] == item && g.party.inv_num[k] > 0) return game_session.find2(g, Game1.BTN_SELL_INV, k);
        // 0 means no slot holds the item.
        return 0;
    }

    /// <summary>The caption under the active button labelled text, null if there is none.</summary>
    static string caption(Game1 g, string text)
    {
        int b = game_session.find(g, text);
        // Any b not above 0 is taken as no button, giving null.
        return b > 0 ? g.button[b].text_tile : null;
    }

    /// <summary>Whether save slot n holds a party file with something in it (loading probes
    /// every slot and leaves empty files behind).</summary>
    static bool saved(int n)
    {
        using (var store = IsolatedStorageFile.GetUserStoreForApplication())
        {
            if (!store.FileExists("test_slot_" + n + "_party.dat")) return false;
            // A file that exists but has no bytes counts as no save.
            using (var f = store.OpenFile("test_slot_" + n + "_party.dat", System.IO.FileMode.Open)) return f.Length > 0;
        }
    }

    /// <summary>A new game, out of the start zone onto the overworld and north into Larkwood.</summary>
    public static void to_larkwood(game_session s)
    {
        new_game_tests.new_game(s);
        s.enter(-1, 0, 1);
        // The overworld entry lands on tile 53,53 of zone 1; one step east and then north leads
        // into zone 2 at 24,43.
        Assert.Equal(new[] { 1, 53, 53 }, s.call(game_session.where));
        s.walk(1, 0, 1);
        s.enter(0, -1, 2);
        Assert.Equal(new[] { 2, 24, 43 }, s.call(game_session.where));
    }

    [Fact]
    public void back_in_play_pauses_and_main_menu_keeps_the_suspend_slot_that_resume_play_brings_back()
    {
        using (var s = game_session.start(true))
        {
            new_game_tests.new_game(s);
            // Two steps east from the start tile 5,5 put the party at 7,5 in zone 6, where the
            // resume is later expected.
            s.walk(1, 0, 2);
            s.back();
            // The first Back in play opens the pause menu.
            s.until(g => game_session.open(g, Game1.WT_PAUSE), 30, "the pause menu");
            foreach (string b in new[] { "Resume", "Help", "Settings", "Main Menu" }) Assert.True(s.call(g => game_session.find(g, b)) > 0, b);
            s.press("Resume");
            Assert.False(s.call(g => game_session.open(g, Game1.WT_PAUSE)));

            s.back();
            s.press("Help");
            s.until(g => game_session.open(g, Game1.WT_HELP), 30, "the help");
            s.back();
            Assert.False(s.call(g => game_session.open(g, Game1.WT_HELP)));
            s.press("Settings");
            s.until(g => game_session.open(g, Game1.WT_SETTINGS), 30, "the settings");
            s.press("Done");
            Assert.False(s.call(g => game_session.open(g, Game1.WT_SETTINGS)));
            // Done on settings returns to the pause menu, not straight to play.
            Assert.True(s.call(g => game_session.open(g, Game1.WT_PAUSE)));

            // Back with the pause menu open asks whether to leave for the main menu; Cancel keeps
            // play going.
            s.back();
            s.until(g => game_session.open(g, Game1.WT_CONFIRM), 30, "the exit question");
            Assert.Equal("Exit to Main Menu?", s.call(g => g.window[g.win_ref[Game1.WT_CONFIRM]].title));
            s.press("Cancel");
            Assert.False(s.call(g => game_session.open(g, Game1.WT_CONFIRM)));
            Assert.Equal(Game1.MODE_PLAY, s.call(g => g.mode));

            // Speed over its cap of 900: back in play, the excess goes to the class's first stat
            // (vitality), which has room for all of it, and strength stays.
            int[] stat = s.call(g => { g.pc[0].stat_base[3] = 940; return (int[])g.pc[0].stat_base.Clone(); });
            // Leaving writes the suspend slot, file 9, which must hold data once Resume Play
            // shows.
            s.press("Main Menu");
            s.until(g => g.mode == Game1.MODE_MAIN && g.hold < 1 && game_session.find(g, "Resume Play") > 0, 300, "Resume Play");
            Assert.True(saved(9));
            s.press("Resume Play");
            s.until(g => g.mode == Game1.MODE_PLAY && g.hold < 1, 300, "play");
            Assert.Equal(new[] { 6, 7, 5 }, s.call(game_session.where));
            // 940 is 40 over the cap, so speed reads 900, vitality its old value plus 40, and
            // strength its old value.
            Assert.Equal(new[] { 900, stat[4] + 40, stat[2] }, s.call(g => new[] { g.pc[0].stat_base[3], g.pc[0].stat_base[4], g.pc[0].stat_base[2] }));
            // Resuming uses up the suspend file, leaving it absent or empty.
            Assert.False(saved(9));
        }
    }

    [Fact]
    public void the_shops_sell_and_buy_back_by_1_10_20_one_half_all_for_gold_and_gems()
    {
        using (var s = game_session.start(true))
        {
            to_larkwood(s);
            // The gold and gems a party earns on the road.
            s.run(g => { g.party.gold = 200; g.add_inv(4099, 5); });
            // Event counts are read first so that each shop opening can be checked as exactly one
            // more.
            int bought = game_session.events("Shop - Buy"), sold = game_session.events("Shop - Sell");

            s.walk(0, -1, 4);
            s.walk(-1, 0, 2);
            s.talk(0, -1);
            s.close(Game1.WT_NPC);
            s.press("Buy");
            Assert.Equal(bought + 1, game_session.events("Shop - Buy"));
            // Each tuple is a button, then the herb count and gold after it: from 200 gold, 1 herb
            // for 3g leaves 197; 10 more for 30g give 11 herbs and 167; 20 more for 60g give 31
            // and 107.
            foreach (var buy in new[] { Tuple.Create("Buy 1 (3g)", 1, 197), Tuple.Create("Buy 10 (30g)", 11, 167), Tuple.Create("Buy 20 (60g)", 31, 107) })
            {
                // The shop's item at index 1 is selected again before each amount.
                s.press(s.call(g => game_session.find2(g, Game1.BTN_BUY_INV, 1)));
                s.press(buy.Item1);
                s.dismiss("You purchased");
                Assert.Equal(new[] { buy.Item2, buy.Item3 }, s.call(g => new[] { count(g, 27), g.party.gold }));
            }
            s.press("Done");
            s.press("Sell");
            Assert.Equal(sold + 1, game_session.events("Shop - Sell"));
            // A herb is worth 3g and sells for a quarter of it, at least 1g each.
            foreach (var sell in new[] { Tuple.Create("Sell (1)", 30, 108), Tuple.Create("Sell Half (15)", 15, 123), Tuple.Create("Sell All (15)", 0, 138) })
            {
                // From 31 herbs and 107 gold, one sold for 1g leaves 30 and 108; half of 30 for
                // 15g leaves 15 and 123; the last 15 for 15g leave none and 138.
                s.press(s.call(g => sell_slot(g, 27)));
                s.press(sell.Item1);
                s.until(g => count(g, 27) == sell.Item2, 30, sell.Item1);
                Assert.Equal(sell.Item3, s.call(g => g.party.gold));
            }
            s.press("Done");
            s.press("Leave");

            // The gem merchant prices the Potion of Ethereal Healing at 4 green gems and takes
            // it back for half of that.
            s.walk(1, 0, 6);
            s.talk(0, -1);
            s.close(Game1.WT_NPC);
            s.press("Buy");
            s.press(s.call(g => game_session.find2(g, Game1.BTN_BUY_INV, 0)));
            s.press("Buy");
            s.dismiss("You purchased Potion of Ethereal Healing for 4 green gems.");
            // Of the 5 gems, 4 pay for the potion, so 1 remains and gold stays at 138.
            Assert.Equal(new[] { 1, 1, 138 }, s.call(g => new[] { count(g, 5261), count(g, 4099), g.party.gold }));
            s.press("Done");
            s.press("Sell");
            s.press(s.call(g => sell_slot(g, 5261)));
            s.press("Sell (gems)");
            s.until(g => count(g, 5261) == 0, 30, "the potion sold");
            // Half of 4 gems comes back, so 1 plus 2 makes 3.
            Assert.Equal(new[] { 3, 138 }, s.call(g => new[] { count(g, 4099), g.party.gold }));
            // Opening each merchant's Buy and Sell lists once adds two of each event.
            Assert.Equal(new[] { bought + 2, sold + 2 }, new[] { game_session.events("Shop - Buy"), game_session.events("Shop - Sell") });
        }
    }

    [Fact]
    public void the_inn_rests_for_its_fee_saves_and_creates_renames_swaps_and_deletes_members()
    {
        using (var s = game_session.start(true))
        {
            to_larkwood(s);
            // Wounds from the road.
            s.run(g => { for (int k = 0; k < 4; k++) g.pc[k].stat_cur[9] = 1; });
            s.walk(0, -1, 4);
            s.walk(-1, 0, 4);
            s.talk(0, -1);
            s.close(Game1.WT_NPC);

            // With less than the 10g fee, the rest is refused and health stays at 1.
            s.press("Rest (10g)");
            s.dismiss("Sorry, but you don't have enough gold.");
            Assert.Equal(1, s.call(g => g.pc[0].stat_cur[9]));
            s.run(g => g.party.gold = 25);
            s.press("Rest (10g)");
            s.dismiss("Good morning, I hope you slept well!");
            // 25 less the 10g fee leaves 15, and each of the four members is back to full health.
            Assert.Equal(15, s.call(g => g.party.gold));
            for (int k = 0; k < 4; k++) Assert.Equal(s.call(g => g.pc[k].stat_max[9]), s.call(g => g.pc[k].stat_cur[9]));

            s.press("Save Game");
            s.press("Save Slot 2");
            s.dismiss("Game Saved to Slot 2");
            // Files are numbered from zero, so Save Slot 2 is file 1.
            Assert.True(saved(1));

            s.press("Manage Party");
            // Index 4 is the fifth member slot, empty until Create fills it with a level-1 member
            // named Player 5.
            s.press(s.call(g => game_session.find2(g, Game1.BTN_PARTY_SLOT, 4)));
            s.press("Create");
            Assert.Equal(new[] { 1, 1 }, s.call(g => new[] { g.pc[4].active, g.pc[4].stat_cur[7] }));
            Assert.Equal("Player 5", s.call(g => g.pc[4].name));
            s.press(s.call(g => game_session.find2(g, Game1.BTN_PARTY_SLOT, 4)));
            s.press("Rename");
            s.type("ANN");
            string ann = s.call(g => g.pc[4].name);
            Assert.Equal("Ann", ann, true);
            s.press(s.call(g => game_session.find2(g, Game1.BTN_PARTY_SLOT, 4)));
            s.press("Swap with\nPlayer 1");
            // Swap trades the new member with member 0, so Ann leads and Player 1 sits in slot 4.
            Assert.Equal(new[] { ann, "Player 1" }, s.call(g => new[] { g.pc[0].name, g.pc[4].name }));
            s.press(s.call(g => game_session.find2(g, Game1.BTN_PARTY_SLOT, 4)));
            s.press("Delete");
            // Delete now removes the swapped-in Player 1 from slot 4, while Ann stays at the head.
            Assert.Equal(0, s.call(g => g.pc[4].active));
            Assert.Equal(ann, s.call(g => g.pc[0].name));
        }
    }

    [Fact]
    public void a_slot_saved_at_the_inn_loads_from_the_main_menu_beside_the_autosave_and_the_suspend_slot_resumes_on_restart()
    {
        using (var s = game_session.start(true))
        {
            // Coming into Larkwood, a safe town, writes the autosave.
            to_larkwood(s);
            s.walk(0, -1, 4);
            s.walk(-1, 0, 4);
            s.talk(0, -1);
            s.close(Game1.WT_NPC);
            s.press("Save Game");
            foreach (string slot in new[] { "Save Slot 1", "Save Slot 2", "Save Slot 3" }) Assert.Equal("(empty)", s.call(g => caption(g, slot)));
            s.press("Save Slot 1");
            s.dismiss("Game Saved to Slot 1");
            s.press("Save Game");
            // After the save, Slot 1's caption begins with the leader's name and ends with the
            // level, class name and zone on their own lines.
            Assert.StartsWith("Player 1", s.call(g => caption(g, "Save Slot 1")));
            Assert.EndsWith("\nLv. 1 " + s.call(g => g.cls[g.pc[0].cls].name) + "\nLarkwood", s.call(g => caption(g, "Save Slot 1")));
            s.press("Done");
            s.press("Leave");

            // Away from the inn, Back three times leaves for the main menu through the suspend slot.
            s.walk(0, 1, 2);
            // The first Back opens the pause menu, the second the exit question, and the third
            // confirms it.
            s.back();
            s.back();
            s.until(g => game_session.open(g, Game1.WT_CONFIRM), 30, "the exit question");
            s.back();
            s.until(g => g.mode == Game1.MODE_MAIN && g.hold < 1 && game_session.find(g, "Resume Play") > 0, 300, "the main menu");
        }
        using (var s = game_session.start(false))
        {
            // The second start goes straight back into play, past the main menu, at 20,41: the
            // inn's tile 20,39 plus the two steps south.
            s.until(g => g.mode == Game1.MODE_PLAY && g.hold < 1, 900, "the resumed game");
            Assert.Equal(new[] { 2, 20, 41 }, s.call(game_session.where));

            s.back();
            s.press("Main Menu");
            s.press("Load Game");
            s.until(g => game_session.open(g, Game1.WT_LOAD), 30, "the load window");
            // The empty manual slots show no button.
            Assert.Equal(new[] { true, false, false }, s.call(g => new[] { game_session.find(g, "Slot 1") > 0, game_session.find(g, "Slot 2") > 0, game_session.find(g, "Slot 3") > 0 }));
            // Both the manual save and the autosave from arriving in town carry the leader's name
            // and Larkwood.
            foreach (string slot in new[] { "Slot 1", "Autosave" })
            {
                Assert.StartsWith("Player 1, ", s.call(g => caption(g, slot)));
                Assert.EndsWith("\nLarkwood", s.call(g => caption(g, slot)));
            }
            s.press("Slot 1");
            s.until(g => g.mode == Game1.MODE_PLAY && g.hold < 1, 300, "the loaded game");
            Assert.Equal(new[] { 2, 20, 39 }, s.call(game_session.where));
            // No suspend save is left once the loaded slot is in play.
            Assert.False(saved(9));
        }
    }

    [Fact]
    public void the_elder_takes_the_bracelet_from_his_cellar_and_pays_the_quest_reward_once()
    {
        using (var s = game_session.start(true))
        {
            to_larkwood(s);
            // Completions are counted first so that the reward step must add exactly one.
            int completed = game_session.events("Quest Completed");
            s.walk(0, -1, 8);
            s.talk(0, -1);
            s.close(Game1.WT_NPC);
            s.frames(10);
            // Without the bracelet the Elder only tells of it.
            Assert.False(s.call(g => game_session.find(g, "Select") > 0));

            // His wife hands over the key to the cellar door.
            s.walk(-1, 0, 2);
            s.talk(0, -1);
            s.close(Game1.WT_NPC);
            s.dismiss("You receive Elder's Cellar Key!");
            s.walk(1, 0, 1);
            s.walk(0, -1, 4);
            s.walk(1, 0, 1);
            s.talk(0, -1);
            s.close(Game1.WT_NPC);
            Assert.Equal(0, s.call(g => count(g, 31)));
            s.walk(0, -1, 1);
            s.enter(0, -1, 3);
            // Entering zone 3 shows an update notice, which must be dismissed before moving on.
            s.dismiss("Game Updated Recently");

            // Round the stairs to the chest, and back up.
            s.walk(1, 0, 1);
            s.walk(0, -1, 4);
            s.walk(-1, 0, 1);
            s.talk(0, -1);
            s.dismiss("You receive Old Bracelet!");
            s.walk(1, 0, 1);
            s.walk(0, 1, 3);
            s.enter(-1, 0, 2);
            // Leaving west from zone 3 puts the party back in Larkwood at 25,29.
            Assert.Equal(new[] { 2, 25, 29 }, s.call(game_session.where));

            s.walk(0, 1, 5);
            s.talk(-1, 0);
            s.close(Game1.WT_NPC);
            s.dismiss("My bracelet! Thank you, friends.");
            s.press("Select");
            // The wait lasts until Complete and both reward labels, 100 gold and 40 experience,
            // are shown.
            s.until(g => game_session.find(g, "Complete") > 0 && game_session.find(g, "Gold: 100") > 0 && game_session.find(g, "Experience: 40") > 0, 30, "the quest window");
            s.press("Complete");
            Assert.Equal(completed + 1, game_session.events("Quest Completed"));
            // After completion the party holds 100 gold, 3 of item 27 and none of item 14, and
            // member 0's level, stat_cur[7], reads 2.
            Assert.Equal(new[] { 100, 3, 0 }, s.call(g => new[] { g.party.gold, count(g, 27), count(g, 14) }));
            Assert.Equal(2, s.call(g => g.pc[0].stat_cur[7]));

            // Thanked once, he has nothing more to hand out.
            s.talk(-1, 0);
            s.dismiss("Thank you again for finding my bracelet!");
            s.frames(10);
            Assert.Equal(0, s.call(g => game_session.find(g, "Select")));
            // The second talk pays nothing: no Select button shows and gold is still 100.
            Assert.Equal(100, s.call(g => g.party.gold));
        }
    }
}
