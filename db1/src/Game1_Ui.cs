/*
 * UI and presentation helpers for the game class, built around fixed slot pools in the shared
 * disp, button and window arrays. add_disp, add_button and add_window each claim a free slot,
 * starting at index 1, and return its index, so 0 means no slot was found; button_ref and win_ref
 * map a type (and value) to the slot last given out. close_window undoes this in a set order: it
 * frees child buttons and sprites, runs type-specific follow-up such as opening the party creation
 * screen, then frees the window and its win_ref entry. The remaining methods map touch input to
 * render-target coordinates, throttle sounds, switch looping music, wrap text to a pixel width,
 * lay out an on-screen keyboard and build avatar tile strips.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;



namespace db1
{
	/// <summary>
	/// This is the main type for your game.
	/// </summary>
	public partial class Game1 : Microsoft.Xna.Framework.Game
	{
		/// <summary>
		/// Allocates a display sprite slot at integer position (fx, fy) with tile t as layer 0, and
		/// returns the slot index, or 0 when the pool is full. When forced is 1 and no slot is
		/// free, it evicts the last non-forced active slot it scanned, so forced sprites can always
		/// get in unless every slot is forced.
		/// </summary>
		public int add_disp(float fx, float fy, int t, int layers, int forced)
		{
			int c, at, empty, oldest, n;
			at = 1;
			empty = 0;
			oldest = 0;
			n = 1;
			int x = (int)fx;
			int y = (int)fy;
			if (forced == 1)
			{
				n = 0;
				// The first free slot found here only ends the scan; the allocation below searches
				// again from slot 1 and takes the first inactive slot.
				for (c = 1; c < 300; c++)
				{
					if (disp[c].active != 1)
					{
						n = c;
						break;
					}
					if (disp[c].forced != 1)
					{
						oldest = c;
					}
				}
				if (n == 0 && oldest > 0)
				{
					disp[oldest].active = 0;
					n = oldest;
				}
			}
			if (n > 0)
			{
				for (n = at; n < 300; n++)
				{
					if (disp[n].active != 1)
					{
						empty = n;
						disp[n] = new disp_struct();
						disp[n].loc = new loc_struct();
						disp[n].dest = new loc_struct();
						disp[n].loc.wait = 0;
						disp[n].active = 1;
						disp[n].forced = forced;
						disp[n].wait_fight_msg = -1;
						disp[n].tiles = layers;
						if (layers < 1) { layers = 1; }
						disp[n].tile = new int[layers];
						disp[n].color = new Color[layers];
						disp[n].cx = new int[layers];
						disp[n].cy = new int[layers];
						c = 0;
						disp[n].tile[c] = t;
						disp[n].color[c] = Color.White;
						// Layer 0 is centred on its tile. For example, a 48x40 tile gives cx 24
						// and cy 20. A negative tile falls back to the centre of a 32x32 cell.
						if (t >= 0)
						{
							disp[n].cx[c] = tile[t].rect.Width / 2;
							disp[n].cy[c] = tile[t].rect.Height / 2;
						}
						else
						{
							disp[n].cx[c] = 16;
							disp[n].cy[c] = 16;
						}
						disp[n].loc.fx = disp[n].loc.x = x;
						disp[n].loc.fy = disp[n].loc.y = y;
						disp[n].loc.alpha = 255;
						disp[n].loc.scale = 1.0f;
						disp[n].loc.speed = 5.0f;
						disp[n].loc.dur = -1.0f;
						disp[n].loc.slow_dist = 0;
						// Destination starts equal to the current location, so the sprite stays
						// still until something moves dest.
						disp[n].dest = disp[n].loc;
						break;
					}
				}
			}
			return empty;
		}
		/// <summary>
		/// Returns anchor offsets inside the source rectangle (cx, cy) and the destination
		/// rectangle (tx, ty). Any a_type other than 1 to 8 centres both. 1 to 3 are the top row
		/// (left, centre, right), 4 and 5 are the middle left and right, and 6 to 8 are the bottom
		/// row. For example, a_type 3 with a 64-wide source gives cx 63 and cy 0, the top-right
		/// pixel.
		/// </summary>
		private align_struct get_align(Rectangle dest, Rectangle source, int a_type)
		{
			align_struct align;
			align = new align_struct();
			align.cx = source.Width / 2;
			align.cy = source.Height / 2;
			align.tx = dest.Width / 2;
			align.ty = dest.Height / 2;
			if (a_type == 1)
			{
				align.cx = 0;
				align.cy = 0;
				align.tx = 0;
				align.ty = 0;
			}
			else
			if (a_type == 2)
			{
				align.cy = 0;
				align.ty = 0;
			}
			else
			if (a_type == 3)
			{
				align.cx = source.Width - 1;
				align.cy = 0;
				align.tx = dest.Width - 1;
				align.ty = 0;
			}
			else
			if (a_type == 4)
			{
				align.cx = 0;
				align.tx = 0;
			}
			else
			if (a_type == 5)
			{
				align.cx = source.Width - 1;
				align.tx = dest.Width - 1;
			}
			else
			if (a_type == 6)
			{
				align.cx = 0;
				align.cy = source.Height - 1;
				align.tx = 0;
				align.ty = dest.Height - 1;
			}
			else
			if (a_type == 7)
			{
				align.cy = source.Height - 1;
				align.ty = dest.Height - 1;
			}
			else
			if (a_type == 8)
			{
				align.cx = source.Width - 1;
				align.cy = source.Height - 1;
				align.tx = dest.Width - 1;
				align.ty = dest.Height - 1;
			}
			return align;
		}
		/// <summary>
		/// Clears child buttons and sprites even when the window is already inactive, and only then
		/// returns early, so a second call still removes stray children.
		/// </summary>
		public void close_window(int win)
		{
			int c;
			int b = 0;
			for (b = 0; b < buttons; b++)
			{
				if (button[b].win_parent == win)
				{
					button[b].active = 0;
					// button_ref is only indexed for type and val from 0 to 99, the same bounds
					// add_button uses when it registers the entry.
					if (button[b].type >= 0 && button[b].type < 100 && button[b].val >= 0 && button[b].val < 100)
					{
						button_ref[button[b].type, button[b].val] = 0;
					}
				}
			}
			for (c = 1; c < 300; c++)
			{
				if (disp[c].active == 1 && disp[c].win == win)
				{
					disp[c].active = 0;
				}
			}
			if (window[win].active == 0) { return; }
			// Closing a type 0 window in mode 1 after bazul_dead is set autosaves to slot
			// MAX_SLOTS, then starts a fade-out that leads to hold_mode 14 after 90 hold ticks.
			if (mode == 1 && window[win].type == 0 && bazul_dead == 1)
			{
				bazul_dead = 0;
				save_game(MAX_SLOTS);
				float_text(VIEW_W / 2, VIEW_H / 2, "Autosave Complete", Color.Yellow, 20);
				cutscene = 0;
				hold = 90;
				hold_mode = 14;
				mode_fade = FADE_OUT;
			}
			if (window[win].type == 7) // Edit Party Member (name field)
			{
				// An empty name is not copied, so the member keeps its old name. The portrait
				// button of type 13 for this member gets the class body and head tiles offset by 3
				// and a new two-line label.
				if (window[win].input != null && window[win].input.Length > 0)
				{
					pc[window[win].val].name = window[win].input;
					for (c = 0; c < buttons; c++)
					{
						if (button[c].active == 1 && button[c].type == 13 && button[c].val == window[win].val)
						{
							button[c].tile[1] = cls[pc[button[c].val].cls].tile_body + 3;
							button[c].tile[2] = cls[pc[button[c].val].cls].tile_head + 3;
							button[c].text_tile = pc[button[c].val].name + "\n(" + cls[pc[button[c].val].cls].name + ")";
							break;
						}
					}
				}
				// Any open type 14 window is closed through a recursive call. Party slot buttons
				// whose val2 matches the member then show the new name, stat_cur[7] as the level,
				// and the class name.
				for (b = 0; b < windows; b++)
				{
					if (window[b].type == 14 && window[b].active == 1)
					{
						close_window(b);
						for (c = 0; c < buttons; c++)
						{
							if (button[c].active == 1 && button[c].type == Game1.BTN_PARTY_SLOT && button[c].val2 == window[win].val)
							{
								button[c].text_tile = pc[window[win].val].name + "\nLevel " + pc[window[win].val].stat_cur[7] + " " + cls[pc[window[win].val].cls].name;
							}
						}
					}
				}
			}
			else
			if (window[win].type == 13) // Tutorial
			{
				open_tutorial();
			}
			else
			if (window[win].type == 12) // NPC
			{
				busy_npc = 0;
				// npc_finish is only set when the window carries an NPC value and val2 is 1.
				if (window[win].val > 0 && window[win].val2 == 1)
				{
					npc_finish = window[win].val;
				}
			}
			else
			if (window[win].type == 10) // First Time
			{
				// Builds the party creation window of type 9 with Cancel, Class Info and Ready
				// buttons, then one row window for each of the four members. The check on the
				// add_window result skips all of this when no window slot is free.
				if ((c = add_window(9, 0, 0, 0, "Create Your Party", 0, 0, 25, 15, null, "Select a class and enter a name for each party member:\nNOTE: Members near the top of the order will be attacked more often.", 0, 0.6f)) > 0)
				{
					add_button(10, 0, 0, null, VIEW_W - 74, 42, Color.Red, 31, 0, 1, 1.0f, "Cancel", null, c, 2);
					add_button(15, 0, 0, null, VIEW_W - 106, 86, Color.Yellow, 31, 0, 1, 1.5f, "Class Info", null, c, 2);
					add_button(16, c, 0, null, VIEW_W - 106, window[c].h - 70, Color.Green, 31, 0, 1, 1.5f, "Ready", null, c, 2);
					for (c = 0; c < 4; c++)
					{
						if ((b = add_window(0, 0, 0, 0, null, 1, 3 + (c * 3), 20, 2, null, null, 0, 0.65f)) > 0)
						{
							int x, y;
							x = y = 0;
							x = 10;
							y += 8;
							int add_ybottom = y - 8;
							// The portrait uses the body tile as layer 1 and the head tile as
							// layer 2, each with the +3 offset, and clears layer 0 to tile 0.
							int t = cls[pc[c].cls].tile_body + 3;
							int btn;
							if ((btn = add_button(13, c, 0, null, x, add_ybottom, Color.White, 30, t, 3, 2.0f, null, pc[c].name + "\n(" + cls[pc[c].cls].name + ")", b, 2)) > 0)
							{
								button[btn].tile[0] = 0;
								button[btn].tile[2] = cls[pc[c].cls].tile_head + 3;
							}
							x += 224;
							add_ybottom = y + 8;
							add_button(14, c, 0, null, x, add_ybottom, Color.Blue, 31, 0, 1, 1.0f, "Name", null, b, 2);
							x += 72;
							// Adds seven class choice buttons of 48x48 (type 11, val the member,
							// val2 the class), stepping 48 pixels apart. The member's current
							// class is marked as selected.
							for (int c2 = 0; c2 < 7; c2++)
							{
								add_ybottom = y;
								t = cls[c2].tile_body;
								if ((btn = add_button(11, c, c2, null, x, add_ybottom, Color.Green, 0, t, 3, 1.0f, null, null, b, 2)) > 0)
								{
									button[btn].rect.Width = button[btn].rect.Height = 48;
									t = cls[c2].tile_head;
									button[btn].tile[2] = t;
									if (pc[c].cls == c2)
									{
										button[btn].selected = 1;
									}
								}
								x += 48;
							}
						}
					}
				}
			}
			// Slot 0 is never deactivated here, but its win_ref entry is still cleared.
			if (win > 0) { window[win].active = 0; }
			if (window[win].type >= 0 && window[win].type < WIN_REFS) { win_ref[window[win].type] = 0; }
		}
		public void get_input()
		{
			// Gestures are read and thrown away so the gesture queue is drained each frame; only
			// raw touch state is used.
			while (TouchPanel.IsGestureAvailable)
			{
				GestureType gesture = TouchPanel.ReadGesture().GestureType;
			}
			// click -1 locks input. Press and move are ignored while it is set, but a release
			// still sets click to 3. Otherwise click resets to 0 each frame, and the last touch in
			// the collection wins.
			if (click != -1)
			{
				click = 0;
			}
			TouchCollection tc = TouchPanel.GetState();
			foreach (var loc in tc)
			{
				// Converts screen pixels to render-target pixels by removing the letterbox offset
				// and dividing by the scale. For example, with vscreen_x 80, vscreen_w 1600 and a
				// render width of 800, a touch at X 480 maps to (480 - 80) / 2 = 200.
				float x = (float)((loc.Position.X - vscreen_x) / (vscreen_w / _renderTarget.Width));
				float y = (float)((loc.Position.Y - vscreen_y) / (vscreen_h / _renderTarget.Height));
				if (loc.State == TouchLocationState.Pressed && click != -1)
				{
					click_x = (int)x;
					click_y = (int)y;
					click = 2;
				}
				else if (loc.State == TouchLocationState.Moved && click != -1)
				{
					click_x = (int)x;
					click_y = (int)y;
					click = 1;
				}
				else if (loc.State == TouchLocationState.Released)
				{
					click = 3;
				}
			}
		}
		public void play_sound(int s)
		{
			if (s < 0 || s >= sounds) { return; }
			// A sound only plays when its last_sound counter is above 1. Playing resets the
			// counter to 0, so repeated calls before it advances again are dropped, even when
			// sound is off.
			if (last_sound[s] <= 1) { return; }
			last_sound[s] = 0;
			if (sound_off == 0 && snd[s] != null)
			{
				snd[s].Play();
			}
		}
		public void start_music(string mname)
		{
			try
			{
				// The name is stored before any early return, so it is kept even when low memory
				// or the media player blocks playback. A null name only stops the current loop.
				if (mname != null) { last_music = mname; }
				music_loop.Stop();
				if (!MediaPlayer.GameHasControl) { return; }
				if (low_mem == 1) { return; }
				if (mname != null)
				{
					// The previous instance is disposed before the new sound is loaded. Any
					// exception anywhere in the method ends the call with no music change
					// reported.
					music_loop.Dispose();
					music = Content.Load<SoundEffect>("sounds/" + mname);
					music_loop = music.CreateInstance();
					music_loop.IsLooped = true;
					if (music_off == 0) { music_loop.Play(); }
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Greedy word wrap. Each line grows one character at a time while its scaled width is
		/// measured, and the last space or hyphen that still fits is remembered. When the width is
		/// exceeded, the line breaks after that character. With no break point, it cuts two
		/// characters back and appends "-".
		/// </summary>
		public string wrap_text(string text, float width, float scale)
		{
			int c, x, cut, cutc, add;
			string text_c = "";
			string add_c;
			Vector2 temp;
			temp = new Vector2();
			cutc = 0;
			// The increment sets x to the cut index and then adds one, so the next line starts
			// just after the last character emitted.
			for (x = 0; x < text.Length; x = cutc, x++)
			{
				cut = 0;
				cutc = 0;
				add_c = "";
				for (c = 0; c + x < text.Length; c++)
				{
					string str = text.Substring(x, c);
					temp = font.MeasureString(str) * scale;
					if (c + x >= text.Length - 1)
					{
						cutc = x + c;
						if (temp.X >= width)
						{
							cutc = (x + c) - 2;
							add_c = "-";
						}
						break;
					}
					else
					if (temp.X < width)
					{
						if (text.Substring(x + c, 1) == " ") { cut = x + c; }
						if (text.Substring(x + c, 1) == "-") { cut = x + c; }
					}
					else
					{
						if (cut == 0)
						{
							cutc = (x + c) - 2;
							add_c = "-";
							break;
						}
						cutc = cut;
						break;
					}
				}
				if (cutc < 0)
					break;
				// The cut character itself is included, so a line broken at a space keeps that
				// trailing space.
				text_c += text.Substring(x, cutc - x + 1);
				text_c = text_c + add_c;
				if (c + x < text.Length - 1)
				{
					text_c += "\n";
				}
			}
			return text_c;
		}
		/// <summary>
		/// Lays out a QWERTY keyboard in window w. Rows start at y 140 and are 56 pixels apart,
		/// with keys 56 pixels wide. Each letter or digit becomes a button of type 2 and val 0,
		/// with the character in sval.
		/// </summary>
		public void create_keyboard(int w)
		{
			int c, x, y, xadd, yadd, btn_w, lc;
			string[ , ] key = new String[4, 10]
			{
				{"1","2","3","4","5","6","7","8","9","0"},
				{"Q","W","E","R","T","Y","U","I","O","P"},
				{"A","S","D","F","G","H","J","K","L"," "},
				{"Z","X","C","V","B","N","M"," "," "," "},
			};
			x = 11;
			y = 140;
			yadd = xadd = 56;
			c = 0;
			lc = 0;
			for (int c2 = 0; c2 < 4; c2++)
			{
				for (int c3 = 0; c3 < 10; c3++)
				{
					if (key[c2 , c3] != " ")
					{
						btn_w = add_button(2, 0, 0, key[c2 , c3], x, y, Color.Blue, 30, 0, 1, 1.5f, key[c2 , c3], null, w, 2);
					}
					x += xadd;
					// A row ends at its last real key. The break skips the blank padding, and lc
					// counts finished rows to stagger the next one: the A row is indented 28
					// pixels and the Z row 84.
					if (key[c2 , c3] == "0" || key[c2 , c3] == "P" || key[c2 , c3] == "L" || key[c2 , c3] == "M")
					{
						x = 11;
						y += yadd;
						lc++;
						if (lc == 2) { x += xadd / 2; }
						if (lc == 3) { x += xadd + (xadd / 2); }
						break;
					}
				}
			}
			// The bottom row holds the case toggle (val 2) at x 11, Delete (val 1) at 67, Space at
			// about the window centre, and Done (type 1) at 56 * 9 + 11 = 515.
			btn_w = add_button(2, 2, 0, null, x, y, Color.LightBlue, 30, 0, 1, 1.5f, "A  a", null, w, 2);
			x += xadd;
			btn_w = add_button(2, 1, 0, null, x, y, Color.LightCoral, 30, 0, 1, 1.5f, "Del", null, w, 2);
			x = (window[w].w / 2) - 46 - 12 + 11;
			btn_w = add_button(2, 0, 0, " ", x, y, Color.Blue, 31, 0, 1, 1.5f, "Space", null, w, 2);
			x = (xadd * 9) + 11;
			btn_w = add_button(1, 0, 0, null, x, y, Color.Green, 30, 0, 1, 1.5f, "Done", null, w, 2);
		}
		/// <summary>
		/// Returns the new button's slot, or 0 when every slot from 1 upward is active. A parent
		/// window above 0 has its button count raised, which close_window does not undo.
		/// </summary>
		public int add_button(int type, int val, int val2, string sval, int x, int y, Color color1, int t1, int t2, int layers, float scale, string label, string text, int win_parent, int win_mode)
		{
			int n, c;
			int empty = 0;
			for (n = 1; n < buttons; n++)
			{
				if (button[n].active != 1)
				{
					empty = n;
					button[n] = default(button_struct);
					if (type >= 0 && val >= 0 && type < 100 && val < 100)
					{
						button_ref[type, val] = n;
					}
					button[n].active = 1;
					button[n].win_parent = win_parent;
					button[n].win_mode = win_mode;
					if (win_parent > 0)
					{
						window[win_parent].buttons++;
					}
					button[n].scale = scale;
					button[n].val = val;
					button[n].val2 = val2;
					button[n].sval = sval;
					button[n].type = type;
					// At least one layer is kept, and two when a second tile is given. For
					// example, t2 5 with layers 1 allocates two layers.
					if (layers < 1) { layers = 1; }
					if (layers < 2 && t2 > 0) { layers = 2; }
					button[n].tiles = layers;
					button[n].tile = new int[layers];
					button[n].align = new int[layers];
					button[n].color = new Color[layers];
					// The default size is a 32-pixel square times scale, so scale 1.5 gives 48x48.
					// A positive t1 replaces this with the tile's own size times scale.
					button[n].rect = new Rectangle(x, y, (int)(32.0f * scale), (int)(32.0f * scale));
					for (c = 0; c < layers; c++)
					{
						button[n].color[c] = Color.White;
					}
					if (layers > 0)
					{
						button[n].tile[0] = t1;
						button[n].color[0] = color1;
						button[n].align[0] = 0;
					}
					if (t1 > 0) // change button rect by tile rect size
					{
						button[n].rect.Width = (int)(tile[t1].rect.Width * scale);
						button[n].rect.Height = (int)(tile[t1].rect.Height * scale);
					}
					if (t2 > 0)
					{
						button[n].tile[1] = t2;
						button[n].align[1] = 0;
					}
					button[n].text_label = label;
					button[n].text_tile = text;
					empty = n;
					break;
				}
			}
			return empty;
		}
		/// <summary>
		/// Fills eight consecutive tiles from t as a horizontal strip of 32x32 cells starting at
		/// (x, y). Only the first four get two animation frames, and each second frame points four
		/// tiles ahead. For example, with t 100, tile 100 cycles through 100 and 104.
		/// </summary>
		public void build_avatar(int t, int x, int y, int tex)
		{
			int n = t;
			tile[n].texture = tex;
			tile[n].rect = new Rectangle(x, y, 32, 32);
			tile[n].frames = 2;
			tile[n].frame = new int[tile[n].frames];
			tile[n].frame[0] = n;
			tile[n].frame[1] = n + 4;
			n = t + 1;
			tile[n].texture = tex;
			tile[n].rect = new Rectangle(x + 32, y, 32, 32);
			tile[n].frames = 2;
			tile[n].frame = new int[tile[n].frames];
			tile[n].frame[0] = n;
			tile[n].frame[1] = n + 4;
			n = t + 2;
			tile[n].texture = tex;
			tile[n].rect = new Rectangle(x + 64, y, 32, 32);
			tile[n].frames = 2;
			tile[n].frame = new int[tile[n].frames];
			tile[n].frame[0] = n;
			tile[n].frame[1] = n + 4;
			n = t + 3;
			tile[n].texture = tex;
			tile[n].rect = new Rectangle(x + 96, y, 32, 32);
			tile[n].frames = 2;
			tile[n].frame = new int[tile[n].frames];
			tile[n].frame[0] = n;
			tile[n].frame[1] = n + 4;
			n = t + 4;
			tile[n].texture = tex;
			tile[n].rect = new Rectangle(x + 128, y, 32, 32);
			n = t + 5;
			tile[n].texture = tex;
			tile[n].rect = new Rectangle(x + 160, y, 32, 32);
			n = t + 6;
			tile[n].texture = tex;
			tile[n].rect = new Rectangle(x + 192, y, 32, 32);
			n = t + 7;
			tile[n].texture = tex;
			tile[n].rect = new Rectangle(x + 224, y, 32, 32);
		}
		public int add_window(int type, int val, int val2, int icon_tile, string title, int tx, int ty, int tw, int th, string info, string prompt, int input_len, float text_scale)
		{
			int n, c;
			int empty = 0;
			int last_win = 0;
			// Finds the highest active window, so the new window goes into a slot above it and is
			// drawn on top. Only slots above that window are tried, unless it sits in the last
			// slot, in which case the search restarts at 1.
			for (n = 1; n < windows; n++)
			{
				if (window[n].active == 1) { last_win = n; }
			}
			if (last_win >= windows - 1)
			{
				last_win = 0;
			}
			n = last_win + 1;
			for (; n < windows; n++)
			{
				if (window[n].active != 1)
				{
					window[n] = default(window_struct);
					if (type >= 0 && type < WIN_REFS) { win_ref[type] = n; }
					empty = n;
					window[n].active = 1;
					window[n].alpha = 255;
					window[n].tw = tw;
					window[n].th = th;
					// Position and size are in 32-pixel grid units, so tw 25 and th 15 give an
					// 800x480 window.
					window[n].x = tx * 32;
					window[n].y = ty * 32;
					window[n].w = tw * 32;
					window[n].h = th * 32;
					if (title != null)
					{
						window[n].show_title = 1;
						window[n].title = title;
					}
					window[n].opening = 7;
					if (mode == 11) { window[n].opening = 0; }
					window[n].mode = 2;
					if (info != null)
					{
						window[n].mode = 1;
						window[n].infos = 1;
						// Info text is split on "|" into pages, each shown in mode 1 with an OK
						// button. For example, "A|B" gives infos 2. At "|", info[0] is "A". On the
						// last character, c is bumped by one so the final piece "B" includes it.
						for (c = 0; c < info.Length; c++)
						{
							if (info.Substring(c , 1) == "|")
							{
								window[n].infos++;
							}
						}

						window[n].info = new string[window[n].infos];
						int l = 0;
						int l2 = 0;
						for (c = 0; c < info.Length; c++)
						{
							if (info.Substring(c , 1) == "|" || c >= info.Length - 1)
							{
								if (c >= info.Length - 1) { c = c + 1; }
								window[n].info[l2] = info.Substring(l, c-l);
								l2++;
								l = c + 1;
							}
						}
						add_button(1, 0, 0, null, window[n].w - 124, window[n].h - 60, new Color(231, 221, 208), 33, 0, 1, 1.0f, "OK", null, n, 1);
					}
					if (prompt != null)
					{
						window[n].prompt = prompt;
						if (window[n].mode == 0) { window[n].mode = 2; }
					}
					window[n].input_len = input_len;
					// A window that takes input always has a non-null prompt and starts with an
					// empty input string.
					if (input_len > 0)
					{
						if (window[n].prompt == null)
						{
							window[n].prompt = "";
						}
						window[n].input = "";
						if (window[n].mode == 0) { window[n].mode = 2; }
					}
					window[n].text_scale = text_scale;
					window[n].val = val;
					window[n].val2 = val2;
					window[n].type = type;
					window[n].tile = icon_tile;
					// A positive icon tile forces the title bar on even when no title was given.
					if (window[n].tile > 0) { window[n].show_title = 1; }
					empty = n;
					break;
				}
			}
			return empty;
		}
	}
}
