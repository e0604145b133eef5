/*
 * Builds the enemy lineup for an arena battle, draws the zone overview map, repairs story flags
 * and the party inventory, sorts the inventory and opens the tutorial and help windows. All of it
 * works on Game1's shared arrays (mob, mobgroup, effect, npc, party, pc, tile, window) rather than
 * on return values. prepare_arena copies randomly chosen template mobs into fixed mob slots
 * through gen_mob, add_mob_tiles and create_mob_tile, and records those slots in a mob group.
 * draw_map only issues spriteBatch draws and a font measurement, so the caller must already have
 * begun the sprite batch. check_story_items and sort_items rewrite the 88-slot party inventory,
 * the first in place and the second by replacing both arrays.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace db1
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
    //#################################################################################
        //Generate a new mob (done before each battle)
        public int prepare_arena(int a_lv, int a_round)
        {
            // A round of -1 asks for the boss setup. It fills group 166 with enemy slots from
            // 116. Any other round fills group 84 with slots from 111.
            int f1, f2, f3, f4, m, i, x, k, l, n, w, r, s;
            float fm;

            // Round -1 is turned into round 0, so the level formula below adds no round bonus. The
            // boss flag is then forced by the r == 166 test.
            if(a_round == -1)
            {
                r = 166;
                a_round = 0;
                s = 116;
            }
            else
            {
                r = 84;
                s = 111;
            }

            w = 0;
    
            // Apart from the -1 setup, every fourth round counted from zero is a boss round:
            // rounds 3, 7 and 11 satisfy (round + 1) % 4 == 0. The a_round > 0 test only matters
            // for round 0, which fails the modulo test anyway.
            if(r == 166 || ((((a_round + 1) % 4) == 0) && a_round > 0)) //Boss battle?
            {
                w = 1;
            }

            // Enemy level rises by 5% of the arena level per round and is truncated: a_lv 20 in
            // round 3 gives 20 + 3 * 1.0 = 23, and a_lv 9 in round 2 gives (int)(9 + 0.9) = 9.
            // This value is the method's return value, and the boss branch uses it as
            // level_value's second index, so it must stay within that table.
            m = (int)(a_lv + a_round * (a_lv * 0.05f));
            n = 5; //5 normal battle enemies
            x = r;
            mobgroup[x].mob_num = n; //number of mobs

            //Boss battle?
            if(w == 1)
            {
                n = 3; //3 boss enemies
            }

            // All ten group slots are cleared before the n new entries are written, so entries
            // from an earlier, larger setup don't remain in the group.
            for(i = 0; i < 10; i++)
            {
                mobgroup[x].mob_active[i] = 0;
                mobgroup[x].mob_chance[i] = 0;
            }    
    
            for(i = 0; i < n; i++)
            {
                k = -1;
                // Rejection sampling over template indices 0..299. A candidate must be active,
                // have arena == 0, not be one of the four excluded indices, have a name and a
                // type_name longer than one character, and have stat_base[7] between 1 and a_lv +
                // 2. There is no attempt limit, so drawing continues until a template passes.
                while(k == -1)
                {
                    x = random.Next(0, 300);
                    k = -1;
                    if(mob[x].active == 1 && x != 22 && x != 55 && x != 53 && x != 54 && mob[x].arena == 0 && 
                        mob[x].name.Length > 1 && mob[x].type_name.Length > 1 && mob[x].stat_base[7] >= 1 && mob[x].stat_base[7] <= a_lv + 2)
                    {
                        // In a boss fight slot 1 holds the boss, which needs a template with mod
                        // of at least 2.0, except below arena level 12, where any mod passes.
                        // Every other slot needs mod below 2.0.
                        if(w == 1 && i == 1)
                        {
                            if(mob[x].mod >= 2.0f || a_lv < 12)
                            {
                                k = x;
                            }
                        }
                        else if(mob[x].mod < 2.0f)
                        {
                                k = x;
                        }
                    }
                }

                // From here on template k is only read. The generated enemy is written to slot s +
                // i, counting up from 111 for group 84 or from 116 for group 166.
                x = s + i;
        
                //Initialize buff types
                for(l = 0; l < 8; l++)
                {
		            // All eight buff entries are reset to -1 so nothing carries over in this
		            // reused slot. Only the boss branch below fills some of them again.
		            mob[x].buff[l] = -1;
                }

                //Random enemy name
                f3 = random.Next(0, 33);
                // random.Next(0, 33) yields 0..32, one value per branch below. Each branch sets
                // either a prefix or a postfix, never both. Some branches also set fID, which is
                // applied as the proc only in zone 107.
                string @prefix = "";
                string @postfix = "";
                int fID = 0;

                if(f3 == 0){prefix = "Brutal ";fID = 2456;}//id 2456 Ruin
                else if(f3 == 1){prefix = "Lumbering ";fID = DYNAMIC_NPC;}//id 2450 Progenitor
                else if(f3 == 2){prefix = "Toxic ";fID = 2962;}//id 2962 Saga of Life
                else if(f3 == 3){prefix = "Wild ";}
                else if(f3 == 4){prefix = "Feral ";}
                else if(f3 == 5){prefix = "Barbaric ";}
                else if(f3 == 6){prefix = "Vicious ";}
                else if(f3 == 7){prefix = "Deadly ";}
                else if(f3 == 8){prefix = "Menacing ";fID = 423;}//id 423 Eclipse
                else if(f3 == 9){prefix = "Ghastly ";}
                else if(f3 == 10){prefix = "Dreadful ";fID = 423;}//id 423 Eclipse
                else if(f3 == 11){postfix = " of the Depths";}
                else if(f3 == 12){postfix = " of Stone";}
                else if(f3 == 13){postfix = " of Destruction";}
                else if(f3 == 14){postfix = " of Death";}
                else if(f3 == 15){postfix = " of Evil";}
                else if(f3 == 16){postfix = " of Malice";}
                else if(f3 == 17){prefix = "Wicked ";}
                else if(f3 == 18){prefix = "Vile ";fID = 2962;}//id 2962 Saga of Life
                else if(f3 == 19){postfix = " of Malevolence";}
                else if(f3 == 20){prefix = "Malignant ";}
                else if(f3 == 21){prefix = "Rancorous ";}
                else if(f3 == 22){prefix = "Baleful ";fID = 423;}//id 423 Eclipse
                else if(f3 == 23){prefix = "Vengeful ";}
                else if(f3 == 24){prefix = "Vindictive ";}
                else if(f3 == 25){prefix = "Sinister ";fID = 423;}//id 423 Eclipse
                else if(f3 == 26){prefix = "Spiteful ";}
                else if(f3 == 27){prefix = "Malicious ";}
                else if(f3 == 28){prefix = "Pestilent ";fID = 2962;}//id 2962 Saga of Life
                else if(f3 == 29){prefix = "Ruthless ";}
                else if(f3 == 30){prefix = "Virulent ";}
                else if(f3 == 31){prefix = "Cruel ";fID = 2456;}//id 2456 Ruin
                else if(f3 == 32){prefix = "Bloodthirsty ";}

                // For example, f3 = 12 with a template type_name of "Golem" gives "Golem of
                // Stone", and f3 = 5 gives "Barbaric Golem".
                mob[x].name = prefix + mob[k].type_name + postfix;

                if(w == 1 && i == 1) //Boss battle?
                {
                    // gen_mob's fourth argument depends on the setup: 18 + sub_zone and 1500 *
                    // sub_zone for group 166, fixed 5 and 22 otherwise. The slot after the boss is
                    // generated so that its stat_base[9] can be copied onto the boss.
                    if(r == 166)
                    {
                        gen_mob(x, m, mob[k].cls, 18 + sub_zone, 0.0f);
                        gen_mob(x + 1, m, 0, 1500 * sub_zone, 0.0f); //backup mob for steal gold
                    }
                    else
                    {
                        gen_mob(x, m, mob[k].cls, 5, 0.0f);
                        gen_mob(x + 1, m, 0, 22, 0.0f); //backup mob for steal gold
                    }

                    mob[x].stat_base[9] = mob[x + 1].stat_base[9]; //copy gold stolen to boss
                    // If the value copied from the helper mob is negative, it is replaced by
                    // 2000000000, so the boss keeps a positive amount.
                    if(mob[x].stat_base[9] < 0){mob[x].stat_base[9] = 2000000000;}

                    //Set infusion parameters on first two buffs
                    mob[x].proc = -1;
            
                    l = 0;
                    // Buff slots 0, 1 and 2 point at effects 326, 327 and 328 and fire after turns
                    // 20, 20 and 10. The effect entries are global, so each new boss setup
                    // rewrites 326 and 327 for every mob that refers to them.
                    mob[x].buff[l] = 326;
                    mob[x].buff_when[l] = 20; //after turn 20
                    l = 1;
                    mob[x].buff[l] = 327;
                    mob[x].buff_when[l] = 20; //after turn 20
                    l = 2;
                    mob[x].buff[l] = 328;
                    mob[x].buff_when[l] = 10; //after turn 10

                    // Effect 327 is scaled to enemy level m through level_value[2, m, 6]. A coin
                    // flip picks one of two forms. The first has target 2, damage at 20-40% of
                    // that value, and an infusion (326) with hp_high at 2x level_value[2, m, 5].
                    // The second has target 1, damage at 50-80%, and a 3x infusion. A table value
                    // of 1000 gives 200..400 or 500..800.
                    l = 327;
                    effect[l].stat[7] = m;
            
                    if(random.Next(0, 2) == 0)
                    {
                        effect[l].name = "Blast of the " + mob[k].type_name;
                        effect[l].target = 2;
                        effect[l].dmg_low = (int)(level_value[2, effect[l].stat[7], 6] * 0.2f);
                        effect[l].dmg_high = (int)(level_value[2, effect[l].stat[7], 6] * 0.4f);
                        l = 326;
                        effect[l].name = "Infusion of the " + mob[k].type_name;
                        effect[l].stat[7] = m;
                        effect[l].hp_high = (int)(level_value[2, effect[l].stat[7], 5] * 2.0f);
                    }
                    else
                    {
                        effect[l].name = "Strike of the " + mob[k].type_name;
                        effect[l].target = 1;
                        effect[l].dmg_low = (int)(level_value[2, effect[l].stat[7], 6] * 0.5f);
                        effect[l].dmg_high = (int)(level_value[2, effect[l].stat[7], 6] * 0.8f);
                        l = 326;
                        effect[l].name = "Infusion of the " + mob[k].type_name;
                        effect[l].stat[7] = m;
                        effect[l].hp_high = (int)(level_value[2, effect[l].stat[7], 5] * 3.0f);
                    }
                }
                else
                {
                    // Regular enemies pass the template's mod to gen_mob, raised to at least 1.45.
                    // A template mod of 1.2 becomes 1.45, while 1.8 stays 1.8.
                    fm = mob[k].mod;
                    if(fm < 1.45f){fm = 1.45f;}
                    gen_mob(x, m, mob[k].cls, fm, 0.0f);
                }

                // proc is reset for every enemy, including the boss, which was already set above.
                // It then receives fID only in zone 107, and only when the name roll hit a branch
                // that set it.
                mob[x].proc = -1;
                
                if(zone.id == 107 && fID > 0)
                {
                    mob[x].proc = fID;
                }

                //Tile and color handling
                mob[x].width = mob[k].width;
                // Sprite size, clip origin and tile count come straight from the template, so the
                // new enemy draws with the template's frame.
                mob[x].height = mob[k].height;
                mob[x].clip_x = mob[k].clip_x;
                mob[x].clip_y = mob[k].clip_y;

                //Copy tiles and shapes
                mob[x].tiles = mob[k].tiles;

                if(mob[x].tiles > 0)
                {
                    // add_mob_tiles is called with the full tile count before the per-tile
                    // create_mob_tile calls below.
                    add_mob_tiles(x, mob[x].tiles);
            
                    for(f1 = 0; f1 < mob[x].tiles; f1++)
                    {
                        //Random colors
                        Color col = mob[k].tile_col[f1];
                        // A tile tinted pure white keeps its color. Any other tint is replaced by
                        // a random color with each channel in 25..254, because Next's upper bound
                        // is exclusive, so recolored tiles are never close to black.
                        if(col != Color.White)
                        {
                            f2 = col.R;
                            f3 = col.G;
                            f4 = col.B;
                            f2 = random.Next(25, 255);
                            f3 = random.Next(25, 255);
                            f4 = random.Next(25, 255);
                            col = new Color(f2, f3, f4);
                        }

                        create_mob_tile(x, f1, mob[k].tile[f1], col, new Vector2(0.0f, 0.0f));
                        mob[x].tile_loc[f1] = mob[k].tile_loc[f1];
                    }
                }

                mob[x].rise = mob[k].rise;

                // Elemental resistances are copied entry by entry over all ELEMENTS slots, so the
                // recolored enemy keeps the template's resistance profile.
                for(l = 0; l < ELEMENTS; l++)
                {
                    mob[x].elem_resist[l] = mob[k].elem_resist[l];
                }

                // Boss groups use fixed markers: 101 for the boss slot and 102 for the others.
                // Normal groups use the cumulative percentages below instead.
                if(w == 1)
                {
                    //Set manually
                    mobgroup[r].mob_active[i] = x;

                    if(i == 1)
                    {
                        mobgroup[r].mob_chance[i] = 101;
                    }
                    else
                    {
                        mobgroup[r].mob_chance[i] = 102;
                    }
                }
                else
                {
                    mobgroup[r].mob_active[i] = x;
                    // Normal groups get cumulative thresholds. With n = 5, 100 / 5 = 20, so the
                    // slots hold 20, 40, 60, 80 and 100.
                    mobgroup[r].mob_chance[i] = 100 / n * (i + 1);
                }
            }
    
            if(w != 1)
            {
                // The last used slot is set to 100 so the top threshold is exactly 100 whatever
                // the division leaves. With n = 5 it already is.
                mobgroup[r].mob_chance[n - 1] = 100;
            }

            return m;
        }

        //#################################################################################################
	    public void draw_map()
	    {
            // Draws the map screen in one of two modes: a single card image when zone.map_texture
            // is set, or a downscaled tile grid with NPC and player markers. In both modes xx, yy
            // is the map's top-left corner on screen and ratio converts tile units to pixels. The
            // portal pass at the end depends on both values.
            int x, y, xx, yy, i, k, l, W, H, t, ax, ay, cw, ch;
            // The whole body runs inside a try with an empty catch, so any exception, such as an
            // index outside the tile, grid or npc arrays, stops drawing for that call without any
            // message.
            try
            {
                Vector2 size;
                float scale, ratio, ascale, move;
                string s;
        
                Color col;

                //Cards
                if(zone.map_texture > 0)
                {
                    i = zone.map_texture;

                    // The player marker pulses with the frame counter: scale runs from 0.33 at
                    // mode_frame % 10 == 0 up to 0.33 + 9/33, about 0.60, then jumps back.
                    scale = 0.33f + (mode_frame % 10) / 33.0f;

                    x = VIEW_W / 2;
                    y = (VIEW_H / 2) + 16;

                    // The card is fitted to VIEW_H - 64 pixels of height, with its width scaled by
                    // the same ratio, and is placed around a point 16 pixels below the screen
                    // center.
                    H = (VIEW_H - 64);
                    ratio = H / (float)tile[i].rect.Height;
                    W = (int)(ratio * tile[i].rect.Width);
                    xx = x - (W / 2);
                    yy = y - (H / 2);

                    //Background card
                    spriteBatch.Draw(texture[tile[i].texture], new Rectangle(x, y, W, H),
                        new Rectangle?(tile[i].rect), Color.White, 0.0f, 
                        new Vector2(tile[i].cx, tile[i].cy), SpriteEffects.None, 1.0f);
                
                    // The player's position is divided by 32 to get tile units, then multiplied by
                    // ratio to get pixels. For example, fx 640 with ratio 3 gives xx + 60.
                    x = (int)(xx + pc[0].loc.fx / 32.0f * ratio);
                    y = (int)(yy + pc[0].loc.fy / 32.0f * ratio);
    
                    // The body is drawn before the head, so the head appears on top. Both use the
                    // tile three entries after the class's base tile.
                    i = cls[pc[0].cls].tile_body + 3;
                    spriteBatch.Draw(texture[tile[i].texture], new Vector2(x, y),
                        new Rectangle?(tile[i].rect), Color.White, 0.0f, 
                        new Vector2(tile[i].cx, tile[i].cy), scale, SpriteEffects.None, 1.0f);
                
                    i = cls[pc[0].cls].tile_head + 3;
                    spriteBatch.Draw(texture[tile[i].texture], new Vector2(x, y),
                        new Rectangle?(tile[i].rect), Color.White, 0.0f, 
                        new Vector2(tile[i].cx, tile[i].cy), scale, SpriteEffects.None, 1.0f);
                }
                else
                {
                    // Grid maps fit the longer side. Wider zones fill VIEW_W, and all others fill
                    // VIEW_H - 64. For example, a 200x100 zone on an 800-pixel-wide view gets
                    // ratio 4 and height 400.
                    if(zone.w > zone.h)
                    {
                        W = VIEW_W;
                        ratio = W / (float)zone.w;
                        H = (int)(ratio * zone.h);
                    }
                    else
                    {
                        H = VIEW_H - 64;
                        ratio = H / (float)zone.h;
                        W = (int)(ratio * zone.w);
                    }
                    x = VIEW_W / 2;
                    y = (VIEW_H / 2) + 16;
                    xx = x - (W / 2);
                    yy = y - (H / 2);

                    // Tile sprite scale follows ratio: ratio 4 gives 0.75 / 24 * 4 + 0.1 = 0.225.
                    scale = (0.75f / 24.0f) * ratio + 0.1f;
    
                    //Draw map
                    t = cw = ch = 1;
                    // Sampling stride per axis is 1 by default. It becomes 2 when the side exceeds
                    // 150 or ads is 0, and 3 when the side exceeds 250, or exceeds 150 while ads
                    // is 0. For example, ads 0 with width 200 gives cw 3, so only every third
                    // column is drawn.
                    if(zone.w > 150 || ads == 0){cw = 2;}
                    if(zone.h > 150 || ads == 0){ch = 2;}
                    if(zone.w > 250 || (ads == 0 && zone.w > 150)){cw = 3;}
                    if(zone.h > 250 || (ads == 0 && zone.h > 150)){ch = 3;}

                    for(y = 0; y < zone.h; y = y + ch)
                    {
                        for(x = 0; x < zone.w; x = x + cw)
                        {
                            i = grid_tile[x, y];
                            // A base cell with no tile falls back to the zone's bg_tile.
                            if(i < 1){i = zone.bg_tile;}

                            // The environment comes from env_source unless the cell has its own
                            // positive grid_env. Because of the x > 0 and y > 0 tests, row 0 and
                            // column 0 always use env_source.
                            k = zone.env_source;
                            if(x > 0 && x < zone.w && y > 0 && y < zone.h && grid_env[x, y] > 0)
                            {
                                k = grid_env[x, y];
                            }
                            tile_struct tt = tile[i];

                            // Snow and fire move the source rectangle down within TEXTURE_TEXTURES
                            // by 31 * 32 = 992 or 48 * 32 = 1536 pixels. Every other environment
                            // uses offset 0.
                            t = 0;
                            if(k == TEXTURE_ENV_SNOW)
                            {
                                t = 31 * 32;
                            }
                            else if(k == TEXTURE_ENV_FIRE)
                            {
                                t = 48 * 32;
                            }

                            if(i > 0)
                            {
                                ax = (int)(xx + x * ratio);
                                ay = (int)(yy + y * ratio);
                                spriteBatch.Draw(texture[TEXTURE_TEXTURES], new Vector2(ax, ay),
                                    new Rectangle?(new Rectangle(tile[i].rect.X, tile[i].rect.Y + t, tile[i].rect.Width, tile[i].rect.Height)), Color.White, 0.0f, 
                                    new Vector2(tt.cx, tt.cy), scale, SpriteEffects.None, 1.0f);

                            }

                            // The top layer is drawn in the same pass, at the same stride and with
                            // the same environment offset as the base tile.
                            i = grid_top[x, y];
                            if(i > 0)
                            {
                                ax = (int)(xx + x * ratio);
                                ay = (int)(yy + y * ratio);
                                spriteBatch.Draw(texture[TEXTURE_TEXTURES], new Vector2(ax, ay),
                                    new Rectangle?(new Rectangle(tile[i].rect.X, tile[i].rect.Y + t, tile[i].rect.Width, tile[i].rect.Height)), Color.White, 0.0f, 
                                    new Vector2(tile[i].cx, tile[i].cy), scale, SpriteEffects.None, 1.0f);
                            }
                        }
                    }

                    //Draw top (if safe)
                    if(zone.safe == 1)
                    {
                        // In safe zones the top layer is drawn a second time over every cell,
                        // ignoring the stride and the environment offset and using each tile's own
                        // texture. Tiles 4896 and 4531..4536 are drawn at twice the scale.
                        for(y = 0; y < zone.h; y++)
                        {
                            for(x = 0; x < zone.w; x++)
                            {
                                i = grid_top[x, y];
                                if(i > 0)
                                {
                                    ascale = scale;
                                    if(i == 4896 || (i >= 4531 && i <= 4536))
                                    {
                                        ascale = scale * 2.0f;
                                    }

                                    ax = (int)(xx + x * ratio);
                                    ay = (int)(yy + y * ratio);
                                    spriteBatch.Draw(texture[tile[i].texture], new Vector2(ax, ay),
                                        new Rectangle?(tile[i].rect), Color.White, 0.0f, 
                                        new Vector2(tile[i].cx, tile[i].cy), ascale, SpriteEffects.None, 1.0f);
                                }
                            }
                        }
                   }

                   //Draw NPCs
                   scale = 0.75f;
                   // Only NPCs listed in zone_npc that are active, belong to this zone and have a
                   // state other than -1 or -2 are drawn. Of these, only type 3, ids 987..989 and
                   // those with t1 1667 or 1668 get a marker.
                   for(l = 0; l < zone_npcs; l++)
                   {
                        k = zone_npc[l];
                        if(npc[k].active == 1 && npc[k].zone == zone.id && npc[k].state != -2 && npc[k].state != -1)
                        {
                            if(npc[k].type == 3 || k == 987 || k == 988 || k == 989 || npc[k].t1 == 1667 || npc[k].t1 == 1668) //monster/talk
                            {   
                                x = (int)(xx + npc[k].dest.fx / 32.0f * ratio);
                                y = (int)(yy + npc[k].dest.fy / 32.0f * ratio);

                                i = npc[k].t1;

                                //Draw monster
                                if(npc[k].tile_monster > 0)
                                {
                                    Rectangle r;

                                    // Monster ids 130..199 are drawn from TEXTURE_DYNAMIC_MOBS
                                    // using the mob's own clip rectangle. Other ids use the first
                                    // tile of that mob in TEXTURE_MOBS, or tile 5227 when the mob
                                    // has no tiles.
                                    if(npc[k].tile_monster >= 130 && npc[k].tile_monster <= 199)
                                    {
                                        t = TEXTURE_DYNAMIC_MOBS;
                                        r = new Rectangle(mob[npc[k].tile_monster].clip_x, mob[npc[k].tile_monster].clip_y,
                                            mob[npc[k].tile_monster].width, mob[npc[k].tile_monster].height); 
                                    }
                                    else
                                    {
                                        t = TEXTURE_MOBS;
                                        if(mob[npc[k].tile_monster].tiles > 0)
                                        {
                                            r = tile[mob[npc[k].tile_monster].tile[0]].rect;
                                        }
                                        else
                                        {
                                            r = tile[5227].rect; //ghost
                                        }
                                    }

                                    // A black copy one pixel larger on each side (26x26) is drawn
                                    // first, then the white 24x24 copy over it, which gives the
                                    // icon a dark outline.
                                    spriteBatch.Draw(texture[t], new Rectangle(x - 12 - 1, y - 12 - 1, 12 * 2 + 2, 12 * 2 + 2),
                                        new Rectangle?(r), Color.Black);
                                    spriteBatch.Draw(texture[t], new Rectangle(x - 12, y - 12, 12 * 2, 12 * 2),
                                        new Rectangle?(r), Color.White);
                                }
                                else
                                {
                                    // NPCs without a monster tile show their t1 tile at scale
                                    // 0.75.
                                    spriteBatch.Draw(texture[tile[i].texture], new Vector2(x, y),
                                        new Rectangle?(tile[i].rect), Color.White, 0.0f, 
                                        new Vector2(tile[i].cx, tile[i].cy), scale, SpriteEffects.None, 1.0f);
                                }
                            }
                        }
                   }

                   //Player
                   scale = 0.33f + (mode_frame % 10) / 33.0f;
    
                   // The player is drawn last in the grid mode, so it appears above the NPC
                   // markers, using the same pulse and tile-unit conversion as the card mode.
                   x = (int)(xx + pc[0].loc.fx / 32.0f * ratio);
                   y = (int)(yy + pc[0].loc.fy / 32.0f * ratio);
    
                   i = cls[pc[0].cls].tile_body + 3;
                   spriteBatch.Draw(texture[tile[i].texture], new Vector2(x, y),
                        new Rectangle?(tile[i].rect), Color.White, 0.0f, 
                        new Vector2(tile[i].cx, tile[i].cy), scale, SpriteEffects.None, 1.0f);
                
                   i = cls[pc[0].cls].tile_head + 3;
                   spriteBatch.Draw(texture[tile[i].texture], new Vector2(x, y),
                        new Rectangle?(tile[i].rect), Color.White, 0.0f, 
                        new Vector2(tile[i].cx, tile[i].cy), scale, SpriteEffects.None, 1.0f);
                }
    
                //Draw portal text
                if(zone.dynamic != 1)
                {
                    // Portal markers are skipped in dynamic zones. Otherwise every active NPC with
                    // a positive to_zone is considered, whatever its zone or state.
                    for(l = 0; l < zone_npcs; l++)
                    {
                        k = zone_npc[l];
                        if(npc[k].active == 1 && npc[k].to_zone > 0)
                        {
                            x = (int)(xx + npc[k].dest.fx / 32.0f * ratio);
                            y = (int)(yy + npc[k].dest.fy / 32.0f * ratio);
                            if(zoneinfo[npc[k].to_zone].dynamic == 1)
                            {
                                col = new Color(135, 135, 135, 135);
                                i = 1742;
                                move = MathHelper.ToRadians((mode_frame * 3) % 360);
                                scale = 1.0f;
	            
                                s = zoneinfo[npc[k].to_zone].name + "(" + zoneinfo[npc[k].to_zone].level + ")";
                                size = font.MeasureString(s);
                                size = new Vector2(size.X / 2.0f, size.Y / 2.0f);
                                i = 0;
                            }
                            else
                            {
                                // An ordinary portal draws its own t1 tile, untinted and
                                // unrotated, at half scale.
                                col = Color.White;
                                i = npc[k].t1;
                                scale = 0.5f;
                                move = 0.0f;
                            }

                            // Tile 1669, like index 0, results in no draw.
                            if(i == 1669){i = 0;};
                            if(i > 0)
                            {
                                spriteBatch.Draw(texture[tile[i].texture], new Vector2(x, y),
                                    new Rectangle?(tile[i].rect), col, move, 
                                    new Vector2(tile[i].cx, tile[i].cy), scale, SpriteEffects.None, 1.0f);
                            }
                        }
                    }
                }
            }
            catch{}
        }


        /// <summary>
        /// Returns 0 for any buff without reading it.
        /// </summary>
        public int check_sleep(buff_struct b){ return 0; }


        public void check_story_items()
        {
            int i, k, n, j;
            string tt = "";
            int iy = 40;

            //Check for extra enchanted Fists of the Colossus, shackle of damocles
            k = 0;
            // Only the first stack of item 5618, in inventory order, is kept, and later stacks are
            // cleared. k counts every stack found, and the equipment check below continues from
            // that count.
            for(i = 0; i < 88; i++)
            {
                if(party.inv_item[i] == 5618 && party.inv_num[i] > 0)
                {
                    if(k > 0)
                    {
                        party.inv_item[i] = 0;
                        party.inv_num[i] = 0;
                    }
                    k++;
                }
            }

            //Remove three_keys, armlet of plenty, silver ring, flameward amulet
            if(k > 0)
            {
                // If at least one 5618 stack was in the inventory, every slot holding one of four
                // other item ids is emptied. An equipped 5618 alone doesn't trigger this.
                for(i = 0; i < 88; i++)
                {
                    if(party.inv_item[i] == 5296 || party.inv_item[i] == 2925 || party.inv_item[i] == 5060 || party.inv_item[i] == 5532)
                    {
                        party.inv_item[i] = 0;
                        party.inv_num[i] = 0;
                    }
                }
            }

            //Check team, unequip
            for(j = 0; j < PLAYERS; j++)
            {
                // Because k keeps counting from the inventory pass, an equipped 5618 is removed
                // whenever a copy was already found in the inventory or in an earlier member's or
                // slot's equipment. Only the first copy found survives.
                for(i = 0; i < 6; i++)
                {
                    if(pc[j].equip[i] == 5618)
                    {
                        if(k > 0)
                        {
                            pc[j].equip[i] = 0;
                        }
                        k++;
                    }
                }
            }

            //Hide or show Runa the Lost Heir
            if(npc[2444].state == -2)
            {
                // NPCs 2445 and 2446 follow npc 2444: they are set to 0 when 2444 is at -2, and to
                // -2 otherwise. The check runs on every call, so the pair flips back if 2444
                // changes.
                npc[2445].state = 0;
                npc[2446].state = 0;
            }
            else
            {
                npc[2445].state = -2;
                npc[2446].state = -2;
            }

            //Snowfield - Darkness Man
            if(zone.id == 34) //Give Darkness Man
            {
                // This block only runs in zone 34. In any other zone, the states of the three NPCs
                // are left as they are.
                if(npc[1834].state == -2) //Defeated Queenling
                {
                    npc[2002].state = 0;
                    npc[2004].state = 0;
                    npc[1954].state = 0; //Darkness Man and Two thieves are visible
                }
                else
                {
                    npc[2002].state = -2;
                    npc[2004].state = -2;
                    npc[1954].state = -2; //Darkness Man and Two Thieves disappear
                }
            }

            //Psycho - Evil Bird
            if(npc[28].state == -2 && npc[27].state == -2) //Defeated 'Space - Evil Bird' battle
            {
                // When both 28 and 27 are at -2, 28 is reset to 0, and then to -1 if npc 59 is at
                // -1.
                npc[28].state = 0;
                if(npc[59].state == -1)
                {
                    npc[28].state = -1;
                }
            }

            //Psycho - Anubis
            if(npc[194].state == -2 && npc[196].state == -2)
            {
                npc[194].state = 0;
            }
            if(npc[195].state == -2 && npc[197].state == -2)
            {
                npc[195].state = 0;
            }

            //Psycho - Queenling
            if(npc[1125].state == -2 && npc[1126].state == -2)
            {
                npc[1125].state = 0;
            }

            //id 31 Swan Song, hidden blade response
            k = 31;
            // The recovery checks below run after the state resets above and read them. Item 31
            // needs npc 28 at -1, which the previous block may have just set. Items 1428 and 1429
            // need npcs 194 and 195 at 0, which the Anubis blocks may set. Moving these checks
            // earlier would change when the items come back.
            n = 0;
            for(i = 0; i < 88; i++)
            {
                if(party.inv_num[i] > 0 && party.inv_item[i] == k){n = 1;}
            }
            // An item is added back only when none of the 88 slots holds it with a positive count
            // and both NPC states match. Each message is placed 20 pixels lower than the last
            // through iy, starting at 40.
            if(n == 0 && npc[028].state == -1 && npc[59].state == 0)
            {
                add_inv(k, 1);
                tt = item[k].name.ToUpper() + " recovered!";
                float_text(VIEW_W / 2, VIEW_H / 2, tt, Color.Yellow, iy);
                iy += 20;
            }

            //Item and story integrity checks
            //id 1420, Spiritblade response
            k = 1420;
            n = 0;
            for(i = 0; i < 88; i++)
            {
                if(party.inv_num[i] > 0 && party.inv_item[i] == k){n = 1;}
            }
            if(n == 0 && npc[260].state == -1 && npc[221].state == 0)
            {
                add_inv(k, 1);
                tt = item[k].name.ToUpper() + " recovered!";
                float_text(VIEW_W / 2, VIEW_H / 2, tt, Color.Yellow, iy);
                iy += 20;
            }

            //id 1428, Lionslayer response
            k = 1428;
            n = 0;
            for(i = 0; i < 88; i++)
            {
                if(party.inv_num[i] > 0 && party.inv_item[i] == k){n = 1;}
            }
            if(n == 0 && npc[284].state == -1 && npc[194].state == 0)
            {
                add_inv(k, 1);
                tt += item[k].name.ToUpper() + " recovered!";
                float_text(VIEW_W / 2, VIEW_H / 2, tt, Color.Yellow, iy);
                iy += 20;
            }

            //id 1429, Vorpal Blade response
            k = 1429;
            n = 0;
            for(i = 0; i < 88; i++)
            {
                if(party.inv_num[i] > 0 && party.inv_item[i] == k){n = 1;}
            }
            if(n == 0 && npc[309].state == -1 && npc[195].state == 0)
            {
                add_inv(k, 1);
                tt = item[k].name.ToUpper() + " recovered!";
                float_text(VIEW_W / 2, VIEW_H / 2, tt, Color.Yellow, iy);
                iy += 20;
            }

            //id 1442, Anakims band response
            k = 1442;
            n = 0;
            for(i = 0; i < 88; i++)
            {
                if(party.inv_num[i] > 0 && party.inv_item[i] == k){n = 1;}
            }
            if(n == 0 && npc[778].state == -1 && npc[752].state == 0)
            {
                add_inv(k, 1);
                tt = item[k].name.ToUpper() + " recovered!";
                float_text(VIEW_W / 2, VIEW_H / 2, tt, Color.Yellow, iy);
                iy += 20;
            }

            //id 1441, Absolution response
            k = 1441;
            n = 0;
            for(i = 0; i < 88; i++)
            {
                if(party.inv_num[i] > 0 && party.inv_item[i] == k){n = 1;}
            }
            if(n == 0 && npc[1546].state == -1 && npc[1126].state == -2)
            {
                add_inv(k, 1);
                tt = item[k].name.ToUpper() + " recovered!";
                float_text(VIEW_W / 2, VIEW_H / 2, tt, Color.Yellow, iy);
                iy += 20;
            }

            // The header is shown at offset 20, above the first item message, and only when at
            // least one recovery message was built.
            if(tt.Length > 1)
            {
                float_text(VIEW_W / 2, VIEW_H / 2, "Lost Item Recovery Attempt:", Color.Orange, 20);
            }
        }

        public void sort_items()
        {
            //Sorts the inventory
            int i, j, k, n, ph;
            // The sorted result is built in new 88-entry arrays that start at zero, so any slots
            // left unfilled end up empty. The party's arrays are then replaced rather than edited.
            int[] tempitem = new int[88];
            int[] tempnum = new int[88];

            n = 0;
            ph = 0;
    
            // Each pass moves the first remaining item that fits phase ph to position n and starts
            // the scan again. A full scan with no move advances ph. Phase 0 matches nothing and
            // phase 11 takes everything left. The resulting order is rarity 5, three quest ids,
            // torches, potions and elixirs, orbs, seeds, other effect_type 1 items, effect_type
            // -2, craft, equippable, then the rest, each group in its original slot order.
            do
            {
                k = 0;
                for(i = 0; i < 88; i++)
                {
                    // Slots holding an item id with a count of 0 are skipped, so they are dropped
                    // from the result.
                    if(party.inv_item[i] > 0 && party.inv_num[i] > 0)
                    {
                        j = party.inv_item[i];     
                        k = 0;
        
                        if(ph == 1 && item[j].rarity == 5) //super rare items
                        {
                            k = 1;
                        }
                        else if(ph == 2 && (j == 4099 || j == 5000 || j == 5001)) //quest items
                        {
                            k = 1;
                        }
                        else if(ph == 3 && item[j].effect_type == 1 && item[j].name.Contains("Torch")) //adventure items first
                        {
                            k = 1;
                        }
                        else if(ph == 4 && item[j].effect_type == 1 && (item[j].name.Contains("Potion of") || item[j].name.Contains("Elixir"))) //healing items 
                        {
                            k = 1;
                        }
                        else if(ph == 5 && item[j].effect_type == 1 && item[j].name.Contains("Orb of")) //healing orbs
                        {
                            k = 1;
                        }
                        else if(ph == 6 && item[j].effect_type == 1 && item[j].name.Contains("Seed of")) //healing seedss
                        {
                            k = 1;
                        }
                        else if(ph == 7 && item[j].effect_type == 1) //other adventure items
                        {
                            k = 1;
                        }
                        else if(ph == 8 && item[j].effect_type == -2) //power ups
                        {
                            k = 1;
                        }
                        else if(ph == 9 && (item[j].effect > 0 && item[j].slot < 1)) //craft items
                        {
                            // An item with effect above 0 and slot 0 is taken here, so phase 10
                            // never sees it.
                            k = 1;
                        }
                        else if(ph == 10 && item[j].slot >= 0) //equippable items
                        {
                            k = 1;
                        }
                        else if(ph == 11)
                        {
                            k = 1;
                        }

                        if(k == 1)
                        {
                            tempitem[n] = party.inv_item[i];
                            tempnum[n] = party.inv_num[i];
                            party.inv_item[i] = 0;
                            party.inv_num[i] = 0;
                            n++;
                            break;
                        }
                    }
                }
                // k is 0 here only when the scan ended without a move, because a match breaks out
                // with k = 1. An empty inventory passes through all 12 phases and moves nothing.
                if(k == 0){ph++;}
            }while (ph <= 11);

            party.inv_item = tempitem;
            party.inv_num = tempnum;
        }


#region Dialog
	    public void open_tutorial()
        {
            int i, w, h, t, y;
            float scale = 0.6f;
            string s = " ";
            w = 25;
            h = 15;
            // The window is 25 by 15, placed at 12 - 25/2 = 0 and 7 - 15/2 = 0 in add_window's
            // units. It is set up only when add_window returns an index above 0.
            if((i = add_window(4, 0, 0, 0, "Welcome to Dragon's Blade! How to Play:", 12 - w / 2, 7 - h / 2, w, h, s, null, 0, scale)) > 0)
            {
                window[i].chars = window[i].info[0].Length;
                window[i].focus = 1;
                window[i].done = 1;
                window[i].opening = 0;
                t = 5611;
                // Tile 5611 is centered by subtracting its cx from half the view width. The button
                // is placed at y 38, belongs to window i and is locked right after it is created.
                y = add_button(0, 0, 0, null, VIEW_W / 2 - tile[t].cx, 38, Color.White, t, 0, 1, 1.0f, null, null, i, 0);
                button[y].locked = 1;
            }
        }

        public void open_help(int help_type)
        {
            //Close other help dialog windows
            for(int n = 0; n < windows; n++)
            {
                // Every active window of type 4 is closed first, including a tutorial window,
                // which uses the same type, so only one such window stays open.
                if(window[n].type == 4 && window[n].active == 1){close_window(n);}
            }

            int i, w, h, x, y;
            float scale;
            string info = "\n\n\n";
            scale = 0.6f;

            //Help
            if(help_type == 1)
            {
                info += "CONTROLS\n\n";
                info += "Choose a D-pad or point-and-click control style from the options menu.\n\n";
                info += "Click on a character box at the top of the screen to open their stats, spells, and equipment. Click the chest icon in the upper right to open your inventory.\n\n";
                info += "During battle, you may click an enemy directly before choosing an action to automatically attack that enemy. You may also tap the screen to speed up actions.";
            }
            else if(help_type == 2)
            {
                info += "CREDITS\n\n";
                info += "Game Design, Art and Programming:\nNathan Cyritec (dev@studio.example)\n\nPorted from Windows Phone 7 (XNA) using MonoGame";
            }
            else if(help_type == 4)
            {
                info += "SAVING YOUR GAME\n\n";
                info += "Save your game at any Inn. If you are in a hurry you may temporarily save your game and immediately exit by pressing the Back button to open the game menu and then selecting the Save State option.";
            }
            else if(help_type == 5)
            {
                // The update log reuses update_text and shrinks the text scale to 0.55, compared
                // with 0.6 for the other topics.
                info += update_text;
                scale = 0.55f;
            }
            else if(help_type == 6)
            {
                info += "ABOUT\n\n";
                info += "Hello, and thanks for playing! I'm the sole developer and I'll give you a little history...\n\n";
                info += "Dragon's Blade was originally developed as a hobby using XNA and released for Windows Phone 7 " +
                    "in 2011, garnering nearly 2 million downloads on the Windows Phone platform alone. It has only recently been " +
                    "brought to other platforms (including this one) using MonoGame.\n\n";
                info += "The sequel, Dragon's Blade II, was released for Windows Phone in 2014, for Windows PCs in 2016, " +
                    "and will be released on XboxOne in 2017 -- and remains very popular today. Find it in the Windows Store!\n\n";
                info += "Happy adventuring!\n- Nathan Cyritec";
            }
            else
            {
                // Any other help_type, including 0 and 3, shows the topic prompt. The extra line
                // is added only when PAID_VERSION is not 1.
                info += "Select a Help topic above..\n\nIMPORTANT:\nPress the Back button while playing to open the options and help menu.";

                if(PAID_VERSION != 1)
                {
                    info += "\n\n- You can remove of the ads and enjoy a larger playing area by purchasing the paid version from the marketplace.";
                }
            }

            w = 25;
            h = 15;
            // The window uses the same 25 by 15 geometry as the tutorial and is configured only
            // when add_window returns an index above 0.
            if((i = add_window(4, 0, 0, 0, "Help & About", 12 - w / 2, 7 - h / 2, w, h, info, null, 0, scale)) > 0)
            {
                window[i].chars = window[i].info[0].Length;
                window[i].focus = 1;
                window[i].done = 1;
                window[i].opening = 0;
                x = 4;
                y = 32;
                // Five topic buttons sit 160 pixels apart from x 4 at y 32: 4, 164, 324, 484 and
                // 644. Each passes its topic number (2, 1, 4, 5, 6) as the second argument,
                // matching the help_type values tested above, along with the owning window index
                // i.
                add_button(6, 2, 0, null, x, y, Color.Yellow, 33, 0, 1, 1.0f, "Credits", null, i, 0);
                x += 160;
                add_button(6, 1, 0, null, x, y, Color.Yellow, 33, 0, 1, 1.0f, "Controls", null, i, 0);
                x += 160;
                add_button(6, 4, 0, null, x, y, Color.Yellow, 33, 0, 1, 1.0f, "Saving", null, i, 0);
                x += 160;
                add_button(6, 5, 0, null, x, y, Color.Yellow, 33, 0, 1, 1.0f, "Update Log", null, i, 0);
                x += 160;
                add_button(6, 6, 0, null, x, y, Color.Yellow, 33, 0, 1, 1.0f, "About", null, i, 0);
            }
        }
#endregion

    }
}
