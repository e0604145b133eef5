/*
 * Draws the combat screen for one frame. It draws a loot icon once the fight is over, then up to
 * eight enemy slots, then the four party members, and in message mode 15 a scrolling message
 * window. Everything is read from shared game state: enemy, pc, fpc, the fight_* fields,
 * mode_frame and random. The only writes are per-frame counters such as total_dur, each member's
 * fpc action pose, and particle effects spawned through add_disp. The three helper methods at the
 * end turn action, choice and target codes into the text for queued-action labels. It only issues
 * SpriteBatch draw calls, so it has to run between the batch's Begin and End.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace db1
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
		public void draw_fight()
        {
            int i, x, y, pi, xx, yy, yo, mode, no, yoffset, count, tid;
            float scale, vscale;
            Vector2 diff;
            Color fcol, col;

			// yoffset becomes -80 only when PAID_VERSION is 0 and pc[0].stat_cur[7] is above 1;
			// the message window later uses it to move up, shrink and drop its backdrop alpha to
			// 0.
			yoffset = 0;

			if (PAID_VERSION == 0 && pc[0].stat_cur[7] > 1)
			{
				yoffset = -80;
			}

			// Loot icon uses tile 1654, or 1655 when loot_dropped is 2, centred 72 px above the
			// screen centre at 1.25 scale, and only once fight_over is 1.
			if (loot_dropped > 0 && fight_over == 1)
			{
				yy = 1654;
				if (loot_dropped == 2) { yy = 1655; }
				spriteBatch.Draw(texture[tile[yy].texture], new Vector2(VIEW_W / 2, VIEW_H / 2 - 72), tile[yy].rect, Color.White, 0, new Vector2(tile[yy].cx, tile[yy].cy), 1.25f, SpriteEffects.None, 1);
			}


			// Only active slots with a nonzero killed value are drawn; killed == -1 is treated as
			// alive further down, and a positive killed value fades the sprite.
			for (pi = 0; pi < 8; pi++)
            {
                if (enemy[pi].active == 1 && enemy[pi].killed != 0)
                {
                    i = 255;
                    // i is the alpha used for the whole enemy. A living enemy gets 255; a dying
                    // one scales with killed, so killed 30 gives 255*30/60 = 127.
                    if (enemy[pi].killed > 0) { i = (int)(255 * (enemy[pi].killed / 60.0f)); }
                    else
                    if (enemy[pi].mob.mod >= 2 || enemy[pi].mob_id == 299)
                    {
                        fcol = Color.White;

                        // Living enemies with mob.mod of at least 2, or mob_id 299, emit
                        // particles. Ids 120 and 238 use a fixed emitter point, tile 1690, every
                        // 3rd frame, and a random 0.5 or 0.35 scale with a small x shift. Others
                        // emit every 10th frame at a random x across mob.width with a random tile
                        // from 1690 to 1697, except 299, which is forced to tile 1691 at half
                        // scale.
                        x = enemy[pi].x; y = enemy[pi].y;
                        if (enemy[pi].mob_id == 120) { xx = x + 73 + 40; scale = 0.5f; if (random.Next(0, 2) == 0) { scale = 0.35f; xx -= 14; } yy = y + 50 + 24; count = 3; tid = 1690; }
                        else
                        if (enemy[pi].mob_id == 238) { xx = x + 134 + 32; scale = 0.5f; if (random.Next(0, 2) == 0) { scale = 0.35f; xx -= 9; } yy = y + 34; count = 3; tid = 1690; }
                        else
                        {
                            xx = x; yy = y; count = 10;
                            xx += random.Next(0, enemy[pi].mob.width);
                            tid = 1690 + random.Next(0, 8);
                            scale = 1;
                            if (enemy[pi].mob_id == 299) { tid = 1691; scale = 0.5f; }
                        }
						if (mode_frame % count == 0)
						{
							
							// add_disp returns a slot index, and only a positive result is
							// configured: fixed scale, no rotation but a random spin speed, alpha
							// starting at 175 with dest alpha 0, and random start and end speeds.
							if ((no = add_disp(xx, yy, tid, 1, 0)) > 0)
							{
								disp[no].loc.scale = disp[no].dest.scale = scale;

								disp[no].loc.rot = 0;
								disp[no].loc.lock_rot = 1;
								disp[no].loc.show_rot = 0;
								disp[no].loc.spin_speed = random.Next(1, 3);
								disp[no].loc.dur = 30;
								disp[no].loc.alpha = 175;
								disp[no].loc.alpha_hold = 5;

								disp[no].dest.alpha = 0;
								disp[no].loc.speed = random.Next(2, 4);
								disp[no].dest.speed = random.Next(4, 12);
								disp[no].color[0] = fcol;
							}
						}
                    }

                    yy = enemy[pi].tile;
                    yo = 12;
                    // Shadow: the bottom 12 px of the enemy's tile, drawn in black squeezed into a
                    // 12 px strip at the sprite's feet (offset by mob.rise). Its alpha is i - 155,
                    // which is 100 for a living enemy.
                    spriteBatch.Draw(renderTarget, new Rectangle(enemy[pi].x, enemy[pi].y + tile[enemy[pi].tile].rect.Height + enemy[pi].mob.rise - yo, tile[enemy[pi].tile].rect.Width, yo), tile[yy].rect, new Color(0, 0, 0, i - 155));


                    // In target-select mode 2, the selected enemy, or every enemy when fight_sel
                    // is 12, pulses. scale cycles 0..31 from mode_frame, the dark outline grows by
                    // that many pixels around the sprite while its alpha falls from 125 toward 1,
                    // and marker tile 1685 bobs above it.
                    if (fight_mode == 2)
                    {
                        if (fight_sel == pi || fight_sel == 12)
                        {
                            yy = enemy[pi].tile;
                            scale = mode_frame % 32;
                            xx = enemy[pi].x - (int)(scale / 2);
                            y = enemy[pi].y - (int)(scale / 2);
                            spriteBatch.Draw(renderTarget, new Rectangle(xx, y, tile[enemy[pi].tile].rect.Width + (int)scale, tile[enemy[pi].tile].rect.Height + (int)scale), tile[yy].rect, new Color(0, 0, 0, 125 - (int)(scale * 4)));
                            tid = 1685;
                            spriteBatch.Draw(texture[tile[tid].texture], new Rectangle(enemy[pi].x + tile[enemy[pi].tile].cx - tile[tid].cx, enemy[pi].y - tile[tid].rect.Height - 16 + (int)(scale / 2), tile[tid].rect.Width, tile[tid].rect.Height), tile[tid].rect, Color.White);
                        }
                    }

                    yy = enemy[pi].tile;
                    // A dying enemy is drawn with a purple tint whose strength and alpha both
                    // follow i.
                    if (enemy[pi].killed > 0)
                    {  
                        spriteBatch.Draw(renderTarget, new Rectangle(enemy[pi].x, enemy[pi].y, tile[enemy[pi].tile].rect.Width, tile[enemy[pi].tile].rect.Height), tile[yy].rect, new Color(i - 100, 0, i - 100, i));
                    }
                    else
                    {

						col = Color.White;
						// When several buffs carry a non-white colour, the highest-index active
						// one wins. A nonzero flash then overrides it with black on even frames,
						// which makes the sprite blink.
						for (yo = 0; yo < 8; yo++)
						{
							if (enemy[pi].buff[yo].dur > 0 && effect[enemy[pi].buff[yo].effect].col != Color.White)
							{
								col = effect[enemy[pi].buff[yo].effect].col;
							}
						}
						if (enemy[pi].flash > 0 && mode_frame % 2 == 0) { col = Color.Black; }
						// mob_id 299 gets an extra translucent red copy jittered up to 4 px in
						// each direction, and its main sprite is darkened to 75%.
						if (enemy[pi].mob_id == 299)
						{
							xx = enemy[pi].x - 4 + random.Next(0, 9);
							y = enemy[pi].y - 4 + random.Next(0, 9);
							spriteBatch.Draw(renderTarget, new Rectangle(xx, y, tile[enemy[pi].tile].rect.Width, tile[enemy[pi].tile].rect.Height), tile[yy].rect, new Color(255, 0, 0, 125));
							col *= 0.75f;
						}
						spriteBatch.Draw(renderTarget, new Rectangle(enemy[pi].x, enemy[pi].y, tile[enemy[pi].tile].rect.Width, tile[enemy[pi].tile].rect.Height), tile[yy].rect, col);
					}

					y = enemy[pi].y;
                    yo = 10;
                    // A health bar replaces the name label only for a living enemy below its base
                    // stat_cur[9], outside fight_mode 0. The bar width is proportional, so a 64 px
                    // sprite at 30 of 120 gets a 16 px red bar over a dark 100-alpha backing.
                    if (enemy[pi].killed == -1 && enemy[pi].stat_cur[9] < enemy[pi].mob.stat_base[9] && fight_mode != 0)
                    {
                        y = enemy[pi].y - 2 - yo;

                        xx = enemy[pi].x;
                        spriteBatch.Draw(texture[TEXTURE_OVERLAY], new Rectangle(xx, y, tile[enemy[pi].tile].rect.Width, yo), new Rectangle(0, 0, tile[enemy[pi].tile].rect.Width, yo), new Color(0, 0, 0, 100));
                        yy = 1651;
                        no = (int)(tile[enemy[pi].tile].rect.Width * (enemy[pi].stat_cur[9] / (float)enemy[pi].mob.stat_base[9]));
                        fcol = Color.Red;

                        spriteBatch.Draw(texture[tile[yy].texture], new Rectangle(xx, y, no, yo), tile[yy].rect, fcol);

						// The accumulated damage is printed 20 px above the bar with a 1 px black
						// shadow; total_dur counts the frames it has been shown.
						if (enemy[pi].total_damage > 0 && show_dmg == 1)
						{
							String dmg = enemy[pi].total_damage + " DMG";
							fcol = Color.LightCoral;

							spriteBatch.DrawString(font, dmg, new Vector2(xx + 1, y - 20 + 1), Color.Black, 0, new Vector2(0, 0), 0.45f, SpriteEffects.None, 1);
							spriteBatch.DrawString(font, dmg, new Vector2(xx, y - 20), fcol, 0, new Vector2(0, 0), 0.45f, SpriteEffects.None, 1);

							enemy[pi].total_dur++;
						}
                    }
                    else
                    {
						// Name label: the fit box is at least 80 px wide and 48 px tall, and names
						// over 16 characters are broken into lines at every space. Scale is the
						// smaller of the width and height fits, capped at 0.5, then multiplied by
						// 1.25 for long names. For example, a 200 px wide name in an 80 px box
						// gives 0.4, or 0.5 if it was split. The label is centred on mob.width and
						// its bottom sits on the enemy's top edge.
						xx = tile[enemy[pi].tile].rect.Width;
						if (xx < 80) { xx = 80; }
						yo = 48;
                        scale = vscale = 1.0f;
                        String s = enemy[pi].mob.name;
						if (s.Length > 16) { s = s.Replace(" ", "\n"); }
						Vector2 ms = font.MeasureString(s);

                        if (ms.X > xx) { scale = xx / ms.X; }
                        if (ms.Y > yo) { vscale = yo / ms.Y; }
                        if (vscale < scale) { scale = vscale; }
                        if (scale > 0.5f) { scale = 0.5f; }
						if (s.Length > 16) { scale *= 1.25f; }
						ms = font.MeasureString(s) * scale;

						x = (int)(enemy[pi].x + (enemy[pi].mob.width / 2) - ms.X / 2);
                        y = (int)(enemy[pi].y - ms.Y);
						spriteBatch.DrawString(font, s, new Vector2(x + 1, y + 1), new Color(0,0,0,i), 0, new Vector2(0, 0), scale, SpriteEffects.None, 1);
                        spriteBatch.DrawString(font, s, new Vector2(x, y), new Color(i,i,i,i), 0, new Vector2(0, 0), scale, SpriteEffects.None, 1);


                    }
                }
            }



            // Party slots 0..3: pc holds stats and equipment, and fpc holds the on-screen position
            // and per-fight animation state. Only living members get a ground shadow.
            for (pi = 0; pi < 4; pi++)
            {
                if (pc[pi].stat_cur[9] > 0)
                {
                    yy = cls[pc[pi].cls].tile_body;

                    yo = 12;
                    col = new Color(0, 0, 0, 100);
                    spriteBatch.Draw(texture[tile[yy].texture], new Rectangle(fpc[pi].x, fpc[pi].y + 48 - yo, 48, yo), tile[yy].rect, col);
                }

                // mode becomes 1 when a queued-action label is drawn, which suppresses the
                // damage-share text for that member this frame.
                mode = 0;


                if (fight_over != 1 && pc[pi].stat_cur[9] > 0 )
                {


					if (fight_mode == 1 || fight_mode == 2 || fight_mode == 15)
					{

						// Party members appear as 8..11 in the fight_action, fight_choice and
						// fight_target arrays. A label shows during mode 15 until the member has
						// attacked, or in modes 1 and 2 for members before pc_turn who already
						// have an action queued (not -1).
						if (fight_mode == 15 || (fight_action[pi+ 8] != -1 && pc_turn != pi && pi < pc_turn))
						{							
							if (fpc[pi].has_attacked == 0 || fight_mode != 15)
							{
							
								spriteBatch.Draw(texture[TEXTURE_OVERLAY], new Rectangle(0, fpc[pi].y, fpc[pi].x + 24, 48), new Rectangle(0, 0, fpc[pi].x + 24, 48), new Color(0,0,0,100));


								String s = choice_name(fight_action[pi + 8], fight_choice[pi + 8], pi);

								// choice_name returns an empty string for actions other than 11
								// and 12, so those fall back to the generic action word.
								if (s.Length < 1) { s = action_name(fight_action[pi + 8]); }
								Vector2 ms = font.MeasureString(s) / 2;
								spriteBatch.DrawString(font, s, new Vector2(0 + 8, fpc[pi].y), Color.LightBlue, 0, new Vector2(0, 0), 0.4f, SpriteEffects.None, 1);


								// Flee (27) and defend (28) have no target, so no second line is
								// drawn.
								if (fight_action[pi + 8] != 27 && fight_action[pi + 8] != 28)
								{

									s = target_name(fight_target[pi + 8]);
									ms = font.MeasureString(s) / 2;
									spriteBatch.DrawString(font, s, new Vector2(0 + 8, fpc[pi].y + 20), Color.White, 0, new Vector2(0, 0), 0.4f, SpriteEffects.None, 1);



								}

								mode = 1;
							}
						}
						else
						{
							if (pc_turn == pi)
							{
								if (fight_mode == 1 || fight_mode == 2 || fight_mode == 24)
								{


									yy = 1683;
									// The turn marker slides from 16 to 63 px along the row,
									// repeating every 48 frames.
									xx = 16 + mode_frame % 48;
									spriteBatch.Draw(texture[tile[yy].texture], new Rectangle(xx, fpc[pi].y + 8, tile[yy].rect.Width, tile[yy].rect.Height), tile[yy].rect, Color.White);
								}
							}
						}





					}

				}




				// Share of total enemy damage dealt by this member; 250 out of 1000 prints "DMG:
				// 25%" over "250". The text is gold and turns light gray after 60 frames of
				// display.
				if (fpc[pi].total_damage > 0 && enemy_damage > 0 && mode == 0 && show_dmg == 1)
				{
					String dmg = "DMG: " + (int)((fpc[pi].total_damage / (float)enemy_damage) * 100.0f) + "%\n" + fpc[pi].total_damage;
					Vector2 ms = font.MeasureString(dmg) / 5;
					fcol = Color.Gold;
					if (fpc[pi].total_dur > 60) { fcol = Color.LightGray; }


					spriteBatch.DrawString(font, dmg, new Vector2(fpc[pi].x - 50 + 1, fpc[pi].y + 18 + 1), Color.Black, 0, ms, 0.45f, SpriteEffects.None, 1);
					spriteBatch.DrawString(font, dmg, new Vector2(fpc[pi].x - 50, fpc[pi].y + 18), fcol, 0, ms, 0.45f, SpriteEffects.None, 1);
					fpc[pi].total_dur++;
				}



                // xx is the main-hand item tile and yy the off-hand tile. Classes 2, 3 and 6 never
                // show an off-hand, and dragon form hides the weapon.
                xx = yy = 0;
                fpc[pi].action = 0;
                x = fpc[pi].x + 35; y = fpc[pi].y + 30;
                diff = new Vector2(0, 0);

                if (pc[pi].equip[0] > 0) { xx = item[pc[pi].equip[0]].tile; }
                if (pc[pi].equip[1] > 0) { yy = item[pc[pi].equip[1]].tile; if (pc[pi].cls == 2 || pc[pi].cls == 3 || pc[pi].cls == 6) { yy = 0; } }

				if (fpc[pi].dragon == 1) { xx = 0; }



                // While a mode 15 message by this member (who == pi + 8) plays, the member uses
                // pose 4. For an attack, the weapon swings from -15 to 70 degrees across 8 frames,
                // so 4 frames in gives -15 + 35 = 20 degrees. For Use (11) and Cast (12), the item
                // icon or spell tile replaces the weapon for 23 or 15 frames, nudged 5 px right.
                if (fight_cur_msg > 0 && fight_mode == 15 && fight_msg[fight_cur_msg - 1].who == pi + 8 && fight_msg[fight_cur_msg - 1].action > 0)
				{
					fpc[pi].action = 4;


					if (fight_dur - fight_msg_start < 8 && fight_msg[fight_cur_msg - 1].action == 10)
					{
						diff.X = -15 + 70 * ((fight_dur - fight_msg[fight_cur_msg - 1].start) / 8.0f);
						if (diff.X < -15) { diff.X = -15; }
						if (diff.X > 70) { diff.X = 70; }
					}
						

					if (fpc[pi].dragon == 1) { xx = 0; }

					if (fight_dur - fight_msg_start < 23 && fight_msg[fight_cur_msg-1].action == 11)
					{
						xx = fight_msg[fight_cur_msg - 1].msg_res.icon;
						x += 5;
					}
					if (fight_dur - fight_msg_start < 15 && fight_msg[fight_cur_msg - 1].action == 12)
					{
						xx = effect[pc[pi].spell[fight_msg[fight_cur_msg - 1].choice]].tile;
						x += 5;
					}

                }




				// Same tint rule as the enemies: the last coloured active buff wins, and flash
				// blinks black on even frames.
				col = Color.White;
				for (i = 0; i < 8; i++)
				{
					if (pc[pi].buff[i].dur > 0 && effect[pc[pi].buff[i].effect].col != Color.White)
					{
						col = effect[pc[pi].buff[i].effect].col;
					}
				}
				if (fpc[pi].flash > 0 && mode_frame % 2 == 0) { col = Color.Black; }


				// In dragon form, the held tile sits 20 px further right and the dragon tile moves
				// half as far as the swing angle in pixels.
				if (fpc[pi].dragon == 1 && pc[pi].stat_cur[9] > 0)
				{
					if (xx > 0)
					{
						spriteBatch.Draw(texture[tile[xx].texture], new Vector2(x + 20, y), tile[xx].rect, col, MathHelper.ToRadians(diff.X), new Vector2(0, 32), 1.5f, SpriteEffects.None, 1);
					}
					yy = cls[pc[pi].cls].tile_dragon;
					spriteBatch.Draw(texture[tile[yy].texture], new Rectangle(fpc[pi].x + (int)(diff.X / 2), fpc[pi].y, tile[yy].rect.Width, tile[yy].rect.Height), tile[yy].rect, col);
				}
				else
                if (pc[pi].stat_cur[9] > 0)
				{
					if (pc[pi].cls == 6)
					{
						x -= 10;
						y += 6;
					}

					if (xx > 0)
					{
						spriteBatch.Draw(texture[tile[xx].texture], new Vector2(x, y), tile[xx].rect, col, MathHelper.ToRadians(diff.X), new Vector2(0, 32), 1.5f, SpriteEffects.None, 1);
					}
					// Body and head tiles are picked by offsetting from the class base by 2 plus
					// the action pose, so 2 when idle and 6 during the member's own message.
					tid = cls[pc[pi].cls].tile_body + 2 + fpc[pi].action;
					spriteBatch.Draw(texture[tile[tid].texture], new Rectangle(fpc[pi].x, fpc[pi].y, 48, 48), tile[tid].rect, col);
                    tid = cls[pc[pi].cls].tile_head + 2 + fpc[pi].action;
					spriteBatch.Draw(texture[tile[tid].texture], new Rectangle(fpc[pi].x, fpc[pi].y, 48, 48), tile[tid].rect, col);
                    
					// The off-hand is drawn after body and head at a fixed 30 degrees, so it
					// overlaps them.
					x = fpc[pi].x - 2; y = fpc[pi].y + 29 + 7;
					if (yy > 0)
					{
						spriteBatch.Draw(texture[tile[yy].texture], new Vector2(x, y), tile[yy].rect, col, MathHelper.ToRadians(30), new Vector2(0, 32), 1, SpriteEffects.None, 1);
					}

					// A member defending (action 28) gets tile 4766 drawn beside them.
					if (fight_action[pi + 8] == 28)
					{
						yy = 4766;
						spriteBatch.Draw(texture[tile[yy].texture], new Rectangle(fpc[pi].x + 52, fpc[pi].y, 48, 48), tile[yy].rect, Color.White);
					}
				}
			}


            // Message window is 544 by 96 at the bottom right, 32 px from the edge. With yoffset
            // set, it is 64 tall, 80 px higher and without backdrop alpha. After the fight, it
            // moves to the vertical centre, 128 tall, fully opaque.
            if (fight_mode == 15)
            {
                xx = 544;
                yy = 96;
                if (yoffset != 0) { yy = 64; }
                x = VIEW_W - xx - 32;
                y = VIEW_H - yy;
				no = 255;
				if (yoffset != 0) { no = 0; }
				if (fight_over == 1)
				{
					y = VIEW_H / 2 - 32;
					yy = 128;
					no = 255;
				}
				else
				{
					y += yoffset;
				}
				draw_window(x, y, xx, yy, 0, no);

                scale = 0.6f;
                yo = 18;
                // no is the bottom of the next row, starting 2 px above the window bottom. Active
                // show_msg entries are stacked upward in index order, each 18 px tall or as tall
                // as its icon. Drawing stops as soon as a row would start above the window top.
                no = y + yy - yo - 2;
                for (pi = 0; pi < 100; pi++)
                {
                    if (show_msg[pi].active == 1)
                    {
                        String s = show_msg[pi].text;
                        Vector2 ms = font.MeasureString(s) / 2;
                        xx = x;

                        i = show_msg[pi].tile;
						yo = 18;
                        if (i > 0)
                        {
							if (tile[i].rect.Height > yo)
							{
								no = no - tile[i].rect.Height + yo;
								yo = tile[i].rect.Height;
							}
                            spriteBatch.Draw(texture[tile[i].texture], new Rectangle(xx, no, tile[i].rect.Width, tile[i].rect.Height), tile[i].rect, Color.White);
                            xx += tile[i].rect.Width + 8;
                        }
                        fcol = show_msg[pi].col;
                        // The origin at half the text height centres the line vertically in its
                        // row, to the right of any icon.
                        spriteBatch.DrawString(font, s, new Vector2(xx, no + yo / 2), fcol, 0, new Vector2(0, ms.Y), scale, SpriteEffects.None, 1);
                        no -= yo;
                        if (no < y) { break; }
                    }
                }

            }
        }
  


		/// <summary>
		/// For Use (11), c 0..87 indexes the party inventory and 88..93 the member's equip slots (c
		/// - 88). For Cast (12), c 0..7 indexes the member's spells. Out-of-range codes or an empty
		/// slot yield an "(error a:c:p)" string, and other actions yield "".
		/// </summary>
		public string choice_name(int a, int c, int p)
        {
            int i;
            String s = "";

            if (a == 11)
            {
                i = 0;
                if (c < 88 && c >= 0)	{ i = party.inv_item[c]; }
                else if (c < 94 && c >= 88)	{ i = pc[p].equip[c - 88]; }
                if (i > 0)		{ s = item[i].name ?? ""; }
                else			{ s = "(error "+a+":"+c+":"+p+")"; }
            }

            if (a == 12)
            {
                if (c < 8 && c >= 0) { i = pc[p].spell[c]; s = effect[i].name ?? ""; }
                else { s = "(error " + a + ":" + c + ":" + p + ")"; }
            }

            return s;
        }
        /// <summary>
        /// Maps the five known action codes to their label words; any other code gives "".
        /// </summary>
        public string action_name(int a)
        {
            string s = "";

            if (a == 28) { s = "DEFEND"; }
            if (a == 27) { s = "FLEE"; }
            if (a == 10) { s = "Attack"; }
            if (a == 11 ) { s = "Use"; }
            if (a == 12 ) { s = "Cast"; }
            return s;
        }
        /// <summary>
        /// Target codes: 0..7 are enemy slots (named only while active), 8..11 are party members
        /// pc[t - 8], 12 is all enemies and 13 is the party. Anything else gives "".
        /// </summary>
        public string target_name(int t)
        {
            string s = "";

            if (t < 8 && t >= 0 && enemy[t].active == 1) { s = enemy[t].mob.name; }
            else if (t == 12) { s = "All Enemies"; }
            else if (t == 13) { s = "Party"; }
            else if (t >= 8 && t < 12) { s = pc[t-8].name; }
            return s;
        }


	}
}
