using System;
using db1;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

public class tower_tests
{
    // The tower's npcs: its entrance on the overworld, the stairs up, the chest behind the guard,
    // the chest with the key, the locked door before the stairs, the guard.
    const int ENTRANCE = 2839, STAIRS = 2841, GUARD_CHEST = 2842, KEY_CHEST = 2843, DOOR = 2846, GUARD = 2847;
    const int TOWER_KEY = 5878, TRANSPORTER = 3103;

    /// <summary>Holds the pad towards dx,dy for the time of two steps.</summary>
    static void push(game_session s, int dx, int dy)
    {
        var d = s.activity.device;
        Vector2 at = s.call(g => { int[] p = game_session.pad(g, dx, dy, 0); return game_session.screen(g, p[0], p[1]); });
        s.run(g => d.touch(TouchLocationState.Pressed, at));
        s.frames(20);
        s.run(g => d.touch(TouchLocationState.Released, at));
        s.frames(2);
    }

    static int[] at(Game1 g, int n) { return new[] { g.npc[n].loc.x / 32, g.npc[n].loc.y / 32 }; }

    /// <summary>The party, carried across the floor (a walk of dozens of steps), steps from two
    /// tiles below the npc to the tile below it, facing it, and taps the action button.</summary>
    static void use_from_below(game_session s, int n)
    {
        s.run(g => g.set_party(g.npc[n].loc.x / 32, g.npc[n].loc.y / 32 + 2));
        s.walk(0, -1, 1);
        s.action();
    }

    /// <summary>A new game into the overworld; a save beside the tower entrance, written by the
    /// game's save code (the walk there is 74 steps of random fights), loaded from the main menu;
    /// one step west onto the entrance.</summary>
    static void into_the_tower(game_session s)
    {
        new_game_tests.new_game(s);
        s.enter(-1, 0, 1);
        s.run(g => { g.set_party(12, 85); g.save_game(0); });
        s.load_slot_1();
        Assert.Equal(new[] { 1, 12, 85 }, s.call(game_session.where));
        Assert.Equal(new[] { 11, 85 }, s.call(g => at(g, ENTRANCE)));
        // A fresh install's first zone away from the start shows the note of the game's update.
        s.dismiss("Version");
        s.enter(-1, 0, 107);
        s.dismiss("This is a dynamic instance");
        // The tower's random fights (group 84) are long play that isn't the job.
        s.run(g => g.safe_steps = 100000);
    }

    /// <summary>The pixels of map_107: four 64x64 floor layouts side by side.</summary>
    static Color[] layouts(Game1 g)
    {
        var t = g.Content.Load<Texture2D>("maps/map_107");
        var c = new Color[t.Width * t.Height];
        t.GetData(c);
        return c;
    }

    /// <summary>The floor is laid out from the layouts of map_107, which are alike, so each
    /// cell shows the pixel at its place in the first: the party starts on a green spot, the
    /// guard and the spot between the stairs and their door are red, the key chest is on a
    /// yellow spot; spots are BTN_FIGHT_FLEE cells, every other cell the block of its pixel's
    /// colour.</summary>
    static void laid_out(game_session s)
    {
        Assert.Equal(new[] { 64, 64 }, s.call(g => new[] { g.zone.w, g.zone.h }));
        Color[] map = s.call(layouts);
        Func<int[], Color> pixel = p => map[p[1] * 512 + p[0]];
        Color yellow = new Color(255, 255, 0), red = new Color(255, 0, 0), green = new Color(0, 255, 0);
        Assert.Equal(green, pixel(s.call(g => new[] { g.pc[0].loc.x / 32, g.pc[0].loc.y / 32 })));
        Assert.Equal(red, pixel(s.call(g => at(g, GUARD))));
        Assert.Equal(red, pixel(s.call(g => new[] { at(g, STAIRS)[0], at(g, STAIRS)[1] + 2 })));
        Assert.Equal(s.call(g => new[] { at(g, STAIRS)[0], at(g, STAIRS)[1] + 3 }), s.call(g => at(g, DOOR)));
        Assert.Equal(yellow, pixel(s.call(g => at(g, KEY_CHEST))));
        Assert.Equal(s.call(g => new[] { at(g, GUARD)[0], at(g, GUARD)[1] - 3 }), s.call(g => at(g, GUARD_CHEST)));
        s.run(g =>
        {
            for (int y = 0; y < 64; y++)
                for (int x = 0; x < 64; x++)
                {
                    Color c = pixel(new[] { x, y });
                    if (c == yellow || c == red || c == green) Assert.Equal(Game1.BTN_FIGHT_FLEE, g.grid[x, y]);
                    else
                    {
                        Color b = g.block[g.grid[x, y]].color;
                        Assert.True(Math.Abs(b.R - c.R) < 13 && Math.Abs(b.G - c.G) < 13 && Math.Abs(b.B - c.B) < 13, "cell " + x + "," + y);
                    }
                }
        });
    }

    [Fact]
    public void the_overworld_entrance_leads_into_floors_laid_out_from_the_tower_layouts_and_the_chests_key_opens_the_door_to_the_stairs()
    {
        using (var s = game_session.start(true))
        {
            into_the_tower(s);
            Assert.Equal(1, s.call(g => g.sub_zone));
            laid_out(s);
            use_from_below(s, DOOR);
            s.dismiss("It's locked and you don't have the key...");
            push(s, 0, -1);
            Assert.Equal(s.call(g => at(g, DOOR)[1] + 1), s.call(g => g.pc[0].loc.y / 32));

            use_from_below(s, KEY_CHEST);
            s.dismiss("You receive Tower Key!");
            Assert.Equal(1, s.call(g => g.check_inv(TOWER_KEY)));

            use_from_below(s, DOOR);
            s.dismiss("You use your Tower Key...");
            Assert.Equal(0, s.call(g => g.check_inv(TOWER_KEY)));
            s.walk(0, -1, 3);
            Assert.Equal(s.call(g => new[] { at(g, STAIRS)[0], at(g, STAIRS)[1] + 1 }), s.call(g => new[] { g.pc[0].loc.x / 32, g.pc[0].loc.y / 32 }));
            s.hold_pad(0, -1, g => g.hold > 0, "the stairs");
            s.until(g => g.sub_zone == 2 && g.hold < 1 && g.mode == Game1.MODE_PLAY, 300, "floor 2");
            Assert.Equal(107, s.call(g => g.zone.id));
            // The next floor is set up afresh: its door locked again, its chest holding a key.
            laid_out(s);
            Assert.Equal(new[] { 0, TOWER_KEY }, s.call(g => new[] { g.npc[DOOR].state, g.npc[KEY_CHEST].inv_item[0] }));
        }
    }

    [Fact]
    public void the_guard_speaks_then_starts_the_floors_boss_fight_and_the_chest_behind_him_gives_its_item()
    {
        using (var s = game_session.start(true))
        {
            into_the_tower(s);
            int gift = s.call(g => g.npc[GUARD_CHEST].inv_item[0]);
            use_from_below(s, GUARD_CHEST);
            s.dismiss("You receive " + s.call(g => g.item[gift].name) + "!");
            Assert.Equal(1, s.call(g => g.check_inv(gift)));

            use_from_below(s, GUARD);
            s.dismiss("How naive!");
            s.until(g => g.mode == Game1.MODE_FIGHT && g.hold < 1, 300, "the fight");
            // Floor 1's boss (group 166) is of level BTN_ARENA_BEGIN, the guard leaves the floor.
            Assert.Equal(s.call(g => g.mobgroup[166].mob_active[1]), s.call(g => g.npc[GUARD].tile_monster));
            Assert.Equal(Game1.BTN_ARENA_BEGIN, s.call(g => g.enemy[1].stat_cur[7]));
            Assert.Equal(s.call(g => g.mob[g.npc[GUARD].tile_monster].name), s.call(g => g.enemy[1].mob.name));
            Assert.Equal(-2, s.call(g => g.npc[GUARD].state));
        }
    }

    [Fact]
    public void leaving_the_tower_takes_its_key_from_the_inventory_count_and_all()
    {
        using (var s = game_session.start(true))
        {
            into_the_tower(s);
            use_from_below(s, KEY_CHEST);
            s.dismiss("You receive Tower Key!");
            int slot = s.call(g => Array.IndexOf(g.party.inv_item, TOWER_KEY));
            Assert.Equal(1, s.call(g => g.party.inv_num[slot]));

            // A Larkwood Transporter, bought for gems in play, carried in.
            s.run(g => g.add_inv(TRANSPORTER, 1));
            int hud = s.call(g =>
            {
                for (int b = 1; b < g.buttons; b++)
                    if (g.button[b].active == 1 && g.button[b].type == Game1.BTN_PC && g.button[b].win_parent == 0) return b;
                return 0;
            });
            s.press(hud);
            int t = s.call(g => Array.IndexOf(g.party.inv_item, TRANSPORTER));
            s.press(s.call(g =>
            {
                for (int b = 1; b < g.buttons; b++)
                    if (g.button[b].active == 1 && g.button[b].type == Game1.BTN_INV && g.button[b].val2 == t) return b;
                return 0;
            }));
            s.press("Use");
            s.dismiss("You are teleported to Larkwood!");
            s.until(g => g.zone.id == 2 && g.hold < 1 && g.mode == Game1.MODE_PLAY, 300, "Larkwood");
            s.dismiss("removed from your inventory because they were unique to a dynamic instance: Tower Key");
            Assert.Equal(new[] { 0, 0 }, s.call(g => new[] { g.party.inv_item[slot], g.party.inv_num[slot] }));
            Assert.Equal(0, s.call(g => g.check_inv(TOWER_KEY)));
            Assert.Equal(1, s.call(g => g.check_inv(TRANSPORTER)));
        }
    }
}
