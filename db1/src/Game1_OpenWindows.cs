/*
 * Builds the game's modal menu windows: loading and saving slots, combat spell and item pickers,
 * character creation, party management, quest turn-in, shops and item combining. Each opener calls
 * add_window and, only when it returns a positive index, sets focus and done on that window and
 * fills it with add_button calls that hold that index as their parent. Layout is worked out by
 * hand: running x and y counters step by fixed pixel sizes, and grids wrap after a set count. Data
 * is read from the shared pc, party, item, effect, npc, quest and cls arrays. Click handling is
 * left to the button type codes passed to add_button.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;



namespace db1
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {

		public void	open_load()
		{
			int b, bx, by;
			int p;
			int wid=18, hei=13;

			// Sizes are in grid cells and are centred with integer division: x = 12 - 18/2 = 3 and
			// y = 7 - 13/2 = 1.
			if ((b = add_window(2, 0, 0, 0, "Load a Game Slot", 12 - (wid / 2), (7 - (hei / 2)), wid, hei, null, null, 0, 0.65f)) > 0)
			{
				window[b].focus = 1;
				window[b].done = 1;
				bx = 32;
				by = 36;
				// The loop runs to MAX_SLOTS inclusive, so it covers one more entry than open_save
				// lists; that last index is shown as the autosave.
				for (p=0; p<MAX_SLOTS+1; p++)
				{
					// load_game is called on every slot while the list is built, and a slot whose
					// result is 1 gets no button; its slot_text is read only after that call.
					if (load_game(p) != 1)
					{
						string txt = slot_text[p];
						string tit = "Slot "+(p+1);
						Color col = new Color(231, 221, 208);
						if (p == MAX_SLOTS)
						{
							tit = "Autosave";
							col = Color.Yellow;
						}
						// The y step of 64 happens only when add_button gives a positive index, so
						// skipped or failed slots leave no gap in the column.
						if (add_button(Game1.BTN_LOAD_SLOT, p, 0, null, bx, by, col, 33, 0, 1, 1f, tit, txt, b, 0) > 0)
						{
							by += 64;
						}
					}
				}
				// Cancel sits right below the last slot button, so its height depends on how many
				// slots were listed.
				add_button(1, 0, 0, null, bx, by, Color.LightCoral, 33, 0, 1, 1f, "Cancel", null, b, 0);
			}
			// reset_game runs after all slots have been probed, and it runs even when the window
			// could not be opened.
			reset_game();
		}

		/// <summary>
		/// Maps a zone id to its display name through a chain of independent ifs, and any id not
		/// listed returns the empty string.
		/// </summary>
		public string zone_name(int z)
		{
			string aa = "";
			if (z == 1)
			{
				aa = "Overworld";
			}
			if (z == 2)
			{
				aa = "Larkwood";
			}
			if (z == 3)
			{
				aa = "Larkwood Basement";
			}
			if (z == 4)
			{
				aa = "Flinton";
			}
			if (z == 5)
			{
				aa = "Cave of the Wisp";
			}
			if (z == 7)
			{
				aa = "Kanticle";
			}
			if (z == 10)
			{
				aa = "Tower of the Western Sky";
			}
			if (z == 11)
			{
				aa = "Tower of the Eastern Sky";
			}
			if (z == 14)
			{
				aa = "Breckerton";
			}
			if (z == 15)
			{
				aa = "Spinebreak Caverns";
			}
			if (z == 16)
			{
				aa = "Larkwood Mines";
			}
			if (z == 21)
			{
				aa = "Abandoned Build Site";
			}
			if (z == 22)
			{
				aa = "Clarrow";
			}
			if (z == 23)
			{
				aa = "Norwind Outpost";
			}
			if (z == 24)
			{
				aa = "Norwind Library";
			}
			if (z == 25)
			{
				aa = "Sky's Reach";
			}
			if (z == 33)
			{
				aa = "Caverns of Cold Sorrow";
			}
			if (z == 34)
			{
				aa = "Solace";
			}
			if (z == 35)
			{
				aa = "Cinderstorm";
			}
			if (z == 36)
			{
				aa = "Crypt of Embers";
			}
			if (z == 37)
			{
				aa = "Smoldering Thicket";
			}
			if (z == 44)
			{
				aa = "Cratos";
			}
			// These branches name further zones by their zone ids.
			if (z == 45)
			{
				aa = "Abandoned Village";
			}
			if (z == 46)
			{
				aa = "Tainted Caverns";
			}
			if (z == 47)
			{
				aa = "Thundraka";
			}
			if (z == 48)
			{
				aa = "Thunderhead Mines";
			}
			if (z == 49)
			{
				aa = "Depths of Kalgor";
			}
			if (z == 78)
			{
				aa = "Forge of the Ancients";
			}
			if (z == 80)
			{
				aa = "Zeffrin's Camp";
			}
			if (z == 81)
			{
				aa = "Crypt of the Dwarf King";
			}
			// Ids 101 to 106 take their names from the zoneinfo table rather than from fixed
			// strings.
			if (z == 101) {
				aa = zoneinfo[z].name;
			}
			if (z == 102) {
				aa = zoneinfo[z].name;
			}
			if (z == 103) {
				aa = zoneinfo[z].name;
			}
			if (z == 104) {
				aa = zoneinfo[z].name;
			}
			if (z == 105) {
				aa = zoneinfo[z].name;
			}
			if (z == 106) {
				aa = zoneinfo[z].name;
			}
				

			return aa;
		}




		/// <summary>
		/// Opens the spell picker for the character whose turn it is, and shows stat_cur[10] of
		/// that character as mana in the title.
		/// </summary>
		public void	open_fight_spell()
		{
			int w, b, c, p, n;
			int eff, tl;
			int wid=15, hei=9;

			c = 4;
			p = 34;

			// This window is right-aligned: x = (25 - 1) - 15 = 9, and y = 7 - 9/2 = 3.
			if ((b = add_window(0, 0, 0, 0, "Choose a Spell (" + pc[pc_turn].name + ": " + pc[pc_turn].stat_cur[10] + " Mana)", (25 - 1) - wid, 7 - (hei / 2), wid, hei, null, null, 0, 0.65f)) > 0)
			{
				window[b].focus = 1;
				window[b].done = 1;
				c = 8;

				n = pc_turn;

				// A character whose base stat 10 is zero or less gets an empty window with neither
				// spell buttons nor Cancel.
				if (pc[n].stat_base[10] > 0)
				{
					// All eight spell slots get a button, and an empty slot (eff 0) just has no
					// tooltip. The first five run down the left column at y 34, 84, 134, 184 and
					// 234. After w == 4 the column moves 220 pixels right and y goes back to 34
					// for the last three.
					for (w = 0; w < 8; w++)
					{
						eff = pc[n].spell[w];
						tl = effect[eff].tile;
						string tt="";
						if (eff > 0)
						{
							tt = effect[eff].name + "\nMP: " + effect[eff].mp_cost;
						}
						int bb;
						if ((bb = add_button(23, n, w, null, c, p, Color.White, 37, tl, 2, 1f, null, tt, b, 0)) > 0)
						{
							button[bb].rect.Width = 48;
							button[bb].rect.Height = 48;
							// A spell costing more than current mana is tinted coral and has the
							// current mana added to its tooltip, but it is still added as a normal
							// button.
							if (pc[pc_turn].stat_cur[10] < effect[eff].mp_cost)
							{
								button[bb].color[0] = Color.LightCoral;
								button[bb].text_tile += " / " + (pc[pc_turn].stat_cur[10]);
							}
						}
						p += 50;
						if (w == 4)
						{
							c += 220;
							p = 34;
						}
					}
					// Cancel is pinned to the bottom-right corner, 136 and 72 pixels in from the
					// window's width and height.
					add_button(Game1.BTN_FIGHT_CANCEL, 0, 0, null, window[b].w - 136, window[b].h - 72, Color.LightCoral, 33, 0, 1, 1f, "Cancel", null, b, 0);
				}
			}
		}


		/// <summary>
		/// Opens the combat item picker: a grid of all 88 party inventory slots and, beside it, the
		/// current character's six equipment slots.
		/// </summary>
		public void	open_fight_use()
		{
			int w, b, c, p, n, g;
			int inv, tl;
			int wid=23, hei=13;

			c = 4;
			p = 31;

			if ((b = add_window(0, 0, 0, 0, "Choose an Item to Use", (12 - (wid / 2)), (7 - (hei / 2)), wid, hei, null, null, 0, 0.65f)) > 0)
			{
				window[b].focus = 1;
				window[b].done = 1;
				// Cancel is placed first, in the top-right corner at the same y where the
				// inventory grid starts.
				add_button(Game1.BTN_FIGHT_CANCEL, 0, 0, null, window[b].w - 128 - 24, p, Color.LightCoral, 33, 0, 1, 1f, "Cancel", null, b, 0);
				int tt;

				n=0;
				// Every slot gets a button even when it is empty, so the grid keeps its shape: 12
				// per row gives 7 full rows and a final row of 4, with x running 4 to 532.
				for (g=0; g<88; g++)
				{
					inv=party.inv_item[g];
					// A slot with a count below 1 is shown as item 0, whatever id is stored in it.
					if (party.inv_num[g] < 1)
					{
						inv = 0;
					}

					string st="";
					// The count label appears for stackable items or for any count above one.
					if ((item[inv].stack > 1) || (party.inv_num[g] > 1))
					{
						st = "" + (party.inv_num[g]) + "  ";
					}
					tl = item[inv].tile;

					Color use_color = new Color(212, 196, 176);
					// The usability tint reads the stored item id, not the zeroed inv. For effect
					// types 1, -1 and -4, whose effect's when is not 2, it is green if the current
					// character's class is allowed to use the item and coral if not. Any other
					// item keeps the neutral colour.
					if (effect[item[party.inv_item[g]].effect].when != 2)
					{
						if (item[party.inv_item[g]].effect_type == 1 || item[party.inv_item[g]].effect_type == -1 || item[party.inv_item[g]].effect_type == -4)
						{
							if (item[party.inv_item[g]].cls[pc[pc_turn].cls] == 1)
							{
								use_color = Color.LightGreen;
							}
							else
							{
								use_color = Color.LightCoral;
							}
						}
					}

					tt=0;
					// Scrolls and items of effect type -2 get a three-tile button with their
					// effect's tile as the third layer; any other item uses two tiles.
					if ((inv > 0) && item[inv].effect > 0)
					{
						if ((item[inv].effect_type == -2) || (item[inv].name.Contains("Scroll: ")))
						{
							tt = effect[item[inv].effect].tile;
						}
					}
					if (tt > 0)
					{
						int bb;
						if ((bb = add_button(Game1.BTN_FIGHT_USE_INV, pc_turn, g, null, c, p, use_color, 36, tl, 3, 1f, st, null, b, 0)) > 0)
						{
							button[bb].tile[2] = tt;
							button[bb].rect.Width = 48;
							button[bb].rect.Height = 48;
							button[bb].align_label = 8;
							button[bb].text_label_scale = 0.5f;
						}
					}
					else
					{
						int bb;
						if ((bb = add_button(Game1.BTN_FIGHT_USE_INV, pc_turn, g, null, c, p, use_color, 36, tl, 2, 1f, st, null, b, 0)) > 0)
						{
							button[bb].rect.Width = 48;
							button[bb].rect.Height = 48;
							button[bb].align_label = 8;
							button[bb].text_label_scale = 0.5f;
						}
					}
					n++;
					c += 48;
					// After 12 buttons the row wraps: x goes back to 4 and y moves down 48.
					if (n >= 12)
					{
						n=0;
						c = 4;
						p += 48;
					}
				}
				// The equipment panel is drawn in the right-hand area of the window, starting at y
				// 128 under a locked label.
				p = 128;
				c = window[b].w - 128 - 16;
				int bb1;
				if ((bb1 = add_button(0, 0, 0, null, c, p, Color.White, 0, 0, 1, 0.5f, "Equipment:", null, b, 0)) > 0)
				{
					button[bb1].rect.Height = 12;
					button[bb1].locked = 1;
					button[bb1].align_label = 4;
				}
				p += 16;
				// Button types 38 + w give each of the six equipment slots its own type. Slots 0
				// to 3 stack at y 144, 196, 248 and 300. After w == 3, y goes back to 144 and x
				// moves 52 right for slots 4 and 5.
				for (w = 0; w < 6; w++)
				{
					inv = pc[pc_turn].equip[w];
					tl = item[inv].tile;
					int bb;
					if ((bb = add_button(22, pc_turn, w, null, c, p, Color.White, 38 + w, tl, 2, 1f, null, null, b, 0)) > 0)
					{
						button[bb].rect.Width = 48;
						button[bb].rect.Height = 48;
						button[bb].align_label = 8;
					}
					p += 52;
					if (w == 3)
					{
						p = 80 + 64;
						c += 52;
					}
				}
			}
		}

		/// <summary>
		/// Opens the new-character dialog for slot p and also resets that character: it gives a
		/// default name and picks a class at random, before the player has confirmed anything.
		/// </summary>
		public void	open_create(int n, int p)
		{
			int w, b, bb;
			int c;
			int save_y;
			int wid=21, hei=8;

			if ((b = add_window(0, 0, 0, 0, "Create New Character", (12 - (wid/2)), (7 - (hei/2)), wid, hei, null, null, 0, 0.65f)) > 0)
			{
				window[b].focus = 1;
				window[b].done = 1;


				bb = c = 0;
				pc[p].name = "Player "+(p + 1);
				// Random.Next has an exclusive upper bound, so the class is 0 to 6, matching the
				// seven class buttons below.
				pc[p].cls = random.Next(0, 7);
				bb = (20) / 2;
				c += 64;
				save_y = c - 8;
				// The portrait at x 10, y 56 draws the class body and head tiles with an offset of
				// 3, at scale 2, and its first tile is cleared.
				if ((w = add_button(13, p, 0, null, bb, save_y, Color.White, 30, cls[pc[p].cls].tile_body + 3, 3, 2f, null, pc[p].name + "\n(" + cls[pc[p].cls].name + ")", b, 2)) > 0)
				{
					button[w].tile[0] = 0;
					button[w].tile[2] = cls[pc[p].cls].tile_head + 3;
				}
				bb += 244;
				save_y = c + 8;
				w = add_button(14, p, 0, null, bb, save_y, Color.Blue, 31, 0, 1, 1f, "Name", null, b, 2);
				bb += 72;
				// Seven class buttons, each 48 pixels, run from x 326 to 662; the one that matches
				// the randomly chosen class starts out selected.
				for (int k = 0; k < 7; k++)
				{
					save_y = c;
					if ((w = add_button(11, p, k, null, bb, save_y, Color.Green, 0, cls[k].tile_body, 3, 1f, null, null, b, 2)) > 0)
					{
						button[w].rect.Width = button[w].rect.Height = 48;
						button[w].tile[2] = cls[k].tile_head;
						if (pc[p].cls == k)
						{
							button[w].selected = 1;
						}
					}
					bb += 48;
				}
				// Create, Class Info and Cancel share one row, 88 pixels above the bottom. Create
				// and Class Info carry both n and p so their handlers know the slot.
				w = add_button(Game1.BTN_PARTY_FINISH, n, p, null, 32, window[b].h - 88, Color.LimeGreen, 33, 0, 1, 1f, "Create", null, b, 0);
				w = add_button(15, n, p, null, 192, window[b].h - 88, Color.Yellow, 33, 0, 1, 1f, "Class Info", null, b, 0);
				w = add_button(1, 0, 0, null, window[b].w - 152, window[b].h - 88, Color.LightCoral, 33, 0, 1, 1f, "Cancel", null, b, 0);
			}
		}

		/// <summary>
		/// Opens the manage dialog for character p: swap targets in two columns, Rename for active
		/// characters, Done, and Delete for slots outside the party.
		/// </summary>
		public void	open_char(int n, int p)
		{
			int w, b, bb=0;
			int c, j;
			int wid=21, hei=13;

			c = 32;
			j = 64;
			if ((b = add_window(14, 0, 0, (cls[pc[p].cls].tile_head), "Manage: " + pc[p].name, (12 - (wid / 2)), (7 - (hei / 2)), wid, hei, null, "Swap with which character slot?", 0, 0.65f)) > 0)
			{
				window[b].focus = 1;
				window[b].done = 1;
				if ((w = add_button(0, 0, 0, null, c, j, Color.Yellow, 0, 0, 1, 1f, "In Party:", null, b, 0)) > 0)
				{
					button[w].locked = 1;
					button[w].align_label = 1;
					j += 24;
				}
				// Slots 0 to 3 fill the In Party column. After slot 3 the layout jumps to the Out
				// of Party column at half the window width, and y goes back to 64.
				for (w = 0; w < PLAYERS; w++)
				{
					// Empty slots and p itself are locked placeholders, and each other slot
					// becomes a swap button whose val3 holds the target slot w.
					if (pc[w].active == 0)
					{
						if ((bb = add_button(0, 0, 0, null, c, j, new Color(31, 21, -992), 33, 0, 1, 1f, "(empty)", null, b, 0)) >= 0)
						{
							button[bb].locked = 1;
							j += 64;
						}
					}
					else if (w == p)
					{

						if ((bb = add_button(0, 0, 0, null, c, j, new Color(81, 71, 58), 33, 0, 1, 1f, "(current)", null, b, 0)) >= 0)
						{
							button[bb].locked = 1;
							j += 64;
						}
						
					}
					else if ((bb = add_button(Game1.BTN_PARTY_SWAP, n, p, null, c, j, new Color(231, 221, 208), 33, 0, 1, 1f, "Swap with\n" + pc[w].name, null, b, 0)) >= 0)
					{
						button[bb].val3 = w;
						j += 64;
					}
					// The notes and the second header are added right after the fourth slot has
					// been placed, so the column switch happens mid-loop.
					if (w == 3)
					{
						if ((bb = add_button(0, 0, 0, null, c, j, Color.LightBlue, 0, 0, 1, 0.75f, "NOTE: You cannot swap characters with empty character slots.\nNOTE: You may only delete characters outside of the party.", null, b, 0)) > 0)
						{
							button[bb].locked = 1;
							button[bb].align_label = 1;
							j += 24;
						}
						c = window[b].w / 2;
						j = 64;

						if ((bb = add_button(0, 0, 0, null, c, j, Color.Gray, 0, 0, 1, 1f, "Out of Party:", null, b, 0)) > 0)
						{
							button[bb].locked = 1;
							button[bb].align_label = 1;
							j += 24;
						}
						
					}
				}

				// Rename is offered only when active is exactly 1, 56 pixels above Done.
				if (pc[p].active == 1)
				{
					bb = add_button(14, p, 0, null, window[b].w - 136, window[b].h - 72 - 56, Color.Blue, 33, 0, 1, 1f, "Rename", null, b, 0);
				}

				bb = add_button(1, 0, 0, null, window[b].w - 136, window[b].h - 72, Color.LightGreen, 33, 0, 1, 1f, "Done", null, b, 0);

				// Slots 4 and up are outside the party, so only they get a Delete button.
				if (p >= 4)
				{
					bb = add_button(Game1.BTN_PARTY_DELETE, n, p, null, window[b].w - 80, 48, Color.Red, 31, 0, 1, 1f, "Delete", null, b, 0);
				}
			}
		}

		/// <summary>
		/// Opens the party overview at the top-left corner, with one button per character slot, and
		/// an empty slot offers to create a character.
		/// </summary>
		public void	open_party(int n)
		{
			int w, b, bb;
			int tl;
			int c, j;
			string ss;
			int wid=25, hei=15;

			c = 32;
			j = 48;
			if ((b = add_window(0, 0, 0, 0, "Manage Party", 0, 0, wid, hei, null, null, 0, 0.65f)) > 0)
			{
				window[b].focus = 1;
				window[b].done = 1;
				if ((w = add_button(0, 0, 0, null, c, j, Color.Yellow, 0, 0, 1, 1f, "Currently in Party:", null, b, 0)) > 0)
				{
					button[w].locked = 1;
					button[w].align_label = 1;
					j += 24;
				}
				// An active slot shows its name, level (stat_cur[7]) and class with body and head
				// tiles; an inactive one shows "(empty)". Both use BTN_PARTY_SLOT with n and the
				// slot index.
				for (w = 0; w < PLAYERS; w++)
				{
					ss="";
					if (pc[w].active > 0)
					{
						ss=pc[w].name+"\nLevel "+pc[w].stat_cur[7]+" "+cls[pc[w].cls].name;
						tl = cls[pc[w].cls].tile_body + 3;
						if ((bb = add_button(Game1.BTN_PARTY_SLOT, n, w, null, c, j, new Color(231, 221, 208), 33, tl, 3, 1f, null, ss, b, 0)) > 0)
						{
							button[bb].tile[2] = cls[pc[w].cls].tile_head + 3;
							j += 72;
						}
					}
					else if ((bb = add_button(Game1.BTN_PARTY_SLOT, n, w, null, c, j, Color.FromNonPremultiplied(156, 146, 133, 255), 33, 0, 1, 1f, "(empty)", "Create New Character", b, 0)) > 0)
					{
						j += 72;
					}
					// After the fourth slot the layout moves to a second column at half width plus
					// 32, at y 48, for the out-of-party slots.
					if (w == 3)
					{

						if ((bb = add_button(0, 0, 0, null, c, j, Color.LightBlue, 0, 0, 1, 1f, "NOTE: Characters closer to the top will be attacked more often.", null, b, 0)) > 0)
						{
							button[bb].locked = 1;
							button[bb].align_label = 1;
							j += 24;
						}
						c = window[b].w / 2 + 32;
						j = 48;
						if ((bb = add_button(0, 0, 0, null, c, j, Color.Gray, 0, 0, 1, 1f, "Out of Party:", null, b, 0)) > 0)
						{
							button[bb].locked = 1;
							button[bb].align_label = 1;
							j += 24;
						}
					}
				}
				// Done is placed at the running position of the second column, so it ends up under
				// the last out-of-party slot.
				bb = add_button(1, 0, 0, null, c, j, Color.LightCoral, 33, 0, 1, 1f, "Done", null, b, 0);
			}
		}

		/// <summary>
		/// Opens the save picker with one button per regular slot, 88 pixels apart, and shows each
		/// slot's stored summary text.
		/// </summary>
		public void open_save()
		{
			int w, b, bb;
			int c, j;
			int wid=17, hei=13;

			c = 48;
			j = 64;
			if ((b = add_window(0, 0, 0, 0, "Choose a Save Game Slot", (12 - (wid / 2)), (7 - (hei / 2)), wid, hei, null, null, 0, 0.65f)) > 0)
			{
				window[b].focus = 1;
				window[b].done = 1;
				// Unlike open_load, this stops at MAX_SLOTS - 1, so the autosave index never gets
				// a save button.
				for (w = 0; w < MAX_SLOTS; w++)
				{
					string txt = slot_text[w];
					if ((bb = add_button(Game1.BTN_SAVE_SLOT, w, 0, null, c, j, Color.FromNonPremultiplied(231, 221, 208, 255), 33, 0, 1, 1f, "Save Slot " + (w + 1), txt, b, 0)) > 0)
					{
						j += 88;
					}
				}
				bb = add_button(1, 0, 0, null, c, j, Color.LightCoral, 33, 0, 1, 1f, "Done", null, b, 0);
			}
		}

		/// <summary>
		/// Opens the turn-in view for quest q: locked rows for required items, quest level,
		/// rewards, gold and experience, then Complete and Cancel.
		/// </summary>
		public void	open_quest(int n, int q)
		{
			int w, b, bb;
			int c, j;
			int wid=23, hei=13;

			if ((b = add_window(0, 0, 0, 0, quest[q].name, (12 - (wid / 2)), (7 - (hei / 2)), wid, hei, null, null, 0, 0.65f)) > 0)
			{
				window[b].focus = 1;
				window[b].done = 1;
				c = 16;
				j = 42;
				if ((bb = add_button(Game1.BTN_QUEST_REWARD, n, q, null, c, j, Color.LightBlue, 0, 0, 1, 1f, "Item(s) Required:", null, b, 0)) > 0)
				{
					button[bb].locked = 1;
					button[bb].align_label = 1;
					j += 24;
				}
				// Up to ten required items are listed, and an entry appears only when both its
				// item id and its count are positive.
				for (w = 0; w < 10; w++)
				{
					int in_ = quest[q].collect_item[w];
					int num = quest[q].collect_num[w];
					if (in_ > 0 && num > 0)
					{
						if ((bb = add_button(0, 0, 0, null, c, j, Color.LightBlue, 0, item[in_].tile, 1, 1f, null, item[in_].name + " (" + num + ")", b, 0)) > 0)
						{
							button[bb].locked = 1;
							button[bb].align_text = 6;
							j += 32;
						}
					}
				}
				
				j += 24;
				string str_n = "";
				if ((bb = add_button(0, n, q, null, c, j, Color.Orange, 0, 0, 1, 1f, "Quest Level: " + quest[q].level + str_n, null, b, 0)) > 0)
				{
					button[bb].locked = 1;
					button[bb].align_label = 1;
					j += 24;
				}
				
				
				if ((bb = add_button(0, n, q, null, c, j, Color.Gray, 0, 0, 1, 0.6f, "Experience awarded may be reduced if party members are above level " + quest[q].level + ".", null, b, 0)) > 0)
				{
					button[bb].locked = 1;
					button[bb].align_label = 1;
					j += 24;
				}
				if ((bb = add_button(0, n, q, null, c, j, Color.Yellow, 0, 0, 1, 1f, "Reward:", null, b, 0)) > 0)
				{
					button[bb].locked = 1;
					button[bb].align_label = 1;
					j += 24;
				}
				// Reward items follow the same rule, each with its tile and count, 32 pixels per
				// row.
				for (w = 0; w < 10; w++)
				{
					int in_ = quest[q].reward_item[w];
					int num = quest[q].reward_num[w];
					if ((in_ > 0) && (num > 0))
					{
						if ((bb = add_button(0, 0, 0, null, c, j, Color.White, 0, item[in_].tile, 1, 1f, null, item[in_].name + " (" + num + ")", b, 0)) > 0)
						{
							button[bb].align_text = 6;
							button[bb].locked = 1;
							j += 32;
						}
					}
				}
				// Gold and experience rows appear only when their amount is positive, so a quest
				// with neither goes straight from items to the buttons.
				if ((quest[q].coins > 0))
				{
					if ((bb = add_button(0, 0, 0, null, c, j, Color.White, 0, 0, 1, 1f, "Gold: " + quest[q].coins, null, b, 0)) > 0)
					{
						button[bb].align_label = 4;
						button[bb].locked = 1;
						j += 24;
					}
				}
				if ((quest[q].exp > 0))
				{
					if ((bb = add_button(0, 0, 0, null, c, j, Color.White, 0, 0, 1, 1f, "Experience: " + quest[q].exp, null, b, 0)) > 0)
					{
						button[bb].align_label = 4;
						button[bb].locked = 1;
						j += 24;
					}
				}
				j += 24;

				// Complete and Cancel share the final row, with Cancel 168 pixels to the right.
				bb = add_button(Game1.BTN_QUEST_REWARD, n, q, null, c, j, Color.LimeGreen, 33, 0, 1, 1f, "Complete", null, b, 0);
				bb = add_button(1, 0, 0, null, c + 120 + 48, j, Color.FromNonPremultiplied(231, 221, 208, 255), 33, 0, 1, 1f, "Cancel", null, b, 0);
				
			}
		}


		/// <summary>
		/// Opens the shop of npc i: a 7-by-7 grid of its 49 stock slots, plus either the party's
		/// gold or three gem totals, depending on gem_shop.
		/// </summary>
		public void open_buy(int i)
		{
			int b, bb;
			int c, j, l, m, r, bx;
			int nums, desc;
			int gems=0, gems2=0, gems3=0;
			string gm="";
			int wid=16, hei=12;

			// The three totals are reset to zero before they are counted.
			gems2=0;
			gems3=gems2;
			gems=gems3;

			// Each total adds up the counts of one item id across all 88 inventory slots, so split
			// stacks are summed.
			for (l=0; l<88; l++)
			{
				if (party.inv_item[l] == 4099 && party.inv_num[l] > 0)
				{
					gems += party.inv_num[l];
				}


				if (party.inv_item[l] == 5000 && party.inv_num[l] > 0)
				{
					gems2 += party.inv_num[l];
				}
				if (party.inv_item[l] == 5001 && party.inv_num[l] > 0)
				{
					gems3 += party.inv_num[l];
				}

			}

			c = 0;
			bx = 4;
			j = 42;

			string titl="Take a look at my wares!";
			// Only a gem_shop of exactly 1 switches the title, the price display and the side
			// panel to gems.
			if (npc[i].gem_shop == 1)
			{
				titl = "I can offer these items for your gems..";
			}


			if ((b = add_window(0, 0, 0, 0, titl, (12 - (wid / 2)), (7 - (hei / 2)) + 1, wid, hei, null, null, 0, 0.65f)) > 0)
			{
				window[b].focus = 1;
				window[b].done = 1;
				
				bb = add_button(Game1.BTN_SHOP_HOME, i, 0, null, window[b].w - 152, j, Color.LightCoral, 33, 0, 1, 1f, "Done", null, b, 0);
				
				
				// The three gem counters stack 40 pixels apart below Done, at j + 96. c goes back
				// to zero afterwards so that the item grid is not shifted down.
				if (npc[i].gem_shop == 1)
				{
					if ((bb = add_button(0, 0, 0, null, window[b].w - 152, j + 96 + c, Color.White, 5170, 0, 1, 1f, null, gems.ToString(), b, 0)) > 0)
					{
						button[bb].locked = 1;
						button[bb].align_label = 4;
						c += 40;
					}

					if ((bb = add_button(0, 0, 0, null, window[b].w - 152, j + 96 + c, Color.White, 5171, 0, 1, 1f, null, gems2.ToString(), b, 0)) > 0)
					{
						button[bb].locked = 1;
						button[bb].align_label = 4;
						c += 40;
					}
					if ((bb = add_button(0, 0, 0, null, window[b].w - 152, j + 96 + c, Color.White, 5172, 0, 1, 1f, null, gems3.ToString(), b, 0)) > 0)
					{
						button[bb].locked = 1;
						button[bb].align_label = 4;
						c += 40;
					}
					
					c = 0;
				}
				else
				{

					if ((bb = add_button(0, 0, 0, null, window[b].w - 152, j + 96 + c, Color.Orange, 0, 0, 1, 1f, "Gold: " + party.gold, null, b, 0)) > 0)
					{
						button[bb].rect.Height = 12;
						button[bb].locked = 1;
						button[bb].align_label = 4;
					}
				}

				r = 0;
				for (m=0; m<49; m++)
				{
					l=npc[i].inv_item[m];

					
					gm = "";
					int gem_type = 0;
					int gem_tile = 0;

					// Gem shop buttons get one more tile (gem_type 1), which later holds the icon
					// of the currency used.
					if (npc[i].gem_shop == 1)
					{
						gem_type = 1;
						// The checks run in order and each one overwrites the last. For example,
						// an item with gem_cost_1 = 5 and gem_cost_3 = 2 shows 2 with the third
						// icon.
						if (item[npc[i].inv_item[m]].gem_cost_1 > 0)
						{
							gm = "     " + item[npc[i].inv_item[m]].gem_cost_1;
							gem_tile = 5179;
						}
						if (item[npc[i].inv_item[m]].gem_cost_2 > 0)
						{
							gm = "     " + item[npc[i].inv_item[m]].gem_cost_2;
							gem_tile = 5180;
						}
						if (item[npc[i].inv_item[m]].gem_cost_3 > 0)
						{
							gm = "     " + item[npc[i].inv_item[m]].gem_cost_3;
							gem_tile = 5181;
						}
						
					}
					else
					{
						// In a normal shop the price label is the item value with a g suffix. A
						// value of zero or less gives no label.
						int val = item[l].value;

						if (val > 0)
						{
							gm = val + "g";
						}
					}

					nums = item[l].tile;

					Color redby_col = new Color(212, 196, 176);
					
					desc = 0;
					// As in the inventory grids, scrolls and items of effect type -2 add their
					// effect tile as an overlay.
					if (l > 0 && item[l].effect > 0)
					{
						if (item[l].name.Contains("Scroll: ") || item[l].effect_type == -2)
						{
							desc = effect[item[l].effect].tile;
						}
					}
					
					bb = -1;
					if (desc > 0)
					{
						if ((bb = add_button(Game1.BTN_BUY_INV, i, m, null, bx, j + c, redby_col, 36, nums, 3 + gem_type, 1f, gm, null, b, 0)) > 0)
						{
							button[bb].tile[2] = desc;
							button[bb].rect.Width = 48;
							button[bb].rect.Height = 48;
							button[bb].align_label = 1;
							button[bb].text_label_scale = 0.5f;
						}
					}
					else
					{
						if ((bb = add_button(Game1.BTN_BUY_INV, i, m, null, bx, j + c, redby_col, 36, nums, 2 + gem_type, 1f, gm, null, b, 0)) > 0)
						{
							button[bb].rect.Width = 48;
							button[bb].rect.Height = 48;
							button[bb].align_label = 1;
							button[bb].text_label_scale = 0.5f;
						}
					}

					// The last tile slot is filled with the currency icon, so it lands after the
					// item and any overlay tile.
					if ((bb >= 0) && (gem_tile > 0))
					{
						button[bb].tile[button[bb].tiles - 1] = gem_tile;
					}

					r++;
					bx += 48;
					// After seven buttons x goes back to 4 and the row moves down 48. The 49 stock
					// slots fill exactly seven rows, and empty stock slots are included.
					if (r >= 7)
					{
						r = 0;
						bx = 4;
						c += 48;
					}
				}

				
			}


			
		}


		/// <summary>
		/// Opens the item picker for combine slot slot, carrying i in val3 on every button so the
		/// handler can reopen or return to the right context.
		/// </summary>
		public void	open_combine_choose(int slot, int i)
		{
			int w, b, bb;
			int c, p, m, n;
			int inv, tl;
			int wid=23, hei=13;

			c = 4;
			p = 31;
			if ((b = add_window(0, 0, 0, 0, "Choose an item to combine..", (12 - (wid / 2)), (7 - (hei / 2)), wid, hei, null, null, 0, 0.65f)) > 0)
			{
				window[b].focus = 1;
				window[b].done = 1;

				// Cancel passes -1 as its first value and Clear passes -1 as its second, which
				// sets them apart from the item buttons. Those item buttons carry the slot and an
				// inventory index.
				bb = add_button(Game1.BTN_COMBINE_CHOOSE, -1, 0, null, window[b].w - 152, p, Color.LightCoral, 33, 0, 1, 1f, "Cancel", null, b, 0);
				button[bb].val3 = i;

				// Clear is placed 120 pixels below Cancel, on the right edge.
				bb = add_button(Game1.BTN_COMBINE_CHOOSE, slot, -1, null, window[b].w - 152, p + 120, Color.LightBlue, 33, 0, 1, 1f, "Clear", null, b, 0);
				button[bb].val3 = i;

				n = 0;
				for (m = 0; m < 88; m++)
				{
					inv = party.inv_item[m];
					if (party.inv_num[m] < 1)
					{
						inv = 0;
					}

					string st="";
					if ((item[inv].stack > 1) || (party.inv_num[m] > 1))
					{
						st = "" + (party.inv_num[m]) + "  ";
					}
					tl = item[inv].tile;

					Color use_color = new Color(212, 196, 176);

					int tt = 0;
					if ((inv > 0) && item[inv].effect > 0)
					{
						if ((item[inv].name.Contains("Scroll: ")) || (item[inv].effect_type == -2))
						{
							tt = effect[item[inv].effect].tile;
						}
					}
					if (tt > 0)
					{
						if ((bb = add_button(Game1.BTN_COMBINE_CHOOSE, slot, m, null, c, p, use_color, 36, tl, 3, 1, st, null, b, 0)) > 0)
						{
							button[bb].tile[2] = tt;
							button[bb].rect.Width = 48;
							button[bb].rect.Height = 48;
							button[bb].align_label = 8;
							button[bb].text_label_scale = 0.5f;
							button[bb].val3 = i;
						}
					}
					else
					{
						
						if ((bb = add_button(Game1.BTN_COMBINE_CHOOSE, slot, m, null, c, p, use_color, 36, tl, 2, 1, st, null, b, 0)) > 0)
						{
							button[bb].rect.Width = 48;
							button[bb].rect.Height = 48;
							button[bb].align_label = 8;
							button[bb].text_label_scale = 0.5f;
							button[bb].val3 = i;
						}
					}

					// An inventory slot already chosen in any of the combine entries is disabled,
					// so the same slot cannot be picked twice; a negative entry means unset and is
					// skipped.
					for (w = 0; w < combines; w++)
					{
						if (combine[w] >= 0)
						{
							if (combine[w] == m)
							{
								button[bb].disabled = 1;
							}
						}
					}

					n++;
					c += 48;
					if (n >= 12)
					{
						n=0;
						c = 4;
						p += 48;
					}
				}
					
			}
		}

    }


}
