/*
 * Handles a press on any UI button: do_button compares btn_type against each BTN_ constant in turn
 * and runs the one matching branch, so a new button type needs only a new branch. Every branch
 * reads and changes state shared across the Game1 partial class: the party inventory of 88 slots,
 * the pc and enemy arrays, the window and button pools, and the fight and casino fields. Screen
 * changes are not made on the spot; the branch sets hold, hold_mode and mode_fade, and that queued
 * change plays out later. Most branches put a message in text2, and the tail of the method shows
 * it in one focused popup window.
 */
using System;
using System.Linq;
using Android.OS;
using static Android.Graphics.Paint;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Java.Net;
using static Android.Views.ViewGroup;
using Android.Content;

namespace db1
{
    public partial class Game1 : Game
    {
        /// <summary>
        /// The meaning of btn_val, btn_val2, btn_val3 and btn_sval depends on the branch. They
        /// carry the value fields of the pressed button, such as a member index, an inventory slot,
        /// a quantity, an npc or shop index, or a chip value. win_parent is the index of the window
        /// that owns the button, and some branches close it or change it.
        /// </summary>
        public void do_button(int btn_type, int btn_val, int btn_val2, int btn_val3, string btn_sval, int win_parent)
        {

			// offset only moves the fight target bar built further down. It is -80 when
			// PAID_VERSION is 0 and the lead member's stat_cur[7] is above 1, and 0 in every other
			// case.
			int offset = 0;
			if (PAID_VERSION == 0 && pc[0].stat_cur[7] > 1)
			{
				offset = -80;
			}
			// These locals are reused from branch to branch for unrelated jobs. In one branch h is
			// a window height and later the handle of a new button; in another item_id holds a
			// button handle. Read each branch on its own.
			int t, x, y, i, j, n, p, w, h, item_id, effect_id, b, c, close;
			int fee;
			string text, str;
			// text2 starts empty. The dispatch tail opens a message popup only when text2 is
			// longer than one character, so a branch that leaves it alone shows nothing.
			string text2 = "";
			// OK and the ad-close button share this logic. The ad-close variant first sets
			// boost_ad_watched to 1800 and plays sound 3, then runs the same page or close
			// handling as OK.
			if (btn_type == BTN_OK || btn_type == BTN_AD_INT_DONE)
			{
				if (btn_type == BTN_AD_INT_DONE)
				{
					boost_ad_watched = 1800;
					play_sound(3);
				}
				close = 1;
				// A window can hold several info pages. While pages remain, OK moves to the next
				// page and keeps the window open. Example: infos is 3 and cur_info is 0, so
				// cur_info becomes 1 and close stays 0.
				if (window[win_parent].cur_info < (window[win_parent].infos - 1))
				{
					window[win_parent].cur_info++;
					// chars, next_char and done are reset so the new page starts from zero
					// characters. Other branches instead set chars to the full page length to show
					// a page at once.
					window[win_parent].chars = window[win_parent].next_char = window[win_parent].done = 0;
					close = 0;
				}
				else if (window[win_parent].mode == 1)
				{
					// On the last page of a window in mode 1, the window switches to mode 2
					// instead of closing if anything is waiting there: a mode-2 button of this
					// window, a prompt, or an input field. t records whether any of these was
					// found.
					t = 0;
					for (b = 0; b < buttons; b++)
					{
						if (button[b].active == 1 && button[b].win_parent == win_parent && button[b].win_mode == 2)
						{
							t = 1;
						}
					}
					if (window[win_parent].prompt != null)
					{
						t = 1;
					}
					if (window[win_parent].input_len > 0)
					{
						t = 1;
					}
					if (t == 1)
					{
						window[win_parent].mode = 2;
						close = 0;
					}
				}
				// For a type-12 window, a press whose btn_val is -1 clears val2. This happens
				// whether or not the window closes.
				if (window[win_parent].type == 12 && btn_val == -1)
				{
					window[win_parent].val2 = 0;
				}
				if (close == 1)
				{
					close_window(win_parent);
				}

				//wait count
				if (hold > 0)
					click = -1;

				//BTN_COMBINE_CHOOSE
			} // BTN_OK
			else if (btn_type == BTN_COMBINE_CHOOSE)
			{
				// The chooser closes before anything else. A negative btn_val means nothing is
				// stored; otherwise the picked value btn_val2 goes into combine slot btn_val. Then
				// shop btn_val3 is reopened so the player returns to the combine screen.
				close_window(win_parent);

				if (btn_val >= 0)
					combine[btn_val] = btn_val2;

				open_shop(btn_val3);

				//BTN_COMBINE
			} // BTN_COMBINE_CHOOSE         
			else if (btn_type == BTN_COMBINE)
			{
				// First the 88 slots are searched for an empty one. b is used only as a flag that
				// the result has room, and the slot it finds is not passed on. Checking before
				// anything is consumed means a full inventory costs no materials.
				b = -1;
				for (int n2 = 0; n2 < 88; n2++)
				{
					if (party.inv_num[n2] < 1)
					{
						b = n2;
						break;
					}
				}
				if (b >= 0)
				{
					// combine holds inventory slot indices, with a negative entry meaning unused.
					// One unit is removed from each chosen slot, and a slot that falls below 1
					// also has its item id cleared, so no empty slot keeps a stale id.
					for (int n2 = 0; n2 < combines; n2++)
					{
						if (combine[n2] >= 0)
						{
							party.inv_num[combine[n2]]--;
							if (party.inv_num[combine[n2]] < 1)
								party.inv_item[combine[n2]] = 0;
						}
					}
					add_inv(recipe[btn_val].result, 1);
					float_text(VIEW_W / 2, VIEW_H / 2, "Received: " + item[recipe[btn_val].result].name, Color.Yellow, 0);
					play_sound(12);
					text2 = "You combine the materials and receive:\n" + item[recipe[btn_val].result].name;
				}
				else
				{
					text2 = "You have no available inventory slots. Free up a slot and try again.";
				}
				// Both the success and the failure path close the combine window and hand control
				// back to the npc with finish_npc. The message in text2 then shows above whatever
				// that opens.
				close_window(win_parent);
				finish_npc(btn_val3, "");

				//BTN_COMBINE_ITEM
			} // BTN_COMBINE
			else if (btn_type == BTN_COMBINE_ITEM)
			{
				close_window(win_parent);
				open_combine_choose(btn_val, btn_val3);

				//BTN_OUT_MARKETPLACE
			} // BTN_COMBINE_ITEM
			else if (btn_type == BTN_OUT_MARKETPLACE)
			{
			}//BTN_OUT_MARKETPLACE
				//BTN_NEWS
			else if (btn_type == BTN_NEWS)
			{
				// The news window is opened only when sf_news has more than one character. Window
				// positions and sizes are in grid units, and 12 - w/2 and 7 - h/2 centre a window
				// with integer division. Example: w 23 and h 13 give x = 12 - 11 = 1 and y = 7 - 6
				// = 1.
				if (sf_news.Length > 1)
				{
					str = sf_news;
					w = 23;
					h = 13;
					if ((t = add_window(20, 0, 0, 0, "News Update:", 12 - w / 2, 7 - h / 2, w, h, str, null, 0, 0.65f)) > 0)
					{
						window[t].focus = 1;
						// chars is set to the full length of the current page so the whole text
						// shows at once. The same pattern is used for every plain message window
						// below.
						window[t].chars = window[t].info[window[t].cur_info].Length;
					}
				}
				//BTN_AUTOSAVE
			} // BTN_NEWS    
			else if (btn_type == BTN_AUTOSAVE)
			{
				// The autosave goes to slot MAX_SLOTS, separate from the manual save slots.
				// save_timer is then reset to 0.
				save_game(MAX_SLOTS);
				float_text(VIEW_W / 2, VIEW_H / 2, "Autosave Complete", Color.Yellow, 20);
				close_window(win_parent);
				save_timer = 0;

				//BTN_WIN_REWARD
			} // BTN_AUTOSAVE
			else if (btn_type == BTN_WIN_REWARD)
			{
				// Every active reward button is switched off before paying out, so the same pool
				// cannot be claimed again while the window stays open.
				for (b = 0; b < buttons; b++)
				{
					if (button[b].active == 1 && button[b].type == BTN_WIN_REWARD)
					{
						button[b].active = 0;
					}
				}
				// Each of the four members gets a quarter of the pooled experience, at least 1,
				// while the gold goes to the party in full. Example: wr_exp 10 gives 2 each, and
				// wr_exp 3 gives 0, which is raised to 1.
				x = wr_exp / 4;
				if (x < 1)
					x = 1;
				text2 = "By helping others, you have accumulated a total of " + wr_gold + " gold and " + wr_exp + " experience (each member will receive " + x + " experience).\n\nPlease note this reward MUST always be claimed in this way in order to receive it. Any unclaimed amount will NOT be saved and will be lost.";
				party.gold += wr_gold;
				// i is the last float_text argument. It starts at 60 and grows by 8 for each
				// message, so the EXP and level-up messages get rising values.
				i = 60;
				for (b = 0; b < 4; b++)
				{
					pc[b].stat_cur[8] += x;
					float_text(VIEW_W / 2, VIEW_H / 2, pc[b].name + " +" + x + " EXP", Color.LightBlue, i);
					i += 8;

					// stat_cur[8] is the member's experience and stat_base[8] the threshold it is
					// compared against. While experience is above the threshold, levelup is called
					// with stat_base[7] + 1. At level_cap the experience is cut to one below the
					// threshold and the loop ends, so a capped member never keeps excess
					// experience.
					while (pc[b].stat_cur[8] > pc[b].stat_base[8])
					{
						if (pc[b].stat_base[7] >= level_cap)
						{
							pc[b].stat_cur[8] = pc[b].stat_base[8] - 1;
							break;
						}
						str = pc[b].name + " LEVEL UP! (" + (pc[b].stat_base[7] + 1) + ")";
						levelup(b, pc[b].stat_base[7] + 1);
						float_text(VIEW_W / 2, VIEW_H / 2, str, Color.Yellow, i);
						i += 8;
					}
				}
				// Both pools are cleared only after all members are paid. This matches the warning
				// in the message that any unclaimed amount is lost.
				wr_exp = wr_gold = 0;
				//BTN_START_TEST
			} // BTN_WIN_REWARD	
			else if (btn_type == BTN_START_TEST)
			{
				start_test(btn_val, 101, 24, 24);

				//BTN_BATTLES
			} // BTN_START_TEST
			else if (btn_type == BTN_BATTLES)
			{
				text2 = "Prepare for battle!";
				start_fight(btn_val);

				//BTN_ITEM_PREVIEW
			} // BTN_BATTLES
			else if (btn_type == BTN_ITEM_PREVIEW)
			{
				open_item(btn_val, 0, 8, 0, 0);

				//BTN_ARENA_REWARD
			} // BTN_ITEM_PREVIEW
			else if (btn_type == BTN_ARENA_REWARD)
			{
				open_item(btn_val, 0, 8, 0, 0);

				//BTN_ARENA_END
			} // BTN_ARENA_REWARD
			else if (btn_type == BTN_ARENA_END)
			{
				close_window(win_parent);
				set_ui(ui_type, ui_val);
				// The prize is given only when both the item id and the count are positive.
				// arena_fight is cleared in every case, which lets the entry fee be charged again
				// at the next BTN_ARENA_BEGIN.
				if (btn_val2 > 0 && btn_val > 0)
				{
					add_inv(btn_val, btn_val2);
					float_text(VIEW_W / 2, VIEW_H / 2, "Won: " + item[btn_val].name + " x " + btn_val2, Color.Orange, 0);
				}
				arena_fight = 0;

				//BTN_ARENA_BEGIN
			} // BTN_ARENA_END
			else if (btn_type == BTN_ARENA_BEGIN)
			{
				// The fee is charged only when no arena fight is in progress and a fee item is
				// set. It is taken from the first slot holding that item, and a slot that falls
				// below 1 is emptied. Fight 84 starts whether or not a matching slot was found.
				if (arena_fight < 1 && arena_fee_item > 0)
				{
					for (n = 0; n < 88; n++)
					{
						if (party.inv_item[n] == arena_fee_item && party.inv_num[n] > 0)
						{
							party.inv_num[n] -= arena_fee_num;
							if (party.inv_num[n] < 1)
								party.inv_item[n] = 0;
							float_text(VIEW_W / 2, VIEW_H / 2, ("Entry Fee Paid: " + item[arena_fee_item].name + " (" + arena_fee_num + ")"), Color.Orange, 0);
							break;
						}
					}
				}
				start_fight(84);
				text2 = "Prepare for battle!";

				//BTN_MAP
			} // BTN_ARENA_BEGIN
			else if (btn_type == BTN_MAP)
			{
				// The map opens only when flying is below 1. For zone 107 the title uses the zone
				// name and sub_zone as a floor number; an empty zone_name gives the plain title
				// "Map".
				if (flying < 1)
				{
					str = zone_name(zone.id);
					if (zone.id == 107)
						str = zone.name + ", Floor " + sub_zone;
					else if (str == "")
						str = "Map";
					else
						str = "Map of " + str;
					w = 25;
					h = 15;
					if ((t = add_window(17, 0, 0, 0, str, 12 - w / 2, 7 - h / 2, w, h, " ", null, 0, 0.65f)) > 0)
					{
						window[t].focus = 1;
					}
				}
			} // BTN_MAP
			else if (btn_type == BTN_CASINO_SPIN)
			{
				// A press during casino_hold is ignored. The scan then sets t to 1 if any of the
				// 88 slots is empty, meaning the item id or the count is below 1. Without a break,
				// t stays 0 only when all 88 slots are filled, and that case shows the refusal
				// message.
				if (casino_hold > 0)
				{
					return;
				}
				t = 0;
				for (b = 0; b < 88; b++)
				{
					if (party.inv_item[b] < 1 || party.inv_num[b] < 1)
					{
						t = 1;
					}
				}
				if (t == 0)
				{
					w = 12;
					h = 9;
					if ((t = add_window(0, 0, 0, 0, null, 12 - w / 2, 7 - h / 2, w, h, "You must have at least 1 empty inventory slot to play this game, as you must be able to accept any items you win.", null, 0, 0.65f)) > 0)
					{
						window[t].focus = 1;
						window[t].chars = window[t].info[window[t].cur_info].Length;
					}
				}
				else if (casino_hold < 1 && party.gold < casino_bid)
				{
					w = 12;
					h = 9;
					if ((t = add_window(0, 0, 0, 0, null, 12 - w / 2, 7 - h / 2, w, h, "You don't have enough gold to place that bet.", null, 0, 0.65f)) > 0)
					{
						window[t].focus = 1;
						window[t].chars = window[t].info[window[t].cur_info].Length;
					}
				}
				else if (casino_hold < 1 && party.gold >= casino_bid)
				{
					// The bet is paid before the spin. Each of the three reels gets a speed from
					// 48 to 91, since the upper bound of Random.Next is exclusive. spin_slow is
					// 125 to 164 divided by 100, which is 1.25 to 1.64. The win fields are cleared
					// so no result from the last spin carries over.
					play_sound(28);
					play_sound(24);
					party.gold -= casino_bid;
					spinning = 0;
					for (b = 0; b < 3; b++)
					{
						casino_slot_speed[b] = random.Next(48, 92);
					}
					spin_slow = random.Next(125, 165) / 100.0f;
					casino_win = casino_winning = casino_win_end = casino_win_item = casino_win_num = 0;
				}

				//BTN_CASINO_BID
			} // BTN_CASINO_SPIN        
			else if (btn_type == BTN_CASINO_BID)
			{
				// In casino_game 0 (three reels) a bid button only picks the stake and its level,
				// and only while no hold is active. In casino_game 1 chips are added to a running
				// bet instead.
				if (casino_game == 0)
				{
					if (casino_hold < 1)
					{
						casino_bid = btn_val;
						casino_bid_level = btn_val2;
					}
				}
				else if (casino_game == 1)
				{
					if (btn_val == 0)
					{
						// btn_val 0 clears the bet. The stake is refunded, all 300 display sprites
						// are cleared, the recorded bet chips are removed, and start and clear are
						// disabled. Each chip button is then enabled only if the refunded gold
						// covers its value.
						button[find_button(BTN_CASINO_CARDS_START, 0)].disabled = 1;
						button[find_button(BTN_CASINO_BID, 0)].disabled = 1;
						party.gold += casino_bid;
						casino_bid = 0;
						for (b = 0; b < 300; b++)
						{
							disp[b].active = 0;
						}
						for (b = 0; b < casino_bet_chips; b++)
						{
							casino_bet_chip[b].tile = 0;
						}
						for (b = 0; b < casino_chips; b++)
						{
							if (party.gold >= casino_chip[b].value)
							{
								button[find_button(BTN_CASINO_BID, casino_chip[b].value)].disabled = 0;
							}
							else
							{
								button[find_button(BTN_CASINO_BID, casino_chip[b].value)].disabled = 1;
							}
						}
					}
					else if ((casino_bid + btn_val) > table_limit)
					{
						float_text(VIEW_W / 2, VIEW_H / 2, "** Bet Exceeds Table Limit of " + table_limit + "g **", Color.LightCoral, 0);
						play_sound(32);
					}
					else if (party.gold >= btn_val)
					{
						t = 0;
						// This free-slot test needs both the item id and the count below 1, and it
						// stops at the first such slot. With no free slot, a message window with
						// an Exit button is shown instead of taking the chip; item_id here holds
						// that button's handle.
						for (b = 0; b < 88; b++)
						{
							if (party.inv_item[b] < 1 && party.inv_num[b] < 1)
							{
								t = 1;
								break;
							}
						}
						if (t == 0)
						{
							w = 17;
							h = 5;
							x = 12 - w / 2;
							y = 7 - h / 2;
							item_id = 0;
							if ((t = add_window(0, 0, 0, 0, null, x, y, w, h, "You have no free inventory slots. You must have at least one free inventory slot to play, as you may win items.", "Please free up at least one inventory slot.", 0, 0.65f)) > 0)
							{
								window[t].focus = 1;
								window[t].chars = window[t].info[window[t].cur_info].Length;
								item_id = add_button(BTN_CASINO_EXIT, 0, 0, null, (window[t].w - 128), (window[t].h - 60), Color.Red, 33, 0, 1, 1.0f, "Exit", null, t, 2);
							}
						}
						else
						{
							// The first chip placed on an empty bet resets the blackjack table, so
							// a new hand starts clean.
							if (casino_bid == 0)
							{
								blackjack_reset();
							}
							play_sound(37);
							party.gold -= btn_val;
							casino_bid += btn_val;

							// Start and clear become usable only before the first card round. Once
							// card_round is above 0, adding chips leaves them as they are.
							if (card_round < 1)
							{
								button[find_button(BTN_CASINO_CARDS_START, 0)].disabled = 0;
								button[find_button(BTN_CASINO_BID, 0)].disabled = 0;
							}
							for (b = 0; b < casino_chips; b++)
							{
								if (party.gold >= casino_chip[b].value)
								{
									button[find_button(BTN_CASINO_BID, casino_chip[b].value)].disabled = 0;
								}
								else
								{
									button[find_button(BTN_CASINO_BID, casino_chip[b].value)].disabled = 1;
								}
							}

							// The chip lands at a random point near bets_x and bets_y, from -40 to
							// +39 pixels on each axis. The display sprite starts at the centre of
							// the pressed chip button and moves to that point. btn_val is the chip
							// value used to find the button, and btn_val2 indexes casino_chip for
							// the tile.
							x = bets_x - 40 + random.Next(0, 80);
							y = bets_y - 40 + random.Next(0, 80);
							c = add_disp(button[find_button(BTN_CASINO_BID, btn_val)].rect.Center.X, button[find_button(BTN_CASINO_BID, btn_val)].rect.Center.Y, casino_chip[btn_val2].tile, 1, 0);
							if (c >= 0)
							{
								disp[c].loc.dur = -1;
								disp[c].loc.speed = 40;
								disp[c].loc.slow_dist = 150;
								disp[c].dest.fx = x;
								disp[c].dest.fy = y;
							}
							// The chip is also stored in the first free bet-chip slot, marked by
							// tile < 1, so it can be redrawn and copied on a double down. If all
							// slots are used the chip is still bet but not stored.
							for (b = 0; b < casino_bet_chips; b++)
							{
								if (casino_bet_chip[b].tile < 1)
								{
									casino_bet_chip[b].tile = casino_chip[btn_val2].tile;
									casino_bet_chip[b].x = x;
									casino_bet_chip[b].y = y;
									break;
								}
							}
						}
					}
				}
				//BTN_CASINO_EXIT
			} // BTN_CASINO_BID
			else if (btn_type == BTN_CASINO_EXIT)
			{
				// Leaving is blocked during casino_hold. The return point is saved as the zone and
				// the lead member's tile position (pixels divided by 32), and a fade starts with
				// hold_mode 1.
				if (casino_hold < 1)
				{
					hold_zone = zone.id;
					hold_zone_x = pc[0].loc.x / 32;
					hold_zone_y = pc[0].loc.y / 32;
					hold_mode = 1;
					mode_fade = FADE_OUT;
					hold = 20;
				}

				//BTN_CASINO_SURRENDER
			} // BTN_CASINO_EXIT
			else if (btn_type == BTN_CASINO_SURRENDER)
			{
				card_fold = 1;

				//BTN_CASINO_CARDS_START
			} // BTN_CASINO_SURRENDER
			else if (btn_type == BTN_CASINO_CARDS_START)
			{
				blackjack_reset();
				blackjack_new();

				//BTN_CASINO_CARDS_ACTION
			} // BTN_CASINO_CARDS_START
			else if (btn_type == BTN_CASINO_DEAL || btn_type == BTN_CASINO_STAND || btn_type == BTN_CASINO_DOUBLE_DOWN)
			{
				// While a card action resolves, every table button is disabled except Exit, so no
				// second action or bet change can start mid-hand.
				button[find_button(BTN_CASINO_DEAL, 0)].disabled = 1;
				button[find_button(BTN_CASINO_STAND, 0)].disabled = 1;
				button[find_button(BTN_CASINO_SURRENDER, 0)].disabled = 1;
				button[find_button(BTN_CASINO_DOUBLE_DOWN, 0)].disabled = 1;
				button[find_button(BTN_CASINO_CARDS_START, 0)].disabled = 1;
				button[find_button(BTN_CASINO_BID, 10)].disabled = 1;
				button[find_button(BTN_CASINO_BID, 50)].disabled = 1;
				button[find_button(BTN_CASINO_BID, 250)].disabled = 1;
				button[find_button(BTN_CASINO_CARDS_START, 0)].disabled = 1;
				button[find_button(BTN_CASINO_EXIT, 0)].disabled = 0;

				// A double down charges the current bet again, stores that amount in bj_doubled
				// and makes the player stand.
				if (btn_type == BTN_CASINO_DOUBLE_DOWN)
				{
					party.gold -= casino_bid;
					bj_doubled = casino_bid;
					bj_standing = 1;
					// bc marks the slots filled before copying starts, so copies made inside this
					// loop are not copied again. Each marked chip is copied 100 px to its right
					// into the first free slot. When free slots run out, later chips get no copy.
					int[] bc = new int[casino_bet_chips];
					for (b = 0; b < casino_bet_chips; b++)
					{
						if (casino_bet_chip[b].tile > 0)
						{
							bc[b] = 1;
						}
					}
					for (c = 0; c < casino_bet_chips; c++)
					{
						if (bc[c] == 1)
						{
							for (b = 0; b < casino_bet_chips; b++)
							{
								if (casino_bet_chip[b].tile < 1)
								{
									casino_bet_chip[b].tile = casino_bet_chip[c].tile;
									casino_bet_chip[b].x = casino_bet_chip[c].x + 100;
									casino_bet_chip[b].y = casino_bet_chip[c].y;
									break;
								}
							}
						}
					}
				}
				if (btn_type == BTN_CASINO_STAND)
				{
					bj_standing = 1;
				}
				// Deal and double down draw one card each; stand draws none. card_round grows for
				// all three, which keeps start and clear disabled when chips are added later.
				if (btn_type == BTN_CASINO_DEAL || btn_type == BTN_CASINO_DOUBLE_DOWN)
				{
					deal_card(0, 0);
				}
				card_round++;
			} // BTN_CASINO_CARDS_ACTION
			else if (btn_type == BTN_CASINO)
			{
				// The chosen game is stored before the fade, so it is already set when hold_mode
				// 13 takes effect.
				casino_game = btn_val;
				hold_mode = 13;
				mode_fade = FADE_OUT;
				hold = 20;

				//BTN_SORT
			} // BTN_CASINO
			else if (btn_type == BTN_SORT)
			{
				sort_items();
				// cur_inv is set to -1 after sorting because the old selected slot index may now
				// point at another item.
				cur_inv = -1;
				set_ui(ui_type, ui_val);

				//BTN_LOAD_SLOT
			} // BTN_SORT
			else if (btn_type == BTN_LOAD_SLOT)
			{
				// The game is reset before loading so no old state mixes with the save. The queued
				// change happens only if the installed content version sf_version is at least the
				// save's loaded_sf_ver; otherwise the update message is shown.
				reset_game();
				load_game(btn_val);
				ok_autosave = 0;
				if (sf_version >= loaded_sf_ver)
				{
					hold_mode = 1;
					mode_fade = FADE_OUT;
					hold = 20;
					slot_loaded = btn_val;
					delete_save_state();
				}
				else
				{
					text2 = "This save was created when your content was up to date. Your current content is not up to date. Before loading this saved game you must update your content by exiting and restarting the game with an active internet connection. This will automatically download the most current content and you may then load this saved game.";
				}

				//BTN_LOAD
			} // BTN_LOAD_SLOT
			else if (btn_type == BTN_LOAD)
			{
				open_load();

				//BTN_FIGHT_CANCEL
			} // BTN_LOAD
			else if (btn_type == BTN_FIGHT_CANCEL)
			{
				// Fight arrays put enemies at 0 to 7 and party members at pc_turn + 8. Cancel
				// clears the member's chosen action and returns to fight_mode 1.
				fight_action[pc_turn + 8] = -1;
				set_ui(1, -1);
				fight_show_actions = 0;
				fight_mode = 1;

				//BTN_FIGHT_SEL
			} // BTN_FIGHT_CANCEL
			else if (btn_type == BTN_FIGHT_SEL)
			{
				set_ui(1, -1);
				fight_show_actions = 0;
				// Select hides the action list and moves to fight_mode 22, the same mode defend,
				// flee and auto set after recording an action.
				fight_mode = 22;

				//BTN_FIGHT_SPELL_CAST
			} // BTN_FIGHT_SEL
			else if (btn_type == BTN_FIGHT_SPELL_CAST)
			{
				// btn_val2 is a spell slot of the member whose turn it is. An empty slot (0) opens
				// nothing.
				t = pc[pc_turn].spell[btn_val2];
				if (t > 0)
					open_spell(t, pc_turn, 7, btn_val2, 0);

				//BTN_FIGHT_USE_INV
			} // BTN_FIGHT_SPELL_CAST
			else if (btn_type == BTN_FIGHT_USE_INV)
			{
				// Using an item records action 11 with the inventory slot as the choice. The
				// default target depends on the effect: target 1 picks the first enemy that is
				// active with killed -1, target 2 picks 12 (all enemies), and anything else keeps
				// 0. Example: enemy 0 dead and enemy 1 alive gives fight_sel 1.
				t = party.inv_item[btn_val2];
				if (t > 0)
				{
					fight_sel = 0;
					fight_action[pc_turn + 8] = 11;
					fight_choice[pc_turn + 8] = btn_val2;
					if (effect[item[t].effect].target == 1)
					{
						for (b = 0; b < 8; b++)
						{
							if (enemy[b].active > 0 && enemy[b].killed == -1)
							{
								fight_sel = b;
								break;
							}
						}
					}
					else if (effect[item[t].effect].target == 2)
					{
						fight_sel = 12;
					}
					fight_target[pc_turn + 8] = fight_sel;
					open_item(t, pc_turn, 7, btn_val2, 0);
				}

				//BTN_FIGHT_RESUME
			} // BTN_FIGHT_USE_INV
			else if (btn_type == BTN_FIGHT_RESUME)
			{
				// Resume and pause only set wait on the current fight message: -1 to let it
				// continue, 1 to hold it.
				fight_msg[fight_cur_msg].wait = -1;

				//BTN_FIGHT_PAUSE
			} // BTN_FIGHT_RESUME
			else if (btn_type == BTN_FIGHT_PAUSE)
			{
				fight_msg[fight_cur_msg].wait = 1;

				//BTN_FIGHT_USE
			} // BTN_FIGHT_PAUSE
			else if (btn_type == BTN_FIGHT_USE)
			{
				open_fight_use();

				//BTN_FIGHT_SPELL
			} // BTN_FIGHT_USE
			else if (btn_type == BTN_FIGHT_SPELL)
			{
				open_fight_spell();

				//BTN_FIGHT_BACK
			} // BTN_FIGHT_SPELL
			else if (btn_type == BTN_FIGHT_BACK)
			{
				// The turn moves back through change_pc with -1, and pc_turn is set to one less
				// than the returned index before returning to mode 22.
				pc_turn = change_pc(pc_turn, -1) - 1;
				fight_mode = 22;

				//BTN_FIGHT_DEFEND
			} // BTN_FIGHT_BACK
			else if (btn_type == BTN_FIGHT_DEFEND)
			{
				// Defend is recorded as action 28 and flee, below, as 27. Neither asks for a
				// target.
				fight_action[pc_turn + 8] = 28;
				fight_mode = 22;

				//BTN_FIGHT_FLEE
			} // BTN_FIGHT_DEFEND
			else if (btn_type == BTN_FIGHT_FLEE)
			{
				fight_action[pc_turn + 8] = 27;
				fight_mode = 22;

				//BTN_FIGHT_AUTO
			} // BTN_FIGHT_FLEE
			else if (btn_type == BTN_FIGHT_AUTO)
			{
				// First a default enemy for the whole party is picked. x becomes the first living
				// enemy not under an active sleep buff, and i keeps the first living enemy of any
				// kind. Example: enemy 0 asleep and enemy 2 awake gives x = 2. If all are asleep,
				// x falls back to i, and to 0 if none is alive.
				x = i = -1;
				for (c = 0; c < 8; c++)
				{
					b = 0;
					for (n = 0; n < 8; n++)
					{
						if (effect[enemy[c].buff[n].effect].sleep > 0 && enemy[c].buff[n].dur > 0)
						{
							b = 1;
						}
					}
					if (enemy[c].active == 1 && enemy[c].stat_cur[9] > 0 && enemy[c].killed == -1)
					{
						if (i == -1)
							i = c;
						if (b == 0)
						{
							x = c;
							break;
						}
					}
				}
				if (x == -1)
				{
					if (i >= 0)
						x = i;
					else
						x = 0;

				}
				// Actions are filled in only for the current member and those after it. Members
				// who are asleep or have stat_cur[9] of 0 or less are skipped and keep what they
				// had.
				for (b = pc_turn; b < 4; b++)
				{
					t = 0;
					for (c = 0; c < 8; c++)
					{
						if (effect[pc[b].buff[c].effect].sleep > 0 && pc[b].buff[c].dur > 0)
						{
							t = 1;
						}
					}
					if (t == 0 && pc[b].stat_cur[9] > 0)
					{
						// Class 6 members walk the living enemies in order while anchor_x keeps
						// rising, and stop at the first one that does not. They target the last
						// enemy of that rising run. Example: anchor_x values 10, 30, 20 target the
						// enemy at 30. If the first anchor_x is 0 or below, the target stays 0.
						if (pc[b].cls == 6)
						{
							i = fight_target[b + 8] = 0;
							for (c = 0; c < 8; c++)
							{
								if (enemy[c].active == 1 && enemy[c].stat_cur[9] > 0 && enemy[c].killed == -1)
								{
									if (enemy[c].anchor_x <= i)
										break;
									i = enemy[c].anchor_x;
									fight_target[b + 8] = c;
								}
							}
						}
						else
						{
							fight_target[b + 8] = x;
						}

						// This check looks at the auto_action of the member who pressed Auto. If
						// it is 10 or 12, each member may repeat a remembered spell (action 12),
						// but only when its mana stat_cur[10] is strictly above the cost;
						// otherwise that member gets action 10.
						if (pc[pc_turn].auto_action == 10 || pc[pc_turn].auto_action == 12)
						{
							n = 0;
							if (pc[b].auto_action == 12 && effect[pc[b].spell[pc[b].auto_choice]].mp_cost < pc[b].stat_cur[10])
							{
								fight_action[b + 8] = pc[b].auto_action;
								fight_choice[b + 8] = pc[b].auto_choice;
								fight_target[b + 8] = pc[b].auto_target;
								n = 1;
							}
							if (n == 0)
							{
								fight_action[b + 8] = 10;
							}
						}
						else
						{
							fight_action[b + 8] = 10;
						}
					}
				}
				// pc_turn is set to the last of the four members so that mode 22 treats every
				// member's choice as made.
				pc_turn = 3;
				fight_mode = 22;
				//BTN_FIGHT_ENEMY
			} // BTN_FIGHT_AUTO
			else if (btn_type == BTN_FIGHT_ENEMY)
			{
				if (fight_mode == 1 || fight_mode == 2)
				{
					// A tapped enemy replaces the selection in mode 1, or in mode 2 when a single
					// enemy (0 to 7) is selected. An all-enemies selection (12) is kept. The
					// action and choice are remembered as the member's auto action.
					if (fight_mode == 1 || (fight_sel < 8 && fight_sel >= 0))
						fight_sel = btn_val;
					fight_target[pc_turn + 8] = fight_sel;
					pc[pc_turn].auto_action = fight_action[pc_turn + 8];
					pc[pc_turn].auto_choice = fight_choice[pc_turn + 8];
					if (fight_mode == 1)
						fight_mode = 22;
					if (fight_mode == 2)
					{
						// In mode 2 the target bar stays open, and its label is rewritten to show
						// the new selection.
						for (t = 0; t < buttons; t++)
						{
							if (button[t].type == BTN_FIGHT_LABEL && button[t].active == 1)
							{
								if (fight_sel < 8 && fight_sel >= 0)
								{
									button[t].text_label = enemy[fight_sel].mob.name;
								}
								else
								{
									button[t].text_label = "All Enemies";
								}
							}
						}
					}
				}

				//BTN_BUY_ITEM
			} // BTN_FIGHT_ENEMY
			else if (btn_type == BTN_BUY_ITEM)
			{
				text2 = "";
				// Gem prices use fixed item ids: 4099 for green, 5000 for blue and 5001 for red,
				// matching the names in the purchase message. The counts of each are summed over
				// all 88 slots before the check.
				item_id = npc[btn_val].inv_item[btn_val2];
				if (item[item_id].gem_cost_1 > 0 || item[item_id].gem_cost_2 > 0 || item[item_id].gem_cost_3 > 0)
				{
					int gg = 0; int db = 0; int dg = 0;
					for (b = 0; b < 88; b++)
					{
						if (party.inv_item[b] == 4099 && party.inv_num[b] > 0)
							dg += party.inv_num[b];
						if (party.inv_item[b] == 5000 && party.inv_num[b] > 0)
							db += party.inv_num[b];
						if (party.inv_item[b] == 5001 && party.inv_num[b] > 0)
							gg += party.inv_num[b];
					}
					// Affordability is checked on the first priced colour for the whole quantity,
					// and only that colour is charged, so an item priced in two colours charges
					// just one of them.
					if (item[item_id].gem_cost_1 > 0 ? dg >= item[item_id].gem_cost_1 * btn_val3 : item[item_id].gem_cost_2 > 0 ? db >= item[item_id].gem_cost_2 * btn_val3 : gg >= item[item_id].gem_cost_3 * btn_val3)
					{
						// The item is added before any payment, so a full inventory fails without
						// charging anything.
						if (add_inv(item_id, btn_val3) >= 0)
						{
							if (item[item_id].gem_cost_1 > 0)
							{
								fee = item[item_id].gem_cost_1 * btn_val3;
								t = 4099;
								str = fee + " green gems";
							}
							else if (item[item_id].gem_cost_2 > 0)
							{
								fee = item[item_id].gem_cost_2 * btn_val3;
								t = 5000;
								str = fee + " blue gems";
							}
							else
							{
								fee = item[item_id].gem_cost_3 * btn_val3;
								t = 5001;
								str = fee + " red gems";
							}
							// Gems are taken from the last slot backwards, and any shortfall in
							// one slot carries on to the next. Example: a fee of 7 and 5 gems in
							// slot 87 leave -5 + ... that is, 5 - 7 = -2, so fee becomes 2 and
							// slot 87 is emptied; a slot with 10 then drops to 8.
							for (b = 87; b >= 0; b--)
							{
								if (fee < 1)
									break;
								if (party.inv_item[b] == t && party.inv_num[b] > 0)
								{
									party.inv_num[b] -= fee;
									fee = 0;
									if (party.inv_num[b] <= 0)
									{
										fee = -party.inv_num[b];
										party.inv_num[b] = 0;
										party.inv_item[b] = 0;
									}
								}
							}
							text2 = "You purchased " + item[item_id].name + " for " + str + ".";
							play_sound(6);
						}
						else
						{
							text2 = "It looks like you don't have enough room in your inventory.";
						}
					}
					else
					{
						text2 = "You don't have enough gems to purchase this.";
					}
				}
				else if (item[item_id].value * btn_val3 <= party.gold)
				{
					fee = item[item_id].value;
					if (add_inv(item_id, btn_val3) >= 0)
					{
						party.gold -= (fee * btn_val3);
						if (btn_val3 > 1)
						{
							text2 = "You purchased (" + btn_val3 + ") " + item[item_id].name + " for " + (fee * btn_val3) + "g.";
						}
						else
						{
							text2 = "You purchased " + item[item_id].name + " for " + (fee * btn_val3) + "g.";
						}
						play_sound(6);
					}
					else
					{
						text2 = "It looks like you don't have enough room in your inventory.";
					}
				}
				else
				{
					text2 = "Sorry, it looks like you don't have enough gold.";
				}
				// After any buy attempt the UI is reset and the buy list for npc btn_val is
				// rebuilt, so shown stock and gold are current; the text2 popup then shows on top.
				set_ui(1, -1);
				open_buy(btn_val);

				//BTN_SELL_ITEM
			} // BTN_BUY_ITEM
			else if (btn_type == BTN_SELL_ITEM)
			{
				text2 = "";
				item_id = party.inv_item[btn_val2];
				if (item[item_id].gem_cost_1 > 0 || item[item_id].gem_cost_2 > 0 || item[item_id].gem_cost_3 > 0)
				{
					int bb = 0;
					// For a gem-priced item the units are removed first. Then each priced colour
					// pays half its gem cost, rounded down and at least 1. Example: gem_cost_2 of
					// 5 gives 2 blue gems. fee holds the item id here, and str keeps only the last
					// colour paid.
					party.inv_num[btn_val2] -= btn_val3;
					if (party.inv_num[btn_val2] < 1)
						party.inv_item[btn_val2] = 0;
					str = "";
					fee = item_id;
					if (item[fee].gem_cost_1 > 0)
					{
						bb = item[fee].gem_cost_1 / 2;
						if (bb < 1)
							bb = 1;
						str = bb + " Green Gems.";
						add_inv(4099, bb);
					}
					if (item[fee].gem_cost_2 > 0)
					{
						bb = item[fee].gem_cost_2 / 2;
						if (bb < 1)
							bb = 1;
						str = bb + " Blue Gems.";
						add_inv(5000, bb);
					}
					if (item[fee].gem_cost_3 > 0)
					{
						bb = item[fee].gem_cost_3 / 2;
						if (bb < 1)
							bb = 1;
						str = bb + " Red Gems.";
						add_inv(5001, bb);
					}
					float_text(VIEW_W / 2, VIEW_H / 2, ("You gain " + str), Color.Yellow, 0);
				}
				else
				{
					text2 = "";
					item_id = party.inv_item[btn_val2];
					if (item[item_id].value > 0)
					{
						// For gold items each unit sells for a quarter of its value, at least 1.
						// Example: value 10 gives 2 per unit, so 3 units give 6 gold. A value of 0
						// refuses the sale, and a negative value gives the odd-item message.
						fee = item[item_id].value / 4;
						if (fee < 1)
							fee = 1;
						party.gold += (fee * btn_val3);
						party.inv_num[btn_val2] -= btn_val3;
						if (party.inv_num[btn_val2] < 1)
							party.inv_item[btn_val2] = 0;
						float_text(VIEW_W / 2, VIEW_H / 2, ("You gain " + (fee * btn_val3) + " Gold!"), Color.Yellow, 0);
						play_sound(6);
					}
					else if (item[item_id].value == 0)
					{
						text2 = "Sorry, that isn't worth anything to me.";
					}
					else
					{
						text2 = "What an odd item... You should hold onto that.";
					}
				}
				set_ui(1, -1);
				open_sell(btn_val);
				//BTN_QUEST_REWARD
			} // BTN_SELL_ITEM
			else if (btn_type == BTN_QUEST_REWARD)
			{
				// quest_reward returns 1 on success. Only then is trigger.quest_complete set to
				// the quest in btn_val2; any other result means there was no room.
				if (quest_reward(btn_val, btn_val2) != 1)
				{
					text2 = "There is not enough room in your inventory to receive this reward. Make some room and try again.";
				}
				else
				{
					trigger.quest_complete = btn_val2;
				}
				set_ui(1, -1);
				//BTN_QUEST
			} // BTN_QUEST_REWARD
			else if (btn_type == BTN_QUEST)
			{
				open_quest(btn_val, btn_val2);
				//BTN_INN_REST
			} // BTN_QUEST
			else if (btn_type == BTN_INN_REST)
			{
				// The rest costs the gold stored on npc btn_val. hold_rest is set to 150 and
				// hold_mode to 0, and the rest itself plays out from those fields.
				if (party.gold < npc[btn_val].gold)
				{
					text2 = "Sorry, but you don't have enough gold.";
				}
				else
				{
					party.gold -= npc[btn_val].gold;
					hold_rest = 150;
					hold_mode = 0;
				}
				//BTN_PARTY_DELETE
			} // BTN_INN_REST
			else if (btn_type == BTN_PARTY_DELETE)
			{
				// The member slot is reset and deactivated, then the shop and party windows are
				// rebuilt so the list shows the freed slot.
				reset_char(btn_val2, 1);
				pc[btn_val2].active = 0;
				set_ui(1, -1);
				open_shop(btn_val);
				open_party(btn_val);
				//BTN_PARTY_SWAP
			} // btn_type BTN_PARTY_DELETE
			else if (btn_type == BTN_PARTY_SWAP)
			{
				pc_struct s = new pc_struct();
				// A swap needs both members active. set_party is called with the lead's tile
				// position before the two entries are exchanged.
				if (pc[btn_val2].active == 1 && pc[btn_val3].active == 1)
				{
					set_party(pc[0].loc.x / 32, pc[0].loc.y / 32);
					s = pc[btn_val2];
					pc[btn_val2] = pc[btn_val3];
					pc[btn_val3] = s;
				}
				set_ui(1, -1);
				open_shop(btn_val);
				open_party(btn_val);

				//BTN_PARTY_SLOT
			} // BTN_PARTY_SWAP
			else if (btn_type == BTN_PARTY_SLOT)
			{
				// An active member opens its character view; an empty slot is reset and opens
				// creation for that slot.
				if (pc[btn_val2].active == 1)
				{
					open_char(btn_val, btn_val2);
				}
				else
				{
					reset_char(btn_val2, 1);
					open_create(btn_val, btn_val2);
				}
				//BTN_INN_PARTY
			} // BTN_PARTY_SLOT
			else if (btn_type == BTN_INN_PARTY)
			{
				set_ui(1, -1);
				open_shop(btn_val);
				open_party(btn_val);
				//BTN_SAVE_SLOT
			} // BTN_INN_PARTY
			else if (btn_type == BTN_SAVE_SLOT)
			{
                // A named event is sent, the save window is closed, and the game is saved to slot
                // btn_val. The confirmation shows the slot 1-based, so slot 0 reads "Slot 1".
                // saving is cleared afterwards.
                Com.Valnolor.Events.Events.Instance.SendEvent("Save Game", "");
                close_window(win_parent);
				save_game(btn_val);
				str = "Game Saved to Slot " + (btn_val + 1);
				w = 21;
				h = 13;
				if ((t = add_window(0, 0, 0, 0, null, 12 - w / 2, 7 - h / 2, w, h, str, null, 0, 0.65f)) > 0)
				{
					window[t].focus = 1;
					window[t].chars = window[t].info[window[t].cur_info].Length;
				}
				saving = 0;

				//BTN_SAVE_STATE
			} // BTN_SAVE_SLOT
			else if (btn_type == BTN_SAVE_STATE)
			{
				// The state goes to slot 9, and the queued fade uses hold_mode 3 after a hold of
				// 60. BTN_MAIN below uses slot 9 and hold_mode 3 as well.
				save_game(9);
				text2 = "Save Complete! Now exiting...";
				hold_mode = 3;
				mode_fade = FADE_OUT;
				hold = 60;
				//BTN_INN_SAVE
			} // BTN_SAVE_STATE
			else if (btn_type == BTN_INN_SAVE)
			{
				open_save();
				//BTN_INN_HOME
			} // BTN_INN_SAVE
			else if (btn_type == BTN_INN_HOME)
			{
				set_ui(1, -1);
				open_shop(btn_val);
				//BTN_SHOP_HOME
			} // BTN_INN_HOME
			else if (btn_type == BTN_SHOP_HOME)
			{
				set_ui(1, -1);
				open_shop(btn_val);
				//BTN_BUY_INV
			} // BTN_SHOP_HOME
			else if (btn_type == BTN_BUY_INV)
			{
				// Details open only for a non-empty stock slot. The buy list is rebuilt first so
				// the item view opens on top of it in mode 6; the sell branch does the same with
				// mode 5.
				if (npc[btn_val].inv_item[btn_val2] > 0 && npc[btn_val].inv_num[btn_val2] > 0)
				{
					set_ui(1, -1);
					open_buy(btn_val);
					open_item(npc[btn_val].inv_item[btn_val2], -1, 6, btn_val2, btn_val);
				}
				//BTN_SELL_INV
			} // BTN_BUY_INV
			else if (btn_type == BTN_SELL_INV)
			{
				if (party.inv_item[btn_val2] > 0 && party.inv_num[btn_val2] > 0)
				{
					set_ui(1, -1);
					open_sell(btn_val);
					open_item(party.inv_item[btn_val2], -1, 5, btn_val2, btn_val);
				}
				//BTN_SHOP_BUY
			} // BTN_SELL_INV
			else if (btn_type == BTN_SHOP_BUY)
			{
                Com.Valnolor.Events.Events.Instance.SendEvent("Shop - Buy", "");
                set_ui(1, -1);
				open_buy(btn_val);
				//BTN_SHOP_SELL
			} // BTN_SHOP_BUY
			else if (btn_type == BTN_SHOP_SELL)
			{
                Com.Valnolor.Events.Events.Instance.SendEvent("Shop - Sell", "");
                set_ui(1, -1);
				open_sell(btn_val);
				//BTN_UI_EXIT
			} // BTN_SHOP_SELL
			else if (btn_type == BTN_UI_EXIT)
			{
				if (mode == 1)
				{
					set_ui(1, -1);
				}
				//BTN_PC
			} // BTN_UI_EXIT
			else if (btn_type == BTN_PC)
			{
				// Portrait presses work only in mode 1 and when not flying. btn_val2 1 opens view
				// 3 directly. A new member shows view 1 if nothing is open, or keeps the current
				// view type. Pressing the shown member again switches between views 1 and 3.
				if (mode == 1 && flying < 1)
				{
					if (btn_val2 == 1)
					{
						set_ui(3, 0);
					}
					else if (ui_val == -1 || ui_val != btn_val)
					{
						if (ui_val == -1)
						{

							set_ui(1, btn_val);
						}
						else
						{
							set_ui(ui_type, btn_val);
						}
					}
					else
					{
						if (ui_type == 1)
						{
							set_ui(3, ui_val);
						}
						else
						{
							set_ui(1, ui_val);
						}
					}
				}
				//BTN_GET_TARGET_CAST
			} // BTN_PC
			else if (btn_type == BTN_GET_TARGET_CAST)
			{
				// The spell target picker shows one button per member, 152 px apart (x 32, 184,
				// 336, 488). Each carries 8 + b in val3 so BTN_CAST gets a party target index.
				// Downed members, with stat_cur[9] below 1, are tinted dark red and get overlay
				// tile 1653. Cancel sits 88 px lower.
				effect_id = pc[btn_val].spell[btn_val2];
				str = "";
				set_ui(ui_type, ui_val);
				w = 21;
				h = 7;
				str = "Select a Target: " + effect[effect_id].name;
				if ((t = add_window(0, 0, 0, 0, str, 12 - w / 2, 7 - h / 2, w, h, null, null, 0, 0.65f)) > 0)
				{
					window[t].focus = 1;
					window[t].done = 1;
					x = 32;
					y = 64;
					for (b = 0; b < 4; b++)
					{
						n = b;
						i = cls[pc[n].cls].tile_body + 3;
						if ((h = add_button(BTN_CAST, btn_val, btn_val2, null, x, y, new Color(231, 221, 208), 33, i, 4, 1.0f, pc[n].name, null, t, 0)) > 0)
						{
							button[h].tile[2] = cls[pc[n].cls].tile_head + 3;
							if (pc[n].stat_cur[9] < 1)
							{
								button[h].color[1] = Color.DarkRed;
								button[h].color[2] = Color.DarkRed;
								button[h].tile[3] = 1653;
								button[h].align[3] = 2;
							}
							button[h].val3 = 8 + b;
						}
						x += 152;
					}
					x = 32;
					y += 88;
					h = add_button(BTN_FIGHT_CANCEL, 0, 0, null, x, y, Color.LightCoral, 33, 0, 1, 1.0f, "Cancel", null, t, 0);
				}
				//BTN_CAST | BTN_CAST_4
			} // BTN_GET_TARGET_CAST
			else if (btn_type == BTN_CAST || btn_type == BTN_CAST_4)
			{
				effect_id = pc[btn_val].spell[btn_val2];
				str = "";
				// In fight mode 11 a cast only records the target, also kept as auto_target, and
				// hands control back with fight_mode 22. The spell resolves later.
				last_caster = btn_val;
				if (mode == 11)
				{
					fight_target[pc_turn + 8] = btn_val3;
					pc[pc_turn].auto_target = btn_val3;
					set_ui(1, -1);
					fight_mode = 22;
				}
				else
				{
					// Cast-on-all tries members 8 to 11 in order and stops once mana is below the
					// cost. Mana is charged only for casts that return val 1. Example: 25 mana and
					// a cost of 10 cast on 8 and 9 (25 to 15 to 5), then stop.
					if (btn_type == BTN_CAST_4)
					{
						text2 = "Casting " + effect[effect_id].name + " separately on each party member..\n\n";
						for (b = 0; b < 4; b++)
						{
							if (pc[btn_val].stat_cur[10] < effect[effect_id].mp_cost)
							{
								text2 += " (not enough mana to cast again)";
								break;
							}
							result_struct test = cast_spell(b + 8, effect_id, spell_power(effect_id, btn_val));
							text2 += test.text;
							if (test.val == 1)
							{
								pc[btn_val].stat_cur[10] -= effect[effect_id].mp_cost;
							}
						}
					}
					else if (pc[btn_val].stat_cur[10] < effect[effect_id].mp_cost)
					{
						text2 = "Not enough mana to cast this spell.";
					}
					else
					{
						// A single cast charges mana only when cast_spell returns 1. A negative
						// result replaces the spell's text with the already-active or no-room
						// message.
						result_struct test = cast_spell(btn_val3, effect_id, spell_power(effect_id, btn_val));
						text2 = test.text;
						if (test.val == 1)
						{
							pc[btn_val].stat_cur[10] -= effect[effect_id].mp_cost;
						}
						else if (test.val < 0)
						{
							text2 = "A more powerful spell is already active or there is no room for this effect.";
						}
					}
					set_ui(ui_type, ui_val);
				}
				//BTN_EQUIP_USE
			} // BTN_CAST | BTN_CAST_4
			else if (btn_type == BTN_EQUIP_USE)
			{
				// effect_id first holds the equipped item id. In a fight the choice is btn_val2 +
				// 88, keeping equipment slots apart from the 88 inventory slots, and the target is
				// the member itself (8 + btn_val).
				effect_id = pc[btn_val].equip[btn_val2];
				str = "";
				if (mode == 11)
				{
					effect_id = item[effect_id].effect;
					fight_action[pc_turn + 8] = 11;
					fight_choice[pc_turn + 8] = btn_val2 + 88;
					fight_target[pc_turn + 8] = 8 + btn_val;
					set_ui(1, -1);
					fight_mode = 22;
				}
				else
				{
					// Outside a fight the item's effect is cast on its owner with power -1. If it
					// succeeds and the item has effect_type 1, the equipment slot is emptied.
					result_struct test = cast_spell(8 + btn_val, item[effect_id].effect, -1);
					text2 = test.text;
					if (test.val == 1 && item[effect_id].effect_type == 1)
					{
						pc[btn_val].equip[btn_val2] = 0;
					}
					set_ui(ui_type, ui_val);
				}
				//BTN_FIGHT_GET_TARGET | BTN_FIGHT_ATTACK
			} // BTN_EQUIP_USE
			else if (btn_type == BTN_FIGHT_GET_TARGET || btn_type == BTN_FIGHT_ATTACK)
			{
				// The target bar is a transparent strip 25 wide and 2 high at y 15 - h = 13,
				// shifted by offset. It holds a label showing the current selection and Select and
				// Cancel buttons. Cancel goes 152 px left of Select only when Select was added.
				fight_mode = 2;
				set_ui(1, -1);
				fight_show_actions = 0;
				w = 25;
				h = 2;
				if (btn_type == BTN_FIGHT_ATTACK)
				{
					str = "Choose a target to Attack.." + effect[btn_val].name;
				}
				else
				{
					str = "Choose a target for: " + btn_sval;
				}
				if ((t = add_window(0, 0, 0, 0, null, 0, 15 - h, w, h, null, str, 0, 0.65f)) > 0)
				{
					window[t].done = 1;
					window[t].y += offset;
					window[t].transparent = 1;
					x = 8;
					y = 26;
					// The label shows the target stored for this member when a single enemy is
					// selected, and "All Enemies" for any other fight_sel such as 12.
					if (fight_sel >= 0 && fight_sel < 8)
					{
						str = enemy[fight_target[pc_turn + 8]].mob.name;
					}
					else
					{
						str = "All Enemies";
					}
					if ((h = add_button(BTN_FIGHT_LABEL, pc_turn, 0, null, x, y, Color.Yellow, 0, 0, 1, 1.0f, str, null, t, 0)) > 0)
					{
						button[h].align_label = 1;
						button[h].text_label_scale = 1.5f;
					}
					x = window[t].w - 120 - 8;
					y = 6;
					if ((h = add_button(BTN_FIGHT_SEL, pc_turn, 0, null, x, y, Color.LimeGreen, 33, 0, 0, 1.0f, "Select", null, t, 0)) > 0)
					{
						x -= 152;
					}
					if ((h = add_button(BTN_FIGHT_CANCEL, pc_turn, 0, null, x, y, Color.LightCoral, 33, 0, 0, 1.0f, "Cancel", null, t, 0)) > 0)
					{ }
				}
				//BTN_INV_USE
			} // BTN_FIGHT_GET_TARGET
			else if (btn_type == BTN_INV_USE)
			{
				item_id = party.inv_item[btn_val2];
				str = "";
				last_caster = btn_val;
				// In a fight, using an item from the picker only stores the target; the action and
				// slot were already recorded by BTN_FIGHT_USE_INV.
				if (mode == 11)
				{
					item_id = item[item_id].effect;
					fight_target[pc_turn + 8] = btn_val3;
					set_ui(1, -1);
					fight_mode = 22;
				}
				else
				{
					// effect_type -2 marks a spell-learning item. It checks the member's class
					// flag, then the level need item.stat[7] against stat_cur[7], then whether the
					// spell is known in any of the 8 slots. It then takes the first free slot,
					// stores the book's item id in spell_book and empties the whole inventory
					// slot. x ends as 1 for learned, -1 for already known, or 0 for no free slot.
					if (item[item_id].effect_type == -2)
					{
						if (item[item_id].cls[pc[btn_val].cls] == 1)
						{
							if (item[item_id].stat[7] <= pc[btn_val].stat_cur[7])
							{
								x = 0;
								for (c = 0; c < 8; c++)
								{
									if (pc[btn_val].spell[c] == item[item_id].effect)
									{
										x = -1;
										break;
									}
								}
								if (x == 0)
								{
									for (c = 0; c < 8; c++)
									{
										if (pc[btn_val].spell[c] < 1)
										{
											pc[btn_val].spell[c] = item[item_id].effect;
											pc[btn_val].spell_book[c] = party.inv_item[btn_val2];
											party.inv_item[btn_val2] = party.inv_num[btn_val2] = 0;
											x = 1;
											break;
										}
									}
								}
								if (x == 1)
								{
									text2 = pc[btn_val].name + " learns " + effect[item[item_id].effect].name + "!";
								}
								else if (x == -1)
								{
									text2 = "You already know this spell.";
								}
								if (x == 0)
								{
									text2 = "You do not have any available spell slots. You will need to forget a current spell to free up a slot.";
								}
							}
							else
							{
								text2 = "You must be level " + item[item_id].stat[7] + " to learn this spell.";
							}
						}
						else
						{
							text2 = "Your class cannot learn this spell.";
						}
					}
					else
					{
						x = 1;
						// potion_cooldown is a bit mask for each member. Use is blocked when every
						// bit of the item's cooldown is already set, and a successful use sets
						// those bits. Example: cooldown 2 against mask 3 gives 3 & 2 = 2, so it is
						// blocked.
						if (item[item_id].cooldown > 0 && (potion_cooldown[btn_val] & item[item_id].cooldown) == item[item_id].cooldown)
						{
							text2 = pc[btn_val].name + " must wait until next round before using this type of item again. Take a few steps and try again.";
							x = 0;
						}
						if (x == 1)
						{
							result_struct test = cast_spell(btn_val3, item[item_id].effect, 1);
							text2 = test.text;
							if (test.val == 1)
							{
								if (item[item_id].cooldown > 0)
									potion_cooldown[btn_val] = potion_cooldown[btn_val] | item[item_id].cooldown;
								// Only effect_type 1 items use up a unit. Any item whose effect
								// has special 13 also saves the game to slot btn_val3 and reports
								// that slot 1-based.
								if (item[item_id].effect_type == 1)
								{
									party.inv_num[btn_val2]--;
									if (party.inv_num[btn_val2] < 1)
										party.inv_item[btn_val2] = 0;
								}

								if (effect[item[item_id].effect].special == 13)
								{
									text2 = "Game Saved to Slot " + (btn_val3 + 1);
									save_game(btn_val3);
									saving = 0;
								} // if item is save spell
							}
							else
							{
								text2 = item[item_id].name + " could not be used. " + test.text;
							}
						}
					}
					set_ui(ui_type, ui_val);
				}
				//BTN_STOP_FIGHT
			} // BTN_INV_USE
			else if (btn_type == BTN_STOP_FIGHT)
			{
				// Outside an arena fight the fight is ended by setting fight_mode 20 and fight_end
				// 27. Inside the arena the button does nothing.
				if (arena_fight == 0)
				{
					fight_mode = 20;
					fight_end = 27;
					float_text(VIEW_W / 2, VIEW_H / 2, "TEST MODE: Ending fight...", Color.Yellow, 0);
				}

				//BTN_GET_TARGET_USE
			} // BTN_STOP_FIGHT
			else if (btn_type == BTN_GET_TARGET_USE)
			{
				// Target picker for an inventory item: each member button sends BTN_INV_USE with
				// its target in val3.
				int epp = party.inv_item[btn_val2];
				effect_id = item[epp].effect;
				str = "";
				set_ui(ui_type, ui_val);
				w = 21;
				h = 7;
				str = "Select a Target: " + effect[effect_id].name;
				if ((t = add_window(0, 0, 0, 0, str, 12 - w / 2, 7 - h / 2, w, h, null, null, 0, 0.65f)) > 0)
				{
					window[t].focus = 1;
					window[t].done = 1;
					x = 32;
					y = 64;
					for (b = 0; b < 4; b++)
					{
						n = b;
						i = cls[pc[n].cls].tile_body + 3;
						if ((h = add_button(BTN_INV_USE, btn_val, btn_val2, null, x, y, new Color(231, 221, 208), 33, i, 4, 1.0f, pc[n].name, null, t, 0)) > 0)
						{
							button[h].tile[2] = cls[pc[n].cls].tile_head + 3;
							button[h].val3 = 8 + b;
							if (pc[n].stat_cur[9] < 1)
							{
								button[h].color[1] = Color.DarkRed;
								button[h].color[2] = Color.DarkRed;
								button[h].tile[3] = 1653;
								button[h].align[3] = 2;
							}
						}
						x += 152;
					}
					x = 32;
					y += 88;
					// In a fight, Cancel returns to the fight through BTN_FIGHT_CANCEL; elsewhere
					// it is a plain BTN_OK that closes the picker.
					if (mode == 11)
					{
						h = add_button(BTN_FIGHT_CANCEL, 0, 0, null, x, y, Color.LightCoral, 33, 0, 1, 1.0f, "Cancel", null, t, 0);
					}
					else
					{
						h = add_button(BTN_OK, 0, 0, null, x, y, Color.LightCoral, 33, 0, 1, 1.0f, "Cancel", null, t, 0);
					}
				}

				//BTN_SPELL_SWAP
			} // BTN_GET_TARGET_USE
			else if (btn_type == BTN_SPELL_SWAP)
			{
				// Two spell slots of member btn_val are swapped; btn_val3 is the other slot, shown
				// 1-based in the message.
				t = pc[btn_val].spell[btn_val3];
				pc[btn_val].spell[btn_val3] = pc[btn_val].spell[btn_val2];
				pc[btn_val].spell[btn_val2] = t;
				float_text(VIEW_W / 2, VIEW_H / 2, "Spell Swapped with Slot " + (btn_val3 + 1), Color.Yellow, 0);
				set_ui(ui_type, ui_val);
				//BTN_FORGET
			} // BTN_SPELL_SWAP
			else if (btn_type == BTN_FORGET)
			{
				t = pc[btn_val].spell[btn_val2];
				// If the forgotten slot is the member's remembered auto spell, the auto settings
				// are cleared so Auto never casts an empty slot.
				if (btn_val2 == pc[btn_val].auto_choice)
				{
					pc[btn_val].auto_action = -1;
					pc[btn_val].auto_choice = -1;
					pc[btn_val].auto_target = -1;
				}
				b = 0;
				// The item table is searched for a book named by a prefix and the spell name: Tome
				// for casters, Writ for priests, Creed for paladins. Item 0 counts as not found
				// since b starts at 0.
				for (x = 0; x < items; x++)
				{
					if ((item[x].name == "Tome: " + effect[t].name && pc[btn_val].cls == ((int)Classes.CLASS_CASTER)) || (item[x].name == "Writ: " + effect[t].name && pc[btn_val].cls == ((int)Classes.CLASS_PRIEST)) || (item[x].name == "Creed: " + effect[t].name && pc[btn_val].cls == ((int)Classes.CLASS_PALADIN)))
					{
						b = x;
						break;
					}
				}
				// When a book is found, the spell is removed only if the book fits back in the
				// inventory; otherwise the spell stays. With no matching book the spell is removed
				// outright.
				if (b > 0)
				{
					if (add_inv(b, 1) >= 0)
					{
						pc[btn_val].spell[btn_val2] = 0;
						text2 = effect[t].name + " has been removed from your spellbook, returning " + item[b].name + " to your inventory.";
					}
					else
					{
						text2 = "There is not enough room in your inventory to return " + item[b].name + ".";
					}
				}
				else
				{
					pc[btn_val].spell[btn_val2] = 0;
					text2 = effect[t].name + " has been removed from your spellbook.";
				}
				set_ui(ui_type, ui_val);
				//BTN_REMOVE
			} // BTN_FORGET
			else if (btn_type == BTN_REMOVE)
			{
				// The equipment is cleared only after add_inv succeeds, so a full inventory keeps
				// it equipped.
				if (add_inv(pc[btn_val].equip[btn_val2], 1) >= 0)
				{
					t = pc[btn_val].equip[btn_val2];
					float_text(VIEW_W / 2, VIEW_H / 2, (pc[btn_val].name + " removed " + item[t].name), Color.LightCoral, 0);
					pc[btn_val].equip[btn_val2] = 0;
				}
				set_ui(ui_type, ui_val);
				//BTN_NEXT_INV
			} // BTN_REMOVE
			else if (btn_type == BTN_NEXT_INV)
			{
				// Inventory paging alternates between pages 0 and 1, and the selection is cleared
				// because slot indices change meaning between pages.
				inv_page++;
				if (inv_page > 1)
				{
					inv_page = 0;
				}
				cur_inv = -1;
				set_ui(ui_type, ui_val);
				//BTN_INV_EQUIP
			} // BTN_NEXT_INV
			else if (btn_type == BTN_INV_EQUIP)
			{
				t = party.inv_item[btn_val2];
				// Equipping needs the class flag for this member's class. The item goes into its
				// own slot type, and any item already there moves into the inventory slot the new
				// one came from, as one unit.
				if (item[t].cls[pc[btn_val].cls] == 1)
				{
					w = pc[btn_val].equip[item[t].slot];
					pc[btn_val].equip[item[t].slot] = t;
					party.inv_item[btn_val2] = party.inv_num[btn_val2] = 0;
					if (w > 0)
					{
						party.inv_item[btn_val2] = w;
						party.inv_num[btn_val2] = 1;
					}
					play_sound(9);
					float_text(VIEW_W / 2, VIEW_H / 2, pc[btn_val].name + " equipped " + item[t].name, Color.Yellow, 0);
				}
				else
				{
					text2 = "Your class cannot equip this.";
				}
				set_ui(ui_type, ui_val);
				//BTN_DROP_CONFIRM
			} // BTN_INV_EQUIP
			else if (btn_type == BTN_DROP_CONFIRM)
			{
				w = 15;
				h = 5;
				str = "Drop: " + item[party.inv_item[btn_val2]].name + "?";
				if ((t = add_window(0, 0, 0, 0, str, 12 - w / 2, 7 - h / 2, w, h, null, null, 0, 0.65f)) > 0)
				{
					window[t].focus = 1;
					window[t].done = 1;
					x = 64;
					y = 72;
					h = add_button(BTN_DROP, btn_val, btn_val2, null, x, y, Color.LightGreen, 33, 0, 0, 1.0f, "Yes, Drop", null, t, 0);
					x += 232;
					if ((h = add_button(BTN_OK, 0, 0, null, x, y, Color.LightCoral, 33, 0, 0, 1.0f, "Cancel", null, t, 0)) > 0)
					{ }
				}
				//BTN_DROP
			} // BTN_DROP_CONFIRM
			else if (btn_type == BTN_DROP)
			{
				// The message names the count when the slot holds more than one. The whole slot is
				// then emptied.
				if (party.inv_num[btn_val2] > 1)
				{
					text2 = item[party.inv_item[btn_val2]].name + " (" + party.inv_num[btn_val2] + ") has been dropped.";
				}
				else
				{
					text2 = "You dropped: " + item[party.inv_item[btn_val2]].name + ".";
				}
				party.inv_item[btn_val2] = party.inv_num[btn_val2] = 0;
				set_ui(ui_type, ui_val);
				//BTN_BUFF_REMOVE
			} // BTN_DROP
			else if (btn_type == BTN_BUFF_REMOVE)
			{
				// A buff is ended by setting its duration to 0 rather than by removing the entry.
				pc[btn_val].buff[btn_val2].dur = 0;
				set_ui(ui_type, ui_val);
				//BTN_EQUIP
			} // BTN_BUFF_REMOVE
			else if (btn_type == BTN_EQUIP)
			{
				if (pc[btn_val].equip[btn_val2] > 0)
				{

					open_item(pc[btn_val].equip[btn_val2], btn_val, 2, btn_val2, 0);
				}
				//BTN_INV
			} // BTN_EQUIP
			else if (btn_type == BTN_INV)
			{
				// Inventory view 3 opens for member btn_val even when the pressed slot is empty;
				// details open only for a filled slot.
				set_ui(3, btn_val);
				if (party.inv_item[btn_val2] > 0 && party.inv_num[btn_val2] > 0)
				{
					open_item(party.inv_item[btn_val2], btn_val, 1, btn_val2, 0);
				}
				//BTN_CHAR_INV_ITEM
			} // BTN_INV
			else if (btn_type == BTN_CHAR_INV_ITEM)
			{
				if (party.inv_item[btn_val2] > 0 && party.inv_num[btn_val2] > 0)
				{
					open_item(party.inv_item[btn_val2], btn_val, 1, btn_val2, 0);
				}
				//BTN_SPELL
			} // BTN_CHAR_INV_ITEM
			else if (btn_type == BTN_SPELL)
			{
				t = btn_val;
				if (pc[t].spell[btn_val2] > 0)
				{
					// In fight mode 11, choosing a spell records action 12 with the same default
					// targeting as items: the first living enemy for target 1, 12 for target 2. It
					// is also stored as the member's auto action, choice and target. The spell
					// view then opens in mode 3 in every case.
					if (mode == 11)
					{
						effect_id = pc[t].spell[btn_val2];
						if (effect_id > 0)
						{
							fight_sel = 0;
							fight_action[pc_turn + 8] = 12;
							fight_choice[pc_turn + 8] = btn_val2;
							if (effect[effect_id].target == 1)
							{
								for (b = 0; b < 8; b++)
								{
									if (enemy[b].active > 0 && enemy[b].killed == -1)
									{
										fight_sel = b;
										break;
									}
								}
							}
							else if (effect[effect_id].target == 2)
							{
								fight_sel = 12;
							}
							fight_target[pc_turn + 8] = fight_sel;
							pc[pc_turn].auto_action = 12;
							pc[pc_turn].auto_choice = btn_val2;
							pc[pc_turn].auto_target = fight_sel;
						}
					}
					open_spell(pc[t].spell[btn_val2], t, 3, btn_val2, 0);
				}
				//BTN_BUFF
			} // BTN_SPELL
			else if (btn_type == BTN_BUFF)
			{
				// A buff's details open only if its effect id is positive, using spell view mode
				// 4.
				t = btn_val;
				if (pc[t].buff[btn_val2].effect > 0)
				{
					open_spell(pc[t].buff[btn_val2].effect, t, 4, btn_val2, 0);
				}
				//BTN_BEGIN
			} // BTN_BUFF
			else if (btn_type == BTN_BEGIN)
			{
				// A new game sets new_game and a clock of 1800, then fades with hold_mode 1 after
				// a hold of 30.
				Com.Valnolor.Events.Events.Instance.SendEvent("New Game", "");
                new_game = 1;
				clock = 1800;
				hold = 30;
				hold_mode = 1;
				mode_fade = FADE_OUT;
				//BTN_CLASS_HELP
			} // BTN_BEGIN
			else if (btn_type == BTN_CLASS_HELP)
			{
				w = 25;
				h = 15;
				if ((b = add_window(8, btn_val, 0, 0, "Class Descriptions", 12 - w / 2, 7 - h / 2, w, h, null, null, 0, 0.65f)) > 0)
				{
					add_button(BTN_OK, 0, 0, null, 32, VIEW_H - 42, Color.Green, 31, 0, 1, 1.0f, "OK", null, b, 2);
					window[b].focus = 1;
					n = p = 0;
					p = 32;
					// One row is shown for each of the 7 classes, 60 px apart from y 32. Each has
					// a 48 by 48 body and head icon and the class name in capitals with its
					// description.
					for (c = 0; c < 7; c++)
					{
						text = cls[c].name.ToUpper() + ": " + cls[c].description;
						n = 32;
						i = cls[c].tile_body + 3;
						if ((j = add_button(BTN_NONE, 0, 0, null, n, p, Color.White, 0, i, 3, 1.0f, null, text, b, 2)) > 0)
						{
							button[j].rect.Width = button[j].rect.Height = 48;
							i = cls[c].tile_head + 3;
							button[j].tile[2] = i;
						}
						p += 60;
					}
				}
				//BTN_PARTY_RENAME
			} // BTN_CLASS_HELP
			else if (btn_type == BTN_PARTY_RENAME)
			{
				w = 18;
				h = 13;
				// The rename window starts with the current name and an input length of 12, and an
				// on-screen keyboard is built for it. Typing is handled by BTN_INPUT.
				if ((b = add_window(7, btn_val, 0, 0, "Rename Character", 12 - w / 2, 7 - h / 2, w, h, null, "Enter a new name for this character (up to 12 letters):", 12, 0.65f)) > 0)
				{
					window[b].focus = 1;
					window[b].input = pc[btn_val].name;
					create_keyboard(b);
                }
				//BTN_PARTY_FINISH
			} // BTN_PARTY_RENAME
			else if (btn_type == BTN_PARTY_FINISH)
			{
				// The member is activated and reset before set_party places the party at the
				// lead's tile, and the shop and party windows are rebuilt.
				pc[btn_val2].active = 1;
				reset_char(btn_val2, 1);
				set_party(pc[0].loc.x / 32, pc[0].loc.y / 32);
				set_ui(1, -1);
				open_shop(btn_val);
				open_party(btn_val);
				//BTN_PARTY_CLASS
			} // BTN_PARTY_FINISH
			else if (btn_type == BTN_PARTY_CLASS)
			{
				// Among this window's class buttons for member btn_val, the one whose val2 matches
				// is marked selected. The member takes that class and is reset, and the member
				// button's body, head and label are redrawn. Every other class button loses its
				// selection and tile[0].
				for (b = 0; b < buttons; b++)
				{
					if (button[b].active == 1 && button[b].type == BTN_PARTY_CLASS && button[b].val == btn_val && button[b].win_parent == win_parent)
					{
						if (button[b].val2 == btn_val2)
						{
							pc[button[b].val].cls = button[b].val2;
							reset_char(button[b].val, 1);
							button[b].selected = 1;
							for (c = 0; c < buttons; c++)
							{
								if (button[c].active == 1 && button[c].type == BTN_PARTY_MEMBER && button[c].val == btn_val && button[c].win_parent == win_parent)
								{
									i = cls[pc[button[c].val].cls].tile_body + 3;
									button[c].tile[1] = i;
									i = cls[pc[button[c].val].cls].tile_head + 3;
									button[c].tile[2] = i;
									button[c].text_tile = pc[button[c].val].name + "\n(" + cls[pc[button[c].val].cls].name + ")";
								}
							}
						}
						else
						{
							button[b].tile[0] = 0;
							button[b].selected = 0;
						}
					}
				}
				//BTN_FAST
			} // BTN_PARTY_CLASS
			else if (btn_type == BTN_FAST)
			{
				// Each settings toggle below flips a 0/1 flag, relabels the matching buttons in
				// the same window, and calls save_settings so the choice persists.
				if (fast_battle == 1)
				{
					fast_battle = 0;
				}
				else
				{
					fast_battle = 1;
				}
				for (b = 0; b < buttons; b++)
				{
					if (button[b].active == 1 && button[b].type == BTN_FAST && button[b].win_parent == win_parent)
					{
						if (fast_battle == 0)
						{
							button[b].text_tile = "Battle Speed is NORMAL";
						}
						else
						{
							button[b].text_tile = "Battle Speed is FAST";
						}
					}
				}
				save_settings();
				//BTN_CONTROLS
			} // BTN_FAST
			else if (btn_type == BTN_CONTROLS)
			{
				if (controls == 1)
				{
					controls = 0;
				}
				else
				{
					controls = 1;
				}
				for (b = 0; b < buttons; b++)
				{
					if (button[b].active == 1 && button[b].type == BTN_CONTROLS && button[b].win_parent == win_parent)
					{
						if (controls == 0)
						{
							button[b].text_tile = "Movement: Point and Click";
							button[b].color[0] = Color.Blue;
						}
						else
						{
							button[b].text_tile = "Movement: On-screen D-Pad and Buttons";
							button[b].color[0] = Color.LightBlue;
						}
					}
				}
				save_settings();
				//BTN_SHOWDMG
			} // BTN_CONTROLS
			else if (btn_type == BTN_SHOWDMG)
			{
				if (show_dmg == 1)
				{
					show_dmg = 0;
				}
				else
				{
					show_dmg = 1;
				}
				for (b = 0; b < buttons; b++)
				{
					if (button[b].active == 1 && button[b].type == BTN_SHOWDMG && button[b].win_parent == win_parent)
					{
						if (show_dmg == 1)
						{
							button[b].text_tile = "Damage totals and contribution percentage: ON";
							button[b].color[0] = Color.Green;
						}
						else
						{
							button[b].text_tile = "Damage totals and contribution percentage: OFF";
							button[b].color[0] = Color.Red;
						}
					}
				}
				save_settings();
				//BTN_SOUND
			} // BTN_SHOWDMG
			else if (btn_type == BTN_SOUND)
			{
				if (sound_off == 1)
				{
					sound_off = 0;
				}
				else
				{
					sound_off = 1;
				}
				for (b = 0; b < buttons; b++)
				{
					if (button[b].active == 1 && button[b].type == BTN_SOUND && button[b].win_parent == win_parent)
					{
						if (sound_off == 0)
						{
							button[b].text_tile = "Sound is ON";
							button[b].color[0] = Color.Green;
						}
						else
						{
							button[b].text_tile = "Sound is OFF";
							button[b].color[0] = Color.Red;
						}
					}
				}
				save_settings();
				//BTN_MUSIC
			} // BTN_SOUND
			else if (btn_type == BTN_MUSIC)
			{
				// Besides the flag, turning music on restarts last_music and turning it off calls
				// start_music with null.
				if (music_off == 1)
				{
					music_off = 0;
					start_music(last_music);
				}
				else
				{
					music_off = 1;
					start_music(null);
				}
				for (b = 0; b < buttons; b++)
				{
					if (button[b].active == 1 && button[b].type == BTN_MUSIC && button[b].win_parent == win_parent)
					{
						if (music_off == 0)
						{
							button[b].text_tile = "Music is ON";
							button[b].color[0] = Color.Green;
						}
						else
						{
							button[b].text_tile = "Music is OFF";
							button[b].color[0] = Color.Red;
						}
					}
				}
				save_settings();
				//BTN_3D
			} // BTN_MUSIC
			else if (btn_type == BTN_3D)
			{
				if (allow_3d == 1)
				{
					allow_3d = 0;
				}
				else
				{
					allow_3d = 1;
				}
				for (b = 0; b < buttons; b++)
				{
					if (button[b].active == 1 && button[b].type == BTN_3D && button[b].win_parent == win_parent)
					{
						if (allow_3d == 1)
						{
							button[b].text_tile = "Showing 3D Overworld and Caves";
							button[b].color[0] = Color.Green;
						}
						else
						{
							button[b].text_tile = "Not using 3D";
							button[b].color[0] = Color.Red;
						}
					}
				}
				save_settings();
				//BTN_AUTOREFRESH
			} // BTN_3D
			else if (btn_type == BTN_AUTOREFRESH)
			{
				if (autorefresh == 1)
				{
					autorefresh = 0;
				}
				else
				{
					autorefresh = 1;
				}
				for (b = 0; b < buttons; b++)
				{
					if (button[b].active == 1 && button[b].type == BTN_AUTOREFRESH && button[b].win_parent == win_parent)
					{
						if (autorefresh == 1)
						{
							button[b].text_tile = "Auto Refresh ON. Buffs will automatically be re-cast when they expire, if out of battle and able.";
							button[b].color[0] = Color.Green;
						}
						else
						{
							button[b].text_tile = "Auto Refresh is OFF. Buffs will NOT be automatically be refreshed when they expire.";
							button[b].color[0] = Color.Red;
						}
					}
				}
				save_settings();
				//BTN_MAIN
			}// BTN_AUTOREFRESH
			else if (btn_type == BTN_MAIN)
			{
				// Returning to the main menu saves to slot 9 only when save_countdown is below 1,
				// the zone allows saving, and mode is neither 11 (the fight mode checked above)
				// nor 7.
				if (save_countdown < 1 && zone.dont_save != 1 && mode != 11 && mode != 7)
				{
					save_game(9);
				}
				hold = 15;
				hold_mode = 3;
				mode_fade = FADE_OUT;
				//BTN_SETTINGS
			}// BTN_MAIN
			else if (btn_type == BTN_SETTINGS)
			{
				w = 25;
				h = 15;
				if ((b = add_window(3, 0, 0, 0, "Settings", 12 - w / 2, 7 - h / 2, w, h, null, null, 0, 0.65f)) > 0)
				{
					window[b].focus = 1;
					// Pixel layout sizes: x (56) is the row spacing and h (22) the
					// left margin.
					x = 56;
					h = 22;
					// Rows start at y 42 and step 56, so the seventh row sits at 42 + 6 × 56 =
					// 378. The Done button shares that last row at VIEW_W - 130.
					y = 42;
					if (sound_off == 0)
					{
						add_button(BTN_SOUND, 0, 0, null, h, y, Color.Green, 31, 0, 1, AVATAR_SCALE, "Sound", "Sound is ON", b, 2);
					}
					else
					{
						add_button(BTN_SOUND, 0, 0, null, h, y, Color.Red, 31, 0, 1, AVATAR_SCALE, "Sound", "Sound is OFF", b, 2);
					}
					y += x;
					if (music_off == 0)
					{
						add_button(BTN_MUSIC, 0, 0, null, h, y, Color.Green, 31, 0, 1, AVATAR_SCALE, "Music", "Music is ON", b, 2);
					}
					else
					{
						add_button(BTN_MUSIC, 0, 0, null, h, y, Color.Red, 31, 0, 1, AVATAR_SCALE, "Music", "Music is OFF", b, 2);
					}
					y += x;
					if (controls == 0)
					{
						add_button(BTN_CONTROLS, 0, 0, null, h, y, Color.Blue, 31, 0, 1, AVATAR_SCALE, "Controls", "Movement: Point and Click", b, 2);
					}
					else
					{
						add_button(BTN_CONTROLS, 0, 0, null, h, y, Color.LightBlue, 31, 0, 1, AVATAR_SCALE, "Controls", "Movement: On-screen D-Pad and Buttons", b, 2);
					}
					y += x;
					if (fast_battle == 1)
					{
						add_button(BTN_FAST, 0, 0, null, h, y, Color.Blue, 31, 0, 1, AVATAR_SCALE, "Speed", "Battle Speed is FAST", b, 2);
					}
					else
					{
						add_button(BTN_FAST, 0, 0, null, h, y, Color.Blue, 31, 0, 1, AVATAR_SCALE, "Speed", "Battle Speed is NORMAL", b, 2);
					}
					y += x;
					if (autorefresh == 1)
					{
						add_button(BTN_AUTOREFRESH, 0, 0, null, h, y, Color.Blue, 31, 0, 1, AVATAR_SCALE, "AutoBuff", "Auto-refresh of Buffs is ON.\nBuffs will automatically be re-cast when they expire, if out of battle and able.", b, 2);
					}
					else
					{
						add_button(BTN_AUTOREFRESH, 0, 0, null, h, y, Color.Blue, 31, 0, 1, AVATAR_SCALE, "AutoBuff", "Auto-refresh of Buffs is OFF.\nBuffs will NOT be automatically be refreshed when they expire.", b, 2);
					}
					y += x;
					if (show_dmg == 1)
					{
						add_button(BTN_SHOWDMG, 0, 0, null, h, y, Color.Blue, 31, 0, 1, AVATAR_SCALE, "Totals", "Damage totals and contribution percentage: ON", b, 2);
					}
					else
					{
						add_button(BTN_SHOWDMG, 0, 0, null, h, y, Color.Blue, 31, 0, 1, AVATAR_SCALE, "Totals", "Damage totals and contribution percentage: OFF", b, 2);
					}
					y += x;
					if (allow_3d == 1)
					{
						add_button(BTN_3D, 0, 0, null, h, y, Color.Blue, 31, 0, 1, AVATAR_SCALE, "3D", "Showing 3D Overworld and Caves", b, 2);
					}
					else
					{
						add_button(BTN_3D, 0, 0, null, h, y, Color.Blue, 31, 0, 1, AVATAR_SCALE, "3D", "Not using 3D", b, 2);
					}
					add_button(BTN_OK, 0, 0, null, VIEW_W - 130, y, Color.LightCoral, 31, 0, 1, 1.5f, "Done", null, b, 2);
				}
				//BTN_HELP
			} // BTN_SETTINGS
			else if (btn_type == BTN_HELP)
			{
				open_help(btn_val);
				//BTN_NEW
			}
			else if (btn_type == BTN_NEW)
			{
				hold = 15;
				hold_mode = 10;
				mode_fade = FADE_OUT;

				//BTN_INPUT
			} // BTN_NEW 
			else if (btn_type == BTN_INPUT)
			{
				// btn_val 1 is backspace and does nothing on empty input. btn_val 2 switches the
				// case of every key button in this window, changing both sval and its label.
				if (btn_val == 1)
				{
					if (window[win_parent].input.Length > 0)
					{
						window[win_parent].input = window[win_parent].input.Substring(0, window[win_parent].input.Length - 1);
					}
				}
				else if (btn_val == 2)
				{
					for (b = 0; b < buttons; b++)
					{
						if (button[b].active == 1 && button[b].type == BTN_INPUT && button[b].win_parent == win_parent && button[b].sval != null)
						{
							if (button[b].sval.ToUpper() != button[b].sval)
							{
								button[b].sval = button[b].text_label = button[b].sval.ToUpper();
							}
							else if (button[b].sval.ToLower() != button[b].sval)
							{
								button[b].sval = button[b].text_label = button[b].sval.ToLower();
							}
						}
					}
				}
				else if (window[win_parent].input.Length < window[win_parent].input_len - 1)
				{
					// Appending is allowed only while the input is shorter than input_len - 1.
					// With the rename length of 12, at most 11 characters fit: at length 11, the
					// test 11 < 11 fails.
					window[win_parent].input += btn_sval;
				}
				//BTN_AD_INT
			}
			else if (btn_type == BTN_AD_INT)
			{
				// The first press shows an explanation and sets ad_info, but only below level 10
				// (stat_cur[7]) or for admin. Later presses, or any press above that level for
				// others, open a full-screen transparent window. It holds a centred promo button
				// built on tile 6749, an X button and an "Advertisement" label.
				if (!ad_info)
				{
					if (pc[0].stat_cur[7] < 10 || admin == 1)
					{
						text2 = "By viewing a brief advertisement you will gain a temporary boost to luck, increasing your chances of finding loot and landing critical blows! Click the Boost button again to gain this bonus...";
						ad_info = true;
					}
					else
					{
                        Com.Valnolor.Events.Events.Instance.SendEvent("Watch Ad - Custom", "");
                        w = 12;
						h = 9;
						if ((t = add_window(0, 0, 0, 0, null, 0, 0, 25, 15, null, null, 0, 0.65f)) > 0)
						{
							window[t].focus = 1;
							window[t].transparent = 1;
							i = 6749;
							str = "com.telsabex.zenobiathedescent";
							if ((h = add_button(BTN_AD_INT_CUSTOM, 0, 0, str, (VIEW_W / 2 - tile[i].rect.Width / 2), (VIEW_H / 2 - tile[i].rect.Height / 2), Color.White, i, 0, 1, 1.0f, null, null, t, 2)) > 0)
							{ }
							x = VIEW_W - tile[31].rect.Width - 16;
							// The X button sends BTN_AD_INT_DONE, which runs the OK logic above
							// and sets boost_ad_watched.
							if ((h = add_button(BTN_AD_INT_DONE, 0, 0, null, x, 16, Color.Red, 31, 0, 1, 1.0f, "X", null, t, 2)) > 0)
							{ }
							x = 16;
							y = 16;
							if ((h = add_button(BTN_NONE, 0, 0, null, x, y, Color.White, 0, 0, 1, AVATAR_SCALE, "", "Advertisement", t, 2)) > 0)
							{
							}
						}
					}
				}
				else if (ad_info)
				{
					Com.Valnolor.Events.Events.Instance.SendEvent("Watch Ad - Custom", "");
					w = 12;
					h = 9;
					if ((t = add_window(0, 0, 0, 0, null, 0, 0, 25, 15, null, null, 0, 0.65f)) > 0)
					{
						window[t].focus = 1;
						window[t].transparent = 1;
						i = 6749;
						str = "com.telsabex.zenobiathedescent";
						if ((h = add_button(BTN_AD_INT_CUSTOM, 0, 0, str, (VIEW_W / 2 - tile[i].rect.Width / 2), (VIEW_H / 2 - tile[i].rect.Height / 2), Color.White, i, 0, 1, 1.0f, null, null, t, 2)) > 0)
						{

						}

						x = VIEW_W - tile[31].rect.Width - 16;
						if ((h = add_button(BTN_AD_INT_DONE, 0, 0, null, x, 16, Color.Red, 31, 0, 1, 1.0f, "X", null, t, 2)) > 0)
						{ }

						x = 16;
						y = 16;
						if ((h = add_button(BTN_NONE, 0, 0, null, x, y, Color.White, 0, 0, 1, AVATAR_SCALE, "", "Advertisement", t, 2)) > 0)
						{
						}
					}
				}
				//BTN_AD_INT_CUSTOM
			}
			else if (btn_type == BTN_AD_INT_CUSTOM)
			{
                Com.Valnolor.Events.Events.Instance.SendEvent("Watch Ad - Custom Click", "");
                Intent adintIntent;
                try
				{
                    // The promo press opens a web link with an ActionView intent. The fallback
                    // intent builds an app-store page from the package name in btn_sval.
                    adintIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://control.kochava.com/v1/cpi/click?campaign_id=YOUR_CAMPAIGN_ID&network_id=2820&site_id=none-provided"));
                }
				catch (Android.Content.ActivityNotFoundException)
				{
                    adintIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("http://play.google.com/store/apps/details?id=" + btn_sval));
				}
				// NewTask is added because the activity is started from the application context
				// rather than from an activity.
				adintIntent.AddFlags(ActivityFlags.NewTask);
				Android.App.Application.Context.StartActivity(adintIntent);
			}

			// Shared message tail: any branch text longer than one character is shown in a 12 by 9
			// window at (6, 3), fully revealed at once.
			if (text2.Length > 1)
			{
				w = 12;
				h = 9;
				if ((t = add_window(0, 0, 0, 0, null, 12 - w / 2, 7 - h / 2, w, h, text2, null, 0, 0.65f)) > 0)
				{
					window[t].focus = 1;
					window[t].chars = window[t].info[window[t].cur_info].Length;
				}
			}
		}// end do_button
    } // Main
}
