/*
 * Runs one tick of game state and draws the transient display effects that the tick creates and
 * moves. game_loop counts down holds, resolves clicks against windows and their buttons, advances
 * active display entries, and then hands off to fight, casino or overworld walking, followed by
 * the day/night clock. A button whose countdown finishes is stored in r and fired only at the very
 * end, after the world has updated. move steps a location toward its pending offset. bounce_tile
 * and float_text fill display slots through add_disp; game_loop advances those slots with
 * update_loc, and draw_disp renders them. Across the tick, click is 1 while a click is pending, -1
 * once something has used it, and 0 when it is discarded.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace db1
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Draws one display entry: first each of its tiles, then its optional text, all at the
        /// entry's location, scale and alpha. Colours are darkened by the amount of transparency:
        /// every channel loses (255 - alpha). For example, alpha 155 takes 100 off each channel, so
        /// red 255 becomes 155. The entry fades toward black as it fades out, and the int Color
        /// constructor clamps any negative result to 0.
        /// </summary>
        public void draw_disp(int i)
        {
            // This is the same test game_loop uses to skip updating an entry, so an entry waiting
            // on a fight message is neither drawn nor moved.
            if (disp[i].wait_fight_msg != -1)
                return;

            // b starts at -1 but is overwritten with the entry's alpha before each use.
            int a = 0, b, t;
            float cr, scale;
            b = -1;
            Color col;

            // A negative tile index marks an empty slot, which is skipped.
            for (; a < disp[i].tiles; a++)
            {
                t = disp[i].tile[a];

                if (t >= 0)
                {
                    // Tile animation only runs in mode 1. There the tile is replaced by
                    // frame[ani_frame % frames]; with 4 frames and ani_frame 10 that is frame[2].
                    // In other modes the base tile is drawn.
                    if (tile[t].frames > 0 && mode == 1)
                        t = tile[t].frame[ani_frame % tile[t].frames];

                    // The entry's own rotation counts only when show_rot is 1. Spin is always
                    // added, and the degree total is converted to radians in the Draw call.
                    if (disp[i].loc.show_rot == 1)
                        cr = disp[i].loc.rot;
                    else
                        cr = 0;

                    cr += disp[i].loc.spin;

                    b = disp[i].loc.alpha;

                    col = new Color(disp[i].color[a].R - (255 - b), disp[i].color[a].G - (255 - b), disp[i].color[a].B - (255 - b), b);

                    // The eight tiles from TS_ENEMY upward are drawn from renderTarget instead of
                    // the tile's own texture, using the same source rect. cx/cy give each tile's
                    // pivot, and layer depth is always 1.
                    if (t >= TS_ENEMY && t < TS_ENEMY + 8)
                    {
                        spriteBatch.Draw(renderTarget, new Vector2(disp[i].loc.x, disp[i].loc.y), tile[t].rect, col, MathHelper.ToRadians(cr), new Vector2(disp[i].cx[a], disp[i].cy[a]), disp[i].loc.scale, SpriteEffects.None, 1);
                    }
                    else
                    {
                        spriteBatch.Draw(texture[tile[t].texture], new Vector2(disp[i].loc.x, disp[i].loc.y), tile[t].rect, col, MathHelper.ToRadians(cr), new Vector2(disp[i].cx[a], disp[i].cy[a]), disp[i].loc.scale, SpriteEffects.None, 1);
                    }
                }
            }

            // Text is centred on loc by using half its measured size as the origin, and it is
            // drawn at half the entry's scale.
            if (disp[i].text != null)
            {
                a = 0;
                Vector2 pos;
                pos = font.MeasureString(disp[i].text) / 2;

                b = disp[i].loc.alpha;
                scale = disp[i].loc.scale / 2;

                // Two black copies at (+2,+2) and (-1,-1), with the entry's alpha, form a shadow
                // outline. The coloured copy is drawn last so it sits on top.
                col = new Color(0, 0, 0, b);
                spriteBatch.DrawString(font, disp[i].text, new Vector2(disp[i].loc.x + 2, disp[i].loc.y + 2), col, 0f, pos, scale, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, disp[i].text, new Vector2(disp[i].loc.x - 1, disp[i].loc.y - 1), col, 0f, pos, scale, SpriteEffects.None, 1);

                // The text colour comes from color[0], darkened by alpha in the same way as the
                // tiles.
                col = new Color(disp[i].color[a].R - (255 - b), disp[i].color[a].G - (255 - b), disp[i].color[a].B - (255 - b), b);
                spriteBatch.DrawString(font, disp[i].text, new Vector2(disp[i].loc.x, disp[i].loc.y), col, 0f, pos, scale, SpriteEffects.None, 1);
            }
        }

        /// <summary>
        /// The order of steps matters. Holds and window hits decide whether click survives before
        /// the world uses it. Display entries are advanced before mode logic adds new ones. The
        /// stored button r and any pending npc_finish run only after everything else. Returning
        /// early while the on-screen keyboard is open freezes the remaining steps for that tick.
        /// </summary>
        public void game_loop()
        {
            // These locals are reused for unrelated purposes across the method. For example, a
            // serves as a button index, a window result and the party member index.
            int a, b, c, pcs, d, e, f, g, h, i, j, k, l, m, n, o, p, q, r, s, t, w, h1, h2, x, y;
            string str;
            float angle, cr, x2, y2, regen;
            Microsoft.Xna.Framework.Rectangle disp_rect;
            Microsoft.Xna.Framework.Point min_max;
            // A 1x1 rectangle at the click, hit-tested with Intersects against window and button
            // rectangles.
            Microsoft.Xna.Framework.Rectangle click_point = new Microsoft.Xna.Framework.Rectangle(click_x, click_y, 1, 1);

            // r holds the index of a button whose click countdown has run out; 0 means none,
            // because button slot 0 is never scanned.
            r = 0;

            // Cleared at the start of each tick; finish_npc runs at the end only if it is nonzero
            // by then.
            npc_finish = 0;
            
            // When the media player reports that the game lacks control and music is not switched
            // off, the type 9 button action is invoked on every such tick.
            if (MediaPlayer.GameHasControl == false && music_off != 1)
                do_button(9, 0, 0, 0, null, 0);

            // In mode 14 any click is consumed. It ends the cutscene only when cutscene is 0 and
            // more than 1200 frames of the mode have passed.
            if (mode == 14)
            {
                if (click == 1 && cutscene == 0)
                {
                    if (mode_frame > 1200)
                        cutscene_end = 1;

                    click = -1;
                }

                if (cutscene_end == 1)
                {
                    // The flag is cleared before progress_cutscene so the advance happens once per
                    // request.
                    cutscene_end = 0;
                    progress_cutscene(-1);
                }
            }

            // The equality test starts the title music only on the tick where mode_frame is
            // exactly 30.
            if (mode == 3 && mode_frame == 30)
            {
                start_music("title");
            }

            if (casino_save_wait > 0)
                casino_save_wait--;

            // The zoom (pixel size of one 32-unit tile) eases by 1 per tick. Going from 32 to 40
            // takes 8 ticks.
            if (block_size < target_block_size)
                block_size++;

            if (block_size > target_block_size)
                block_size--;

            // A fight hold takes priority over a rest hold. Whichever one is counting down is
            // mirrored into hold, which then discards clicks below.
            if (hold_fight > 0)
            {
                hold_fight--;
                hold = hold_fight;
            }
            else if (hold_rest > 0)
            {
                hold_rest--;
                
                hold = hold_rest;

                // When the rest hold runs out, the clock resets to 0 (the start of the day half),
                // rest(1) runs, and effect 15 is cast with a regen amount.
                if (hold_rest < 1)
                {
                    clock = 0;
                    rest(1);
                    i = 15;
                    // The regen amount is the table value for the leader's level times 0.75,
                    // divided by the effect duration, then raised by level percent. For instance,
                    // a table value of 400 with duration 30 gives 10; at level 10 that becomes 10
                    // + 1 = 11. Values under 1 are raised to 1.
                    regen = level_value[0, pc[0].stat_cur[7], 6] * 0.75f / effect[i].dur;
                    regen = regen + (regen * (pc[0].stat_cur[7] / 100f));
                    if (regen < 1f)
                        regen = 1f;
                    cast_spell(13, i, regen);

                    mode_frame = 0;
                    mode_fade = FADE_IN;

                    // busy_shop is read before set_ui(1, -1), and that shop is opened again
                    // afterwards.
                    i = busy_shop;
                    set_ui(1, -1);
                    open_shop(i);

                    // A window 12 wide and 4 tall is placed at (12 - 6, 7 - 2) = (6, 5), which
                    // centres it on a 24 by 14 layout. add_window returns a positive index on
                    // success.
                    b = 12;
                    p = 4;
                    str = "Good morning, I hope you slept well!";
                    // Zones 1 and 35 use the camping wake-up text instead of the inn greeting.
                    if (zone.id == 1 || zone.id == 35)
                        str = "You break camp as the morning sun rises, fully refreshed.";
                    if ((a = add_window(0, 0, 0, 0, null, 12 - b / 2, 7 - p / 2, b, p, str, null, 0, 0.65f)) > 0)
                    {
                        window[a].focus = 1;
                    }
                }
            }

            // Any active hold discards the click for this tick.
            if (hold > 0)
                click = 0;

            // While casino_hold counts down it blocks clicks in mode 13. A positive casino_winning
            // counts upward each tick while this branch runs.
            if (casino_hold > 0 || casino_win > 0)
            {
                if (casino_hold > 0)
                    casino_hold--;

                if (casino_winning > 0)
                    casino_winning++;

                if (mode == 13)
                    click = 0;
            }

            // Flight toward (flying_to_x, flying_to_y) only runs in zone 1 after 25 frames of the
            // mode. flying rises by one each tick, so the sounds at values 1 and 4 each play once.
            if (flying > 0 && zone.id == 1 && mode_frame > 25)
            {
                if (flying == 1)
                {
                    play_sound(29);
                }
                if (flying == 4)
                {
                    play_sound(30);
                }

                flying++;

                // p is the Manhattan distance in pixels. Within 800 the zoom target is 32 -
                // 16*p/800; at p = 400 that gives 24. Farther out, block_size is capped at 32 and
                // the target eases down toward 16.
                m = Math.Abs(pc[0].loc.x - flying_to_x);
                n = Math.Abs(pc[0].loc.y - flying_to_y);
                p = m + n;
                
                if (p < 800)
                {
                    target_block_size = 32 - (int)(16f * (p / 800f));
                }
                else
                {
                    if (block_size > 32)
                        block_size = 32;

                    if (target_block_size > 16)
                        target_block_size--;
                }
                // Flight speed never drops below 8 pixels per tick.
                if (flying_speed < 8)
                    flying_speed = 8;

                angle = get_angle(pc[0].loc.x, pc[0].loc.y, flying_to_x, flying_to_y);

                Vector2 vec;
                // The float position fx/fy carries fractional movement; x/y take the truncated
                // value each tick.
                vec = get_location(pc[0].loc.fx, pc[0].loc.fy, angle, flying_speed);
                pc[0].loc.fx = vec.X;
                pc[0].loc.fy = vec.Y;

                pc[0].loc.x = (int)pc[0].loc.fx;
                pc[0].loc.y = (int)pc[0].loc.fy;

                // Arrival means being within 32 pixels on both axes. Flight stops, the zoom target
                // returns to 32, and the party is placed at the target's tile coordinates (pixels
                // / 32).
                if (m < 32 && n < 32)
                {
                    flying = 0;
                    target_block_size = 32;
                    set_party(flying_to_x / 32, flying_to_y / 32);
                }

                // The camera centres on the middle of the leader's tile (+16), in 32-unit space.
                camera.loc.fx = pc[0].loc.x + 16;
                camera.loc.fy = pc[0].loc.y + 16;

                // The camera is converted to screen-scaled pixels; fx 320 at block_size 24 gives
                // 240.
                camera.loc.x = (int)(camera.loc.fx * (block_size / 32f));
                camera.loc.y = (int)(camera.loc.fy * (block_size / 32f));
            }

            // A button still counting down consumes any click. In mode 1 its countdown only
            // advances while flying or while the leader stands on its destination, so an overworld
            // action waits for the current step to finish. Only the first button to reach 0 is
            // taken this tick.
            if (buttons > 0)
            {
                for (a = 1; a < buttons; a++)
                {
                    if (button[a].active == 1 && button[a].clicked > 0)
                    {
                        click = 0;
                        if (mode != 1 || flying > 0 || (mode == 1 && pc[0].loc.x == pc[0].dest.x && pc[0].loc.y == pc[0].dest.y))
                        {
                            button[a].clicked--;
                            if (button[a].clicked < 1)
                            {
                                r = a;
                                break;
                            }
                        }
                    }
                }
            }

            // Windows are scanned from the highest index down. s records that a focused window has
            // already been passed, so windows below it ignore the click. Window 0 is always
            // scanned, even when inactive.
            s = 0;
            focused = 0;
            for (b = windows - 1; b >= 0; b--)
            {
                if (window[b].active == 1 || b == 0)
                {
                    if (window[b].focus == 1)
                        focused = 1;

                    // A window counts as done once its opening countdown ends, unless its text is
                    // still being typed.
                    if (window[b].opening > 0)
                        window[b].opening--;

                    if (window[b].opening < 1)
                    {
                        window[b].done = 1;
                        // Mode 1 windows type their current text one character every 2 ticks, with
                        // sound 23. done stays 0 until chars reaches Length - 1.
                        if (window[b].mode == 1 && window[b].cur_info < window[b].infos)
                        {
                            if (window[b].info[window[b].cur_info] != null)
                            {
                                window[b].next_char--;
                                if (window[b].next_char < 1)
                                {
                                    if (window[b].chars < window[b].info[window[b].cur_info].Length)
                                    {
                                        play_sound(23);
                                        window[b].chars++;
                                    }
                                    window[b].next_char = 2;
                                }
                                if (window[b].chars < window[b].info[window[b].cur_info].Length - 1)
                                    window[b].done = 0;
                            }
                        }

                        if (click == 1 && s != 1)
                        {
                            Microsoft.Xna.Framework.Rectangle rect = new Microsoft.Xna.Framework.Rectangle(window[b].x, window[b].y, window[b].w, window[b].h);
                            if (click_point.Intersects(rect))
                            {
                                // A click on a window that is still typing jumps the text to
                                // Length - 1 characters and is consumed. It does not reach the
                                // window's buttons.
                                if (window[b].done == 0 && b != 0)
                                {
                                    click = -1;
                                    window[b].chars = window[b].info[window[b].cur_info].Length - 1;
                                }
                                if (click == 1)
                                {
                                    // f limits how many of the window's buttons are checked;
                                    // window 0 uses the global button count. A button belongs to
                                    // window b through win_parent. Win_mode 0 matches any window
                                    // mode.
                                    f = window[b].buttons;
                                    if (b == 0)
                                        f = buttons;
                                    for (a = 1; a < buttons; a++)
                                    {
                                        if (f < 1)
                                            break;

                                        // Only active, unlocked, enabled buttons that are not
                                        // already counting down can be hit.
                                        if (button[a].locked != 1 && button[a].disabled != 1 && button[a].active == 1 && button[a].win_parent == b && button[a].clicked < 1)
                                        {
                                            if (button[a].win_mode == 0 || button[a].win_mode == window[b].mode)
                                            {
                                                rect = new Microsoft.Xna.Framework.Rectangle(window[b].x + button[a].rect.X, window[b].y + button[a].rect.Y, button[a].rect.Width, button[a].rect.Height);
                                                if (click_point.Intersects(rect))
                                                {
                                                    f = 0;
                                                    click = -1;
                                                    // The click starts a countdown that the scan near
                                                    // the top of a later tick runs down before firing
                                                    // through r. A value of 5 fires on the fifth
                                                    // following tick where the countdown may advance;
                                                    // type 2 buttons use 1 and fire on the next one.
                                                    button[a].clicked = 5;
                                                    if (button[a].type == 2)
                                                        button[a].clicked = 1;

                                                    // Two ripple entries using tile 34 are created at
                                                    // the button centre. They grow to scale 1 and 3
                                                    // while fading to alpha 0 over 15 ticks, and are
                                                    // tied to window b.
                                                    for (q = 0; q < 2; q++)
                                                    {
                                                        if ((h = add_disp(rect.X + rect.Width / 2, rect.Y + rect.Height / 2, 34, 1, 0)) > 0)
                                                        {
                                                            disp[h].dest.scale = 1 + (q * 2);
                                                            disp[h].dest.alpha = 0;
                                                            disp[h].loc.dur = 15;
                                                            disp[h].win = b;
                                                        }
                                                    }
                                                    // At most one button is hit per click.
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    // If the click hit this window but no button, an opaque window
                                    // other than the highest-index one ends the window scan.
                                    // Windows below it get no opening or typing update this tick.
                                    if (window[b].transparent != 1 && b < windows - 1)
                                        break;
                                }
                            }
                        }
                    }

                    // s is set after the window's own handling, so a focused window still receives
                    // the click but the windows below it do not.
                    if (window[b].focus == 1)
                        s = 1;
                }
            }

            // show_ad is recomputed every tick. A focused window discards the click. Otherwise the
            // busy shop and NPC markers are cleared, and in mode 1 triggers are checked.
            show_ad = false;
            if (focused == 1)
                click = 0;
            else
            {
                busy_shop = busy_npc = 0;

                if (mode == 1)
                {
                    check_trigger();

                    if (pc[0].stat_cur[7] > 1)
                    {
                        if (ui_val == -1)
                            show_ad = true;

                        // The leader's level above 1 changes the zoom target outside zone 1.
                        // 40 is used here as the block size.
                        if (zone.id != 1 && hold_fight < 1)
                            target_block_size = 40;
                    }
                }

                if (mode == 13)
                    show_ad = true;
            }

            int ad_offset = 0;

            // In the free build, once the leader's level is above 1, on-screen control hit boxes
            // are shifted up 80 pixels.
            if (pc != null && PAID_VERSION == 0 && pc[0].stat_cur[7] > 1)
                ad_offset = -80;

            // While the keyboard is open the rest of the tick is skipped: no effects, movement,
            // clock or deferred button. Value 2 first calls finish_keyboard.
            if (keyboard_open > 0)
            {
                if (keyboard_open == 2)
                    finish_keyboard();
                return;
            }

            // Display slot 0 is never used, and slots 1 to 299 are scanned. An entry with dur 0 is
            // freed. Its sound plays once, when its start delay (hold) has run out, and is then
            // cleared.
            for (a = 1; disp != null && a < 300; a++)
            {
                if (disp[a].active == 1 && disp[a].wait_fight_msg == -1)
                {
                    if (disp[a].loc.dur == 0)
                        disp[a].active = 0;
                    else
                    {
                        if (disp[a].loc.hold < 1 && disp[a].sound > 0)
                        {
                            play_sound(disp[a].sound);
                            disp[a].sound = 0;
                        }
                        // update_loc returns the location advanced toward dest; the result must be
                        // assigned back.
                        disp[a].loc = update_loc(disp[a].loc, disp[a].dest);
                    }
                }
            }

            // Modes 11 and 13 run their own logic. Mode 2 runs none. Every other mode falls to the
            // overworld block, where only mode 1 walks.
            if (mode == 11)//fight
            {
                fight();
            }
            else if (mode == 13)//casino
            {
                casino();
            }
            else if (mode != 2)
            {
                // When the flight block ran this tick, it already pushed flying to 2 or more, so
                // walking is skipped during flight.
                if (mode == 1 && flying < 2)//walking around
                {
                    // This is the tile under the leader's destination. The strict > 0 lower bounds
                    // keep weather checks off row and column 0.
                    x = pc[0].dest.x / 32;
                    y = pc[0].dest.y / 32;

                    if (focused < 1 && ui_val == -1 && x > 0 && x < zone.w && y > 0 && y < zone.h)
                    {
                        // Snow appears on a snow tile with a 15-in-30 chance per tick. Spin is -5
                        // to 5, life 75 to 134, alpha 150 to 249, scale 0.3 to 1.6 (0.3 +
                        // 0..13/10), speed 2 to 4, and it fades to alpha 0.
                        if (grid_env[x , y] == TEXTURE_ENV_SNOW && random.Next(0, 30) < 15)//snow
                        {
                            int max = random.Next(32, VIEW_W - 32);
                            int y_pos = random.Next(32, VIEW_W - 160);
                            if ((d = add_disp(max, y_pos, 4782, 1, 0)) > 0)
                            {
                                disp[d].loc.rot = 180;
                                disp[d].loc.lock_rot = 1;
                                disp[d].loc.show_rot = 0;
                                disp[d].loc.spin_speed = -5 + random.Next(0, 11);
                                // 75 is the base lifetime of a snowflake.
                                disp[d].loc.dur = 75 + random.Next(0, 60);
                                disp[d].loc.alpha = 150 + random.Next(0, 100);
                                disp[d].loc.scale = disp[d].dest.scale = 0.3f + (float)(random.Next(0, 14)) / 10;
                                disp[d].dest.alpha = 0;
                                disp[d].loc.speed = random.Next(2, 5);
                            }
                        }

                        // Zone 35 spawns tile 5165 in the lower screen at the same rate. One in
                        // three is yellow. Life is 10 to 29, alpha 50 to 149, spin -3 to 3 and
                        // speed 1 to 2.
                        if (zone.id == 35 && random.Next(0, 30) < 15)
                        {
                            int max = random.Next(32, VIEW_W - 32);
                            int y_pos = random.Next(160, VIEW_H - 32);
                            if ((d = add_disp(max, y_pos, 5165, 1, 0)) > 0)
                            {
                                if (random.Next(0, 3) == 0)
                                {
                                    disp[d].color[0] = Color.Yellow;
                                }
                                disp[d].loc.rot = 0;
                                disp[d].loc.lock_rot = 1;
                                disp[d].loc.show_rot = 0;
                                disp[d].loc.spin_speed = -3 + random.Next(0, 7);
                                disp[d].loc.dur = 10 + random.Next(0, 20);
                                disp[d].loc.alpha = 50 + random.Next(0, 100);
                                disp[d].loc.scale = disp[d].dest.scale = 0.3f + (float)(random.Next(0, 14)) / 10;
                                disp[d].dest.alpha = 0;
                                disp[d].loc.speed = random.Next(1, 3);
                            }
                        }
                    }

                    // The ad boost counts down per walking tick and announces its end on the tick
                    // it reaches 0.
                    if (boost_ad_watched > 0)
                    {
                        boost_ad_watched--;
                        if (boost_ad_watched <= 0)
                        {
                            play_sound(32);
                            float_text(VIEW_W / 2, VIEW_H / 2, "Ad Boost Faded", Color.LightCoral, 0);
                        }
                    }

                    // Only NPCs listed for the zone, active, in this zone and scheduled for the
                    // current day or night half are updated.
                    for (e = 0; e < zone_npcs; e++)
                    {
                        a = zone_npc[e];
                        if (npc[a].active == 1 && npc[a].zone == zone.id)
                        {
                            if ((npc[a].day_on == 1 && night == 0) || (npc[a].night_on == 1 && night == 1))
                            {
                                update_npc(a);
                            }
                        }
                    }

                    // Only the leader (index 0) decides steps; the other members follow in the
                    // loop further down.
                    a = 0;
                    {
                        party.moving = 1;
                        t = w = 0;

                        if (pc[a].loc.x == pc[a].dest.x && pc[a].loc.y == pc[a].dest.y)
                        {
                            party.moving = 0;

                            p = 0;

                            // dest_reached is -1 while moving, and it becomes 0 at the end of the
                            // arrival tick. This block therefore runs once per completed step.
                            if (pc[a].loc.dest_reached == -1)
                            {
                                // utimer_location is raised to at least 1740.
                                if (utimer_location < 1740)
                                    utimer_location = utimer_location = 1740;

                                // Outside safe zones, steps are counted. A round happens on the
                                // step after steps_per_round is exceeded; with 10, that is the
                                // 11th step. The UI is then refreshed and all 4 potion cooldowns
                                // are cleared.
                                if (zone.safe != 1)
                                {
                                    do_round++;
                                    if (do_round > steps_per_round)
                                    {
                                        round();

                                        do_round = 0;

                                        set_ui(ui_type, ui_val);

                                        for (e = 0; e < 4; e++)
                                            potion_cooldown[e] = 0;
                                    }
                                }

                                // Landing on the exact destination of an active, scheduled type 5
                                // NPC runs it. Setting p stops the exit and encounter checks for
                                // this step.
                                for (e = 0; e < zone_npcs; e++)
                                {
                                    b = zone_npc[e];
                                    if (npc[b].active == 1 && npc[b].state != -2 && npc[b].type == 5)
                                    {
                                        if ((npc[b].day_on == 1 && night == 0) || (npc[b].night_on == 1 && night == 1))
                                        {
                                            if (npc[b].dest.x == pc[a].dest.x)
                                            {
                                                if (npc[b].dest.y == pc[a].dest.y)
                                                {
                                                    p = 1;
                                                    do_npc(b);
                                                }
                                            }
                                        }
                                    }
                                }

                                if (p == 0)
                                {
                                    // In a zone with an exit, stepping within 2 tiles of any edge
                                    // starts a 30-tick faded hold toward out_zone. For example,
                                    // with w 50, x of 48 or more qualifies.
                                    if (zone.out_zone > 0)
                                    {
                                        if (x < 2 || y < 2 || x >= zone.w - 2 || y >= zone.h - 2)
                                        {
                                            hold = 30;
                                            hold_mode = 1;
                                            mode_fade = FADE_OUT;

                                            hold_zone = zone.out_zone;
                                            hold_zone_x = zone.out_x;
                                            hold_zone_y = zone.out_y;

                                            click = -1;

                                            p = 1;
                                        }
                                    }
                                }

                                if (p == 0)
                                {
                                    if (zone.safe != 1 && safe_steps < 1)
                                    {
                                        // The encounter chance is 5 unless the tile's block sets
                                        // its own. Since d runs 0 to 99 and the test is d <= c, a
                                        // value of 5 means 6 in 100.
                                        c = 5;
                                        if (grid[x, y] > 0 && block[grid[x, y]].enemy_chance > 0)
                                            c = block[grid[x, y]].enemy_chance;
                                        d = random.Next(0, 100);

                                        if (test_mob > 0 && admin > 0)
                                            d = 0;
                                        if (d <= c)
                                        {
                                            p = 1;

                                            // Zone 107 always uses group 84. A negative group from
                                            // get_mob_group means no fight.
                                            if (zone.id == 107)
                                                e = 84;
                                            else
                                                e = get_mob_group(zone.id, x, y);

                                            if (e >= 0)
                                                if (start_fight(e) == 1 && admin == 0)
                                                    click = -1;
                                        }
                                    }
                                }

                                // While positive, safe_steps suppresses encounters, dropping by
                                // one per completed step.
                                if (safe_steps > 0)
                                    safe_steps--;
                            }
                            else
                            {
                                // dest_reached keeps counting while the leader stands still and is
                                // capped at 300.
                                if (pc[a].loc.dest_reached >= 300)
                                    pc[a].loc.dest_reached = 300;
                            }

                            // The autosave prompt needs save_timer above 30*60 ticks per
                            // configured minute; for 5 minutes that is above 9000. It also needs a
                            // quiet step, a saveable zone, no focus, no hold and more than 60
                            // frames into the mode.
                            if (p == 0 && save_timer > 30 * 60 * save_minutes && zone.dont_save != 1 && mode == 1 && casino_save_wait < 1 && focused == 0 && mode_frame > 60 && hold < 1)
                            {
                                save_timer = 0;
                                ask_autosave();
                            }

                            if (click == 1 && flying < 1)
                            {
                                // The target tile is found either from the action button (controls
                                // 1) or from the screen position.
                                if (controls == 1)
                                {
                                    // With on-screen controls, the action button in the
                                    // bottom-right corner targets the tile the leader faces. The
                                    // tile beyond is used if the faced tile is block 63,
                                    // which appears to act as a counter.
                                    if (click_x > VIEW_W - tile[1662].rect.Width && click_x < VIEW_W && click_y > VIEW_H - tile[1662].rect.Height + ad_offset && click_y < VIEW_H + ad_offset)
                                    {
                                        x = pc[a].dest.x / 32;
                                        y = pc[a].dest.y / 32;
                                        switch (pc[a].face)
                                        {
                                            case 0:
                                                x--;
                                                break;
                                            case 1:
                                                y--;
                                                break;
                                            case 2:
                                                x++;
                                                break;
                                            case 3:
                                                y++;
                                                break;
                                        }
                                        if (grid[x, y] == 63)
                                        {
                                            switch (pc[a].face)
                                            {
                                                case 0:
                                                    x--;
                                                    break;
                                                case 1:
                                                    y--;
                                                    break;
                                                case 2:
                                                    x++;
                                                    break;
                                                case 3:
                                                    y++;
                                                    break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A press outside the action button targets no tile.
                                        x = y = -1;
                                    }
                                }
                                else
                                {
                                    // The offset from screen centre is added to the scaled camera
                                    // and then divided by block_size. For example, camera 400 with
                                    // a click 40 pixels right of centre at block_size 40 gives
                                    // tile 11.
                                    x = (camera.loc.x + (click_x - VIEW_W / 2)) / block_size;
                                    y = (camera.loc.y + (click_y - VIEW_H / 2)) / block_size;
                                }
                                if (x >= 0 && x < zone.w && y >= 0 && y < zone.h)
                                {
                                    for (e = 0; e < zone_npcs; e++)
                                    {
                                        b = zone_npc[e];
                                        // Only non-type-5 NPCs with state 0 or below (other than
                                        // -2) that stand on the target tile and are scheduled now
                                        // respond.
                                        if (npc[b].active == 1 && npc[b].state != -2 && npc[b].type != 5 && npc[b].state <= 0)
                                        {
                                            if (npc[b].dest.x / 32 == x)
                                            {
                                                if (npc[b].dest.y / 32 == y)
                                                {
                                                    if ((npc[b].day_on == 1 && night == 0) || (npc[b].night_on == 1 && night == 1))
                                                    {
                                                        // The click is consumed unless the NPC lets it
                                                        // through. Type 2 and 4 NPCs in state -1 do. So does
                                                        // an NPC whose dir bit for the leader's side is
                                                        // clear: 8 above, 2 below, 1 right, 4 left. An NPC
                                                        // with dir 10 can only be talked to from above or
                                                        // below; other clicks fall through to movement.
                                                        click = -1;
                                                        if (npc[b].type == 4 && npc[b].state == -1)
                                                            click = 1;
                                                        if (npc[b].type == 2 && npc[b].state == -1)
                                                            click = 1;

                                                        if (pc[a].dest.y < npc[b].dest.y & (npc[b].dir & 8) == 0)
                                                            click = 1;
                                                        if (pc[a].dest.y > npc[b].dest.y & (npc[b].dir & 2) == 0)
                                                            click = 1;
                                                        if (pc[a].dest.x > npc[b].dest.x & (npc[b].dir & 1) == 0)
                                                            click = 1;
                                                        if (pc[a].dest.x < npc[b].dest.x & (npc[b].dir & 4) == 0)
                                                            click = 1;

                                                        if (click == -1)
                                                        {
                                                            // x2 acts as a flag for the two-tile reach across a
                                                            // block 63 tile in a straight line.
                                                            x2 = 0;
                                                            if (Math.Abs(x - pc[a].dest.x / 32) == 0 || Math.Abs(y - pc[a].dest.y / 32) == 0)
                                                            {
                                                                if (Math.Abs(x - pc[a].dest.x / 32) == 2 || Math.Abs(y - pc[a].dest.y / 32) == 2)
                                                                {
                                                                    if (x - pc[a].dest.x / 32 == -2 && grid[x + 1, y] == 63)
                                                                        x2 = 1;
                                                                    if (x - pc[a].dest.x / 32 == 2 && grid[x - 1, y] == 63)
                                                                        x2 = 1;
                                                                    if (y - pc[a].dest.y / 32 == -2 && grid[x, y + 1] == 63)
                                                                        x2 = 1;
                                                                    if (y - pc[a].dest.y / 32 == 2 && grid[x, y - 1] == 63)
                                                                        x2 = 1;
                                                                }
                                                            }
                                                            // Talking works when adjacent in a straight line, or
                                                            // two tiles away across a block 63 tile.
                                                            if (x2 == 1 || ((Math.Abs(x - pc[a].dest.x / 32) == 0 || Math.Abs(y - pc[a].dest.y / 32) == 0) && (Math.Abs(x - pc[a].dest.x / 32) <= 1 && Math.Abs(y - pc[a].dest.y / 32) <= 1)))
                                                            {
                                                                // The leader turns to face the NPC before do_npc
                                                                // runs (pc[0] is the same member as pc[a] here).
                                                                if (npc[b].type != 5)
                                                                {
                                                                    if (pc[a].dest.y < npc[b].dest.y)
                                                                        pc[0].face = 3;
                                                                    if (pc[a].dest.y > npc[b].dest.y)
                                                                        pc[0].face = 1;
                                                                    if (pc[a].dest.x < npc[b].dest.x)
                                                                        pc[0].face = 2;
                                                                    if (pc[a].dest.x > npc[b].dest.x)
                                                                        pc[0].face = 0;
                                                                }
                                                                do_npc(b);
                                                            }
                                                            else
                                                            {
                                                                // The hint is placed at the NPC's screen position:
                                                                // tile times block_size, minus the camera, plus half
                                                                // the screen and half a tile.
                                                                m = npc[b].loc.x / 32 * block_size - camera.loc.x + VIEW_W / 2 + block_size / 2;
                                                                n = npc[b].loc.y / 32 * block_size - camera.loc.y + VIEW_H / 2 + block_size / 2;
                                                                float_text(m, n, "Get closer..", Color.White, 0);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // A pending click (1 or 2) turns into a one-tile step. Face codes
                            // match the earlier switch: 0 left, 1 up, 2 right, 3 down.
                            if (click == 1 || click == 2)
                            {
                                if (flying < 1)
                                {
                                    {
                                        if (controls == 1)
                                        {
                                            // The d-pad is tile 1662's rectangle in the
                                            // bottom-left corner. The angle is taken from its
                                            // centre.
                                            if (click_x > 0 && click_x < tile[1662].rect.Width && click_y > VIEW_H - tile[1662].rect.Height + ad_offset && click_y < VIEW_H + ad_offset)
                                            {
                                                // By this table, 45 to 135 degrees steps right, 135
                                                // to 225 down, 225 to 315 left, and anything else
                                                // up.
                                                angle = get_angle(tile[1662].rect.Width / 2, VIEW_H - tile[1662].rect.Height / 2 + ad_offset, click_x, click_y);
                                                if (angle >= 45 && angle < 135)
                                                {
                                                    t = 1;
                                                    pc[a].face = 2;
                                                }
                                                else if (angle >= 135 && angle < 225)
                                                {
                                                    w = 1;
                                                    pc[a].face = 3;
                                                }
                                                else if (angle >= 225 && angle < 315)
                                                {
                                                    t = -1;
                                                    pc[a].face = 0;
                                                }
                                                else
                                                {
                                                    w = -1;
                                                    pc[a].face = 1;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Without on-screen controls, the angle is taken from
                                            // the screen centre, where the leader is drawn.
                                            angle = get_angle(VIEW_W / 2, VIEW_H / 2, click_x, click_y);
                                            if (angle >= 45 && angle < 135)
                                            {
                                                t = 1;
                                                pc[a].face = 2;
                                            }
                                            else if (angle >= 135 && angle < 225)
                                            {
                                                w = 1;
                                                pc[a].face = 3;
                                            }
                                            else if (angle >= 225 && angle < 315)
                                            {
                                                t = -1;
                                                pc[a].face = 0;
                                            }
                                            else
                                            {
                                                w = -1;
                                                pc[a].face = 1;
                                            }
                                        }
                                    }
                                }
                            }

                            // A step is allowed when the next tile is inside the zone, passable
                            // (or the player is admin), and not the exact destination of a solid,
                            // scheduled NPC. Type 2 and 4 NPCs in state -1 never block.
                            p = 0;
                            m = (pc[a].dest.x + t * 32) / 32;
                            n = (pc[a].dest.y + w * 32) / 32;
                            if (m >= 0 && m < zone.w && n >= 0 && n < zone.h)
                            {
                                if (t != 0 || w != 0)
                                {
                                    if (grid_pass[m, n] == 1 || admin == 1)
                                    {
                                        p = 1;
                                        x = pc[a].dest.x + t * 32;
                                        y = pc[a].dest.y + w * 32;
                                        for (e = 0; e < zone_npcs; e++)
                                        {
                                            b = zone_npc[e];
                                            if (npc[b].active == 1 && npc[b].solid == 1 && npc[b].state != -2)
                                            {
                                                if ((npc[b].day_on == 1 && night == 0) || (npc[b].night_on == 1 && night == 1))
                                                {
                                                    if ((npc[b].type != 4 || npc[b].state != -1) && (npc[b].type != 2 || npc[b].state != -1))
                                                    {
                                                        if (npc[b].dest.x == x && npc[b].dest.y == y)
                                                        {
                                                            p = 0;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            if (p == 1)
                            {
                                // Committing a step moves the leader's destination one tile. Each
                                // follower 1 to 3 then targets the current position of the member
                                // ahead, so the party trails in a line.
                                pc[a].dest.x += t * 32;
                                pc[a].dest.y += w * 32;

                                if (t != 0 || w != 0)
                                {
                                    party.moving = 1;
                                    for (e = 1; e < 4; e++)
                                    {
                                        b = e;
                                        pc[b].dest.x = pc[e - 1].loc.x;
                                        pc[b].dest.y = pc[e - 1].loc.y;
                                    }
                                }
                            }

                            pc[a].loc.dest_reached++;
                        }

                        // q is the pixel speed for this tick. It is halved when the leader's
                        // destination block is slow; because q is not reset, the followers move at
                        // the halved speed too.
                        q = (int)party.loc.speed;
                        for (d = 0; d < 4; d++)
                        {
                            a = d;

                            x = pc[a].dest.x / 32;
                            y = pc[a].dest.y / 32;

                            if (a == 0 && block[grid[x, y]].slow > 0)
                                q /= 2;
                            t = w = 0;
                            // Movement is along one axis at a time, x before y. dest_reached is
                            // held at -1 until the destination is reached.
                            if (pc[a].loc.x != pc[a].dest.x || pc[a].loc.y != pc[a].dest.y)
                            {
                                pc[a].loc.dest_reached = -1;

                                if (pc[a].loc.x < pc[a].dest.x)
                                {
                                    pc[a].face = 2;
                                    t = 1;
                                }
                                else if (pc[a].loc.x > pc[a].dest.x)
                                {
                                    pc[a].face = 0;
                                    t = -1;
                                }
                                else if (pc[a].loc.y > pc[a].dest.y)
                                {
                                    pc[a].face = 1;
                                    w = -1;
                                }
                                else if (pc[a].loc.y < pc[a].dest.y)
                                {
                                    pc[a].face = 3;
                                    w = 1;
                                }
                            }

                            pc[a].loc.move_x = pc[a].loc.move_y = 0;
                            if (t != 0 || w != 0)
                            {
                                pc[a].loc.move_x = t * q;
                                pc[a].loc.move_y = w * q;
                            }

                            // move applies move_x/move_y. Then, within q of the destination on
                            // both axes, the position snaps to it. For example, at x 30 with
                            // destination 32 and q 4, move reaches 34, and the difference of 2
                            // snaps it to 32.
                            pc[a].loc = move(pc[a].loc);
                            if (pc[a].loc.x != pc[a].dest.x || pc[a].loc.y != pc[a].dest.y)
                            {
                                if (Math.Abs(pc[a].loc.x - pc[a].dest.x) < q && Math.Abs(pc[a].loc.y - pc[a].dest.y) < q)
                                {
                                    pc[a].loc.x = pc[a].dest.x;
                                    pc[a].loc.y = pc[a].dest.y;
                                }
                            }

                            // rise and sink drift toward the destination block's values by 2 per
                            // tick.
                            if (block[grid[x , y]].rise < pc[a].rise)
                                pc[a].rise -= 2;
                            if (block[grid[x, y]].rise > pc[a].rise)
                                pc[a].rise += 2;

                            if (block[grid[x, y]].sink < pc[a].sink)
                                pc[a].sink -= 2;
                            if (block[grid[x, y]].sink > pc[a].sink)
                                pc[a].sink += 2;
                        }
                    }

                    // The camera follows the leader after movement, using the same scaling as
                    // during flight.
                    camera.loc.fx = pc[0].loc.x + 16;
                    camera.loc.fy = pc[0].loc.y + 16;

                    camera.loc.x = (int)(camera.loc.fx * (block_size / 32f));
                    camera.loc.y = (int)(camera.loc.fy * (block_size / 32f));
                }

                // The clock runs only in mode 1 with no focus and no hold. A full cycle is 54000
                // ticks: the first half is day, the second night.
                if (mode == 1 && focused == 0 && hold < 1)
                {
                    j = 27000;

                    clock++;
                    if (clock >= j * 2)
                        clock = 0;

                    d = clock;
                    if (d < j)//day
                    {
                        if (night == 1)
                        {
                            night = 0;
                        }
                    }

                    if (d >= j)//night
                    {
                        if (night == 0)
                        {
                            night = 1;
                        }
                        d = clock - j;
                    }

                    // clock_dim ramps from 0 to 1 over the first 210 ticks of each half. For
                    // example, clock 27105 is night with d 105, giving 0.5.
                    e = 210;
                    if (d < e)
                    {
                        clock_dim = d / (float)(e);
                    }
                    else
                        clock_dim = 1;

                    update_dynamic_npcs();
                }
            }

            // The stored button fires with its saved type, values and parent window after the
            // world has updated.
            if (r > 0)
            {
                a = r;
                do_button(button[a].type, button[a].val, button[a].val2, button[a].val3, button[a].sval, button[a].win_parent);
            }

            if (npc_finish > 0)
            {
                finish_npc(npc_finish, null);
            }

            // No ad is shown on a tick where a window held focus.
            if (focused == 1)
                show_ad = false;
        }

        /// <summary>
        /// Moves a location by move_x/y plus force_move_x/y and returns the changed copy, which
        /// callers assign back. The target is truncated to whole pixels, so any fraction is lost.
        /// The path is walked in unit steps along the larger axis, with at least 1 step. The last
        /// step lands exactly on the target, and x/fx and y/fy are written whenever their integer
        /// value changes. For example, x 10 with move_x 4 gives 4 steps, passing through 11, 12, 13
        /// and 14.
        /// </summary>
        private loc_struct move(loc_struct source)
        {
            int x, y, state;
            float sp;
            float fx, fy;

            fx = (int)(source.fx + source.move_x + source.force_move_x);
            fy = (int)(source.fy + source.move_y + source.force_move_y);

            float f_x, f_y;
            f_x = fx - source.x;
            f_y = fy - source.y;

            sp = f_y;
            if (Math.Abs(f_x) > Math.Abs(f_y))
                sp = f_x;

            sp = Math.Abs(sp);
            // With no movement, sp is 1 and both per-step deltas are 0, so nothing is written.
            if (sp < 1)
                sp = 1;
            f_x /= sp;
            f_y /= sp;

            float i;
            float lx = source.x, ly = source.y;
            for (i = 1; i <= sp; i++)
            {
                lx += f_x;
                ly += f_y;

                // The final step is set to the exact target so float rounding in the per-step adds
                // cannot leave it short.
                if (i == sp)
                {
                    lx = fx;
                    ly = fy;
                }

                x = (int)lx;
                y = (int)ly;

                if (f_x != 0f)
                {
                    if ((int)lx != source.x)
                    {
                        state = 0;

                        if (state != 1)
                        {
                            source.fx = source.x = x;
                        }
                    }
                }

                if (f_y != 0f)
                {
                    if ((int)ly != source.y)
                    {
                        state = 0;

                        if (state != 1)
                        {
                            source.fy = source.y = y;
                        }
                    }
                }
            }

            return source;
        }

        /// <summary>
        /// Creates a display entry showing tile t at (x, y) that waits delay ticks, rises at speed
        /// 8 and is pulled back toward y with gravity 0.5. It grows toward scale 1.5 and fades to
        /// alpha 0 within a life of 90. It returns the slot index, or 0 when add_disp finds no
        /// slot.
        /// </summary>
        public int bounce_tile(int x, int y, int t, int delay)
        {
            int d;
            int di = 0;

            if ((d = add_disp(x, y, t, 1, 0)) > 0)
            {
                disp[d].dest.alpha = 0;
                disp[d].dest.scale = 1.5f;

                // 80 is used as the fade delay.
                disp[d].loc.alpha_hold = 80;
                disp[d].loc.dur = 90f;
                disp[d].color[0] = Color.White;
                disp[d].loc.turn_speed = 0;
                disp[d].loc.rot = disp[d].dest.rot = 0;
                disp[d].loc.lock_rot = 1;
                disp[d].loc.show_rot = 1;
                disp[d].loc.speed = 8;
                disp[d].loc.hold = delay;
                disp[d].loc.gravity_base = y;
                disp[d].loc.gravity_pull = 0.5f;
                di = d;
            }
            return di;
        }

        /// <summary>
        /// Creates a text-only display entry (tile -1) that draws through draw_disp's text branch
        /// in colour col. It waits delay ticks, drifts at speed 2 and starts fading after 50 ticks
        /// of a 60-tick life. It returns the slot index, or 0 when no slot is free.
        /// </summary>
        public int float_text(int x, int y, string text, Color col, int delay)
        {
            int d;
            int di = 0;

            if ((d = add_disp(x, y, -1, 1, 0)) > 0)
            {
                disp[d].dest.alpha = 0;
                disp[d].loc.alpha_hold = 50;
                disp[d].loc.dur = 60f;
                disp[d].text = text;
                disp[d].color[0] = col;
                disp[d].loc.rot = 0;
                disp[d].loc.lock_rot = 1;
                disp[d].loc.speed = 2;
                disp[d].loc.hold = delay;
                di = d;
            }
            return di;
        }
    }
}
