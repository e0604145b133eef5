using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Media;
using Android.Content;
using Android.Support.V4.App;
using System;
using System.Linq;
using System.Timers;
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Input;

namespace db1 {
	public partial class Game1 : Game {
	
		/// <summary>
		/// A row of card slots: x, y and spacing place the hand, and slots counts the used entries
		/// of slot.
		/// </summary>
		public struct card_hand_struct
		{
			public int x;
			public int y;
			public int spacing;
			public int slots;
			public card_slot_struct[] slot;
		}
		public struct card_slot_struct
		{
			public int x;
			public int y;
			public int card;
			public int wait_disp;
			public int waiting;
			public int hidden;
		}
		public struct casino_bet_chip_struct
		{
			public int tile;
			public int x;
			public int y;
		}
		public struct casino_chip_struct
		{
			public int value;
			public int tile;
			public string name;
		}
		public struct cell_struct
		{
			public int tile; // tile index from tile array
			public int tileset; // tileset
			public int wall; // does the tile have a wall?
			public float height; // what's the height of the tile?
			public int tile_sprite;
			public int tile_billboard;
		}
		public struct draw_order_struct
		{
			public int active;
			public float distance;
			public int index;
		}
		public struct me_struct
		{
			public int vid;
			public int level;
			public int shot_reload;
			public int gun;
			public int kills;
			public int score;
			public int score_show;
			public int streak;
			public int streak_record;
			public int streak_dur;
			public int combo;
			public int combo_record;
			public int combo_dur;
			public float score_scale;
			public float killed_angle;
			public int killed_npc;
			public int dead;
		}
		/// <summary>
		/// Physics and draw state for one world object; wloc_last holds the previous location.
		/// </summary>
		public struct obj_struct {
			public int active; // is the object active
			public Vector3 wvel; // velocity in world space
			public Vector3 wacc; // acceleration
			public Vector3 wloc;
			public Vector3 wloc_last;
			public float angle;
			public int face;
			public float angle_up;
			public float velocity;
			public float sliding;
			public float slide_velocity;
			public int sliding_dur;
			public float gravity;
			public int tile;
			public float ground; // how high off the ground this object is (to make it appear it's floating over the ground)
			public int dur;
			public int wait;
			public int expires;
			public float target_x;
			public float target_y;
			public float alpha;
			public Vector3 size;
			public Vector3 size_half;
			public float scale;
			public float speed;
			public float rise;
			public int draw;
			public int ground_type;
			public int shadow; // draw shadow
			/// <summary>
			/// A value of -1 disables fading.
			/// </summary>
			public int fade_start; // when to start fading (set to -1 to not fade)
			public float faded; // faded level
			public int trail; // object leaves a trail
			public float rot;
			public float spin;
		}
		public struct strip_struct {
			public VertexPositionNormalTexture[] vertices;
			public Int16[] primitiveIndices;
			public int numberOfPrimitives;
			public PrimitiveType primitiveType;
			public int numberOfVertices;
			public Vector3 origin;
			public int w; // shadow strip width
			public int h; // shadow strip height
		}
		/// <summary>
		/// A world object together with its combat, prize and camera data; within_view and
		/// screen_loc are kept per frame.
		/// </summary>
		public struct visual_struct {
			public int active; // is it active?
			public int type;
			public int npc_t1;
			public int npc_t2;
			public int moving;
			public string name;
			public int ammo;
			public int tile_damaged; // spite the object damages to when hits enemies
			public int tile_destroyed; // what sprite the object changes to when destroyed
			public float hp;
			public float hp_max;
			public int last_hit;
			public int piece;
			public int billboard;
			public int score;
			public int prize_create;
			public int prize_give;
			public int prize_val;
			public float cam_distance;
			public float cam_angle;
			public int within_view;
			public Vector3 screen_loc;
			public int no_ground_effect;
			public float dmg;
			public int invincible;
			public int hurt;
			public int explode;
			public int shotgroup;
			public int extra_shot;
			public float explode_radius;
			public Vector4 piece_rect;
			public obj_struct obj;
		}
		public void back_press(int force_pause) {
			// Back can arrive before the activity, buttons or windows exist; all four must be set
			// before anything is touched.
			if(gameActivity == null || button == null || window == null || win_ref == null) { return; }
			// While hold is positive, Back is ignored completely, including in cut scenes.
			if(hold>0) {return;}
			// In a cut scene Back only flags the scene to end; no window or menu handling happens
			// on the same press.
			if(mode==14) {// cut scene
				cutscene_end=1;
				return;
			}
			int a,b;
			// b stays 1 unless a window was closed; it is reused further down as the id of a new
			// window.
			b=1;
			// Walks from the topmost window down and stops above index 0, so window 0 is never
			// closed by Back. Only the first matching active window is closed per press.
			for(a=windows-1;a>0;a--) {
				if(window[a].active==1) {//only do it for windows higher than the debug win (lid=0)
					// In mode 3 any active window above 0 qualifies, whatever its type.
					if(window[a].type==8 || mode==3 || window[a].type==20 || window[a].type==19 || window[a].type==7 || window[a].type==2 || window[a].type==4 || window[a].type==3 || window[a].type==15) {//npc shop, npc craft
						b=0;
						close_window(a);
						// Clearing restoring here means a later Back press takes the normal pause
						// or exit path rather than the force-close branch.
						restoring=0;
						break;
					}
				}
			}
			if(b==1) {//no windows exist above lid 0, open exit
				
				// On the game-over screen, Back with no dialog open finishes the activity instead
				// of opening a menu.
				if(mode==3) {//game over, close game
					gameActivity.Finish();
				}else
				if(mode==13) {//casino
					// In casino game 1 the exit button's own disabled flag decides; in other
					// casino games, exit is blocked while a hold or a win is pending.
					if(casino_game==1) {
						// find_button must return a valid index for BTN_CASINO_EXIT, otherwise the
						// button array is indexed out of range.
						if(button[find_button(BTN_CASINO_EXIT,0)].disabled==0) {
							do_button(BTN_CASINO_EXIT,0,0,0,"",0);
						}
					} else {
						if(casino_hold<1 && casino_win<1) {do_button(BTN_CASINO_EXIT,0,0,0,"",0);}
					}
				} else {
					// With the pause window (win_ref[5]) open and no exit window (win_ref[18])
					// yet, Back opens the exit confirmation instead of closing the pause menu.
					if(win_ref[5]>0 && win_ref[18]<1) {
						int wid_new,wh,cid,cid1,cid2;
						wid_new=17;wh=5;
						// Position is centred on a 24 by 14 grid: 12 - 17/2 = 4 and 7 - 5/2 = 5
						// with integer division. add_window returns 0 or less on failure, in which
						// case no buttons are added.
						if((b=add_window(18,0,0,0,"Exit to Main Menu?",12-wid_new/2,7-wh/2,wid_new,wh,null,"Any unsaved progress may be lost. Pressing Back again will exit to the main menu.",0,0.65f))>0) {
							window[b].focus=1;
							window[b].done=1;
							cid1=48;
							cid2=96;
							// The Yes button passes a as its value; after the loop above, a is
							// always 0 here.
							cid=add_button(10,a,0,null,cid1,cid2,new Color(231,221,208),33,0,1,1f,"Yes, Exit",null,b,0);
							// The Cancel button is placed 152 units to the right of the Yes button
							// on the same row.
							cid1=cid1+153-1;
							cid=add_button(1,0,0,null,cid1,cid2,Color.LightCoral,33,0,1,1f,"Cancel",null,b,0);
						}
					} else {
						// Force-close applies when restoring is set, or when not forcing a pause
						// and either both pause and exit windows are open or the mode is neither 1
						// nor 11. Button type 10 is the same action as the Main Menu and Yes, Exit
						// buttons.
						if(restoring>0 || (force_pause!=1 && ((win_ref[5]>0 && win_ref[18]>0) || (mode!=1 && mode!=11)))) {
							//force close pause menu or exit menu
							restoring=0;
							do_button(10,0,0,0,null,0);
						} else {
							// The pause menu opens only in modes 1 and 11 unless force_pause is 1,
							// and only when it is not already open.
							if(force_pause==1 || mode==1 || mode==11) {
								if(win_ref[5]<1) {
									int wid_new,wh,cid,cid1,cid2;
									wid_new=23;wh=5;
									// Centred the same way: 12 - 23/2 = 1 and 7 - 5/2 = 5.
									if((b=add_window(5,0,0,0,"Pause Menu",12-wid_new/2,7-wh/2,wid_new,wh,null,null,0,0.65f))>0) {
										window[b].focus=1;
										cid2=64;
										cid1=56;
										cid=add_button(1,0,0,null,cid1,cid2,Color.LimeGreen,33,0,1,1f,"Resume",null,b,0);
										// The four pause buttons are laid out 160 units apart,
										// starting at 56, all on row 64.
										cid1=cid1+160;
										cid=add_button(6,0,0,null,cid1,cid2,new Color(150,0,0),33,0,1,1f,"Help",null,b,0);
										cid1=cid1+160;
										cid=add_button(5,0,0,null,cid1,cid2,new Color(150,0,0),33,0,1,1f,"Settings",null,b,0);
										cid1=cid1+160;
										// 51 is used here as the red channel of the
										// button colour, so it must stay in 0..255 for the colour
										// to come out as intended.
										cid=add_button(10,0,0,null,cid1,cid2,new Color(51,44,36),33,0,1,1f,"Main Menu",null,b,0);
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Async callback for the system keyboard; state 2 means input is finished but has not yet
		/// been consumed by finish_keyboard.
		/// </summary>
		private void kbd_complete(IAsyncResult result) {
			keyboard_open=2;
		}
		/// <summary>
		/// Sets state 1 (open) and stores the context values for use when input completes. prefill
		/// is not stored here.
		/// </summary>
		public void start_keyboard(int kbd_type, int kbd_val, int kbd_val2, string kbd_sval, string prefill) {
			keyboard_open=1;
			keyboard_type=kbd_type;
			keyboard_val=kbd_val;
			keyboard_val2=kbd_val2;
			keyboard_sval=kbd_sval;
		}
		/// <summary>
		/// The text is always emptied at the end, so the 250-character cut has no effect after this
		/// method returns.
		/// </summary>
		public void finish_keyboard() {
			keyboard_open=0;
			if(keyboard_text!=null && keyboard_text.Length>0) {
				if(keyboard_text.Length>250) {keyboard_text=keyboard_text.Substring(0,250);}
			}
			keyboard_text="";
		}
		/// <summary>
		/// Only slot 9 is deleted. Any failure is swallowed, and each per-player file is wrapped
		/// separately so one missing pc file does not stop the rest.
		/// </summary>
		public void delete_save_state() {
			try{
				int b1,k;
				b1=9;
				// File names take the form test_slot_9_settings.dat; the empty-string pieces add
				// nothing to the name.
				file.DeleteFile("test_slot_" + "" + b1 + "" + "_settings.dat");
				file.DeleteFile("test_slot_" + "" + b1 + "" + "_npc.dat");
				file.DeleteFile("test_slot_" + "" + b1 + "" + "_party.dat");
				// One pc file per player index 0..PLAYERS-1, for example test_slot_9_pc_0.dat.
				for(k=0;k<PLAYERS;k++) {
					try{file.DeleteFile("test_slot_" + "" + b1 + "" + "_pc_" + k + ".dat");}catch{}
				}
			}catch{}
		}
		public void render_mob_tile(int enemy_index, int piece_num, int mob_id, Color source_color, Vector2 source_offset, int source_texture, float size_mod, Rectangle source) {
			int a, c, w, h, dx, dy, red,green,blue;
			float adj=0.15f, rval;
			// The channel spread is adj*100*2+1 = 31, so random.Next gives 0..30; scaled by 0.01
			// that is 0.00..0.30, making each factor 0.85..1.15 around the source channel.
			a=((int)(adj*100*2)+1);
			rval=random.Next(0,a)*0.01f;
			// Each channel is drawn on its own, so the tint shifts hue slightly as well as
			// brightness. A channel of 240 can reach 276; the Color constructor clamps it to 255.
			red=(int)(source_color.R*(1f-adj+rval));
			rval=random.Next(0,a)*0.01f;
			green=(int)(source_color.G*(1f-adj+rval));
			rval=random.Next(0,a)*0.01f;
			blue=(int)(source_color.B*(1f-adj+rval));
			// Alpha is kept from the source so the variation never changes transparency.
			Color col=new Color(red,green,blue,source_color.A);
			// Width, height and offset are all scaled by size_mod so a resized mob keeps its
			// offset inside its cell proportional; a size_mod of 0 draws nothing.
			w = (int)(source.Width * size_mod);
			h = (int)(source.Height * size_mod);
			dx = (int)(source_offset.X * (float)size_mod);
			dy = (int)(source_offset.Y * (float)size_mod);
			// Enemy slots sit on a grid four columns wide with 256-pixel cells: index 5 lands at
			// column 1, row 1, so the tile starts at (256+dx, 256+dy).
			c=enemy_index;
				spriteBatch.Draw(texture[source_texture]
					, new Rectangle(((c%4)*256)+dx,(c / 4 * 256)+dy,w,h)
					, new Rectangle?(source)
					, col
					, 0, new Vector2(0, 0), SpriteEffects.None, 1);
		}
	} // end public class Game1: Game




public struct ad_struct {
	public string name;
	public string ad_id;
	public int mp_ad;
}
public struct align_struct
{
	public int cx;
	public int cy;
	public int tx;
	public int ty;
}
public struct block_struct
{
	public int tile;
	public int solid;
	public int blocked;
	public Color color;
	public float damage;
	public int rise;
	public int slow;
	public int sink;
	public int enemy_chance;
	public int use;
	public int border_tile;
	public int caps;
	public int tri;
	public int into_lake;
	public int cb_corner1;
	public int cb_corner2;
	public int cb_corner3;
	public int cb_corner4;
	public int cb_inside_corner1;
	public int cb_inside_corner2;
	public int cb_inside_corner3;
	public int cb_inside_corner4;
	public int cb_left;
	public int cb_top;
	public int cb_right;
	public int cb_bottom;
	public int cb_line_3way_left;
	public int cb_line_3way_up;
	public int cb_line_3way_right;
	public int cb_line_3way_down;
}
public struct buff_struct
{
	public int source; // which mob this is attached to
	public int effect;
	public int dur;
	public int counters;
	public float spell_mod;
}
public struct button_struct
{
	public int active; // is the button enabled
	public int type; // var set for what we do when we click it
	public int val;
	public int val2;
	public int val3;
	public string sval;
	public int disabled;
	public int clicked;
	public int win_parent;
	public int win_mode;
	public string text_tile;
	public int align_text;
	public string text_label;
	public float text_label_scale;
	public int align_label;
	public int locked;
	public float scale;
	public Rectangle rect;
	public int tiles;
	public int[] tile;
	public Color[] color;
	public int[] align;
	public int selected;
	public Color bar_color;
	public float bar_pct;
	public int bar_w;
	public int bar_h;
}
public struct camera_struct
{
	public loc_struct loc;
	public loc_struct dest;
}
public struct card_struct
{
	public string name;
	public int suit;
	public int value;
}
public struct card_suit_struct
{
	public string name;
	public int tile;
	public Color col;
	public int rank;
}
public struct card_value_struct
{
	public string name;
	public string symbol;
	public int tile;
	public int tile2;
	public int rank;
}
public struct cls_struct
{
	public string name;
	public float[] buff_near;
	public string description;
	public int tile_body;
	public int tile_head;
	public int tile_new;
	public float[] mod;
	public int attack_proc;
	public int cast_proc;
	public int tile_dragon;
}
public struct dblock_struct
{
	public int active;
	public int x;
	public int y;
	public int pass;
}
public struct disp_struct // display billboard struct
{
	public int active; // is it active?
	public loc_struct loc;
	public loc_struct dest;
	public int tiles;
	public int[] tile;
	public Color[] color;
	public int[] cx;
	public int[] cy;
	public int forced;
	public int win;
	public string text;
	public int wait_fight_msg;
	public int sound;
}
public struct effect_struct
{
	public int tile;
	public int particle_tile; // tile to use when objecting traveling at target
	public int particle_type;
	public int ani; // animation to use in battle
	public string name;
	public string description;
	public int when; // when to use this effect (level up,cast,dispell,etc)
	public int bad;
	public int dur;
	public int dispell; // any level on this means the effect can be dispelled with Purge
	public int break_chance; // % chance of this effect breaking when player walks
	public int resist_chance; // chance of being removed before they can attack (have to beat their level vs. our resist)
	public int sleep; // 1 to put target to sleep
	public Color col; // colors the sprite for the effect above
	public int cure; // type of status this cures
	public int counters; // how many attack/cast this effect negates
	public int ds; // puts a duststorm effect on target
	public int drain; // drains specified buff from target
	public int rez; // revives dead target to % hp
	public int drain_all; // drains all buffs
	public int mp_cost;
	public int hp_low;
	public int hp_high;
	public int mp_low;
	public int mp_high;
	public int dmg_low;
	public int dmg_high;
	public int dur_dmg; // duration damage over time
	public int dur_hp; // hp over time
	public int dur_mp; // mp over time
	public int stacking; // can this effect stack with itself? 0 if no, 1 if yes
	public int target;
	public int type; // type of effect it is
	public int special; // used for special effects
	public int[] cls;
	public int[] stat;
	public int[] resist; // which stats are increased/decreased by resist
	public int elem_type;
	public int on_death;
}
public struct enemy_struct
{
	public int active;
	public mob_struct mob;
	public float size_mod;
	public int mob_id;
	public int anchor_x;
	public int anchor_y;
	public int dest_x;
	public int dest_y;
	public int x;
	public int y;
	public int tile;
	public int killed;
	public int shake;
	public int flash;
	public int has_attacked;
	public int total_damage;
	public int total_source;
	public int total_dur;
	public int[] stat_max;
	public int[] stat_cur;
	public buff_struct[] buff;
	public int btn;
}
public struct fight_msg_struct
{
	public int active;
	public int special;
	public int who;
	public string text;
	public int action;
	public int choice;
	public int choice_ref;
	public int target;
	public int wait;
	public int start;
	public int grouped;
	public fight_res_struct msg_res;
}
public struct fight_pc_struct
{
	public int dragon;
	public int anchor_x;
	public int anchor_y;
	public int dest_x;
	public int dest_y;
	public int x;
	public int y;
	public int btn;
	public int has_attacked;
	public int killed;
	public int shake;
	public int flash;
	public int action;
	public int total_damage;
	public int total_target;
	public int total_dur;
	public int round_dmg;
	public int round_high_dmg;
}
public struct fight_res_struct
{
	public int source;
	public int target;
	public int dmg;
	public int dmg_db;
	public int hp;
	public int mp;
	public int icon;
	public int msg_icon;
	public int ani;
	public int flash;
	public int shake;
	public int sound;
	public int rez;
	public int res;
	public int move_x;
	public int move_y;
	public int move_dur;
	public string text;
}
public struct gen_struct
{
	public int[,] dblock;
	public int level;
	public int width;
	public int height;
	public int boss;
	public int complete;
}
public struct http_req_struct
{
	public int code;
	public int time;
	public string text;
	public int active;
}
public struct item_struct
{
	public string name;
	public int tile;
	public int stack;
	public string description;
	public string equips;
	public int value;
	public int effect;
	public int effect_type;
	public int rarity;
	public int quest;
	public int collect;
	public int slot; // 0=no body part (used for things like debry)
	public int cooldown;
	public int ehits;
	public int[] stat;
	public int[] cls;
	public int unique; // can only have 1 of this item at a time
	public int evolve; // which effect will be used if it evolves
	public int gem_cost_1; // cost of retries
	public int gem_cost_2;
	public int gem_cost_3;
	public int temporary; // can't be used later after battle
}
public struct loc_struct
{
    public int dest_reached;
	public float fx;
	public float fy;
	public float fw;
	public float fh;
	public int x;
    public int y;
    public int w;
    public int h;
	public float sw; // sinking width (used for water tiles)
	public float sh; // sinking height
    public int alpha;
	public float scale;
    public float dur;
    public int hold;
    public float rot;
    public float speed;
	public float speed_up;
	public float speed_min;
	public float slow_dist;
	public float turn_speed;
	public int show_rot;
    public float spin;
    public float spin_speed;

    public int sound_reached;
    public int lock_rot;
    public int alpha_hold;
    public int scale_hold;
    public int fall_dur;
    public float fall_cur; // current fall duration
    public float fall_speed;
	public float jump;
	public int landed;
    public float move_x;
    public float move_y;
	
	public int face; // 0=up,1=right,2=down,3=left
	public int fly;
	public int cling;
	public int clinged;
	public int standing_npc; // position of npc we're standing on
	public float force_move_x; // ignore rot
	public float force_move_y;
	public int wait;
	public float gravity_pull;
	public float gravity_total;
	public float gravity_base;
	public float push_x;
	public float push_y;
	
}
public struct mob_struct
{
	public int active;
	public int arena;
	public string name;
	public string type_name;
	public int rise;
	public int clip_texture; // which texture the clip is on
	public int clip_x; // start location of clip
	public int clip_y;
	public int width;
	public int height;
	
	public int proc;

	public int[] drop;
	/// <summary>
	/// Scale is 0 to 10000, so 2500 means a 25% chance.
	/// </summary>
	public int[] drop_chance; // 0-10000

	public int coins;
	public int exp;
	public float mod;
	public float[] level_value;
	//str,end,accuracy,evasion,speed,lck,con
	//each line below is the base stats for that number level (from 1 up) plus the value in the 
	//stat_mod array (then stat_mod adjusted again) for the rest of the levels
	public int[] stat_base;
	public int cls;
	public int[] buff;
	/// <summary>
	/// Compared against the second array as noted, so the entries line up with buff by index.
	/// </summary>
	public int[] buff_when; // 0=always,1=maxhp>second array,2=maxhp<second array
	public int[] buff_innate; // if >0 these buffs are on forever the enemy. If set to 2, only the enemy will know about them
	public string[] buff_text;
	public float[] elem_resist;
	public int day_on;
	public int night_on;
	public int tiles;
	public int[] tile;
	public Vector2[] tile_loc;
	public Color[] tile_col;
}
public struct mobgroup_struct
{
	public int zone;
	public int x1;
	public int y1;
	public int x2;
	public int y2;
	public float mob_num;
	public int[] mob_active;
	public int[] mob_chance;
}
public struct npc_struct
{
	public int active;
	public int dont_save;
	public int state;
	public int type;
	public string name;
	public int shop;
	public int zone;
	public int locked;
	public string dialogue;
	public string dialogue_used;
	public int used_next;
	public int solid;
	public int cast;
	public int start_fight;
	public int dir;
	public int confirm;
	public int tn;
	public int tile_monster;
	public int t1;
	public Color col1;
	public int t2;
	public Color col2;
	public loc_struct loc;
	public loc_struct dest;
	public int[] inv_item;
	public int[] inv_num;
	public int gold;
	public int to_zone;
	public int to_zone_x;
	public int to_zone_y;
	public int to_zone_fly;
	public int to_zone_fly_x;
	public int to_zone_fly_y;
	public int face;
	public int state_dur; // how long to keep in current state
	public int ways; // path the npc has to follow
	public int cur_way; // which way they are on
	public way_struct[] way;
	public int gem_shop; // cost in arena shards
	public int night_on;
	public int day_on;
}
public struct party_struct
{
	public int gold;
	public loc_struct loc;
	public int[] inv_item;
	public int[] inv_num;
	public int moving;
}
public struct pc_struct
{
	public int active;
	public string name;
	public int dragon;
	public loc_struct loc;
	public loc_struct dest; // pc locations only used by client
	public int cls;
	public int rise;
	public int face;
	public int sink;
	public int last_town;
	public int last_town_x;
	public int last_town_y;
	public int[] equip;//0=weapon,1=shield,2=armor,3=head
	public int[] spell; // spells that are in a machine slot
	public int[] spell_book; // spells from level-ups
	public int[] stat_base;
	public int[] stat_max;
	public int[] stat_cur;
	public buff_struct[] buff;
	public int[] buff_refresh; // cooldown for using psi, on turning it off, it'll be gone by the fight after this fight, but it'll start this cooldown
	public int auto_action;
	public int auto_choice;
	public int auto_target;
}
public struct quest_struct
{
	public int active;
	public int exp;
	public int coins;
	public int[] reward_item;
	public int[] reward_num;
	public int[] collect_item;
	public int[] collect_num;
	public int npc;
	public int version;
	public int level;
	public string complete;
	public string name;
	public int repeat;
}
public struct recipe_struct
{
	public int result;
	public int components;
	public int[] component;
}
public struct result_struct
{
	public string text;
	public int val;
	public int val2;
}
public struct show_msg_struct
{
	public int active;
	public int who;
	public string text;
	public int tile;
	public Color col;
	public int primary;
}
public struct stat_info_struct
{
	public string name;
	public string abb;
	public string description;
}
/// <summary>
/// A namespace-level copy of Game1.strip_struct; inside Game1 the nested version hides this one.
/// </summary>
public struct strip_struct {
	public VertexPositionNormalTexture[] vertices;
	public Int16[] primitiveIndices;
	public int numberOfPrimitives;
	public PrimitiveType primitiveType;
	public int numberOfVertices;
	public Vector3 origin;
	public int w; // shadow strip width
	public int h; // shadow strip height
}
public struct tile_struct
{
	public int texture;
	public Rectangle rect;
	public int cx;
	public int cy;
    public float fx1;
    public float fy1;
    public float fx2;
    public float fy2;
	public int frames;
	public int[] frame;
	public int alt;
	public int full;
	public int light;
}
public struct trigger_struct
{
	public int npc_talked;
	public int npc_used;
	public int loc_x;
	public int loc_y;
	public int loc_zone;
	public int mob_killed;
	public int got_item;
	public int used_item;
	public int quest_complete;
}
public struct way_struct
{
	public int x;
	public int y;
	public int r; // range (keep within this many spaces of the specified location
	public int reached;
}
public struct window_struct {
    public int active;
    /// <summary>
    /// Bit flags that can be combined, for example 3 means no close button and no drag.
    /// </summary>
    public int flags;//1=no close button(basic custom),2=no drag (like title screen),4=no centering
    public int sd;//screen dest (to center on screen)
    public int type; // 1=basic custom, 2=npc_shop, 3=title screen (copies of all windows at different animation timings
    public int val;//set to dialogue number if this is a dialogue window
    public int val2;// auto adjust width
    public string sval;//pass a string value in to use later. keep a copy of the item name, to be compared on finishing the animation
    public int show_title; // set to 0 to not show the title
    public string title;
    public int x;
    public int y;
    public int w;
    public int h;
    public int tw; // width of title bar area
    public int th;
    public int transparent;
    public int alpha;
    public int tile; // which tile to use for bg
    public float text_scale;
    public int mode; // used to keep mode when creating dialog
    public int focus;
    /// <summary>
    /// Opening runs from 1 to 0; closing uses -1.
    /// </summary>
    public int opening; // 1 if opening, -1 if closing, 0 if fully open
    public int next_char;
    public int chars;
    public int cur_info;
    public int infos;
    public string[] info;
    public int done; // if the text is already filled
    public string prompt;
    public string input;
    public int input_len;
	public int buttons; // a counter of how many buttons 
    
}
public struct zone_struct {
    public int id;
    public int w;
    public int h;
    public string name;
    public int dark; // 0=daybreak, 1=daytime, 2=sunset, 3=nighttime
    public int bg_tile;
	public int light; // apply strong yellow overlay
	public int safe; // 1=no battle on map
	public int out_zone;
	public int env_source; // sound or music to play in the zone (beach sound in the sea, etc). -1 for no environment
    public int out_x; // destination when exiting the zone
    public int out_y;
	public int slow_bg; // whether to slow down the background (if the same tiles are used for the background and the zone)
	public int map_texture; // which map texture to use when this zone appears in the left html bar
    public int map; // position of zone in html bar
    public string music;
    /// <summary>
    /// Values 0 to 4 select the save behaviour listed; 3 never saves.
    /// </summary>
    public int autosave; // 0=no, 1=newlands save, 2=true save anywhere (beach dock), 3=never, 4=arena
	public int fight_bg;
	public int dont_save; // is it a temp zone that doesn't save
	public int[] item;
	public int dynamic; // first mob will be random, then zone becomes safe afterwards (fade out music?)
	public string message;
	public int end_mob;
	public int level;
	public int safe_x;
	public int safe_y;
	public int death_zone;
	public int zone_drops;
	public int[] zone_drop;
	public int[] zone_drop_chance;
}
} // end namespace db1
