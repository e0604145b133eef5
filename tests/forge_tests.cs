using System;
using db1;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

public class forge_tests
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

    /// <summary>Holds a finger on the pad towards dx,dy until cond holds, then lifts it.</summary>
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

    static void walk(game_session s, int dx, int dy, int steps)
    {
        int[] to = s.call(g => new[] { g.pc[0].dest.x / 32 + dx * steps, g.pc[0].dest.y / 32 + dy * steps });
        hold_pad(s, dx, dy, g => g.pc[0].dest.x / 32 == to[0] && g.pc[0].dest.y / 32 == to[1], "the party at " + to[0] + "," + to[1]);
    }

    static void enter(game_session s, int dx, int dy, int zone)
    {
        hold_pad(s, dx, dy, g => g.hold > 0, "the way out");
        s.until(g => g.zone.id == zone && g.hold < 1 && g.mode == Game1.MODE_PLAY, 300, "zone " + zone);
    }

    static int[] where(Game1 g) { return new[] { g.zone.id, g.pc[0].loc.x / 32, g.pc[0].loc.y / 32 }; }

    static bool shown(Game1 g, string text)
    {
        for (int w = 1; w < g.windows; w++)
            if (g.window[w].active == 1 && ((g.window[w].title ?? "").Contains(text) || (g.window[w].infos > 0 && (g.window[w].info[g.window[w].cur_info] ?? "").Contains(text)))) return true;
        return false;
    }

    /// <summary>Taps OK until the message window with text in its title or page has gone.</summary>
    static void dismiss(game_session s, string text)
    {
        s.until(g => shown(g, text), 300, "the message " + text);
        for (int i = 0; i < 10 && s.call(g => shown(g, text)); i++) s.press("OK");
        Assert.False(s.call(g => shown(g, text)), "the message " + text + " closes");
    }

    /// <summary>A new game, through Larkwood's portal to Dragonreach (101) and up to the forge,
    /// facing it.</summary>
    static void walk_to_forge(game_session s)
    {
        new_game_tests.new_game(s);
        enter(s, -1, 0, 1);
        walk(s, 1, 0, 1);
        enter(s, 0, -1, 2);
        walk(s, 1, 0, 7);
        walk(s, 0, -1, 17);
        enter(s, -1, 0, 101);
        Assert.Equal(new[] { 101, 24, 23 }, s.call(where));
        dismiss(s, "Game Updated Recently");
        walk(s, 0, -1, 5);
        walk(s, 1, 0, 2);
        walk(s, 0, -1, 1);
    }

    static int find3(Game1 g, int type, int val, int val2)
    {
        for (int b = g.buttons - 1; b > 0; b--)
            if (g.button[b].active == 1 && g.button[b].type == type && g.button[b].val == val && g.button[b].val2 == val2) return b;
        return 0;
    }

    static int slot_of(Game1 g, int item)
    {
        for (int k = 0; k < 88; k++) if (g.party.inv_item[k] == item && g.party.inv_num[k] > 0) return k;
        return -1;
    }

    /// <summary>The caption of the forge's material slot n.</summary>
    static string material(Game1 g, int n)
    {
        int b = find3(g, Game1.BTN_COMBINE_ITEM, n, 0);
        return b > 0 ? g.button[b].text_tile : null;
    }

    /// <summary>The forge's preview of what Combine makes.</summary>
    static string result(Game1 g)
    {
        for (int b = g.buttons - 1; b > 0; b--)
            if (g.button[b].active == 1 && g.button[b].type == 0 && g.button[b].locked == 1) return g.button[b].text_label + g.button[b].text_tile;
        return null;
    }

    /// <summary>Whether the list of the inventory for material slot n offers item.</summary>
    static bool offered(Game1 g, int n, int item)
    {
        return g.button[find3(g, Game1.BTN_COMBINE_CHOOSE, n, slot_of(g, item))].disabled != 1;
    }

    static bool combine_on(Game1 g)
    {
        for (int b = g.buttons - 1; b > 0; b--)
            if (g.button[b].active == 1 && g.button[b].type == Game1.BTN_COMBINE) return g.button[b].disabled != 1;
        return false;
    }

    /// <summary>Taps material slot n and, in the list of the inventory, the slot holding item
    /// (or Clear for item 0).</summary>
    static void choose(game_session s, int n, int item)
    {
        s.press(s.call(g => find3(g, Game1.BTN_COMBINE_ITEM, n, 0)));
        s.until(g => shown(g, "Choose an item to combine.."), 60, "the list of the inventory");
        if (item == 0) s.press(s.call(g => find3(g, Game1.BTN_COMBINE_CHOOSE, n, -1)));
        else s.press(s.call(g => find3(g, Game1.BTN_COMBINE_CHOOSE, n, slot_of(g, item))));
        s.until(g => shown(g, "Magical Forge"), 60, "the forge");
    }

    const int HILT = 5755, DRACONIC = 5749, WISP = 5750, BLADE = 5778, HERB = 27;

    [Fact]
    public void the_forge_takes_up_to_three_materials_clears_one_and_combines_a_recipe_into_its_item_when_a_slot_is_free()
    {
        using (var s = game_session.start(true))
        {
            walk_to_forge(s);
            // The materials a party finds on its way.
            s.run(g => { g.add_inv(HILT, 1); g.add_inv(DRACONIC, 2); g.add_inv(WISP, 1); g.add_inv(HERB, 1); });
            int[] at = s.call(g => pad(g, 0, 0, 1));
            s.tap(at[0], at[1]);
            s.close(Game1.WT_NPC);
            s.until(g => shown(g, "Magical Forge"), 60, "the forge");
            Assert.Equal(new[] { "(choose item)", "(choose item)", "(choose item)" }, s.call(g => new[] { material(g, 0), material(g, 1), material(g, 2) }));
            Assert.Equal("(no result)", s.call(result));
            Assert.False(s.call(combine_on));

            choose(s, 0, HILT);
            choose(s, 1, DRACONIC);
            Assert.Equal(new[] { "Unforged Hilt of Battle", "Primal Draconic Material", "(choose item)" }, s.call(g => new[] { material(g, 0), material(g, 1), material(g, 2) }));
            Assert.False(s.call(combine_on));
            // A material already on the forge can't be chosen twice; a wrong one makes nothing.
            s.press(s.call(g => find3(g, Game1.BTN_COMBINE_ITEM, 2, 0)));
            s.until(g => shown(g, "Choose an item to combine.."), 60, "the list of the inventory");
            Assert.Equal(new[] { false, false, true, true }, s.call(g => new[] { offered(g, 2, HILT), offered(g, 2, DRACONIC), offered(g, 2, WISP), offered(g, 2, HERB) }));
            s.press(s.call(g => find3(g, Game1.BTN_COMBINE_CHOOSE, 2, slot_of(g, HERB))));
            s.until(g => shown(g, "Magical Forge"), 60, "the forge");
            Assert.Equal("Medical Herb", s.call(g => material(g, 2)));
            Assert.Equal("(no result)", s.call(result));
            Assert.False(s.call(combine_on));
            choose(s, 2, 0);
            Assert.Equal("(choose item)", s.call(g => material(g, 2)));
            choose(s, 2, WISP);
            Assert.Equal("Dreamforged Blade", s.call(result));
            Assert.True(s.call(combine_on));

            // With no free slot for the result nothing is used up, and the forge starts over.
            int[] filled = s.call(g =>
            {
                var f = new System.Collections.Generic.List<int>();
                for (int k = 0; k < 88; k++) if (g.party.inv_num[k] < 1) { g.party.inv_item[k] = HERB; g.party.inv_num[k] = 1; f.Add(k); }
                return f.ToArray();
            });
            s.press("Combine");
            dismiss(s, "You have no available inventory slots.");
            Assert.Equal(new[] { 1, 2, 1, 0 }, s.call(g => new[] { g.check_inv(HILT), g.check_inv(DRACONIC), g.check_inv(WISP), g.check_inv(BLADE) }));
            s.run(g => { foreach (int k in filled) { g.party.inv_item[k] = 0; g.party.inv_num[k] = 0; } });
            Assert.Equal("(choose item)", s.call(g => material(g, 0)));

            choose(s, 0, HILT);
            choose(s, 1, DRACONIC);
            choose(s, 2, WISP);
            s.press("Combine");
            dismiss(s, "You combine the materials and receive:\nDreamforged Blade");
            Assert.Equal(new[] { 0, 1, 0, 1, 1 }, s.call(g => new[] { g.check_inv(HILT), g.check_inv(DRACONIC), g.check_inv(WISP), g.check_inv(BLADE), g.check_inv(HERB) }));
            Assert.Equal("(choose item)", s.call(g => material(g, 0)));
            s.press("Cancel");
            Assert.False(s.call(g => shown(g, "Magical Forge")));
        }
    }
}
