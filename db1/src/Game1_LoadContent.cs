/*
 * Holds the game's tuning constants and runs the Android game's startup and per-frame visual
 * update. The constructor sets the back buffer and frame rate, and `Initialize` creates the random
 * sources, storage and session keys. `LoadContent` then loads textures, sounds, render targets and
 * the 3D effect, and ends by calling `init_data` and switching to startup mode. `update_visuals`
 * runs each frame over the shared `visual` array. It moves, grounds, animates and expires visuals
 * near the camera, then fills `visual_order` with drawable entries sorted farthest first. The far
 * clip plane set here and the update square used there both come from `CLIP_BLOCKS`.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using System.IO;
using System.IO.IsolatedStorage;
using System.Security.Cryptography;
using System.Text;

using System.Runtime.Serialization.Json;
using Android;
using Android.Content;
using Android.Content.PM;
using Android.Util;

namespace db1
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Game
    {

  /// <summary>
  /// Card game sizes: 52 cards made of 13 values in each of 4 suits.
  /// </summary>
  public int cards = 52;
  public int card_values = 13;
  public int card_suits = 4;
  public int casino_chips = 8;
  public int casino_bet_chips = 250;
  public int cam_low = 1;
  public float cam_zoom = 1;
  /// <summary>
  /// World units the player may move on X or Z from the last terrain load before `update_visuals`
  /// calls `reload_terrain` again.
  /// </summary>
  public int reload_distance = 3;

  /// <summary>
  /// Logical screen size, used for the back buffer and for the off-screen render target created in
  /// `LoadContent`.
  /// </summary>
  public int VIEW_W = 800;
  public int VIEW_H = 480;
  public string game_id = "";
  public string http_server = "";
  public string http_page = "";
  public string VER = "";

  public string ad_id_app = "YOUR_AD_APP_ID";
  public string ad_id_unit = "YOUR_AD_UNIT_ID";

  public int ad_w = 800;
  public int ad_h = 80;
  public int ady = 400;

  /// <summary>
  /// Slots in the `texture` array. In low-memory mode `LoadContent` reassigns several of these so
  /// that they share an already loaded slot.
  /// </summary>
  public int TEXTURE_TEXTURES = 1;
  public int TEXTURE_OVERLAY = 2;
  public int TEXTURE_NUMBERS = 3;
  public int TEXTURE_MAIN = 4;
  public int TEXTURE_INTRO = 5;
  public int TEXTURE_WINDOW = 6;
  public int TEXTURE_MOBS = 7;
  public int TEXTURE_SCENE_GRASS = 8;
  public int TEXTURE_SCENE_CAVE = 9;
  public int TEXTURE_SCENE_SNOW = 10;
  public int TEXTURE_SCENE_TOWER = 12;
  public int TEXTURE_SCENE_DESERT = 13;
  public int TEXTURE_ENV_SNOW = 14;
  public int TEXTURE_SCENE_SNOW_CAVE = 16;
  public int TEXTURE_PLANE_SOLACE = 18;
  public int TEXTURE_MAP_1 = 19;
  public int TEXTURE_ENV_FIRE = 20;
  public int TEXTURE_SCENE_FIRE = 21;
  public int TEXTURE_SCENE_FIRE_CAVE = 22;
  public int TEXTURE_SCENE_TREES = 23;
  public int TEXTURE_SCENE_SNOW_TREES = 24;
  public int TEXTURE_DYNAMIC_MOBS = 25;
  public int TEXTURE_CLASSES = 26;
  public int TEXTURE_WORLD = 27;
  public int TEXTURE_SCENE_HALL = 28;
  public int TEXTURE_ENV_HALL = 29;
  public int TEXTURE_SERVER = 30;
  public int TEXTURE_ENV_OBSIDIA = 31;
  public int TEXTURE_SCENE_OBSIDIA = 32;
  public int TEXTURE_MOB_RENDER = 33;
  public int TEXTURE_CUTSCENE = 34;
  public int TEXTURE_AD = 35;

  /// <summary>
  /// Fade mode codes; they only need to be distinct from each other.
  /// </summary>
  public int FADE_IN = 1;
  public int FADE_OUT = 2;
  public int FADE_IN_OUT = 3;

  /// <summary>
  /// Array capacities for tiles and sound effects; `sounds` sizes both `snd` and `last_sound`.
  /// </summary>
  public int tiles = 2000;
  public int sounds = 40;

  public int windows = 15;
  public int buttons = 350;
  
  public int hold_mode = -1;
  public int ani_dur = 13;

  bool ad_int_ready = true;



      //Base level constants
      public int PLAYERS = 7;



  //UI constants
  public int block_size = 32;
  public int target_block_size = 32;


  /// <summary>
  /// Element codes run from 1 to 6; `ELEMENTS` is 7, so an array of that length can be indexed
  /// directly by code, leaving slot 0 unused.
  /// </summary>
  public int ELEM_FIRE = 1;
  public int ELEM_WATER = 2;
  public int ELEM_LIGHTNING = 3;
  public int ELEM_EARTH = 4;
  public int ELEM_DEATH = 5;
  public int ELEM_AIR = 6;
  public int ELEMENTS = 7;
  public int test_connection = -2;
  public string sf_news = "";

  public int NEW_NPC_MIN = 5612;
  public int NEW_NPC_MAX = 5800;
  public int NEW_NPCS = 3;
  public int chance_metal = 15;
  public int chance_mold = 4;
  public int chance_key = 15;
  public int chance_essence = 15;
  public int chance_scroll = 4;
  public int chance_parchment = 15;
  /// <summary>
  /// Tuning numbers read elsewhere; here they are only declared with their defaults.
  /// </summary>
  public int diminish_stats = 1000;
  public int no_ad_restart = 120;
  public int no_ad_target = -1;
  public int ad_restart = 30;
  public int ad_refresh = 60;
  public int target_ad = -1;

  public int test_mob = -1;

  public int simple_ads = 1;
  public string fight_damages = "";
  public string timestamp = "";
  public string reply_who = "";
  public int zone_items = 200;
  public string dynamic_content_data = "";
  public int allow_3d = 1;
  public int dragon_item = 5618;
  public int save_minutes = 30;

  public string win_string = "";

  public int send_frequency = 90;

  public int slot_loaded = -1;
  public int cur_inv = -1;

  public string restore_key = "";
  public string last_response = "";
  public string me_id = "";
  public string update_text = "";

  public string last_music = "silence";

  /// <summary>
  /// Number of save slots; `slot_loaded` and `cur_inv` stay at -1 until one is chosen.
  /// </summary>
  public int MAX_SLOTS = 3;
  public string zone_in_dialogue = "";

  public int WIN_REFS = 100;

  public int level_cap = 54;
      //END Base level constants

      public string key = "";
  public string return_music = "";

  /// <summary>
  /// Melee results are negative so they cannot be mistaken for a real, non-negative damage amount.
  /// </summary>
  public int MELEE_DODGE = -1;
  public int MELEE_BLOCK = -2;
  public int MELEE_NODMG = -3;
  public int MELEE_CRIT = -4;
  public int ITEM_SPELL = 2;
  public int ITEM_GEAR = 1;

  public int ad_seconds = 90;      
  public string inits = "";
  public int manifest_files = -1;

  public int utimer_party = -1;
  public int utimer_location = -1;
  public int utimer_status = -1;

  public string ver = "";
  public string news_link_text = "";
  public string news_link_url = "";
  /// <summary>
  /// Three rasterizer states that differ only in culling mode. `LoadContent` sets them: no culling,
  /// clockwise culling and counter-clockwise culling.
  /// </summary>
  public RasterizerState rs_ccc = new RasterizerState();
  public RasterizerState rs_cc = new RasterizerState();
  public RasterizerState rs_cn = new RasterizerState();

  public float CAMERA_HEIGHT = 0.1f;

  public float move_inc = 0.01f;
  public int grid_show_w = 50;
    public int grid_show_h = 50;

        /// <summary>
        /// Half-width of the square around the camera in which visuals are updated. It is also the
        /// far clip distance of the 3D projection, so anything culled by one is culled by the
        /// other.
        /// </summary>
        public float CLIP_BLOCKS = 40f;

        /// <summary>
        /// Per-frame update of every active visual. Visuals within CLIP_BLOCKS of the camera on X
        /// and Z are moved, grounded, faded and given tiles and facing. Objects outside that square
        /// are set to expire. Finally the drawable visuals are collected into `visual_order` and
        /// sorted by distance.
        /// </summary>
        public void update_visuals(float time_delta)
        {
            // Nothing to update before the visual array has been created.
            if (visual == null) { return; }

            int i,j,k,h,p,u,q;
            float f, m, left, right, clip, wait;
            Vector3 l;
            bool reload = false;
            draw_order_struct draw_order_temp = new draw_order_struct();


            if (grid_strip != null)
            {
                // The distance is measured separately on each axis. With `reload_distance` 3, a
                // move from X 10 to X 13.5 triggers a reload even if Z has not changed.
                if (Math.Abs(visual[me.vid].obj.wloc.X - last_terrain_reload.X) > reload_distance || Math.Abs(visual[me.vid].obj.wloc.Z - last_terrain_reload.Z) > reload_distance)
                {
                    reload_terrain(visual[me.vid].obj.wloc);
                }
            }

            h = 0;
            u = 0;

            // While the player is in play mode with focus, `u` is 1, and normal physics
            // integration is skipped for every visual.
            if (focused == 1 && mode == MODE_PLAY) u = 1;

            clip = CLIP_BLOCKS * 1.0f;

            visuals_active = 0;
            for (i = 0; i < visual.Length; i++)
            {
                if (visual[i].active == 1)
                {
                    visuals_active++;
                    visual[i].obj.draw = 0;
                    visual[i].within_view = 0;
                    if (visual[i].type == VTYPE_NPC) h++;
                    // A visual with a pending `wait` only counts down this frame. It is not moved
                    // or drawn, but its `dur` still advances below.
                    if (visual[i].obj.wait > 0) visual[i].obj.wait--;
                    else
                    {
                        //deactivate old visuals
                        if (visual[i].obj.dur >= visual[i].obj.expires && visual[i].obj.expires > 0) visual[i].active = 0;
                        else
                        {
                            // Assume the visual is out of range until the bounds check below
                            // proves otherwise; an out-of-range object is expired after this
                            // block.
                            reload = true;
                            if (visual[i].obj.wloc.X >= cam.X - clip && visual[i].obj.wloc.X <= cam.X + clip &&
                              visual[i].obj.wloc.Z >= cam.Z - clip && visual[i].obj.wloc.Z <= cam.Z + clip)
                            {

                                reload = false;

                                // invincible
                                if (visual[i].invincible > 0) visual[i].invincible--;

                                if (visual[i].hurt > 0) visual[i].hurt--;

                                //update
                                if (visual[i].active == 1)
                                {

                                    //calculate
                                    f = time_delta;
                                    // Plain Euler step: the position uses the old velocity, then
                                    // the velocity takes the acceleration. Visuals with
                                    // invincibility frames left are frozen.
                                    if (u == 0) //skip if moved by user
                                    {
                                        if (visual[i].invincible < 1)
                                        {
                                            visual[i].obj.wloc += visual[i].obj.wvel * f;
                                            visual[i].obj.wvel += visual[i].obj.wacc * f;
                                        }
                                    }
                                    else
                                    {
                                        // Even while physics is otherwise skipped, the NPC that
                                        // killed the player keeps its vertical motion once the
                                        // player is dead.
                                        if (i == me.killed_npc && me.dead > 0 && mode == MODE_PLAY)
                                        {
                                            visual[i].obj.wloc.Y += visual[i].obj.wvel.Y * f;
                                            visual[i].obj.wvel.Y += visual[i].obj.wacc.Y * f;
                                        }

                                    }


                                    // Only the Y of the returned vector is used, as the ground
                                    // height under the visual.
                                    l = terrain_height(visual[i].obj.wloc, 0);
                                    visual[i].obj.ground = l.Y;

                                    //adjust to ground
                                    if (visual[i].obj.ground_type == 2)
                                    {
                                        // Ground type 2 keeps the visual standing on the terrain.
                                        // With ground 1.0 and half-height 0.25, any Y below 1.25
                                        // is lifted to 1.25.
                                        f = l.Y + visual[i].obj.size_half.Y;
                                        if (f >= visual[i].obj.wloc.Y) visual[i].obj.wloc.Y = f;
                                    }
                                    else if (l.Y >= visual[i].obj.wloc.Y && visual[i].obj.ground_type == 1)
                                    {
                                        // Ground type 1 is removed as soon as it reaches the
                                        // ground, after being placed just above it.
                                        visual[i].obj.wloc.Y = l.Y + 0.01f;
                                        visual[i].active = 0; //GROUND
                                    }


                                    // Every fourth frame of a visual's life, but not frame 0, it
                                    // leaves a trail copy. The copy is still, does not follow the
                                    // ground, is half transparent and spins by 3 to 9 units each
                                    // frame.
                                    if (visual[i].obj.trail > 0 && visual[i].obj.dur % 4 == 0 && visual[i].obj.dur > 0)
                                    {
                                        k = add_visual("Trail", 0, visual[i].obj.wloc, 0, 0, 0, 0, visual[i].obj.trail, visual[i].obj.size, visual[i].obj.scale, 1, 0, 0);
                                        visual[k].obj.wvel = new Vector3(0, 0, 0);
                                        visual[k].obj.spin = random.Next(3, 10);
                                        visual[k].obj.ground_type = 0;
                                        visual[k].obj.alpha = 0.5f;
                                    }


                                    visual[i].obj.rot += visual[i].obj.spin;


                                    if (visual[i].obj.fade_start > 0 && visual[i].obj.dur >= visual[i].obj.fade_start)
                                    {
                                        // Linear fade progress from 0 at `fade_start` to 1 at
                                        // `expires`. With fade_start 20, expires 40 and dur 30,
                                        // `faded` is 0.5.
                                        visual[i].obj.faded = ((visual[i].obj.dur - visual[i].obj.fade_start) / (float)(visual[i].obj.expires - visual[i].obj.fade_start));
                                    }


                                    // Checked again because the grounding step above may have
                                    // deactivated the visual.
                                    if (visual[i].active == 1)
                                    {

                                        //calc face based on direction

                                        visual[i].cam_angle = m = get_angle(cam.X, cam.Z, visual[i].obj.wloc.X, visual[i].obj.wloc.Z);


                                        //screen left - right
                                        f = 45;
                                        // Builds a 90-degree wedge around the player's heading,
                                        // wrapped into the range 0 to 360. A heading of 20 gives
                                        // left 335 and right 65, so the wrapped branches below
                                        // apply.
                                        left = visual[me.vid].obj.angle - f;
                                        if (left < 0) left = 360 + left;
                                        right = visual[me.vid].obj.angle + f;
                                        if (right >= 360) right -= 360;
                                        if (m >= left && m <= right) { visual[i].obj.draw = 1; }
                                        else if (left > right && m <= right) { visual[i].obj.draw = 1; }
                                        else if (left > right && m >= left) { visual[i].obj.draw = 1; }
                                        visual[i].obj.draw = 1;

                                        // For the player visual, the body tile and head tile come
                                        // from the class table plus the current facing. They
                                        // advance through animation frames only while the party is
                                        // moving in play mode.
                                        if (visual[i].type == VTYPE_PLAYER)
                                        {
                                            // Sinking lowers the player each frame. A sink of 8
                                            // drops Y by 0.2 × (8/16) × 2 = 0.2.
                                            if (pc[0].sink > 5)
                                            {
                                                visual[me.vid].obj.wloc.Y -= 0.2f * (pc[0].sink / 16.0f) * 2f;
                                            }

                                            p = cls[pc[0].cls].tile_body + pc[0].face;
                                            if (tile[p].frames > 0 && mode == MODE_PLAY && party.moving == 1)
                                                p = tile[p].frame[(ani_frame % tile[p].frames)];
                                            visual[i].obj.tile = p;

                                            p = cls[pc[0].cls].tile_head + pc[0].face;
                                            if (tile[p].frames > 0 && mode == MODE_PLAY && party.moving == 1)
                                                p = tile[p].frame[(ani_frame % tile[p].frames)];
                                            // For the player, `npc_t1` holds the head tile rather
                                            // than an NPC index.
                                            visual[i].npc_t1 = p;

                                        }

                                        // For NPC visuals, `npc_t1` and `npc_t2` hold NPC indices.
                                        // The NPC is hidden unless one of its two tiles applies:
                                        // `t1` is the unused look and `t2` the used look of steps,
                                        // breakables, doors and chests, while plain NPCs may show
                                        // both.
                                        if (visual[i].type == VTYPE_NPC)
                                        {
                                            visual[i].obj.draw = 0;
                                            k = visual[i].npc_t1;

                                            if (k > 0)
                                            {


                                                if (npc[k].t1 > 0 || visual[i].obj.tile < 0)
                                                {
                                                    if (npc[k].state != NPC_STATE_OFF)
                                                    {
                                                        if (npc[k].type == NPC_NPC ||
                                                          (npc[k].type == NPC_STEP && npc[k].state != NPC_STATE_USED) ||
                                                          (npc[k].type == NPC_BREAKABLE && npc[k].state != NPC_STATE_USED) ||
                                                          (npc[k].type == NPC_DOOR && npc[k].state != NPC_STATE_USED) ||
                                                          (npc[k].type == NPC_CHEST && npc[k].state != NPC_STATE_USED)
                                                        )
                                                        {
                                                            p = npc[k].t1;
                                                            // Walking NPCs, whose current waypoint `r` is not
                                                            // -1, add their facing to the base tile to select a
                                                            // directional tile.
                                                            if (npc[k].type == NPC_NPC && npc[k].way[npc[k].cur_way].r != -1)
                                                                p += npc[k].face;
                                                            if (tile[p].frames > 0 && mode == MODE_PLAY)
                                                                p = tile[p].frame[(ani_frame % tile[p].frames)];
                                                            // A negative tile keeps its value and is only made
                                                            // drawable, so it is never replaced by the looked-up
                                                            // tile.
                                                            if (visual[i].obj.tile >= 0) visual[i].obj.tile = p;
                                                            visual[i].obj.draw = 1;
                                                        }
                                                    }
                                                }
                                            }

                                            k = visual[i].npc_t2;
                                            if (k > 0 && npc[k].t2 > 0 && npc[k].state != NPC_STATE_OFF)
                                            {
                                                if (npc[k].type == NPC_NPC ||
                                                  (npc[k].type == NPC_STEP && npc[k].state == NPC_STATE_USED) ||
                                                  (npc[k].type == NPC_BREAKABLE && npc[k].state == NPC_STATE_USED) ||
                                                  (npc[k].type == NPC_DOOR && npc[k].state == NPC_STATE_USED) ||
                                                  (npc[k].type == NPC_CHEST && npc[k].state == NPC_STATE_USED)
                                                )
                                                {
                                                    p = npc[k].t2;
                                                    if (npc[k].type == NPC_BREAKABLE)
                                                    {
                                                        // Breakables play their break animation once, one
                                                        // frame every 4 ticks of `state_dur`. With 3 frames,
                                                        // state_dur 13 gives q 3, which is past the end, so
                                                        // the tile becomes 0.
                                                        q = (npc[k].state_dur / 4);
                                                        if (q >= tile[p].frames) p = 0;
                                                        else if (tile[p].frames > 0 && mode == MODE_PLAY)
                                                            p = tile[p].frame[q];

                                                    }
                                                    else
                                                    {
                                                        if (npc[k].type == NPC_NPC && npc[k].way[npc[k].cur_way].r != -1)
                                                            p += npc[k].face;
                                                        if (tile[p].frames > 0 && mode == MODE_PLAY)
                                                            p = tile[p].frame[(ani_frame % tile[p].frames)];
                                                    }


                                                    visual[i].obj.tile = p;
                                                    visual[i].obj.draw = 1;

                                                }
                                            }
                                        }
                                        visual[i].obj.alpha = 1.0f;
                                        if (visual[i].obj.alpha <= 0) visual[i].obj.draw = 0;

                                        // Remembers whether the visual ended up drawable this
                                        // frame, separately from `obj.draw`.
                                        visual[i].within_view = visual[i].obj.draw;

                                        if (visual[i].type == VTYPE_NPC || visual[i].type == VTYPE_PLAYER)
                                        {

                                            // Screen position of NPCs and the player, found by
                                            // projecting their world position with the current
                                            // view and projection.
                                            visual[i].screen_loc = GraphicsDevice.Viewport.Project(visual[i].obj.wloc, projection_3d, view_3d, Matrix.Identity);

                                        }


                                        //direction based on camera to sprite angles
                                        f = visual[i].obj.angle - visual[i].cam_angle;
                                        // Relative angle between the visual's heading and the
                                        // camera bearing, wrapped to 0–360. Heading 10 with camera
                                        // angle 350 gives -340 + 360 = 20.
                                        if (f < 0) f = 360 + f;
                                        else if (f >= 360) f -= 360;

                                        // Quadrants of 90 degrees centred on 0, 270 and 90 map to
                                        // faces 3, 1 and 2; the rest, 135 to 225, map to face 0.
                                        // The example of 20 therefore gives face 3.
                                        if ((f >= 315 && f <= 360) || (f >= 0 && f < 45)) visual[i].obj.face = 3;
                                        else if (f >= 225 && f < 315) visual[i].obj.face = 1;
                                        else if (f >= 45 && f < 135) visual[i].obj.face = 2;
                                        else visual[i].obj.face = 0;


                                    }
                                }
                            }


                            // A plain object found outside the update square gets `expires` 1.
                            // Once its `dur` is at least 1, the expiry check deactivates it on the
                            // next pass.
                            if (reload == true)
                            {
                                if (visual[i].type == VTYPE_OBJECT)
                                {
                                    visual[i].obj.expires = 1;
                                }

                            }
                        }

                    }

                    // Life time advances for non-NPC visuals only while the player is alive, and
                    // for NPC visuals only while physics is not skipped.
                    if ((me.dead == 0 && visual[i].type != VTYPE_NPC) || (visual[i].type == VTYPE_NPC && u == 0))
                    {
                        visual[i].obj.dur++;
                    }
                }
            }

            //sort by distance
            i = 0;
            j = 0;

            //store in proper form for sorting
            for (i = 0; i < visual.Length; i++)
            {
                // Every slot is marked inactive first, so stale entries from the last frame past
                // the new count are never treated as live.
                visual_order[i].active = 0;
                if (visual[i].active == 1)
                {
                    visual_order[j].index = i;
                    // Distance -1 marks a visual that is waiting or not drawable; such entries are
                    // not counted, and their slot is reused by the next visual.
                    visual_order[j].distance = -1;

                    if (visual[i].obj.wait == 0 && visual[i].obj.draw == 1)
                    {

                        // The camera distance is also stored on the visual itself.
                        visual_order[j].distance = visual[i].cam_distance = get_distance_3d(visual[i].obj.wloc, cam);
                    }
                    if (visual_order[j].distance >= 0)
                    {

                        visual_order[j].active = visual[i].active;
                        j++;
                    }
                }
            }
            // `visuals` is the number of entries to draw this frame.
            visuals = j;


            //sort it
            do
            {
                wait = 0;

                for (i = 1; i < j; i++)
                {
                    // Bubble sort into descending distance, so the farthest visuals come first.
                    // Passes repeat until one makes no swap.
                    if (visual_order[i].distance > visual_order[(i - 1)].distance)
                    {
                        draw_order_temp = visual_order[(i - 1)];
                        visual_order[(i - 1)] = visual_order[i];
                        visual_order[i] = draw_order_temp;
                        wait = 1;
                    }
                    if (visual_order[i].active == 0) break;
                }
            }
            while (wait == 1);
        }


        /// <summary>
        /// The frame time is 333333 ticks of 100 ns each, about 33.3 ms, or 30 updates per second.
        /// The game runs full screen at 800×480 in either landscape orientation.
        /// </summary>
        public Game1(Activity1 parentActivity)
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            TargetElapsedTime = TimeSpan.FromTicks(333333);
            graphics.IsFullScreen = true;

            graphics.PreferredBackBufferWidth = VIEW_W;
            graphics.PreferredBackBufferHeight = VIEW_H;

            //changed to landscape only
            graphics.SupportedOrientations = Microsoft.Xna.Framework.DisplayOrientation.LandscapeLeft | Microsoft.Xna.Framework.DisplayOrientation.LandscapeRight;

            // When the app is inactive, the game sleeps a full second between updates.
            InactiveSleepTime = TimeSpan.FromSeconds(1.0);
            gameActivity = parentActivity;
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {


            // Shared random source for gameplay values, such as trail spin in `update_visuals`.
            random = new Random();

            file = IsolatedStorageFile.GetUserStoreForApplication();

            // Only horizontal drags are reported as gestures.
            TouchPanel.EnabledGestures = GestureType.HorizontalDrag;

            // `LoadContent` reads this flag to choose between full and reduced asset sets.
            low_mem = 0;

            key = "";
            // Builds 28 decimal digits from a cryptographic generator.
            using (var rng = RandomNumberGenerator.Create())
            {
                byte[] digit = new byte[1];
                for (int i = 0; i < 28; i++)
                {
                    // Bytes 250–255 are redrawn so that each digit comes from exactly 25 of the
                    // 250 accepted byte values, and all ten digits are equally likely.
                    do rng.GetBytes(digit); while (digit[0] >= 250);
                    key += digit[0] % 10;
                }
            }
            key = key.Replace("/", "A");
            key = key.Replace(" ", "B");
            key = key.Replace("+", "C");
            // The restore key is the 10 characters from index 11 through 20. The key is the first
            // 15, so the two share the characters at indices 11 to 14.
            restore_key = key.Substring(11, 10).ToUpper();
            key = key.Substring(0, 15);

            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {


            // The sprite batch must exist before anything draws. It is created again in the audio
            // section below.
            spriteBatch = new SpriteBatch(GraphicsDevice);



            font = Content.Load<SpriteFont>("gameFont");


            // Off-screen target at the logical 800×480 size.
            _renderTarget = new RenderTarget2D(
              GraphicsDevice,
              VIEW_W,
              VIEW_H
            );



            texture = new Texture2D[textures];

            // These assets are always loaded. `TEXTURE_TILES` and the array size `textures` are
            // used here but declared elsewhere.
            texture[TEXTURE_TILES] = Content.Load<Texture2D>("tiles");
            texture[TEXTURE_TEXTURES] = Content.Load<Texture2D>("textures");
            texture[TEXTURE_NUMBERS] = Content.Load<Texture2D>("numbers");
            texture[TEXTURE_OVERLAY] = Content.Load<Texture2D>("overlay");
            texture[TEXTURE_MAIN] = Content.Load<Texture2D>("main");
            texture[TEXTURE_MOBS] = Content.Load<Texture2D>("mobs");
            texture[TEXTURE_MAP_1] = Content.Load<Texture2D>("map_1");
            texture[TEXTURE_SCENE_GRASS] = Content.Load<Texture2D>("scene_0");
            texture[TEXTURE_AD] = Content.Load<Texture2D>("ad_zenobia");

            // The full scene, intro and cutscene textures are loaded only when memory is not low.
            if (low_mem == 0)
            {
                texture[TEXTURE_INTRO] = Content.Load<Texture2D>("intro");
                texture[TEXTURE_SCENE_FIRE] = Content.Load<Texture2D>("scene_6");
                texture[TEXTURE_SCENE_FIRE_CAVE] = Content.Load<Texture2D>("scene_7");
                texture[TEXTURE_SCENE_TREES] = Content.Load<Texture2D>("scene_8");
                texture[TEXTURE_SCENE_SNOW_TREES] = Content.Load<Texture2D>("scene_9");
                texture[TEXTURE_SCENE_CAVE] = Content.Load<Texture2D>("scene_1");
                texture[TEXTURE_SCENE_SNOW] = Content.Load<Texture2D>("scene_2");
                texture[TEXTURE_SCENE_TOWER] = Content.Load<Texture2D>("scene_3");
                texture[TEXTURE_SCENE_DESERT] = Content.Load<Texture2D>("scene_4");
                texture[TEXTURE_SCENE_SNOW_CAVE] = Content.Load<Texture2D>("scene_5");
                texture[TEXTURE_SCENE_HALL] = Content.Load<Texture2D>("scene_10");
                texture[TEXTURE_CUTSCENE] = Content.Load<Texture2D>("cutscene_0");
            }
            else
            {
                // Low-memory mode turns off 3D. It points the intro and cutscene slots at the
                // overlay texture and every scene slot at the grass scene, so later lookups hit
                // textures that were actually loaded.
                allow_3d = 0;
                TEXTURE_CUTSCENE = TEXTURE_INTRO = TEXTURE_OVERLAY;
                TEXTURE_SCENE_HALL = TEXTURE_SCENE_FIRE = TEXTURE_SCENE_FIRE_CAVE = TEXTURE_SCENE_TREES = TEXTURE_SCENE_SNOW_TREES = TEXTURE_SCENE_CAVE = TEXTURE_SCENE_SNOW = TEXTURE_SCENE_TOWER = TEXTURE_SCENE_DESERT = TEXTURE_SCENE_SNOW_CAVE = TEXTURE_SCENE_GRASS;
            }



            //audio
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // Sound effects occupy indices 1 to 37; index 0 and the slots after 37 stay null.
            snd = new SoundEffect[sounds];
            last_sound = new int[sounds];
            snd[1] = Content.Load<SoundEffect>("sounds/block");
            snd[2] = Content.Load<SoundEffect>("sounds/break");
            snd[3] = Content.Load<SoundEffect>("sounds/cast");
            snd[4] = Content.Load<SoundEffect>("sounds/change");
            snd[5] = Content.Load<SoundEffect>("sounds/close");
            snd[6] = Content.Load<SoundEffect>("sounds/coins");
            snd[7] = Content.Load<SoundEffect>("sounds/crit");
            snd[8] = Content.Load<SoundEffect>("sounds/encounter");
            snd[9] = Content.Load<SoundEffect>("sounds/equip");
            snd[10] = Content.Load<SoundEffect>("sounds/fanfare");
            snd[11] = Content.Load<SoundEffect>("sounds/flee");
            snd[12] = Content.Load<SoundEffect>("sounds/found");
            snd[13] = Content.Load<SoundEffect>("sounds/locked");
            snd[14] = Content.Load<SoundEffect>("sounds/me_attack");
            snd[15] = Content.Load<SoundEffect>("sounds/me_hit");
            snd[16] = Content.Load<SoundEffect>("sounds/miss");
            snd[17] = Content.Load<SoundEffect>("sounds/mob_attack");
            snd[18] = Content.Load<SoundEffect>("sounds/mob_hit");
            snd[19] = Content.Load<SoundEffect>("sounds/open");
            snd[20] = Content.Load<SoundEffect>("sounds/silence");
            snd[21] = Content.Load<SoundEffect>("sounds/stairs_down");
            snd[22] = Content.Load<SoundEffect>("sounds/stairs_up");
            snd[23] = Content.Load<SoundEffect>("sounds/text");
            snd[24] = Content.Load<SoundEffect>("sounds/unlock");
            snd[25] = Content.Load<SoundEffect>("sounds/casino_win_1");
            snd[26] = Content.Load<SoundEffect>("sounds/casino_win_2");
            snd[27] = Content.Load<SoundEffect>("sounds/casino_win_3");
            snd[28] = Content.Load<SoundEffect>("sounds/casino_spin");
            snd[29] = Content.Load<SoundEffect>("sounds/cannon_fire");
            snd[30] = Content.Load<SoundEffect>("sounds/cannon_fly");
            snd[31] = Content.Load<SoundEffect>("sounds/even");
            snd[32] = Content.Load<SoundEffect>("sounds/dull");

            //added for casino
            snd[33] = Content.Load<SoundEffect>("sounds/s_card_deal_1");
            snd[34] = Content.Load<SoundEffect>("sounds/s_card_deal_2");
            snd[35] = Content.Load<SoundEffect>("sounds/s_card_deal_3");
            snd[36] = Content.Load<SoundEffect>("sounds/s_card_deal_4");
            snd[37] = Content.Load<SoundEffect>("sounds/s_chip");


            //music
            music = Content.Load<SoundEffect>("sounds/silence");
            // Music starts as the silence effect; the looping instance made from it is what later
            // music playback would control.
            music_loop = music.CreateInstance();

            // Square 1024×1024 colour target with a 24-bit depth buffer, so 3D drawing into it can
            // be depth tested.
            renderTarget = new RenderTarget2D(GraphicsDevice, 1024, 1024, false, SurfaceFormat.Color, DepthFormat.Depth24);


            if (low_mem == 0)
            {
                // The second large target is created only with enough memory. `use_3d` is 0 here
                // and -1 in low-memory mode.
                renderChat = new RenderTarget2D(GraphicsDevice, 1024, 1024, false, SurfaceFormat.Color, DepthFormat.Depth24);
                use_3d = 0;
            }
            else use_3d = -1;


                // The basic effect for 3D drawing uses one white directional light shining along
                // (1, -1, 1) and textured output.
                effect_3d = new BasicEffect(GraphicsDevice);
                effect_3d.DirectionalLight0.Enabled = true;
                effect_3d.DirectionalLight0.Direction = new Vector3(1, -1f, 1);
                effect_3d.DirectionalLight0.DiffuseColor = new Vector3(1, 1f, 1);

                effect_3d.LightingEnabled = true;

                effect_3d.TextureEnabled = true;

                var nearClipPlane = 0.001f;
                // The far plane equals CLIP_BLOCKS, 40 units, matching the square in which
                // `update_visuals` updates visuals.
                var farClipPlane = 1f * CLIP_BLOCKS;


                var fieldOfViewInDegrees = 35;
                var fieldOfViewInRadians = MathHelper.ToRadians(fieldOfViewInDegrees);
                // Aspect ratio 800/480 ≈ 1.67, taken from the preferred back buffer size with a
                // float division.
                var aspectRatio = graphics.PreferredBackBufferWidth / ((float)graphics.PreferredBackBufferHeight);


                // The starting view looks from (1,0,0) toward the origin with Y up.
                Vector3 cameraPosition = new Vector3(1, 0, 0);
                Vector3 cameraTarget = new Vector3(0, 0, 0);
                Vector3 cameraUpVector = new Vector3(0, 1, 0);

                world_3d = Matrix.Identity;
                view_3d = Matrix.CreateLookAt(
                    cameraPosition, cameraTarget, cameraUpVector
                );
                // The projection uses a 35-degree vertical field of view and a near plane of
                // 0.001, which `update_visuals` also uses when projecting screen positions.
                projection_3d = Matrix.CreatePerspectiveFieldOfView(fieldOfViewInRadians, aspectRatio, nearClipPlane, farClipPlane);

                rs_cn.CullMode = CullMode.None;
                rs_cc.CullMode = CullMode.CullClockwiseFace;
                rs_ccc.CullMode = CullMode.CullCounterClockwiseFace;


            // Game data is initialised only after all content is loaded, and before the first mode
            // change to startup.
            init_data();

            change_mode(MODE_STARTUP);
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

    }
}
