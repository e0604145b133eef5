using System;
using System.Collections.Generic;
using System.Linq;
using db1;
using Xunit;

public class arena_tests
{
    /// <summary>The active window with text in its title, prompt or current page, 0 if none.</summary>
    static int shown(Game1 g, string text)
    {
        for (int w = 1; w < g.windows; w++)
            if (g.window[w].active == 1 && ((g.window[w].title ?? "").Contains(text) || (g.window[w].prompt ?? "").Contains(text) || (g.window[w].infos > 0 && (g.window[w].info[g.window[w].cur_info] ?? "").Contains(text)))) return w;
        return 0;
    }

    static bool shows(Game1 g, string text) { return shown(g, text) > 0; }

    /// <summary>Waits for the message window with text in its title or page, and pages it with
    /// OK until it has closed.</summary>
    static void dismiss(game_session s, string text)
    {
        int w = 0;
        s.until(g => (w = shown(g, text)) > 0, 300, "the message " + text);
        // The next window may take the slot at once: the same window has the same first page.
        string first = s.call(g => (g.window[w].title ?? "") + (g.window[w].infos > 0 ? g.window[w].info[0] : ""));
        Func<Game1, bool> open = g => g.window[w].active == 1 && (g.window[w].title ?? "") + (g.window[w].infos > 0 ? g.window[w].info[0] : "") == first;
        for (int i = 0; i < 20 && s.call(open); i++) s.press("OK");
        Assert.False(s.call(open), "the message " + text + " closes");
    }

    static int typed(Game1 g, int type)
    {
        for (int b = g.buttons - 1; b > 0; b--)
            if (g.button[b].active == 1 && g.button[b].type == type) return b;
        return 0;
    }

    /// <summary>Battle speed FAST in the main menu's settings, then a new game, out of the start
    /// zone and north into Larkwood.</summary>
    static void to_larkwood(game_session s)
    {
        fast_battles(s);
        town_tests.to_larkwood(s);
    }

    static void fast_battles(game_session s)
    {
        start_tests.at_main_menu(s);
        s.press("Settings");
        s.press("Speed");
        s.press("Done");
        Assert.Equal(1, s.call(g => g.fast_battle));
    }

    /// <summary>Levels the four members to lv and gives them the strength and health of a party
    /// that has played far enough to win a fight in a round or two.</summary>
    static void strong(Game1 g, int lv)
    {
        for (int k = 0; k < 4; k++)
        {
            g.levelup(k, lv);
            g.pc[k].stat_base[0] += 100000;
            g.pc[k].stat_base[9] += 100000;
        }
        g.update_stats();
        for (int k = 0; k < 4; k++) g.pc[k].stat_cur[9] = g.pc[k].stat_max[9];
    }

    /// <summary>Plays the fight that is starting: OK on its messages, Auto on a member's turn,
    /// Continue where a message waits for a tap. Returns the monsters met.</summary>
    static HashSet<int> fight(game_session s)
    {
        var met = new HashSet<int>();
        s.until(g => g.mode == Game1.MODE_FIGHT, 300, "the fight");
        for (int f = 0; f < 3000; f++)
        {
            int[] st = s.call(g => new[] { g.mode, g.hold, game_session.find(g, "OK"), game_session.find(g, "Auto   "), game_session.find(g, Game1.BTN_FIGHT_RESUME, 0) });
            if (st[0] != Game1.MODE_FIGHT) return met;
            foreach (int m in s.call(g => g.enemy.Where(e => e.active == 1).Select(e => e.mob_id).ToArray())) met.Add(m);
            if (st[1] > 0) continue;
            if (st[2] > 0) s.press(st[2]);
            else if (st[3] > 0) s.press(st[3]);
            else if (st[4] > 0 && s.call(g => g.button[st[4]].rect.X < g.VIEW_W)) s.press(st[4]);
        }
        throw new Exception("the fight did not end");
    }

    [Fact]
    public void the_arena_wants_a_level_20_member_and_its_fee_takes_the_fee_once_and_pays_the_prize_at_the_end()
    {
        using (var s = game_session.start(true))
        {
            to_larkwood(s);
            s.walk(0, -1, 8);
            s.walk(-1, 0, 4);
            s.talk(0, -1);
            s.close(Game1.WT_NPC);
            s.until(g => shows(g, "at least one member of your party must be Lv. 20"), 30, "the level rule");
            Assert.Equal(0, s.call(g => game_session.find(g, "Begin!")));
            s.press("Leave");

            s.run(g => strong(g, 20));
            Assert.Equal(0, s.call(g => g.check_inv(4099)));
            s.talk(0, -1);
            s.close(Game1.WT_NPC);
            s.until(g => typed(g, Game1.BTN_ARENA_BEGIN) > 0, 30, "the arena window");
            Assert.Equal("(you don't have the required entry fee)", s.call(g => g.button[typed(g, Game1.BTN_ARENA_BEGIN)].text_tile));
            Assert.Equal(0, s.call(g => game_session.find(g, "Begin!")));
            s.press("Leave");

            s.run(g => g.add_inv(4099, 1));
            s.talk(0, -1);
            s.close(Game1.WT_NPC);
            s.press("Begin!");
            Assert.Equal(0, s.call(g => g.check_inv(4099)));
            Assert.NotEmpty(fight(s));
            dismiss(s, "You've completed round 1!");
            Assert.Equal(1, s.call(g => g.arena_fight));
            // A first round pays nothing yet; from the third on a prize may show. Later rounds
            // cost no fee.
            for (int round = 2; round < 10 && s.call(g => typed(g, Game1.BTN_ARENA_REWARD)) == 0; round++)
            {
                s.press("Battle!");
                fight(s);
                dismiss(s, "You've completed round " + round + "!");
                Assert.Equal(round, s.call(g => g.arena_fight));
                Assert.Equal(0, s.call(g => g.check_inv(4099)));
            }
            int[] prize = s.call(g => new[] { g.button[typed(g, Game1.BTN_ARENA_REWARD)].val, g.button[game_session.find(g, "End")].val, g.button[game_session.find(g, "End")].val2 });
            Assert.Equal(prize[0], prize[1]);
            Assert.True(prize[2] > 0);
            int had = s.call(g => g.check_inv(prize[0]));
            s.press("End");
            Assert.Equal(had + prize[2], s.call(g => g.check_inv(prize[0])));
            Assert.Equal(0, s.call(g => g.arena_fight));
            Assert.False(s.call(g => shows(g, "Would you like to participate?")));
        }
    }

    [Fact]
    public void relive_battles_lists_only_the_beaten_bosses_and_fights_the_one_chosen_again()
    {
        using (var s = game_session.start(true))
        {
            to_larkwood(s);
            s.walk(0, -1, 8);
            s.walk(1, 0, 4);
            s.talk(0, -1);
            s.close(Game1.WT_NPC);
            s.until(g => shows(g, "You have no otherworld memories to relive."), 30, "the empty list");
            s.press("Done");

            // The wisp of the first dream has been beaten, and the party grown strong.
            s.run(g => { g.npc[2712].state = -2; strong(g, 100); });
            s.talk(0, -1);
            s.close(Game1.WT_NPC);
            s.until(g => shows(g, "Choose a battle to relive.."), 30, "the list");
            Assert.Equal(new[] { 0, 0, 0, 0 }, s.call(g => new[] { "Lyx", "Zul", "Ogrish", "Bazul" }.Select(b => game_session.find(g, b)).ToArray()));
            s.press("Wisp");
            Assert.Contains(247, fight(s));
            dismiss(s, "The wisp vanishes");
            s.until(g => g.mode == Game1.MODE_PLAY && g.hold < 1, 300, "play");
            Assert.Equal(new[] { 2, 28, 35 }, s.call(game_session.where));
            Assert.Equal(-2, s.call(g => g.npc[2712].state));
        }
    }

    [Fact]
    public void the_last_boss_falls_to_the_dragon_item_and_the_end_cutscene_wakes_the_party_in_dragonreach()
    {
        using (var s = game_session.start(true))
        {
            fast_battles(s);
            new_game_tests.new_game(s);
            // A party that has earned dragon_item and the key of Obsidia's gate, saved on
            // the landing of Dragonreach's portal into Obsidia (106).
            s.run(g =>
            {
                strong(g, 100);
                g.pc[0].equip[5] = g.dragon_item;
                g.update_stats();
                g.add_inv(5624, 1);
                g.hold_zone = 106; g.hold_zone_x = 150; g.hold_zone_y = 32;
                g.hold_mode = Game1.MODE_PLAY; g.hold = 1;
            });
            s.until(g => g.zone.id == 106 && g.hold < 1, 300, "zone 106");
            s.run(g => g.save_game(0));
            s.load_slot_1();
            Assert.Equal(new[] { 106, 150, 32 }, s.call(game_session.where));
            dismiss(s, "Game Updated Recently");

            s.walk(0, -1, 6);
            s.talk(0, -1);
            dismiss(s, "You use your Prismatic Gem of the Dragon");
            Assert.Equal(0, s.call(g => g.check_inv(5624)));
            // The boss stands on the tile before the party, which faces it.
            s.walk(0, -1, 12);
            s.action();
            s.close(Game1.WT_NPC);
            Assert.Contains(251, fight(s));
            Assert.Equal(-2, s.call(g => g.npc[2741].state));
            dismiss(s, "The dragonlord falls to the ground");
            s.until(g => g.mode == Game1.MODE_STORY && g.hold < 1, 600, "the end cutscene");
            Assert.Equal(106, s.call(g => g.zone.id));
            s.back();
            s.until(g => g.mode == Game1.MODE_PLAY && g.hold < 1, 600, "the waking");
            Assert.Equal(new[] { 101, 24, 24 }, s.call(game_session.where));
            dismiss(s, "With the dragon menace at at end");
        }
    }
}
