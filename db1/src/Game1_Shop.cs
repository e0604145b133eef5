/*
 * Builds the shop dialogs as windows of buttons, using the shared window and button arrays
 * together with party inventory state. open_sell shows every inventory slot as a sell button.
 * open_shop stores the NPC index in busy_shop and then branches on npc[i].shop to build one of six
 * dialogs: a combining window, a list of past battles, a buy/sell menu, an arena entry window, a
 * casino menu or an inn menu. Each dialog calls add_window, sets focus and done on the new window,
 * then places its buttons with running x/y offsets held in g and h (or b and c). Each button
 * carries a BTN_ code plus values such as the NPC index, an inventory slot or a prize item. The
 * arena branch also works out a difficulty from party and equipment stats, rolls a random prize
 * and reads and resets the arena_fight and arena_rounds fields.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace db1
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Opens a sell window for shop NPC i, with one 48x48 button for each of the 88 inventory
        /// slots, laid out in rows of 12. Each slot button passes i and the slot index l, so a
        /// click can tell which shop and which slot it came from.
        /// </summary>
        public void open_sell(int i)
        {
            int a, b, c, e, g, h, k, l, m, n, p, q, r;

            int mats = 0; r = q = p = mats;
            for (a = 0; a < 88; a++)
            {
                if (party.inv_item[a] == 4099 && party.inv_num[a] > 0) q += party.inv_num[a];
                if (party.inv_item[a] == 5000 && party.inv_num[a] > 0) r += party.inv_num[a];
                if (party.inv_item[a] == 5001 && party.inv_num[a] > 0) mats += party.inv_num[a];
            }


            // g and h are the window size; b and c are the pixel position of the next slot button,
            // starting at (4, 31).
            g = 23; h = 13;
            b = 4; c = 31;


            
            // Centres the window on column 12 and row 7 of the layout grid, using integer
            // division: g = 23 gives 12 - 11 = 1 and h = 13 gives 7 - 6 = 1.
            a = add_window(0, 0, 0, 0, "What would you like to sell?",
                (12 - (g / 2)), (7 - (h / 2)), g, h, null, null, 0, 0.65f);
            // add_window returns 0 or less when no window was made, and every button below needs a
            // valid parent index a.
            if (a > 0)
            {

                window[a].focus = 1;
                window[a].done = 1;

                e = add_button(BTN_SHOP_HOME, i, 0, null, (window[a].w - 152), c, Color.LightCoral,
                    33, 0, 1, 1f, "Done", null, a, 0);

                // A locked 12-pixel-high label two rows below Done that shows the current party
                // gold. It is drawn only when add_button returns a valid index.
                if ((e = add_button(0, 0, 0, null, (window[a].w - 152), c + 96,
                    Color.Orange, 0, 0, 1, 1f, "Gold: " + party.gold, null, a, 0)) > 0)
                {
                    button[e].rect.Height = 12;
                    button[e].locked = 1;
                    button[e].align_label = 4;
                }

                p = 0;
                // Empty slots still get a button, so the grid keeps all 88 positions and button l
                // always matches slot l.
                for (l = 0; l < 88; l++)
                {
                    k = party.inv_item[l];
                    // A slot with a count below 1 is treated as item 0, so any stale item id left
                    // in an emptied slot is not shown.
                    if (party.inv_num[l] < 1) k = 0;

                    string num = "";
                    // The count appears only for stackable items or counts above 1, followed by
                    // two spaces as padding before the bottom label.
                    if (item[k].stack > 1 || party.inv_num[l] > 1)
                        num = (party.inv_num[l]).ToString() + "  ";

                    m = item[k].tile;

                    Color c1 = new Color(212, 196, 176);
                    n = 0;
                    // n gets an overlay tile from the item's effect when the item's name contains
                    // "Scroll: " or its effect_type is -2. Items without an effect keep n = 0 and
                    // get the plain button.
                    if (k > 0 && item[k].effect > 0)
                    {
                        if (item[k].name.Contains("Scroll: ") || item[k].effect_type== -2)
                        {
                            n = effect[item[k].effect].tile;
                        }
                    }
                    if (n > 0)
                    {
                        // The overlay version passes 3 instead of 2 in the same argument position
                        // and puts the effect tile in tile[2], on top of the item tile m. Both
                        // versions are then sized the same and label the count at a half-scale
                        // bottom label.
                        if ((e = add_button(BTN_SELL_INV, i, l, null, b, c, c1,
                            36, m, 3, 1f, num , null , a, 0)) > 0)
                        {
                            button[e].tile[2] = n;
                            button[e].rect.Width = 48;
                            button[e].rect.Height = 48;
                            button[e].align_label = 8;
                            button[e].text_label_scale = 0.5f;
                        }
                    }
                    else
                    {
                        if ((e = add_button(BTN_SELL_INV, i, l, null, b, c, c1,
                            36, m, 2, 1f, num, null, a, 0)) > 0)
                        {
                            button[e].rect.Width = 48;
                            button[e].rect.Height = 48;
                            button[e].align_label = 8;
                            button[e].text_label_scale = 0.5f;
                        }
                    }

                    p++;
                    b += 48;

                    // After 12 buttons the row wraps: x goes back to 4 and y moves down 48. So 88
                    // slots fill 7 full rows and a partial row of 4.
                    if (p >= 12)
                    {
                        p = 0;
                        b = 4;
                        c += 48;
                    }

                }//next~for

            }//end

        }//end~open_sell

        /// <summary>
        /// Stores i in busy_shop and then builds exactly one dialog, chosen by npc[i].shop (6, 5,
        /// 1, 4, 3 or 2). Any other value builds nothing. Every dialog is a focused window of
        /// buttons that carry i, or values derived from it, for click handling.
        /// </summary>
        public void open_shop(int i)
        {
            busy_shop = i;
            int a, b, c, e, g, h, k, l, m, n, p, q, r, s, t, w,x, y, z, aa;
            string num;


            // The "Magical Forge" window: one button per combine slot, a Combine button that is
            // enabled only when the filled slots exactly match a recipe, a preview of the result
            // and a Cancel button.
            if (npc[i].shop == 6)
            {
                p = 19; q = 11;
                if ((e = add_window(0, 0, 0, 0, "Magical Forge", (12 - p / 2), (7 - q / 2), p, q, null,
                    "Choose materials to combine..", 0, 0.65f)) > 0)
                {
                    window[e].focus = 1;
                    window[e].done = 1;

                    string name;

                    g = 10; h = 90;
                    // combine[r] holds an inventory slot index, or a negative value for an empty
                    // slot. A filled slot shows that item's name and tile. An empty slot shows "?"
                    // and "(choose item)".
                    for (r = 0; r < combines; r++)
                    {
                        num = "?";
                        name = "(choose item)";

                        w = 0;
                        if (combine[r] >= 0)
                        {
                            num = " ";
                            name = item[party.inv_item[combine[r]]].name;
                            w = item[party.inv_item[combine[r]]].tile;
                        }
                        n = add_button(BTN_COMBINE_ITEM, r, 0, null, g, h,
                            new Color(231, 221, 208), 33, w, 2, 1f, num, name, e, 0);
                        // val3 carries the NPC index on each slot button, because val already
                        // holds the slot position r.
                        button[n].val3 = i;
                        h += 90;
                    }

                    g = 400; h = 90;

                    n = add_button(BTN_COMBINE, -1, 0, null, g, h,
                        Color.LimeGreen, 33, 0, 1, 1f, "Combine", null, e, 0);
                    button[n].val3 = i;
                    h += 90;

                    // Combine starts disabled and is enabled only by the recipe search below. When
                    // it is enabled, val holds the index of the matching recipe.
                    button[n].disabled = 1;

                    // m counts the filled combine slots. A recipe matches only if it uses exactly
                    // that many non-zero components.
                    m = k = 0;
                    for (t = 0; t < combines; t++)
                    {
                        if (combine[t] >= 0) m++;
                    }

                    // For each recipe, l counts its non-zero components and k counts how many of
                    // them found their own filled slot. used[] keeps one slot from satisfying two
                    // components.
                    for (r = 0; r < recipes; r++)
                    {
                        k = l = 0;
                        int[] used = new int[combines];
                        for (s = 0; s < recipe[r].components; s++)
                        {
                            if (recipe[r].component[s] > 0)
                            {
                                l++;
                                for (t = 0; t < combines; t++)
                                {
                                    // k goes up once per component, for the first filled slot not
                                    // already taken by an earlier component whose item equals it.
                                    // Example: components {A, A} and slots {A, B} give l = 2, k = 1.
                                    if (combine[t] >= 0 && used[t] == 0 && party.inv_item[combine[t]] == recipe[r].component[s])
                                    {
                                        used[t] = 1;
                                        k++;
                                        break;
                                    }
                                }
                            }
                        }

                        // All three must hold: the recipe has components, each one is matched, and
                        // no filled slot is left over. Example: slots {A, B} match recipe {A, B}
                        // (l = k = m = 2), but slots {A, B, C} do not (m = 3).
                        if (l > 0 && k == l && m == l)
                        {
                            button[n].disabled = 0;
                            button[n].val = r;
                            button[n].text_label = "Combine";
                            // The break leaves r at the matching recipe, which the preview below
                            // reads.
                            break;
                        }
                        // Resetting k means that after a full search with no match, k is 0. k > 0
                        // after the loop therefore only happens after the break.
                        k = 0;
                    }

                    Color col;
                    // recipe[r] is read only in this branch, when r still points at the recipe
                    // that matched.
                    if (k > 0)
                    {
                        num = "";
                        name = item[recipe[r].result].name;
                        w = item[recipe[r].result].tile;
                        col = Color.White;
                    }

                    else
                    {
                        num = "(no result)";
                        name = "";
                        col = Color.Gray;
                        w = 0;
                    }

                    // The locked 32x32 preview sits below Combine in the same column (g = 400). It
                    // is white with the result name and tile, or grey with "(no result)".
                    if ((n = add_button(0, 0, 0, null, g, h,
                        col, w, 0, 1, 1f, num, name, e, 0)) > 0)
                    {
                        button[n].rect.Height = button[n].rect.Width = 32;
                        button[n].locked = 1;
                        button[n].align_label = 6;
                    }
                    h += 90;
                    n = add_button(1, 0, 0, null, g, h,
                        Color.LightCoral, 33, 0, 1, 1f, "Cancel", null, e, 0);

                }//end



            }/// shop 6
            
            else if (npc[i].shop == 5)
            {
                // Lists past fights as buttons, each passing a fight value (start_fight of a fixed
                // NPC index, or 134 for Virulen). An entry appears when that NPC's state is -2, or
                // when admin > 0 or TEST_VERSION is 1.
                p = 19; q = 11;
                if ((e = add_window(0, 0, 0, 0, "Choose a battle to relive..", (12 - p / 2), (7 - q / 2), p, q, null,
                    "If you are defeated I will wake you..", 0, 0.65f)) > 0)
                {
                    window[e].focus = 1;
                    window[e].done = 1;

                    string name;

                    // Buttons go down a column 70 pixels apart, starting at y = 72. Each new
                    // column starts 200 pixels to the right and back at y = 72.
                    g = 48; h = 72;

                    // i1 marks that an entry from the first group was shown, found_1 that Kalgor
                    // or Virulen was shown, and s1 that anything at all was shown.
                    int found_1 = 0;
                    int i1 = 0;
                    int s1 = 0;

                    r = 2712;
                    if (npc[r].state == -2 || admin > 0 || TEST_VERSION == 1)
                    {
                        n = add_button(BTN_BATTLES, npc[r].start_fight, 0, null, g, h,
                            new Color(231, 221, 208), 33, 0, 1, 1f, "Wisp", null, e, 0);
                        h += 70;
                        s1 = 1; i1 = 1;
                    }

                    r = 2635;
                    if (npc[r].state == -2 || admin > 0 || TEST_VERSION == 1)
                    {
                        n = add_button(BTN_BATTLES, npc[r].start_fight, 0, null, g, h,
                            new Color(231, 221, 208), 33, 0, 1, 1f, "Lyx", null, e, 0);
                        h += 70;
                        s1 = 1; i1 = 1;
                    }

                    r = 2660;
                    if (npc[r].state == -2 || admin > 0 || TEST_VERSION == 1)
                    {
                        n = add_button(BTN_BATTLES, npc[r].start_fight, 0, null, g, h,
                            new Color(231, 221, 208), 33, 0, 1, 1f, "Zul", null, e, 0);
                        h += 70;
                        s1 = 1; i1 = 1;
                    }

                    r = 2683;
                    if (npc[r].state == -2 || admin > 0 || TEST_VERSION == 1)
                    {
                        n = add_button(BTN_BATTLES, npc[r].start_fight, 0, null, g, h,
                            new Color(231, 221, 208), 33, 0, 1, 1f, "Ogrish", null, e, 0);
                        h += 70;
                        s1 = 1; i1 = 1;
                    }

                    g += 200; h = 72;

                    r = 2741; //Bazul..
                    if (npc[r].state == -2 || admin > 0 || TEST_VERSION == 1)
                    {
                        name = "Bazul";
                        // With TEST_VERSION 1 this entry is labelled "Boss 5" instead of "Bazul".
                        if (TEST_VERSION == 1) name = "Boss 5";
                        n = add_button(BTN_BATTLES, npc[r].start_fight, 0, null, g, h,
                            new Color(231, 221, 208), 33, 0, 1, 1f, name, null, e, 0);
                        h += 70;
                        s1 = 1; i1 = 1;
                    }

                    r = 2443;
                    if (npc[r].state == -2 || admin > 0 || TEST_VERSION == 1)
                    {
                        n = add_button(BTN_BATTLES, npc[r].start_fight, 0, null, g, h,
                            new Color(231, 221, 208), 33, 0, 1, 1f, "Kalgor", null, e, 0);
                        h += 70;
                        s1 = 1; found_1 = 1;
                    }

                    r = 2444;
                    if (npc[r].state == -2 || admin > 0 || TEST_VERSION == 1)
                    {
                        n = add_button(BTN_BATTLES, 134, 0, null, g, h,
                            new Color(231, 221, 208), 33, 0, 1, 1f, "Virulen", null, e, 0);
                        h += 70;
                        s1 = 1; found_1 = 1;
                    }

                    // When none of the first group was shown, the Vuzu/Kalgor/Virulen group is
                    // drawn from the first column, starting again at y = 72.
                    if (i1 == 0)
                    {

                        g = 48; h = 72;


                        r = 2442;
                        if (npc[r].state == -2 || admin > 0 || TEST_VERSION == 1)
                        {
                            n = add_button(BTN_BATTLES, npc[r].start_fight, 0, null, g, h,
                                new Color(231, 221, 208), 33, 0, 1, 1f, "Vuzu", null, e, 0);
                            h += 70;
                            s1 = 1; found_1 = 1;
                        }

                        r = 2443;
                        if (npc[r].state == -2 || admin > 0 || TEST_VERSION == 1)
                        {
                            n = add_button(BTN_BATTLES, npc[r].start_fight, 0, null, g, h,
                                new Color(231, 221, 208), 33, 0, 1, 1f, "Kalgor", null, e, 0);
                            h += 70;
                            s1 = 1; found_1 = 1;
                        }

                        r = 2444;
                        if (npc[r].state == -2 || admin > 0 || TEST_VERSION == 1)
                        {
                            n = add_button(BTN_BATTLES, 134, 0, null, g, h,
                                new Color(231, 221, 208), 33, 0, 1, 1f, "Virulen", null, e, 0);
                            h += 70;
                            s1 = 1; found_1 = 1;
                        }

                    }


                    // The third group is drawn only when neither earlier group set its flag. It
                    // fills up to three columns: four entries, four more, then one.
                    if (found_1 == 0 && i1 == 0)
                    {

                        g = 48; h = 72;

                        r = 1844;
                        if (npc[r].state == -2 || admin > 0 || TEST_VERSION == 1)
                        {
                            n = add_button(BTN_BATTLES, npc[r].start_fight, 0, null, g, h,
                                new Color(231, 221, 208), 33, 0, 1, 1f, "Lyris", null, e, 0);
                            h += 70;
                            s1 = 1;
                        }

                        r = 1842;
                        if (npc[r].state == -2 || admin > 0 || TEST_VERSION == 1)
                        {
                            n = add_button(BTN_BATTLES, npc[r].start_fight, 0, null, g, h,
                                new Color(231, 221, 208), 33, 0, 1, 1f, "Spinesinge", null, e, 0);
                            h += 70;
                            s1 = 1;
                        }

                        r = 1841;
                        if (npc[r].state == -2 || admin > 0 || TEST_VERSION == 1)
                        {
                            n = add_button(BTN_BATTLES, npc[r].start_fight, 0, null, g, h,
                                new Color(231, 221, 208), 33, 0, 1, 1f, "Stormflare", null, e, 0);
                            h += 70;
                            s1 = 1;
                        }

                        r = 1843;
                        if (npc[r].state == -2 || admin > 0 || TEST_VERSION == 1)
                        {
                            n = add_button(BTN_BATTLES, npc[r].start_fight, 0, null, g, h,
                                new Color(231, 221, 208), 33, 0, 1, 1f, "Glimmerscale", null, e, 0);
                            h += 70;
                            s1 = 1;
                        }


                        g += 200; h = 72;

                        r = 1839;
                        if (npc[r].state == -2 || admin > 0 || TEST_VERSION == 1)
                        {
                            n = add_button(BTN_BATTLES, npc[r].start_fight, 0, null, g, h,
                                new Color(231, 221, 208), 33, 0, 1, 1f, "Blazzax", null, e, 0);
                            h += 70;
                            s1 = 1;
                        }

                        r = 1840;
                        if (npc[r].state == -2 || admin > 0 || TEST_VERSION == 1)
                        {
                            n = add_button(BTN_BATTLES, npc[r].start_fight, 0, null, g, h,
                                new Color(231, 221, 208), 33, 0, 1, 1f, "Vyzyx", null, e, 0);
                            h += 70;
                            s1 = 1;
                        }

                        r = 1835;
                        if (npc[r].state == -2 || admin > 0 || TEST_VERSION == 1)
                        {
                            n = add_button(BTN_BATTLES, npc[r].start_fight, 0, null, g, h,
                                new Color(231, 221, 208), 33, 0, 1, 1f, "Blaze", null, e, 0);
                            h += 70;
                            s1 = 1;
                        }

                        r = 1836;
                        if (npc[r].state == -2 || admin > 0 || TEST_VERSION == 1)
                        {
                            n = add_button(BTN_BATTLES, npc[r].start_fight, 0, null, g, h,
                                new Color(231, 221, 208), 33, 0, 1, 1f, "Scorch", null, e, 0);
                            h += 70;
                            s1 = 1;
                        }

                        g += 200; h = 72;

                        r = 1834;
                        if (npc[r].state == -2 || admin > 0 || TEST_VERSION == 1)
                        {
                            n = add_button(BTN_BATTLES, npc[r].start_fight, 0, null, g, h,
                                new Color(231, 221, 208), 33, 0, 1, 1f, "Serevok", null, e, 0);
                            h += 70;
                            s1 = 1;
                        }


                    }



                    // With no entries, the prompt is replaced with a message and the Done button
                    // moves up to y = 100.
                    if (s1 == 0)
                    {
                        window[e].prompt = "You have no otherworld memories to relive. Return to me once you have defeated powerful foes from another world...";
                        h = 100;
                    }

                    // Done takes the last column position g and the running h. Example: when
                    // nothing is shown, g has stepped 48 to 248 to 448, so Done sits at (448,
                    // 100).
                    n = add_button(1, 0, 0, null, g, h, Color.LightCoral, 33, 0, 1, 1f, "Done", null, e, 0);


                }//end


            }

            else if (npc[i].shop == 1)
            {
                // Buy, Sell and Leave sit in one row 152 pixels apart, starting at x = 48. Buy and
                // Sell pass the NPC index i.
                p = 16; q = 5;
                if ((e = add_window(0, 0, 0, 0, "How can I help you?", (12 - p / 2), (7 - q / 2), p, q, null, null, 0, 0.65f)) > 0)
                {
                    window[e].focus = 1;
                    window[e].done = 1;
                    
                    g = 48; h = 64;
                    n = add_button(BTN_SHOP_BUY, i, 0, null, g, h, new Color (231, 221, 208), 
                        33, 0, 1, 1f, "Buy", null, e, 0);
                    g+= 152;
                    n = add_button(BTN_SHOP_SELL, i, 0, null, g, h, new Color(231, 221, 208),
                        33, 0, 1, 1f, "Sell", null, e, 0);
                    g += 152;
                    n = add_button(1, 0, 0, null, g, h, Color.LightCoral, 33, 0, 1, 1f, "Leave", null, e, 0);
                }
            }

            /// ARENA shop.....
            else if (npc[i].shop == 4)
            {
                // Derives the arena level from the four party members. max_def is their highest
                // stat_cur[7], and avg_def/avg_ctr average the stat[7] values above 1 on their six
                // equipment slots.
                int avg_def = 0;
                int avg_ctr = 0;
                int max_def = 0;
                
                // z counts empty inventory slots among the 88 (item below 1 or count below 1).
                // Entry is refused when z is 0, because the arena can award items.
                z = 0;
                for (e = 0; e < 88; e++)
                {
                    if (party.inv_item[e] < 1 || party.inv_num[e] < 1) z++;
                }
                set_party(pc[0].loc.x / 32, pc[0].loc.y / 32);
                for (e = 0; e < 4; e++ )
                {
                    if (pc[e].stat_cur[7] > max_def) max_def = pc[e].stat_cur[7];
                    for (i = 0; i < 6; i++)
                    {
                        r = item[pc[e].equip[i]].stat[7];
                        if (r > 1)
                        {
                            avg_def += r;
                            avg_ctr++;
                        }
                    }
                }
                // Example: max_def 30 with equipment values 40 and 50 gives an average of 45, and
                // r = (45 + 30) / 2 = 37. Since 37 > 35, max_def becomes 37 and new_set is set.
                r = ((avg_ctr > 0 ? avg_def / avg_ctr : 0) + max_def) / 2;
                
                int new_set = 0;
                if (r > max_def + 5)
                {
                    max_def = r; new_set = 1;
                }

                //arena level up lock..
                if (arena_fight < 1)
                {
                    arena_rounds = 0;
                    arena_lv = max_def; arena_fight = 0;
                }

                // a is the level that prepare_arena returns for this round, and the prompt shows
                // it.
                a = prepare_arena(max_def, arena_fight);

                string prompt = "";
                if (new_set == 1 && arena_rounds == 0)
                    prompt += "Nice gear for your level.. Let's find a challenge!\n";

                // The displayed round is arena_fight + 1, and every fourth round (arena_fight 3,
                // 7, 11, ...) names a Champion instead of a group.
                if ((arena_fight + 1) % 4 == 0)
                {
                    prompt += "Round " + (arena_fight + 1) + " challengers are ready!\n" +
                              "Excellent! Next up we have a Lv. " + a +" Champion..";
                }
                else
                {
                    prompt += "Round " + (arena_fight + 1) + " challengers are ready!\n" +
                               "Next up we have a group of Lv. " + a+ " monsters..";
                }
                if (arena_rounds > 0)
                    prompt += "\nBattle actions to reach this point: " + arena_rounds;

                // The two refusal messages replace the whole prompt. The level check comes last,
                // so it wins when both apply.
                if (z == 0)
                    prompt = "Sorry, but you need at least one free inventory slot to compete, as you may win items here. "+
                        "Please free up an inventory slot and come back!";
                    

                if (max_def < 20)
                prompt = "Sorry, but at least one member of your party must be Lv. 20 or higher to participate.";
                
                // x and y will hold the prize item and count. read_chance records whether the
                // second roll doubled the prize (1) or removed it (-1).
                int read_chance=0;
                x = y = 0;
                
                //ARENA REWARD...
                if (arena_fight > 0)
                {
                    // The prize is picked by a roll s from 1 to 100, checked against chance3, then
                    // chance2, then chance1, then 100. Every roll therefore lands in one band. A
                    // band set to -1 can never be chosen, so its rolls fall through to the next
                    // band.
                    float chance = 100;
                    float b1, c1, d;
                    
                    float chance1 = 19, chance2 = 6, chance3 = 3;

                    if ((arena_fight + 1) % 4 == 0)
                    {
                        chance1 = 27; chance2 = 7; chance3 = 3;
                    }

                    // The count for each band grows with the round: b1 = arena_fight - 2, c1 = b1
                    // / 3 and d = c1 / 3 as floats. Example: arena_fight 11 gives b1 = 9, c1 = 3
                    // and d = 1.
                    b1 = arena_fight - 2;
                    c1 = b1 / 3;
                    d = c1 / 3;
                    float g1 = 1;
                    if (b1 < 1) chance2 = -1;
                    if (c1 < 1 || max_def < 20) chance1 = -1;
                    if (d < 1 || max_def < 25) chance2 = -1;
                    if (arena_fight < 4 || max_def < 25) g1 = -1;

                    // Example for arena_fight 11 (a Champion round) with max_def at least 25:
                    // chance3 = 3, chance2 = 7 and chance1 = 27. A roll of 5 gives x = 5001 and y
                    // = (int)d = 1. A roll of 50 gives x = 4099 and y = 9.
                    s = random.Next(0, 100) + 1;
                    if (s <= chance3)
                    {
                        s = random.Next(0, 7);
                        if (s == 0) x = 2926;
                        if (s == 1) x = 3102;
                        if (s == 2) x = 1422;
                        if (s == 3) x = 1423;
                        if (s == 4) x = 1424;
                        if (s == 5) x = 1425;
                        if (s == 6) x = 1426;
                        // The count comes from g1. When g1 is -1, y becomes -1, which the clamp
                        // below turns into no prize.
                        y = (int)g1;
                    }
                    else if (s <= chance2)
                    {
                        x = 5001;
                        y = (int)d;
                    }
                    else if (s <= chance1)
                    {
                        x = 5000;
                        y = (int)c1;
                    }
                    else if (s <= chance)
                    {
                        x = 4099;
                        y = (int)b1;
                    }

                    // A second roll of 1 to 100: 1 to 5 doubles the count, 6 to 29 clears the
                    // prize, and 30 or more leaves it unchanged.
                    s = random.Next(0, 100) + 1;
                    if (s <= 5)
                    {
                        y *= 2;
                        read_chance = 1;
                    }
                    else if (s < 30)
                    {
                        x = y = 0;
                        read_chance = -1;
                    }
                }

                // A fractional count truncates to 0 here. Example: arena_fight 3 gives c1 = 1/3,
                // so y = 0. Such a round shows "No prize yet".
                if (y < 1) y = 0;

                arena_fee_item = 4099;
                arena_fee_num = 1;

                // aa is 1 when the entry fee can be paid. The fee is checked only on the first
                // fight; once a run is going, aa is always 1.
                aa = 0;
                if (arena_fight < 1 && arena_fee_item > 0)
                {
                    for (e = 0; e < 88; e++)
                    {
                        if (party.inv_item[e] == arena_fee_item && party.inv_num[e] >= arena_fee_num)
                            aa = 1;
                    }
                }
                else aa = 1;
                

                    p = 17; q = 12;
                    if ((e = add_window(0, 0, 0, 0, "Would you like to participate?", (12 - p / 2), (7 - q / 2),p, q, null,
                        prompt, 0, 0.65f)) > 0)
                {
                    window[e].focus = 1;
                    window[e].done = 1;

                    g = 32; h = 145;

                    // When entry is refused, only Leave is added and the method returns before the
                    // fight buttons are built.
                    if (z == 0 || max_def < 20)
                    {
                        n = add_button(1, 0, 0, null, g, h, Color.LightCoral, 33, 0, 1, 1f, "Leave", null, e, 0);
                        return;
                    }

                    // During a run the window shows the current prize, "Battle!" to continue and
                    // "End" to stop. End passes the prize item x and count y.
                    if (arena_fight > 0)
                    {
                        string nn;
                        if (x > 0 && y > 0)
                        {
                            nn = "Current Prize: ";
                            if (read_chance == 1) nn = "Lucky!! Prize: ";


                            // The prize button shows the item tile at 1.5 scale with the count as
                            // a bottom label. It passes x so the item can be viewed.
                            if ((n = add_button(BTN_ARENA_REWARD, x, 0, null, g, h,
                                Color.White, 36, item[x].tile, 2, 1.5f, y + "  ", nn +
                                item[x].name +" x "+ y + "\n(click the item to view it)", e, 0)) > 0)
                            {
                                button[n].align_label = 8;
                            }
                        }
                        else
                        {
                            nn = "No prize yet, keep trying!";
                            if (read_chance == -1) nn = "Bad Luck! No prize for that round..";


                            if ((n = add_button(0, 0, 0, null, g, h,
                                Color.White, 0, 0, 1, 1f, null, nn, e, 0)) > 0)
                            {
                                button[n].rect.Height = 56;
                                button[n].locked = 1;
                            }
                        }
                         
                        h += 88;
                        if ((n = add_button(BTN_ARENA_BEGIN, 0, 0, null, g, h,
                            Color.LightBlue, 33, 0, 1, 1f, "Battle!", "Risk it all and try for a better prize..",
                            e, 0)) > 0)
                        {
                            g += 160;
                        }
                        g = 32; h += 88;
                        n = add_button(BTN_ARENA_END, x, y, null, g, h,
                            Color.LightCoral, 33, 0, 1, 1f, "End", "End now and take your prize..", e, 0);
                    }

                    else
                    {
                        // Before a run, a locked label shows the fee item and amount above the
                        // Begin button.
                        if ((n = add_button(0, 0, 0, null, g, h,
                            Color.White, 5170,0,1,1f, null,"Entry Fee: "+item[arena_fee_item].name+" ("+arena_fee_num+")", e, 0)) > 0)
                        {
                            button[n].locked = 1;
                        }

                        h += 88;
                        if (aa == 1)
                        {
                            if ((n = add_button(BTN_ARENA_BEGIN, 0, 0, null, g, h,
                                Color.LimeGreen, 33, 0, 1, 1f, "Begin!", "Battle these challengers for a possible reward..",
                                e, 0)) > 0)
                            {
                                g += 160;
                            }
                        }

                        else
                        {
                            // Without the fee, a narrow locked BTN_ARENA_BEGIN button with no
                            // label takes Begin's place and shows the reason instead.
                            if ((n = add_button(BTN_ARENA_BEGIN, 0, 0, null, g, h,
                                Color.LimeGreen, 0, 0, 1, 1f, null,
                                "(you don't have the required entry fee)",
                                e, 0)) > 0)
                            {
                                button[n].rect.Width = 10;
                                button[n].rect.Height = 48;
                                button[n].locked = 1;
                                g += 160;
                            }
                        }

                        g = 32; h += 88;
                        n = add_button(1, 0, 0, null, g, h,
                            Color.LightCoral, 33, 0, 1, 1f, "Leave", null, e, 0);
                    }
                }
            }
            else if (npc[i].shop == 3)
            {
                // Updates the party from pc[0]'s location divided by 32 before building the casino
                // menu.
                set_party(pc[0].loc.x / 32, pc[0].loc.y / 32);

                p = 15; q = 11;
                if ((e = add_window(0, 0, 0, 0, "What would you like to play?", (12 - p / 2), (7 - q / 2),p, q, null,
                    "Please be aware that playing these games will begin a 5 minute save game lock-out timer, "+
                    "which will prevent you from saving your game for the next 5 minutes. "+
                    "Once the 5 minute lock-out timer expires, you may continue to save your game as usual.", 0, 0.65f)) > 0)
                {
                    window[e].focus = 1;
                    window[e].done = 1;

                    g = 32; h = 175;

                    // Both games use BTN_CASINO and are told apart by the value 0 (Slots) or 1
                    // (Blackjack). Leave goes on the next row at x = 32.
                    if ((n = add_button(BTN_CASINO, 0, 0, null, g, h,
                        new Color(231, 221, 208), 33, 0, 1, 1f, "Slots", null, e, 0)) > 0)
                    {
                        g += 160;
                    }
                    n = add_button(BTN_CASINO, 1, 0, null, g, h,
                        new Color(231, 221, 208), 33, 0, 1, 1f, "Blackjack", null, e, 0);
                    g = 32; h += 88;

                    n = add_button(1, 0, 0, null, g, h,
                        Color.LightCoral, 33, 0, 1, 1f, "Leave", null, e, 0);

                }

                }//end~casino shop~


            ///INN..
            else if (npc[i].shop == 2)
            {
                 
                // Updates the party from pc[0]'s location divided by 32 before building the inn
                // menu.
                set_party(pc[0].loc.x / 32, pc[0].loc.y / 32);


                p = 15; q = 7;
                if ((e = add_window(0, 0, 0, 0, "How can I help you?", (12 - p / 2), (7 - q / 2), p, q, null, null, 0, 0.65f)) > 0)
                {
                    window[e].focus = 1;
                    window[e].done = 1;

                    g = 28; h = 64;
                    // Rest shows the NPC's gold value as its price and passes i.
                    n = add_button(BTN_SHOP_HOME+1, i, 0, null, g, h, new Color(231, 221, 208), 
                        33, 0, 1, 1f, "Rest ("+npc[i].gold+"g)", null, e, 0);
                    g+= 152;
                    // While save_countdown is positive, a grey locked notice goes one row below,
                    // in Save's column, instead of the Save button. It shows save_countdown / 30
                    // as the seconds left; for example, 450 shows 15.
                    if (save_countdown > 0)
                    {
                        n = add_button(0, 0, 0, null, g, h+88, new Color(125,125,125,125), 
                            0, 0, 1, 1f, null, "Save option unavailable while waiting for casino lock-out timer expiration."+
                            "\nTry again in: "+(save_countdown/30)+" seconds", e, 0);
                        if (n > 0)
                        {
                            button[n].rect.Width = 1;
                            button[n].rect.Height = 48;
                            button[n].locked = 1;
                        }
                    }
                    else
                        n = add_button(BTN_INN_SAVE, i, 0, null, g, h, new Color(231, 221, 208),
                            33, 0, 1, 1f, "Save Game", null, e, 0);
                    
                    g+= 152;
                    // Manage Party always goes in the third column, 152 pixels after the Save
                    // slot, whether or not Save was drawn.
                    n = add_button(BTN_INN_PARTY, i, 0, null, g, h, new Color(231, 221, 208), 
                        33, 0, 1, 1f, "Manage Party", null, e, 0);

                    g = 32; h += 88;
                    n = add_button(1, 0, 0, null, g, h, Color.LightCoral, 33, 0, 1, 1f, "Leave", null, e, 0);
                }
            }
           
        }

    }
}
