using System;
using db1;
using Xunit;

public class forge_tests
{
    /// <summary>A new game, through Larkwood's portal to Dragonreach (101).</summary>
    public static void to_dragonreach(game_session s)
    {
        town_tests.to_larkwood(s);
        s.walk(1, 0, 7);
        s.walk(0, -1, 17);
        s.enter(-1, 0, 101);
        Assert.Equal(new[] { 101, 24, 23 }, s.call(game_session.where));
        s.dismiss("Game Updated Recently");
    }

    /// <summary>A new game, to Dragonreach and up to the forge, facing it.</summary>
    static void walk_to_forge(game_session s)
    {
        to_dragonreach(s);
        s.walk(0, -1, 5);
        s.walk(1, 0, 2);
        s.walk(0, -1, 1);
    }

    static int slot_of(Game1 g, int item)
    {
        for (int k = 0; k < 88; k++) if (g.party.inv_item[k] == item && g.party.inv_num[k] > 0) return k;
        return -1;
    }

    /// <summary>The caption of the forge's material slot n.</summary>
    static string material(Game1 g, int n)
    {
        int b = game_session.find3(g, Game1.BTN_COMBINE_ITEM, n, 0);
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
        return g.button[game_session.find3(g, Game1.BTN_COMBINE_CHOOSE, n, slot_of(g, item))].disabled != 1;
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
        choose_slot(s, n, item == 0 ? -1 : s.call(g => slot_of(g, item)));
    }

    /// <summary>Taps material slot n and, in the list of the inventory, inventory slot k (or
    /// Clear for -1).</summary>
    static void choose_slot(game_session s, int n, int k)
    {
        s.press(s.call(g => game_session.find3(g, Game1.BTN_COMBINE_ITEM, n, 0)));
        s.until(g => game_session.shown(g, "Choose an item to combine.."), 60, "the list of the inventory");
        s.press(s.call(g => game_session.find3(g, Game1.BTN_COMBINE_CHOOSE, n, k)));
        s.until(g => game_session.shown(g, "Magical Forge"), 60, "the forge");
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
            s.action();
            s.close(Game1.WT_NPC);
            s.until(g => game_session.shown(g, "Magical Forge"), 60, "the forge");
            Assert.Equal(new[] { "(choose item)", "(choose item)", "(choose item)" }, s.call(g => new[] { material(g, 0), material(g, 1), material(g, 2) }));
            Assert.Equal("(no result)", s.call(result));
            Assert.False(s.call(combine_on));

            choose(s, 0, HILT);
            choose(s, 1, DRACONIC);
            Assert.Equal(new[] { "Unforged Hilt of Battle", "Primal Draconic Material", "(choose item)" }, s.call(g => new[] { material(g, 0), material(g, 1), material(g, 2) }));
            Assert.False(s.call(combine_on));
            // A material already on the forge can't be chosen twice; a wrong one makes nothing.
            s.press(s.call(g => game_session.find3(g, Game1.BTN_COMBINE_ITEM, 2, 0)));
            s.until(g => game_session.shown(g, "Choose an item to combine.."), 60, "the list of the inventory");
            Assert.Equal(new[] { false, false, true, true }, s.call(g => new[] { offered(g, 2, HILT), offered(g, 2, DRACONIC), offered(g, 2, WISP), offered(g, 2, HERB) }));
            s.press(s.call(g => game_session.find3(g, Game1.BTN_COMBINE_CHOOSE, 2, slot_of(g, HERB))));
            s.until(g => game_session.shown(g, "Magical Forge"), 60, "the forge");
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
            s.dismiss("You have no available inventory slots.");
            Assert.Equal(new[] { 1, 2, 1, 0 }, s.call(g => new[] { g.check_inv(HILT), g.check_inv(DRACONIC), g.check_inv(WISP), g.check_inv(BLADE) }));
            s.run(g => { foreach (int k in filled) { g.party.inv_item[k] = 0; g.party.inv_num[k] = 0; } });
            Assert.Equal("(choose item)", s.call(g => material(g, 0)));

            // A second stack of one material doesn't stand in for another.
            s.run(g => { g.party.inv_item[87] = HILT; g.party.inv_num[87] = 1; });
            choose(s, 0, HILT);
            choose_slot(s, 1, 87);
            choose(s, 2, WISP);
            Assert.Equal("(no result)", s.call(result));
            Assert.False(s.call(combine_on));

            choose(s, 1, DRACONIC);
            s.run(g => { g.party.inv_item[87] = 0; g.party.inv_num[87] = 0; });
            s.press("Combine");
            s.dismiss("You combine the materials and receive:\nDreamforged Blade");
            Assert.Equal(new[] { 0, 1, 0, 1, 1 }, s.call(g => new[] { g.check_inv(HILT), g.check_inv(DRACONIC), g.check_inv(WISP), g.check_inv(BLADE), g.check_inv(HERB) }));
            Assert.Equal("(choose item)", s.call(g => material(g, 0)));
            s.press("Cancel");
            Assert.False(s.call(g => game_session.shown(g, "Magical Forge")));
        }
    }
}
