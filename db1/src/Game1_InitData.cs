/*
 * Two setup methods of the game class. init_data fills configuration: build flags, version
 * strings, server address, level and stat limits, camera size, the release notes text, the player
 * id string built from the build flags and key, and a table pairing 27 characters with
 * colon-prefixed codes. init_vars allocates the fixed-size arrays for recipes, NPCs, items,
 * effects, tiles, windows, fights, level tables and classes, then sizes window 0. Because
 * init_vars replaces camera, the camera values set in init_data survive only if init_vars runs
 * first.
 */
using Android.Gms.Extensions;
using KochavaLib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.IO;
using System.Linq;
using Color = Microsoft.Xna.Framework.Color;
using File = System.IO.File;
using Path = System.IO.Path;
using String = System.String;

namespace db1
{
  public partial class Game1 : Game
  {
    #region DECLARATIONS
    /// <summary>
    /// Reads key, which must already hold its value, since it is appended to me_id.
    /// </summary>
    public void init_data()
    {

      // With admin at 0 the branch below is skipped and the default server stays in place.
      admin = 0;
      

      // These two flags pick the release notes and the me_id prefix; TEST_VERSION is tested first
      // in both places, so a test build ignores PAID_VERSION.
      PAID_VERSION = 1;
      TEST_VERSION = 0;
      // version is the number put into me_id, while VER is the text shown at the top of the
      // release notes.
      version = 100;
      VER = "1.0.5";
      game_id = "db1";
      http_server = "http://game-server.example";
      if (admin > 0)
      {
        http_server = "http://" + "203.0.113.10" + "/~" + "gameuser";
      }
      http_page = "action_game.php";

      level_cap = 110;
      stat_limit = 6000;
      // Stat gains are damped using a value of 900.
      diminish_stats = 900;
      steps_per_round = 8;

      controls = 1;

      // These are lost if init_vars runs afterwards, because it assigns a new camera_struct.
      camera.loc.w = 25;
      camera.loc.h = 15;
      camera.loc.speed = 1.0f;
      camera.loc.turn_speed = -1.0f;

      if (TEST_VERSION == 1)
      {
        update_text = "";
        update_text += "Version " + VER + "\n\n";
        update_text += "- 3D has been added to outdoor travel and most caves (toggle on or off in the settings menu).\n";
        update_text += "- Alternate class avatars no longer have to be downloaded to use.\n";
      }
      else
      {
        update_text = "";
        update_text += "Version " + VER + "\n\n";
        update_text += "- Initial release for Android.\n" +
              "- Back button from Main Menu will exit the game\n" +
              "- Boosts will always be available now\n\n" +
              "If you find any bugs please email them to support@game-studio.example. Thanks for playing!";
      }

      // With the flags above (paid, not test) and version 100, me_id becomes "DX100|" followed by
      // key; a free build would give "100|" plus key.
      if (TEST_VERSION == 1)
      {
        me_id = "TV" + version + "|" + key;
      }
      else if (PAID_VERSION == 1)
      {
        me_id = "DX" + version + "|" + key;
      }
      else
      {
        me_id = version + "|" + key;
      }

      // text_pack and text_unpack are parallel: the same index pairs a character with its code.
      // text_packs must match the number of pairs filled below (indices 0 to 26); a higher index
      // would throw IndexOutOfRangeException.
      text_packs = 27;
      text_pack = new string[text_packs];
      text_unpack = new string[text_packs];
      int i = 0;
      // Every code itself begins with ":", and the colon is one of the characters mapped.
      text_unpack[i] = ":";
      text_pack[i] = ":co"; // =|= colon
      i = 1;
      text_unpack[i] = ",";
      text_pack[i] = ":cm"; // =|= comma
      i = 2;
      text_unpack[i] = "&";
      text_pack[i] = ":am"; // =|= ampersand
      i = 3;
      text_unpack[i] = "[";
      text_pack[i] = ":lb"; // =|= left bracket
      i = 4;
      text_unpack[i] = "]";
      text_pack[i] = ":rb"; // =|= right bracket
      i = 5;
      text_unpack[i] = "(";
      text_pack[i] = ":lp"; // =|= left paren
      i = 6;
      text_unpack[i] = ")";
      text_pack[i] = ":rp"; // =|= right paren
      i = 7;
      text_unpack[i] = "?";
      text_pack[i] = ":qm"; // =|= question mark
      i = 8;
      text_unpack[i] = ">";
      text_pack[i] = ":gt"; // =|= greater than
      i = 9;
      text_unpack[i] = "<";
      text_pack[i] = ":lt"; // =|= less than
      i = 10;
      text_unpack[i] = "\"";
      text_pack[i] = ":q1"; // =|= quote 1
      i = 11;
      text_unpack[i] = "'";
      text_pack[i] = ":q2"; // =|= quote 2
      i = 12;
      text_unpack[i] = "%";
      text_pack[i] = ":pc"; // =|= percent
      i = 13;
      text_unpack[i] = "=";
      text_pack[i] = ":eq"; // =|= equal
      i = 14;
      text_unpack[i] = "+";
      text_pack[i] = ":pl"; // =|= plus
      i = 15;
      text_unpack[i] = "`";
      text_pack[i] = ":hy"; // =|= hyphen
      i = 16;
      text_unpack[i] = "/";
      text_pack[i] = ":fs"; // =|= forward slash
      i = 17;
      text_unpack[i] = "\\";
      text_pack[i] = ":bs"; // =|= back slash
      i = 18;
      text_unpack[i] = "{";
      text_pack[i] = ":ls"; // =|= left brace
      i = 19;
      text_unpack[i] = "}";
      text_pack[i] = ":rs"; // =|= right brace
      i = 20;
      text_unpack[i] = "|";
      text_pack[i] = ":pi"; // =|= pipe
      i = 21;
      text_unpack[i] = "_";
      text_pack[i] = ":us"; // =|= underscore
      i = 22;
      text_unpack[i] = ";";
      text_pack[i] = ":sc"; // =|= semi colon
      i = 23;
      text_unpack[i] = " ";
      text_pack[i] = ":sp"; // =|= space
      i = 24;
      text_unpack[i] = "#";
      text_pack[i] = ":po"; // =|= pound
      i = 25;
      text_unpack[i] = "@";
      text_pack[i] = ":as"; // =|= at symbol
      i = 26;
      text_unpack[i] = ".";
      text_pack[i] = ":pe"; // =|= period

      string v;
      if (PAID_VERSION == 1)
        v = "PAID";
      else
        v = "FREE";
      if (TEST_VERSION == 1)
        v += " TEST";
    }

    /// <summary>
    /// Array sizes are fixed here; MAX_SLOTS, ELEMENTS, PLAYERS, WIN_REFS, windows, buttons, levels
    /// and VIEW_W/VIEW_H must be set before this runs, or the arrays get the wrong size.
    /// </summary>
    private void init_vars()
    {
      recipes = 200;
      recipe = new recipe_struct[recipes];

      // One extra element so that index MAX_SLOTS itself is valid.
      slot_text = new string[MAX_SLOTS + 1];
      elem_name = new string[ELEMENTS];

      bounce_last = new int[14];

      trigger = new trigger_struct();

      potion_cooldown = new int[PLAYERS];

      // Count fields such as npcs, items, effects and tiles are stored beside their arrays, so
      // they stay equal to the array lengths.
      npcs = 2900;
      npc = new npc_struct[npcs];
      button_ref = new int[100, 100];

      
      enemy = new enemy_struct[8];

      mob = new mob_struct[300];
      mobgroup = new mobgroup_struct[200];
      quest = new quest_struct[1000];

      items = 7000;
      item = new item_struct[items];

      effects = 4000;
      effect = new effect_struct[effects];

      tiles = 6750;
      tile = new tile_struct[tiles];
      number_tile = new int[10];

      win_ref = new int[WIN_REFS];
      window = new window_struct[windows];
      button = new button_struct[buttons];
      disp = new disp_struct[300];

      camera = new camera_struct();

      show_msg = new show_msg_struct[100];
      fight_msg = new fight_msg_struct[MAX_FIGHT_MSG];

      fight_mob = new int[8];
      fight_action = new int[12];
      fight_choice = new int[12];
      fight_target = new int[12];

      // The level tables use levels as their middle or only dimension, one entry per level.
      level_up = new int[8, levels, 12];
      level_value = new float[7, levels, 9];
      gold_per_lv = new float[levels];
      mobs_per_lv = new float[levels];
      mobs_per_fight = new float[levels];
      rounds_per_fight = new float[levels];
      pc_life_attacks = new float[levels];

      cls = new cls_struct[7];
      // Allocating cls does not create the inner arrays, so each of the 7 entries gets its own
      // 13-element buff_near and mod arrays here.
      for (int i = 0; i < 7; i++)
      {
        cls[i].buff_near = new float[13];
        cls[i].mod = new float[13];
      }

      equip_name = new string[10];
      stat_info = new stat_info_struct[12];

      dblock = new dblock_struct[100];

      // Window 0 is given the full view size and alpha 255; the other windows keep their zeroed
      // defaults.
      window[0].w = VIEW_W;
      window[0].h = VIEW_H;
      window[0].alpha = 255;
    }
    #endregion DECLARATIONS
  }
}
