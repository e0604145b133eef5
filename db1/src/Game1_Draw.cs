/*
 * Renders one frame by drawing everything into the offscreen _renderTarget at the virtual VIEW_W
 * by VIEW_H size, then stretching that target onto the back buffer at the vscreen rectangle.
 * Inside the target, mode picks one scene: cutscene, game over, loading, intro, main menu, fight,
 * casino or world. Once loading is -1, layers are added on top in a fixed order: the window stack
 * with its display items and buttons, then one full-screen overlay (restore notice, rest curtain
 * or mode fade), then the ad box. State is shared with the rest of the class. mode_frame, hold and
 * hold_rest time the animations, the window, button and disp arrays describe the UI, and focused
 * is read once at the top before being cleared for the next frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;

namespace db1
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Runs once per frame. The single-letter locals are scratch values reused by unrelated
        /// sections. Only s and arrow_y, which are set near the top, are meant to carry their
        /// values into later sections.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            int b, g, h, i, j, k, l, m, n, p, q, r, s;
            float t, w, x;
            // a[0] holds how many display items are still waiting to be drawn. It is filled before
            // the window loop and drops by one as each item is drawn.
            int[] a = new int[1];
            // arrow_y shifts bottom-anchored UI. It stays 0 unless the check below sets it to -80,
            // which lifts that UI by 80 pixels.
            int arrow_y = 0;
            string temp;
            Vector2 center;
            Color color;
            // Receives the offsets and origin returned by get_align for tiles and labels.
            align_struct align = new align_struct();

            // draw_happened counts up to 2 and then stops. It can only tell apart zero frames, one
            // frame, and two or more frames.
            if (draw_happened < 2)
                draw_happened++;
            
            // The bottom UI is lifted only when four things hold: loading has finished,
            // PAID_VERSION is not 1, pc[0].stat_cur[7] is above 1, and focused was still 0 from
            // the previous frame. The fight background later uses half of this value, -40.
            if (loading == -1 && PAID_VERSION != 1 && pc[0].stat_cur[7] > 1 && focused == 0)
                arrow_y = -80;
            
            // focused is cleared right after it is read. Its value at the next frame's check
            // therefore comes only from code that sets it after this point.
            focused = 0;
            
            // frot goes up by one per frame only while hold_fight is at least 1. It resets to 0
            // otherwise, and also once it reaches 3600, so it stays within 0 to 3599.
            frot++;
            if (hold_fight < 1 || frot >= 360*10)
                frot = 0;

            // s gates the whole world-overlay section. It becomes 1 only when not resting, not in
            // a shop, and not showing a ui_type 1 or 3 with a non-negative ui_val.
            s = 0;
            if (hold_rest < 1 && busy_shop < 1)
            {
                // The empty branch is the excluded UI case. Only the else sets s, so that UI keeps
                // s at 0 and hides the world overlays.
                if (((ui_type == 1 || ui_type == 3) && ui_val >= 0)){}
                else
                    s = 1;
            }

            // Every draw until the target is released lands in _renderTarget at virtual
            // coordinates. The last step stretches it to the real screen.
            graphics.GraphicsDevice.SetRenderTarget(_renderTarget);

            // Clearing to black means any scene that draws nothing, such as the cutscene when
            // skipped, leaves a black frame.
            GraphicsDevice.Clear(Color.Black);            
            
            // The 3D world is drawn before spriteBatch.Begin so all 2D sprites end up on top of
            // it. The world branch skips draw_world in this same case so the world is not drawn
            // twice.
            if (use_3d == 1 && allow_3d == 1)
                draw_3d_world();

            // One batch with default settings holds all 2D drawing for the frame. Every draw below
            // passes layer depth 1, so what ends up on top depends only on call order.
            spriteBatch.Begin();
            
            if (mode == 14)
            {
                // On low-memory devices, or while cutscene is nonzero, nothing is drawn here,
                // leaving the black clear.
                if (low_mem == 0 && cutscene == 0)
                {
                    // The destination stays 800 by 320 at y 80, while the source rectangle grows
                    // from nothing to 800 by 320 (50 by 16 and 20 by 16). Early frames therefore
                    // show a small top-left corner enlarged, and the view widens until the full
                    // image fits.
                    i = j = 0;
                    q = 50 * 16;
                    r = 20 * 16;
                    // screen slide time
                    m = 1050;
                    // b is when the sprite starts to fall, 60 frames after the 1050-frame slide
                    // ends. l is how many frames the fall lasts.
                    b = m + 60;
                    l = 10;
                    n = 255;
                    
                    // At mode_frame 525, half of m, the source is 400 by 160. The brightness n is
                    // 255 * 525 / 262, which is 510 and is clamped to 255 below. Brightness is
                    // therefore full after the first quarter of the slide.
                    if (mode_frame < m)
                    {
                        q = (int)(q * (mode_frame / (float)m));
                        r = (int)(r * (mode_frame / (float)m));
                        n = (int)(255f * (mode_frame / (float)(m/4)));
                    }
                    if (n > 255)
                        n = 255;
                    
                    // n is used for all four color channels, so the image fades in from black and
                    // from transparent together.
                    spriteBatch.Draw(texture[TEXTURE_CUTSCENE], new Microsoft.Xna.Framework.Rectangle(0, 80, 800, 320), new Rectangle(i, j, q, r), new Color(n, n, n, n), 0f, new Vector2(0, 0), SpriteEffects.None, 1);

                    if (mode_frame > b)
                    {
                        // Tile 6695 is placed at x 200. It starts half its width above the top
                        // edge, so it begins just off screen.
                        k = 6695;
                        i = 200; // sprite x
                        j = -tile[k].rect.Width / 2; // sprite y (just off screen)
                        // drop sprite to the ground
                        if (mode_frame > b + l)
                        {
                            // Once the 10-frame fall is over, t stays at 1 so the sprite rests on
                            // the ground. The closing caption is then drawn as a white copy offset
                            // one pixel down-right, under a tan copy.
                            t = 1.0f;
                            
                            s = 400;
                            p = 420;                            
                            temp = "This story has just begun...";
                            spriteBatch.DrawString(font, temp, new Vector2(s + 1, p + 1), Color.White, 0f, new Vector2(0, 0), 1.0f, SpriteEffects.None, 1);
                            spriteBatch.DrawString(font, temp, new Vector2(s, p), Color.Tan, 0f, new Vector2(0, 0), 1.0f, SpriteEffects.None, 1);
                        }
                        else
                            t = (mode_frame - b) / (float)l;

                        // The sprite is drawn rotated by -80 degrees about its tile centre cx, cy.
                        x = -80;
                        // The distance added simplifies to (VIEW_H - 10) * t. The sprite therefore
                        // moves from -W/2 to VIEW_H - 10 - W/2, where W is the tile width. Halfway
                        // through the fall, at t 0.5, it has dropped (VIEW_H - 10) / 2.
                        j += (int)(((float)(VIEW_H - tile[k].rect.Width)-10 + tile[k].rect.Width) * t);

                        n = 255;
                        spriteBatch.Draw(texture[tile[k].texture], new Rectangle(i, j, tile[k].rect.Width, tile[k].rect.Height), tile[k].rect, Color.White, MathHelper.ToRadians(x), new Vector2(tile[k].cx, tile[k].cy), SpriteEffects.None, 1);
                    }
                }
            }
            else if (mode == 7) // game over
            {
                i = j = 0;
                j = VIEW_H-40;

                temp = "Game Over";
                center = font.MeasureString(temp) / 2;
                // Random.Next excludes its upper bound, so each axis jitters by -4 to 4 pixels
                // every frame. The dark red copy is also scaled slightly larger and drawn behind
                // the steady black copy, which gives a shaking red outline.
                i = -4 + random.Next(0, 9);
                j = -4 + random.Next(0, 9);
                spriteBatch.DrawString(font, temp, new Vector2(VIEW_W/2 + i, 100 + j), Color.DarkRed, 0f, center, 2.1f, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, temp, new Vector2(VIEW_W/2, 100), Color.Black, 0f, center, 2.0f, SpriteEffects.None, 1);
                
                if (PAID_VERSION != 1)
                {
                    temp = "You can remove advertisements and enjoy a larger play area\nby purchasing the paid version from the marketplace.";
                    center = font.MeasureString(temp) / 2;
                }
            }
            else if (mode == 5) // loading  
            {
                // Two lines are centred horizontally, 25 pixels above and 25 pixels below the
                // middle of the view. Each origin is half the measured text size, so each line is
                // centred on its point.
                temp = "Welcome to Dragon's Blade! v(" + VER + ")";
                center = font.MeasureString(temp) / 2;
                spriteBatch.DrawString(font, temp, new Vector2(VIEW_W/2, VIEW_H / 2 - 25), Color.LimeGreen, 0f, center, 0.75f, SpriteEffects.None, 1);
                
                temp = "Loading, Please Wait...";
                center = font.MeasureString(temp) / 2;
                spriteBatch.DrawString(font, temp, new Vector2(VIEW_W/2, VIEW_H / 2 + 25), Color.DarkGreen, 0f, center, 0.50f, SpriteEffects.None, 1);
            }
            else if (mode == 10) // intro  
            {
                // The intro picture is drawn only when low_mem is 0. Otherwise the intro shows
                // only the black clear.
                k = TEXTURE_INTRO;
                i = j = 0;
                if (low_mem == 0)
                spriteBatch.Draw(texture[k], new Rectangle(i, j, VIEW_W, VIEW_H), new Rectangle(i, j, VIEW_W, VIEW_H), Color.White, 0f, new Vector2(0, 0), SpriteEffects.None, 1);
            }
            else if (mode == 3) // main menu  
            {
                i = j = 0;

                k = TEXTURE_MAIN;
                
                // Source and destination are both the top-left VIEW_W by VIEW_H area, so the menu
                // texture is drawn one to one with no scaling.
                spriteBatch.Draw(texture[k], new Rectangle(i, j, VIEW_W, VIEW_H), new Rectangle(i, j, VIEW_W, VIEW_H), Color.White, 0f, new Vector2(0, 0), SpriteEffects.None, 1);
            }
            else if (mode == 11) // fight
            {
                // draw the background image
                GraphicsDevice.Clear(Color.Black);
                // A night tint is applied only in zones whose id is below 101. All other fights
                // use white, which leaves the texture colors unchanged.
                color = Color.White;
                // Darkens the fight background at night, but only in zones whose id is below
                // 101.
                if (night == 1 && zone.id < 101)
                    color = new Color(60, 50, 115);
                
                // fight_scene is a tile index. That tile's sub-rectangle is stretched over the
                // whole view and moved by half of arrow_y.
                p = fight_scene;
                i = 0;
                j = 0;
                
                j += arrow_y/2;

                spriteBatch.Draw(texture[tile[p].texture], new Rectangle(i, j, VIEW_W, VIEW_H), tile[p].rect, color);
                
                // draw_fight runs after the background, so everything it draws sits on top of it.
                draw_fight();
            }
            else if (mode == 13) // casino
            {
                draw_casino();
            }
            else if (mode == 1) // world
            {
                // The overlays inside this block need s to be 1. The clock drawn at the end of the
                // branch appears in the world mode either way.
                if (s == 1)
                {
                    // The 2D world is drawn only when the 3D world was not already drawn at the
                    // top of the frame.
                    if (use_3d != 1 || allow_3d == 0)
                        draw_world();


                    // In dark zones, having no torch (torch_dur not positive) puts a black overlay
                    // at alpha 175 over the view. It also shows a grey No Torch label at the
                    // bottom left with tile 4523 below it.
                    if (zone.dark > 0)
                    {
                        p = 4522;
                        color = Color.White;
                        if (torch_dur <= 0)
                        {
                            spriteBatch.Draw(texture[TEXTURE_OVERLAY], new Rectangle(0, 0, VIEW_W, VIEW_H), new Rectangle(0, 0, VIEW_W, VIEW_H), new Color(0, 0, 0, 175), 0f, new Vector2(0, 0), SpriteEffects.None, 1);
                        }
                        p = 4523;
                        if (torch_dur < 1)
                        {
                            color = new Color(100, 100, 100, 255);
                            temp = "No Torch";
                            center = font.MeasureString(temp) / 2;
                            // The label sits 96 pixels above the bottom edge, lifted further by
                            // arrow_y. The icon is drawn 32 pixels below the label.
                            j = VIEW_H - 16 - 80 + arrow_y;
                            spriteBatch.DrawString(font, temp, new Vector2(60, j), Color.Gray, 0f, center, 0.4f, SpriteEffects.None, 1);
                            j += 32;
                            spriteBatch.Draw(texture[tile[p].texture], new Vector2(60, j), tile[p].rect, color, 0f, new Vector2(tile[p].cx, tile[p].cy), 1, SpriteEffects.None, 1);
                        }
                    }				
                    
                    // This debug line is for admins only. It shows the zone id, the player
                    // position divided by 32, the night flag, and clock over clock_dim. It is
                    // drawn twice, a black copy offset one pixel under a white copy.
                    if (mode == 1 && admin == 1)
                    {
                        temp = "z" + zone.id + " " + (pc[0].loc.x/32) + "," + (pc[0].loc.y/32) + " C(" + night + ")" + clock + "/" + clock_dim;
                        spriteBatch.DrawString(font, temp, new Vector2(1, VIEW_H - 30 + 1), Color.Black, 0.0f, new Vector2(0, 0), .6f, SpriteEffects.None, 1);
                        spriteBatch.DrawString(font, temp, new Vector2(0, VIEW_H - 30), Color.White, 0.0f, new Vector2(0, 0), .6f, SpriteEffects.None, 1);
                    }


                    // Tile 1662 is drawn at the bottom left at alpha 65. Tile 1663 goes at the
                    // bottom right, centred inside a box the size of tile 1662, so both controls
                    // share one footprint size.
                    if (controls == 1)
                    {
                        p = 1662; // control buttons
                        color = new Color(65, 65, 65, 65);
                        spriteBatch.Draw(texture[tile[p].texture], new Rectangle(0, VIEW_H-1-tile[p].rect.Height + arrow_y, tile[p].rect.Width, tile[p].rect.Height), tile[p].rect, color);
                        k = 1663;
                        spriteBatch.Draw(texture[tile[k].texture], new Rectangle(VIEW_W-1-tile[p].rect.Width + (tile[p].rect.Width/2-tile[k].rect.Width/2), VIEW_H-1-tile[p].rect.Height + (tile[p].rect.Height/2-tile[k].rect.Height/2) + arrow_y, tile[k].rect.Width, tile[k].rect.Height), tile[k].rect, color);
                    }

                    m = 120;
                    // The tip shows only during the first 120 frames of the mode, and
                    // only when the tip has more than one character.
                    if (mode_frame < m && focused == 0 && tip_text != null && tip_text.Length > 1)
                    {
                        temp = tip_text;
                        center = font.MeasureString(temp) / 2;
                        
                        // t counts the frames left before frame 120. During the last 30 of them n
                        // shrinks in step: at mode_frame 105, t is 15 and n is 127. Before that, n
                        // stays 255.
                        t = m - mode_frame;
                        if (t <= 30f)
                            n = (int)(255f * (t / 30f));
                        else
                            n = 255;
                        // The window width is the text width plus 32, rounded down to a multiple
                        // of 32. A text 150 wide gives (150 + 32) / 32 = 5, so q is 160.
                        q = (int)(((center.X*2 + 32))/32)*32;
                        r = 96;
                        // The window fades with alpha n - 50, lower than the text. The text gets a
                        // black outline from two copies offset one pixel diagonally on either
                        // side.
                        draw_window(VIEW_W/2 - q/2, VIEW_H-r + arrow_y, q, r, 0, n-50);
                        color = new Color(0, 0, 0, n);
                        spriteBatch.DrawString(font, temp, new Vector2(VIEW_W/2 -1, VIEW_H - 48-1 + arrow_y), color, 0f, center, 0.8f, SpriteEffects.None, 1);
                        spriteBatch.DrawString(font, temp, new Vector2(VIEW_W/2 +1, VIEW_H - 48+1 + arrow_y), color, 0f, center, 0.8f, SpriteEffects.None, 1);
                        color = new Color(n, n, n, n);
                        spriteBatch.DrawString(font, temp, new Vector2(VIEW_W/2, VIEW_H - 48 + arrow_y), color, 0f, center, 0.8f, SpriteEffects.None, 1);
                    }
                    // Shown only outside dynamic zones. The countdown is divided by 30 and shown
                    // as whole seconds, 8 pixels in from the bottom left.
                    if (save_countdown > 0 && zone.dynamic != 1)
                    {
                        temp = "Save lock-out: " + save_countdown/30 + "s";
                        spriteBatch.DrawString(font, temp, new Vector2(8, VIEW_H-20 + arrow_y), Color.Yellow, 0.0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 1);
                    }
				
                    if (zone.id == 107) // hero's tower floor
                    {
                        // sub_zone is shown as the floor number, 16 pixels above the spot used by
                        // the save lock-out line.
                        temp = "Floor " + sub_zone;
                        spriteBatch.DrawString(font, temp, new Vector2(8, VIEW_H-20-16 + arrow_y), Color.White, 0.0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 1);
                    }
                }

                // clock / 54000 is the fraction of a full day, and times 24 it gives hours past 6
                // am. Clock 27000 gives 12 + 6 = 18, shown as 6 pm. Clock 45000 gives 20 + 6 = 26,
                // which wraps to 2 and shows as 2 am.
                t = clock / 54000f;
                m = (int)(t * 24f) + 6; // clock starts at 6am
                if (m >= 24)
                    m -= 24;
                if (m < 12)
                    temp = "am";
                else
                    temp = "pm";
                // For 12-hour display, hour 0 shows as 12 am, hour 12 stays 12 pm, and hours 13 to
                // 23 lose 12.
                if (m == 0)
                    m = 12;
                if (m > 12)
                    m -= 12;
                temp = m + " " + temp;

                // The hour label is drawn at 0.4 scale near the top right, 62 pixels in from the
                // right edge.
                center = font.MeasureString(temp) * 0.4f / 2;
                spriteBatch.DrawString(font, temp, new Vector2(VIEW_W - 62, 0), Color.White, 0.0f, center, 0.4f, SpriteEffects.None, 1);
            }
                
            if (mode == 1 || mode == 11)
            {
                // In dynamic zones the instance timer is shown in seconds, as instance_timer
                // divided by 30. In the world it sits at the bottom left, lifted by arrow_y. In
                // fights it sits at x VIEW_W - 90, y 215, clear of the fight UI.
                if (zone.dynamic == 1)
                {
                    temp = "Time: " + instance_timer / 30 + "s";
                    i = 4;
                    j = VIEW_H - 20 + arrow_y;
                    if (mode == 11)
                    {
                        i = VIEW_W - 90;
                        j = 215;
                    }
                    spriteBatch.DrawString(font, temp, new Vector2(i, j), Color.Yellow, 0.0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 1);
                }
            }
                
            // The whole UI layer and every overlay below are drawn only after loading has reached
            // -1. During loading, only the scene itself appears.
            if (loading == -1)
            {    
                // In the world, an active boost shows its remaining count divided by 30, drawn at
                // half scale with a shadow. Tile 1742 spins one degree per frame about its centre
                // near the bottom right.
                if (boost_ad_watched > 0 && mode == 1)
                {
                    p = 1742; // magic
                    x = mode_frame % (360);
                    temp = "Boost Active (" + boost_ad_watched / 30 + ")";
                    center = font.MeasureString(temp) * 0.50f;
                    i = VIEW_W - 86 - (int)center.X - 6;
                    j = VIEW_H - 86 + 12 + 30 - (int)center.Y;
                    spriteBatch.DrawString(font, temp, new Vector2(i, j + 34), Color.Black * 0.66f, 0f, new Vector2(0, 0), 0.50f, SpriteEffects.None, 1);
                    spriteBatch.DrawString(font, temp, new Vector2(i - 1, j + 33), Color.LimeGreen, 0f, new Vector2(0, 0), 0.50f, SpriteEffects.None, 1);
                    spriteBatch.Draw(texture[tile[p].texture], new Vector2(VIEW_W - 86 - tile[p].rect.Width / 2 - 2, VIEW_H - 86 + 12 + 30), tile[p].rect, Color.White * 0.75f, MathHelper.ToRadians(x), new Vector2(tile[p].rect.Width / 2, tile[p].rect.Height / 2), 1f, SpriteEffects.None, 1);
                }
                
                // This counts active, non-held display items in slots 1 to 299; slot 0 is never
                // counted. A count of 0 lets the window loop skip its scan for items.
                a[0] = 0;
                i = 1;
                while (disp != null && i < 300)
                {
                    if (disp[i].active == 1 && disp[i].loc.hold == 0)
                        a[0] += 1;
                    i++;
                }
                
                // Windows are drawn in index order, so higher indices appear on top. After each
                // window come its display items and then its buttons, so they sit above that
                // window but below later ones.
                i = 0;
                while (i < windows)
                {
                    if (window[i].active == 1)
                    {
                        // The opening animation is driven by t = (6 - opening) / 6. With opening
                        // 3, t is 0.5: the window is drawn half size about its own centre at half
                        // its alpha. A focused window also dims the scene behind it at alpha 75.
                        if (window[i].opening > 0)
                        {
                            t = (6f - window[i].opening) / 6f;
                            
                            if (window[i].focus == 1)
                            {
                                n = (int)(150f*t);
                                spriteBatch.Draw(texture[TEXTURE_OVERLAY], new Rectangle(0, 0, VIEW_W, VIEW_H), new Rectangle(0, 0, VIEW_W, VIEW_H), new Color(0, 0, 0, n), 0f, new Vector2(0, 0), SpriteEffects.None, 1);
                            }
                            
                            n = window[i].alpha;
                            q = (int)(window[i].w * t);
                            r = (int)(window[i].h * t);
                            m = window[i].x + window[i].w/2-(int)(window[i].w * t/2f);
                            j = window[i].y + window[i].h/2-(int)(window[i].h * t/2f);
                            // Width and height are kept at least 1 pixel, so a window that has
                            // only just started opening still gets a valid rectangle.
                            if (q < 1)
                                q = 1;
                            if (r < 1)
                                r = 1;
                            
                            n = (int)(n * t);

                            if (window[i].transparent != 1)
                            {
                                // While opening, only windows other than the first and last get a
                                // frame drawn.
                                if (i > 0 && i < windows-1)
                                    draw_window(m, j, q, r, window[i].show_title, n);
                            }
                        }
                        else
                        {
                            // Once open, a focused window dims everything drawn before it at alpha
                            // 150. In fights this happens only when fight_mode is 1, 2 or 24.
                            if (window[i].focus == 1)
                            {
                                if (mode != 11 || (mode == 11 && (fight_mode == 1 || fight_mode == 2 || fight_mode == 24)))
                                {
                                    n = 150;
                                    spriteBatch.Draw(texture[TEXTURE_OVERLAY], new Rectangle(0, 0, VIEW_W, VIEW_H), new Rectangle(0, 0, VIEW_W, VIEW_H), new Color(0, 0, 0, n), 0f, new Vector2(0, 0), SpriteEffects.None, 1);
                                }
                            }
                                
                            n = window[i].alpha;
                            if (window[i].transparent != 1)
                                draw_window(window[i].x, window[i].y, window[i].w, window[i].h, window[i].show_title, n);
                            
                            // The title is centred 14 pixels below the window top at 0.75 scale,
                            // with a one-pixel black shadow, and faded by the window alpha. An
                            // optional tile icon sits near the top-left corner, placed by the
                            // tile's own centre.
                            if (window[i].show_title == 1)
                            {
                                if (window[i].title != null)
                                {
                                    temp = window[i].title;
                                    center = font.MeasureString(temp) / 2;
                                    
                                    color = new Color(0, 0, 0, n);
                                    
                                    spriteBatch.DrawString(font, temp, new Vector2(window[i].x + window[i].w/2 + 1, window[i].y + 16-2 + 1), color, 0f, center, 0.75f, SpriteEffects.None, 1);
                                    color = new Color(n, n, n, n);
                                    spriteBatch.DrawString(font, temp, new Vector2(window[i].x + window[i].w/2, window[i].y + 16-2), color, 0f, center, 0.75f, SpriteEffects.None, 1);
                                }
                                
                                if (window[i].tile > 0)
                                {
                                    p = window[i].tile;
                                    color = new Color(n, n, n, n);
                                    spriteBatch.Draw(texture[tile[p].texture], new Rectangle(window[i].x + 16, window[i].y + 16-1, tile[p].rect.Width, tile[p].rect.Height), tile[p].rect, color, 0f, new Vector2(tile[p].cx, tile[p].cy), SpriteEffects.None, 1);
                                }
                            }

                            // Window-specific drawing runs for every open window before its text
                            // content. A map window (type 17) also draws the map, but only in the
                            // world mode.
                            draw_window_special(i);
                            if (mode == 1 && window[i].type == 17) // map
                            {
                                draw_map();
                            }
                            
                            // Shows the current info string cut to its first chars characters,
                            // wrapped to the window width minus 8. chars must not exceed that
                            // string's length, because Substring throws otherwise. Both the info
                            // index and the array entry are checked first.
                            if (window[i].mode == 1) // choose info
                            {
                                if (window[i].cur_info < window[i].infos && window[i].info[window[i].cur_info] != null)
                                {
                                    w = window[i].text_scale;
                                    temp = wrap_text(window[i].info[window[i].cur_info].Substring(0, window[i].chars), window[i].w - 8, w);

                                    color = new Color(n, n, n, n);
                                    j = 0;
                                    // When a title is shown, the text starts 32 pixels lower so it
                                    // clears the title row.
                                    if (window[i].show_title == 1)
                                        j = 32;
                                    spriteBatch.DrawString(font, temp, new Vector2(window[i].x + 1 + 4, window[i].y + j + 1), Color.Black, 0f, new Vector2(0, 0), w, SpriteEffects.None, 1);
                                    spriteBatch.DrawString(font, temp, new Vector2(window[i].x + 4, window[i].y + j), color, 0f, new Vector2(0, 0), w, SpriteEffects.None, 1);
                                }
                            }
                            else if (window[i].mode == 2) // input (v)
                            {
                                w = window[i].text_scale;
                                j = 0;
                                // The prompt is wrapped to the window width minus 8 at text_scale.
                                // Like the info text, it moves down 32 pixels when a title shows.
                                if (window[i].prompt != null)
                                {
                                    temp = wrap_text(window[i].prompt, window[i].w - 8, w);
                                    
                                    if (window[i].show_title == 1)
                                        j = 32;
                                    color = new Color(0, 0, 0, n);
                                    spriteBatch.DrawString(font, temp, new Vector2(window[i].x + 1 + 4, window[i].y + j + 1), Color.Black, 0f, new Vector2(0, 0), w, SpriteEffects.None, 1);
                                    color = new Color(n, n, n, n);
                                    spriteBatch.DrawString(font, temp, new Vector2(window[i].x + 4, window[i].y + j), color, 0f, new Vector2(0, 0), w, SpriteEffects.None, 1);                                
                                }

                                // The input field is a black strip 40 high, inset 11
                                // pixels on each side. It sits below the prompt and moves 32
                                // pixels further down when a title shows.
                                if (window[i].input_len > 0)
                                {
                                    j = 40;
                                    if (window[i].show_title == 1)
                                        j += 32;
                                    spriteBatch.Draw(texture[TEXTURE_OVERLAY], new Rectangle(window[i].x + 11, window[i].y + j, window[i].w - 22, 40), new Rectangle(0, 0, window[i].w - 22, 40), new Color(0, 0, 0, 255), 0f, new Vector2(0, 0), SpriteEffects.None, 1);

                                    // The typed text is drawn at 0.85 scale in yellow, 22 pixels
                                    // from the window's left edge, with a black shadow.
                                    if (window[i].input != null)
                                    {
                                        w = 0.85f;
                                        temp = window[i].input;
                                        color = Color.Yellow;
                                        spriteBatch.DrawString(font, temp, new Vector2(window[i].x + 1 + 22, window[i].y + j + 1), Color.Black, 0f, new Vector2(0, 0), w, SpriteEffects.None, 1);
                                        spriteBatch.DrawString(font, temp, new Vector2(window[i].x + 22, window[i].y + j), color, 0f, new Vector2(0, 0), w, SpriteEffects.None, 1);
                                    }

                                    // g is the cursor's x offset inside the field. It is 11 when
                                    // there is no input, or 11 plus the text width at 0.85 scale
                                    // plus 2. Input 100 pixels wide gives 11 + 85 + 2 = 98.
                                    g = 11;
                                    color = new Color(0, 255, 0, 255);

                                    if (window[i].input != null)
                                    {
                                        center = font.MeasureString(window[i].input);
                                        g += (int)(center.X*0.85f) + 2;
                                        
                                        // When the input is within one character of input_len, the
                                        // cursor moves back 15 pixels and turns red to show the
                                        // field is nearly full.
                                        if (window[i].input.Length >= window[i].input_len-1)
                                        {
                                            g -= 15;
                                            color = new Color(255, 0, 0, 255);
                                        }
                                    }
                                        
                                    // The cursor is a 15 by 5 bar, 30 pixels into the field. It is
                                    // drawn only on even ani_frame values, so it blinks.
                                    if (ani_frame % 2 == 0)
                                    {
                                        spriteBatch.Draw(texture[TEXTURE_OVERLAY], new Rectangle(window[i].x + 11 + g, window[i].y + j + 30, 15, 5), new Rectangle(0, 0, 15, 5), color, 0f, new Vector2(0, 0), SpriteEffects.None, 1);
                                    }
                                }
                            }
                        }
                    }
                    
                    // Items tied to window i are drawn after that window (for i above 0). Items
                    // whose win is 0 are held until the last window, so they end up above every
                    // window.
                    if (a[0] > 0)
                    {
                        j = 1;
                        while (disp != null && j < 300)
                        {
                            if (disp[j].active == 1 && disp[j].loc.hold == 0)
                            {
                                if ((disp[j].win == i && i > 0) || (i == windows-1 && disp[j].win == 0))
                                {
                                    draw_disp(j);
                                    a[0] -= 1;
                                }
                            }
                            j++;
                        }
                    }
                    
                    // Window 0 always gets its buttons drawn, with the global buttons count as its
                    // limit. Other windows get theirs only once done, active and fully opened. m
                    // counts down per drawn button, so the scan stops early once they are all
                    // found.
                    if (i == 0 || (window[i].done == 1 && window[i].active == 1 && window[i].opening < 1))
                    {
                        m = window[i].buttons;
                        
                        if (i == 0)
                            m = buttons;
                        
                        j = 0;
                        while (j < buttons)
                        {
                            if (m < 1)
                                break;
                            
                            if (button[j].win_parent == i && button[j].active == 1)
                            {
                                // A button whose win_mode is 0 shows in every mode of its window.
                                // Any other win_mode must match the window's current mode.
                                if (button[j].win_mode == window[button[j].win_parent].mode || button[j].win_mode == 0)
                                {
                                    m--;
                                    
                                    g = window[i].x + button[j].rect.Left;
                                    h = window[i].y + button[j].rect.Top;
                                    
                                    // A clicked button is shifted right and down by its clicked
                                    // value, so it appears pressed in.
                                    if (button[j].clicked > 0)
                                    {
                                        g += button[j].clicked;
                                        h += button[j].clicked;
                                    }
                                    
                                    // A selected button gets tile 32 behind it, spun one degree
                                    // per frame about the button centre at 1.5 times the button
                                    // scale, tinted light blue.
                                    if (button[j].selected == 1)
                                    {
                                        w = button[j].scale*1.5f;
                                        x = mode_frame % 360;
                                        p = 32; // radial gradient button flash
                                        color = Color.LightBlue;
                                        spriteBatch.Draw(texture[tile[p].texture], new Vector2(g + button[j].rect.Width/2, h + button[j].rect.Height/2), tile[p].rect, color, MathHelper.ToRadians(x), new Vector2(tile[p].cx, tile[p].cy), w, SpriteEffects.None, 1);
                                    }

                                    // bar
                                    if (button[j].bar_w > 0)
                                    {
                                        // The bar background is 75 less opaque than
                                        // the window. The filled part is bar_pct of the width, so
                                        // bar_pct 0.5 on a 100-wide bar fills 50 pixels.
                                        color = new Color(0, 0, 0, window[i].alpha-75);
                                        spriteBatch.Draw(texture[TEXTURE_OVERLAY], new Rectangle(g, h, button[j].bar_w, button[j].bar_h), new Rectangle(0, 0, button[j].bar_w, button[j].bar_h), color);
                                        
                                        k = 1651; // white
                                        q = (int)(button[j].bar_w * button[j].bar_pct);
                                        spriteBatch.Draw(texture[tile[k].texture], new Rectangle(g, h, q, button[j].bar_h), tile[k].rect, button[j].bar_color);
                                    }
                                    
                                    {
                                        // Each of the button's tiles is drawn in order, and
                                        // entries of 0 are skipped. Animated tiles show frame
                                        // (ani_frame / 2) mod frames, so each frame lasts two
                                        // ani_frame steps. Fights and type 11 buttons keep the
                                        // base tile.
                                        l = 0;
                                        while (l < button[j].tiles)
                                        {
                                            p = button[j].tile[l]; // graphic
                                            
                                            if (p > 0)
                                            {                                            
                                                if (tile[p].frames > 1 && mode != 11)
                                                {
                                                    p = tile[p].frame[(ani_frame/2) % tile[p].frames];
                                                    if (button[j].type == 11)
                                                        p = button[j].tile[l];
                                                }
                                                
                                                // get_align places the tile inside the button
                                                // rectangle scaled by the button scale, according to
                                                // that tile's align entry. The result gives the draw
                                                // position and origin.
                                                w = button[j].scale;
                                                
                                                // align into rect
                                                align = get_align(new Rectangle(0, 0, (int)(button[j].rect.Width * w), (int)(button[j].rect.Height * w)), tile[p].rect, button[j].align[l]);
                                                
                                                color = button[j].color[l];
                                                // A disabled button overrides every tile's own color
                                                // with a dim, mostly transparent grey.
                                                if (button[j].disabled == 1)
                                                    color = new Color(45, 45, 45, 45);
                                                
                                                spriteBatch.Draw(texture[tile[p].texture], new Vector2(g + align.tx, h + align.ty), tile[p].rect, color, 0f, new Vector2(align.cx*w, align.cy*w), w, SpriteEffects.None, 1);
                                            }
                                            
                                            l++;
                                        }
                                    }

                                    if (button[j].text_label != null)
                                    {
                                        temp = button[j].text_label;
                                        
                                        center = font.MeasureString(temp);
                                        // The label is aligned inside the unscaled button
                                        // rectangle using its measured size and align_label.
                                        align = get_align(button[j].rect, new Rectangle(0, 0, (int)center.X, (int)center.Y), button[j].align_label);
                                        
                                        if (button[j].type == 1 && window[button[j].win_parent].buttons == 1)
                                        {
                                            n = 255 - (ani_frame % 2) * 125;
                                            color = new Color(n, n, n, 255);
                                        }
                                        
                                        // The label scale is 0.35 plus a quarter of
                                        // text_label_scale, or of the button scale when
                                        // text_label_scale is 0. A button scale of 1 gives 0.6.
                                        if (button[j].text_label_scale == 0.0f)
                                            w = 0.35f + (button[j].scale * 0.25f);
                                        else
                                            w = 0.35f + (button[j].text_label_scale * 0.25f);

                                        center = new Vector2(align.cx, align.cy);
                                        
                                        // The black shadow uses the window alpha, or alpha 20 when
                                        // disabled. The label itself is grey at window alpha when
                                        // the button has a first tile or the window is
                                        // see-through. Otherwise it uses the button's first color,
                                        // and disabled overrides it with dim grey.
                                        color = new Color(0, 0, 0, window[i].alpha);
                                        if (button[j].disabled == 1)
                                            color = new Color(0, 0, 0, 20);
                                        spriteBatch.DrawString(font, temp, new Vector2(g + align.tx + 1, h + align.ty + 1), color, 0f, center, w, SpriteEffects.None, 1);
                                        if (button[j].tile[0] > 0 || window[i].alpha < 255)
                                            color = new Color(window[i].alpha, window[i].alpha, window[i].alpha, window[i].alpha);
                                        else
                                            color = button[j].color[0];
                                        if (button[j].disabled == 1)
                                            color = new Color(70, 70, 70, 70);
                                        
                                        spriteBatch.DrawString(font, temp, new Vector2(g + align.tx, h + align.ty), color, 0f, center, w, SpriteEffects.None, 1);
                                    }
                                    
                                    if (button[j].text_tile != null)
                                    {
                                        // text_tile is placed 20 pixels right of the button, at
                                        // scale 0.25 plus a quarter of the button scale. It is
                                        // wrapped to the room left in the window minus 16, but
                                        // only when that room exceeds 100 pixels.
                                        w = 0.25f + (button[j].scale * 0.25f);

                                        q = button[j].rect.Width + 20;
                                        if (window[i].w - (button[j].rect.X + q) - 16 > 100)
                                            temp = wrap_text(button[j].text_tile, window[i].w - (button[j].rect.X + q) - 16, w);
                                        else
                                            temp = button[j].text_tile;
                                        center = font.MeasureString(temp);
                                        align = get_align(new Rectangle(0, 0, window[i].w - (button[j].rect.X + q) - 16, button[j].rect.Height), new Rectangle(0, 0, (int)center.X, (int)center.Y), button[j].align_text);
                                        
                                        // The horizontal offset and origin are zeroed so the text
                                        // starts flush with its area. Only the vertical alignment
                                        // from get_align is kept.
                                        align.tx = align.cx = 0;
                                        center = new Vector2(align.cx, align.cy);
                                        
                                        color = new Color(0, 0, 0, window[i].alpha);
                                        spriteBatch.DrawString(font, temp, new Vector2(g + q + align.tx + 1, h + align.ty + 2), color, 0f, center, w, SpriteEffects.None, 1);
                                        color = new Color(window[i].alpha, window[i].alpha, window[i].alpha, window[i].alpha);
                                        spriteBatch.DrawString(font, temp, new Vector2(g + q + align.tx, h + align.ty), color, 0f, center, w, SpriteEffects.None, 1);
                                    }
                                }
                            }
                            j++;
                        }
                    }
                    
                    i++;
                }
                
                // Only one of the restore notice, the rest curtain and the mode fade is drawn, in
                // that priority. Each of them covers the UI drawn above.
                if (restoring > 0)
                {
                    i = j = 0;
                    spriteBatch.Draw(texture[TEXTURE_OVERLAY], new Rectangle(i, j, VIEW_W, VIEW_H), new Rectangle(i, j, VIEW_W, VIEW_H), new Color(0, 0, 0, 150), 0f, new Vector2(0, 0), SpriteEffects.None, 1);
                    temp = "Downloading backup...";
                    center = font.MeasureString(temp) / 2;
                    spriteBatch.DrawString(font, temp, new Vector2(VIEW_W/2, VIEW_H / 2), Color.White, 0f, center, 1.5f, SpriteEffects.None, 1);
                }
                else if (hold_rest > 0)
                {
                    // The rest curtain runs for hold_rest 90 to 149. There t = (hold_rest - 90) /
                    // 60, and black bars of height VIEW_H / 2 * (1 - t) at alpha 255 * (1 - t)
                    // cover the top and bottom. At 120, each bar is a quarter of the view at alpha
                    // 128.
                    m = 60;
                    if (hold_rest < 90 + m)
                    {
                        j = hold_rest - 90;
                    
                        t = j / (float)m;
                        
                        // Below 90, t is negative, so n is clamped to 255 and the bars together
                        // cover the whole view.
                        n = 255 - (int)(255f * t);
                        if (n > 255)
                            n = 255;
                        
                        i = j = 0;
                        color = new Color(0, 0, 0, n);
                        r = (int)(VIEW_H / 2 * (1f - t));
                        spriteBatch.Draw(texture[TEXTURE_OVERLAY], new Rectangle(i, j, VIEW_W, r), new Rectangle(i, j, VIEW_W, r), color, 0f, new Vector2(0, 0), SpriteEffects.None, 1);
                        spriteBatch.Draw(texture[TEXTURE_OVERLAY], new Rectangle(i, VIEW_H-1 - r, VIEW_W, r), new Rectangle(i, j, VIEW_W, r), color, 0f, new Vector2(0, 0), SpriteEffects.None, 1);
                    }
                }
                else if (mode_fade != FADE_NONE)
                {
                    // The fade-in darkens the first 20 frames of a mode, from 255 at frame 0 down
                    // to 12 at frame 19. The fade-out darkens as hold drops below 20, giving 128
                    // at hold 10 and 255 at hold 0. With FADE_IN_OUT, the fade-out value wins
                    // whenever it applies.
                    m = 20;
                    n = 0;
                    if (mode_fade == FADE_IN || mode_fade == FADE_IN_OUT)
                    {
                        if (mode_frame < m)
                        {
                            n = 0;
                            t = (m - mode_frame);
                            n = (int)(255f * (t / m));
                        }
                    }
                    if (mode_fade == FADE_OUT || mode_fade == FADE_IN_OUT)
                    {
                        if (hold < m)
                        {
                            n = 255;
                            t = hold;
                            n = 255 - (int)(255f * (t / m));
                        }
                    }
                    
                    i = j = 0;
                    // A zero result draws nothing, so a finished fade costs no extra draw.
                    if (n > 0)
                    {
                        spriteBatch.Draw(texture[TEXTURE_OVERLAY], new Rectangle(i, j, VIEW_W, VIEW_H), new Rectangle(i, j, VIEW_W, VIEW_H), new Color(0, 0, 0, n), 0f, new Vector2(0, 0), SpriteEffects.None, 1);
                    }
                }
                
                // The ad area is drawn only when PAID_VERSION is not 1, loading is done and
                // show_ad is set. When no_ad is positive and both target_ad and no_ad_target are
                // non-negative, it is a box with a 3-pixel white border showing
                // ad[no_ad_target].name and a prompt. Otherwise it is a solid black box at adx,
                // ady.
                if (PAID_VERSION != 1 && loading == -1 && show_ad == true)
                {
                    if (no_ad > 0 && target_ad >= 0 && no_ad_target >= 0)
                    {
                        spriteBatch.Draw(texture[TEXTURE_OVERLAY], new Rectangle(adx, ady, ad_w, ad_h), new Rectangle(0, 0, ad_w, ad_h), new Color(255, 255, 255, 255), 0f, new Vector2(0, 0), SpriteEffects.None, 1);
                        spriteBatch.Draw(texture[TEXTURE_OVERLAY], new Rectangle(adx+3, ady+3, ad_w-6, ad_h-6), new Rectangle(0, 0, ad_w-6, ad_h-6), new Color(0, 0, 0, 255), 0f, new Vector2(0, 0), SpriteEffects.None, 1);
                        temp = ad[no_ad_target].name;
                        center = font.MeasureString(temp) / 2;
                        spriteBatch.DrawString(font, temp, new Vector2(adx + ad_w/2, ady + ad_h/2 - 10), Color.White, 0f, center, 0.6f, SpriteEffects.None, 1);
                        
                        temp = "(click here)";
                        center = font.MeasureString(temp) / 2;
                        spriteBatch.DrawString(font, temp, new Vector2(adx + ad_w/2, ady + ad_h - center.Y - 5), Color.Gray, 0f, center, 0.45f, SpriteEffects.None, 1);
                    }
                    else
                    {
                        spriteBatch.Draw(texture[TEXTURE_OVERLAY], new Rectangle(adx, ady, ad_w, ad_h), new Rectangle(0, 0, ad_w, ad_h), new Color(0, 0, 0, 255), 0f, new Vector2(0, 0), SpriteEffects.None, 1);
                    }
                    
                    if (admin > 0)
                    {
                        // The admin line above the ad box shows the current and target ad, plus
                        // ad_dur divided by 30. It then shows either the test ad's index and name,
                        // or the current ad's id when no_ad is 0.
                        temp = "AD: " + cur_ad + "/" + target_ad + " " + ad_dur/30 + "s ";
                        if (test_cats == 1)
                        {
                            temp += "(T" + cur_test_ad + ") " + ad[cur_test_ad].name;
                        }
                        else if (no_ad == 0)
                        {
                            temp += ad[cur_ad].ad_id;
                        }
                        spriteBatch.DrawString(font, temp, new Vector2(adx, ady-30), Color.White, 0.0f, new Vector2(0, 0), 0.75f, SpriteEffects.None, 1);
                    }
                }
            }
            (spriteBatch).End();
            
            // Releasing the target switches drawing back to the back buffer, where the finished
            // virtual frame can be used as a texture.
            graphics.GraphicsDevice.SetRenderTarget(null);
            
            spriteBatch.Begin();
            // The whole virtual frame is stretched into the vscreen rectangle in a second batch.
            // Every coordinate above is in VIEW_W by VIEW_H space, whatever the real screen size.
            spriteBatch.Draw(_renderTarget, new Rectangle((int)vscreen_x, (int)vscreen_y, (int)vscreen_w, (int)vscreen_h), new Rectangle(0, 0, _renderTarget.Width, _renderTarget.Height), Color.White);
            spriteBatch.End();

            // The base Game Draw is still called last, after the frame has been presented to the
            // back buffer.
            base.Draw(gameTime);
        }
    }
}
