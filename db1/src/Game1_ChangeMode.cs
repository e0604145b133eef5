/*
 * Switches the game between its top-level modes and moves sprites frame by frame. change_mode
 * saves a snapshot when entering mode 4, then resets the fade, hold, ad, window and button state
 * that all modes share. It then runs the setup for the new mode: the title screen with its save
 * loading, the zone entry with its stat and inventory checks, the casino or the battle. new_tip
 * sets tip_text at random. update_loc moves a loc_struct one frame toward a destination using
 * get_angle and get_location, which share one convention: 0 degrees points to negative y and 90
 * points to positive x.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Firebase.Messaging;
using Firebase.Iid;
using Com.Valnolor.Tracker;
namespace db1
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
		public void change_mode(int m)
		{
			int a;
			int b;
			int c;
			int e;
			int g;
			int h;
			int i;
			int k;
			int l;
			int n;
			// p keeps the zone id from before the switch, and n keeps the previous mode. The
			// mode-1 branch compares p with hold_zone to detect entry into a dynamic zone, and
			// uses n to decide which steps to skip.
			int p = zone.id;
			n = mode;
			// The common reset below overwrites hold_mode, mode, hold and mode_fade. Mode 4 copies
			// them into the paused_* fields first, the only place here where they are kept.
			if(m == 4)
			{
				paused_hold_mode = hold_mode;
				paused_mode = mode;
				paused_hold = hold;
				paused_fade = mode_fade;
			}
			if(n == 3 && m == 1)
			{
				delete_save_state();
			}
			// Every mode switch runs this reset: casino counters, pending hold and fade, the frame
			// counter and the ad flags. return_mode records the mode being left.
			hold_rest = casino_hold = casino_winning = casino_win = 0;
			return_mode = mode;
			mode = m;
			hold = 0;
			hold_mode = 0;
			mode_fade = FADE_NONE;
			mode_frame = 0;
			show_ad = false;
			target_ad = -1;
			// Only a non-negative use_3d is reset to 0, so a negative value survives every mode
			// change.
			if(use_3d >= 0)
			{
				use_3d = 0;
			}
			// The null checks cover the window and button arrays before they are allocated.
			// Buttons are only deactivated, not removed.
			if(window != null)
			{
				for(a = 0;a < windows;a++)
				{
					close_window(a);
				}
			}
			if(button != null)
			{
				for(a = 0;a < buttons;a++)
				{
					button[a].active = 0;
				}
			}
			if(m == 14)
			{
				// Mode 14 holds for 150 frames with a fade in. When cutscene is 0 it starts the
				// title music and returns before the end of the chain.
				hold = 150;
				mode_fade = FADE_IN;
				cutscene_end = cutscene_step = 0;
				if(cutscene == 0)
				{
					start_music("title");
					return;
				}
			}
			else if(m == 5 || m == 2)
			{
				robber_active = 0;
				// Random.Next excludes its upper bound, so robber_dur falls in 5400..53999. When
				// admin is above 0 it becomes 5 and the method returns.
				robber_dur = random.Next(5400,54000);
				if(admin > 0)
				{
					robber_dur = 5;
					return;
				}
			}
			else if(m == 13)
			{
				// Start and end gold both equal the current gold, so the casino session's net
				// result starts at zero. The method returns right after set_casino.
				casino_start_gold = casino_end_gold = party.gold;
				set_casino();
				return;
			}
			else if(m == 10)
			{
				// The window is 11 wide and 9 tall at 12 - 11/2 = 7 and 7 - 9/2 = 3, using integer
				// division. The low-memory notice ends with '|', the separator that splits the
				// other paragraphs of the text.
				reset_game();
				hold = 15;
				mode_fade = FADE_IN;
				i = 9;
				h = 11;
				string low_mem_warning;
				if(low_mem == 1)
				{
					low_mem_warning = "NOTICE: Due to limited memory on your device, some features and visual effects may be disabled. Music will be turned off and the default background during battle will not change.|";
				}
				else
				{
					low_mem_warning = "";
				}
				add_window(10, 0, 0, 0,"New Game",12 - h / 2, 7 - i / 2,h,i,low_mem_warning + "Welcome to Dragon's Blade! Soon you'll be experiencing a turn-based fantasy RPG inspired by the classic games of the past.|Any bug fixes, feedback, comments or suggestions should be emailed to feedback@studio.example. Your feedback is very much appreciated!|To begin, you'll create a party of four adventurers by selecting a class and name for each character.|Please note than you will be able to modify your party makeup while playing from within any Inn. Also, the characters near the top of the order will be attacked more than those near the bottom.",null,0,0.65f);
			}
			else if(m == 2)
			{
				show_ad = false;
				load_settings();
			}
			else if(m == 7)
			{
				// The Continue button is placed 152 px from the right edge and 88 px from the
				// bottom edge of the view.
				b = add_button(10,0,0,null,VIEW_W - 120 - 32,VIEW_H - 56 - 32,Color.Red,33,0,1,1f,"Continue",null,0,0);
			}
			else if(m == 3)
			{
				// The push token is sent again at most once per install. The resent_token
				// preference is set only when a non-empty token exists, so a missing token means
				// the next title screen tries again. The token is removed and then re-added with
				// the tracker. Apply saves the preference asynchronously.
				Android.Content.ISharedPreferences iSharedPreferences = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(gameActivity);
				if(iSharedPreferences.GetBoolean("resent_token",false) == false)
				{
					string text = Firebase.Iid.FirebaseInstanceId.Instance.Token;
					if(text != null && text.Length > 0)
					{
						Android.Content.ISharedPreferencesEditor sharedPreferencesEditor = iSharedPreferences.Edit();
						sharedPreferencesEditor.PutBoolean("resent_token",true);
						sharedPreferencesEditor.Apply();
						Com.Valnolor.Tracker.Tracker.Instance.RemovePushToken(text);
						Com.Valnolor.Tracker.Tracker.Instance.AddPushToken(text);
					}
				}
				// ok_autosave stays 0 for the whole title screen and is set back to 1 only after
				// load_zone in the mode-1 branch.
				ok_autosave = 0;
				// Every slot from 0 to MAX_SLOTS - 1 is loaded in turn. Their results are
				// overwritten, and reset_game then clears the state before slot 9 is loaded.
				for(a = 0;a < MAX_SLOTS;a++)
				{
					l = load_game(a);
				}
				save_countdown = 0;
				arena_fight = 0;
				load_settings();
				reset_game();
				a = 9;
				l = load_game(a);
				// When slot 9 returns 0 and the previous mode was not 1, the title screen is
				// skipped. It deletes the save state, fades out for 90 frames and queues hold_mode
				// 1, with a focused window that shows the message.
				if(l == 0 && n != 1)
				{
					load_settings();
					hold_mode = 1;
					hold = 90;
					mode_fade = FADE_OUT;
					delete_save_state();
					i = 7;
					h = 9;
					string msg = "Resuming saved state..";
					if((b = add_window(13, 0, 0, 0,null,12 - h / 2, 7 - i / 2,h,i,msg,null,0,0.65f)) > 0)
					{
						window[b].focus = 1;
					}
				}
				else
				{
					hold = 15;
					mode_fade = FADE_IN;
					// Buttons start at x = 16 and step 128 px. New Game sits at 16 and Load Game
					// at 144. Resume Play lands at 400 because e is advanced twice, and it appears
					// only when returning from mode 1 with slot 9 returning 0.
					k = 128;
					g = VIEW_H / 2;
					e = 16;
					b = add_button(3,0,0,null,e,g,new Color(150,0,0),33,0,1,1f,"New Game",null,0,0);
					e += k;
					b = add_button(4,0,0,null,e,g,new Color(150,0,0),33,0,1,1f,"Load Game",null,0,0);
					e += k;
					if(n == 1 && l == 0)
					{
						e += k;
						b = add_button(BTN_LOAD_SLOT,9,0,null,e,g,Color.Blue,33,0,1,1f,"Resume Play",null,0,0);
					}
					e = 16;
					g = VIEW_H - 90;
					b = add_button(5,0,0,null,e,g,new Color(51,44,36),33,0,1,1f,"Settings",null,0,0);
					e += k;
					b = add_button(6,0,0,null,e,g,new Color(51,44,36),33,0,1,1f,"Help",null,0,0);
					e += k;
					e = VIEW_W - 136;
					// News appears only when sf_news has more than one character. The same check
					// guards the automatic opening further down.
					if(sf_news.Length > 1)
					{
						b = add_button(BTN_NEWS,0,0,null,e,g,new Color(69,59,48),33,0,1,1f,"News",null,0,0);
					}
					e = 26;
					g = VIEW_H - 46;
					// The label reads " (Android v" + VER + ")", with " LMV" inserted before the
					// parenthesis on low-memory devices.
					string ver_back = " (Android v" + VER;
					if(low_mem == 1)
					{
						ver_back = ver_back + " LMV";
					}
					ver_back = ver_back + ")";
					b = add_button(0,0,0,null,e,g,Color.LightCoral,0,0,1,0.5f,"Copyright (c) 2010 Sam Porter" + ver_back,null,0,0);
					button[b].rect.Height = 64;
					button[b].locked = 1;
					button[b].align_label = 4;
					// A pending new_news flag opens the news panel as if its button had been
					// pressed. Clearing the flag afterwards makes it happen only once.
					if(new_news == 1 && sf_news.Length > 1)
					{
						do_button(BTN_NEWS,0,0,0,null,0);
					}
					new_news = 0;
				}
			}
			else if(m == 1)
			{
				target_ad = 0;
				// The four utimer values are set to -1. save_timer is zeroed unless the previous
				// mode was 1, 11 or 13.
				utimer_damage = utimer_location = utimer_party = utimer_status = -1;
				if(n != 1)
				{
					if(n != 11)
					{
						if(n != 13)
						{
							save_timer = 0;
						}
					}
				}
				new_tip();
				// A hold_zone whose zoneinfo h is below 2 cannot be used. The party is moved to
				// zone 2 at (24, 43) and the reason is queued in zone_in_dialogue.
				if(zoneinfo[hold_zone].h < 2 || zoneinfo[hold_zone].h < 2)
				{
					hold_zone = 2;
					hold_zone_x = 24;
					hold_zone_y = 43;
					zone_in_dialogue = "You have been moved to Larkwood because the dynamic area you saved your game in could not be loaded. This can happen if you re-installed the game and skipped the update at startup. Please restart the game with an internet connection and do not skip the update.";
				}
				// This warning is built only when going from mode 1 out of a non-dynamic zone into
				// a dynamic one. The zone's own message comes first, joined to the warning by '|'.
				if(n == 1 && zoneinfo[p].dynamic != 1 && zoneinfo[hold_zone].@dynamic == 1)
				{
					if(zoneinfo[hold_zone].message.Length > 1)
					{
						zone_in_dialogue = zoneinfo[hold_zone].message;
					}
					if(zone_in_dialogue.Length > 1)
					{
						zone_in_dialogue += "|";
					}
					zone_in_dialogue += "IMPORTANT: This is a dynamic instance and will reset if you exit. Additionally, you CANNOT save your game or use the save state option while in this area (similar to Larkwood Mines).";
				}
				// Dynamic content is reloaded, and instance_timer restarted, when arriving from
				// any mode other than 1, 11 or 13, or on every entry from a non-dynamic zone into
				// a dynamic one.
				if((n != 1 && n != 13 && n != 11) || (zoneinfo[zone.id].dynamic != 1 && zoneinfo[hold_zone].@dynamic == 1))
				{
					load_dynamic_content();
					instance_timer = 0;
				}
				// Each active character's stats 2 to 6 are first capped at stat_limit + 5 ×
				// stat_base[7], and anything over that is dropped. They are then capped at cls mod
				// × stat_base[7] × 10, floored at diminish_stats, with this excess collected in w.
				// Example: mod 1.2 and stat_base[7] 20 give a cap of 240, so a stat of 260 becomes
				// 240 and w grows by 20.
				for(a = 0;a < PLAYERS;a++)
				{
					if(pc[a].active > 0)
					{
						int w = 0;
						for(b = 0;b < 12;b++)
						{
							if(b == 4 || b == 2 || b == 3 || b == 5 || b == 6)
							{
								if(pc[a].stat_base[b] > stat_limit + pc[a].stat_base[7] * 5)
								{
									pc[a].stat_base[b] = stat_limit + pc[a].stat_base[7] * 5;
								}
								c = (int)(cls[pc[a].cls].mod[b] * pc[a].stat_base[7] * 10f);
								if(c < diminish_stats)
								{
									c = diminish_stats;
								}
								if(pc[a].stat_base[b] > c)
								{
									w += pc[a].stat_base[b] - c;
									pc[a].stat_base[b] = c;
								}
							}
						}
						int x;
						int y;
						x = y = 0;
						// Each class from 0 to 6 names a stat x that receives the excess and a
						// stat y that receives half of x's own overflow. A class outside 0..6
						// leaves both x and y at 0.
						if(pc[a].cls == 0)
						{
							x = 4;
							y = 2;
						}
						if(pc[a].cls == 2)
						{
							x = 3;
							y = 4;
						}
						if(pc[a].cls == 6)
						{
							x = 3;
							y = 2;
						}
						if(pc[a].cls == 3)
						{
							x = 2;
							y = 4;
						}
						if(pc[a].cls == 5)
						{
							x = 5;
							y = 6;
						}
						if(pc[a].cls == 4)
						{
							x = 6;
							y = 5;
						}
						if(pc[a].cls == 1)
						{
							x = 4;
							y = 6;
						}
						// Example: with w = 30 added to x and x ending 10 over its cap, x is cut
						// back to the cap and y gains 10 / 2 = 5, using integer division.
						pc[a].stat_base[x] += w;
						w = 0;
						c = (int)(cls[pc[a].cls].mod[x] * pc[a].stat_base[7] * 10f);
						if(c < diminish_stats)
						{
							c = diminish_stats;
						}
						if(pc[a].stat_base[x] > c)
						{
							w = pc[a].stat_base[x] - c;
							pc[a].stat_base[x] = c;
						}
						pc[a].stat_base[y] += w / 2;
						c = (int)(cls[pc[a].cls].mod[y] * pc[a].stat_base[7] * 10f);
						if(c < diminish_stats)
						{
							c = diminish_stats;
						}
						if(pc[a].stat_base[y] > c)
						{
							w = pc[a].stat_base[y] - c;
							pc[a].stat_base[y] = c;
						}
					}
				}
				// Zone 1 starts block_size at 72 with a target of 32. Every other zone starts at
				// 16 with a target of 48.
				load_zone(hold_zone,hold_zone_x,hold_zone_y);
				ok_autosave = 1;
				target_block_size = 32;
				block_size = 72;
				if(zone.id != 1)
				{
					target_block_size = 48;
					block_size = 16;
				}
				if(use_3d == 1)
				{
					effect_3d.DirectionalLight0.Direction = new Vector3(1f,-1f,1f);
					effect_3d.DirectionalLight0.DiffuseColor = new Vector3(1f,1f,1f);
					// The camera's terrain reload is centred on the middle of pc[0]'s 32-px cell.
					// Example: loc (80, 40) gives (3.0, 0, 1.75).
					reload_terrain(new Vector3(pc[0].loc.x / 32f + 0.5f,0f, pc[0].loc.y / 32f + 0.5f));
				}
				set_ui(1,-1);
				hold = 30;
				mode_fade = FADE_IN;
				// The intro window shows on a new game. Otherwise the update notice shows when
				// updated differs from version and neither zone.id nor p is 6 and zone.id is not
				// 2. Setting updated to version makes the notice appear once.
				if(new_game == 1)
				{
					string msg = "You wake up slowly, disoriented and confused... After a quick look around, you realize you have no idea where you are..|The last thing you remember was boarding a ship, but even that memory seems strange..|How did you get here? ..Why are you here?|Perhaps you should look around a little more.. There must be answers somewhere...";
					i = 7;
					h = 9;
					if((b = add_window(13,0,0,0,null,12 - h / 2, 7 - i / 2,h,i,msg,null,0,0.65f)) > 0)
					{
						window[b].focus = 1;
					}
				}
				else if(updated != version && zone.id != 6 && p != 6 && zone.id != 2)
				{
					save_update();
					string msg = update_text;
					h = 25;
					i = 15;
					if((b = add_window(0,0,0,0,"Game Updated Recently",0,0,h,i,msg,null,0,0.65f)) > 0)
					{
						window[b].focus = 1;
					}
					updated = version;
				}
				new_game = 0;
				// Outside dynamic zones, items flagged temporary are removed from the 88 inventory
				// slots. Their names are joined with ", ", and the first removal replaces any
				// message already queued in zone_in_dialogue.
				if(zoneinfo[zone.id].dynamic != 1)
				{
					c = 0;
					for(a = 0;a < 88;a++)
					{
						if(party.inv_item[a] > 0 && party.inv_item[a] > 0)
						{
							b = party.inv_item[a];
							if(item[b].temporary == 1)
							{
								party.inv_item[a] = party.inv_num[a] = 0;
								if(c == 0)
								{
									zone_in_dialogue = "One or more items have been removed from your inventory because they were unique to a dynamic instance: ";
								}
								if(c > 0)
								{
									zone_in_dialogue += ", ";
								}
								zone_in_dialogue += item[b].name;
								c++;
							}
						}
					}
				}
				check_story_items();
				// In a dark zone, unless torch_dur is 1, c ends at the last slot holding item 28.
				// Item 3105 anywhere sets c to -2 and stops the search. Either case casts spell
				// 13; only item 28 is used up, and its slot is emptied when the count reaches 0.
				if(zone.dark == 1 && torch_dur != 1)
				{
					c = -1;
					for(a = 0;a < 88;a++)
					{
						if(party.inv_num[a] > 0 && party.inv_item[a] == 28)
						{
							c = a;
						}
						if(party.inv_num[a] > 0 && party.inv_item[a] == 3105)
						{
							c = -2;
							break;
						}
					}
					if(c >= 0 || c == -2)
					{
						cast_spell(0,13,1f);
						string msg;
						if(c >= 0)
						{
							party.inv_num[c]--;
							if(party.inv_num[c] < 1)
							{
								party.inv_item[c] = 0;
							}
							msg = "You light a torch from your inventory...";
						}
						else
						{
							msg = "Your Everburning Torch begins to flicker...";
						}
						i = 5;
						h = 13;
						if((b = add_window(0,0,0,0,null,12 - h / 2,8,h,i,msg,null,0,0.65f)) > 0)
						{
							window[b].focus = 1;
						}
					}
				}
				// Any queued message longer than two characters is shown in a focused window. The
				// message is then cleared so it is not shown on the next zone entry.
				if(zone_in_dialogue.Length > 2)
				{
					h = 19;
					i = 6;
					string msg = zone_in_dialogue;
					if((b = add_window(0,0,0,0,null,12 - h / 2,8,h,i,msg,null,0,0.65f)) > 0)
					{
						window[b].focus = 1;
					}
				}
				zone_in_dialogue = "";
				// In test builds, each of the ten listed item ids is added with a count of 90
				// unless some slot already holds it with a positive count.
				if(TEST_VERSION == 1)
				{
					c = 4098;
					b = 0;
					for(a = 0;a < 88;a++)
					{
						if(party.inv_item[a] == c && party.inv_num[a] > 0)
						{
							b = 1;
						}
					}
					if(b == 0)
					{
						add_inv(c,90);
					}
					c = 1400;
					b = 0;
					for(a = 0;a < 88;a++)
					{
						if(party.inv_item[a] == c && party.inv_num[a] > 0)
						{
							b = 1;
						}
					}
					if(b == 0)
					{
						add_inv(c,90);
					}
					c = 1401;
					b = 0;
					for(a = 0;a < 88;a++)
					{
						if(party.inv_item[a] == c && party.inv_num[a] > 0)
						{
							b = 1;
						}
					}
					if(b == 0)
					{
						add_inv(c,90);
					}
					c = 1415;
					b = 0;
					for(a = 0;a < 88;a++)
					{
						if(party.inv_item[a] == c && party.inv_num[a] > 0)
						{
							b = 1;
						}
					}
					if(b == 0)
					{
						add_inv(c,90);
					}
					c = 2910;
					b = 0;
					for(a = 0;a < 88;a++)
					{
						if(party.inv_item[a] == c && party.inv_num[a] > 0)
						{
							b = 1;
						}
					}
					if(b == 0)
					{
						add_inv(c,90);
					}
					c = 2924;
					b = 0;
					for(a = 0;a < 88;a++)
					{
						if(party.inv_item[a] == c && party.inv_num[a] > 0)
						{
							b = 1;
						}
					}
					if(b == 0)
					{
						add_inv(c,90);
					}
					c = 3106;
					b = 0;
					for(a = 0;a < 88;a++)
					{
						if(party.inv_item[a] == c && party.inv_num[a] > 0)
						{
							b = 1;
						}
					}
					if(b == 0)
					{
						add_inv(c,90);
					}
					c = 3107;
					b = 0;
					for(a = 0;a < 88;a++)
					{
						if(party.inv_item[a] == c && party.inv_num[a] > 0)
						{
							b = 1;
						}
					}
					if(b == 0)
					{
						add_inv(c,90);
					}
					c = 2926;
					b = 0;
					for(a = 0;a < 88;a++)
					{
						if(party.inv_item[a] == c && party.inv_num[a] > 0)
						{
							b = 1;
						}
					}
					if(b == 0)
					{
						add_inv(c,90);
					}
					c = 1406;
					b = 0;
					for(a = 0;a < 88;a++)
					{
						if(party.inv_item[a] == c && party.inv_num[a] > 0)
						{
							b = 1;
						}
					}
					if(b == 0)
					{
						add_inv(c,90);
					}
				}
				// Gold outside the range -1000 to 2,000,000,000 is set to 2,000,000,000, which
				// stays below int.MaxValue.
				if(party.gold < -1000 || party.gold > 2000000000)
				{
					party.gold = 2000000000;
				}
				if(n == 11)
				{
					auto_refresh_battle(0);
				}
				// For admins with bazul_dead equal to 2, the flag and cutscene are cleared and
				// mode 14 is queued after a 90-frame fade out.
				if(admin > 0 && bazul_dead == 2)
				{
					bazul_dead = 0;
					cutscene = 0;
					hold = 90;
					hold_mode = 14;
					mode_fade = FADE_OUT;
				}
			}
			else if(m == 11)
			{
				// Battle setup runs in this order: mob tiles are built, the fight counters are
				// reset and UI set 2 is applied before fight_buttons places the battle buttons.
				gen_mob_tiles();
				target_ad = 0;
				hold = 30;
				mode_fade = FADE_IN;
				fight_dur = 0;
				fight_mode = 0;
				set_ui(2,0);
				fight_buttons();
				start_music("fight");
			}
		}


		/// <summary>
		/// Picks the tip shown on zone entry. Zone 107 keeps the current tip.
		/// </summary>
		public void new_tip()
		{
			if(zone.id == 107)
			{
				return;
			}
			// Random.Next(0,3) gives 0, 1 or 2, so an existing tip is cleared two times in three.
			// A null tip_text always goes on to pick a tip.
			if(random.Next(0,3) != 0 && tip_text != null)
			{
				tip_text = "";
				return;
			}
			// Once stat_cur[7] of the first character exceeds 10, no tips are shown.
			if(pc[0].stat_cur[7] > 10)
			{
				tip_text = "";
				return;
			}
			// Random.Next(0,13) gives 0 to 12, one value for each tip below. Tip 12 has two texts
			// that depend on PAID_VERSION and on stat_cur[7] being above 1.
			int m = random.Next(0,13);
			if(m == 0)
			{
				tip_text = "TIP: You can create and add new party members and\nrename your characters at any Inn.";
				return;
			}
			if(m == 1)
			{
				tip_text = "TIP: Party members near the top of the order will be attacked more.";
				return;
			}
			if(m == 2)
			{
				tip_text = "TIP: Sound and music can be turned on or off from the options menu.\n(press the BACK button any time to reach the Options menu).";
				return;
			}
			if(m == 3)
			{
				tip_text = "TIP: Visit our Facebook page from the options menu for\nupcoming updates, known issues, and game discussion.";
				return;
			}
			if(m == 4)
			{
				tip_text = "TIP: You can toggle between a console style D-pad or point-and-click\nmovement from the options menu.\n(press the BACK button any time to reach the Options menu).";
				return;
			}
			if(m == 5)
			{
				tip_text = "TIP: In battle, you can tap an enemy before choosing\nan action to automatically attack them.";
				return;
			}
			if(m == 6)
			{
				tip_text = "TIP: To speed up battle, you can change the battle speed from\nthe options menu or tap the screen during battle.";
				return;
			}
			if(m == 7)
			{
				tip_text = "TIP: \'Furious\' enemies are rare and much stronger, but\nmay drop valuable treasure.";
				return;
			}
			if(m == 8)
			{
				tip_text = "TIP: Visit the basement from the Larkwood Inn to access\nthe instanced dungeon at any level.";
				return;
			}
			if(m == 9)
			{
				tip_text = "TIP: Visit our Facebook page to view upcoming updates.\nOpen the game menu (Back button) to reach the Facebook link.";
				return;
			}
			if(m == 10)
			{
				tip_text = "TIP: Many hidden areas exist throughout the world.\nExplore forests and other terrain to find these areas.";
				return;
			}
			if(m == 11)
			{
				tip_text = "TIP: You may rename a character at an Inn\nwhile in the Manage Party menu.";
				return;
			}
			if(m == 12)
			{
				if(PAID_VERSION != 1 && pc[0].stat_cur[7] > 1)
				{
					tip_text = "TIP: You can remove the advertisements by purchasing\nthe paid version in the Windows Marketplace.";
				}
				else
				{
					tip_text = "TIP: Visit our Facebook page from the options menu for\nupcoming updates, known issues, and game discussion.";
				}
			}
		}


		/// <summary>
		/// Advances source one frame toward dest and returns the changed source, which the caller
		/// must use.
		/// </summary>
		loc_struct update_loc(loc_struct source,loc_struct dest)
		{
			float move_dist = 0f;
			float move_turn;
			float c;
			float e;
			float diff;
			// dest_reached is cleared every frame and set only on the frame the destination is
			// reached.
			source.dest_reached = 0;
			if(source.wait > 0)
			{
				source.wait--;
			}
			if(source.wait < 0)
			{
				source.wait = 0;
			}
			// While hold is above 0 it counts down and nothing else changes, including x and y.
			// wait blocks only movement, not the fading and scaling below.
			if(source.hold > 0)
			{
				if(source.hold > 0)
				{
					source.hold--;
				}
				if(source.hold < 0)
				{
					source.hold = 0;
				}
			}
			else
			{
				if(source.wait < 1)
				{
					// Gravity builds up over time. With gravity_pull 0.5, fy grows by 0.5, then
					// 1.0, then 1.5 on successive frames, on top of push_y.
					source.gravity_total += source.gravity_pull;
					source.fy += source.gravity_total;
					source.fx += source.push_x;
					source.fy += source.push_y;
					// move_dist here is the larger of |dx| and |dy|, used only to choose how
					// rotation behaves.
					if(source.fx != dest.fx || source.fy != dest.fy)
					{
						dest.rot = get_angle(source.fx,source.fy,dest.fx,dest.fy);
						float move_dist_x = (float)System.Math.Abs((double)(source.fx - dest.fx));
						float move_dist_y = (float)System.Math.Abs((double)(source.fy - dest.fy));
						move_dist = move_dist_x;
						if(move_dist_y > move_dist_x)
						{
							move_dist = move_dist_y;
						}
					}
					if(source.rot != dest.rot && source.lock_rot != 1)
					{
						// Rotation snaps straight to the target when turn_speed is 0, or when the
						// target is nearer than the sprite's scaled width or height.
						if(source.turn_speed == 0f || (move_dist > 0f && (move_dist < source.sw || move_dist < source.sh)))
						{
							source.rot = dest.rot;
						}
						else
						{
							move_turn = source.turn_speed;
							// A turn_speed of -1 asks for a distance-based rate. diff = (500 -
							// min(dist, 500)) / 500 stays at most 1, and the floor then raises it
							// to 1. Example: a distance of 300 gives 0.4, which becomes 1.
							if(move_turn == -1f && move_dist > 100f)
							{
								if(move_dist > 500f)
								{
									move_dist = 500f;
								}
								diff = (500f - move_dist) / 500f;
								if(diff > 10f)
								{
									diff = 10f;
								}
								if(diff < 1f)
								{
									diff = 1f;
								}
								move_turn = diff;
							}
							float sss;
							// sss is the angular gap taken across the 0/360 seam. Example: rot 350
							// and dest 10 give 20, not 340.
							if(source.rot > 270f && dest.rot < 90f)
							{
								sss = 360f - source.rot + dest.rot;
							}
							else if(dest.rot > 270f && source.rot < 90f)
							{
								sss = 360f - dest.rot + source.rot;
							}
							else
							{
								sss = (float)System.Math.Abs((double)(dest.rot - source.rot));
							}
							if(sss < source.turn_speed)
							{
								source.rot = dest.rot;
							}
							else
							{
								// The turn is negated when dest lies in the half-circle
								// counter-clockwise of rot. Example: rot 90 and dest 45 turn
								// toward 89. The result is wrapped back into [0, 360).
								if(source.rot < 180f)
								{
									if(dest.rot >= source.rot + 180f || dest.rot <= source.rot)
									{
										move_turn = -move_turn;
									}
								}
								else
								{
									if(dest.rot >= source.rot - 180f && dest.rot <= source.rot)
									{
										move_turn = -move_turn;
									}
								}
								source.rot += move_turn;
								if(source.rot < 0f)
								{
									source.rot += 360f;
								}
								if(source.rot >= 360f)
								{
									source.rot -= 360f;
								}
							}
						}
					}
					// A sprite with lock_rot set keeps stepping along rot even when it sits on its
					// destination.
					if(source.fx != dest.fx || source.fy != dest.fy || source.lock_rot == 1)
					{
						move_dist = source.speed;
						// Inside slow_dist, measured as |dx| + |dy|, the speed shrinks in
						// proportion but never below 4. Example: speed 20, slow_dist 100 and
						// distance 50 give a step of 10.
						if(source.slow_dist > 0f)
						{
							c = (float)System.Math.Abs((double)(source.fx - dest.fx));
							e = (float)System.Math.Abs((double)(source.fy - dest.fy));
							if(c + e < source.slow_dist)
							{
								move_dist = source.speed * ((c + e) / source.slow_dist);
								if(move_dist < 4f)
								{
									move_dist = 4f;
								}
							}
						}
						Vector2 this_loc = get_location(source.fx,source.fy,source.rot,move_dist);
						source.fx = this_loc.X;
						source.fy = this_loc.Y;
						// The sprite snaps to dest when it is within half a step on both axes.
						// Example: a step of 8 snaps on an offset in [-4, 4). A slowing sprite
						// also cuts dur to 1.
						if(source.fx - dest.fx < move_dist / 2f && source.fx - dest.fx >= -move_dist / 2f && source.fy - dest.fy < move_dist / 2f && source.fy - dest.fy >= -move_dist / 2f)
						{
							source.fx = dest.fx;
							source.fy = dest.fy;
							if(source.slow_dist > 0f && source.dur > 1f)
							{
								source.dur = 1f;
							}
						}
						if(source.fx == dest.fx && source.fy == dest.fy)
						{
							if(source.sound_reached > 0)
							{
								play_sound(source.sound_reached);
							}
							source.dest_reached = 1;
						}
					}
				}
				// x and y take the truncated float position on every frame without hold, including
				// frames in wait.
				source.x = (int)source.fx;
				source.y = (int)source.fy;
				// alpha moves by (dest - current) / dur each frame, or by a tenth of the gap when
				// dur is -1, and is clamped to 0..255. The step is truncated to an int. Example: 0
				// toward 255 with dur 10 adds 25, while a gap smaller than dur adds nothing.
				if(source.alpha_hold == 0 && source.alpha != dest.alpha)
				{
					diff = dest.alpha - source.alpha;
					if(source.dur != -1f)
					{
						move_dist = diff / source.dur;
					}
					else
					{
						move_dist = diff / 10f;
					}
					source.alpha += (int)move_dist;
					if(source.alpha > 255)
					{
						source.alpha = 255;
					}
					if(source.alpha < 0)
					{
						source.alpha = 0;
					}
				}
				// scale eases the same way but stays a float and is floored at 0.
				if(source.scale_hold == 0 && source.scale != dest.scale)
				{
					diff = dest.scale - source.scale;
					if(source.dur != -1f)
					{
						move_dist = diff / source.dur;
					}
					else
					{
						move_dist = diff / 10f;
					}
					source.scale += move_dist;
					if(source.scale < 0f)
					{
						source.scale = 0f;
					}
				}
				// speed_up is added in both directions, so slowing toward a lower dest.speed needs
				// a negative speed_up. Either way speed stops exactly at dest.speed.
				if(source.speed_up != 0f)
				{
					if(source.speed < dest.speed)
					{
						source.speed += source.speed_up;
						if(source.speed >= dest.speed)
						{
							source.speed = dest.speed;
						}
					}
					if(source.speed > dest.speed)
					{
						source.speed += source.speed_up;
						if(source.speed <= dest.speed)
						{
							source.speed = dest.speed;
						}
					}
				}
				source.sw = source.fw * source.scale;
				source.sh = source.fh * source.scale;
				// Inside slow_dist the spin slows with distance, but never drops below a quarter
				// of spin_speed in its own direction.
				move_dist = source.spin_speed;
				if(source.slow_dist > 0f)
				{
					c = (float)System.Math.Abs((double)(source.fx - dest.fx));
					e = (float)System.Math.Abs((double)(source.fy - dest.fy));
					if(c + e < source.slow_dist)
					{
						move_dist = source.spin_speed * ((c + e) / source.slow_dist);
						if(source.spin_speed > 0f && move_dist < source.spin_speed / 4f)
						{
							move_dist = source.spin_speed / 4f;
						}
						if(source.spin_speed < 0f && move_dist > -(source.spin_speed / 4f))
						{
							move_dist = -(source.spin_speed / 4f);
						}
					}
				}
				source.spin += move_dist;
				if(source.alpha_hold > 0)
				{
					source.alpha_hold--;
				}
				if(source.scale_hold > 0)
				{
					source.scale_hold--;
				}
				if(source.dur > 0f)
				{
					source.dur--;
					if(source.dur < 0f)
					{
						source.dur = 0f;
					}
				}
				// A positive gravity_base acts as a floor: fy, and y with it, is held at that
				// value.
				if(source.fy > source.gravity_base && source.gravity_base > 0f)
				{
					source.fy = source.y = (int)source.gravity_base;
				}
				// Any gravity locks the rotation and clears show_rot, which also keeps the sprite
				// moving once it reaches its destination.
				if(source.gravity_pull != 0f)
				{
					source.lock_rot = 1;
					source.show_rot = 0;
				}
			}
			return source;
		}


		/// <summary>
		/// Returns degrees in [0, 360) where 0 points to negative y, 90 to positive x and 180 to
		/// positive y. Equal points give 90. Example: (0,0) to (0,10) gives π/2, which becomes 90 +
		/// 90 = 180.
		/// </summary>
		public float get_angle(float x1,float y1,float x2,float y2)
		{
			double r = (double)(x2 - x1);
			double t = (double)(y2 - y1);
			double answer = 0.0;
			if(r == 0.0)
			{
				if(t == 0.0)
				{
					answer = 0.0;
				}
				else
				{
					if(t > 0.0)
					{
						answer = 1.5707963267948966;
					}
					else
					{
						answer = 4.71238898038469;
					}
				}
			}
			else
			{
				if(t == 0.0)
				{
					if(r > 0.0)
					{
						answer = 0.0;
					}
					else
					{
						answer = 3.141592653589793;
					}
				}
				else
				{
					if(r < 0.0)
					{
						answer = System.Math.Atan(t / r) + 3.141592653589793;
					}
					else
					{
						if(t < 0.0)
						{
							answer = System.Math.Atan(t / r) + 3.141592653589793 * 2.0;
						}
						else
						{
							answer = System.Math.Atan(t / r);
						}
					}
				}
			}
			answer = answer * 180.0 / 3.141592653589793;
			answer += 90.0;
			if(answer < 0.0)
			{
				answer = 360.0 + answer;
			}
			if(answer >= 360.0)
			{
				answer -= 360.0;
			}
			return (float)answer;
		}


		/// <summary>
		/// Moves distance along angle, using the convention of get_angle. The angle is wrapped once
		/// and shifted by -90 into the standard math angle. Example: angle 90 and distance 10 from
		/// (0,0) give (10,0), and angle 0 gives (0,-10).
		/// </summary>
		public Vector2 get_location(float x,float y,float angle,float distance)
		{
			Vector2 dest = new Vector2();
			float this_angle = angle;
			if(this_angle < 0f)
			{
				this_angle += 360f;
			}
			if(this_angle > 359f)
			{
				this_angle -= 360f;
			}
			this_angle -= 90f;
			if(this_angle < 0f)
			{
				this_angle += 360f;
			}
			if(this_angle > 359f)
			{
				this_angle -= 360f;
			}
			dest.X = x + (float)(System.Math.Cos((double)Microsoft.Xna.Framework.MathHelper.ToRadians(this_angle)) * (double)distance);
			dest.Y = y + (float)(System.Math.Sin((double)Microsoft.Xna.Framework.MathHelper.ToRadians(this_angle)) * (double)distance);
			return dest;
		}
	}
}
