/*
 * Starts a battle from a mob group and provides the helpers that queue battle messages and float
 * damage numbers. start_fight rolls a size-scaled enemy roster against a budget, lays the enemies
 * out in up to two centred rows and, when a stealth check allows, resets the battle state and
 * picks a background scene. A result built up in the shared fight_res is stored by add_fight_msg
 * into the first free fight_msg slot, after which clear_results resets fight_res for the next one.
 * ins_fight_msg opens a slot inside that queue, and bounce_text turns a string into one display
 * entry per character.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace db1
{
	public partial class Game1 : Game
    {
    	/// <summary>
    	/// Returns 1 when the battle starts and 0 when no battle starts. sfmobs indexes mobgroup,
    	/// and the value 84 gets its own handling throughout.
    	/// </summary>
    	public int start_fight(int sfmobs)
	    {

            Com.Valnolor.Events.Events.Instance.SendEvent ("Battle", "");

            int a, b, c, e, g, h, i, k, l, m, n, p, q, r, s, t, w, x, y, z;
			int ret = 0;
			int avatar_chance;
			int spacing;

			float p_tot, mod_tot, chance, aspect_w, aspect_h;

			// Builds up a roster string, one "name(stat 7)" entry per enemy, which admins see
			// instead of the normal battle transition.
			string dev = "(" + sfmobs + ") ";
			string prefix;

			win_string = "";

			total_rounds = robber_fight = 0;
			i = 0;

			chat_start = 0;

			fight_count++;
			s = 0;
			t = 0;
			fight_boss = -1;

			rewards_given = 0;
			last_who = -999;

			fight_pause = 0;
			fight_over = 0;

			loot_dropped = 0;
			enemy_damage = 0;

			// Group 84 counts consecutive fights in arena_fight, and any other group resets it. A
			// positive arena_fight skips the day/night filter and blocks the rare variant.
			if (sfmobs == 84)
			{
				arena_fight++;
			}
			else
			{
				arena_rounds = 0;
				arena_fight = 0;
			}

			// All eight enemy slots are rebuilt and marked inactive, so slots the roster loop
			// never reaches stay inactive with mob_id -1.
			enemy = new enemy_struct[8];
			for (m = 0; m < 8; m++)
			{
				enemy[m].buff = new buff_struct[8];
				enemy[m].stat_max = new int[12];
				enemy[m].stat_cur = new int[12];
			    enemy[m].mob.stat_base = new int[12];
			    fight_mob[m] = -1;
				enemy[m].active = 0;
				enemy[m].stat_cur[9] = -1;
				enemy[m].mob_id = -1;
				enemy[m].total_damage = enemy[m].total_dur = 0;
			}

			// Rolls a random value from 0.1 up to mob_num in steps of 0.1. For mob_num 3,
			// Next(0,30)+1 gives 1..30, which divides to 0.1..3.0, so p_tot, the total of mob mod
			// values the roster may hold, becomes 1.6..4.5.
			chance = (random.Next(0, (int)(mobgroup[sfmobs].mob_num * 10)) + 1) / (float)10;

            p_tot = mobgroup[sfmobs].mob_num * 0.5f + chance;
			if (admin > 0 && test_mob >= 0)
			{
				if (p_tot < 3)
				{
					p_tot = 3;
				}
			}

            n = 0;
			mod_tot = 0;
			k = 0;
			// Slots whose mob_chance is at least 101 are fixed members that always
			// appear. Setting i to 1 here also rules out the rare variant for this fight.
			for (m = 0; m < 8; m++)
			{
				if (mobgroup[sfmobs].mob_chance[m] >= 101)
				{
					n++;
					i = 1;
				}
			}

			// Fixed members replace the random budget with their own count.
			if (n > 0)
			{
				p_tot = n;
			}

			if (sfmobs == 84)
			{
				p_tot = mobgroup[sfmobs].mob_num;
			}

			aspect_w = 1;
			aspect_h = 1;
			avatar_chance = 0;
			// Fills at most one slot per pass, and the break at the bottom of the loop stops it
			// early. It also rolls a size class: p in 0..24 gives small (1), 75..99 gives 2, and
			// the middle half gives 3.
			for (n = 0; n < 8; n++)
			{
                p = random.Next(0, 100);
				if (p < 25)
				{
					s = 1;
				}
				else if (p >= 75)
				{
					s = 2;
				}
				else
				{
					s = 3;
				}

				prefix = "";

				// A fixed slot takes its mob straight from mob_active. The value 102 marks a boss:
				// it sets avatar_chance here and fight_boss later, through q. With s = 5 none of
				// the size branches below match, so the aspect set here is kept.
				if (mobgroup[sfmobs].mob_chance[n] >= 101)
				{
					q = mobgroup[sfmobs].mob_chance[n];
					r = mobgroup[sfmobs].mob_active[n];

					if (mobgroup[sfmobs].mob_chance[n] == 102)
					{
						avatar_chance = 1;
					}

					s = 5;
					aspect_h = 1;
					aspect_w = AVATAR_SCALE;
				}
				else
				{
					// Weighted pick: p is 1..100, and the scan keeps the active slot with the
					// smallest mob_chance that is still at least p. A tie keeps the earlier slot.
					// With chances 30, 70 and 100, p = 45 picks the 70 slot. The do-while repeats
					// the roll until a slot passes the zone and day/night filter.
					do
					{
						p = random.Next(0, 100) + 1;
						q = 101;
						r = -1;
						if (admin > 0 && test_mob >= 0)
						{
							r = test_mob;
						}
						else
						{
							for (m = 0; m < 10; m++)
							{
								if (mobgroup[sfmobs].mob_active[m] > 0 && mobgroup[sfmobs].mob_chance[m] >= p && mobgroup[sfmobs].mob_chance[m] < q)
								{
									if (zone.id == 16 || arena_fight > 0 || zone.dark == 1 || (night == 1 && mob[mobgroup[sfmobs].mob_active[m]].night_on == 1) || (night == 0 && mob[mobgroup[sfmobs].mob_active[m]].day_on == 1))
									{
										q = mobgroup[sfmobs].mob_chance[m];
										r = mobgroup[sfmobs].mob_active[m];
									}
								}
							}
						}
					} while (r == -1);

					// && binds tighter than ||. The variant therefore appears on a 7-in-1000 roll
					// when no variant or fixed member exists yet and the fight is outside the
					// arena, or it is forced in the second slot while an admin is testing a mob.
					if (random.Next(0, 1000) + 1 <= 7 && i == 0 && arena_fight < 1 || i == 0 && admin > 0 && test_mob >= 0 && n == 1)
					{
						s = 4;
						// mob slot 299 serves as the variant's storage. gen_mob rebuilds it from
						// the picked mob's stat 7, cls and mod, then the picked mob's name, looks
						// and resistances are copied over. Stats 0 and 1 are doubled, or tripled
						// when stat 7 is 11 or more. Setting i = 1 allows only one variant per
						// fight, and r = m makes the slot use it.
						m = 299;
						gen_mob(m, mob[r].stat_base[7], mob[r].cls, mob[r].mod, 0);

						if (night == 1)
						{
							prefix = "Nocturnal ";
						}
						else
						{
							prefix = "Furious ";
						}
						
						mob[m].name = mob[r].name;

					    mob[m].elem_resist = mob[r].elem_resist;
					    
					    mob[m].active = 1;
						mob[m].rise = mob[r].rise;
						mob[m].width = mob[r].width;
						mob[m].height = mob[r].height;
						mob[m].clip_x = mob[r].clip_x;
						mob[m].clip_y = mob[r].clip_y;

				        if (mob[m].stat_base[7] < 11)
				        {
				            mob[m].stat_base[0] = mob[m].stat_base[0] * 2;
				            mob[m].stat_base[1] = mob[m].stat_base[1] * 2;
				        }
				        else
				        {
				            mob[m].stat_base[0] = mob[m].stat_base[0] * 3;
				            mob[m].stat_base[1] = mob[m].stat_base[1] * 3;
				        }
				    
				        if (night == 1)
				        {
				            mob[m].proc = 328;
				        }
				        else
				        {
				            mob[m].proc = 423;
				        }

				        mob[m].drop[0] = 9999; //special code for abilities to lookup and make hybrid colored items
				        mob[m].drop_chance[0] = 100;
				        i = 1;
						r = m;
					}
				}

				// aspect_w scales the sprite in both axes, and aspect_h only scales stat 9.
				if (s == 1)
				{
					aspect_h = 0.75f;
					aspect_w = 1;
				}
				else if (s == 3)
				{
					aspect_h = AVATAR_SCALE;
					aspect_w = 1.3f;
				}
				else if (s == 4) //fury and nocturnal
				{
					aspect_h = 3;
					aspect_w = 1.5f;
				}
				else if (s == 2)
				{
					aspect_h = 1;
					aspect_w = 1.15f;
				}

				if (q == 102)
				{
					fight_boss = n;
				}

				fight_mob[n] = r;

				enemy[n].mob_id = r;
				enemy[n].active = 1;
				enemy[n].shake = 0;
				enemy[n].killed = -1;
				h = TS_ENEMY + n;
				enemy[n].tile = h;
				tile[h].texture = TEXTURE_MOBS;
				// Each slot owns a 256-pixel cell in a grid four cells wide inside TEXTURE_MOBS,
				// so slot 5 gets its cell at (256,256).
				tile[h].rect = new Rectangle(n % 4 * 256, n / 4 * 256, (int)(mob[enemy[n].mob_id].width * aspect_w), (int)(mob[enemy[n].mob_id].height * aspect_w));
				tile[h].cx = (int)(mob[enemy[n].mob_id].width * aspect_w) / 2;
				tile[h].cy = (int)(mob[enemy[n].mob_id].height * aspect_w) / 2;

				enemy[n].mob = new mob_struct();
				enemy[n].mob = mob[r];
				enemy[n].mob.name = prefix+enemy[n].mob.name+"";

				enemy[n].size_mod = aspect_w;
				enemy[n].mob.width = tile[enemy[n].tile].rect.Width;
				enemy[n].mob.height = tile[enemy[n].tile].rect.Height;

				// All twelve stats start full. Stat 9 is then rescaled and kept at least 1: a base
				// of 40 with aspect_h 0.75 gives 30.
				for (l = 0; l < 12; l++)
				{
					enemy[n].stat_max[l] = enemy[n].mob.stat_base[l];
					enemy[n].stat_cur[l] = enemy[n].mob.stat_base[l];
				}

				enemy[n].stat_max[9] = enemy[n].stat_cur[9] = (int)(enemy[n].mob.stat_base[9] * aspect_h);

				if (enemy[n].stat_cur[9] < 1)
				{
					enemy[n].stat_max[9] = enemy[n].stat_cur[9] = 1;
				}

				t += enemy[n].mob.width;
				if (n > 0)
				{
					t += 20;
				}
				// A randomly picked slot ends the roster once mod_tot exceeds p_tot - 0.5. For
				// example, p_tot 2.3 with mods of 1 stops after two enemies, because 2 > 1.8. A
				// fixed slot ends it only when the next slot is a random one. k counts the placed
				// enemies.
				mod_tot += mob[r].mod;
				k++;

				if (mod_tot > p_tot-0.5f && mobgroup[sfmobs].mob_chance[n] <= 100 || n < 7 && mobgroup[sfmobs].mob_chance[n] > 100 && mobgroup[sfmobs].mob_chance[n+1] <= 100)
				{
					break;
				}

			}

            // The party forms a staircase. Member 0 anchors at (125,159) and starts at x -85, and
            // each later member sits 8 px further left, 64 px lower and starts another 208 px
            // further left.
            fpc = new fight_pc_struct[4];
			for (m = 0; m < 4; m++)
			{
				fpc[m].anchor_x = fpc[m].dest_x = 125 - m * 8;
				fpc[m].anchor_y = fpc[m].dest_y = 154 + m * 64 +5;
				fpc[m].x = fpc[m].dest_x - 210 - m * 200;
				fpc[m].y = fpc[m].dest_y;

				fpc[m].dragon = 0;
				if (pc[m].equip[5] == dragon_item)
				{
					fpc[m].dragon = 1;
				}
			}

			// From here on, chance holds the enemy count.
			chance = k;
            spacing = 20;

            fight_rows = 1;

            y = 0;
			z = 0;
			int line_row = 6;
			int line_split = 4;
			int width_split = 540;

			int[] width_row = new int[2];
			int[] height_row = new int[2];
			width_row[0] = width_row[1] = 0;
			height_row[0] = height_row[1] = 0;

			w = x = 0;
			// First pass, measuring only. Enemies wrap to a second row once row 0 would pass 540
			// px or when index 4 is reached. Gaps are 50 px after a mob narrower than 100 px and
			// 20 px otherwise. Each row's height is its tallest rect height plus rise. The pass
			// records line_row, the index where the second row begins.
			for (n = 0; n < chance; n++)
			{
				if (y == 0 && width_row[y] + tile[enemy[n].tile].rect.Width > width_split || n == line_split && y == 0)
				{
					line_row = n;
					if (width_row[y] > w)
					{
						w = width_row[y];
					}
					x += height_row[y];
					y++;
					z = 0;
					fight_rows++;
					fight_nextrow = n;
				}

				if (z > 0)
				{
					if (enemy[n].mob.width < 100)
					{
						width_row[y] += 50;
					}
					else
					{
						width_row[y] += spacing;
					}
				}

				width_row[y] += tile[enemy[n].tile].rect.Width;
				if (tile[enemy[n].tile].rect.Height + enemy[n].mob.rise > height_row[y])
				{
					height_row[y] = tile[enemy[n].tile].rect.Height + enemy[n].mob.rise;
				}

				z++;
			}

			x += height_row[y];

			if (width_row[y] > w)
			{
				w = width_row[y];
			}
			// w becomes the left edge of the widest row, centred and shifted right by 55 px (85 px
			// for four or more enemies). x becomes the top edge, with the rows centred vertically.
			if (chance < 4)
			{
				w = 55 + (VIEW_W / 2 - w / 2);
			}
			else
			{
				w = 85 + (VIEW_W / 2 - w / 2);
			}
			x = VIEW_H / 2 - x / 2;

            s = 0;
			y = 0;
			z = 0;

			// Second pass, placing. Each enemy is bottom-aligned to its row's baseline. The second
			// row starts 40 px lower and 20 px further left. After line_row is used it is reset to
			// 0, so the row break happens only once.
			for (n = 0; n < chance; n++)
			{

				if (line_row == n || n == line_split && y == 0)
				{
					line_row = 0;
					z = 0;
					x += height_row[y] + 40;
					y++;
					s = -y * 20;
				}

				if (z > 0)
				{
					if (tile[enemy[n].tile].rect.Width < 100)
					{
						s += 50;
					}
					else
					{
						s += spacing;
					}
				}

				enemy[n].x = enemy[n].anchor_x = enemy[n].dest_x = w + s;
				enemy[n].y = enemy[n].anchor_y = enemy[n].dest_y = x + height_row[y] - (tile[enemy[n].tile].rect.Height + enemy[n].mob.rise);

			    // Only the current position moves: x goes 500 + 150·n px right and y is random,
			    // while anchor and dest keep the laid-out spot.
			    enemy[n].x += 500 + n * 150;

				enemy[n].y = random.Next(0, VIEW_H);

				s += tile[enemy[n].tile].rect.Width;
				z++;
				dev = dev + enemy[n].mob.name + "(" + enemy[n].mob.stat_base[7] + "), ";
			}

			// Stealth check: m is the highest stat 7 among party members who have an active
			// effect-222 buff. Unless a boss is present, the fight goes ahead only if some active
			// enemy has stat 7 of at least m. TEST_VERSION forces a refusal, while dynamic zones
			// and fixed 102 slots force the fight.
			if (enemy[0].active > 0)
			{
				ret = 1;

				if (fight_boss == -1) //skip check for bosses
				{
					m = 0;
					for (n = 0; n < 4; n++)
					{
						for (i = 0; i < 8; i++)
						{
							if (pc[n].buff[i].effect == 222 && pc[n].buff[i].dur > 0 && m < pc[n].stat_cur[7])
							{
								m = pc[n].stat_cur[7];
							}
						}
					}

					if (m > 0)
					{
						ret = 0;
						for (n = 0; n < 8; n++)
						{
							if (enemy[n].active == 1 && enemy[n].stat_cur[7] >= m)
							{
								ret = 1;
							}
						}

						if (TEST_VERSION == 1)
						{
							ret = 0;
						}
						if (zone.dynamic == 1)
						{
							ret = 1;
						}

					}
				}

				if (avatar_chance == 1)
				{
					ret = 1;
				}
				if (ret == 1)
				{
					// Entries 8..11 of the battle action arrays belong to the party, matching
					// targets 8..11 in bounce_text.
					for (n = 0; n < 4; n++)
					{
						fight_action[8 + n] = -1;
						fight_choice[8 + n] = -1;
						fight_target[8 + n] = -1;

						for (i = 0; i < 8; i++)
						{
							if (pc[n].buff[i].effect == 222 && pc[n].buff[i].dur > 0)
							{
								pc[n].buff[i].dur = 0; //remove conceal if starting a fight
							}
						}

						//buff refresh display
						for (c = 0; c < 8; c++)
						{
							if (pc[n].buff[c].dur > 0)
							{
								pc[n].buff_refresh[c] = pc[n].buff[c].effect;
							}
							else
							{
								pc[n].buff_refresh[c] = 0;
							}
						}
					}
					fight_dim_r = fight_dim_g = fight_dim_b = 255;
					fight_dim_a = -256;
					fight_dim = 0;
					fight_start = 0;
					fight_sel = -1;
					fight_rounds = 0;

                    fight_fled = 0;
					fight_end = 0;
					fight_ambush = 0;
					fight_msg_wait = MAX_FIGHT_MSG;

					for (m = 0; m < 100; m++)
					{
						show_msg[m].active = 0;
					}

					for (m = 0; m < MAX_FIGHT_MSG; m++) //predef status and other fight messages
					{
						fight_msg[m].active = 0;
					}

					fight_msg_end = MAX_FIGHT_MSG;

					// m is 1..100: 1..3 makes ambush type 1 and 4..6 makes type 2, for non-boss
					// fights only. Arena and boss-avatar fights never get an ambush.
					m = random.Next(0, 100) + 1;
					if (m <= 3 && fight_boss == -1)
					{
						fight_ambush = 1;
					}
					else if (m <= 6 && fight_boss == -1)
					{
						fight_ambush = 2;
					}

					if (sfmobs == 84 || avatar_chance == 1)
					{
						fight_ambush = 0;
					}

					// Admin levels 1 and 3 see the roster string instead of the hold, fade and
					// sound sequence, unless fight_boss is exactly 1.
					if ((admin == 1 || admin == 3) && fight_boss != 1)
					{
						float_text(VIEW_W / 2, VIEW_H / 2, dev, Color.White, 0);
					}
					else
					{
                        hold_fight = 45;
						hold_mode = 11;
						mode_fade = FADE_OUT;
                        target_block_size = 128; // 256/2
                        play_sound(8);
                    }

					// Each later test overrides the earlier scene, and zone.fight_bg, when
					// positive, wins over all of them. e and g are the leader's destination in
					// 32-px tiles.
					if (zone.dark == 1)
					{
						fight_scene = 1676;
					}
                    else if (zone.id == 25 || zone.id == 10 || zone.id == 11)
                    {
                        fight_scene = 4602;
                    }
					else
					{
						fight_scene = 1675;
					}

					e = pc[0].dest.x / 32;
					g = pc[0].dest.y / 32;
					if (grid[e, g] == 56)
					{
						fight_scene = 4603;
					}

                    if (grid[e, g] == 50)
                    {
                        fight_scene = 5551;
                    }

					if (zone.id == 1)
					{
						if (grid_env[e, g] == TEXTURE_ENV_SNOW || zone.env_source == TEXTURE_ENV_SNOW)
						{
							fight_scene = 1677; //snow glow
					        if (grid[e, g] == 50)
					        {
					            fight_scene = 5552;
					        }
						}
					}

					if (zone.dark == 1)
					{
						if (grid_env[e, g] == TEXTURE_ENV_SNOW || zone.env_source == TEXTURE_ENV_SNOW)
						{
								fight_scene = 5053;
						}
					}

					if (zone.env_source == TEXTURE_ENV_FIRE)
					{
						fight_scene = 5167;
					}

					if (zone.dark == 1 && zone.env_source == TEXTURE_ENV_FIRE) //neutron star
					{
						fight_scene = 5168;
					}

				    if (sfmobs == 84)
				    {
				        fight_scene = 4602;
				    }

				    if (zone.id == 80)
				    {
				        fight_scene = 4602;
				    }

				    if (zone.id == 78)
				    {
				        fight_scene = 5594;
				    }

					if (zone.id == 34)
					{
						fight_scene = 5168;
					}
                
				    if (zone.id == 107)
				    {
				        if (sub_zone <= 3)
				            fight_scene = 4602;
				        else if(sub_zone <= 6)
				            fight_scene = 5594;
				        else
				            fight_scene = 1749; //mt lodge inside


                    }

				    if (zone.id == 102 && g < 115)
				    {
				        fight_scene = 1676; //street decay
				    }
				    if (zone.id == 103 && g < 64)
				    {
				        fight_scene = 4602;
				    }
				    if (zone.id == 104 && g < 64)
				    {
				        fight_scene = 4602;
				    }
				    if (zone.id == 105 && e < 151)
				    {
				        fight_scene = 1676; //street decay
				    }

				    if (zone.fight_bg > 0)
				    {
				        fight_scene = zone.fight_bg;
				    }

				    // Stores the current music and the leader's facing for use when the battle
				    // ends.
				    return_music = last_music;

				    hold_zone_dir = pc[0].face;
                    
                }
            }


			return ret;

		}

        /// <summary>
        /// Resets the shared fight_res to its "nothing" markers. add_fight_msg calls this after
        /// copying, so each message carries only the results built up since the previous message.
        /// </summary>
        private void clear_results()
        {
            fight_res = new fight_res_struct();

            fight_res.target = -1;
            fight_res.ani = -1;
            fight_res.dmg = -1;
            fight_res.dmg_db = 0;
            fight_res.hp = -1;
            fight_res.mp = -1;
            fight_res.shake = 0;
            fight_res.flash = -1;
            fight_res.sound = -1;
            fight_res.icon = -1;
            fight_res.msg_icon = 0;
            fight_res.rez = -1;
            fight_res.res = -1;
            fight_res.move_x = 0;
            fight_res.move_y = 0;
            fight_res.move_dur = 0;
            fight_res.text = "";
        }

		/// <summary>
		/// Uses the first slot whose active is not 1 and returns its index, or -1 when every slot
		/// is taken. In that case clear_results still runs and the pending results are dropped.
		/// </summary>
		public int add_fight_msg(int fwho, int faction, int fchoice, int ftarget, int fspecial, string finfo)
		{
			int a, ret;

			ret = -1;
			for (a = 0; a < MAX_FIGHT_MSG; a++)
			{
				if (fight_msg[a].active != 1)
				{
					fight_msg[a].active = 1;
					fight_msg[a].who = fwho;
					fight_msg[a].action = faction;
					fight_msg[a].choice = fchoice;
					fight_msg[a].choice_ref = 0;
					fight_msg[a].target = ftarget;
                    fight_msg[a].wait = 0;
                    fight_msg[a].grouped = 1;
                    fight_msg[a].special = fspecial;
					fight_msg[a].text = finfo;
                    fight_msg[a].msg_res = fight_res;
					fight_last_msg = a;
					ret = a;
					break;
				}
			}

            clear_results();

			return ret;
		}

		/// <summary>
		/// Shifts slots findex..MAX-2 up by one, overwriting the last slot, and clears slot findex.
		/// The loop runs downward so each slot is copied before it is overwritten. The disp entries
		/// that wait on a moved index follow it, and none of them is moved twice.
		/// </summary>
		private void ins_fight_msg(int findex)
		{
			int a, b;

			for (a = MAX_FIGHT_MSG - 2; a >= findex; a--)
			{
				fight_msg[a + 1] = fight_msg[a];
				for (b = 0; b < 300; b++)
				{
					if (disp[b].wait_fight_msg == a)
					{
						disp[b].wait_fight_msg = a + 1;
					}
				}
			}

			fight_msg[findex].active = 0;

		}

		/// <summary>
		/// Creates one display entry per character, anchored at a card (mode 13), at an enemy's
		/// bottom centre (targets 0..7) or at a party member (targets 8..11). A positive icon is
		/// drawn first through a leading "@".
		/// </summary>
		public void bounce_text(string text, int ctarget, Color col, int icon)
		{
			int a, b, c, e, g, h;

			if (icon > 0)
			{
				text = "@" + text;
			}

			g = h = 0;
			if (mode == 13)
			{
				g = card_hand[ctarget].x - card_hand[ctarget].spacing / 2 + 2;
				h = card_hand[ctarget].y - 83 + 36;
				if (ctarget == 1)
				{
					g = VIEW_W - 32 - 32 + 4;
				}
			}
			else
			{
				if (ctarget >= 0 && ctarget < 8)
				{
					g = enemy[ctarget].dest_x + enemy[ctarget].mob.width / 2;
					h = enemy[ctarget].dest_y + enemy[ctarget].mob.height;
				}

				if (ctarget >= 8 && ctarget < 12)
				{
					g = fpc[ctarget - 8].dest_x + 24;
					h = fpc[ctarget - 8].dest_y + 48;
				}

				if (ctarget >= 0)
				{
					// Successive calls on the same target stack upward by 32 px. After six calls
					// the offset would reach 192, which is over 180, so it wraps back to 0.
					h -= bounce_last[ctarget];
				}
			}

			c = g;

			int ltext = -1;

			for (a = 0; a < text.Length; a++)
			{
				e = h;

				int t = -1;
				string s = text.Substring(a, 1);
				// Maps '1'..'9' to frames 0..8 and '0' to 9, and any other character stays -1,
				// which is drawn as text.
				if (s == "0")
				{
					t = 9;
				}
				else if (s == "1")
				{
					t = 0;
				}
				else if (s == "2")
				{
					t = 1;
				}
				else if (s == "3")
				{
					t = 2;
				}
				else if (s == "4")
				{
					t = 3;
				}
				else if (s == "5")
				{
					t = 4;
				}
				else if (s == "6")
				{
					t = 5;
				}
				else if (s == "7")
				{
					t = 6;
				}
				else if (s == "8")
				{
					t = 7;
				}
				else if (s == "9")
				{
					t = 8;
				}
				else if (s == "@")
				{
					t = icon;
				}

				// A text character that follows a drawn glyph gets an extra 12 px gap.
				if (t == -1 && ltext >= 0) //space
				{
					c += 12;
				}

				// add_disp must return an index above 0. ltext and the cursor only move forward
				// for characters that were actually drawn.
				if ((b = add_disp(c, e, t, 1, 1)) > 0)
				{
					disp[b].loc.hold = a;
					disp[b].loc.rot = 0;
					disp[b].loc.lock_rot = 1;

					disp[b].loc.gravity_pull = 0.75f;
					disp[b].loc.gravity_base = h;

					disp[b].color[0] = col;

					disp[b].loc.dur = 50;
					disp[b].loc.speed = 10;

					disp[b].loc.alpha_hold = 45;
					disp[b].dest.alpha = 0;

					disp[b].loc.scale = disp[b].dest.scale = 0.5f;
					// Advance widths per item: text 16 px, digits 18 px and icons 42 px, plus 12
					// px in card mode. There the entries never expire and grow from scale 0.
					if (t == -1) //space
					{
						disp[b].loc.scale = disp[b].dest.scale = 2.0f;
						disp[b].text = s;
						c += 16;
					}
					else if (t <= 9) //numbers
					{
						if (icon == 1686)
						{
							disp[b].color[0] = Color.LightGreen;
						}
						if (icon == 1687)
						{
							disp[b].color[0] = Color.Yellow;
						}
						if (icon == 1688)
						{
							disp[b].color[0] = Color.Yellow;
						}

						// These three icons recolour the digits and keep them visible for 90
						// frames instead of 50.
						if (icon == 1686 || icon == 1687 || icon == 1688)
						{
							disp[b].loc.dur = 90;
						}
						disp[b].loc.scale = disp[b].dest.scale = 0.5f;
						c += 18;
					}
					else //icons
					{
						disp[b].color[0] = Color.White;
						disp[b].loc.scale = disp[b].dest.scale = 1.0f;
						c += 42;
					}

					if (mode == 13)
					{
						disp[b].loc.dur = -1;
						disp[b].loc.scale = 0;
						disp[b].dest.scale = 0.75f;
						disp[b].dest.alpha = 255;
						c += 12;
					}

					ltext = t;
				}
			}

			if (ctarget >= 0)
			{
				bounce_last[ctarget] += 32;
				if (bounce_last[ctarget] > 180)
				{
					bounce_last[ctarget] = 0;
				}
			}
		}

	}
}
