/*
 * Lays out tile rectangles, moves one NPC per call along a 32-pixel grid, rebuilds party and enemy
 * stats from base values, equipment and buffs, and applies one round of timed buff effects.
 * round() ticks every active buff. Outside mode 11 it changes HP and mana directly; in mode 11 it
 * queues fight messages instead. It records expired party buffs in buff_refresh and then calls
 * auto_refresh_battle, which asks auto_refresh to recast each one through the party member with
 * the most mana or through a reusable item. A party member who falls in round() has update_stats
 * rerun at once. All of these methods share the pc, npc, enemy, effect and item arrays held by
 * Game1.
 */
using System;
using Microsoft.Xna.Framework;

namespace db1
{
	public partial class Game1 : Game
		{
//======[ TILES ]===============================================//
			public void new_tile(int i, int x, int y, int w, int h, int tex) {
				// Writes one tile slot directly; i must already be a valid index into tile,
				// because nothing here checks it.
				tile [i].texture = tex;
				tile [i].rect = new Rectangle (x, y, w, h);

			}

			/// <summary>
			/// Fills tiles_w * tiles_h consecutive slots from start_i, row by row. For example,
			/// start_i 10 with a 3x2 grid of 32-pixel tiles puts tile 12 at (start_x+64, start_y)
			/// and tile 13 at (start_x, start_y+32).
			/// </summary>
			public void tile_set(int start_i, int tex, int start_x, int start_y, int tw, int th, int tiles_w, int tiles_h) {
				int w, h;
				int i = start_i;
				for (h = 0; h < tiles_h; h++) {
					for (w = 0; w < tiles_w; w++) {
						tile[i].texture = tex;
						tile[i].rect = new Rectangle(start_x + w * tw, start_y + h * th, tw, th);
						i++;
					}
				}
			}
			
			/// <summary>
			/// Same row-major fill as tile_set, fixed to a 3x3 block of 32-pixel tiles: slots
			/// t..t+8, with slot t+4 at (x+32, y+32).
			/// </summary>
			public void build_tiles_9(int t, int x, int y, int tex) {
				int p = t;
				int y1, x1;
				for (y1 = 0; y1 < 3; y1++) {
					for (x1 = 0; x1 < 3; x1++) {
						tile[p].texture = tex;
						tile[p].rect = new Rectangle (x + x1 * 32, y + y1 * 32, 32, 32);
						p++;
					}
				}
			}
//======[ NPC ]=================================================//
			// updates npc feet logic
			public void update_npc(int i) {
				// Returning here skips even the state_dur count, so a state of -2 leaves the NPC
				// entirely unchanged this tick.
				if (npc [i].state == -2) {	// disabled
					return;
				}
				// state_dur counts ticks spent in the current state and stops at 99999 so it
				// cannot keep growing.
				if (npc [i].state_dur < 99999) {
					npc [i].state_dur++;
				}
				int x, y, x2, y2, n, dest_x, dest_y, n1;

				dest_x = dest_y = 0;
				// A new step is planned only while the NPC stands exactly on its destination;
				// while it is between tiles, only the location update below runs.
				if (npc [i].loc.x == npc [i].dest.x && npc [i].loc.y == npc [i].dest.y) {
					// The vertical checks come after the horizontal ones, so when the player
					// differs on both axes the NPC ends up facing up or down.
					if (busy_npc == i) {
						// face pc
						if (pc [0].dest.x < npc [i].dest.x) npc [i].face = 0; // left2_face
						if (pc [0].dest.x > npc [i].dest.x) npc [i].face = 2; // right2_face
						if (pc [0].dest.y < npc [i].dest.y) npc [i].face = 1; // up_face
						if (pc [0].dest.y > npc [i].dest.y) npc [i].face = 3; // down_face
					}
					// Waypoint walking pauses while this NPC is busy_npc, so it stays put facing
					// the player.
					if (npc [i].ways > 0 && busy_npc != i) {
						int c = npc [i].cur_way;
						// check if way reached
						if (npc [i].way [c].reached != 1) {
							// Waypoint coordinates are tile units and loc is in pixels, hence the
							// factor of 32.
							if (npc [i].loc.x == npc [i].way [c].x * 32 && npc [i].loc.y == npc [i].way [c].y * 32) {
								npc [i].way [c].reached = 1;
							}
						}
						if (npc [i].way [c].reached == 1) {
							// oscilate
							if (c <= npc [i].ways - 1 && npc [i].way [c].r > 0) {
								// The NPC wanders only with a 1-in-120 chance per tick
								// at a reached waypoint. Otherwise dest_x and dest_y stay 0 and it
								// idles.
								if (random.Next(0, 120) == 0) {
									// Angle buckets: 45-134 steps right, 135-224 down, 225-314
									// left, and 0-44 plus 315-359 up, so each direction gets 90 of
									// the 360 values.
									float a = random.Next(0, 360);
									if (a >= 45 && a < 135) {
										dest_x = 1;
										npc [i].face = 2;
									} else if (a >= 135 && a < 225) {
										dest_y = 1;
										npc [i].face = 3;
									} else if (a >= 225 && a < 315) {
										dest_x = -1;
										npc [i].face = 0;
									} else {
										dest_y = -1;
										npc [i].face = 1;
									}
								}
								x = npc [i].way [c].x;
								y = npc [i].way [c].y;
								// The candidate tile must stay within r tiles of the waypoint on
								// both axes. With waypoint (5,5), r=2 and the NPC on tile (7,5)
								// stepping right, x2 is 8 and |5-8| = 3 > 2, so the step is
								// cancelled.
								x2 = (npc [i].loc.x + dest_x * 32) / 32;
								y2 = (npc [i].loc.y + dest_y * 32) / 32;
								if (Math.Abs (x - x2) > npc [i].way [c].r || Math.Abs (y - y2) > npc [i].way [c].r) {
									dest_x = dest_y = 0;
								}
							}
						} else {	// walk to target
							// The x axis is aligned before y, so the NPC walks to its waypoint in
							// an L-shaped path.
							if (npc [i].loc.x > npc [i].way [c].x * 32) {
								dest_x = -1;
								npc [i].face = 0; // left2_face
							} else if (npc [i].loc.x < npc [i].way [c].x * 32) {
								dest_x = 1;
								npc [i].face = 2; // right2_face
							} else if (npc [i].loc.y > npc [i].way [c].y * 32) {
								dest_y = -1;
								npc [i].face = 1; // up_face
							} else if (npc [i].loc.y < npc [i].way [c].y * 32) {
								dest_y = 1;
								npc [i].face = 3; // down_face
							}
						}
					}
					// n1 becomes 1 only when the step passes the bounds, passability, player and
					// NPC checks. With no step chosen the deltas are zero, so the dest update adds
					// nothing whatever n1 ends up as.
					n1 = 0;
					// update destination
					x = (npc [i].dest.x + dest_x * 32) / 32;
					y = (npc [i].dest.y + dest_y * 32) / 32;
					// The bounds test comes first so that grid_pass is never indexed outside the
					// zone.
					if (x >= 0 && x < zone.w && y >= 0 && y < zone.h && grid_pass [x, y] == 1) {
						n1 = 1;
						x2 = npc [i].dest.x + dest_x * 32;
						y2 = npc [i].dest.y + dest_y * 32;
						// check for player
						if (x2 == pc [0].dest.x && y2 == pc [0].dest.y) {
							n1 = 0;
						} else {
						// check for other npc
							for (x = 0; x < zone_npcs; x++) {
								n = zone_npc [x];
								if (n != i && npc [n].active == 1 && npc [n].solid == 1) {
									if (npc [n].type != -2) {
										// Active solid NPCs block the square, except those of type
										// 1, 2 or 4 whose state is -1.
										if (!((npc [n].type == 1 && npc [n].state == -1) ||
										      (npc [n].type == 4 && npc [n].state == -1) ||
										      (npc [n].type == 2 && npc [n].state == -1))) {
											if (npc [n].dest.x == x2 && npc [n].dest.y == y2) {
												n1 = 0;
											}
										}
									}
								}
							}
						}
					}
					if (n1 == 1) {
						npc [i].dest.x += dest_x * 32;
						npc [i].dest.y += dest_y * 32;
					}
					// dest_reached counts ticks spent standing at the destination; it is reset to
					// -1 whenever the NPC is moving.
					npc[i].loc.dest_reached++;
				}
				// update location
				dest_x = dest_y = 0;
				if (npc [i].loc.x != npc [i].dest.x || npc [i].loc.y != npc [i].dest.y) {

					npc [i].loc.dest_reached = -1;	// mark as not at destination to prevent feet updates
					// Same x-before-y order as above. Since dest moves one tile at a time, usually
					// only one axis differs.
					if (npc [i].loc.x < npc [i].dest.x) {
						npc [i].face = 2;
						dest_x = 1;
					} else if (npc [i].loc.x > npc [i].dest.x) {
						npc [i].face = 0;
						dest_x = -1;
					} else if (npc [i].loc.y > npc [i].dest.y) {
						npc [i].face = 1;
						dest_y = -1;
					} else if (npc [i].loc.y < npc [i].dest.y) {
						npc [i].face = 3;
						dest_y = 1;
					}
				}
				npc [i].loc.move_x = npc [i].loc.move_y = 0;
				if (dest_x != 0 || dest_y != 0) {
				 	// move receives the location with the per-tick deltas set to direction times
				 	// speed; both deltas are cleared first, so a standing NPC passes zeros.
				 	npc [i].loc.move_x = dest_x * npc [i].loc.speed;
				 	npc [i].loc.move_y = dest_y * npc [i].loc.speed;
				}
				npc [i].loc = move (npc [i].loc);
				// stop movement when close to destination
				if (npc [i].loc.x != npc [i].dest.x || npc [i].loc.y != npc [i].dest.y) {
					// Snaps onto the destination once it is closer than one speed step on both
					// axes, so the equality test at the top succeeds on the next tick. Example:
					// speed 3, x 30, dest 32 gives a gap of 2 < 3, so x becomes 32.
					if (Math.Abs (npc [i].loc.x - npc [i].dest.x) < npc [i].loc.speed &&
						Math.Abs (npc [i].loc.y - npc [i].dest.y) < npc [i].loc.speed) {
						npc [i].loc.x = npc [i].dest.x;
						npc [i].loc.y = npc [i].dest.y;
					}
				}
			}
//=======[ STATS ]===================================================================//
		// update stats based on EFX and change caps based on stat boosts
		public void update_stats() {
			// Recomputes every stat from base each call, so calling it repeatedly never stacks
			// bonuses. Index 9 holds HP, 10 holds mana, 4 is VIT, 6 is INT and 7 is move speed.
			int i, p, e;
				// update players
			for (p = 0; p < PLAYERS; p++) {
				// Party slots whose stat_cur array is null are skipped entirely.
				if (pc[p].stat_cur != null) {
					// grab base stats
					for (e = 0; e < 12; e++) {
						pc [p].stat_max [e] = pc [p].stat_base [e];
						// Current values 8, 9 and 10 are carried over between calls; every other
						// current stat is reset to base and rebuilt.
						if (e != 8 && e != 9 && e != 10) {
							pc [p].stat_cur [e] = pc [p].stat_base [e];
						}
					}
					// grab equip stats
					for (i = 0; i < 6; i++) {
						for (e = 0; e < 12; e++) {
							// Index 7 ignores equipment here; it is set straight from base further
							// down.
							if (e != 7) {
								// Positive bonuses raise the max; negative ones lower the max only
								// for HP and mana, while the current value always takes the signed
								// amount. An item with stat[2] = -3 leaves max[2] alone and lowers
								// cur[2] by 3.
								if (item [pc [p].equip [i]].stat [e] > 0) {
									pc [p].stat_max [e] += item [pc [p].equip [i]].stat [e];
								}
								if (item [pc [p].equip [i]].stat [e] < 0) {
									if (e == 9 || e == 10) {
										pc [p].stat_max [e] += item [pc [p].equip [i]].stat [e];
									}
								}
								if (e != 8 && e != 9 && e != 10) {
									pc [p].stat_cur [e] += item [pc [p].equip [i]].stat [e];
								}
							}
						}
					}
					// grab effect stats
					for (i = 0; i < 8; i++) {
						// Buffs on a member at 0 HP, or on an inactive member, are ended here
						// before they can add any stats; this uses the carried-over HP.
						if (pc [p].buff [i].dur > 0) {
							if (pc [p].stat_cur [9] < 1 || pc [p].active < 1) {
								pc [p].buff [i].dur = 0;
							} else {
								for (e = 0; e < 12; e++) {
									if (e != 7) {
										if (effect [pc [p].buff [i].effect].stat [e] > 0) {
											pc [p].stat_max [e] += effect [pc [p].buff [i].effect].stat [e];
										}
										if (effect [pc [p].buff [i].effect].stat [e] < 0) {
											if (e == 9 || e == 10) {
												pc [p].stat_max [e] += effect [pc [p].buff [i].effect].stat [e];
											}
										}
										if (e != 8 && e != 9 && e != 10) {
											pc [p].stat_cur [e] += effect [pc [p].buff [i].effect].stat [e];
										}
									}
								}
							}
						}
					}

					// adjust for stat changes
					pc [p].stat_max [9] += (int)(pc [p].stat_base [9] * (pc [p].stat_cur [4] / 50f));	// VIT
					// Max HP gains base HP * VIT / 50 and max mana gains base mana * INT / 50,
					// using the current VIT and INT after equipment and buffs. With base HP 100
					// and VIT 10, that adds (int)(100 * 0.2) = 20.
					pc [p].stat_max [10] += (int)(pc [p].stat_base [10] * (pc [p].stat_cur [6] / 50f));	// INT

					// check for caps
					if (pc [p].stat_cur [9] > pc [p].stat_max [9]) {
						pc [p].stat_cur [9] = pc [p].stat_max [9];
					}
					if (pc [p].stat_cur [10] > pc [p].stat_max [10]) {
						pc [p].stat_cur [10] = pc [p].stat_max [10];
					}
					// check for defeat
					if (pc [p].stat_cur [9] < 1) {
						// Reaching 0 HP also empties mana.
						pc [p].stat_cur [9] = 0;
						pc [p].stat_cur [10] = 0;
					}
					if (pc [p].stat_cur [10] < 1) {
						pc [p].stat_cur [10] = 0;
					}


					// move speed
					pc [p].stat_cur [7] = pc [p].stat_max [7] = pc [p].stat_base [7];
					if (pc [p].stat_cur [9] < 1) {
						pc [p].stat_cur [9] = 0;
					}
				}
			}
			// update enemies
			if (mode == 11) {
				// Enemies are rebuilt only in mode 11, for the 8 enemy slots. They have no
				// equipment stage, and their buffs are not cleared at 0 HP as party buffs are.
				for (p = 0; p < 8; p++) {
					if (enemy [p].active > 0) {
						if (enemy [p].active > 0) {
							// set max from base stats
							for (e = 0; e < 12; e++) {
								enemy [p].stat_max [e] = enemy [p].mob.stat_base [e];
								if (e != 8 && e != 9 && e != 10) {
									enemy [p].stat_cur [e] = enemy [p].mob.stat_base [e];
								}
							}
							for (i = 0; i < 8; i++) {
								if (enemy [p].buff [i].dur > 0) {
									for (e = 0; e < 12; e++) {
										if (e != 7) {
											if (effect [enemy [p].buff [i].effect].stat [e] > 0) {
												enemy [p].stat_max [e] += effect [enemy [p].buff [i].effect].stat [e];
											}
											if (effect [enemy [p].buff [i].effect].stat [e] < 0) {
												if (e == 9 || e == 10) {
													enemy [p].stat_max [e] += effect [enemy [p].buff [i].effect].stat [e];
												}
											}
											if (e != 8 && e != 9 && e != 10) {
												enemy [p].stat_cur [e] += effect [enemy [p].buff [i].effect].stat [e];
											}
										}
									}
								}
							}
							// adjust for stat changes
							enemy [p].stat_max [9] += enemy [p].stat_max [4] * 10;	// VIT
							// Enemy pools scale from max stats rather than base: +10 HP per VIT
							// point and +5 mana per INT point, so VIT 4 adds 40 HP.
							enemy [p].stat_max [10] += enemy [p].stat_max [6] * 5;	// INT
							// check for caps
							if (enemy [p].stat_cur [9] > enemy [p].stat_max [9]) {
								enemy [p].stat_cur [9] = enemy [p].stat_max [9];
							}
							if (enemy [p].stat_cur [10] > enemy [p].stat_max [10]) {
								enemy [p].stat_cur [10] = enemy [p].stat_max [10];
							}


							// move speed
							enemy [p].stat_max [7] = enemy [p].stat_max [7];
						}
					}
				}
			}
		}
		//***** DURATION DAMAGE AND REGEN *****
		public void round() {
			// One tick of every active buff: first the enemies (mode 11 only), then the four party
			// slots. m asks for a stat bar refresh, and b counts party buffs that expired outside
			// mode 11.
			int result;
			int i, p, e;
			int changed = 0;
			// m2 starts past the messages already queued after the current one. Each new message
			// goes to fight_cur_msg + m2 with m2 increased first, so this round's messages keep
			// their order behind those already pending.
			int m2 = fight_last_msg - fight_cur_msg;
			int n;
			var m = result = 0;
			result=0;
			var b = 0;
			int n2, n3, n4, n5;
			n5 = n4 = n3 = n2 = b;
			string msg;
			string s1 = "";
			msg = "";
			if (mode == 11) {
				for (p = 0; p < 8; p++) {
					msg = "";
					if (enemy [p].active > 0 && enemy [p].stat_cur [9] > 0) {
						for (i = 0; i < 8; i++) {
							if (enemy [p].buff [i].dur > 0) {
								e = enemy [p].buff [i].effect;
								// damage
								if (effect [e].dur_dmg > 0) {
									// Damage is scaled by spell_mod and then by elemental
									// resistance, n += n * resist, with a minimum of 1. With n =
									// 10, a resistance of -0.5 gives 5 and 0.5 gives 15.
									n = (int)(effect [e].dur_dmg * enemy [p].buff [i].spell_mod);
									// resist
									n += (int)(n * mob [enemy [p].mob_id].elem_resist [effect [enemy [p].buff [i].effect].elem_type]);
									if (n < 1) {
										n = 1;
									}
									changed++;

									msg = enemy [p].mob.name + " suffers " + n + " damage from " + effect [e].name + ".";
									clear_results ();
									// Enemy HP is not changed here; the result travels in
									// fight_res with the message. Enemy targets use their slot
									// 0-7, party members use p + 8.
									fight_res.target = p;
									fight_res.shake = 1;
									fight_res.dmg = n;
									fight_res.source = enemy [p].buff [i].source;
									m2++;
									ins_fight_msg (fight_cur_msg + m2);
									add_fight_msg (-1, -1, -1, -1, 21, msg);
									// The wait is set on the message just added, which sits at
									// fight_last_msg.
									fight_msg [fight_last_msg].wait = -1;
								}
								// hp
								if (effect [e].dur_hp > 0) {
									n = (int)(effect [e].dur_hp * enemy [p].buff [i].spell_mod);
									changed++;
									msg = enemy [p].mob.name + " regains " + n + " HP from " + effect [e].name + ".";
									clear_results ();
									fight_res.target = p;
									fight_res.hp = n;
									m2++;
									ins_fight_msg (fight_cur_msg + m2);
									add_fight_msg (-1, -1, -1, -1, 21, msg);
									fight_msg [fight_last_msg].wait = -1;
								}
								// mp
								if (effect [e].dur_mp > 0) {
									n = (int)(effect [e].dur_mp * enemy [p].buff [i].spell_mod);
									changed++;
									msg = enemy [p].mob.name + " regains " + n + " Mana from " + effect [e].name + ".";
									clear_results ();
									fight_res.target = p;
									fight_res.mp = n;
									m2++;
									ins_fight_msg (fight_cur_msg + m2);
									add_fight_msg (-1, -1, -1, -1, 21, msg);
									fight_msg [fight_last_msg].wait = -1;
								}
								// break chance
								if (effect [e].break_chance > 0 && random.Next (0, 100) + 1 <= effect [e].break_chance) {
									enemy [p].buff [i].dur = 1;
								}
								// duration
								if (enemy [p].buff [i].dur < 99) {	// 99 = duration exactly 99
									enemy [p].buff [i].dur--;	// reduce duration
								}
								if (enemy [p].buff [i].dur < 1) {
									changed++;
									if (effect [e].sleep > 0) {	// wake up
										msg = enemy [p].mob.name + " wakes up!";
										float_text (enemy [p].x + enemy [p].mob.width / 2, enemy [p].y + enemy [p].mob.height / 2, "Wakes up!", Color.Yellow, 0);
									} else {
										msg = "The " + effect [e].name + " effect fades from " + enemy [p].mob.name + ".";
									}
									clear_results ();
									m2++;
									ins_fight_msg (fight_cur_msg + m2);
									add_fight_msg (-1, -1, -1, -1, 21, msg);
									fight_msg [fight_last_msg].wait = -1;
								}
							}
						}
					}
				}
			}
			// Per member, n2 totals real healing, n3 mana gained and n5 damage taken; all are
			// reset for each of the four slots.
			int xyz;
			s1 = "";
			msg = "";
			for (xyz = 0; xyz < 4; xyz++) {
				p = xyz;
				n4 = 0;
				n3 = n4;
				n2 = n4;
				n5 = n4;
				if (pc [p].active > 0 && pc [p].stat_cur [9] > 0) {
					for (i = 0; i < 8; i++) {
						if (pc [p].buff [i].dur > 0) {
							e = pc [p].buff [i].effect;
							// check for zero
							if (pc [p].buff [i].spell_mod < 1) {
								pc [p].buff [i].spell_mod = 1;
							}
							// damage
							if (effect [e].dur_dmg > 0) {
								n = (int)(effect [e].dur_dmg * pc [p].buff [i].spell_mod);
								changed++;
								// Outside mode 11 damage is taken immediately; dropping below 1 HP
								// is handled once all buffs have ticked.
								if (mode != 11) {
									s1 = pc [p].name + " -" + n + " HP";
									pc [p].stat_cur [9] -= n;
									m = 1;
								} else {
									msg = effect [e].name + " causes " + n + " damage to " + pc [p].name + ".";
									clear_results ();
									fight_res.target = p + 8;
									fight_res.dmg = n;
									fight_res.shake = 1;
									m2++;
									ins_fight_msg (fight_cur_msg + m2);
									add_fight_msg (-1, -1, -1, -1, 21, msg);
									fight_msg [fight_last_msg].wait = -1;
								}
								n5 += n;
							}
							// hp
							if (effect [e].dur_hp > 0) {
								n = (int)(effect [e].dur_hp * pc [p].buff [i].spell_mod);
								changed++;
								s1 = pc [p].name + " +" + n + " HP";
								// Healing counts toward the float total only while HP is below
								// max. At 95/100, a heal of 10 is applied and clamped to 100, and
								// the float still shows +10.
								if (pc [p].stat_cur [9] < pc [p].stat_max [9]) {
									n2 += n;
								}
								if (mode != 11) {
									pc [p].stat_cur [9] += n;
									if (pc [p].stat_cur [9] > pc [p].stat_max [9]) {
										pc [p].stat_cur [9] = pc [p].stat_max [9];
									}
									m = 1;
								} else {
									msg = n + " HP restored to " + pc [p].name + " from " + effect [e].name + ".";
									clear_results ();
									fight_res.target = p + 8;
									fight_res.hp = n;
									fight_res.source = pc [p].buff [i].source;
									m2++;
									ins_fight_msg (fight_cur_msg + m2);
									add_fight_msg (-1, -1, -1, -1, -1, msg);
									fight_msg [fight_last_msg].wait = -1;
								}
							}
							// mp
							if (effect [e].dur_mp > 0) {
								n = (int)(effect [e].dur_mp * pc [p].buff [i].spell_mod);
								changed++;
								s1 = pc [p].name + " +" + n + " Mana";
								if (pc [p].stat_cur [10] < pc [p].stat_max [10]) {
									n3 += n;
								}
								if (mode != 11) {
									pc [p].stat_cur [10] += n;
									if (pc [p].stat_cur [10] > pc [p].stat_max [10]) {
										pc [p].stat_cur [10] = pc [p].stat_max [10];
									}
									m = 1;
								} else {
									msg = n + " Mana restored to " + pc [p].name + " from " + effect [e].name + ".";
									clear_results ();
									fight_res.target = p + 8;
									fight_res.mp = n;
									m2++;
									ins_fight_msg (fight_cur_msg + m2);
									add_fight_msg (-1, -1, -1, -1, -1, msg);
									fight_msg [fight_last_msg].wait = -1;
								}
							}
							// break chance
							if (effect [e].break_chance > 0 && random.Next (0, 100) + 1 <= effect [e].break_chance) {
								pc [p].buff [i].dur = 1;
							}
							// duration
							pc [p].buff [i].dur--;
							// Party durations always count down, with no 99 exception. Outside
							// mode 11, an expired effect id is stored in buff_refresh[i] for
							// auto_refresh_battle to handle after the loop.
							if (pc [p].buff [i].dur < 1) {
								changed++;
								if (mode != 11) {
									b++;
									pc [p].buff_refresh [i] = e;
								} else {
									if (effect [e].sleep > 0) { // wake up
										msg = pc [p].name + " wakes up!";
										float_text (fpc [p].x + 24, fpc [p].y + 24, "Wakes up!", Color.Yellow, 0);
									} else {
										msg = "The " + effect [e].name + " effect fades from " + pc [p].name + ".";
									}
									clear_results ();
									m2++;
									ins_fight_msg (fight_cur_msg + m2);
									add_fight_msg (-1, -1, -1, -1, 17, msg);
									fight_msg [fight_last_msg].wait = -1;
								}
							}
						}
					}
					// show float
					if (mode == 1) {
						// Floats show only in mode 1, each one offset by 8 more than the last
						// through result, so several lines can stack without overlapping.
						if (n2 != 0) {
							float_text (VIEW_W / 2, VIEW_H / 2, pc [p].name + " +" + n2 + " HP", Color.LightGreen, result);
							result = result + 8;
						}
						if (n3 != 0) {
							float_text (VIEW_W / 2, VIEW_H / 2, pc [p].name + " +" + n3 + " Mana", Color.LightBlue, result);
							result = result + 8;
						}
						if (n5 != 0) {
							float_text (VIEW_W / 2, VIEW_H / 2, pc [p].name + " -" + n5 + " HP", Color.LightCoral, result);
							result = result + 8;
						}
					}
					// check for negative hp
					if (pc [p].stat_cur [9] < 1 && mode != 11) {
						// Outside mode 11 a fallen member loses all mana and every buff, and stats
						// are rebuilt at once. Their buff_refresh entries stay set, but
						// auto_refresh_battle skips members at 0 HP.
						s1 = pc [p].name + " has fallen!!";
						float_text (VIEW_W / 2, VIEW_H / 2, s1, Color.Red, result);
						result = result + 8;

						pc [p].stat_cur [9] = 0;
						pc [p].stat_cur [10] = 0;
						for (e = 0; e < 8; e++) {
							pc [p].buff [e].dur = 0;
						}
						update_stats ();
						m = 1;
					}
				}
			}
			if (b > 0) {
				// auto re-cast spell
				auto_refresh_battle (1);
			}
			if (m == 1) {
				utimer_status = -1;	// update stat bar
			}
		}

		// re-cast spell if target/caster has spell set to auto_refresh
		// show_fades : 1 if we want to show fade flavor text
		public void auto_refresh_battle(int show_fades) {
			// For each party member and refresh slot, an expired effect is recast only if the
			// holder is alive and no active buff of theirs already carries that effect. Id 0 means
			// an empty slot. Each slot is cleared afterwards whatever happens, so every expiry is
			// handled once.
			int i, p, e, n, n2, n3;
			int ff = 0;
			for (i = 0; i < 4; i++) {
				for (p = 0; p < 8; p++) {
					n = pc [i].buff_refresh [p];
					if (n > 0 && pc [i].stat_cur [9] > 0) {
						n2 = 0;
						for (e = 0; e < 8; e++) {
							if (pc [i].buff [e].dur > 0 && pc [i].buff [e].effect == n) {
								n2 = 1;
							}
						}
						if (n2 == 0) {
							n3 = -1;
							if (autorefresh == 1) {
								// auto_refresh is tried only when autorefresh is 1; otherwise n3
								// stays -1 and the fade text is shown instead.
								n3 = auto_refresh (i, n); // try to refresh spell
							}
							string s;
							if (n3 >= 0) {
								s = "(" + effect [n].name + " is refreshed by " + pc [n3].name + ")";
								float_text (VIEW_W / 2, VIEW_H / 2, s, Color.LightGreen, ff);
								ff = ff + 8;
							} else if (show_fades == 1) {
								s = "(" + effect [n].name + " fades from " + pc [i].name + ")";
								float_text (VIEW_W / 2, VIEW_H / 2, s, Color.LightBlue, ff);
								ff = ff + 8;
							}
						}
					}
					pc [i].buff_refresh [p] = 0;
				}
			}
			if (ff > 0) {
				// The UI is set again with its current type and value whenever any float was
				// shown.
				set_ui (ui_type, ui_val);
			}
		}

		//***** AUTO REFRESH *****
		// chase pc p will attempt to re-cast e on itself, if set auto cast
		public int auto_refresh(int p, int e) {
			// Returns the index of the member who cast the effect, p itself when an item was used,
			// or -1 when nothing was cast.
			int i, i2, v, i3;
			int result = -1;
			int c, spell_target, best_p;
			c = spell_target = best_p = -1;
			// healing spell and target has full hp
			if (effect [e].dur_hp > 0 && pc [p].stat_cur [9] >= pc [p].stat_max [9]) {
				return -1;
			}
			// find best caster with enough mp
			for (i = 0; i < 4; i++) {
				// A caster must be alive, have at least mp_cost mana and know e in one of 8 spell
				// slots. Effects with target -1 count only when the caster is p.
				if (pc [i].stat_cur [9] > 0 && pc [i].stat_cur [10] >= effect [e].mp_cost) {
					i3 = 0;
					for (i2 = 0; i2 < 8; i2++) {
						if (pc [i].spell [i2] == e && effect [e].target != -1) {
							i3 = 1;
						}
						if (pc [i].spell [i2] == e && effect [e].target == -1 && i == p) {
							i3 = 1;
						}
					}
					// caster has highest mana
					if (i3 == 1 && pc [i].stat_cur [10] > c) {
						best_p = i;
						c = pc [i].stat_cur [10];
					}
				}
			}
			if (best_p >= 0) {
				spell_target = -1;
				// multi = 0 single-target, 3=party
				if (effect [e].target == 3) {	// party-wide spell
					spell_target = 13;	// # PC 3
				}
				// multi = 0 single-target (-1 friendly), -2 hostile
				if (effect [e].target == -1 || effect [e].target == -2) {
					spell_target = 8 + p;	// # target PC
				}
				if (spell_target >= 0) {
					// Spell power comes from the chosen caster, and that caster's mana is reduced
					// after the cast.
					cast_spell (spell_target, e, spell_power (e, best_p));
					pc [best_p].stat_cur [10] -= effect [e].mp_cost;
					result = best_p;
				}
			} else {
				//# no caster
				// check for items (reusable only)
				for (i = 0; i < 6; i++) {				// check equip
					v = pc [p].equip [i];
					if (v > 0 && item [v].effect == e) {
						spell_target = -1;
						// multi = 0 single-target, 3=party
						if (effect [e].target == 3) {	//  # party-wide spell
							spell_target = 13;	// # PC 3
						}
						// multi = 0 single-target (-1 friendly), -2 hostile
						if (effect [e].target == -1 || effect [e].target == -2) {
							spell_target = 8 + p;	// # target PC
						}
						if (item [v].effect_type == -1 && spell_target >= 0) {	// reusable
							cast_spell (spell_target, e, 1);
							result = p;
							// The first usable equipped item ends the search, so the inventory is
							// checked only when result is still -1.
							break;
						}
					}
				}
				if (result == -1) {
					for (i = 0; i < 88; i++) {			// check inventory
						v = 0;
						if (party.inv_num [i] > 0) {
							v = party.inv_item [i];
						}
						if (v > 0 && item [v].effect == e) {
							spell_target = -1;
							// multi = 0 single-target, 3=party
							if (effect [e].target == 3) {	// # party-wide spell
								spell_target = 13;	// # PC 3
							}
							// multi = 0 single-target (-1 friendly), -2 hostile
							if (effect [e].target == -1 || effect [e].target == -2) {
								spell_target = 8 + p;	// # target PC
							}
							if (item [v].effect_type == -1 && spell_target >= 0) {	// reusable
								cast_spell (spell_target, e, 1);
								result = p;
								break;
							}
						}
					}
				}
			}
			return result;
		}
	}
}
