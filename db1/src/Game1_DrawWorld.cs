/*
 * Renders one frame of the world for Game1 and holds a few gameplay helpers beside it. draw_world
 * paints in layers: an optional slow-scrolling backdrop, the visible ground grid (the zone's
 * background tile beneath any non-full tile, then the cell's own tile), the NPCs in the current
 * zone, the party or a single spinning flyer, and finally the top layer from grid_top. All layers
 * share block_size, camera.loc and the sub-block offsets ox/oy computed once near the start, and
 * every layer takes its tint from dim_tile. update_dynamic_npcs runs a countdown that shows and
 * hides a robber NPC in the fixed slot 2149, placing it with find_point. The rest are small
 * helpers: mob group creation for a zone, an autosave prompt, crit chance and a window focus
 * check.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace db1
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Draws straight into spriteBatch, so a Begin must already be open. Many integer locals
        /// are reused with different meanings in different passes (i is a cell counter in the
        /// ground pass but a tile index for NPCs; n is a block count, then an NPC index, then a
        /// party slot).
        /// </summary>
        public void draw_world()
        {
            int x, y, px, py, i, ti, n, r, z, sx, sy, p, scale, w, h, dx;
            float s, d, f;
            Color colour;
            Rectangle brect;

            // Tiles one 960-pixel backdrop tile in a 2x2 block that scrolls at half the camera
            // speed. The modulo keeps the offset within one tile width, so the four copies always
            // cover the view. Example: camera.loc.x = 2500 gives px = -(1250 % 960) = -290, so
            // columns are drawn at -340 and 620.
            if (zone.slow_bg > 0)
            {
                z = zone.slow_bg;
                sx = 960;
                sy = 960;
                x = y = r = 0;
                px = py = 0;
                px = -(camera.loc.x / 2) % sx;
                py = -(camera.loc.y / 2) % sy;
                spriteBatch.Draw(texture[tile[z].texture], new Rectangle(px - 50, py - 50, sx, sy), new Rectangle?(tile[z].rect), colour = new Color(255, 255, 255), 0, new Vector2(0f, 0f), SpriteEffects.None, 1);
                spriteBatch.Draw(texture[tile[z].texture], new Rectangle(px - 50, py - 50 + sy, sx, sy), new Rectangle?(tile[z].rect), colour = new Color(255, 255, 255), 0, new Vector2(0f, 0f), SpriteEffects.None, 1);
                spriteBatch.Draw(texture[tile[z].texture], new Rectangle(px - 50 + sx, py - 50, sx, sy), new Rectangle?(tile[z].rect), colour = new Color(255, 255, 255), 0, new Vector2(0f, 0f), SpriteEffects.None, 1);
                spriteBatch.Draw(texture[tile[z].texture], new Rectangle(px - 50 + sx, py - 50 + sy, sx, sy), new Rectangle?(tile[z].rect), colour = new Color(255, 255, 255), 0, new Vector2(0f, 0f), SpriteEffects.None, 1);
            }

            sx = VIEW_W;
            sy = VIEW_H;
            // The visible area is 26 by 16 blocks, stored in pixels as camera.loc.w and
            // camera.loc.h.
            w = 26;
            n = 16;
            camera.loc.w = w * block_size;
            camera.loc.h = n * block_size;

            // if the blocks size get too small, just draw a larger equivalent area
            if (target_block_size < 32)
            {
                camera.loc.w = 52 * block_size;
                camera.loc.h = 32 * block_size;
            }

            // cx, cy is the world pixel at the top-left of the drawn area, centred on camera.loc.x
            // and camera.loc.y.
            int cx = camera.loc.x - (camera.loc.w / 2);
            int cy = camera.loc.y - (camera.loc.h / 2);

            // ox and oy are the camera's offset inside its current block. Subtracting them from
            // every screen position lets the grid scroll smoothly instead of jumping a whole block
            // at a time.
            int ox = camera.loc.x % block_size;
            int oy = camera.loc.y % block_size;
            i = 0;
            px = py = 0;
            // Both loops start one block before the area and end one block past it, so partly
            // visible cells at every edge still get drawn. i counts every cell visited, including
            // culled ones, and drives the spiral effect below.
            for (r = -block_size; r < camera.loc.h + (block_size); r += block_size)
            {
                for (x = -block_size; x < camera.loc.w + (block_size); x += block_size)
                {
                    // Converts the cell's world pixel into grid indices. Cells outside the zone
                    // keep ti = 0 and draw only the background tile.
                    px = (cx + x) / (block_size);
                    py = (cy + r) / (block_size);
                    ti = 0;
                    if (px >= 0 && px < zone.w && py >= 0 && py < zone.h && grid_tile[px, py] > 0)
                    {
                        ti = grid_tile[px, py];
                    }
                    // The zone's env_source is the default environment. A positive grid_env value
                    // overrides it, but only for px and py greater than zero, so row 0 and column
                    // 0 always use the zone default.
                    p = zone.env_source;

                    if (px > 0 && px < zone.w && py > 0 && py < zone.h && grid_env[px, py] > 0)
                    {
                        p = grid_env[px, py];
                    }

                    // sxx and syy shift the source rectangle to the matching environment copy
                    // inside the same texture. sxx is added to the Y coordinate and syy to X.
                    // Example: snow reads the tile 32*31 = 992 pixels lower in the sheet.
                    int sxx = 0;
                    int syy = 0;
                    if (p == TEXTURE_ENV_SNOW)
                    {
                        sxx = 32 * 31;
                    } else if (p == TEXTURE_ENV_FIRE)
                    {
                        sxx = 32 * 48;
                    } else if(p == TEXTURE_ENV_HALL)
                    {
                        sxx = 32 * 54;
                    } else if(p == TEXTURE_ENV_OBSIDIA)
                    {
                        sxx = 32 * 42;
                        syy = 32 * 35;
                    }                    
                    // The cell's screen position before the ox/oy shift, with the drawn area
                    // centred on the view.
                    sx = (VIEW_W / 2) - (camera.loc.w / 2) + x;
                    sy = (VIEW_H / 2) - (camera.loc.h / 2) + r;

                    // don't even draw if it is out of site
                    if (sx - ox > -block_size && sx - ox < VIEW_W + 0 && sy - oy > -block_size && sy - oy < VIEW_H + 0)
                    {
                        // A third argument of 0 lets the cell's grid_light brighten the tint. Zone
                        // 34 always draws at full white.
                        colour = dim_tile(px, py, 0);
                        if (zone.id == 34) { colour = Color.White; }

                        // Empty or non-full cells first get the zone's bg_tile painted beneath
                        // them. w holds the cell's own tile meanwhile and is put back afterwards.
                        if (tile[ti].full != 1 || ti == 0)
                        {
                            w = ti;
                            ti = zone.bg_tile;
                            if (ti > 0)
                            {
                                // Animated background frames are offset by |px + py| so
                                // neighbouring cells run out of step. Example: ani_frame 2, px +
                                // py = 5 and 4 frames give frame[(2 + 5) % 4] = frame[3].
                                if (tile[ti].frames > 0 && mode == 1)
                                { /* frames */
                                    ti = tile[ti].frame[(ani_frame + Math.Abs(px + py)) % tile[ti].frames];
                                }
                                dx = tile[ti].texture;
                                // While frot is nonzero, the first frot*20 cells in scan order
                                // spin and the rest stay still, so the spinning area grows as frot
                                // rises. Spinning cells rotate frot*9 degrees about the tile's cx,
                                // cy origin, placed at the cell centre, with scale block_size/32 -
                                // frot*0.04. Example: block_size 32 and frot 10 give 90 degrees at
                                // scale 0.6.
                                if (frot == 0 || (frot * 20) < i)
                                {/* stationary */
                                    brect = tile[ti].rect;
                                    spriteBatch.Draw(texture[dx],
                                       new Rectangle(sx - ox, sy - oy, block_size, block_size),
                                       new Rectangle?(new Rectangle(tile[ti].rect.X + syy, tile[ti].rect.Y + sxx, tile[ti].rect.Width, tile[ti].rect.Height)), colour);
                                }
                                else
                                {/*spiraling*/
                                    brect = tile[ti].rect;
                                    f = block_size / 32f - (frot / 100f) * 4;

                                    spriteBatch.Draw(texture[dx],
                                       new Vector2(sx - ox + (block_size / 2), sy - oy + (block_size / 2)),
                                       new Rectangle?(new Rectangle(tile[ti].rect.X + syy, tile[ti].rect.Y + sxx, tile[ti].rect.Width, tile[ti].rect.Height)), colour, MathHelper.ToRadians((float)frot * 9), new Vector2(tile[ti].cx, tile[ti].cy), f, SpriteEffects.None, 1f);

                                }
                            }
                            ti = w;
                        }
                        if (ti > 0)
                        {
                            // The cell's own tile animates on ani_frame alone, with no per-cell
                            // offset, so all copies move in step.
                            if (tile[ti].frames > 0 && mode == 1)
                            { /* frames */
                                ti = tile[ti].frame[ani_frame % tile[ti].frames];
                            }
                            dx = tile[ti].texture;
                            if (frot == 0 || (frot * 20) < i)
                            {/* stationary */
                                spriteBatch.Draw(texture[dx],
                                   new Rectangle(sx - ox, sy - oy, block_size, block_size),
                                   new Rectangle?(new Rectangle(tile[ti].rect.X + syy, tile[ti].rect.Y + sxx, tile[ti].rect.Width, tile[ti].rect.Height)), colour);
                            }
                            else
                            {/*spiraling*/
                                f = block_size / 32f - (frot / 100f) * 4;

                                spriteBatch.Draw(texture[dx],
                                   new Vector2(sx - ox + (block_size / 2), sy - oy + (block_size / 2)),
                                   new Rectangle?(new Rectangle(tile[ti].rect.X + syy, tile[ti].rect.Y + sxx, tile[ti].rect.Width, tile[ti].rect.Height)), colour, MathHelper.ToRadians((float)frot * 9), new Vector2(tile[ti].cx, tile[ti].cy), f, SpriteEffects.None, 1f);


                            }
                        }
                    }
                    i++;
                }
            }

            // zone_npc lists the NPC indices for the zone. An NPC is drawn only if it is active,
            // belongs to this zone, is enabled for the current day or night, and has a state that
            // is neither -2 nor positive.
            for (z = 0; z < zone_npcs; z++)
            {
                n = zone_npc[z];
                if (npc[n].active == 1 && npc[n].zone == zone.id)
                {
                    if ((npc[n].day_on == 1 && night == 0) || (npc[n].night_on == 1 && night == 1))
                    {
                        r = 1;
                        if (npc[n].state == -2 || npc[n].state > 0) { r = 0; }
                        if (r == 1)
                        {
                            f = 1;
                            x = (int)(npc[n].loc.x * ((float)block_size / 32));
                            y = (int)(npc[n].loc.y * ((float)block_size / 32));
                            // Screen position comes from the float distance between the camera (fx
                            // minus 16) and the NPC, scaled from 32-pixel units to block_size.
                            // Example: fx = 1016, loc.x = 1000 and block_size 32 give s = 0 and sx
                            // = VIEW_W/2 - 16, which is centred.
                            s = camera.loc.fx - 16 - npc[n].loc.x;
                            sx = (VIEW_W / 2) - (int)(s * ((float)block_size / 32)) - (block_size / 2);
                            s = camera.loc.fy - 16 - npc[n].loc.y;
                            sy = (VIEW_H / 2) - (int)(s * ((float)block_size / 32)) - (block_size / 2);

                            // p = 1 turns on frame animation for the NPC's tiles. For type 4 it is
                            // replaced below by the one-shot frame number.
                            p = 1; // frames

                            i = npc[n].t1;

                            // A base tile that is not 32 pixels tall is drawn proportionally
                            // taller or shorter. Example: a 64-pixel tile at block_size 48 gives
                            // scale 96. Width stays one block.
                            scale = block_size;
                            if (tile[i].rect.Height != 32)
                            {
                                w = tile[i].rect.Height;
                                scale = (int)(w * ((float)block_size / 32));
                            }

                            /* we need to know npc[n].tile_monster so we can use its color and pic on the map */
                            colour = dim_tile(npc[n].loc.x / 32, npc[n].loc.y / 32, 0);
                            if (zone.id == 34) { colour = Color.White; }

                            // A positive tile_monster draws a monster picture under the NPC. Id
                            // 251 uses its first tile, stretched 30 pixels past each side and 74
                            // pixels above the cell, with its bottom on the cell's bottom edge.
                            if (npc[n].tile_monster > 0)
                            {

                                if (npc[n].tile_monster == 251)
                                {
                                    /* healing pool */
                                    dx = TEXTURE_MOBS;
                                    brect = tile[mob[npc[n].tile_monster].tile[0]].rect;
                                    w = 30;
                                    h = w + (w / 4);

                                    spriteBatch.Draw(texture[dx],
                                        new Rectangle(sx - w, sy - h - h, block_size + w + w, block_size + h + h),
                                        new Rectangle?(brect), colour
                                       );

                                }
                                else if (npc[n].tile_monster >= 130 && npc[n].tile_monster <= 199)
                                {
                                    dx = TEXTURE_DYNAMIC_MOBS;
                                    brect = new Rectangle(mob[npc[n].tile_monster].clip_x, mob[npc[n].tile_monster].clip_y, mob[npc[n].tile_monster].width, mob[npc[n].tile_monster].height);
                                }
                                else
                                {
                                    dx = TEXTURE_MOBS;
                                    if (mob[npc[n].tile_monster].tiles > 0)
                                    {
                                        brect = tile[mob[npc[n].tile_monster].tile[0]].rect;
                                    }
                                    else
                                    {
                                        brect = tile[5227].rect;
                                    }
                                }
                                // Drawing the sprite in black one pixel larger on every side, then
                                // in colour on top, gives it a one-pixel outline.
                                if (npc[n].tile_monster != 251)
                                {
                                    spriteBatch.Draw(texture[dx],
                                        new Rectangle(sx - 1, sy - 1, block_size + 2, block_size + 2),
                                        new Rectangle?(brect), Color.Black);
                                    spriteBatch.Draw(texture[dx],
                                        new Rectangle(sx, sy, block_size, block_size),
                                        new Rectangle?(brect), colour);
                                }
                            }

                            // t1 and t2 choose what to draw from type and state. Type 1 draws
                            // both. Types 2 to 5 draw t1 when state is not -1 and t2 when it is
                            // -1. Any other type draws neither.
                            if (npc[n].t1 > 0)
                            {/*al t1*/
                                if (npc[n].type == 1 || (npc[n].type == 5 && npc[n].state != -1) || (npc[n].type == 4 && npc[n].state != -1) || (npc[n].type == 2 && npc[n].state != -1) || (npc[n].type == 3 && npc[n].state != -1))
                                {
                                    i = npc[n].t1;
                                    // A type 1 NPC whose current waypoint has r other than -1 adds
                                    // face to its tile index to pick the tile for its facing.
                                    if (npc[n].type == 1 && npc[n].way[npc[n].cur_way].r != -1)
                                    {
                                        i += npc[n].face;
                                    }
                                    if (tile[i].frames > 0 && mode == 1 && p == 1)
                                    { /* frames */
                                        i = tile[i].frame[ani_frame % tile[i].frames];
                                    }
                                    if (i > 0)
                                    {
                                        spriteBatch.Draw(texture[tile[i].texture],
                                           new Rectangle(sx, sy, block_size, scale),
                                           new Rectangle?(tile[i].rect), colour
                                           );
                                    }
                                }
                            } /* al_t1 */

                            if (npc[n].t2 > 0)
                            {/*al t2*/
                                if (npc[n].type == 1 || (npc[n].type == 5 && npc[n].state == -1) || (npc[n].type == 4 && npc[n].state == -1) || (npc[n].type == 2 && npc[n].state == -1) || (npc[n].type == 3 && npc[n].state == -1))
                                {
                                    i = npc[n].t2;
                                    // For type 4, t2 plays once: frame state_dur/4, so each frame
                                    // lasts four ticks. Once that passes the frame count, i
                                    // becomes 0 and nothing is drawn. Example: state_dur 10 gives
                                    // frame[2].
                                    if (npc[n].type == 4)
                                    {
                                        p = npc[n].state_dur / 4;
                                        if (p >= tile[i].frames)
                                        {
                                            i = 0;
                                        }
                                        else if (tile[i].frames > 0 && mode == 1)
                                        { /* frames */
                                            i = tile[i].frame[p];
                                        }
                                    }
                                    else
                                    {

                                        if (npc[n].type == 1 && npc[n].way[npc[n].cur_way].r != -1)
                                        {
                                            i += npc[n].face;
                                        }
                                        if (tile[i].frames > 0 && mode == 1 && p == 1)
                                        { /* frames */
                                            i = tile[i].frame[ani_frame % tile[i].frames];
                                        }
                                    }
                                    if (i > 0)
                                    {
                                        spriteBatch.Draw(texture[tile[i].texture],
                                           new Rectangle(sx, sy, block_size, scale),
                                           new Rectangle?(tile[i].rect), colour
                                           );
                                    }

                                }
                            } /* al_t2 */				
                        }
                    }
                }
            }

            // Below flying level 2 the four party members are drawn from slot 3 down to 0, so
            // pc[0] ends up on top.
            if (flying < 2)
            {
                for (n = 3; n >= 0; n--)
                {
                    if (flying < 2 || n == 0)
                    {
                        f = 1;
                        colour = Color.White;
                        i = n;
                        // A stat_cur[9] below 1 draws the member in a dim, half-transparent
                        // reddish tint.
                        if (pc[i].stat_cur[9] < 1)
                        {
                            colour = new Color(100, 50, 50, 100);
                        }

                        x = (int)(pc[i].loc.x * ((float)block_size / 32));
                        y = (int)(pc[i].loc.y * ((float)block_size / 32));

                        s = camera.loc.fx - 16 - pc[i].loc.x;
                        sx = (VIEW_W / 2) - (int)(s * ((float)block_size / 32)) - (block_size / 2);
                        s = camera.loc.fy - 16 - pc[i].loc.y;
                        sy = (VIEW_H / 2) - (int)(s * ((float)block_size / 32)) - (block_size / 2);

                        // party.moving feeds p, so walking frames advance only while the party
                        // moves.
                        p = party.moving;

                        // rise lifts the sprite by that many screen pixels. sink removes rows from
                        // the bottom of the source and shrinks the drawn height to match, so the
                        // figure looks sunk into the ground. Example: sink 8 at block_size 48
                        // gives h = 24 and scale 36.
                        r = 0;
                        if (pc[n].rise != 0)
                        {
                            r -= pc[n].rise;
                        }

                        h = 32;
                        scale = block_size;
                        if (pc[n].sink != 0)
                        {
                            h -= pc[n].sink;
                            scale = (int)(h * ((float)block_size / 32));
                        }

                        // Body and head are separate class tiles, both offset by face and drawn
                        // into the same rectangle, with the head drawn second so it sits over the
                        // body.
                        w = cls[pc[i].cls].tile_body + pc[i].face;
                        if (tile[w].frames > 0 && mode == 1 && p == 1)
                        { /* frames */
                            w = tile[w].frame[ani_frame % tile[w].frames];
                        }
                        spriteBatch.Draw(texture[tile[w].texture],
                                new Rectangle(sx, sy + r, block_size, scale),
                                new Rectangle?(new Rectangle(tile[w].rect.X, tile[w].rect.Y, tile[w].rect.Width, h)), colour);

                        w = cls[pc[i].cls].tile_head + pc[i].face;
                        if (tile[w].frames > 0 && mode == 1 && p == 1)
                        { /* frames */
                            w = tile[w].frame[ani_frame % tile[w].frames];
                        }
                        spriteBatch.Draw(texture[tile[w].texture],
                                new Rectangle(sx, sy + r, block_size, scale),
                                new Rectangle?(new Rectangle(tile[w].rect.X, tile[w].rect.Y, tile[w].rect.Width, h)), colour);

                    } /* n<1 */

                } /* n */

            }
            else
            {
                // flying
                i = 0;
                // Only pc[0] is drawn while flying, at the centre of the view, rotating flying*8
                // degrees. The scale 2 - (block_size - 16)/16 grows as blocks shrink: 1 at 32
                // pixels, 2 at 16.
                w = cls[pc[i].cls].tile_body + pc[i].face;
                d = MathHelper.ToRadians((float)flying * 8);
                f = 2f - ((block_size - 16) / 16f);
                spriteBatch.Draw(texture[tile[w].texture], new Vector2(VIEW_W / 2, VIEW_H / 2),
                    new Rectangle?(tile[w].rect), Color.White,
                    d, new Vector2(tile[w].cx, tile[w].cy), f, SpriteEffects.None, 1f);

                w = cls[pc[i].cls].tile_head + pc[i].face;
                spriteBatch.Draw(texture[tile[w].texture], new Vector2(VIEW_W / 2, VIEW_H / 2),
                new Rectangle?(tile[w].rect), Color.White,
                    d, new Vector2(tile[w].cx, tile[w].cy), f, SpriteEffects.None, 1f);

            }

            /*draw light*/
            for (r = -block_size; r < camera.loc.h + (block_size); r += block_size)
            {
                for (x = -block_size; x < camera.loc.w + (block_size); x += block_size)
                {
                    // The top layer walks the same cell range as the ground pass, using the same
                    // cx, cy, ox and oy. Zone 1 skips it entirely.
                    sx = (VIEW_W / 2) - (camera.loc.w / 2) + x;
                    sy = (VIEW_H / 2) - (camera.loc.h / 2) + r;
                    if (zone.id != 1)
                    {
                        px = (cx + x) / (block_size);
                        py = (cy + r) / (block_size);
                        ti = 0;
                        if (px >= 0 && px < zone.w && py >= 0 && py < zone.h)
                        {
                            // grid_top holds overlay tiles such as roofs or canopies. Cells
                            // outside the zone leave ti at 0 and are skipped.
                            ti = grid_top[px, py];
                        }
                        p = zone.env_source;
                        if (px > 0 && px < zone.w && py > 0 && py < zone.h && grid_env[px, py] > 0)
                        {
                            p = grid_env[px, py];
                        }
                        int sxx, syy;
                        sxx = syy = 0;
                        if (p == TEXTURE_ENV_SNOW)
                        {
                            sxx = 32 * 31;
                        }
                        else if (p == TEXTURE_ENV_FIRE)
                        {
                            sxx = 32 * 48;
                        }
                        else if (p == TEXTURE_ENV_HALL)
                        {
                            sxx = 32 * 54;
                        }
                        else if (p == TEXTURE_ENV_OBSIDIA)
                        {
                            sxx = 32 * 42;
                            syy = 32 * 35;
                        }

                        if (ti > 0 && sx - ox > -block_size && sx - ox < VIEW_W && sy - oy > -block_size && sy - oy < VIEW_H)
                        {
                            // Only top tiles with a positive light value get the cell's grid_light
                            // added. All others pass top = 1 to dim_tile and get the base tint.
                            n = 1;
                            if (tile[ti].light > 0)
                            {
                                n = 0;
                            }

                            colour = dim_tile(px, py, n);
                            if (zone.id == 34) { colour = Color.White; }

                            if (tile[ti].frames > 0 && mode == 1)
                            { /* frames */
                                ti = tile[ti].frame[(ani_frame + (px + py)) % tile[ti].frames];
                            }
                            // The texture is read from the frame picked with the per-cell offset.
                            // The following block then resolves a frame again, starting from that
                            // frame.
                            i = tile[ti].texture;

                            if (ti > 0)
                            {
                                if (tile[ti].frames > 0 && mode == 1)
                                { /* frames */
                                    ti = tile[ti].frame[ani_frame % tile[ti].frames];
                                }
                                spriteBatch.Draw(texture[i],
                                       new Rectangle(sx - ox, sy - oy, block_size, block_size),
                                       new Rectangle?(new Rectangle(tile[ti].rect.X + syy, tile[ti].rect.Y + sxx, tile[ti].rect.Width, tile[ti].rect.Height)), colour);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets up mob group mg for the current zone from the group found at the zone's out_x,
        /// out_y. zone is reset to 0 first and stays 0 if no group with an active first mob is
        /// found.
        /// </summary>
        public void create_zone_group(int mg)
        {
            int bi, n;
            bi = 0;
            mobgroup[mg].zone = 0;
            bi = get_mob_group(1, zone.out_x, zone.out_y);
            if (bi >= 0 && mobgroup[bi].mob_active[0] > 0)
            {
                // The first active mob's stat_base[7] plus one is passed to gen_group, over a
                // fixed area from 0,0 to 250,250.
                n = mob[mobgroup[bi].mob_active[0]].stat_base[7] + 1;
                mobgroup[mg].zone = zone.id;
                mobgroup[mg].x1 = 0;
                mobgroup[mg].y1 = 0;
                mobgroup[mg].x2 = 250;
                mobgroup[mg].y2 = 250;
                gen_group(mg, n);
            }
        }

        /// <summary>
        /// Slot 2149 is reserved for the robber. It is placed at a find_point spot in the current
        /// zone and starts hidden, with day_on and night_on both 0, until update_dynamic_npcs shows
        /// it. The '|' marks separate its lines of dialogue.
        /// </summary>
        public void dynamic_npcs()
        {
            int n = 2149;
            Vector2 point;
            point = find_point();
            set_npc(n, zone.id, (int)(point.X), (int)(point.Y), 1, "Huh? What do you want? I aint doin nothin' wrong!|...|These things? They belong to me! I found em!|That's it! You asked for it!", 1, 1, 1);
            npc[n].t1 = 4566;
            npc[n].t2 = 5556;
            npc[n].day_on = 0;
            npc[n].night_on = 0;
            npc[n].active = 1;
            npc[n].loc.speed = 1f;
            npc[n].start_fight = 84;
        }

        /// <summary>
        /// Called once per tick. robber_dur counts down, and when it reaches zero robber_active
        /// toggles between 0 (hidden) and 1 (placed).
        /// </summary>
        public void update_dynamic_npcs()
        {
            int n = 2149;
            if (robber_dur > 0) // check active robber
            {
                robber_dur--;
            }

            if (robber_dur < 1) // add or reset robber
            {
                robber_active++;
                // Moving from 1 to 2, or having robber at 0, sends it back to hidden for
                // random.Next(21600, 72000) ticks. The upper bound is exclusive. Otherwise the
                // robber is moved to a new find_point spot for 5400 to 53999 ticks.
                if (robber_active > 1 || robber == 0)
                {
                    robber_active = 0;
                    robber_dur = random.Next(360 * 60, (600 * 6) * 20);
                }
                else
                {
                    /* find point on map to add monster */
                    Vector2 point = find_point();
                    set_npc(n, (int)(point.X), (int)(point.Y));
                    robber_dur = random.Next(90 * 60, 600 * 90);
                }
                // With admin set, every new duration is cut to 150 ticks.
                if (admin > 0)
                {
                    robber_dur = 2 * 75;
                } // fast robber
            }


            /* respawn robber night/day as needed based on zone */
            if (robber_active == 1)
            {
                // An active robber is shown only in safe zones or zone 1, only when the zone is
                // more than 20 wide and is not zone 101, and only at night, since day_on is left
                // at 0. Every other case falls through to hiding it.
                if (zone.safe == 1 || zone.id == 1)
                {
                    if (zone.w > 20 && zone.id != 101)
                    {
                        npc[n].night_on = 1;
                        npc[n].t1 = 4566;
                        npc[n].t2 = 5556;
                        return;
                    }
                }
                else
                {
                    npc[n].night_on = npc[n].day_on = 0;
                    return;
                }
            }
            npc[n].night_on = npc[n].day_on = 0;
        }

        /// <summary>
        /// Tries up to 2000 random cells within -150 to +149 cells of pc[0].dest. A cell qualifies
        /// if it is more than 5 cells from each zone edge and is passable. Returns grid cells, not
        /// pixels, or (0,0) if no try succeeds.
        /// </summary>
        public Vector2 find_point() // find a 1x1 space within 150 to the player, that is not near a wall     
        {
            int i, px, py, cx, cy, ok;
            Vector2 point = new Vector2(0, 0);
            cx = pc[0].dest.x / 32;
            cy = pc[0].dest.y / 32;
            for (i = 0; i < 2000; i++)
            {
                px = cx - 150 + random.Next(0, 300);
                py = cy - 150 + random.Next(0, 300);
                if (px > 5 && px < zone.w - 5 && py > 5 && py < zone.h - 5)
                {
                    if (grid_pass[px, py] == 1)
                    {
                        ok = 1;
                        // disqualify a spot if no frontage in rotating surrounds
                        if (grid_pass[px - 1, py] +
                            grid_pass[px, py - 1] +
                            grid_pass[px + 1, py] +
                            grid_pass[px, py + 1] < 3)
                        {
                            ok = 0;
                        }
                        if (ok == 1)
                        {
                            point.X = px;
                            point.Y = py;
                            break;
                        }
                    }
                }
            }
            return point;
        }

        public Color dim_tile(int x, int y, int top)
        {
            // dim_tile returns plain white in full daylight, in dark zones and for zone ids at or
            // above 101. Otherwise it blends a blue night tint, raised by the cell's
            // light, toward white by dim.
            int r = 128, g = 128, b = 128;
            Color color = Color.White;
            float dim;

            if ((night == 0 && clock_dim >= 1) || zone.dark == 1 || zone.id >= 101)
            {
                return color;
            }

            // dim is the share of the way to white. By day it equals clock_dim. At night it is 1 -
            // clock_dim, so the two phases blend in opposite directions.
            if (night == 1)
            {
                dim = 1f - clock_dim;
            }
            else
            {
                dim = clock_dim;
            }

            r = 80;
            g = 70;
            b = 125;

            // Light is added evenly to all three channels, so it lifts the blue tint toward
            // grey-white. Passing top = 1 skips it.
            if (x >= 0 && x < zone.w && y >= 0 && y < zone.h && top != 1)
            {
                r += grid_light[x, y];
                g += grid_light[x, y];
                b += grid_light[x, y];
            }

            // clock_dim of 1 or more can only reach here at night, where it gives the full tint.
            // Otherwise each channel is blended toward 255. Example: daytime clock_dim 0.5 with no
            // light gives (167, 162, 190).
            if (clock_dim >= 1)
            {
                color = new Color(r, g, b);
            }
            else
            {

                color = new Color(
                    r + (int)((255 - r) * dim),
                    g + (int)((255 - g) * dim),
                    b + (int)((255 - b) * dim)
                   );

            }

            return color;
        }

        public void ask_autosave()
        {
            int w, h, x, y, n;
            w = 17;
            h = 9;
            // add_window returns a positive index on success. Focus and the two buttons are added
            // only then.
            if ((n = add_window(0, 0, 0, 0,
                "Save Your Progress?", 12 - (w / 2), 7 - (h / 2),
                w, h, null,
                "You have been playing for an extended period of time without saving. If you wish, you may save now. This save is classified as an Autosave will replace your last Autosave file. This save will NOT be backed up online.", 0, .65f)) > 0)
            {

                window[n].focus = 1;
                window[n].done = 1;
                x = 56;
                y = 180;
                // The buttons sit on the same row, 152 pixels apart. The first argument selects
                // the action each one runs.
                add_button(123, 0, 0, null, x, y, Color.LimeGreen, 33, 0, 1, 1f, "Yes, Save", null, n, 0);
                x += 152;
                add_button(1, 0, 0, null, x, y, Color.LightCoral, 33, 0, 1, 1f, "No Thanks", null, n, 0);
            }
        }

        /// <summary>
        /// Adds stat[5] from the items in equip slots 4 and 5, then divides by 25. Example: 10 + 15
        /// gives 1.0. A total of 0 or less is returned undivided.
        /// </summary>
        public float crit_chance(int p)
        {
            float total = 0;
            if (pc[p].equip[4] > 0)
            {/* weapon */
                total += item[pc[p].equip[4]].stat[5];
            }
            if (pc[p].equip[5] > 0)
            {/* offhand */
                total += item[pc[p].equip[5]].stat[5];
            }
            if (total > 0)
            {
                total /= 25;
            }
            return total;

        }

        public void get_win_reward(int z, int x, int y, int e, int g, int l, string k)
        {
        }

        /// <summary>
        /// Returns 1 if any active window has focus, otherwise 0. It scans every window in the
        /// array with no early exit.
        /// </summary>
        public int win_focused()
        {
            int i, value;
            value = 0;
            for (i = 0; i < windows; i++)
            {
                if (window[i].active == 1 && window[i].focus == 1)
                {
                    value = 1;
                }
            }
            return value;
        }

    }
}
