using System;
using System.Linq;
using db1;
using Xunit;

public class fight_tests
{
    /// <summary>From a new game off the start zone's west edge onto the overworld at 53,53.</summary>
    static void to_overworld(game_session s)
    {
        new_game_tests.new_game(s);
        s.hold_pad(-1, 0, g => g.hold > 0, "the way out");
        s.until(g => g.zone.id == 1 && g.hold < 1 && g.mode == Game1.MODE_PLAY && g.pc[0].loc.x == g.pc[0].dest.x, 300, "the overworld");
        Assert.Equal(new[] { 1, 53, 53 }, s.call(game_session.where));
    }

    /// <summary>A step south on the overworld that meets monsters. The walk until the dice
    /// fall is skipped: no safe steps are left and the next tile's kind always draws an
    /// encounter.</summary>
    static string encounter(game_session s)
    {
        s.run(g => { g.safe_steps = 0; g.block[g.grid[g.pc[0].dest.x / 32, g.pc[0].dest.y / 32 + 1]].enemy_chance = 100; });
        int y = s.call(g => g.pc[0].dest.y);
        s.hold_pad(0, 1, g => g.pc[0].dest.y != y, "the step");
        return opening(s);
    }

    static bool menu(Game1 g) { return g.mode == Game1.MODE_FIGHT && g.fight_mode == 1 && find_type(g, Game1.BTN_FIGHT_ATTACK) > 0; }

    /// <summary>Waits for the fight's opening window and returns its line; OK starts the first
    /// round.</summary>
    static string opening(game_session s)
    {
        int w = 0;
        s.until(g => g.mode == Game1.MODE_FIGHT && g.fight_mode == 13 && (w = game_session.text_window(g)) > 0, 600, "the fight's opening");
        return s.call(g => g.window[w].info[0]);
    }

    static int find_type(Game1 g, int type)
    {
        for (int b = g.buttons - 1; b > 0; b--)
            if (g.button[b].active == 1 && g.button[b].disabled != 1 && g.button[b].type == type) return b;
        return 0;
    }

    /// <summary>Taps the fight button of the given type once it shows.</summary>
    static void tap(game_session s, int type)
    {
        int b = 0;
        s.until(g => g.hold < 1 && (b = find_type(g, type)) > 0, 300, "fight button " + type);
        s.press(b);
    }

    /// <summary>Taps enemy k on the battlefield.</summary>
    static void tap_enemy(game_session s, int k)
    {
        s.press(s.call(g => game_session.find(g, Game1.BTN_FIGHT_ENEMY, k)));
    }

    /// <summary>The member whose menu shows, once it shows.</summary>
    static int turn(game_session s)
    {
        s.until(menu, 300, "the fight menu");
        return s.call(g => g.pc_turn);
    }

    /// <summary>The lines of the fight's message list, up to the first free slot.</summary>
    static string lines(Game1 g)
    {
        var l = new System.Collections.Generic.List<string>();
        for (int i = 0; i < Game1.MAX_FIGHT_MSG && g.fight_msg[i].active == 1; i++) l.Add(g.fight_msg[i].text);
        return string.Join("\n", l);
    }

    /// <summary>The gold the thief's blows stole, from a fight's lines.</summary>
    static int stolen(string log)
    {
        return System.Text.RegularExpressions.Regex.Matches(log, @" steals (\d+) gold!").Sum(m => int.Parse(m.Groups[1].Value));
    }

    static bool continue_shown(Game1 g)
    {
        int b = game_session.find(g, "Continue");
        return g.mode == Game1.MODE_FIGHT && g.fight_mode == 15 && b > 0 && g.button[b].rect.X < g.VIEW_W;
    }

    /// <summary>Waits through a round until the next member's menu, a line that needs Continue,
    /// or the end of the fight, and returns the round's lines (none when nobody acted: the
    /// next round starts at once).</summary>
    static string play(game_session s)
    {
        string seen = "";
        int round = s.call(g => g.fround);
        s.until(g => g.fight_mode == 15 || g.mode != Game1.MODE_FIGHT || g.fround != round, 300, "the round");
        s.until(g =>
        {
            if (g.mode == Game1.MODE_FIGHT && g.fight_mode == 15) seen = lines(g);
            return g.mode != Game1.MODE_FIGHT || menu(g) || continue_shown(g);
        }, 1800, "the round's end");
        return seen;
    }

    /// <summary>Plays the round under way, then Auto for up to five more while the menu comes
    /// back (a blow that missed leaves a monster standing); gives their lines.</summary>
    static string play_out(game_session s)
    {
        string log = play(s);
        for (int r = 0; r < 5 && s.call(menu); r++)
        {
            tap(s, Game1.BTN_FIGHT_AUTO);
            log += play(s);
        }
        return log;
    }

    /// <summary>Taps Continue on each line that waits for it until the fight is over.</summary>
    static void finish(game_session s)
    {
        for (int i = 0; i < 40 && s.call(g => g.mode == Game1.MODE_FIGHT); i++)
        {
            s.until(g => g.mode != Game1.MODE_FIGHT || continue_shown(g), 600, "Continue");
            if (s.call(g => g.mode == Game1.MODE_FIGHT)) s.press("Continue");
        }
        s.until(g => g.mode == Game1.MODE_PLAY && g.hold < 1, 300, "the map after the fight");
    }

    [Fact]
    public void a_random_encounter_on_the_overworld_is_fought_with_each_action_and_won_for_gold_experience_loot_and_a_level()
    {
        using (var s = game_session.start(true))
        {
            to_overworld(s);
            // Fast battle speed (a setting) and, to skip play, a potion, a spell and a wounded
            // leader and thief.
            s.run(g =>
            {
                g.fast_battle = 1;
                g.add_inv(273, 2);
                g.pc[2].spell[0] = 500;
                g.pc[0].stat_cur[9] = 5;
                g.pc[1].stat_cur[9] = 5;
            });
            string line = encounter(s);
            int group = s.call(g => g.get_mob_group(1, g.pc[0].dest.x / 32, g.pc[0].dest.y / 32));
            int n = s.call(g => g.enemy.Count(e => e.active > 0));
            Assert.True(s.call(g => Enumerable.Range(0, n).All(k => g.mobgroup[group].mob_active.Contains(g.enemy[k].mob_id) || g.enemy[k].mob_id == 299)), "the monsters of the zone's group");
            Assert.Contains(s.call(g => g.enemy[0].mob.name), line);
            // The first round goes to the party alone (as when the monsters haven't noticed it),
            // and the monsters last it.
            s.run(g =>
            {
                g.fight_ambush = 2;
                for (int k = 0; k < n; k++) g.enemy[k].mob.stat_base[9] = g.enemy[k].stat_cur[9] = 1000;
            });
            s.press("OK");
            int target = n - 1;
            string target_name = s.call(g => g.enemy[target].mob.name);

            // Use: the leader drinks a potion.
            Assert.Equal(0, turn(s));
            tap(s, Game1.BTN_FIGHT_USE);
            s.press(s.call(g => game_session.find2(g, Game1.BTN_FIGHT_USE_INV, Array.IndexOf(g.party.inv_item, 273))));
            s.press("Use");
            s.press("Player 1");
            // Attack with a target: the thief picks the last monster and confirms.
            Assert.Equal(1, turn(s));
            tap(s, Game1.BTN_FIGHT_ATTACK);
            tap_enemy(s, target);
            Assert.Equal(target_name, s.call(g => g.button[find_type(g, Game1.BTN_FIGHT_LABEL)].text_label));
            s.press("Select");
            // Go Back returns to the thief, who attacks the same monster again.
            Assert.Equal(2, turn(s));
            tap(s, Game1.BTN_FIGHT_BACK);
            Assert.Equal(1, turn(s));
            tap(s, Game1.BTN_FIGHT_ATTACK);
            tap_enemy(s, target);
            s.press("Select");
            // Spell: the cleric heals the thief.
            Assert.Equal(2, turn(s));
            tap(s, Game1.BTN_FIGHT_SPELL);
            s.press(s.call(g => game_session.find2(g, 23, 0)));
            s.press("Cast Single");
            s.press("Player 2");
            // Defend: the sorcerer holds.
            Assert.Equal(3, turn(s));
            int[] hp = s.call(g => new[] { g.pc[0].stat_cur[9], g.pc[1].stat_cur[9], g.pc[2].stat_cur[10] });
            int[] enemy_hp = s.call(g => g.enemy.Take(n).Select(e => e.stat_cur[9]).ToArray());
            tap(s, Game1.BTN_FIGHT_DEFEND);
            s.until(g => g.fight_mode == 15, 60, "the round");
            string round = s.call(lines);
            Assert.Contains("Player 1 uses Potion of Light Healing..", round);
            Assert.Contains("Player 2 attacks " + target_name + "!", round);
            Assert.Contains("Player 3 casts Heal..", round);
            Assert.DoesNotContain("Player 4", round);
            Assert.Equal(28, s.call(g => g.fight_action[11]));

            string hits = play(s);
            Assert.True(s.call(menu), "a second round");
            Assert.Equal(1, s.call(g => g.check_inv(273)));
            Assert.True(s.call(g => g.pc[0].stat_cur[9]) > hp[0], "the potion heals");
            Assert.True(s.call(g => g.pc[1].stat_cur[9]) > hp[1], "the spell heals");
            Assert.Equal(hp[2] - s.call(g => g.effect[500].mp_cost), s.call(g => g.pc[2].stat_cur[10]));
            for (int k = 0; k < n; k++)
            {
                int now = s.call(g => g.enemy[k].stat_cur[9]);
                // A class proc that hits every foe ("The attack is followed by Wild Swing!") is the
                // one way the others lose hp.
                if (k != target) Assert.True(now == enemy_hp[k] || hits.Contains("The attack is followed by "), "only the target is hit");
                else Assert.True(now < enemy_hp[k] || hits.Contains(" dodges the blow!") || hits.Contains(" blocks the blow!"), "the thief hits its target");
            }

            // The second round is won: the monsters are weak, the first one carries a sure
            // drop and the thief is one point short of a level.
            int[] before = s.call(g =>
            {
                for (int k = 0; k < n; k++) g.enemy[k].stat_cur[9] = 1;
                g.mob[g.enemy[0].mob_id].drop[0] = 273;
                g.mob[g.enemy[0].mob_id].drop_chance[0] = 100;
                g.pc[1].stat_cur[8] = g.pc[1].stat_base[8] - 1;
                return new[] { g.party.gold, g.pc[0].stat_cur[8], g.pc[1].stat_cur[8], g.pc[2].stat_cur[8], g.pc[3].stat_cur[8], g.pc[1].stat_base[7], g.pc[1].stat_base[8] };
            });
            int coins = s.call(g => g.enemy.Take(n).Sum(e => e.mob.coins));
            int exp = s.call(g => g.enemy.Take(n).Sum(e => e.mob.exp));
            // The leader attacks by tapping a monster, the thief defends, and Auto has the cleric
            // repeat her last spell and the sorcerer attack.
            Assert.Equal(0, turn(s));
            tap_enemy(s, 0);
            Assert.Equal(1, turn(s));
            tap(s, Game1.BTN_FIGHT_DEFEND);
            Assert.Equal(2, turn(s));
            tap(s, Game1.BTN_FIGHT_AUTO);
            s.until(g => g.fight_mode == 15, 60, "the round");
            string auto = s.call(lines);
            Assert.Contains("Player 3 casts Heal..", auto);
            Assert.Contains("Player 4 attacks ", auto);
            string log = play_out(s);
            Assert.True(s.call(continue_shown), "the victory waits for Continue");
            string won = s.call(lines);
            Assert.Contains("You have defeated your enemies!", won);
            Assert.Contains("You gain " + coins + " gold..", won);
            Assert.Equal(before[0] + coins + stolen(log), s.call(g => g.party.gold));
            // Members standing at the end gain the experience; the level takes its points off.
            for (int k = 0; k < 4; k++)
            {
                if (s.call(g => g.pc[k].stat_cur[9]) > 0)
                {
                    Assert.Contains("Player " + (k + 1) + " gains " + exp + " experience..", won);
                    Assert.Equal(before[1 + k] + exp - (k == 1 ? before[6] : 0), s.call(g => g.pc[k].stat_cur[8]));
                }
            }
            int found = won.Split('\n').Count(l => l == "You found: Potion of Light Healing!");
            Assert.True(found > 0, won);
            Assert.Equal(1 + found, s.call(g => g.check_inv(273)));
            // A monster's part to collect is the first item naming it: the serpent (94) and the
            // snowman (89) each keep their own.
            Assert.Equal(new[] { "Frigid Serpent Head", "Abominable Snowman Chunk" }, s.call(g => new[] { 94, 89 }.Select(m => g.item.First(i => i.collect == m).name).ToArray()));
            Assert.Contains("Player 2 has gained a level and is now level " + (before[5] + 1) + "!", won);
            Assert.Equal(before[5] + 1, s.call(g => g.pc[1].stat_base[7]));

            // Continue pages the lines of the win, and the party stands on the map where it was.
            int shown = s.call(g => g.fight_cur_msg);
            s.frames(30);
            Assert.Equal(shown, s.call(g => g.fight_cur_msg));
            finish(s);
            Assert.Equal(new[] { 1, 53, 54 }, s.call(game_session.where));
        }
    }

    [Fact]
    public void an_npc_starts_its_fight_which_cannot_be_fled_stops_while_paused_and_once_won_sets_off_the_npcs_trigger()
    {
        using (var s = game_session.start(true))
        {
            new_game_tests.new_game(s);
            // The way to the Dream of the Wisp (zone 102) is skipped: the party leaves for the
            // tile two south of npc 2712 as an edge exit sends it.
            s.run(g =>
            {
                g.fast_battle = 1;
                g.hold_zone = 102; g.hold_zone_x = 17; g.hold_zone_y = 72;
                g.hold = 30; g.hold_mode = 1; g.mode_fade = g.FADE_OUT; g.click = -1;
            });
            s.until(g => g.zone.id == 102 && g.mode == Game1.MODE_PLAY && g.hold < 1, 300, "zone 102");
            s.walk(0, -1, 1);
            Assert.Equal(new[] { 102, 17, 71 }, s.call(game_session.where));
            s.action();
            Assert.Contains("The wisp lingers towards you", s.read());

            string line = opening(s);
            Assert.Equal("Wisp of Larkwood appears!", line);
            Assert.Equal(new[] { 247, 0, 1 }, s.call(g => new[] { g.enemy[0].mob_id, g.fight_boss, g.enemy.Count(e => e.active > 0) }));
            // The party is made to stand the boss's blows.
            s.run(g => { for (int k = 0; k < 4; k++) g.pc[k].stat_base[9] = g.pc[k].stat_cur[9] = 100000; });
            s.press("OK");

            // Flee: no one escapes a boss.
            for (int k = 0; k < 4; k++)
            {
                Assert.Equal(k, turn(s));
                tap(s, Game1.BTN_FIGHT_FLEE);
            }
            string round = play(s);
            Assert.Contains("Player 1 looks for an escape..", round);
            Assert.Contains("But escape is impossible!", round);
            Assert.DoesNotContain(" escapes", round);
            Assert.True(s.call(menu), "the fight goes on");

            // Pause: Back during the round opens the pause menu and the fight stands still until
            // Resume. Then the weakened boss falls to the party's Auto attack.
            int gold = s.call(g => { g.enemy[0].stat_cur[9] = 1; return g.party.gold; });
            tap(s, Game1.BTN_FIGHT_AUTO);
            s.until(g => g.fight_mode == 15, 60, "the round");
            s.back();
            s.until(g => g.win_ref[5] > 0, 60, "the pause menu");
            int[] now = s.call(g => new[] { g.fight_cur_msg, g.fight_dur });
            s.frames(30);
            Assert.Equal(now, s.call(g => new[] { g.fight_cur_msg, g.fight_dur }));
            s.press("Resume");
            Assert.True(s.call(g => g.fight_dur) > now[1], "the fight runs again");
            string log = play_out(s);
            Assert.True(s.call(continue_shown), "the victory waits for Continue");
            string won = s.call(lines);
            Assert.Contains("You have defeated your enemies!", won);
            Assert.Contains("You gain 98 gold..", won);
            Assert.Equal(gold + 98 + stolen(log), s.call(g => g.party.gold));
            finish(s);
            Assert.Equal(new[] { 102, 17, 71 }, s.call(game_session.where));
            // The first zone load past the start zone also shows the note of the game's update.
            string text = s.read();
            if (text.Contains("Version")) text = s.read();
            Assert.Contains("The wisp vanishes", text);
            Assert.Equal(Game1.NPC_STATE_OFF, s.call(g => g.npc[2712].state));
        }
    }

    [Fact]
    public void the_party_escapes_a_fight_for_a_little_gold_and_after_a_lost_one_wakes_in_town_with_half_its_gold()
    {
        using (var s = game_session.start(true))
        {
            to_overworld(s);
            s.run(g => { g.fast_battle = 1; g.party.gold = 101; });
            encounter(s);
            s.press("OK");
            s.until(menu, 300, "the fight menu");

            // Flee: every member runs until one gets away; the escape costs gold and pays
            // nothing. The party is made to stand the blows meanwhile.
            s.run(g => { for (int k = 0; k < 4; k++) g.pc[k].stat_base[9] = g.pc[k].stat_cur[9] = 1000; });
            string log = "";
            for (int r = 0; r < 10 && s.call(menu); r++)
            {
                while (s.call(menu)) tap(s, Game1.BTN_FIGHT_FLEE);
                log += play(s);
            }
            Assert.Matches("Player [1-4] escapes and loses 1 gold!", log);
            s.until(g => g.mode == Game1.MODE_PLAY && g.hold < 1, 300, "the map");
            Assert.Equal(100, s.call(g => g.party.gold));
            Assert.Equal(new[] { 0, 0, 0, 0 }, s.call(g => g.pc.Take(4).Select(p => p.stat_cur[8]).ToArray()));
            Assert.Equal(new[] { 1, 53, 54 }, s.call(game_session.where));
            Assert.Contains("Version", s.read());

            // The next fight is lost: three members are down and the leader has 1 hp; he
            // defends until a blow fells him.
            encounter(s);
            s.run(g => { g.pc[0].stat_cur[9] = 1; for (int k = 1; k < 4; k++) g.pc[k].stat_cur[9] = 0; });
            s.press("OK");
            // An ambush (3 in 100) takes the party's first round, which may fell him at once;
            // monsters taken by surprise (3 in 100) let a round pass without a blow.
            s.until(g => menu(g) || continue_shown(g), 1800, "the fight menu or the defeat");
            log = "";
            for (int r = 0; r < 20 && s.call(menu); r++)
            {
                Assert.Equal(0, turn(s));
                tap(s, Game1.BTN_FIGHT_DEFEND);
                log += play(s);
            }
            Assert.True(s.call(continue_shown), "the defeat waits for Continue");
            Assert.Contains("Player 1 has fallen..", s.call(lines));
            Assert.Contains("Your party has been defeated..", s.call(lines));
            finish(s);
            Assert.Equal(new[] { 2, 24, 43 }, s.call(game_session.where));
            Assert.Contains("You awaken in Larkwood", s.read());
            Assert.Equal(50, s.call(g => g.party.gold));
            Assert.Equal(new[] { 1, 0, 0, 0 }, s.call(g => g.pc.Take(4).Select(p => p.stat_cur[9]).ToArray()));
        }
    }
}
