/*
 * Builds the zone table that the rest of Game1 reads by index. load_zones first resets all 150
 * slots, then fills hand-numbered entries one block at a time: it sets i and writes fields of
 * zoneinfo[i], and any field a block leaves out keeps its default. Zone 1 is the 300x300
 * overworld, and most zones exit to it, with out_x and out_y given in overworld coordinates. Slots
 * 52 to 77 take their exit point from the npc table, so npc and npcs must already be filled before
 * this runs.
 */
using System.IO.Compression;
using Android;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Gms.Ads;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace db1
{
    public partial class Game1 : Game
    {
        /// <summary>
        /// Fills the zone table by index. Each zone's index is what exits, death_zone and
        /// npc[].to_zone refer to, so moving an entry breaks every link to it.
        /// </summary>
        public void load_zones()			//	init zones
        {
            // i names the slot each block writes. i2 is used only by the NPC scan in the
            // generic-zone loop.
            int i, i2;
            // Fixed at 150 slots. Any index assigned below must stay under 150 or the write
            // throws IndexOutOfRangeException.
            zoneinfo = new zone_struct[150];
            // Resets every slot, not just the ones filled below. Fields this loop and the later
            // blocks leave alone keep their default values, so numbers start at zero.
            for (i = 0; i < 150; i++)
            {
                // Each slot gets its own array of zone_items ints, so no two zones share item
                // storage.
                zoneinfo[i].item = new int[zone_items];
                zoneinfo[i].name = "";				//	intro
                zoneinfo[i].message = ("");
            }
            // Zone 1 is the target of most out_zone values below, so its 300x300 size limits every
            // exit coordinate to 0..299. For example, Cratos exits at (253, 291), which fits.
            i = 1;
            zoneinfo[i].name = (""); zoneinfo[i].w = zoneinfo[i].h = 300; zoneinfo[i].bg_tile = 1514;
            // Only zones 1 and 106 set map_texture. All other slots keep zero.
            zoneinfo[i].map_texture = 5152;
            zoneinfo[i].map = 1;
            zoneinfo[i].music = ("world");
            i = 2;
            zoneinfo[i].name = ("Larkwood");
            zoneinfo[i].safe = 1;
            zoneinfo[i].w = zoneinfo[i].h = 50;
            zoneinfo[i].bg_tile = 1702;
            // (54, 47) is a tile on zone 1's grid, not on this 50x50 town.
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 54; zoneinfo[i].out_y = 47;
            zone.autosave = 1;
            zoneinfo[i].map = 1;
            zoneinfo[i].music = ("town");
            // safe_x and safe_y are tiles inside this zone's own bounds. Here (24, 43) lies within
            // 0..49. Zones 2 and 3 set no death_zone, so theirs stays zero.
            zoneinfo[i].safe_x = 24; zoneinfo[i].safe_y = 43;
            i = 3;
            zoneinfo[i].name = ("Larkwood Basement");
            zoneinfo[i].w = zoneinfo[i].h = 50;
            zoneinfo[i].bg_tile = 1703;
            // Writes the same zero the reset loop already left. The caves that follow set dark = 1
            // instead.
            zoneinfo[i].dark = 0;
            zoneinfo[i].safe = 1;
            zone.autosave = 1;
            zoneinfo[i].music = ("dungeon");		//	new for basement
            i = 4;									//	flinton
            zoneinfo[i].name = ("Flinton");
            zoneinfo[i].safe = 1;
            zoneinfo[i].w = zoneinfo[i].h = 25;
            zoneinfo[i].bg_tile = 1702;				//	flinton town
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 6; zoneinfo[i].out_y = 42;
            zone.autosave = 1;
            zoneinfo[i].map = 1;
            zoneinfo[i].music = "town";
            zoneinfo[i].safe_x = 15; zoneinfo[i].safe_y = 13;
            // A town that names itself as death_zone keeps the respawn point in place. The nearby
            // dungeon, zone 5, points back here with the same value.
            zoneinfo[i].death_zone = 4;
            i = 5;
            zoneinfo[i].name = ("Cave of the Wisp");
            zoneinfo[i].w = zoneinfo[i].h = 100;
            zoneinfo[i].bg_tile = 1703;
            zoneinfo[i].dark = 1;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 4;
            i = 6;
            // This room is 11x11, not square by the shared w = h pattern. It uses the same
            // value, 53, for both exit x and y.
            zoneinfo[i].name = (""); zoneinfo[i].safe=1; zoneinfo[i].w = 11; zoneinfo[i].h = 11;
            zoneinfo[i].bg_tile = 1702;
            // (53, 53) refers to overworld tiles, not to this room, whose own coordinates only run
            // 0..10.
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 53; zoneinfo[i].out_y = 53;
            zoneinfo[i].music = "silence";
            i = 7;
            zoneinfo[i].name = ("Kanticle");
            zoneinfo[i].safe = 1;
            zoneinfo[i].w = zoneinfo[i].h = 50;
            zoneinfo[i].bg_tile = 1702;  //	kanticle town
            // Kanticle sits at (218, 49) on the overworld. Zones 8 and 9 exit close by at (215,
            // 55) and (217, 61) and share its death_zone of 7.
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 218; zoneinfo[i].out_y = 49;
            zone.autosave = 1;
            zoneinfo[i].map = 1;
            zoneinfo[i].music = ("town");
            zoneinfo[i].safe_x = 18; zoneinfo[i].safe_y = 23;
            zoneinfo[i].death_zone = 7;
            i = 8;
            zoneinfo[i].name = (""); zoneinfo[i].safe = 1;
            zoneinfo[i].w = zoneinfo[i].h = 15;  // basement
            zoneinfo[i].bg_tile = 1702;
            zoneinfo[i].out_zone = 1;
            zoneinfo[i].out_x = 215; zoneinfo[i].out_y = 55;
            zoneinfo[i].music = ("silence");
            zoneinfo[i].death_zone = 7;
            i = 9;
            zoneinfo[i].name = (""); zoneinfo[i].safe = 1;
            zoneinfo[i].w = zoneinfo[i].h = 15;
            zoneinfo[i].bg_tile = 1702;
            zoneinfo[i].out_zone = 1;
            zoneinfo[i].out_x = 217; zoneinfo[i].out_y = 61;
            zoneinfo[i].music = ("silence");
            zoneinfo[i].death_zone = 7;
            i = 10;
            zoneinfo[i].name = ("Tower of the Western Sky");
            // The towers are wide strips, 300 by 50, rather than squares. Zones 11, 25 and 80
            // follow the same pattern.
            zoneinfo[i].w = 300;
            zoneinfo[i].h = 50;
            // Writes the default zero on purpose. The towers and zone 25 use tile 0, while towns
            // and rooms use 1702 and caves use 1703.
            zoneinfo[i].bg_tile = 0;
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 249; zoneinfo[i].out_y = 50;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 7;
            i = 11;
            zoneinfo[i].name = ("Tower of the Eastern Sky");
            zoneinfo[i].w = 300;
            zoneinfo[i].h = 50;
            zoneinfo[i].bg_tile = 0;
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 295; zoneinfo[i].out_y = 11;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 7;
            i = 12;
            // This camp is flagged safe but sets no safe_x or safe_y. Both stay zero.
            zoneinfo[i].name = ("Traveling Merchant Camp"); zoneinfo[i].safe = 1;
            zoneinfo[i].w = zoneinfo[i].h = 11;
            zoneinfo[i].bg_tile = 1702;
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 239; zoneinfo[i].out_y = 35;
            zoneinfo[i].music = ("silence");
            zoneinfo[i].death_zone = 7;
            i = 13;
            zoneinfo[i].name = ("Bandit Camp"); zoneinfo[i].safe = 1;
            zoneinfo[i].w = zoneinfo[i].h = 11;
            zoneinfo[i].bg_tile = 1702;
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 227; zoneinfo[i].out_y = 15;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 7;
            i = 14;
            zoneinfo[i].name = ("Breckerton");
            zoneinfo[i].safe = 1;
            zoneinfo[i].w = zoneinfo[i].h = 50;
            zoneinfo[i].bg_tile = 1702;  //	breckerton town
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 213; zoneinfo[i].out_y = 74;
            zone.autosave = 1;
            zoneinfo[i].map = 1;
            zoneinfo[i].music = ("town");
            zoneinfo[i].safe_x = 25; zoneinfo[i].safe_y = 21;
            zoneinfo[i].death_zone = 14;
            i = 15;
            zoneinfo[i].name = ("Spinebreak Caverns");
            // At 150x150, this is one of the larger caves. It respawns in Breckerton (14), as
            // zones 17 to 21 do.
            zoneinfo[i].w = zoneinfo[i].h = 150;
            zoneinfo[i].bg_tile = 1703;
            zoneinfo[i].dark = 1;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 14;
            i = 16;
            zoneinfo[i].name = ("Larkwood Mines");
            // Zone 16 sets no out_zone or death_zone, so both remain zero. Its map = 0 also
            // matches the default.
            zoneinfo[i].w = zoneinfo[i].h = 200;
            zoneinfo[i].bg_tile = 1703;
            zoneinfo[i].dark = 1;
            zoneinfo[i].map = 0;
            zoneinfo[i].music = ("dungeon");
            i = 17;
            // safe = 0 restates the default. Zones 17 to 20 are identical except for their
            // overworld exit points.
            zoneinfo[i].name = (""); zoneinfo[i].safe = 0;
            zoneinfo[i].w = zoneinfo[i].h = 35;
            zoneinfo[i].bg_tile = 1702;
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 198; zoneinfo[i].out_y = 67;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 14;
            i = 18;
            zoneinfo[i].name = (""); zoneinfo[i].safe = 0;
            zoneinfo[i].w = zoneinfo[i].h = 35;
            zoneinfo[i].bg_tile = 1702;
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 184; zoneinfo[i].out_y = 142;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 14;
            i = 19;
            zoneinfo[i].name = (""); zoneinfo[i].safe = 0;
            zoneinfo[i].w = zoneinfo[i].h = 35;
            zoneinfo[i].bg_tile = 1702;
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 246; zoneinfo[i].out_y = 121;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 14;
            i = 20;
            zoneinfo[i].name = (""); zoneinfo[i].safe = 0;
            zoneinfo[i].w = zoneinfo[i].h = 35;
            zoneinfo[i].bg_tile = 1702;
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 230; zoneinfo[i].out_y = 135;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 14;
            i = 21;
            zoneinfo[i].name = ("Abandoned Build Site"); zoneinfo[i].safe = 1;
            zoneinfo[i].w = zoneinfo[i].h = 15;
            zoneinfo[i].bg_tile = 1702;
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 285; zoneinfo[i].out_y = 199;

            zone.autosave = 1;
            zoneinfo[i].music = "town";
            zoneinfo[i].death_zone = 14;
            i = 22;
            zoneinfo[i].name = ("Clarrow");
            zoneinfo[i].safe = 1;
            zoneinfo[i].w = zoneinfo[i].h = 50;
            zoneinfo[i].bg_tile = 1702;
            // Snow is applied zone by zone. Zones 22, 23, 26 to 33 and 48 set it, while the
            // Norwind Library (24) does not.
            zoneinfo[i].env_source = TEXTURE_ENV_SNOW;
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 107; zoneinfo[i].out_y = 103;
            zone.autosave = 1;
            zoneinfo[i].map = 1;
            zoneinfo[i].music = ("town");
            zoneinfo[i].safe_x = 24; zoneinfo[i].safe_y = 25;
            zoneinfo[i].death_zone = 22;
            i = 23;
            zoneinfo[i].name = ("Norwind");
            zoneinfo[i].safe = 1;
            zoneinfo[i].w = zoneinfo[i].h = 25;
            zoneinfo[i].bg_tile = 1702;
            zoneinfo[i].env_source = TEXTURE_ENV_SNOW;
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 99; zoneinfo[i].out_y = 18;
            zone.autosave = 1;
            zoneinfo[i].map = 1;
            zoneinfo[i].music = ("town");
            zoneinfo[i].safe_x = 12; zoneinfo[i].safe_y = 12;
            zoneinfo[i].death_zone = 23;
            i = 24;
            zoneinfo[i].name = ("Norwind Library");
            zoneinfo[i].safe = 1;
            zoneinfo[i].w = zoneinfo[i].h = 25;
            zoneinfo[i].bg_tile = 1703;
            // The library exits to the same overworld tile as Norwind, (99, 18). Leaving either
            // zone lands in the same place.
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 99; zoneinfo[i].out_y = 18;
            zoneinfo[i].map = 1;
            zoneinfo[i].music = ("town");
            zoneinfo[i].death_zone = 23;
            i = 25;
            // This name comes from the zone_name helper with this slot's index, not from a literal
            // string.
            zoneinfo[i].name = zone_name(i);
            zoneinfo[i].w = 300;
            zoneinfo[i].h = 50;
            zoneinfo[i].bg_tile = 0;
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 189; zoneinfo[i].out_y = 8;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 23;
            i = 26;
            zoneinfo[i].name = (""); zoneinfo[i].safe = 0;
            zoneinfo[i].w = zoneinfo[i].h = 35;
            zoneinfo[i].bg_tile = 1702;   //	warbear		cold
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 142; zoneinfo[i].out_y = 81;
            zoneinfo[i].env_source = TEXTURE_ENV_SNOW;
            zoneinfo[i].music = ("dungeon");
            // Zones 26 to 31 respawn in Clarrow (22).
            zoneinfo[i].death_zone = 22;
            i = 27;
            zoneinfo[i].name = (""); zoneinfo[i].safe = 0;
            zoneinfo[i].w = zoneinfo[i].h = 35;
            zoneinfo[i].bg_tile = 1702;   //	crimson night		cold
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 144; zoneinfo[i].out_y = 74;
            zoneinfo[i].env_source = TEXTURE_ENV_SNOW;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 22;
            i = 28;
            zoneinfo[i].name = (""); zoneinfo[i].safe = 0;
            zoneinfo[i].w = zoneinfo[i].h = 35;
            zoneinfo[i].bg_tile = 1702;   //	orc		cold
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 96; zoneinfo[i].out_y = 41;
            zoneinfo[i].env_source = TEXTURE_ENV_SNOW;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 22;
            i = 29;
            zoneinfo[i].name = (""); zoneinfo[i].safe = 0;
            zoneinfo[i].w = zoneinfo[i].h = 35;
            zoneinfo[i].bg_tile = 1702;   //	canceler		cold
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 152; zoneinfo[i].out_y = 33;
            zoneinfo[i].env_source = TEXTURE_ENV_SNOW;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 22;
            i = 30;
            zoneinfo[i].name = (""); zoneinfo[i].safe = 0;
            zoneinfo[i].w = zoneinfo[i].h = 35;
            zoneinfo[i].bg_tile = 1702;   //	icefang		cold
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 119; zoneinfo[i].out_y = 17;
            zoneinfo[i].env_source = TEXTURE_ENV_SNOW;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 22;
            i = 31;
            zoneinfo[i].name = (""); zoneinfo[i].safe = 0;
            zoneinfo[i].w = zoneinfo[i].h = 35;
            zoneinfo[i].bg_tile = 1702;   //	mage		cold
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 93; zoneinfo[i].out_y = 7;
            zoneinfo[i].env_source = TEXTURE_ENV_SNOW;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 22;
            i = 32;
            zoneinfo[i].name = (""); zoneinfo[i].safe = 0;
            zoneinfo[i].w = zoneinfo[i].h = 35;
            zoneinfo[i].bg_tile = 1702;   //	Blood Elemental		cold
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 186; zoneinfo[i].out_y = 26;
            zoneinfo[i].env_source = TEXTURE_ENV_SNOW;
            zoneinfo[i].music = ("dungeon");
            // Unlike its neighbours, zone 32 respawns in Norwind (23) rather than Clarrow.
            zoneinfo[i].death_zone = 23;
            i = 33;
            zoneinfo[i].name = ("Caverns of Cold Sorrow");
            zoneinfo[i].w = zoneinfo[i].h = 100;
            zoneinfo[i].bg_tile = 1703;
            zoneinfo[i].dark = 1;
            zoneinfo[i].env_source = TEXTURE_ENV_SNOW;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 22;
            i = 34;
            zoneinfo[i].name = ("Solace");
            zoneinfo[i].safe = 1;
            // Solace uses slow_bg and no bg_tile, and it sets no out_zone. So out_zone, out_x and
            // out_y all stay zero.
            zoneinfo[i].slow_bg = 5131;
            zoneinfo[i].w = zoneinfo[i].h = 35;
            zoneinfo[i].music = ("solace");
            zoneinfo[i].safe_x = 17; zoneinfo[i].safe_y = 16;
            zoneinfo[i].death_zone = 34;
            i = 35;
            zoneinfo[i].name = ("Cinderstorm");
            zoneinfo[i].w = zoneinfo[i].h = 150;
            // Cinderstorm uses the same background tile as the overworld, 1514. It is the hub that
            // zones 37 to 43 exit into.
            zoneinfo[i].bg_tile = 1514;
            zoneinfo[i].env_source = TEXTURE_ENV_FIRE;
            zoneinfo[i].music = ("cinderstorm");
            zoneinfo[i].death_zone = 34;
            i = 36;
            zoneinfo[i].name = ("Crypt of Embers");
            zoneinfo[i].w = zoneinfo[i].h = 200;
            zoneinfo[i].bg_tile = 1703;
            zoneinfo[i].dark = 1;
            zoneinfo[i].env_source = TEXTURE_ENV_FIRE;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 34;
            i = 37;
            zoneinfo[i].name = ("Smoldering Thicket");
            // The square size of this zone is 75.
            zoneinfo[i].w = zoneinfo[i].h = 75;
            zoneinfo[i].bg_tile = 1702;   //	dark roots in front of kraski's cave
            // Zones from here through the zone 43 entry exit into Cinderstorm (35), not the
            // overworld. Their out_x and out_y are Cinderstorm coordinates.
            zoneinfo[i].out_zone = 35; zoneinfo[i].out_x = 68; zoneinfo[i].out_y = 77;
            zoneinfo[i].env_source = TEXTURE_ENV_FIRE;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 34;
            // From here on, no two of the zone indices may be equal,
            // or the later block silently overwrites the earlier zone.
            i = 38;
            zoneinfo[i].name = (""); zoneinfo[i].safe = 0;
            zoneinfo[i].w = zoneinfo[i].h = 35;
            zoneinfo[i].bg_tile = 1702;   //	3rd type icefiend zone near kraski
            // (53, 130) lies within Cinderstorm's 150x150 grid, which bounds all the exits in this
            // group.
            zoneinfo[i].out_zone = 35; zoneinfo[i].out_x = 53; zoneinfo[i].out_y = 130;
            zoneinfo[i].env_source = TEXTURE_ENV_FIRE;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 34;
            i = 39;
            zoneinfo[i].name = (""); zoneinfo[i].safe = 0;
            zoneinfo[i].w = zoneinfo[i].h = 35;
            zoneinfo[i].bg_tile = 1702;   //	rarr zone near kraski
            zoneinfo[i].out_zone = 35; zoneinfo[i].out_x = 105; zoneinfo[i].out_y = 112;
            zoneinfo[i].env_source = TEXTURE_ENV_FIRE;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 34;
            i = 40;
            zoneinfo[i].name = (""); zoneinfo[i].safe = 0;
            zoneinfo[i].w = zoneinfo[i].h = 35;
            zoneinfo[i].bg_tile = 1702;   //	inside balazar's house		kraski
            zoneinfo[i].out_zone = 35; zoneinfo[i].out_x = 28; zoneinfo[i].out_y = 83;
            zoneinfo[i].env_source = TEXTURE_ENV_FIRE;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 34;
            i = 41;
            zoneinfo[i].name = (""); zoneinfo[i].safe = 0;
            zoneinfo[i].w = zoneinfo[i].h = 35;
            zoneinfo[i].bg_tile = 1702;   //	kraski interior
            zoneinfo[i].out_zone = 35; zoneinfo[i].out_x = 116; zoneinfo[i].out_y = 68;
            zoneinfo[i].env_source = TEXTURE_ENV_FIRE;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 34;
            i = 42;
            zoneinfo[i].name = (""); zoneinfo[i].safe = 0;
            zoneinfo[i].w = zoneinfo[i].h = 35;
            zoneinfo[i].bg_tile = 1702;   //	kraski - bent valley of the blazing dragon 
            zoneinfo[i].out_zone = 35; zoneinfo[i].out_x = 13; zoneinfo[i].out_y = 39;
            zoneinfo[i].env_source = TEXTURE_ENV_FIRE;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 34;
            i = 43;
            zoneinfo[i].name = (""); zoneinfo[i].safe = 0;
            zoneinfo[i].w = zoneinfo[i].h = 35;
            zoneinfo[i].bg_tile = 1702;   //	bent elemental
            zoneinfo[i].out_zone = 35; zoneinfo[i].out_x = 136; zoneinfo[i].out_y = 36;
            zoneinfo[i].env_source = TEXTURE_ENV_FIRE;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 34;
            i = 44;
            // Cratos becomes the default respawn for the generic zones filled in the loop further
            // down.
            zoneinfo[i].name = ("Cratos");
            zoneinfo[i].safe = 1;
            zoneinfo[i].w = zoneinfo[i].h = 25;
            zoneinfo[i].bg_tile = 1702;  //	cratos village
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 253; zoneinfo[i].out_y = 291;
            zone.autosave = 1;
            zoneinfo[i].map = 1;
            zoneinfo[i].music = ("town");
            zoneinfo[i].safe_x = 10; zoneinfo[i].safe_y = 21;
            zoneinfo[i].death_zone = 44;
            i = 45;
            zoneinfo[i].name = ("Abandoned Village");
            zoneinfo[i].safe = 1;
            zoneinfo[i].w = zoneinfo[i].h = 25;
            zoneinfo[i].bg_tile = 1702;
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 182; zoneinfo[i].out_y = 281;
            zoneinfo[i].map = 1;
            // This assignment runs only when last_music is not "silence". The music field
            // therefore depends on what played before load_zones was called.
            if (last_music != "silence") zoneinfo[i].music = ("silence");
            zoneinfo[i].death_zone = 44;
            i = 46;
            zoneinfo[i].name = ("Tainted Caverns");
            zoneinfo[i].w = zoneinfo[i].h = 150;
            zoneinfo[i].bg_tile = 1703;
            zoneinfo[i].dark = 1;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 44;
            i = 47;
            zoneinfo[i].name = ("Thundraka");
            zoneinfo[i].safe = 1;
            // Thundraka is 25 wide and 35 tall. The safe point (11, 12) has to fit inside both
            // limits.
            zoneinfo[i].w = 25; zoneinfo[i].h = 35;
            zoneinfo[i].bg_tile = 1702;
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 118; zoneinfo[i].out_y = 259;
            zone.autosave = 1;
            zoneinfo[i].map = 1;
            zoneinfo[i].music = "town";
            zoneinfo[i].safe_x = 11; zoneinfo[i].safe_y = 12;
            zoneinfo[i].death_zone = 47;
            i = 48;
            zoneinfo[i].name = ("Thunderhead Mines");
            zoneinfo[i].w = zoneinfo[i].h = 100;
            zoneinfo[i].bg_tile = 1703;
            zoneinfo[i].dark = 1;
            // The only dark cave with the snow environment.
            zoneinfo[i].env_source = TEXTURE_ENV_SNOW;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 47;
            i = 49;
            zoneinfo[i].name = ("Depths of Kalgor");
            zoneinfo[i].w = zoneinfo[i].h = 250;
            zoneinfo[i].bg_tile = 1703;
            zoneinfo[i].dark = 1;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 47;
            i = 50;
            zoneinfo[i].name = (""); zoneinfo[i].safe = 1;
            zoneinfo[i].w = zoneinfo[i].h = 25;
            zoneinfo[i].bg_tile = 1702;
            // Zones 50 and 80 share the overworld exit (110, 236).
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 110; zoneinfo[i].out_y = 236;
            zoneinfo[i].map = 1;
            zoneinfo[i].music = ("silence");
            zoneinfo[i].death_zone = 47;
            i = 51;
            zoneinfo[i].name = (""); zoneinfo[i].safe = 1;
            zoneinfo[i].w = zoneinfo[i].h = 25;
            zoneinfo[i].bg_tile = 1702;
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 225; zoneinfo[i].out_y = 293;
            zoneinfo[i].music = ("silence");
            // Zone 51 exits at (225, 293), near Cratos at (253, 291), and uses Cratos as its
            // death_zone.
            zoneinfo[i].death_zone = 44;
            // Slots from 52 up to, but not including, 78 become generic 35x35
            // side zones.
            i = 52;
            // The loop stops at 78, so its last slot is 77. Slot 78 and the slots after it are
            // written by hand below, which overwrites nothing the loop set.
            for (; i < 78; i++)
            {
                zoneinfo[i].name = ("");
                zoneinfo[i].w = zoneinfo[i].h = 35;
                zoneinfo[i].bg_tile = 1702;
                // Every generic zone exits to the overworld. Its exit tile comes from the NPC
                // whose to_zone points at it.
                zoneinfo[i].out_zone = 1;
                zoneinfo[i].death_zone = 44;
                // The scan has no break. If several NPCs point at the same zone, the last one in
                // the npc array sets out_x and out_y. Once death_zone becomes 47 it is never set
                // back, so NPCs at x = 110 and then x = 225 leave out_x at 225 but death_zone at
                // 47.
                for (i2 = 0; i2 < npcs; i2++)
                    if (npc[i2].to_zone == i)
                    {
                        // way[0] is the NPC's first waypoint. If no NPC targets this slot, out_x
                        // and out_y stay zero.
                        zoneinfo[i].out_x = npc[i2].way[0].x; zoneinfo[i].out_y = npc[i2].way[0].y;
                        // Respawn is chosen by overworld position: an entrance with x below 168
                        // respawns in Thundraka (47), otherwise in Cratos (44). For
                        // example, an NPC at x = 110 gives Thundraka, and x = 225 keeps 44.
                        if (zoneinfo[i].out_x < 168) zoneinfo[i].death_zone = 47;			//	make sure other zones such as sellinv are linked with sane npc locations
                    }
                // The music is set after the scan and does not depend on it.
                zoneinfo[i].music = ("dungeon");
            }
            i = 78;
            // Zones 78 and 81 are identical except for their names. Both are 250x250 and use the
            // hall environment.
            zoneinfo[i].name = ("Forge of the Ancients");
            zoneinfo[i].w = zoneinfo[i].h = 250;
            zoneinfo[i].bg_tile = 1703;
            zoneinfo[i].dark = 1;
            zoneinfo[i].env_source = TEXTURE_ENV_HALL;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 47;
            // The blocks are written out of numeric order (78, 81, 79, 80). Order does not matter
            // here because no two blocks share an index.
            i = 81;
            zoneinfo[i].name = ("Crypt of the Dwarf King");
            zoneinfo[i].w = zoneinfo[i].h = 250;
            zoneinfo[i].bg_tile = 1703;
            zoneinfo[i].dark = 1;
            zoneinfo[i].env_source = TEXTURE_ENV_HALL;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 47;
            i = 79;
            zoneinfo[i].name = ("Old Mine Tunnel");
            // The mine tunnel is 25 wide and 100 tall. It sets no out_zone, so its exit fields
            // stay zero.
            zoneinfo[i].w = 25;
            zoneinfo[i].h = 100;
            zoneinfo[i].bg_tile = 1703;
            zoneinfo[i].dark = 1;
            zoneinfo[i].safe = 1;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 47;
            i = 80;
            zoneinfo[i].name = ("Zeffrin's Tower");
            zoneinfo[i].w = 200; zoneinfo[i].h = 50;
            zoneinfo[i].bg_tile = 0;
            zoneinfo[i].out_zone = 1; zoneinfo[i].out_x = 110; zoneinfo[i].out_y = 236;
            zoneinfo[i].music = ("dungeon");
            zoneinfo[i].death_zone = 47;
            // Slots 82 to 100 and 108 to 149 keep only the reset-loop values. Dragonreach starts
            // the last group, and zones 102 to 106 respawn here.
            i = 101;
            zoneinfo[i].name = ("Dragonreach");
            zoneinfo[i].safe = 1;
            // Slot 101 sets no bg_tile, so bg_tile stays zero. Its background comes from slow_bg
            // 1749, which zones 102 to 106 share.
            zoneinfo[i].slow_bg = 1749;
            zoneinfo[i].w = zoneinfo[i].h = 50;
            zoneinfo[i].death_zone = 101;
            zone.autosave = 1;
            zoneinfo[i].music = ("solace");
            zoneinfo[i].safe_x = 24; zoneinfo[i].safe_y = 23;
            i = 102;
            zoneinfo[i].name = ("Dream of the Wisp");
            zoneinfo[i].w = zoneinfo[i].h = 200;
            zoneinfo[i].slow_bg = 1749;
            zoneinfo[i].music = ("cinderstorm");
            zoneinfo[i].death_zone = 101;
            zoneinfo[i].safe_x = 24; zoneinfo[i].safe_y = 24;
            // add_zonedrops_dr is called for zones 102 to 106 only, each time after that zone's
            // fields are set. Zone 107 does not call it.
            add_zonedrops_dr(i);
            i = 103;
            zoneinfo[i].name = ("Abberation of the East");
            // Zones 103 to 105 are 300 wide, with heights of 150 or 200.
            zoneinfo[i].w = 300; zoneinfo[i].h = 150;
            zoneinfo[i].slow_bg = 1749;
            zoneinfo[i].music = ("cinderstorm");
            zoneinfo[i].death_zone = 101;
            add_zonedrops_dr(i);
            i = 104;
            zoneinfo[i].name = ("Delusion of the West");
            zoneinfo[i].w = 300; zoneinfo[i].h = 150;
            zoneinfo[i].slow_bg = 1749;
            zoneinfo[i].music = ("cinderstorm");
            zoneinfo[i].death_zone = 101;
            add_zonedrops_dr(i);
            i = 105;
            zoneinfo[i].name = ("Nightmare of Spinebreak");
            zoneinfo[i].w = 300; zoneinfo[i].h = 200;
            zoneinfo[i].slow_bg = 1749;
            zoneinfo[i].music = ("cinderstorm");
            zoneinfo[i].death_zone = 101;
            add_zonedrops_dr(i);
            i = 106;
            zoneinfo[i].name = ("Obsidia, Heart of Darkness");
            zoneinfo[i].w = zoneinfo[i].h = 300;
            // Zone 106 is the only one to set fight_bg and the Obsidia environment. It also has
            // its own map_texture, 6524.
            zoneinfo[i].env_source = TEXTURE_ENV_OBSIDIA;
            zoneinfo[i].dark = 1;
            zoneinfo[i].slow_bg = 1749;
            zoneinfo[i].fight_bg = 1749;
            zoneinfo[i].music = ("cinderstorm");
            zoneinfo[i].death_zone = 101;
            zoneinfo[i].map_texture = 6524;
            add_zonedrops_dr(i);
            // This last zone is 512x192, flagged dynamic, and has its level set to
            // 105. After defeat the party respawns in Larkwood (2), not
            // Dragonreach.
            i = 107;
            // Zone 107 is the only slot that sets dynamic and level. It uses its own slow_bg,
            // 6696, and sets no exit fields.
            zoneinfo[i].name = ("The Empyrean Ascent");
            zoneinfo[i].w = 512; zoneinfo[i].h = 192;
            zoneinfo[i].music = ("cinderstorm");
            zoneinfo[i].death_zone = 2;
            zoneinfo[i].dynamic = 1;
            zoneinfo[i].level = 105;
            zoneinfo[i].slow_bg = 6696;
        }
    }
}
