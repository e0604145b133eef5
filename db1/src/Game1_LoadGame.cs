/*
 * Builds and restores game state for the Game1 class: it places chest npcs, turns ranges of
 * effects into tome items, fills shop inventories, sets npc appearance tiles, starts a fresh
 * party, and reads a saved slot and the global settings from isolated storage. Every file is read
 * or written as a flat run of 4-byte integers through BitConverter, and each open reassigns the
 * shared fstream field. load_game reads a slot's npc, party and per-pc files in a fixed order and
 * checks stored values against sums of what it read. save_settings writes the same ten integers,
 * in the same order, that load_settings reads back.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using Android.OS;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input.Touch;

namespace db1
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {


        /// <summary>
        /// Shared generator; reset_game uses it for a coin flip that picks the class of the second
        /// party member.
        /// </summary>
        Random random = new Random();




        



        /// <summary>
        /// Places a chest-like npc. Passing i == -1 takes the first free entry (zone &lt; 1) in the
        /// range [500, 750), which is 500 to 749. Returns the index it used, or
        /// the caller's value when i &lt; 1 or no entry is free. In that case nothing is written.
        /// </summary>
        public int npc_chest(int i, int z, int x, int y, int item_id, int gold, int n_type)
        {
            int y2;
            int x2 = i;

            if (i == -1)
            {
                // The scan stops at the first entry whose zone is below 1. If no entry qualifies,
                // i stays -1 and the i < 1 check below returns -1 without writing anything.
                for (y2 = 500; y2 < 750; y2++)
                {
                    if (npc[y2].zone < 1)
                    {
                        i = y2;
                        break;
                    }
                }
            }

            x2 = i;
            
            // This check also refuses index 0 when it is passed in directly, not only a failed
            // search.
            if (i < 1)
            {
                return x2;
            }
            npc[i].zone = z;
            npc[i].way[0].x = x;
            npc[i].way[0].y = y;
            npc[i].way[0].r = -1;
            npc[i].type = n_type;
            npc[i].gold = gold;
            // Fresh 88-slot arrays replace any inventory the entry had, so the chest ends up
            // holding exactly one unit of item_id in slot 0.
            npc[i].inv_item = new int[88];
            npc[i].inv_num = new int[88];
            y2 = 0;
            npc[i].inv_item[y2] = item_id;
            npc[i].inv_num[y2] = 1;

            // Values above 20 are used directly as t1 and the type is forced to 1; 4540 further
            // clears solid and sets type 5. Types 2 and 5 to 20 fall through every branch and keep
            // whatever t1 and t2 the entry already had.
            if (n_type > 20)
            {
                npc[i].t1 = n_type;
                npc[i].t2 = 0;
                npc[i].type = 1;

                if (n_type == 4540)
                {
                    npc[i].solid = 0;
                    npc[i].type = 5;
                }
            }
            else if (n_type == 4)
            {
                npc[i].t1 = 1656;
                npc[i].t2 = 1657;
            }
            else if (n_type == 3)
            {
                npc[i].t1 = 1654;
                npc[i].t2 = 1655;
            }
            else if (n_type == 1)
            {
                npc[i].dir = 2;
                // Tiles vary with the chosen index. For example, i = 503 gives t1 = 4512 + 503 % 4
                // = 4515 and t2 = 4517 + (251 % 5) = 4518.
                npc[i].t1 = 4512 + i % 4;
                npc[i].t2 = 4517 + (i / 2) % 5;
            }

            
            return x2;
        }

        /// <summary>
        /// Writes consecutive item slots from i_start, one slot per effect in [eff_start, eff_end]
        /// whose mp_cost is positive. Effects without an mp cost are skipped and use no slot, so
        /// the number of items written can be smaller than the size of the range.
        /// </summary>
        public void create_tomes(int i_start, int eff_start, int eff_end, int cl, int rarity)
        {
            int i;
            int e;

            float d = 2f;

            i = i_start;
            for (e = eff_start; e <= eff_end; e++)
            {
                // Only these effects make an item, and i moves forward only inside this block,
                // which keeps the written items contiguous.
                if (effect[e].mp_cost > 0)
                {
                    item[i].tile = 139;
                    item[i].effect = e;

                    // Classes other than 5, 1 and 4 get no name, and their tile stays
                    // 139.
                    if (cl == 5)
                    {
                        item[i].name = "Tome: " + effect[e].name;

                        item[i].tile = 5337;
                        // " III" must be tested first, because any name that contains " III" also
                        // contains " II".
                        if (item[i].name.Contains(" III"))
                        {
                            item[i].tile = 5345;
                        }
                        else if (item[i].name.Contains(" II"))
                        {
                            item[i].tile = 5342;
                        }
                    }
                    else if (cl == 1)
                    {
                        item[i].name = "Creed: " + effect[e].name;
                        item[i].tile = 5336;
                        if (item[i].name.Contains(" III"))
                        {
                            item[i].tile = 5344;
                        }
                        else if (item[i].name.Contains(" II"))
                        {
                            item[i].tile = 5341;
                        }
                    }
                    else if (cl == 4)
                    {
                        item[i].name = "Writ: " + effect[e].name;
                        item[i].tile = 5335;
                        if (item[i].name.Contains(" III"))
                        {
                            item[i].tile = 5343;
                        }
                        else if (item[i].name.Contains(" II"))
                        {
                            item[i].tile = 5340;
                        }
                    }
                    // effect_type -2 and the cls flag set below are the fields npc_stock filters
                    // on for shop types 4 to 7.
                    item[i].effect_type = -2;
                    item[i].stat[7] = effect[e].stat[7];

                    // rarity is fixed for the whole call, so d is the same for every item: 2 for
                    // rarity 0, 1.5 for rarity 1, 1 for rarity 2, and any other rarity keeps the
                    // starting 2.
                    if (rarity == 0) d = 2f;
                    if (rarity == 1) d = 1.5f;
                    if (rarity == 2) d = 1f;

                    // stat[7] indexes gold_per_lv. For example, gold_per_lv entry 100 with rarity
                    // 1 gives (int)(100 * 0.3 / 1.5) + 2 = 22.
                    item[i].value = (int)(gold_per_lv[item[i].stat[7]] * .3 / d) + 2;
                    item[i].cls[cl] = 1;
                    item[i].rarity = rarity;

                    // Items with stat[7] from 71 to 110 get a gem cost instead of a gold price:
                    // all three costs are cleared, value becomes 0, and the branches below choose
                    // one cost.
                    if (item[i].stat[7] >= 71 && item[i].stat[7] <= 110)
                    {
                        item[i].gem_cost_1 = 0;
                        item[i].gem_cost_2 = 0;
                        item[i].gem_cost_3 = 0;

                        // Branch order matters. 87–90 and 97–100 set gem_cost_3 (88 gives 3 + 2*2
                        // = 7, 99 gives 9). 101–110 sets gem_cost_2 to 10. The remaining 81–86 and
                        // 91–96 use gem_cost_2 = 9 + (s - 71) * 3, so 85 gives 51. Finally 71–80
                        // uses gem_cost_1 = 30 + (s - 71) * 10, so 75 gives 70.
                        if (item[i].stat[7] >= 87 && item[i].stat[7] <= 90)
                        {
                            item[i].gem_cost_3 = 3 + (item[i].stat[7] - 86) * 2;
                        }
                        else if (item[i].stat[7] >= 97 && item[i].stat[7] <= 100)
                        {
                            item[i].gem_cost_3 = 3 + (item[i].stat[7] - 96) * 2;
                        }
                        else if (item[i].stat[7] >= 101 && item[i].stat[7] <= 110)
                        {
                            item[i].gem_cost_2 = 10;
                        }
                        else if (item[i].stat[7] >= 81)
                        {
                            item[i].gem_cost_2 = 9 + (item[i].stat[7] - 71) * 3;
                        }
                        else
                        {
                            item[i].gem_cost_1 = 30 + (item[i].stat[7] - 71) * 10;
                        }

                        item[i].value = 0;

                        // Only " II" names without " III" in the 81–100 band are marked unique.
                        if (item[i].stat[7] >= 81 && item[i].stat[7] <= 100 && !item[i].name.Contains(" III") && item[i].name.Contains(" II"))
                        {
                            item[i].unique = 1;
                        }

                    }

                    // This runs after the band logic and overrides it, including above 110. Only
                    // gem_cost_3 remains, equal to stat[7] - 70, so 95 gives 25.
                    if (effect[e].rez > 1 && effect[e].stat[7] > 70)
                    {
                        item[i].gem_cost_3 = effect[e].stat[7] - 70;
                        item[i].gem_cost_2 = 0;
                        item[i].gem_cost_1 = 0;
                        item[i].value = 0;
                    }

                    i++;

                }

            }
        }

        /// <summary>
        /// Turns npc i into a shop with fresh 88-slot inventories and returns how many slots were
        /// filled. Any shop_type not handled below returns 0 and leaves the inventory empty.
        /// </summary>
        public int npc_stock(int i, int shop_type, int lvmin, int lvmax)
        {
            npc[i].shop = 1;
            npc[i].inv_item = new int[88];
            npc[i].inv_num = new int[88];

            int j;

            int e;

            int k;
            int l = 0;

            // Type 3 gets a fixed list: the same three leading entries, then one tier chosen by
            // the first lvmax bound it meets (5, 10, 20, 30, 50, 60). Above 60 it depends on the
            // npc's zone, and zones other than 44 and 47 get only the three leading entries. lvmin
            // is not used in this branch.
            if (shop_type == 3)
            {

                e = 0;
                npc[i].inv_item[e] = 1406;
                npc[i].inv_num[e] = 1;
                e++;
                npc[i].inv_item[e] = 27;
                npc[i].inv_num[e] = 1;
                e++;
                npc[i].inv_item[e] = 28;
                npc[i].inv_num[e] = 1;
                e++;

                if (lvmax <= 5)
                {
                    npc[i].inv_item[e] = 1400;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 274;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 273;
                    npc[i].inv_num[e] = 1;
                    e++;

                    npc[i].inv_item[e] = 1;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 2;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 3;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 7;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 32;
                    npc[i].inv_num[e] = 1;
                    e++;
                }
                else if (lvmax <= 10)
                {
                    npc[i].inv_item[e] = 1401;
                    npc[i].inv_num[e] = 1;
                    e++;

                    npc[i].inv_item[e] = 274;
                    npc[i].inv_num[e] = 1;
                    e++;

                    npc[i].inv_item[e] = 273;
                    npc[i].inv_num[e] = 1;
                    e++;

                    npc[i].inv_item[e] = 275;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 276;
                    npc[i].inv_num[e] = 1;
                    e++;

                    npc[i].inv_item[e] = 1;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 2;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 3;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 7;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 4;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 5;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 6;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 8;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 32;
                    npc[i].inv_num[e] = 1;
                    e++;
                }
                else if (lvmax <= 20)
                {
                    npc[i].inv_item[e] = 1415;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 275;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 276;
                    npc[i].inv_num[e] = 1;
                    e++;

                    npc[i].inv_item[e] = 122;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 1416;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 1417;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 1418;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 1419;
                    npc[i].inv_num[e] = 1;
                    e++;
                }
                else if (lvmax <= 30)
                {
                    npc[i].inv_item[e] = 2910;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 275;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 276;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 277;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 278;
                    npc[i].inv_num[e] = 1;
                    e++;

                    npc[i].inv_item[e] = 122;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 1432;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 1433;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 1434;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 1435;
                    npc[i].inv_num[e] = 1;
                    e++;
                }
                else if (lvmax <= 50)
                {
                    npc[i].inv_item[e] = 3106;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 281;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 282;
                    npc[i].inv_num[e] = 1;
                    e++;

                    npc[i].inv_item[e] = 122;
                    npc[i].inv_num[e] = 1;
                    e++;

                }
                else if (lvmax <= 60)
                {
                    npc[i].inv_item[e] = 3107;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 283;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 284;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 122;
                    npc[i].inv_num[e] = 1;
                    e++;
                }
                else if (npc[i].zone == 44)
                {
                    npc[i].inv_item[e] = 5587;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 5570;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 5571;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 122;
                    npc[i].inv_num[e] = 1;
                    e++;
                }
                else if (npc[i].zone == 47)
                {
                    npc[i].inv_item[e] = 5588;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 5572;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 5573;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 5570;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 5571;
                    npc[i].inv_num[e] = 1;
                    e++;
                    npc[i].inv_item[e] = 122;
                    npc[i].inv_num[e] = 1;
                    e++;
                }


            }
            else
            {
                
                e = 0;
                // Levels form the outer loop and items the inner loop, so stock is ordered by
                // stat[7] first and item index second. An item whose stat[7] lies in [lvmin,
                // lvmax] is listed once, at its own level.
                for (k = lvmin; k <= lvmax; k++)
                {
                    for (j = 0; j < items; j++)
                    {
                        // l = 0 means no match. Item index 0 therefore can never be stocked, even
                        // when it matches.
                        l = 0;
                        if (shop_type == 1)
                        {
                            // Types 1, 2 and 8 accept an item whose name contains "Gladiator " or
                            // "Barbaric ", or whose rarity is 0 or 1. They differ only by slot: 0
                            // for type 1, 1–3 for type 2, and 0–3 for type 8.
                            if ((item[j].name.Contains("Gladiator ") || item[j].name.Contains("Barbaric ") || item[j].rarity == 0 || item[j].rarity == 1) && item[j].stat[7] == k && item[j].slot == 0)
                            {
                                l = j;
                            }

                        }
                        else if (shop_type == 2)
                        {
                            if ((item[j].name.Contains("Gladiator ") || item[j].name.Contains("Barbaric ") || item[j].rarity == 0 || item[j].rarity == 1) && item[j].stat[7] == k && (item[j].slot == 1 || item[j].slot == 2 || item[j].slot == 3))
                            {
                                l = j;
                            }
                        }
                        else if (shop_type == 8)
                        {
                            if ((item[j].name.Contains("Gladiator ") || item[j].name.Contains("Barbaric ") || item[j].rarity == 0 || item[j].rarity == 1) && item[j].stat[7] == k && (item[j].slot == 0 || item[j].slot == 1 || item[j].slot == 2 || item[j].slot == 3))
                            {
                                l = j;
                            }
                        }
                        else if (shop_type == 4)
                        {                            
                            // Types 4, 5 and 6 take tome-style items (effect_type -2, rarity 0 or
                            // below, nonzero effect) whose cls flag 5, 1 or 4 is set, matching the
                            // flags create_tomes writes. Type 7 drops the class test.
                            if (item[j].stat[7] == k && item[j].rarity <= 0 && item[j].effect > 0 && item[j].effect_type == -2 && item[j].cls[5] == 1)
                            {
                                l = j;
                            }

                        }
                        else if (shop_type == 5)
                        {

                            if (item[j].stat[7] == k && item[j].rarity <= 0 && item[j].effect > 0 && item[j].effect_type == -2 && item[j].cls[1] == 1)
                            {
                                l = j;
                            }

                        }
                        else if (shop_type == 6)
                        {

                            if (item[j].stat[7] == k && item[j].rarity <= 0 && item[j].effect > 0 && item[j].effect_type == -2 && item[j].cls[4] == 1)
                            {
                                l = j;
                            }

                        }
                        else if (shop_type == 7)
                        {

                            if (item[j].stat[7] == k && item[j].rarity <= 0 && item[j].effect > 0 && item[j].effect_type == -2)
                            {
                                l = j;
                            }

                        }

                        // give item
                        if (l > 0)
                        {
                            npc[i].inv_item[e] = l;
                            npc[i].inv_num[e] = 1;
                            e++;
                        }

                        // 88 is the size of the inventory arrays. Both loops stop once it is
                        // reached, so later levels and items are silently left out.
                        if (e >= 88)
                        {
                            break;
                        }
                    }
                    if (e >= 88)
                    {
                        break;
                    }
                }
            }

            return e;
        }

        /// <summary>
        /// Puts npc i in zone z, sets its first waypoint, and sets its dialogue, then derives its
        /// body and head tiles through npc_tiles.
        /// </summary>
        public void set_npc(int i, int z, int x, int y, int r, string dialogue, int male, int body, int head)
        {
            npc[i].zone = z;
            npc[i].way[0].x = x;
            npc[i].way[0].y = y;
            npc[i].way[0].r = r;
            npc[i].dialogue = dialogue;


            npc_tiles(i, male, body, head);
        }

        /// <summary>
        /// body and head are 1-based, and -1 selects the default tile. Because of the decrement, a
        /// value of 0 also becomes -1 and gives the default. An odd male selects the male tile
        /// sets; even and negative odd values select the female sets.
        /// </summary>
        public void npc_tiles(int i, int male, int body, int head)
        {
            if (body != -1)
            {
                body--;
            }
            if (head != -1)
            {
                head--;
            }
            if (male % 2 == 1)
            {
                if (body == -1)
                {
                    npc[i].t1 = TS_NPC_BODY_M;
                }
                else
                {
                    // Male bodies wrap every 14. For example, body 3 becomes 2, giving
                    // TS_NPC_BODY_M + (2 % 14 + 1) * 10 = TS_NPC_BODY_M + 30.
                    npc[i].t1 = TS_NPC_BODY_M + ((body % 14) + 1) * 10;
                }

                if (head == -1)
                {
                     npc[i].t2 = 300;
                }
                else
                {
                    // Male heads wrap every 8 above the base of 300, so head 9 becomes 8 and gives
                    // 300 + 10.
                    npc[i].t2 = 300 + ((head % 8) + 1) * 10;
                }
            }
            else
            {
                if (body == -1)
                {
                    npc[i].t1 = TS_NPC_BODY_F;
                }
                else
                {
                    // Female bodies wrap every 11 instead of 14.
                    npc[i].t1 = TS_NPC_BODY_F + ((body % 11) + 1) * 10;
                }

                if (head == -1)
                {
                    // A default female head is treated as index 0, so it still gets TS_NPC_HEAD_F
                    // + 10 and never the bare base tile. Female heads wrap every 5.
                    head = 0;
                }
                npc[i].t2 = TS_NPC_HEAD_F + ((head % 5) + 1) * 10;
            }

        }













        /// <summary>
        /// Starts a new game: the party is placed at zone 6, position 5,5, pc and party are
        /// rebuilt, the first four characters get fixed classes, and npcs, zones and dynamic
        /// content are reloaded. pc[0] through pc[3] are indexed directly, so PLAYERS must be at
        /// least 4.
        /// </summary>
        public void reset_game()
        {
            
            hold_zone = 6;
            hold_zone_x = 5;
            hold_zone_y = 5;

            fight_count = 0;
            tip_text = "";

            wr_gold = 0;
            wr_exp = 0; 
            // New arrays replace all earlier character and party data, inventories included.
            pc = new pc_struct[PLAYERS];
            party = new party_struct();
            party.inv_item = new int[88];
            party.inv_num = new int[88];

            // Every slot gets a default name and a class 0 reset, but only the first four become
            // active.
            for (int i = 0 ; i < PLAYERS; i++)
            {
                pc[i].name = "Player " + (i + 1);
                pc[i].cls = 0;                
                reset_char(i, 1);
                pc[i].active = 0;
                pc[i].buff_refresh = new int[8];
                if (i < 4)
                {
                    pc[i].active = 1;
                }
            }

            trigger = new trigger_struct();
            torch_dur = 0;
            safe_steps = 0;
            new_game = 0;
            zone.id = 0;
            next_floor = sub_zone = 0;

            pc[0].cls = 0;
            pc[1].cls = 2;



            // pc[1] is class 2 or class 3 with equal odds.
            if (random.Next(0, 2) == 0)
            {
                pc[1].cls = 3;
            }
            pc[2].cls = 4;
            pc[3].cls = 5;

            // reset_char runs a second time for the four active characters so that their state is
            // rebuilt for the classes just assigned. Without this pass they would keep the class 0
            // reset.
            for (int i = 0; i < 4; i++)
            {
                reset_char(i, 1);

            }

            // These three run last, after the party exists.
            load_npcs();
            load_zones();
            load_dynamic_content();

        }

        /// <summary>
        /// Returns 0 on success and 1 on any rejection. Fields already read before a rejection stay
        /// overwritten, so a failed load can leave npc, party and pc partly replaced.
        /// </summary>
        public int load_game(int slot)
        {

            int fail = 0;
            int g = 0;
            int h = 0;
            int v = 0;

            int r = 0;
            int clk;
            int i, j, d;
            string hashable;
            byte[] readValue;
            wr_gold = wr_exp = 0;
            loaded_sf_ver = clk = 0;

            if (slot <= MAX_SLOTS)
            {
                // The slot label shows "(empty)" until the first character's file loads with
                // active == 1.
                slot_text[slot] = "(empty)";
            }
            readValue = new byte[4];

            timestamp = "";
            
            // OpenOrCreate opens a missing file as an empty one, so an absent slot reads nothing
            // and is rejected below. Each open also replaces the shared fstream field.
            using (var reader = fstream = file.OpenFile("timestamp_" + slot + ".dat", FileMode.OpenOrCreate))
            {
                if (fstream != null)
                {
                    // The timestamp file holds a length followed by one integer per character. An
                    // empty file gives d = 0 and an empty timestamp.
                    d = 0;
                    if (fstream.Read(readValue, 0, 4) > 0)
                    {
                        d = BitConverter.ToInt32(readValue, 0);

                    }
                    for (i = 0; i < d; i++)
                    {
                        if (fstream.Read(readValue, 0, 4) > 0)
                        {
                            timestamp += ((char)BitConverter.ToInt32(readValue, 0)).ToString();

                        }
                    }
                }

            }

            // settings

            using (var reader = fstream = file.OpenFile("test_slot_" + slot + "_settings.dat", FileMode.OpenOrCreate))
            {
                // The three values are read into i and not kept; i is reused as a loop index
                // below.
                if (fstream != null)
                {
                    if (fstream.Read(readValue, 0, 4) > 0)
                    {
                        i = BitConverter.ToInt32(readValue, 0);

                    }
                    if (fstream.Read(readValue, 0, 4) > 0)
                    {
                        i = BitConverter.ToInt32(readValue, 0);

                    }
                    if (fstream.Read(readValue, 0, 4) > 0)
                    {
                        i = BitConverter.ToInt32(readValue, 0);

                    }
                }

            }


            using (var reader = fstream = file.OpenFile("test_slot_" + slot + "_npc.dat", FileMode.OpenOrCreate))
            {
                if (fstream != null)
                {
                    // The npc file holds (index, state) pairs. The loop ends when an index of 0 is
                    // read or a read fails, because i is reset to 0 before each pair.
                    do
                    {
                        i = 0;

                        if (fstream.Read(readValue, 0, 4) > 0)
                        {
                            i = BitConverter.ToInt32(readValue, 0);

                            if (fstream.Read(readValue, 0, 4) > 0)
                            {
                                npc[i].state = BitConverter.ToInt32(readValue, 0);

                            }

                        }


                    } while (i > 0);

                }
                else
                {
                    return 1;
                }


            }
            


            // hashable and r collect the loaded values; me stays -1 unless the party file supplies
            // it, and -1 turns off the per-character checks further down.
            hashable = "";
            int me = -1;
            using (var reader = fstream = file.OpenFile("test_slot_" + slot + "_party.dat", FileMode.OpenOrCreate))
            {
                // Party layout: zone g, x h, y v, gold, 88 (item, count) pairs, loaded_sf_ver,
                // clock, a divisor and a check value.
                if (fstream != null)
                {
                    if (fstream.Read(readValue, 0, 4) > 0)
                    {
                        g = BitConverter.ToInt32(readValue, 0);

                    }

                    if (fstream.Read(readValue, 0, 4) > 0)
                    {
                        h = BitConverter.ToInt32(readValue, 0);

                    }
                    if (fstream.Read(readValue, 0, 4) > 0)
                    {
                        v = BitConverter.ToInt32(readValue, 0);

                    }

                    if (fstream.Read(readValue, 0, 4) > 0)
                    {
                        party.gold = BitConverter.ToInt32(readValue, 0);

                    }
                    hashable += "" + h + v + party.gold + g;
                    for (i = 0; i < 88; i++)
                    {
                        if (fstream.Read(readValue, 0, 4) > 0)
                        {
                            party.inv_item[i] = BitConverter.ToInt32(readValue, 0);

                        }
                        if (fstream.Read(readValue, 0, 4) > 0)
                        {
                            party.inv_num[i] = BitConverter.ToInt32(readValue, 0);

                        }
                        hashable += "" + party.inv_item[i] + party.inv_num[i];

                    }
                    if (fstream.Read(readValue, 0, 4) > 0)
                    {
                        loaded_sf_ver = BitConverter.ToInt32(readValue, 0);

                    }

                    if (fstream.Read(readValue, 0, 4) > 0)
                    {
                        clk = BitConverter.ToInt32(readValue, 0);

                    }

                    if (fstream.Read(readValue, 0, 4) > 0)
                    {
                        me = BitConverter.ToInt32(readValue, 0);
                        // The divisor is stored as three times its value. For example, a stored 30
                        // gives me = 10, and gold 25 then needs a stored check of (25 * 3) % 10 =
                        // 5, or the load is rejected.
                        if (me > 0)
                        {
                            me = me / 3;
                            i = (party.gold * 3) % me;

                            if (fstream.Read(readValue, 0, 4) > 0)
                            { 
                                if (BitConverter.ToInt32(readValue, 0) != i)
                                {
                                    return 1;
                                }

                            }

                        }                    

                    }                

                }
                else
                {
                    return 1;
                }
            }

            r = 0;

            for (j = 0; j < PLAYERS; j++)
            {
                // OpenOrCreate turns a missing file into an empty one, so its first read fails and
                // the load returns 1. A file must exist for every index below PLAYERS.
                using (var reader = fstream = file.OpenFile("test_slot_" + slot + "_pc_" + j + ".dat", FileMode.OpenOrCreate))
                {
                    if (fstream != null)
                    {
                        pc[j].buff_refresh = new int[8];
                        if (fstream.Read(readValue, 0, 4) > 0)
                        {
                            pc[j].active = BitConverter.ToInt32(readValue, 0);
                            hashable += "" + pc[j].active;

                        }
                        else
                        {
                            return 1;
                        }
                        // The name is stored as a length followed by one integer per character,
                        // the same layout as the timestamp.
                        d = 0;
                        pc[j].name = "";
                        if (fstream.Read(readValue, 0, 4) > 0)
                        {
                            d = BitConverter.ToInt32(readValue, 0);

                        }
                        for (i = 0; i < d; i++)
                        {
                            if (fstream.Read(readValue, 0, 4) > 0)
                            {
                                pc[j].name += ((char)BitConverter.ToInt32(readValue, 0)).ToString();

                            }
                        }

                        if (fstream.Read(readValue, 0, 4) > 0)
                        {
                            pc[j].cls = BitConverter.ToInt32(readValue, 0);

                        }
                        hashable += "" + pc[j].cls;
                        for (i = 0; i < 6; i++)
                        {
                            if (fstream.Read(readValue, 0, 4) > 0)
                            {
                                pc[j].equip[i] = BitConverter.ToInt32(readValue, 0);

                            }
                            hashable += "" + pc[j].equip[i];
                        }
                        for (i = 0; i < 12; i++)
                        {
                            if (fstream.Read(readValue, 0, 4) > 0)
                            {
                                pc[j].stat_cur[i] = BitConverter.ToInt32(readValue, 0);

                            }
                            if (fstream.Read(readValue, 0, 4) > 0)
                            {
                                pc[j].stat_base[i] = BitConverter.ToInt32(readValue, 0);

                            }
                            hashable += "" + pc[j].stat_cur[i] + pc[j].stat_base[i];
                            // r is a running total over all characters read so far: stat_base +
                            // stat_cur + i for each of the 12 stats.
                            r += pc[j].stat_base[i] + pc[j].stat_cur[i] + i;
                            
                        }
                        for (i = 0; i < 8; i++)
                        {
                            if (fstream.Read(readValue, 0, 4) > 0)
                            {
                                pc[j].spell[i] = BitConverter.ToInt32(readValue, 0);

                            }
                            if (fstream.Read(readValue, 0, 4) > 0)
                            {
                                pc[j].spell_book[i] = BitConverter.ToInt32(readValue, 0);

                            }
                            hashable += "" + pc[j].spell[i];
                        }
                        for (i = 0; i < 8; i++)
                        {
                            if (fstream.Read(readValue, 0, 4) > 0)
                            {
                                pc[j].buff[i].counters = BitConverter.ToInt32(readValue, 0);

                            }
                            if (fstream.Read(readValue, 0, 4) > 0)
                            {
                                pc[j].buff[i].dur = BitConverter.ToInt32(readValue, 0);

                            }
                            if (fstream.Read(readValue, 0, 4) > 0)
                            {
                                pc[j].buff[i].effect = BitConverter.ToInt32(readValue, 0);

                            }
                            if (fstream.Read(readValue, 0, 4) > 0)
                            {
                                pc[j].buff[i].source = BitConverter.ToInt32(readValue, 0);

                            }
                            if (fstream.Read(readValue, 0, 4) > 0)
                            {
                                d = BitConverter.ToInt32(readValue, 0);

                            }
                            // Buff modifiers are stored as hundredths, so a stored 150 becomes
                            // 1.5.
                            pc[j].buff[i].spell_mod = d / 100f;
                            hashable += "" + pc[j].buff[i].dur;

                        }

                        if (j == 0 && slot <= MAX_SLOTS && pc[j].active == 1)
                        {
                            // The label takes the name, timestamp, stat_cur[7] and class name from
                            // the first character, plus the name of zone g.
                            slot_text[slot] = pc[j].name + ", " + timestamp + "\nLv. " + pc[j].stat_cur[7] + " " + cls[pc[j].cls].name + "\n" + zone_name(g);
                        }


                        // Each character file ends with (r * 3) % me, computed from the running
                        // total, so the check on file j covers characters 0 through j. For
                        // example, r = 100 and me = 10 need a stored 0.
                        if (me != -1 && fstream.Read(readValue, 0, 4) > 0)
                        {
                            if (BitConverter.ToInt32(readValue, 0) != ((r * 3) % me))
                            {
                                return 1;
                            }
                        }

                    }
                }


           
            }

            i = hashable.GetHashCode();

            if (admin > 0)
            {

                add_inv(2910, 5);
                add_inv(1415, 5);
            }

            // A zone of 0 or less means there is no usable save. Otherwise the party is placed in
            // zone g at h and v divided by 32, so h = 160 gives x 5.
            if (g > 0)
            {
                clock = clk;
                zone.id = 0;
                hold_zone = g;
                hold_zone_x = h / 32;
                hold_zone_y = v / 32;
            }
            else
            {
                return 1;
            }

            return fail;
        }

        /// <summary>
        /// Reads update.dat and then settings.dat. Any value whose read fails keeps the field's
        /// current value, except updated, which is first reset to 0.
        /// </summary>
        public void load_settings()
        {
            byte[] readValue;

            readValue = new byte[4];
            updated = 0;

            using (var reader = fstream = file.OpenFile("update.dat", FileMode.OpenOrCreate))
            {
                // updated is a single integer; a missing or empty file leaves it at 0.
                if (fstream != null && fstream.Read(readValue, 0, 4) > 0)
                {
                    updated = BitConverter.ToInt32(readValue, 0);

                }

            }
            using (var reader = fstream = file.OpenFile("settings.dat", FileMode.OpenOrCreate))
            {

                if (fstream != null)
                {
                    // The order here must match save_settings exactly, because the fields are
                    // identified only by their position in the file.
                    if (fstream.Read(readValue, 0, 4) > 0)
                    {
                        sound_off = BitConverter.ToInt32(readValue, 0);

                    }

                    if (fstream.Read(readValue, 0, 4) > 0)
                    {
                        music_off = BitConverter.ToInt32(readValue, 0);

                    }

                    if (fstream.Read(readValue, 0, 4) > 0)
                    {
                        controls = BitConverter.ToInt32(readValue, 0);
                    }

                    if (fstream.Read(readValue, 0, 4) > 0)
                    {
                        fast_battle = BitConverter.ToInt32(readValue, 0);
                    }

                    if (fstream.Read(readValue, 0, 4) > 0)
                    {
                        backup_save = BitConverter.ToInt32(readValue, 0);
                    }

                    if (fstream.Read(readValue, 0, 4) > 0)
                    {
                        autorefresh = BitConverter.ToInt32(readValue, 0);
                    }

                    if (fstream.Read(readValue, 0, 4) > 0)
                    {
                        show_dmg = BitConverter.ToInt32(readValue, 0);
                    }

                    if (fstream.Read(readValue, 0, 4) > 0)
                    {
                        sf_version = BitConverter.ToInt32(readValue, 0);
                    }

                    if (fstream.Read(readValue, 0, 4) > 0)
                    {
                        use_3d = BitConverter.ToInt32(readValue, 0);
                    }

                    if (fstream.Read(readValue, 0, 4) > 0)
                    {
                        allow_3d = BitConverter.ToInt32(readValue, 0);
                    }

                    // This runs after all ten reads, so it sees the music_off value just loaded.
                    if (music_off == 1)
                    {
                        start_music(null);
                    }


                }

 
            }
        }

        /// <summary>
        /// Overwrites settings.dat with ten 4-byte integers (40 bytes) in the order load_settings
        /// expects. Both sides use BitConverter on the same device, so they share byte order.
        /// </summary>
        public void save_settings()
        {
            byte[] p;

            using (var writer = fstream = file.CreateFile("settings.dat"))
            {
                if (fstream != null)
                {
                    p = BitConverter.GetBytes(sound_off);
                    fstream.Write(p, 0, p.Length);

                    p = BitConverter.GetBytes(music_off);
                    fstream.Write(p, 0, p.Length);

                    p = BitConverter.GetBytes(controls);
                    fstream.Write(p, 0, p.Length);

                    p = BitConverter.GetBytes(fast_battle);
                    fstream.Write(p, 0, p.Length);

                    p = BitConverter.GetBytes(backup_save);
                    fstream.Write(p, 0, p.Length);

                    p = BitConverter.GetBytes(autorefresh);
                    fstream.Write(p, 0, p.Length);

                    p = BitConverter.GetBytes(show_dmg);
                    fstream.Write(p, 0, p.Length);

                    p = BitConverter.GetBytes(sf_version);
                    fstream.Write(p, 0, p.Length);

                    p = BitConverter.GetBytes(use_3d);
                    fstream.Write(p, 0, p.Length);

                    p = BitConverter.GetBytes(allow_3d);
                    fstream.Write(p, 0, p.Length);

                }

            }
        }
    }

}
