/*
 * Builds a random zone out of a grid of 20-by-20 tile blocks, then places its fixed npcs, a boss
 * mob, chests and a cleared patch. auto_zone chooses a block for every cell in two checkerboard
 * passes so that openings on shared sides agree. It then copies each chosen block's tiles out of
 * the current grid into a larger grid, which replaces it. free_space is called for npcs 987 to 993
 * in turn and keeps each new spot away from npcs already active, so the order of placement decides
 * which spacing rules apply. The boss stats and the damage of effect 67 scale with the zone level.
 */
using System;
using Android.App;
using Android.Content.PM;
using Microsoft.Xna.Framework;

namespace db1
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Fills gen with the block layout, rebuilds grid and the other tile grids at z_width*20 by
        /// z_height*20, and sets up npcs 987 to 993 and mob 22. Source tiles are read from grid at
        /// each block's x and y, so grid must still hold those block tiles when this is called.
        /// </summary>
        public void auto_zone(int z_lv, int z_width, int z_height)
        {
            int width, height;
            int v, cur, done, e, r, side_count, pick_next;
            int n;
            float m;

            // The copied tiles go here rather than into grid because the copy still reads the old
            // grid; grid_tmp becomes grid once every block is copied.
            int[,] grid_tmp;

            gen = new gen_struct();
            gen.dblock = new int[z_width, z_height];

            grid_tmp = new int[z_width * 20, z_height * 20];

            gen.width = z_width;
            gen.height = z_height;
            gen.level = z_lv;

            for (height = 0; height < z_height; height++)
            {
                for (width = 0; width < z_width; width++)
                {
                    // Both passes below overwrite every cell, and pass 1 reads only cells already
                    // set in pass 0, so this start value is never read as a neighbour.
                    gen.dblock[width, height] = 10;
                }

            }

            zone.map = 0;
            // Pass 0 picks openings for cells where width and height have the same parity, and
            // pass 1 fills the rest, whose four neighbours were all set in pass 0. Example: on row
            // 1, cur starts at 1 in pass 0, so columns 1, 3 and 5 are chosen there.
            for (v = 0; v < 2; v++)
            {
                if (v == 0)
                {
                    cur = 0;
                }
                else
                {
                    cur = 1;
                }
                for (height = 0; height < z_height; height++)
                {
                    for (width = cur; width < z_width; width += 2)
                    {
                        if (v == 0)
                        {
                            // Bit 0x1 opens toward width - 1, 0x2 toward height - 1, 0x4 toward
                            // width + 1 and 0x8 toward height + 1. A side is only drawn when that
                            // neighbour exists, so no opening ever points off the map, and each
                            // retry redraws all sides.
                            done = 0;
                            while (done == 0)
                            {
                                done = 0;
                                side_count = 0;
                                if (height > 0)
                                {
                                    if (random.Next(0, 2) == 0)
                                    {
                                        side_count++;
                                        done |= 0x2;
                                    }
                                }
                                if (width > 0)
                                {
                                    if (random.Next(0, 2) == 0)
                                    {
                                        side_count++;
                                        done |= 0x1;
                                    }
                                }
                                if (width < z_width - 1)
                                {
                                    if (random.Next(0, 2) == 0)
                                    {
                                        side_count++;
                                        done |= 0x4;
                                    }
                                }
                                if (height < z_height - 1)
                                {
                                    if (random.Next(0, 2) == 0)
                                    {
                                        side_count++;
                                        done |= 0x8;
                                    }
                                }
                                // Corners must open both of their two possible sides, about one
                                // try in four. Other edge cells have three possible sides and must
                                // open all three. Interior cells need three or four.
                                if ((width == 0 && height == (z_height - 1)) || (width == (z_width - 1) && height == 0) || (width == 0 && height == 0) || (width == (z_width - 1) && height == (z_height - 1)))
                                {
                                    if (side_count <= 1)
                                    {
                                        done = 0;
                                    }
                                }
                                else
                                {
                                    if (side_count < 3)
                                    {
                                        done = 0;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Pass 1 opens a side exactly when the neighbour there opens back
                            // toward this cell. For example, a neighbour at height - 1 with 0x8
                            // set gives this cell 0x2. No minimum count applies here.
                            done = 0;
                            if (height > 0)
                            {
                                if ((dblock[gen.dblock[width, height - 1]].pass & 0x8) == 0x8)
                                {
                                    done |= 0x2;
                                }
                            }
                            if (height < z_height - 1)
                            {
                                if ((dblock[gen.dblock[width, height + 1]].pass & 0x2) == 0x2)
                                {
                                    done |= 0x8;
                                }
                            }
                            if (width > 0)
                            {
                                if ((dblock[gen.dblock[width - 1, height]].pass & 0x4) == 0x4)
                                {
                                    done |= 0x1;
                                }
                            }
                            if (width < z_width - 1)
                            {
                                if ((dblock[gen.dblock[width + 1, height]].pass & 0x1) == 0x1)
                                {
                                    done |= 0x4;
                                }
                            }
                        }
                        // Draws block indices 0 to 99 until one has exactly the wanted pass mask
                        // and is active; if no such block exists, this loop never ends.
                        do
                        {
                            pick_next = random.Next(0, 100);
                        } while (dblock[pick_next].pass != done || dblock[pick_next].active <= 0);

                        gen.dblock[width, height] = pick_next;
                    }

                    // Shifts the starting column by one on each row, which produces the
                    // checkerboard split between the two passes.
                    cur++;
                    if (cur > 1)
                    {
                        cur = 0;
                    }
                }
            }

            // Cell (e, r) takes the 20-by-20 patch at its block's x and y in the old grid; for
            // example, cell (2, 1) fills columns 40 to 59 and rows 20 to 39.
            for (r = 0; r < z_height; r++)
            {
                for (e = 0; e < z_width; e++)
                {
                    v = gen.dblock[e, r];
                    for (height = 0; height < 20; height++)
                    {
                        for (width = 0; width < 20; width++)
                        {
                            grid_tmp[e * 20 + width, r * 20 + height] = grid[dblock[v].x + width, dblock[v].y + height];
                        }
                    }

                }

            }

            zone.w = z_width * 20;
            zone.h = z_height * 20;

            // The other tile grids become new zeroed arrays of the new size, while grid's new
            // array is replaced at once by grid_tmp.
            grid = new int[zone.w, zone.h];
            grid_top = new int[zone.w, zone.h];
            grid_pass = new int[zone.w, zone.h];
            grid_tile = new int[zone.w, zone.h];
            grid_env = new int[zone.w, zone.h];
            grid_light = new int[zone.w, zone.h];
            grid = grid_tmp;

            // Deactivating 988 to 998 first stops free_space from keeping distance from their old
            // positions.
            for (n = 988; n < 999; n++)
            {
                npc[n].active = 0;
            }

            n = 987;
            npc[n].state = 0;

            // Npc 988 is placed first and the party is set on its tile. Being active from here on,
            // it forces every later free_space pick to be at least 22 tiles from it on one axis or
            // the other.
            n = 988;
            free_space(n);
            npc[n].state = 0;
            npc[n].state_dur = 60;
            npc[n].active = 1;
            npc[n].loc.speed = 1.0f;
            npc[n].solid = 0;
            set_npc(n, npc[n].way[0].x, npc[n].way[0].y);
            set_party(npc[n].way[0].x, npc[n].way[0].y);
            
            // Npc 989 gets the five-tile edge margin in free_space, and the 7-by-7 patch cleared
            // at the end is centred on its tile.
            n = 989;
            free_space(n);
            npc[n].state = 0;
            npc[n].state_dur = 60;
            npc[n].active = 1;
            npc[n].loc.speed = 1.0f;
            set_npc(n, npc[n].way[0].x, npc[n].way[0].y);

            // m goes to gen_mob for mob 22, and e multiplies its stat_base[9]. Levels above 100
            // keep m = 2.5 and e = 5. Example: level 70 gives m = 5.0 and multiplies stat_base[9]
            // by 8.
            m = 2.5f;
            e = 5;
            if (z_lv <= 2)
            {
                m = 3.0f;
            }
            else if (z_lv <= 3)
            {
                m = 3.0f;
            }
            else if (z_lv <= 5)
            {
                m = 3.1f;
            }
            else if (z_lv <= 7)
            {
                m = 3.2f;
            }
            else if (z_lv <= 9)
            {
                m = 3.3f;
            }
            else if (z_lv <= 11)
            {
                m = 3.4f;
            }
            else if (z_lv <= 65)
            {
                m = 3.7f;
            }
            else if (z_lv <= 80)
            {
                m = 5.0f;
                e = 8;
            }
            else if (z_lv <= 90)
            {
                m = 8.0f;
                e = 10;
            }
            else if (z_lv <= 100)
            {
                m = 11.0f;
                e = 14;
            }

            gen_mob(22, z_lv + 1, 3, m, 0.0f);
            mob[22].stat_base[9] *= e;

            // Here n is still 989, so admin level 3 moves it to the tile next to 988 along width.
            if (admin == 3)
            {
                npc[n].way[0].x = npc[988].way[0].x + 1;
                npc[n].way[0].y = npc[988].way[0].y;
                set_npc(n, npc[n].way[0].x, npc[n].way[0].y);
            }

            // Zone levels of 2 or less get proc 0 instead of 67.
            mob[22].proc = 67;
            if (z_lv <= 2)
            {
                mob[22].proc = 0;
            }

            // Damage is level_value[2, z_lv, 6] times a pair of fractions that rise in three level
            // bands, truncated to int. For example, a value of 400 at level 5 gives 60 to 100. The
            // table must have an entry at index z_lv.
            v = 67;
            effect[v].name = "Guardian's Wrath";
            effect[v].stat[7] = z_lv;

            if (z_lv < 10)
            {
                effect[v].dmg_low = (int)(level_value[2, effect[v].stat[7], 6] * 0.15f);
                effect[v].dmg_high = (int)(level_value[2, effect[v].stat[7], 6] * 0.25f);
            }
            else if (z_lv < 35)
            {
                effect[v].dmg_low = (int)(level_value[2, effect[v].stat[7], 6] * 0.20f);
                effect[v].dmg_high = (int)(level_value[2, effect[v].stat[7], 6] * 0.35f);
            }
            else
            {
                effect[v].dmg_low = (int)(level_value[2, effect[v].stat[7], 6] * 0.25f);
                effect[v].dmg_high = (int)(level_value[2, effect[v].stat[7], 6] * 0.45f);
            }

            // Mob 22's first drop slot is item 9999 at chance 100.
            mob[22].drop[0] = 9999;
            mob[22].drop_chance[0] = 100;

            // Npc 987 is placed after 989 is active, so the 22-tile spacing from 989 in free_space
            // applies to it alone.
            n = 987;

            free_space(n);
            set_npc(n, npc[n].way[0].x, npc[n].way[0].y);

            e = z_lv;
            gen_group(100, e);

            // Two to four chests, one fewer when the zone is under 60 tiles wide (z_width of 2 or
            // less), so they use npcs 990 to 993 at most.
            e = 2 + random.Next(0, 3);
            if (zone.w < 60)
            {
                e--;
            }

            if (e > 9)
            {
                e = 9;
            }
            for (v = 0; v < e; v++)
            {
                n = 990 + v;

                free_space(n);
                // r carries a gold amount and side_count an item choice into npc_chest; each
                // starts at 0 for every chest.
                r = 0;
                side_count = 0;
                // From level 80 up, a 2 in 100 roll tries choose_item with 6, and any zero result
                // falls back to 2.
                if (gen.level >= 80)
                {
                    if (random.Next(0, 100) < 2)
                    {
                        side_count = choose_item(gen.level, 6, ITEM_ANY);
                    }
                    if (side_count == 0)
                    {
                        side_count = choose_item(gen.level, 2, ITEM_ANY);
                    }
                }
                else if (v == 0 && (random.Next(0, 100) + 1 < 33 && gen.level < 25))
                {
                    r = (int)(gold_per_lv[gen.level] / 4f);

                    if (r < 10)
                    {
                        r = 10;
                    }
                }
                else
                {
                    // Otherwise the second argument is -1 about 33% of the time, 1 about 44% and 0
                    // about 22%. Any result below 1 is retried once with -1.
                    if (random.Next(0, 100) < 33)
                    {
                        side_count = choose_item(gen.level, -1, ITEM_ANY);
                    }
                    else if (random.Next(0, 100) < 66)
                    {
                        side_count = choose_item(gen.level, 1, ITEM_ANY);
                    }
                    else
                    {
                        side_count = choose_item(gen.level, 0, ITEM_ANY);
                    }
                    if (side_count < 1)
                    {
                        side_count = choose_item(gen.level, -1, ITEM_ANY);
                    }
                }
                // Any admin level replaces the chosen item with 0x1001 for every chest, gold chest
                // included.
                if (admin > 0)
                {
                    side_count = 0x1001;
                }
                npc_chest(n, zone.id, npc[n].way[0].x, npc[n].way[0].y, side_count, r, 3);
                npc[n].state = 0;
                npc[n].active = 1;
                npc[n].state_dur = 60;
                npc[n].active = 1;
                npc[n].loc.speed = 1.0f;
                set_npc(n, npc[n].way[0].x, npc[n].way[0].y);
            }

            e = 0;
            
            // Sets a 7-by-7 square centred on npc 989 to tile 57, skipping tiles outside the zone.
            for (r = -3; r <= 3; r++)
            {
                for (height = -3; height <= 3; height++)
                {
                    cur = (npc[989].way[0].x + height);
                    done = (npc[989].way[0].y + r);
                    if (cur >= 0 && cur < zone.w && done >= 0 && done < zone.h)
                    {
                        grid[cur, done] = 57;
                    }
                }
            }
            // A single pass turns a zero tile into 57 when at least three of its four neighbours
            // are 57. Border rows and columns are skipped, so neighbour reads stay in range.
            // Because the scan goes row by row, left to right, a tile changed earlier counts for
            // the tiles to its right and below it. Example: a zero tile with 57 to its left, right
            // and at done - 1 becomes 57.
            done = 1;
            while (done < zone.h - 1)
            {
                cur = 1;
                while (cur < zone.w - 1)
                {
                    if (grid[cur, done] == 0)
                    {
                        e = 0;
                        if (grid[(cur - 1), done] == 57)
                        {
                            e++;
                        }
                        if (grid[(cur + 1), done] == 57)
                        {
                            e++;
                        }
                        if (grid[cur, done - 1] == 57)
                        {
                            e++;
                        }
                        if (grid[cur, done + 1] == 57)
                        {
                            e++;
                        }
                        if (e >= 3)
                        {
                            grid[cur, done] = 57;
                        }
                    }
                    cur++;
                }
                done++;
            }
        }

        /// <summary>
        /// Draws random tiles until one fits, then stores it in npc n's way[0]. A tile fits when it
        /// is nonzero, at least three of its four neighbours are nonzero, and no active npc of the
        /// current zone is within range on both axes. If no tile ever fits, the loop never ends.
        /// </summary>
        public void free_space(int n)
        {
            int nx, done
                , r, c;

            nx = done = 0;
            do
            {
                nx = random.Next(0, zone.w);
                done = random.Next(0, zone.h);

                c = 0;
                // Only the exit (989) must keep five tiles from the edges. Other npcs may pick
                // tiles near the edges, but never on the border rows and columns, so the
                // neighbour reads stay in range.
                if ((nx > 5 && nx < zone.w - 5 && done > 5 && done < zone.h - 5) || n != 989)
                {
                    if (nx > 0 && nx < zone.w - 1 && done > 0 && done < zone.h - 1 && grid[nx, done] != 0)
                    {
                        if (grid[nx - 1, done] != 0)
                        {
                            c++;
                        }
                        if (grid[nx + 1, done] != 0)
                        {
                            c++;
                        }
                        if (grid[nx, done - 1] != 0)
                        {
                            c++;
                        }
                        if (grid[nx, done + 1] != 0)
                        {
                            c++;
                        }
                        if (c >= 3)
                        {
                            // A candidate is rejected only when both distances are under range, so
                            // the test is a square. Example: an npc at (30, 30) and a candidate at
                            // (45, 35) pass with range 10 because 15 is not under 10, but fail
                            // with range 22.
                            for (r = 0; r < npcs; r++)
                            {
                                if (npc[r].active == 1 && npc[r].zone == zone.id)
                                {
                                    int x, y, range;

                                    x = npc[r].way[0].x;
                                    y = npc[r].way[0].y;
                                    range = 10;
                                    if (r == 988)
                                    {
                                        range = 22;
                                    }
                                    if (r == 989 && n == 987)
                                    {
                                        range = 22;
                                    }
                                    if (Math.Abs(x - nx) < range && Math.Abs(y - done) < range)
                                    {
                                        c = 0;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // In zones narrower than 80 tiles, npc 988 is rejected when it is more than 20
                    // tiles in from all four edges, so it ends up within 20 tiles of some edge.
                    if (n == 988 && zone.w < 80 && done > 20 && done < zone.h - 20 && nx > 20 && nx < zone.w - 20)
                    {
                        c = 0;
                    }

                }
            } while (c < 3);
            npc[n].way[0].x = nx;
            npc[n].way[0].y = done;
        }
    }
}
