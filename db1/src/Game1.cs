/*
 * Declares the shared state of the game class: mutable fields for the world grid, camera, party,
 * fights, the slot and blackjack casino games, ads, content downloads and 3D drawing. It also
 * declares the integer code constants that give those fields meaning: modes, buttons, sounds,
 * windows, stats, item kinds, targets and fight states. There are no methods, only fields and
 * constants. Instance fields exist once per game object, and constants are shared by all of them.
 * Most codes are plain ints rather than enums, so a number means something only against its own
 * constant group. Groups do reuse numbers: SHOP_WEAPON and NPC_SHOP are both 1.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.IO.IsolatedStorage;
using Android.Content;
using Android;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Preferences;
using Android.Text.Method;
using System.Collections.Concurrent;

namespace db1
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {

#region "Casino"
#region "Slots"
        /// <summary>
        /// Reel count of the slot machine. CASINO_SLOT_HEIGHT is 64, twice TILE_SIZE, so one reel
        /// position spans two tile units.
        /// </summary>
        public const int MAX_CASINO_SLOTS = 3;
        public const int CASINO_SLOT_HEIGHT = 64;
        public int slot_tiles;
        public int[] slot_tile;

        /// <summary>
        /// Per-reel arrays for the slot machine: screen rectangle, spin position and spin speed,
        /// alongside the reel/position tile grid below.
        /// </summary>
        public Rectangle[] casino_slot_rect;
        public float[] casino_slot_spin;
        public float[] casino_slot_speed;
        public int[,] casino_slot_tile; // reel, pos (0, 1, 2)
        /// <summary>
        /// Bet state shared by the slot and blackjack screens: the current bid, its level and the
        /// ceiling it may reach.
        /// </summary>
        public int casino_bid;
        public int casino_bid_level;
        public int casino_bid_max;
        public Color[] casino_col;
        public float spin_slow;
        public int spinning;
        public int casino_win;
        public int[] done_tile;
        public int casino_winning;
        public string casino_win_text;
        public int casino_win_gold;
        public int casino_win_item;
        public int casino_win_num;
        public int casino_win_end;
        public int w_win;

        /// <summary>
        /// Payout tables for the slot reels: chance, multiplier, item and item count, gold and
        /// tile, with reel_slots giving how many entries are in use.
        /// </summary>
        public float[] reel_chance;
        public float[] reel_multiplier;
        public int[,] reel_item;
        public int[,] reel_item_num;
        public int[] reel_gold;
        public int[] reel_tile;
        public int reel_slots;
#endregion

#region "BlackJack"
        /// <summary>
        /// Blackjack cards, the shuffled order kept in deck, and a per-card rotation in deck_rot.
        /// </summary>
        public card_struct[] card;
        public int[] deck; // order of cards
        public float[] deck_rot;

        public card_suit_struct[] card_suit;

        public card_value_struct[] card_value;

        /// <summary>
        /// Screen anchors for the deck and the bet area on the blackjack table.
        /// </summary>
        public int deck_x;
        public int deck_y;
        public int bets_x;
        public int bets_y;

        /// <summary>
        /// Blackjack hands and the round counters for the player and the dealer.
        /// </summary>
        public int card_hands;
        public card_hand_struct[] card_hand;
        public int card_round;
        public int card_dealer_round;

        /// <summary>
        /// Flags and results for the current blackjack round; int fields serve as flags here rather
        /// than bools.
        /// </summary>
        public int blackjack_end;
        public int bj_doubled;
        public int bj_standing;
        public int card_fold;
        public int casino_bid_result;

        /// <summary>
        /// Chips the player holds, the chip kinds, and the chips placed as a bet.
        /// </summary>
        public int[] my_chips;
        public casino_chip_struct[] casino_chip;

        public casino_bet_chip_struct[] casino_bet_chip;


        /// <summary>
        /// Four suits numbered 0 to 3 in alphabetical order of their names, so a suit value can
        /// index a four-entry table such as card_suit.
        /// </summary>
        public const int SUIT_CLUB = 0;
        public const int SUIT_DIAMOND = 1;
        public const int SUIT_HEART = 2;
        public const int SUIT_SPADE = 3;
#endregion
#endregion



        /// <summary>
        /// Size of the current map in cells. grid_height holds one float per cell, beside the int
        /// grids declared further down.
        /// </summary>
        public int grid_w; public int grid_h; public float[,] grid_height;
        /// <summary>
        /// Camera position at the last terrain reload; comparing it with the current position tells
        /// how far the view has moved since then.
        /// </summary>
        public Vector3 last_terrain_reload;
        /// <summary>
        /// Count of visuals in use against the total, with visual_order holding a separate ordering
        /// of them for drawing.
        /// </summary>
        public int visuals_active; public int visuals;
        public cell_struct[,] grid_cell;
        public me_struct me;
        public visual_struct[] visual;
        public draw_order_struct[] visual_order;
        public strip_struct[] grid_strip;
        /// <summary>
        /// Current camera position and the point it moves toward. cam_follow selects whether it
        /// tracks a target.
        /// </summary>
        public Vector3 cam;
        public Vector3 cam_target;
        public int cam_follow;
        /// <summary>
        /// Kinds of visual, with VTYPE_NONE (0) marking an empty or free entry.
        /// </summary>
        public const int VTYPE_NONE = 0;
        public const int VTYPE_NPC = 1;
        public const int VTYPE_MISSILE = 2;
        public const int VTYPE_PLAYER = 3;
        public const int VTYPE_OBJECT = 4;
        /// <summary>
        /// Ground behaviour codes for a visual, with GROUND_NONE as zero.
        /// </summary>
        public const int GROUND_NONE = 0;
        public const int GROUND_END = 1;
        public const int GROUND_FOLLOW = 2;

        /// <summary>
        /// Capacities for objects and visuals; MAX_VISUAL is twice MAX_OBJECTS.
        /// </summary>
        public const int MAX_OBJECTS = 100;
        public const int MAX_VISUAL = 200;

        public int TEST_VERSION = 0; // 0 for live "1" for dev(test)
        /// <summary>
        /// Build flag like TEST_VERSION, with 0 for the default build.
        /// </summary>
        public int PAID_VERSION = 0;

        /// <summary>
        /// Ad position and whether an ad is shown this frame.
        /// </summary>
        public int adx = 0;
        public bool show_ad = false;

        public int TEXTURE_TILES = 32;

        /// <summary>
        /// Number of textures the game works with, the count for the texture array.
        /// </summary>
        public const int textures = 36;

        /// <summary>
        /// Game mode codes. MODE_NONE is 0, and the numbers are not contiguous, so a mode cannot
        /// serve as an array index without gaps.
        /// </summary>
        public const int MODE_NONE = 0;
        public const int MODE_PLAY = 1;
        public const int MODE_INTRO = 2;
        public const int MODE_MAIN = 3;
        public const int MODE_PAUSE = 4;
        public const int MODE_STARTUP = 5;
        public const int MODE_LOAD = 6;
        public const int MODE_GAMEOVER = 7;
        public const int MODE_NEW = 10;
        public const int MODE_FIGHT = 11;
        public const int MODE_CASINO = 13;
        public const int MODE_STORY = 14;


        /// <summary>
        /// BTN_CANCEL is the only negative code and BTN_NONE is zero, so every positive value is a
        /// real button action.
        /// </summary>
        public const int BTN_CANCEL = -1;
        public const int BTN_NONE = 0;
        public const int BTN_OK = 1;
        public const int BTN_INPUT = 2;

        // Title Screen
        public const int BTN_NEW = 3;
        /// <summary>
        /// Buttons on the title screen.
        /// </summary>
        public const int BTN_LOAD = 4;
        public const int BTN_SETTINGS = 5;
        public const int BTN_HELP = 6;

        //other
        public const int BTN_SOUND = 8;
        /// <summary>
        /// General menu, party and inventory buttons, numbered on from the title codes.
        /// </summary>
        public const int BTN_MUSIC = 9;
        public const int BTN_MAIN = 10;
        public const int BTN_PARTY_CLASS = 11;
        public const int BTN_PARTY_NAME = 12;
        public const int BTN_PARTY_MEMBER = 13;
        public const int BTN_PARTY_RENAME = 14;
        public const int BTN_CLASS_HELP = 15;
        public const int BTN_BEGIN = 16;
        public const int BTN_PC_HP = 17;
        public const int BTN_PC_MP = 18;
        public const int BTN_PC_BUFF = 19;
        public const int BTN_PC = 20;
        public const int BTN_INV = 21;
        public const int BTN_EQUIP = 22;
        public const int BTN_SPELL = 23;
        public const int BTN_BUFF = 24;
        public const int BTN_BUFF_REMOVE = 25;
        public const int BTN_INV_USE = 26;
        public const int BTN_INV_EQUIP = 27;
        public const int BTN_REMOVE = 28;
        public const int BTN_DROP = 29;
        public const int BTN_EQUIP_USE = 30;
        public const int BTN_BUY = 31;
        public const int BTN_INV_SELL = 32;
        public const int BTN_FORGET = 33;
        public const int BTN_CAST = 34;
        public const int BTN_CHAR_INV_ITEM = 35;
        public const int BTN_GET_TARGET_CAST = 36;
        public const int BTN_GET_TARGET_USE = 37;
        public const int BTN_INV_PREVIEW = 38;
        public const int BTN_DROP_CONFIRM = 39;
        public const int BTN_CONTROLS = 40;
        public const int BTN_SHOP_BUY = 41;
        public const int BTN_SHOP_SELL = 42;
        public const int BTN_SHOP_HOME = 43;
        public const int BTN_INN_REST = 44;
        public const int BTN_INN_SAVE = 45;
        public const int BTN_INN_PARTY = 46;
        public const int BTN_INN_HOME = 47;
        public const int BTN_SELL_INV = 48;
        public const int BTN_BUY_INV = 49;
        public const int BTN_SELL_ITEM = 50;
        public const int BTN_BUY_ITEM = 51;

        /// <summary>
        /// Quest, save and party-slot buttons.
        /// </summary>
        public const int BTN_QUEST = 52;
        public const int BTN_QUEST_REWARD = 53;
        public const int BTN_SAVE_SLOT = 54;
        public const int BTN_PARTY_SLOT = 55;
        public const int BTN_PARTY_SWAP = 56;
        public const int BTN_PARTY_DELETE = 57;
        public const int BTN_PARTY_FINISH = 58;

        /// <summary>
        /// Fight screen buttons, numbered 59 to 78 without gaps.
        /// </summary>
        public const int BTN_FIGHT_ENEMY = 59;
        public const int BTN_FIGHT_PC = 60;
        public const int BTN_FIGHT_ATTACK = 61;
        public const int BTN_FIGHT_USE = 62;
        public const int BTN_FIGHT_SPELL = 63;
        public const int BTN_FIGHT_BACK = 64;
        public const int BTN_FIGHT_FLEE = 65;
        public const int BTN_FIGHT_SEL = 66;
        public const int BTN_FIGHT_SELPC = 67;
        public const int BTN_FIGHT_CANCEL = 68;
        public const int BTN_FIGHT_LABEL = 69;
        public const int BTN_FIGHT_USE_INV = 70;
        public const int BTN_FIGHT_USE_EQUIP = 71;
        public const int BTN_FIGHT_SPELL_CAST = 72;
        public const int BTN_FIGHT_GET_TARGET = 73;
        public const int BTN_FIGHT_PAUSE = 74;
        public const int BTN_FIGHT_RESUME = 75;
        public const int BTN_FIGHT_BAR = 76;
        public const int BTN_FIGHT_BUFF = 77;
        public const int BTN_LOAD_SLOT = 78;

        /// <summary>
        /// Later buttons, numbered with gaps between some values.
        /// </summary>
        public const int BTN_SAVE_STATE = 80;
        public const int BTN_FIGHT_AUTO = 81;
        public const int BTN_SORT = 83;
        public const int BTN_NEXT_INV = 84;
        public const int BTN_FAST = 88;
        public const int BTN_CAST_4 = 89;
        public const int BTN_INV_CUR = 93;
        public const int BTN_FIGHT_DEFEND = 94;
        public const int BTN_UI_EXIT = 95;
        /// <summary>
        /// Casino buttons, one for each casino action from entering to doubling down.
        /// </summary>
        public const int BTN_CASINO = 96;
        public const int BTN_CASINO_EXIT = 97;
        public const int BTN_CASINO_SPIN = 98;
        public const int BTN_CASINO_BID = 99;
        public const int BTN_CASINO_DEAL = 100;
        public const int BTN_CASINO_HOLD = 101;
        public const int BTN_CASINO_CARDS_START = 102;
        public const int BTN_CASINO_STAND = 103;
        public const int BTN_CASINO_SURRENDER = 104;
        public const int BTN_CASINO_DOUBLE_DOWN = 105;
        public const int BTN_MAP = 106;
        public const int BTN_LINK_ITEM = 112;
        public const int BTN_ARENA_BEGIN = 113;
        public const int BTN_ARENA_END = 114;
        public const int BTN_ARENA_REWARD = 115;
        public const int BTN_BATTLES = 116;
        public const int BTN_START_TEST = 117;
        public const int BTN_WIN_REWARD = 118;
        public const int BTN_AUTOREFRESH = 119;
        public const int BTN_SPELL_SWAP = 120;
        public const int BTN_SHOWDMG = 122;
        public const int BTN_AUTOSAVE = 123;
        public const int BTN_NEWS = 125;
        public const int BTN_STOP_FIGHT = 126;

        /// <summary>
        /// Marketplace, preview and item-combining buttons.
        /// </summary>
        public const int BTN_OUT_MARKETPLACE = 134;
        public const int BTN_TEMP = 135;
        public const int BTN_ITEM_PREVIEW = 136;
        public const int BTN_COMBINE_ITEM = 137;
        public const int BTN_COMBINE = 138;
        public const int BTN_COMBINE_CHOOSE = 139;

        public const int BTN_3D = 140;

        /// <summary>
        /// Buttons for interstitial ads and the finish of one.
        /// </summary>
        public const int BTN_AD_INT = 141;
        public const int BTN_AD_INT_CUSTOM = 142;
        public const int BTN_AD_INT_DONE = 143;


        /// <summary>
        /// Fade code for no fade, zero like the other NONE codes.
        /// </summary>
        public int FADE_NONE = 0;

        /// <summary>
        /// Sound codes starting at 1. An array indexed directly by them needs at least 38 entries
        /// to reach SND_CHIP (37).
        /// </summary>
        public const int SND_BLOCK = 1;
        public const int SND_BREAK = 2;
        public const int SND_CAST = 3;
        public const int SND_CHANGE = 4;
        public const int SND_CLOSE = 5;
        public const int SND_COINS = 6;
        public const int SND_CRIT = 7;
        public const int SND_ENCOUNTER = 8;
        public const int SND_EQUIP = 9;
        public const int SND_FANFARE = 10;
        public const int SND_FLEE = 11;
        public const int SND_FOUND = 12;
        public const int SND_LOCKED = 13;
        public const int SND_ME_ATTACK = 14;
        public const int SND_ME_HIT = 15;
        public const int SND_MISS = 16;
        public const int SND_MOB_ATTACK = 17;
        public const int SND_MOB_HIT = 18;
        public const int SND_OPEN = 19;
        public const int SND_SILENCE = 20;
        public const int SND_STAIRS_DOWN = 21;
        public const int SND_STAIRS_UP = 22;
        public const int SND_TEXT = 23;
        public const int SND_UNLOCK = 24;
        /// <summary>
        /// Three casino win sounds and a spin sound, then cannon, deal and chip sounds.
        /// </summary>
        public const int SND_CASINO_WIN_1 = 25;
        public const int SND_CASINO_WIN_2 = 26;
        public const int SND_CASINO_WIN_3 = 27;
        public const int SND_CASINO_SPIN = 28;
        public const int SND_CANNON_FIRE = 29;
        public const int SND_CANNON_FLY = 30;
        public const int SND_EVEN = 31;
        public const int SND_DULL = 32;
        public const int SND_DEAL1 = 33;
        public const int SND_DEAL2 = 34;
        public const int SND_DEAL3 = 35;
        public const int SND_DEAL4 = 36;
        public const int SND_CHIP = 37;

        /// <summary>
        /// Per-cell int layers of the map, all indexed like grid: pass flags (PASS_*), tile, top
        /// layer, environment and light.
        /// </summary>
        public int[,] grid;
        public int[,] grid_pass;
        public int[,] grid_tile;
        public int[,] grid_top;
        public int[,] grid_env;
        public int[,] grid_light;

        public int[,] tower_place;


        /// <summary>
        /// Length of the intro in the same units as the mode frame counters.
        /// </summary>
        public const int dur_intro = 150;
        public int return_mode;
        /// <summary>
        /// Mode and pause timing: frame counters, fades, and the mode to return to after a pause.
        /// </summary>
        public int hold;
        public int mode_frame;
        public int mode_fade;
        public int frame;
        public int ani_frame;
        public int paused_hold_mode;
        public int paused_hold;
        public int paused_fade;
        public int paused_mode;
        /// <summary>
        /// Last tap or click and where it happened.
        /// </summary>
        public int click;
        public int click_x;
        public int click_y;
        /// <summary>
        /// Sound and music switches, stored as ints.
        /// </summary>
        public int sound_off;
        public int music_off;
        public int[] number_tile;
        /// <summary>
        /// Time each sound was last played, usable to keep one sound from stacking when it fires
        /// again at once.
        /// </summary>
        public int[] last_sound;

        /// <summary>
        /// Handle from an asynchronous keyboard request, kept so its result can be collected when
        /// the request completes.
        /// </summary>
        IAsyncResult kbResult;

        /// <summary>
        /// Seconds of boost granted for watching an interstitial ad.
        /// </summary>
        public const int AD_INT_BOOST_SECONDS = 60;
        private int boost_ad_watched = 0;
        private bool ad_info = false;


        /// <summary>
        /// XNA graphics device manager and the sprite batch that draws 2D sprites.
        /// </summary>
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        private RenderTarget2D _renderTarget;

        /// <summary>
        /// Virtual screen size and offset, in floats, for scaling the fixed layout to the device.
        /// </summary>
        float vscreen_w;
        float vscreen_h;
        float vscreen_x;
        float vscreen_y;
        /// <summary>
        /// Sound effects indexed by the SND_* codes. Music is kept as a SoundEffectInstance, which
        /// can loop, pause and stop, unlike a one-shot SoundEffect.Play.
        /// </summary>
        SoundEffect[] snd;
        SoundEffect music;
        SoundEffectInstance music_loop;

        public Texture2D[] texture;

        /// <summary>
        /// Per-application isolated storage store and a stream into it, used for reading and
        /// writing files.
        /// </summary>
        public IsolatedStorageFile file;
        public IsolatedStorageFileStream fstream;

        SpriteFont font;


        /// <summary>
        /// TILE_SIZE_CENTER is half of TILE_SIZE, the offset from a tile's corner to its middle.
        /// </summary>
        public const int TILE_SIZE = 32; //DB1
        public const int TILE_SIZE_CENTER = 16; //DB1


        /// <summary>
        /// Visible tiles across and down: 25 × 32 = 800 by 15 × 32 = 480 in TILE_SIZE units.
        /// </summary>
        public const int TILES_X = 25; //DB1
        public const int TILES_Y = 15; //DB1

        /// <summary>
        /// Window modes: none, information or menu.
        /// </summary>
        public const int WM_NONE = 0;
        public const int WM_INFO = 1;
        public const int WM_MENU = 2;

        /// <summary>
        /// Window types, numbered 0 to 23 with 16 and 21 not used.
        /// </summary>
        public const int WT_NONE = 0;
        public const int WT_NAME = 1;
        public const int WT_LOAD = 2;
        public const int WT_SETTINGS = 3;
        public const int WT_HELP = 4;
        public const int WT_PAUSE = 5;
        public const int WT_MAIN = 6;
        public const int WT_RENAME = 7;
        public const int WT_CLASS_HELP = 8;
        public const int WT_SHOW = 9;
        public const int WT_NEW_INFO = 10;
        public const int WT_PC = 11;
        public const int WT_NPC = 12;
        public const int WT_STORY = 13;
        public const int WT_MANAGE_CHAR = 14;
        public const int WT_RESTORE = 15;
        public const int WT_MAP = 17;
        public const int WT_CONFIRM = 18;
        public const int WT_ONLINE_ASK = 19;
        public const int WT_NEWS = 20;
        public const int WT_ONLINE_PLAYER = 22;
        public const int WT_SD = 23;
        // The view in 32-pixel window units: VIEW_W / 32 and VIEW_H / 32.
        public const int MENU_W = 25;
        public const int MENU_H = 15;

        /// <summary>
        /// Which panel the UI shows: none, a character, a fight or the inventory.
        /// </summary>
        public const int UI_NONE = 0;
        public const int UI_CHAR = 1;
        public const int UI_FIGHT = 2;
        public const int UI_INV = 3;

        /// <summary>
        /// Anchor positions: 0 is centre, then 1 to 8 read the compass row by row, top-left, top,
        /// top-right, left, right, bottom-left, bottom, bottom-right.
        /// </summary>
        public const int ALIGN_C = 0;
        public const int ALIGN_UL = 1;
        public const int ALIGN_U = 2;
        public const int ALIGN_UR = 3;
        public const int ALIGN_L = 4;
        public const int ALIGN_R = 5;
        public const int ALIGN_BL = 6;
        public const int ALIGN_B = 7;
        public const int ALIGN_BR = 8;

        /// <summary>
        /// Facings run 0 to 3 clockwise from left. Adding 2 and taking the remainder by 4 gives the
        /// opposite direction, for example FACE_UP (1) gives FACE_DOWN (3).
        /// </summary>
        public const int FACE_LEFT = 0;
        public const int FACE_UP = 1;
        public const int FACE_RIGHT = 2;
        public const int FACE_DOWN = 3;

        /// <summary>
        /// Character classes numbered 0 to 6. MAX_CLS (7) is one past the last, so valid classes
        /// satisfy 0 &lt;= c &lt; MAX_CLS. The Classes enum values 1, 4 and 5 match CLS_TEMPLAR,
        /// CLS_CLERIC and CLS_SORCERER.
        /// </summary>
        public const int CLS_WARRIOR = 0;
        public const int CLS_TEMPLAR = 1;
        public const int CLS_THIEF = 2;
        public const int CLS_JUGG = 3;
        public const int CLS_CLERIC = 4;
        public const int CLS_SORCERER = 5;
        public const int CLS_ARCHER = 6;
        public const int MAX_CLS = 7;

        /// <summary>
        /// Equipment slots 0 to 5; MAX_EQUIP (6) is the count and the exclusive upper bound.
        /// </summary>
        public const int EQP_PRIMARY = 0;
        public const int EQP_SECONDARY = 1;
        public const int EQP_BODY = 2;
        public const int EQP_HEAD = 3;
        public const int EQP_RING = 4;
        public const int EQP_ACC = 5;
        public const int MAX_EQUIP = 6;

        /// <summary>
        /// Effect use codes: the negative values are special modes and EFF_ONCE is the only
        /// positive one, so the sign alone separates them.
        /// </summary>
        public const int EFF_PROC = -3;
        public const int EFF_LEARN = -2;
        public const int EFF_UNLIMITED = -1;
        public const int EFF_ONCE = 1;
        public const int EFF_CHANCE = -4;

        /// <summary>
        /// Cooldown kinds for healing and mana, the codes for potion_cooldown.
        /// </summary>
        public const int CD_HEAL = 1;
        public const int CD_MANA = 2;

        /// <summary>
        /// Stat indices 0 to 11; MAX_STATS (12) is the count, so a stat array of that length covers
        /// every STAT_* code.
        /// </summary>
        public const int STAT_DMG = 0;
        public const int STAT_DEF = 1;
        public const int STAT_STR = 2;
        public const int STAT_SPD = 3;
        public const int STAT_VIT = 4;
        public const int STAT_FOC = 5;
        public const int STAT_SPI = 6;
        public const int STAT_LV = 7;
        public const int STAT_EXP = 8;
        public const int STAT_HP = 9;
        public const int STAT_MP = 10;
        public const int STAT_DMG2 = 11;
        public const int MAX_STATS = 12;

        /// <summary>
        /// Level-value indices 0 to 8; MAX_LVALS (9) is the count.
        /// </summary>
        public const int LVAL_DMG1 = 0;
        public const int LVAL_DMG2 = 1;
        public const int LVAL_DMG = 2;
        public const int LVAL_DPH = 3;
        public const int LVAL_EHITS = 4;
        public const int LVAL_DPT = 5;
        public const int LVAL_HPT = 6;
        public const int LVAL_MPT = 7;
        public const int LVAL_DEF = 8;
        public const int MAX_LVALS = 9;

        /// <summary>
        /// Weapon kinds: 0 to 3 describe hand use, 4 to 10 are tied to a class.
        /// </summary>
        public const int WPN_1HMELEE = 0;
        public const int WPN_1HCASTER = 1;
        public const int WPN_1HALL = 2;
        public const int WPN_2H = 3;
        public const int WPN_WAR = 4;
        public const int WPN_CLR = 5;
        public const int WPN_THF = 6;
        public const int WPN_SRC = 7;
        public const int WPN_JUGG = 8;
        public const int WPN_TEM = 9;
        public const int WPN_ARCH = 10;

        /// <summary>
        /// Armour kinds, with separate numbering from the weapon kinds.
        /// </summary>
        public const int ARM_WAR = 0;
        public const int ARM_MELEE = 1;
        public const int ARM_CASTER = 2;
        public const int ARM_THF = 3;
        public const int ARM_JUGG = 4;
        public const int ARM_SRC = 5;
        public const int ARM_CLR = 6;
        public const int ARM_TEM = 7;
        public const int ARM_ARCH = 8;

        /// <summary>
        /// Rarity tiers 0 to 6. R_ANY (-1) lies outside that range, so it can mean any rarity
        /// without clashing with a real tier.
        /// </summary>
        public const int R_COMMON = 0;
        public const int R_UNCOMMON = 1;
        public const int R_RARE = 2;
        public const int R_EVOLVE = 3;
        public const int R_CASINO = 4;
        public const int R_CASINO_JACKPOT = 5;
        public const int R_VRARE = 6;
        public const int R_ANY = -1;

        /// <summary>
        /// Target codes: negative values point at a party member or the user, positive ones at a
        /// mob, all mobs or the whole party.
        /// </summary>
        public const int TARGET_PC = -2;
        public const int TARGET_SELF = -1;
        public const int TARGET_MOB = 1;
        public const int TARGET_MOBS = 2;
        public const int TARGET_PARTY = 3;

        /// <summary>
        /// When something may be used: any time, in battle or in safety.
        /// </summary>
        public const int WHEN_ANY = 0;
        public const int WHEN_BATTLE = 1;
        public const int WHEN_SAFE = 2;

        /// <summary>
        /// Particle shapes 0 to 5. PART_COL_MIX (9999) sits far outside that range, so it cannot be
        /// mistaken for a shape.
        /// </summary>
        public const int PART_EXPLODE = 0;
        public const int PART_RISE = 1;
        public const int PART_SLASH = 2;
        public const int PART_SPEW = 3;
        public const int PART_ARROW = 4;
        public const int PART_COMET = 5;
        public const int PART_COL_MIX = 9999;

        /// <summary>
        /// Spell or effect categories, numbered with gaps at 4 and 6.
        /// </summary>
        public const int MC_NONE = 0;
        public const int MC_DD = 1;
        public const int MC_HEAL = 2;
        public const int MC_HOT = 3;
        public const int MC_DRAIN = 5;
        public const int MC_DS = 7;
        public const int MC_DEF = 8;
        public const int MC_REGEN = 9;
        public const int MC_DOT = 10;
        public const int MC_STR = 11;
        public const int MC_SPD = 12;
        public const int MC_MANA = 13;
        public const int MC_FOC = 14;
        public const int MC_SLEEP = 15;
        public const int MC_DDC = 16;

        /// <summary>
        /// Shop kinds starting at 1.
        /// </summary>
        public const int SHOP_WEAPON = 1;
        public const int SHOP_ARMOR = 2;
        public const int SHOP_ITEM = 3;
        public const int SHOP_TOME = 4;
        public const int SHOP_CREED = 5;
        public const int SHOP_WRIT = 6;
        public const int SHOP_MAGIC = 7;
        public const int SHOP_GEAR = 8;

        /// <summary>
        /// Stacking groups for buffs, starting at 1.
        /// </summary>
        public const int STACK_REGEN = 1;
        public const int STACK_MREGEN = 2;
        public const int STACK_DS = 3;
        public const int STACK_DEF = 4;
        public const int STACK_HOT = 5;
        public const int STACK_MANA = 6;
        public const int STACK_STR = 7;
        public const int STACK_SPD = 8;
        public const int STACK_FOC = 9;
        public const int STACK_BP = 10;

        /// <summary>
        /// Mob pool size, enemies in one fight, buff slots and party size.
        /// </summary>
        public const int MAX_MOBS = 300;
        public const int MAX_ENEMY = 8;
        public const int MAX_BUFFS = 8;
        public const int members = 4;


#region block struct

        /// <summary>
        /// Main content tables as struct arrays, with single-value fields for the party, zone,
        /// camera and the other one-off records.
        /// </summary>
        public tile_struct[] tile;
        public block_struct[] block;
        public button_struct[] button;
        public disp_struct[] disp;
        public window_struct[] window;
        public party_struct party;


        public pc_struct[] pc;

        public cls_struct[] cls;
        /// <summary>
        /// The classes the spell books belong to, numbered as load_misc numbers the classes.
        /// </summary>
        public enum Classes { CLASS_PALADIN = 1, CLASS_PRIEST = 4, CLASS_CASTER = 5 }
        /// <summary>
        /// zone holds one zone_struct and zoneinfo an array of them; MAX_ZONES (150) is the zone
        /// limit.
        /// </summary>
        public zone_struct zone;
        public zone_struct[] zoneinfo;
        public camera_struct camera;
        public item_struct[] item;
        public stat_info_struct[] stat_info;
        public effect_struct[] effect;

        public enemy_struct[] enemy;
        public mob_struct[] mob;
        public mobgroup_struct[] mobgroup;
        public quest_struct[] quest;
        public gen_struct gen;
        public dblock_struct[] dblock;
        public fight_res_struct fight_res;
        public show_msg_struct[] show_msg;
        public fight_msg_struct[] fight_msg;
        public npc_struct[] npc;
        public fight_pc_struct[] fpc;
        public trigger_struct trigger;
        public recipe_struct[] recipe;
        #endregion
        /// <summary>
        /// Special-event codes. SPEC_LVUP (20) is listed after SPEC_PRE (21), but every value is
        /// distinct. SPEC_ITEM and SPEC_SHIELD start at 1000, well above the rest.
        /// </summary>
        public const int SPEC_FLEE = 1;
        public const int SPEC_LEVELUP = 2;
        public const int SPEC_USECHANCE = 3;
        public const int SPEC_BUFF = 4;
        public const int SPEC_DEATH = 5;
        public const int SPEC_WIN = 6;
        public const int SPEC_AFTER = 7;
        public const int SPEC_DONEWIN = 8;
        public const int SPEC_EXP = 9;
        public const int SPEC_GOLD = 10;
        public const int SPEC_EHIT = 11;
        public const int SPEC_CPROC = 12;
        public const int SPEC_PROC = 13;
        public const int SPEC_PROTECT = 14;
        public const int SPEC_REZ = 15;
        public const int SPEC_RES = 16;
        public const int SPEC_MISC = 17;
        public const int SPEC_DS = 18;
        public const int SPEC_LOOT = 19;
        public const int SPEC_PRE = 21;
        public const int SPEC_LVUP = 20;
        public const int SPEC_ITEM = 1000;
        public const int SPEC_SHIELD = 1001;

        /// <summary>
        /// Limits for shown messages and for fight messages.
        /// </summary>
        public const int SHOW_MSG = 100;

        public const int MAX_FIGHT_MSG = 750;


        /// <summary>
        /// Where an item action comes from: inventory, equipment, spells, buffs, sell or buy lists,
        /// a fight or a preview.
        /// </summary>
        public const int SOURCE_INV = 1;
        public const int SOURCE_EQUIP = 2;
        public const int SOURCE_SPELLS = 3;
        public const int SOURCE_BUFFS = 4;
        public const int SOURCE_SELL = 5;
        public const int SOURCE_BUY = 6;
        public const int SOURCE_FIGHT = 7;
        public const int SOURCE_PREVIEW = 8;

        /// <summary>
        /// Kinds of map NPC, from a person to a step trigger.
        /// </summary>
        public const int NPC_NPC = 1;
        public const int NPC_DOOR = 2;
        public const int NPC_CHEST = 3;
        public const int NPC_BREAKABLE = 4;
        public const int NPC_STEP = 5;


        /// <summary>
        /// NPC roles. These reuse 1 to 6, so a value must be read against the right group; NPC_NPC
        /// and NPC_SHOP are both 1.
        /// </summary>
        public const int NPC_SHOP = 1;
        public const int NPC_INN = 2;
        public const int NPC_CASINO = 3;
        public const int NPC_ARENA = 4;
        public const int NPC_BATTLES = 5;
        public const int NPC_FORGE = 6;

        /// <summary>
        /// NPC states: 0 at start, with negative values for used and switched off.
        /// </summary>
        public const int NPC_STATE_START = 0;
        public const int NPC_STATE_USED = -1;
        public const int NPC_STATE_OFF = -2;

        /// <summary>
        /// Male and female body and head variant counts.
        /// </summary>
        public const int NPC_BODIES_M = 15;
        public const int NPC_HEADS_M = 9;
        public const int NPC_BODIES_F = 12;
        public const int NPC_HEADS_F = 6;
        /// <summary>
        /// Fixed starting numbers in ascending order. TS_PARTICLE plus PARTICLES gives 1698, which
        /// stays below TS_ITEMS (1750).
        /// </summary>
        public const int TS_PARTICLE = 1690;
        public const int PARTICLES = 8;
        public const int TS_SPELLS = 1350;
        public const int TS_ITEMS = 1750;
        public const int TS_ENEMY = 2091;
        public const int TS_NPC_HEAD_M = 300;
        public const int TS_NPC_BODY_M = 500;
        public const int TS_NPC_HEAD_F = 700;
        public const int TS_NPC_BODY_F = 900;
        /// <summary>
        /// Control scheme chosen: CONTROLS_CLICK is 0, CONTROLS_BUTTONS is 1.
        /// </summary>
        public int controls;
        public const int CONTROLS_BUTTONS = 1;
        public const int CONTROLS_CLICK = 0;

        /// <summary>
        /// NPC and shop currently in use.
        /// </summary>
        public int busy_npc; public int busy_shop;



        /// <summary>
        /// Map environment types, with ENV_NONE as 0.
        /// </summary>
        public const int ENV_NONE = 0;
        public const int ENV_SNOW = 1;
        public const int ENV_FIRE = 2;
        public const int ENV_HALL = 3;
        public const int ENV_OBSIDIA = 4;

        /// <summary>
        /// Fight states: 0 to 2 for waiting, action and selection, then 10 to 28 for the steps of a
        /// round and the end of a fight.
        /// </summary>
        public const int FIGHT_WAIT = 0;
        public const int FIGHT_ACTION = 1;
        public const int FIGHT_SEL = 2;
        public const int FIGHT_ATTACK = 10;
        public const int FIGHT_USE = 11;
        public const int FIGHT_CAST = 12;
        public const int FIGHT_INTRO = 13;
        public const int FIGHT_ROUND = 14;
        public const int FIGHT_RESULTS = 15;
        public const int FIGHT_PAUSE = 16;
        public const int FIGHT_FLED = 17;
        public const int FIGHT_WIN = 18;
        public const int FIGHT_DEATH = 19;
        public const int FIGHT_END = 20;
        public const int FIGHT_EXIT = 21;
        public const int FIGHT_NEXT = 22;
        public const int FIGHT_NEWROUND = 23;
        public const int FIGHT_SELPC = 24;
        public const int FIGHT_CLSPROC = 25;
        public const int FIGHT_PROC = 26;
        public const int FIGHT_FLEE = 27;
        public const int FIGHT_DEFEND = 28;

        /// <summary>
        /// Which casino game is open (CASINO_*) and the hold state within it.
        /// </summary>
        public int casino_game;
        public int casino_hold;

        public const int CASINO_SLOT = 0;
        public const int CASINO_BLACKJACK = 1;
        public const int CASINO_POKER = 2;

        public int ELEM_NONE = 0;

        /// <summary>
        /// Names for each element, with ELEM_NONE as 0.
        /// </summary>
        public string[] elem_name;

        /// <summary>
        /// Keyboard text being edited, whether the keyboard is open and of which KBD_* type, and
        /// extra values kept for the reply.
        /// </summary>
        string keyboard_text;

        public int keyboard_open = 0;
        public int keyboard_type = 0;

        public int keyboard_val;
        public int keyboard_val2;
        public string keyboard_sval;

        /// <summary>
        /// Keyboard request kinds, with KBD_NONE as 0.
        /// </summary>
        public const int KBD_NONE = 0;
        public const int KBD_CHAT = 1;
        public const int KBD_LOGIN = 2;
        public const int KBD_PASSWORD = 3;



        public int cycle_ads;
        /// <summary>
        /// Online and content-download state.
        /// </summary>
        public int no_online;
        public int getting_content = 0;
        public int content_updated = 0;
        /// <summary>
        /// Download progress: counters per kind of content, the file list, and per-file done flags
        /// and percentages.
        /// </summary>
        public int sf_tile = 0;
        public int sf_item = 0;
        public int sf_mob = 0;
        public int sf_files = 0;
        public string[] sf_list;
        public int[] sf_done;
        public float[] sf_pct;
        public int sf_bytes;
        /// <summary>
        /// Content version numbers: current, required and loaded.
        /// </summary>
        public int sf_version = 0;
        public int req_sf_version;
        public int loaded_sf_ver;
        /// <summary>
        /// Combination slots and their count, beside the recipe count.
        /// </summary>
        public int[] combine; public int combines;
        public int recipes;

        /// <summary>
        /// Cutscene progress, its end step, the active cutscene and a one-off story flag.
        /// </summary>
        public int cutscene_step; public int cutscene_end; public int cutscene; public int bazul_dead;

        public int ad_requested;

        /// <summary>
        /// Ad testing and refresh counters.
        /// </summary>
        public int cur_test_ad; public int test_cats; public int no_ad; public int ad_refresh_new; public int test_ads;
        public int draw_happened;
        public int emulator;
        public int ok_autosave;
        public int instance_timer;
        public int reply_button;
        /// <summary>
        /// Item groups 9 to 12 for dynamic content.
        /// </summary>
        public const int DYNAMIC_ITEM_COMMON = 9;
        public const int DYNAMIC_ITEM_RARE = 10;
        public const int DYNAMIC_ITEM_VRARE = 11;
        public const int DYNAMIC_ITEM_OTHER = 12;
        public const int MAX_ZONES = 150;
        /// <summary>
        /// Dynamic NPC numbers start at 2450; with 50 of them they run 2450 to 2499.
        /// </summary>
        public const int DYNAMIC_NPC = 2450;
        public const int DYNAMIC_NPCS = 50;
        /// <summary>
        /// Dynamic mob groups start at 140; 140 plus 11 gives 151, within MAX_MOBGROUPS (200).
        /// </summary>
        public const int DYNAMIC_MOB_GROUP = 140;
        public const int DYNAMIC_MOB_GROUPS = 11;
        public int dynamic_content = 0;
        public int dynamic_mobs = 0;
        /// <summary>
        /// 3D switch and memory limits.
        /// </summary>
        public int use_3d; 
        public int mem_limit;
        public int low_mem;
        public int pc_dmg_turn = 0;
        /// <summary>
        /// Highest damage in a fight with the class and level that dealt it.
        /// </summary>
        public int fight_highest_damage;
        public int fight_highest_class;
        public int fight_highest_level;
        /// <summary>
        /// Robber encounter state: fight flag, active flag and remaining duration.
        /// </summary>
        public int robber_fight;
        public int robber_active;
        public int robber_dur;
        /// <summary>
        /// In-game clock, the dim level derived from it and a night flag.
        /// </summary>
        public int clock;
        public float clock_dim;
        public int night;
        public int stat_limit;
        public int save_timer;
        public int show_dmg;
        public int enemy_damage;
        public int autorefresh;
        public int focused;
        public int last_caster;
        public int wr_gold;
        public int wr_exp;
        public int arena_fee_item;
        public int arena_fee_num;
        /// <summary>
        /// Fixed mob group number for the arena, below the dynamic range starting at 140.
        /// </summary>
        public const int ARENA_GROUP = 84;
        /// <summary>
        /// Gold at casino entry and exit, whose difference is the net result of a visit.
        /// </summary>
        public int casino_start_gold;
        public int casino_end_gold;
        public int casino_save_wait;
        public int fast_online;
        public int players_online;
        public int players_close;
        public string[] slot_text;
        /// <summary>
        /// Flight state: destination cell, height and speed.
        /// </summary>
        public int flying;
        public int flying_to_x; public int flying_to_y; public int flying_height; public float flying_speed;
        /// <summary>
        /// Save slot being written and save progress flags.
        /// </summary>
        public int saving_slot;
        public int saving;
        public int fast_battle;
        public int restoring;
        public int backup_save;
        public int inv_page;
        public int updated;
        public int version;
        public const int INSTANCE = 16;

        public int start_y;
        public int admin;
        public int new_game;
        public int npc_finish;
        public int hold_fight;
        public int chat_start;
        /// <summary>
        /// Number of save slots.
        /// </summary>
        public const int MAX_SAVES = 3;
        /// <summary>
        /// Potion cooldowns, indexed by the CD_* codes.
        /// </summary>
        public int[] potion_cooldown;
        public int hold_rest;
        public string tip_text;
        /// <summary>
        /// Chance constant for meeting enemies.
        /// </summary>
        public const int ENEMY_CHANCE = 5;
        public int hold_zone;
        public int hold_zone_x; public int hold_zone_y; public int hold_zone_dir;
        public int npcs;
        public int zone_npcs;
        public int[] zone_npc;
        /// <summary>
        /// Torch light strength and how long it lasts.
        /// </summary>
        public float torch_power;
        public int torch_dur;
        public int frot;
        public int[] win_ref;
        /// <summary>
        /// Spells per character.
        /// </summary>
        public const int MAX_SPELLS = 8;
        public int[,] button_ref;
        public int ui_type;
        public int ui_val;
        public int do_round;
        public int steps_per_round;

        /// <summary>
        /// Level cap; the per-level tables below are indexed by level.
        /// </summary>
        public const int levels = 400;
        public float[] gold_per_lv;
        public int[,,] level_up;
        public float[,,] level_value;
        public float[] mobs_per_lv;
        public float[] mobs_per_fight;
        public float[] rounds_per_fight;
        public float[] pc_life_attacks;
        public string[] equip_name;

        /// <summary>
        /// Drop count per loot, mob group limit and mobs per pool.
        /// </summary>
        public const int DROPS = 10;
        public const int MAX_MOBGROUPS = 200;
        public const int MAX_MOB_POOL = 10;
        public int deepest_mobs;
        public int arena_fight;
        public int arena_round;
        /// <summary>
        /// Quest limit and item count per quest.
        /// </summary>
        public const int MAX_QUESTS = 1000;
        public const int QUEST_ITEMS = 10;

        /// <summary>
        /// Rest lengths: short is 0, long is 1.
        /// </summary>
        public const int REST_SHORT = 0;
        public const int REST_LONG = 1;
        public int table_limit;
        public int save_countdown; public int arena_lv; public int arena_rounds;
        public int fight_count;
        public int loot_dropped;
        public int fight_over;
        /// <summary>
        /// Window opening time in frames and the avatar scale, so a 32 tile unit avatar draws at
        /// 40.
        /// </summary>
        public const int WIN_OPEN_DUR = 6;
        public const float AVATAR_SCALE = 1.25f;

        public int[] bounce_last;
        /// <summary>
        /// Fight progress: pause flag, round, turn, current actor and the message queue.
        /// </summary>
        public int fight_pause; public int fround; public int pc_turn;
        public int fight_who_cur;
        public int fight_x; public int fight_y;
        public int fight_last_msg;
        public int fight_mode; public int fight_dim; public int fight_start;
        public int fight_sel;
        public int fight_rounds;
        public int fight_show_actions; public int[] fight_action; public int[] fight_choice;
        public int[] fight_target;
        public int fight_end; public int fight_cur_msg; public int fight_show_msg;
        public int fight_msg_start; public int fight_dim_r; public int fight_dim_g; public int fight_dim_b; public int fight_dim_a; public int fight_dim_start;
        public int fight_msg_end;
        public int fight_fled;
        public int fight_msg_need;
        public int fight_msg_wait;
        /// <summary>
        /// Encounter flags: ambush, boss, row layout and melee.
        /// </summary>
        public int fight_ambush;
        public int fight_boss;
        public int fight_rows; public int fight_nextrow;
        public int fight_ended;
        public int fight_melee;
        public int mob_area;
        public int total_rounds;
        public int[] fight_mob;
        public int last_save;
        public int fight_scene;
        public int fight_dur; public int fight_holding; public int rewards_given; public int last_who;
        public int safe_steps;
        public int ITEM_ANY;
        /// <summary>
        /// Bit flags for passable sides: left 1, up 2, right 4, down 8, and PASS_ALL is 15, all
        /// four ORed. A cell open to the left and down holds 1 | 8 = 9, and cell &amp; PASS_LEFT
        /// tests one side.
        /// </summary>
        public const int PASS_NONE = 0;
        public const int PASS_LEFT = 1;
        public const int PASS_UP = 2;
        public const int PASS_RIGHT = 4;
        public const int PASS_DOWN = 8;
        public const int PASS_ALL = 15;

        /// <summary>
        /// Greatest zone width and height.
        /// </summary>
        public const int MAX_ZW = 1000;
        public const int MAX_ZH = 1000;

        /// <summary>
        /// Block limits and block dimensions.
        /// </summary>
        public const int MAX_BLOCKS = 100;

        public const int IBLOCK_SIZE = 20;
        public const int MAX_BW = 20;
        public const int MAX_BH = 20;

        /// <summary>
        /// Mob buff timing codes: 0 for innate, negative values for triggered ones, with gaps from
        /// -2 to -4.
        /// </summary>
        public const int MOB_BUFF_INNATE = 0;
        public const int MOB_BUFF_DAMAGED = -1;
        public const int MOB_BUFF_ROUND = -5;
        public const int MOB_BUFF_KEEP = -6;
        public const int MOB_BUFF_HURT = -7;

        /// <summary>
        /// Ad rotation: restart flag, duration, current ad, count and ad list.
        /// </summary>
        public int restart_ads;
        public int ad_dur;
        public int cur_ad;
        public int ads;
        public ad_struct[] ad;
        public int robber;
        /// <summary>
        /// News, session and update flags.
        /// </summary>
        public int new_news;
        public int session;
        public int force_update;
        public int updating;
        public int loading;
        /// <summary>
        /// Manifest download state: the current file, its percentage, build and time stamps, and
        /// the file lists with sizes and times.
        /// </summary>
        public int manifest_cur;
        public float manifest_cur_pct;
        public int manifest_build;
        public int my_manifest_time;
        public int byte_time;
        public int last_byte;
        public string[] manifest_list;
        public int[] manifest_size;
        public int[] manifest_time;
        /// <summary>
        /// Text packs and their unpacked forms, paired by index.
        /// </summary>
        public int text_packs;
        public string[] text_pack;
        public string[] text_unpack;
        public int utimer_damage;
        /// <summary>
        /// Version parts and the number combined from them.
        /// </summary>
        public int ver_major;
        public int ver_minor;
        public float ver_number;
        public int need_update;
        public int cur_news_id;
        public int last_news_id;
        public int sub_zone;
        public int next_floor;

        /// <summary>
        /// Render targets for chat and for a general target.
        /// </summary>
        public RenderTarget2D renderChat;
        public RenderTarget2D renderTarget;
        /// <summary>
        /// BasicEffect draws with the world, view and projection matrices given in these three
        /// fields.
        /// </summary>
        public BasicEffect effect_3d;
        public Matrix world_3d;
        public Matrix view_3d;
        public Matrix projection_3d;
        /// <summary>
        /// VertexPositionNormalTexture gives each vertex a position, normal and texture coordinate;
        /// the normal is what BasicEffect uses when lighting is on.
        /// </summary>
        public VertexPositionNormalTexture[] vertices;
        /// <summary>
        /// 16-bit indices into vertices. primitiveType sets how they group, for example three
        /// indices per triangle for a triangle list.
        /// </summary>
        public short[] primitiveIndices;
        public int numberOfPrimitives;
        public PrimitiveType primitiveType;
        public int numberOfVertices;
        /// <summary>
        /// Edge length of a 3D block in world units, with BLOCK_HALF as half of it.
        /// </summary>
        public const float BLOCK_SIZE = 1f;
        public const float BLOCK_HALF = 0.5f;

        public Activity1 gameActivity;

        public int items;
        public int effects;
        public int camera_x;
        public int camera_y;

        /// <summary>
        /// Inventory capacity; PAGE_INV (44) is half of MAX_INV (88), so the inventory fills two
        /// pages.
        /// </summary>
        public const int MAX_INV = 88;
        public const int PAGE_INV = 44;

        /// <summary>
        /// Spell and equipment slot counts.
        /// </summary>
        public const int spell_slots = 10;
        public const int equip_slots = 10;

        /// <summary>
        /// Display entry and block counts; blocks equals MAX_BLOCKS.
        /// </summary>
        public const int disps = 300;
        public const int blocks = 100;
    }
}
