using db1;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

public class world_tests
{
    const int LEFT = 0, UP = 1, RIGHT = 2, DOWN = 3;

    static int[] at(Game1 g) { return new[] { g.pc[0].loc.x / 32, g.pc[0].loc.y / 32 }; }

    /// <summary>The party stands on a tile in play, nothing fading.</summary>
    static bool standing(Game1 g)
    {
        return g.mode == Game1.MODE_PLAY && g.hold < 1 && g.pc[0].loc.x == g.pc[0].dest.x && g.pc[0].loc.y == g.pc[0].dest.y;
    }

    /// <summary>Holds a finger on the point (x, y) of the view until the leader sets off for
    /// its n-th tile (dx, dy) on, lifts it and waits until the party stands there.</summary>
    static void hold(game_session s, int x, int y, int dx, int dy, int n)
    {
        var d = s.activity.device;
        Vector2 point = s.call(g => game_session.screen(g, x, y));
        s.until(standing, 300, "the party standing");
        int[] to = s.call(g => new[] { g.pc[0].loc.x + dx * n * 32, g.pc[0].loc.y + dy * n * 32 });
        s.run(g => d.touch(TouchLocationState.Pressed, point));
        s.until(g =>
        {
            if (g.pc[0].dest.x != to[0] || g.pc[0].dest.y != to[1]) return false;
            d.touch(TouchLocationState.Released, point);
            return true;
        }, 30 * n + 60, "the walk to " + to[0] / 32 + "," + to[1] / 32);
        s.until(standing, 300, "the last step");
    }

    static readonly int[] dx = { -1, 0, 1, 0 }, dy = { 0, -1, 0, 1 };

    /// <summary>n steps on the on-screen pad: its 288x288 tile in the bottom-left corner turns a
    /// touch by its angle from the tile's centre.</summary>
    static void pad(game_session s, int dir, int n = 1)
    {
        hold(s, 144 + 96 * dx[dir], 480 - 144 + 96 * dy[dir], dx[dir], dy[dir], n);
    }

    /// <summary>n steps by a finger on the map beside the party, which is drawn at the view's
    /// centre.</summary>
    static void tap_map(game_session s, int dir, int n = 1)
    {
        hold(s, 400 + 100 * dx[dir], 240 + 100 * dy[dir], dx[dir], dy[dir], n);
    }

    /// <summary>A tap on the pad towards a tile the party can't enter turns the leader to it.</summary>
    static void face(game_session s, int dir)
    {
        s.until(standing, 300, "the party standing");
        s.tap(144 + 96 * dx[dir], 480 - 144 + 96 * dy[dir]);
        Assert.Equal(dir, s.call(g => g.pc[0].face));
    }

    /// <summary>The pad's action button (the tile in the bottom-right corner) uses what the
    /// leader faces.</summary>
    static void act(game_session s)
    {
        s.until(standing, 300, "the party standing");
        s.tap(800 - 100, 480 - 100);
    }

    static void in_zone(game_session s, int zone, int x, int y)
    {
        s.until(g => g.zone.id == zone && standing(g), 300, "zone " + zone);
        Assert.Equal(new[] { x, y }, s.call(at));
    }

    /// <summary>From the start zone off its west edge onto the overworld, and north to the
    /// entrance of Larkwood.</summary>
    static void to_larkwood(game_session s)
    {
        pad(s, LEFT, 4);
        in_zone(s, 1, 53, 53);
        pad(s, RIGHT);
        pad(s, UP, 7);
        in_zone(s, 2, 24, 43);
    }

    [Fact]
    public void the_party_walks_by_pad_by_tapping_the_map_and_in_3d_and_leaves_zones_by_the_edge_and_a_portal()
    {
        using (var s = game_session.start(true))
        {
            new_game_tests.new_game(s);
            Assert.Equal(1, s.call(g => g.controls));
            Assert.Equal(0, s.call(g => g.use_3d));
            pad(s, RIGHT);
            pad(s, DOWN);
            Assert.Equal(new[] { 6, 6 }, s.call(at));

            s.back();
            s.press("Settings");
            s.press("Controls");
            s.press("Done");
            s.press("Resume");
            Assert.Equal(0, s.call(g => g.controls));
            tap_map(s, UP);
            Assert.Equal(new[] { 6, 5 }, s.call(at));
            tap_map(s, LEFT, 5);
            in_zone(s, 1, 53, 53);

            Assert.Equal(1, s.call(g => g.use_3d));
            tap_map(s, RIGHT);
            s.until(g => g.visual[g.me.vid].obj.wloc.X == 54.5f, 30, "the 3D party on its new tile");
            tap_map(s, UP, 7);
            in_zone(s, 2, 24, 43);
            Assert.Equal(0, s.call(g => g.use_3d));
        }
    }

    [Fact]
    public void npcs_talk_and_the_cellar_door_opens_only_with_the_wifes_key_which_it_uses_up()
    {
        using (var s = game_session.start(true))
        {
            new_game_tests.new_game(s);
            to_larkwood(s);
            pad(s, LEFT);
            pad(s, UP, 12);
            pad(s, RIGHT);
            face(s, UP);
            Assert.Equal(new[] { 24, 31 }, s.call(at));
            act(s);
            Assert.Contains("locked", s.read());
            face(s, UP);
            Assert.Equal(new[] { 24, 31 }, s.call(at));

            pad(s, LEFT);
            pad(s, DOWN, 4);
            pad(s, LEFT);
            face(s, UP);
            act(s);
            Assert.Contains("cellar key", s.read());
            Assert.Contains("You receive", s.read());
            Assert.Equal(1, s.call(g => g.check_inv(31)));

            pad(s, RIGHT);
            pad(s, UP, 4);
            pad(s, RIGHT);
            face(s, UP);
            act(s);
            Assert.Contains("You use your", s.read());
            Assert.Equal(0, s.call(g => g.check_inv(31)));
            pad(s, UP);
            Assert.Equal(new[] { 24, 30 }, s.call(at));
            pad(s, UP);
            in_zone(s, 3, 24, 25);
            // The first zone past the start and Larkwood shows the note of the game's update once.
            Assert.Contains("Version", s.read());
            pad(s, UP);
            in_zone(s, 2, 25, 29);
        }
    }

    [Fact]
    public void a_chest_gives_its_gems_and_gold_once_and_a_crate_breaks_and_gives_its_item()
    {
        using (var s = game_session.start(true))
        {
            new_game_tests.new_game(s);
            to_larkwood(s);
            int gold = s.call(g => g.party.gold), gems = s.call(g => g.check_inv(4099)), crate = s.call(g => g.check_inv(27));
            pad(s, RIGHT, 6);
            pad(s, UP, 12);
            Assert.Equal(new[] { 30, 31 }, s.call(at));
            act(s);
            Assert.Contains("50 gold", s.read());
            Assert.Equal(gold + 50, s.call(g => g.party.gold));
            Assert.Equal(gems + 5, s.call(g => g.check_inv(4099)));
            act(s);
            Assert.Contains("empty", s.read());
            Assert.Equal(gold + 50, s.call(g => g.party.gold));
            Assert.Equal(gems + 5, s.call(g => g.check_inv(4099)));

            pad(s, LEFT, 12);
            face(s, UP);
            act(s);
            Assert.Contains("You receive", s.read());
            Assert.Equal(crate + 2, s.call(g => g.check_inv(27)));
            pad(s, UP);
            Assert.Equal(new[] { 18, 30 }, s.call(at));
        }
    }

    [Fact]
    public void the_map_button_shows_where_the_zone_has_a_map_and_opens_and_closes_the_map()
    {
        using (var s = game_session.start(true))
        {
            new_game_tests.new_game(s);
            Assert.Equal(0, s.call(g => game_session.find(g, Game1.BTN_MAP, 0)));
            pad(s, LEFT, 4);
            in_zone(s, 1, 53, 53);
            int b = 0;
            s.until(g => (b = game_session.find(g, Game1.BTN_MAP, 0)) > 0, 60, "the map button");
            s.press(b);
            s.until(g => game_session.open(g, Game1.WT_MAP), 60, "the map");
            Assert.Equal("Map of Overworld", s.call(g => g.window[g.win_ref[Game1.WT_MAP]].title));
            s.close(Game1.WT_MAP);
        }
    }
}
