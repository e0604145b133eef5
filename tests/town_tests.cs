using System;
using System.IO.IsolatedStorage;
using db1;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

public class town_tests
{
    // The on-screen pad (controls on) is the bottom-left square of tile 1662's size, the action
    // button the bottom-right one; both move up 80 while the ad banner shows (level above 1).
    static int[] pad(Game1 g, int dx, int dy, int right)
    {
        int w = g.tile[1662].rect.Width, h = g.tile[1662].rect.Height;
        int ad = g.PAID_VERSION == 0 && g.pc[0].stat_cur[7] > 1 ? -80 : 0;
        return new[] { (right == 1 ? g.VIEW_W - w / 2 : w / 2) + dx * w / 3, g.VIEW_H - h / 2 + ad + dy * h / 3 };
    }

    static Vector2 screen(Game1 g, int x, int y)
    {
        Rectangle w = g.Window.ClientBounds;
        float scale = Math.Min(w.Width / (float)g.VIEW_W, w.Height / (float)g.VIEW_H);
        return new Vector2((w.Width - g.VIEW_W * scale) / 2 + x * scale, (w.Height - g.VIEW_H * scale) / 2 + y * scale);
    }

    /// <summary>Holds a finger on the pad towards dx,dy until cond holds, then lifts it. A touch
    /// the game lets pass (it still waits for the lift of the tap that closed a talk) is lifted
    /// and made again, as a player would.</summary>
    static void hold_pad(game_session s, int dx, int dy, Func<Game1, bool> cond, string what)
    {
        var d = s.activity.device;
        Vector2 at = s.call(g => { int[] p = pad(g, dx, dy, 0); return screen(g, p[0], p[1]); });
        int[] before = s.call(g => new[] { g.pc[0].dest.x, g.pc[0].dest.y, g.pc[0].face });
        Func<Game1, bool> taken = g => cond(g) || g.pc[0].dest.x != before[0] || g.pc[0].dest.y != before[1] || g.pc[0].face != before[2];
        for (int i = 0; i < 2; i++)
        {
            s.run(g => d.touch(TouchLocationState.Pressed, at));
            bool ok = false;
            for (int f = 0; f < 5 && !ok; f++) ok = s.call(taken);
            if (ok) break;
            s.run(g => d.touch(TouchLocationState.Released, at));
        }
        try { s.until(cond, 600, what); }
        finally { s.run(g => d.touch(TouchLocationState.Released, at)); }
        s.until(g => g.pc[0].loc.x == g.pc[0].dest.x && g.pc[0].loc.y == g.pc[0].dest.y, 100, "the step");
    }

    /// <summary>Walks steps tiles towards dx,dy on the pad.</summary>
    static void walk(game_session s, int dx, int dy, int steps)
    {
        int[] to = s.call(g => new[] { g.pc[0].dest.x / 32 + dx * steps, g.pc[0].dest.y / 32 + dy * steps });
        hold_pad(s, dx, dy, g => g.pc[0].dest.x / 32 == to[0] && g.pc[0].dest.y / 32 == to[1], "the party at " + to[0] + "," + to[1]);
    }

    /// <summary>Walks towards dx,dy until the screen fades into another zone.</summary>
    static void enter(game_session s, int dx, int dy, int zone)
    {
        hold_pad(s, dx, dy, g => g.hold > 0, "the way out");
        s.until(g => g.zone.id == zone && g.hold < 1 && g.mode == Game1.MODE_PLAY, 300, "zone " + zone);
    }

    /// <summary>Turns the leader towards the npc next to it (a solid npc stops the step), taps
    /// the action button and pages through what it says.</summary>
    static void talk(game_session s, int dx, int dy)
    {
        int face = dx < 0 ? 0 : dx > 0 ? 2 : dy < 0 ? 1 : 3;
        hold_pad(s, dx, dy, g => g.pc[0].face == face, "the turn");
        int[] at = s.call(g => pad(g, 0, 0, 1));
        s.tap(at[0], at[1]);
    }

    /// <summary>Index of the active button of the given type whose val2 is val2, 0 if none.</summary>
    static int find2(Game1 g, int type, int val2)
    {
        for (int b = g.buttons - 1; b > 0; b--)
            if (g.button[b].active == 1 && g.button[b].type == type && g.button[b].val2 == val2) return b;
        return 0;
    }

    /// <summary>Taps OK until the message window with text in its title or page has gone.</summary>
    static void dismiss(game_session s, string text)
    {
        Func<Game1, bool> shown = g =>
        {
            for (int w = 1; w < g.windows; w++)
                if (g.window[w].active == 1 && ((g.window[w].title ?? "").Contains(text) || (g.window[w].infos > 0 && (g.window[w].info[g.window[w].cur_info] ?? "").Contains(text)))) return true;
            return false;
        };
        s.until(shown, 300, "the message " + text);
        for (int i = 0; i < 10 && s.call(shown); i++) s.press("OK");
        Assert.False(s.call(shown), "the message " + text + " closes");
    }

    static int count(Game1 g, int item) { return g.check_inv(item); }

    /// <summary>The button of the inventory slot that holds item in the sell window.</summary>
    static int sell_slot(Game1 g, int item)
    {
        for (int k = 0; k < 88; k++)
            if (g.party.inv_item[k] == item && g.party.inv_num[k] > 0) return find2(g, Game1.BTN_SELL_INV, k);
        return 0;
    }

    static int events(string name)
    {
        var r = Com.Valnolor.Events.events_library.instance.received;
        lock (r) return r.FindAll(e => e == name).Count;
    }

    /// <summary>The caption under the active button labelled text, null if there is none.</summary>
    static string caption(Game1 g, string text)
    {
        int b = game_session.find(g, text);
        return b > 0 ? g.button[b].text_tile : null;
    }

    /// <summary>Whether save slot n holds a party file with something in it (loading probes
    /// every slot and leaves empty files behind).</summary>
    static bool saved(int n)
    {
        using (var store = IsolatedStorageFile.GetUserStoreForApplication())
        {
            if (!store.FileExists("test_slot_" + n + "_party.dat")) return false;
            using (var f = store.OpenFile("test_slot_" + n + "_party.dat", System.IO.FileMode.Open)) return f.Length > 0;
        }
    }

    static int[] where(Game1 g) { return new[] { g.zone.id, g.pc[0].loc.x / 32, g.pc[0].loc.y / 32 }; }

    /// <summary>A new game, out of the start zone onto the overworld and north into Larkwood.</summary>
    static void to_larkwood(game_session s)
    {
        new_game_tests.new_game(s);
        enter(s, -1, 0, 1);
        Assert.Equal(new[] { 1, 53, 53 }, s.call(where));
        walk(s, 1, 0, 1);
        enter(s, 0, -1, 2);
        Assert.Equal(new[] { 2, 24, 43 }, s.call(where));
    }

    [Fact]
    public void back_in_play_pauses_and_main_menu_keeps_the_suspend_slot_that_resume_play_brings_back()
    {
        using (var s = game_session.start(true))
        {
            new_game_tests.new_game(s);
            walk(s, 1, 0, 2);
            s.back();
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
            Assert.True(s.call(g => game_session.open(g, Game1.WT_PAUSE)));

            s.back();
            s.until(g => game_session.open(g, Game1.WT_CONFIRM), 30, "the exit question");
            Assert.Equal("Exit to Main Menu?", s.call(g => g.window[g.win_ref[Game1.WT_CONFIRM]].title));
            s.press("Cancel");
            Assert.False(s.call(g => game_session.open(g, Game1.WT_CONFIRM)));
            Assert.Equal(Game1.MODE_PLAY, s.call(g => g.mode));

            s.press("Main Menu");
            s.until(g => g.mode == Game1.MODE_MAIN && g.hold < 1 && game_session.find(g, "Resume Play") > 0, 300, "Resume Play");
            Assert.True(saved(9));
            s.press("Resume Play");
            s.until(g => g.mode == Game1.MODE_PLAY && g.hold < 1, 300, "play");
            Assert.Equal(new[] { 6, 7, 5 }, s.call(where));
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
            int bought = events("Shop - Buy"), sold = events("Shop - Sell");

            walk(s, 0, -1, 4);
            walk(s, -1, 0, 2);
            talk(s, 0, -1);
            s.close(Game1.WT_NPC);
            s.press("Buy");
            Assert.Equal(bought + 1, events("Shop - Buy"));
            foreach (var buy in new[] { Tuple.Create("Buy 1 (3g)", 1, 197), Tuple.Create("Buy 10 (30g)", 11, 167), Tuple.Create("Buy 20 (60g)", 31, 107) })
            {
                s.press(s.call(g => find2(g, Game1.BTN_BUY_INV, 1)));
                s.press(buy.Item1);
                dismiss(s, "You purchased");
                Assert.Equal(new[] { buy.Item2, buy.Item3 }, s.call(g => new[] { count(g, 27), g.party.gold }));
            }
            s.press("Done");
            s.press("Sell");
            Assert.Equal(sold + 1, events("Shop - Sell"));
            // A herb is worth 3g and sells for a quarter of it, at least 1g each.
            foreach (var sell in new[] { Tuple.Create("Sell (1)", 30, 108), Tuple.Create("Sell Half (15)", 15, 123), Tuple.Create("Sell All (15)", 0, 138) })
            {
                s.press(s.call(g => sell_slot(g, 27)));
                s.press(sell.Item1);
                s.until(g => count(g, 27) == sell.Item2, 30, sell.Item1);
                Assert.Equal(sell.Item3, s.call(g => g.party.gold));
            }
            s.press("Done");
            s.press("Leave");

            // The gem merchant prices the Potion of Ethereal Healing at 4 green gems and takes
            // it back for half of that.
            walk(s, 1, 0, 6);
            talk(s, 0, -1);
            s.close(Game1.WT_NPC);
            s.press("Buy");
            s.press(s.call(g => find2(g, Game1.BTN_BUY_INV, 0)));
            s.press("Buy");
            dismiss(s, "You purchased Potion of Ethereal Healing for 4 green gems.");
            Assert.Equal(new[] { 1, 1, 138 }, s.call(g => new[] { count(g, 5261), count(g, 4099), g.party.gold }));
            s.press("Done");
            s.press("Sell");
            s.press(s.call(g => sell_slot(g, 5261)));
            s.press("Sell (gems)");
            s.until(g => count(g, 5261) == 0, 30, "the potion sold");
            Assert.Equal(new[] { 3, 138 }, s.call(g => new[] { count(g, 4099), g.party.gold }));
            Assert.Equal(new[] { bought + 2, sold + 2 }, new[] { events("Shop - Buy"), events("Shop - Sell") });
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
            walk(s, 0, -1, 4);
            walk(s, -1, 0, 4);
            talk(s, 0, -1);
            s.close(Game1.WT_NPC);

            s.press("Rest (10g)");
            dismiss(s, "Sorry, but you don't have enough gold.");
            Assert.Equal(1, s.call(g => g.pc[0].stat_cur[9]));
            s.run(g => g.party.gold = 25);
            s.press("Rest (10g)");
            dismiss(s, "Good morning, I hope you slept well!");
            Assert.Equal(15, s.call(g => g.party.gold));
            for (int k = 0; k < 4; k++) Assert.Equal(s.call(g => g.pc[k].stat_max[9]), s.call(g => g.pc[k].stat_cur[9]));

            s.press("Save Game");
            s.press("Save Slot 2");
            dismiss(s, "Game Saved to Slot 2");
            Assert.True(saved(1));

            s.press("Manage Party");
            s.press(s.call(g => find2(g, Game1.BTN_PARTY_SLOT, 4)));
            s.press("Create");
            Assert.Equal(new[] { 1, 1 }, s.call(g => new[] { g.pc[4].active, g.pc[4].stat_cur[7] }));
            Assert.Equal("Player 5", s.call(g => g.pc[4].name));
            s.press(s.call(g => find2(g, Game1.BTN_PARTY_SLOT, 4)));
            s.press("Rename");
            s.type("ANN");
            string ann = s.call(g => g.pc[4].name);
            Assert.Equal("Ann", ann, true);
            s.press(s.call(g => find2(g, Game1.BTN_PARTY_SLOT, 4)));
            s.press("Swap with\nPlayer 1");
            Assert.Equal(new[] { ann, "Player 1" }, s.call(g => new[] { g.pc[0].name, g.pc[4].name }));
            s.press(s.call(g => find2(g, Game1.BTN_PARTY_SLOT, 4)));
            s.press("Delete");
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
            walk(s, 0, -1, 4);
            walk(s, -1, 0, 4);
            talk(s, 0, -1);
            s.close(Game1.WT_NPC);
            s.press("Save Game");
            foreach (string slot in new[] { "Save Slot 1", "Save Slot 2", "Save Slot 3" }) Assert.Equal("(empty)", s.call(g => caption(g, slot)));
            s.press("Save Slot 1");
            dismiss(s, "Game Saved to Slot 1");
            s.press("Save Game");
            Assert.StartsWith("Player 1", s.call(g => caption(g, "Save Slot 1")));
            Assert.EndsWith("\nLv. 1 " + s.call(g => g.cls[g.pc[0].cls].name) + "\nLarkwood", s.call(g => caption(g, "Save Slot 1")));
            s.press("Done");
            s.press("Leave");

            // Away from the inn, Back three times leaves for the main menu through the suspend slot.
            walk(s, 0, 1, 2);
            s.back();
            s.back();
            s.until(g => game_session.open(g, Game1.WT_CONFIRM), 30, "the exit question");
            s.back();
            s.until(g => g.mode == Game1.MODE_MAIN && g.hold < 1 && game_session.find(g, "Resume Play") > 0, 300, "the main menu");
        }
        using (var s = game_session.start(false))
        {
            s.until(g => g.mode == Game1.MODE_PLAY && g.hold < 1, 900, "the resumed game");
            Assert.Equal(new[] { 2, 20, 41 }, s.call(where));

            s.back();
            s.press("Main Menu");
            s.press("Load Game");
            s.until(g => game_session.open(g, Game1.WT_LOAD), 30, "the load window");
            // The empty manual slots show no button.
            Assert.Equal(new[] { true, false, false }, s.call(g => new[] { game_session.find(g, "Slot 1") > 0, game_session.find(g, "Slot 2") > 0, game_session.find(g, "Slot 3") > 0 }));
            foreach (string slot in new[] { "Slot 1", "Autosave" })
            {
                Assert.StartsWith("Player 1, ", s.call(g => caption(g, slot)));
                Assert.EndsWith("\nLarkwood", s.call(g => caption(g, slot)));
            }
            s.press("Slot 1");
            s.until(g => g.mode == Game1.MODE_PLAY && g.hold < 1, 300, "the loaded game");
            Assert.Equal(new[] { 2, 20, 39 }, s.call(where));
            Assert.False(saved(9));
        }
    }

    [Fact]
    public void the_elder_takes_the_bracelet_from_his_cellar_and_pays_the_quest_reward_once()
    {
        using (var s = game_session.start(true))
        {
            to_larkwood(s);
            int completed = events("Quest Completed");
            walk(s, 0, -1, 8);
            talk(s, 0, -1);
            s.close(Game1.WT_NPC);
            s.frames(10);
            // Without the bracelet the Elder only tells of it.
            Assert.False(s.call(g => game_session.find(g, "Select") > 0));

            // His wife hands over the key to the cellar door.
            walk(s, -1, 0, 2);
            talk(s, 0, -1);
            s.close(Game1.WT_NPC);
            dismiss(s, "You receive Elder's Cellar Key!");
            walk(s, 1, 0, 1);
            walk(s, 0, -1, 4);
            walk(s, 1, 0, 1);
            talk(s, 0, -1);
            s.close(Game1.WT_NPC);
            Assert.Equal(0, s.call(g => count(g, 31)));
            walk(s, 0, -1, 1);
            enter(s, 0, -1, 3);
            dismiss(s, "Game Updated Recently");

            // Round the stairs to the chest, and back up.
            walk(s, 1, 0, 1);
            walk(s, 0, -1, 4);
            walk(s, -1, 0, 1);
            talk(s, 0, -1);
            dismiss(s, "You receive Old Bracelet!");
            walk(s, 1, 0, 1);
            walk(s, 0, 1, 3);
            enter(s, -1, 0, 2);
            Assert.Equal(new[] { 2, 25, 29 }, s.call(where));

            walk(s, 0, 1, 5);
            talk(s, -1, 0);
            s.close(Game1.WT_NPC);
            dismiss(s, "My bracelet! Thank you, friends.");
            s.press("Select");
            s.until(g => game_session.find(g, "Complete") > 0 && game_session.find(g, "Gold: 100") > 0 && game_session.find(g, "Experience: 40") > 0, 30, "the quest window");
            s.press("Complete");
            Assert.Equal(completed + 1, events("Quest Completed"));
            Assert.Equal(new[] { 100, 3, 0 }, s.call(g => new[] { g.party.gold, count(g, 27), count(g, 14) }));
            Assert.Equal(2, s.call(g => g.pc[0].stat_cur[7]));

            // Thanked once, he has nothing more to hand out.
            talk(s, -1, 0);
            dismiss(s, "Thank you again for finding my bracelet!");
            s.frames(10);
            Assert.Equal(0, s.call(g => game_session.find(g, "Select")));
            Assert.Equal(100, s.call(g => g.party.gold));
        }
    }
}
