/*
 * Drives a started game session through the character panel, inventory and spellbook by tapping
 * buttons found by type and values, or by their text, and then checks the game's state through
 * s.call. Each test starts a session and reaches play, either by a new game or by the walk and
 * purchase in Larkwood. It then seeds items, stats or spells with s.run, and acts only through
 * taps and presses, so the game's own handlers make every change. A panel has to be open before
 * its inventory, equipment, buff or spell buttons can be tapped, so card always comes before item
 * or the spell taps.
 */
using System.Linq;
using System.Text.RegularExpressions;
using db1;
using Xunit;

public class party_tests
{
    /// <summary>Taps the button of the given type, val and val2 once it can be tapped.</summary>
    static void tap(game_session s, int type, int val, int val2)
    {
        int b = 0;
        // b is set inside the predicate, after the && has already required g.hold below 1, so the
        // id pressed next is the one found on the frame where the wait ended; find returns 0 when
        // no such button exists.
        s.until(g => g.hold < 1 && (b = game_session.find(g, type, val, val2)) > 0, 300, "button " + type + " " + val + " " + val2);
        s.press(b);
    }

    /// <summary>Taps member p's card at the top of the screen: it opens the member's stats
    /// panel, and a second tap switches between stats and inventory.</summary>
    static void card(game_session s, int p, int ui_type)
    {
        // The tap uses val2 0; the inventory test taps the same BTN_PC type with val2 1 for the
        // bag icon. The caller names the ui_type expected after the tap, because a repeated tap
        // switches between the stats and inventory panels.
        tap(s, Game1.BTN_PC, p, 0);
        s.until(g => g.ui_type == ui_type && g.ui_val == p, 60, "the panel of member " + p);
    }

    /// <summary>The inventory slot that holds item id, -1 if none.</summary>
    static int slot(Game1 g, int id)
    {
        // FindIndex returns the first matching slot, so when a stack is split over several slots
        // only the lowest one is used.
        return System.Array.FindIndex(g.party.inv_item, i => i == id);
    }

    /// <summary>Taps the inventory cell holding item id, which opens the item's window.</summary>
    static void item(game_session s, int p, int id)
    {
        // The slot is read from the game before the tap because BTN_INV cells carry the slot index
        // as val2; the second test taps slot 60 the same way once the second page is shown.
        tap(s, Game1.BTN_INV, p, s.call(g => slot(g, id)));
    }

    /// <summary>
    /// True when find returns a positive id for a button with this text.
    /// </summary>
    static bool label(Game1 g, string text) { return game_session.find(g, text) > 0; }

    /// <summary>
    /// Slot 9 of stat_cur holds hit points: potions and Heal raise it, and the tests set it to 1 to
    /// make room for healing.
    /// </summary>
    static int hp(game_session s, int p) { return s.call(g => g.pc[p].stat_cur[9]); }

    /// <summary>
    /// Slot 10 holds mana, which each cast below lowers.
    /// </summary>
    static int mp(game_session s, int p) { return s.call(g => g.pc[p].stat_cur[10]); }

    [Fact]
    public void the_character_panel_shows_stats_that_equipment_changes_and_removes_one_members_buff()
    {
        using (var s = game_session.start(true))
        {
            new_game_tests.new_game(s);
            // A Ruby Ring (strength +3) and a Globe of Invisibility (a buff on the party).
            s.run(g => { g.add_inv(3, 1); g.add_inv(5298, 1); });

            card(s, 0, Game1.UI_CHAR);
            // STR 2 is the warrior's value without the ring; equipping the Ruby Ring should raise
            // it by 3, to 5.
            Assert.True(s.call(g => label(g, "STR: 2") && label(g, "HP: 20/20  ") && label(g, "Equipment:")));
            // The heading is checked absent here and present once the party buff is active, so it
            // tracks buffs rather than being fixed panel text.
            Assert.False(s.call(g => label(g, "Active Effects:")));

            card(s, 0, Game1.UI_INV);
            item(s, 0, 3);
            s.press("Equip");
            Assert.Equal(3, s.call(g => g.pc[0].equip[Game1.EQP_RING]));
            Assert.Equal(0, s.call(g => g.check_inv(3)));
            card(s, 0, Game1.UI_CHAR);
            Assert.True(s.call(g => label(g, "STR: 5")));

            // BTN_EQUIP with val2 EQP_RING is the ring cell on member 0's stats panel.
            tap(s, Game1.BTN_EQUIP, 0, Game1.EQP_RING);
            s.press("Un-equip");
            Assert.Equal(0, s.call(g => g.pc[0].equip[Game1.EQP_RING]));
            Assert.Equal(1, s.call(g => g.check_inv(3)));
            Assert.True(s.call(g => label(g, "STR: 2")));

            card(s, 0, Game1.UI_INV);
            item(s, 0, 5298);
            s.press("Use on Party");
            Assert.Contains("Player 4 feels the Invisibility effects", s.read());
            // The ternary yields 0 for a buff whose dur has run out, so every one of the four
            // members must hold effect 222 with time left in buff slot 0.
            Assert.All(new[] { 0, 1, 2, 3 }, p => Assert.Equal(222, s.call(g => g.pc[p].buff[0].dur > 0 ? g.pc[p].buff[0].effect : 0)));
            card(s, 0, Game1.UI_CHAR);
            Assert.True(s.call(g => label(g, "Active Effects:")));
            tap(s, Game1.BTN_BUFF, 0, 0);
            s.until(g => g.window.Take(g.windows).Any(w => w.active == 1 && w.title == "Invisibility"), 60, "the buff's window");
            s.press("Remove");
            // Remove ends only member 0's buff; the next lines check that the other three members
            // still show theirs.
            Assert.Equal(0, s.call(g => g.pc[0].buff[0].dur));
            Assert.False(s.call(g => label(g, "Active Effects:")));
            // The others keep theirs, shown on their cards.
            Assert.Equal(0, s.call(g => game_session.find(g, Game1.BTN_PC_BUFF, 0, 0)));
            Assert.All(new[] { 1, 2, 3 }, p => Assert.True(s.call(g => game_session.find(g, Game1.BTN_PC_BUFF, p, 0) > 0)));

            s.press("Exit");
            // ui_val -1 means no member panel is open, so the map is back.
            s.until(g => g.ui_val == -1, 60, "the map");
        }
    }

    [Fact]
    public void the_inventory_uses_a_potion_teaches_a_tome_equips_drops_pages_and_sorts()
    {
        using (var s = game_session.start(true))
        {
            new_game_tests.new_game(s);
            // The warrior wears an Emerald Ring; the bag holds potions, the cleric's Writ: Heal
            // (made by create_tomes), a Ruby Ring, a stick, and a seed on the second page.
            s.run(g =>
            {
                // Id 1 is the Emerald Ring, so equipping the Ruby Ring later has to swap rings.
                g.pc[0].equip[Game1.EQP_RING] = 1;
                g.add_inv(273, 3);
                g.add_inv(500, 1);
                g.add_inv(3, 1);
                g.add_inv(45, 1);
                // The seed is written straight into slot 60, so it can only be reached after Next
                // Page.
                g.party.inv_item[60] = 1422;
                g.party.inv_num[60] = 1;
                // With Player 2 at 1 hp the result is min(1 + healed, max): for example, healed 30
                // against a max of 25 leaves 25.
                g.pc[1].stat_cur[9] = 1;
            });

            // The bag icon in the top-right corner opens the inventory.
            tap(s, Game1.BTN_PC, 0, 1);
            s.until(g => g.ui_type == Game1.UI_INV && g.ui_val == 0, 60, "the inventory");

            item(s, 0, 273);
            s.press("Use");
            s.press("Player 2");
            string text = s.read();
            // The amount healed is read from the message text, because the potion's roll varies.
            int healed = int.Parse(Regex.Match(text, @"(\d+) hit points restored to Player 2").Groups[1].Value);
            Assert.InRange(healed, 27, 68);
            Assert.Equal(System.Math.Min(1 + healed, s.call(g => g.pc[1].stat_max[9])), hp(s, 1));
            Assert.Equal(2, s.call(g => g.check_inv(273)));
            // A potion waits for the next round.
            item(s, 0, 273);
            // Using the same kind of potion again in the same round shows the cooldown label
            // instead of a Use button.
            Assert.True(s.call(g => label(g, "Waiting for\nCooldown")));
            Assert.False(s.call(g => label(g, "Use")));
            s.press("Done");

            card(s, 2, Game1.UI_INV);
            item(s, 2, 500);
            s.press("Learn");
            Assert.Contains("Player 3 learns Heal!", s.read());
            // Learn writes the tome's id into both spell slot 0 and spell_book slot 0.
            Assert.Equal(new[] { 500, 500 }, s.call(g => new[] { g.pc[2].spell[0], g.pc[2].spell_book[0] }));
            Assert.Equal(0, s.call(g => g.check_inv(500)));

            card(s, 0, Game1.UI_INV);
            // The Ruby's slot is noted before Equip, so the test can check that the Emerald Ring,
            // id 1 with count 1, lands in that same slot.
            int ruby = s.call(g => slot(g, 3));
            item(s, 0, 3);
            s.press("Equip");
            Assert.Equal(3, s.call(g => g.pc[0].equip[Game1.EQP_RING]));
            // The ring taken off takes the new ring's place in the bag.
            Assert.Equal(new[] { 1, 1 }, s.call(g => new[] { g.party.inv_item[ruby], g.party.inv_num[ruby] }));
            Assert.Equal(5, s.call(g => g.pc[0].stat_cur[Game1.STAT_STR]));

            item(s, 0, 45);
            s.press("Drop");
            s.press("Yes, Drop");
            Assert.Contains("You dropped: Sharpened Stick.", s.read());
            Assert.Equal(0, s.call(g => g.check_inv(45)));

            s.press("Next Page");
            s.until(g => g.inv_page == 1 && label(g, "Back"), 60, "the second page");
            tap(s, Game1.BTN_INV, 0, 60);
            // The seed's window is recognised by an active button whose text_tile is the item's
            // name.
            s.until(g => g.button.Take(g.buttons).Any(b => b.active == 1 && b.text_tile == "Seed of Vitality"), 60, "the seed's window");
            s.press("Done");

            s.press("Sort");
            // After Sort the three stacks left (two potions, the seed and the Emerald Ring) are
            // packed into the first slots, and slot 60 is empty.
            Assert.Equal(new[] { 273, 1422, 1, 0 }, s.call(g => g.party.inv_item.Take(4).ToArray()));
            Assert.Equal(new[] { 2, 1, 1, 0 }, s.call(g => g.party.inv_num.Take(4).ToArray()));
            Assert.Equal(0, s.call(g => g.party.inv_item[60]));
            s.press("Back");
            s.until(g => g.inv_page == 0 && label(g, "Next Page"), 60, "the first page");
        }
    }

    [Fact]
    public void spells_heal_one_member_the_party_and_each_member_for_mana_swap_and_are_forgotten_into_their_books()
    {
        using (var s = game_session.start(true))
        {
            // The cleric buys Writ: Heal at Larkwood's book merchant, west of the inn, and learns
            // it.
            town_tests.to_larkwood(s);
            // Gold is set so the party can pay for the Writ.
            s.run(g => g.party.gold = 200);
            s.walk(0, -1, 4);
            s.walk(-1, 0, 6);
            s.talk(0, -1);
            s.close(Game1.WT_NPC);
            s.press("Buy");
            // The merchant's buy button is found by the Writ's index in npc 416's inventory.
            s.press(s.call(g => game_session.find2(g, Game1.BTN_BUY_INV, System.Array.IndexOf(g.npc[416].inv_item, 500))));
            s.press(s.call(g => "Buy (" + g.item[500].value + "g)"));
            s.dismiss("You purchased Writ: Heal");
            s.press("Done");
            s.press("Leave");
            card(s, 2, Game1.UI_CHAR);
            card(s, 2, Game1.UI_INV);
            item(s, 2, 500);
            s.press("Learn");
            Assert.Contains("Player 3 learns Heal!", s.read());
            // The cleric also knows Prayer of Healing and has a larger pool of mana; the
            // sorcerer knows Firebolt; the party is hurt.
            s.run(g =>
            {
                g.pc[2].spell[1] = 503;
                g.pc[3].spell[0] = 700;
                // Mana starts at 16 so each cost can be traced: one Heal takes it to 14, Prayer of
                // Healing to 12, and four Heals to 4, so each cast costs 2.
                g.pc[2].stat_base[10] = 16;
                g.update_stats();
                g.pc[2].stat_cur[10] = 16;
                // Every member is set to 1 hp, so each heal shows up as a rise.
                for (int p = 0; p < 4; p++) g.pc[p].stat_cur[9] = 1;
            });

            card(s, 2, Game1.UI_CHAR);
            tap(s, Game1.BTN_SPELL, 2, 0);
            s.press("Cast Single");
            s.press("Player 1");
            // Heal restores 10 at the cleric's level (20 on a lucky roll).
            string text = s.read();
            Assert.Matches(@"^(10|20) hit points restored to Player 1\.", text);
            // 1 + 10 gives 11, and 1 + 20 is capped at member 0's maximum of 20, shown as HP:
            // 20/20 in the first test.
            Assert.True(hp(s, 0) == 11 || hp(s, 0) == 20, "hp " + hp(s, 0));
            Assert.Equal(new[] { 1, 1, 1 }, s.call(g => new[] { g.pc[1].stat_cur[9], g.pc[2].stat_cur[9], g.pc[3].stat_cur[9] }));
            Assert.Equal(14, mp(s, 2));

            // Each member's hp before the party cast is kept, because a member at maximum cannot
            // rise.
            int[] before = s.call(g => g.pc.Take(4).Select(p => p.stat_cur[9]).ToArray());
            tap(s, Game1.BTN_SPELL, 2, 1);
            s.press("Cast on Party");
            Assert.Equal(4, Regex.Matches(s.read(), "hit points restored").Count);
            Assert.All(new[] { 0, 1, 2, 3 }, p => Assert.True(hp(s, p) > before[p] || hp(s, p) == s.call(g => g.pc[p].stat_max[9]), "member " + p));
            Assert.Equal(12, mp(s, 2));

            s.run(g => { for (int p = 0; p < 4; p++) g.pc[p].stat_cur[9] = 1; });
            tap(s, Game1.BTN_SPELL, 2, 0);
            // Cast 4 Times heals each of the four members once, which gives four messages and four
            // costs.
            s.press("Cast 4 Times");
            text = s.read();
            Assert.Equal(4, Regex.Matches(text, @"(10|20) hit points restored").Count);
            Assert.All(new[] { 0, 1, 2, 3 }, p => Assert.True(hp(s, p) > 1, "member " + p));
            Assert.Equal(4, mp(s, 2));

            tap(s, Game1.BTN_SPELL, 2, 0);
            // Swap:2 exchanges spell slots 0 and 1, turning 500, 503 into 503, 500, so Heal is now
            // in slot 1.
            s.press("Swap:2");
            Assert.Equal(new[] { 503, 500 }, s.call(g => g.pc[2].spell.Take(2).ToArray()));

            // Forget gives the book back: a cleric's Writ, a sorcerer's Tome.
            tap(s, Game1.BTN_SPELL, 2, 1);
            s.press("Forget");
            Assert.Contains("Heal has been removed from your spellbook, returning Writ: Heal", s.read());
            // Forget empties the spell slot and returns the book to the bag.
            Assert.Equal(new[] { 503, 0 }, s.call(g => g.pc[2].spell.Take(2).ToArray()));
            Assert.Equal(1, s.call(g => g.check_inv(500)));

            card(s, 3, Game1.UI_CHAR);
            // The sorcerer's Firebolt comes back as a Tome, where the cleric's Heal came back as a
            // Writ.
            tap(s, Game1.BTN_SPELL, 3, 0);
            s.press("Forget");
            Assert.Contains("returning Tome: Firebolt", s.read());
            Assert.Equal(0, s.call(g => g.pc[3].spell[0]));
            Assert.Equal(1, s.call(g => g.check_inv(700)));
        }
    }
}
