/*
 * Fills the shared tile table, which maps an integer tile index to a texture id and a source
 * rectangle on that texture, so other code can draw a sprite from its index alone. Single entries
 * are written inline. Runs of entries come from loops and from the helper calls build_tiles_9,
 * build_avatar, tile_set and new_tile, each given a start index and sheet coordinates, with start
 * indices spaced so one run ends before the next begins. Some entries also get a full or light
 * flag, and the first tile of an animation gets a frames count and a frame array listing the
 * indices that follow it. The same pass records the digit lookup number_tile, the NPC range and
 * count, and each class's starting tile. It ends by storing every entry's half width and half
 * height, which is why it must finish after all the rectangles are set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Com.Valnolor.Base;

namespace db1
{
	/// <summary>
	/// This is the main type for your game
	/// </summary>
	public partial class Game1 : Microsoft.Xna.Framework.Game
	{
		/// <summary>
		/// Works straight down the table with no branching on input, so changing a sheet layout
		/// means editing the matching hard-coded rectangle here. Nothing is cleared first. An index
		/// not written keeps what it held before, and an index written twice keeps the later write,
		/// so where a statement sits in this method matters only when two statements share an
		/// index.
		/// </summary>
		public void load_tiles ()
		{
			// t is the index being written. Single entries set it directly. The grid loops advance
			// it with t++ instead, and when those loops finish, t holds the next index after the
			// run.
			int t;
			// i serves both as a plain loop counter and as a running offset across nested loops.
			// Every loop that relies on it starting at zero resets it first. Near the NPC blocks
			// it also counts calls, and that count is stored in NEW_NPCS.
			int i;
			int y;
			// row selects which sheet row a grouped-strip loop is on. The if chains below turn it
			// into the row's top edge sy.
			int row;
			// In the three grouped-strip loops, sx is the left edge of a three-cell strip and
			// advances by 96 per group, while ix is a single 32-pixel column to the right of all
			// the strips and advances by 32 per group.
			int sx;
			int sy;
			int ix;
			t = 0;
			// number_tile maps a digit to its tile index. Digits 1 to 9 map to tiles 0 to 8 and
			// digit 0 maps to tile 9, so the glyphs on the sheet run 1 to 9 and then 0. For
			// example, number_tile[3] is 2, whose rect starts at x 128.
			number_tile [1] = t;
			tile [t].texture = TEXTURE_NUMBERS;
			// x is declared here rather than with the others and is reused later as the left edge
			// of a digit, as a grid column counter and as the sheet x of the NPC rows.
			int x=0;
			// Digit rects are written as (x, 0, right - x, 64), so the third argument gives the
			// width as the distance from x to the glyph's right edge. Here that is 32 - 0 = 32
			// pixels, and every digit is 64 pixels tall.
			tile [t].rect = new Rectangle (x, 0, 32 - x, 64);
			t = 1;
			number_tile [2] = t;
			tile [t].texture = TEXTURE_NUMBERS;
			x = 64;
			// Glyph starts are 64 apart, but the widths differ. For tiles 1 to 9 they come out as
			// 48, 48, 49, 47, 48, 46, 49, 48 and 54, so drawing code that lays out numbers cannot
			// assume a fixed width.
			tile [t].rect = new Rectangle (x, 0, 112 - x, 64);
			t = 2;
			number_tile [3] = t;
			tile [t].texture = TEXTURE_NUMBERS;
			x = 128;
			tile [t].rect = new Rectangle (x, 0, 176 - x, 64);
			t = 3;
			number_tile [4] = t;
			tile [t].texture = TEXTURE_NUMBERS;
			x = 192;
			// 241 - 192 gives 49, one pixel wider than the neighbouring digits.
			tile [t].rect = new Rectangle (x, 0, 241 - x, 64);
			t = 4;
			number_tile [5] = t;
			tile [t].texture = TEXTURE_NUMBERS;
			x = 256;
			tile [t].rect = new Rectangle (x, 0, 303 - x, 64);
			t = 5;
			number_tile [6] = t;
			tile [t].texture = TEXTURE_NUMBERS;
			x = 320;
			tile [t].rect = new Rectangle (x, 0, 368 - x, 64);
			t = 6;
			number_tile [7] = t;
			tile [t].texture = TEXTURE_NUMBERS;
			x = 384;
			tile [t].rect = new Rectangle (x, 0, 430 - x, 64);
			t = 7;
			number_tile [8] = t;
			tile [t].texture = TEXTURE_NUMBERS;
			x = 448;
			tile [t].rect = new Rectangle (x, 0, 497 - x, 64);
			t = 8;
			number_tile [9] = t;
			tile [t].texture = TEXTURE_NUMBERS;
			x = 512;
			tile [t].rect = new Rectangle (x, 0, 560 - x, 64);
			t = 9;
			number_tile [0] = t;
			tile [t].texture = TEXTURE_NUMBERS;
			x = 576;
			tile [t].rect = new Rectangle (x, 0, 630 - x, 64);
			// Tile 10 has no number_tile slot and is reached only by its index. Its rect runs from
			// x 35 to 63, width 28, which falls between the first glyph (0 to 31) and the second
			// (64 to 111).
			t = 10;
			tile [t].texture = TEXTURE_NUMBERS;
			x = 35;
			tile [t].rect = new Rectangle (x, 0, 63 - x, 64);//colon
			t = 11;
			// Tiles 11 to 20 form one row at y 0 on TEXTURE_TILES, each 32 pixels right of the
			// last, from x 736 to x 1024.
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (736, 0, 32, 32); //tree 1
			t = 12;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (768, 0, 32, 32); //tree 2
			t = 13;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (800, 0, 32, 32); //tree 3
			t = 14;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (832, 0, 32, 32); //tree 4
			t = 15;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (864, 0, 32, 32); //tree 5
			t = 16;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (896, 0, 32, 32);
			t = 17;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (928, 0, 32, 32);
			t = 18;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (960, 0, 32, 32);
			t = 19;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (992, 0, 32, 32);
			t = 20;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1024, 0, 32, 32);
			// From 30 the entries are single cells of mixed sizes. 31 is 64 by 32 and 33 is 120 by
			// 56, so the final loop gives 33 a centre of 60, 28.
			t = 30;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1952, 32, 32, 32);
			t = 31;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1760, 160, 64, 32); //magician jumps
			t = 32;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (16, 464, 32, 32);
			t = 33;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (320, 452, 120, 56);
			t = 34;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (456, 456, 32, 32); //arrow up
			t = 35;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (256, 456, 32, 32); //left arrow
			t = 36;
			tile [t].texture = TEXTURE_TILES;
			// 36 to 43 step 64 along y 488 from x 680 to 1128, so each 32-pixel cell has 32 unused
			// pixels after it. Entries 1678 to 1682 later continue the same row from x 1192 to
			// 1448.
			tile [t].rect = new Rectangle (680, 488, 32, 32);
			t = 37;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (744, 488, 32, 32);
			t = 38;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (808, 488, 32, 32); //inv_preview
			t = 39;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (872, 488, 32, 32); //drop_confirm
			t = 40;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (936, 488, 32, 32);
			t = 41;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1000, 488, 32, 32);
			t = 42;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1064, 488, 32, 32);
			t = 43;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1128, 488, 32, 32);
			t = 44;
			// Tile 44 is the first entry to use TEXTURE_TEXTURES. The texture id picks the sheet,
			// so the same coordinates mean different art depending on which id sits beside them.
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (768, 224, 32, 32); //flame 1
			t = 45;
			tile [t].texture = TEXTURE_TILES;
			// 45 is a 30 by 30 cell at (33, 1), so its centre comes out as 15, 15.
			tile [t].rect = new Rectangle (33, 1, 30, 30);

			// From 1500 the entries are mostly 32 by 32 cells on TEXTURE_TEXTURES, each listed
			// explicitly because their positions on the sheet do not follow one pattern.
			t = 1500;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (32, 64, 32, 32); //townscene grass

			t = 1501;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (0, 128, 32, 32); //townscene cave
			t = 1502;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (32, 128, 32, 32); //townscene grass

			t = 1503;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (0, 160, 32, 32); //townscene cave
			t = 1504;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (32, 160, 32, 32); //townscene grass

			t = 1505;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (0, 32, 32, 32); //townscene trees
			t = 1506;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (64, 32, 32, 32); //townscene trees

			t = 1507;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (0, 96, 32, 32); //townscene trees
			t = 1508;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (64, 96, 32, 32); //townscene trees

			t = 1509;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (0, 64, 32, 32); //townscene trees
			t = 1510;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (32, 32, 32, 32); //townscene trees

			t = 1511;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (64, 64, 32, 32); //townscene trees
			t = 1512;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (32, 96, 32, 32); //townscene trees

			t = 1513;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (160, 224, 32, 32);
			// full is written as 1 only on selected entries: here and in the loops after the
			// build_tiles_9 calls. This method never writes 0, so every other entry keeps whatever
			// value it held.
			tile [t].full = 1;

			t = 1514;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (1856, 352, 32, 32); //group
			// 1514 starts a three-frame animation. frames holds the count, and frame lists the
			// indices 1514, 1515 and 1516. The next two entries must therefore stay at exactly
			// those indices, with rects continuing 32 pixels right (1856, 1888, 1920 at y 352).
			// Only the first tile of the group carries the array.
			tile [t].frames = 3;
			// The array is sized from the count just stored, so the count always equals the number
			// of listed indices. Each frame[k] is t + k.
			tile [t].frame = new int[tile [t].frames];
			tile [t].frame [0] = t;
			tile [t].frame [1] = t + 1;
			tile [t].frame [2] = t + 2;
			t = 1515;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (1888, 352, 32, 32); //group
			t = 1516;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (1920, 352, 32, 32); //group

			// Each build_tiles_9 call gets a start index, sheet x, sheet y and texture id. The
			// calls start nine apart (1518, 1527, 1536 and so on up to 1635), so moving one start
			// means moving all the calls that follow it.
			build_tiles_9 (1518, 384, 32, TEXTURE_TEXTURES);
			build_tiles_9 (1527, 480, 32, TEXTURE_TEXTURES);
			// The offsets 0 to 8 match the nine-index spacing of the calls. They mark exactly the
			// block that starts at 1527 and no index of the blocks on either side.
			for (i = 0; i<9; i++)
				tile [1527 + i].full = 1; //cave brank
			build_tiles_9 (1536, 192, 32, TEXTURE_TEXTURES);
			build_tiles_9 (1545, 96, 32, TEXTURE_TEXTURES); //wood planks
			tile [1549].full = 1;
			build_tiles_9 (1554, 672, 32, TEXTURE_TEXTURES);
			// Covers 1545 to 1553, the block of the call at 1545, not the block at 1554 written
			// just above.
			for (i = 0; i<9; i++)
				tile [1545 + i].full = 1;//wood planks
			// 1563 starts at (384, 128), the same x as the 1518 block but 96 pixels, three cell
			// rows, lower. 1572 and 1581, 1536 and 1590, and 1545 and 1608 pair up the same way at
			// y 32 and y 128.
			build_tiles_9 (1563, 384, 128, TEXTURE_TEXTURES); 
			build_tiles_9 (1572, 288, 32, TEXTURE_TEXTURES);
			build_tiles_9 (1581, 288, 128, TEXTURE_TEXTURES);
			build_tiles_9 (1590, 192, 128, TEXTURE_TEXTURES); 
			build_tiles_9 (1599, 384, 32, TEXTURE_TEXTURES);
			build_tiles_9 (1608, 96, 128, TEXTURE_TEXTURES); 
			// As above, the loop covers exactly one nine-index block, 1608 to 1616. The loop below
			// does the same for 1635 to 1643. The other build_tiles_9 blocks get no full flag in
			// this method.
			for (i = 0; i<9; i++)
				tile [1608 + i].full = 1; 
			build_tiles_9 (1617, 96, 224, TEXTURE_TEXTURES);
			build_tiles_9 (1626, 0, 224, TEXTURE_TEXTURES);
			build_tiles_9 (1635, 896, 32, TEXTURE_TEXTURES); 
			for (i = 0; i<9; i++)
				tile [1635 + i].full = 1; 

			// From 1650 the entries return to TEXTURE_TILES with varied sizes.
			t = 1650;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (8, 712, 32, 32);
			t = 1651;
			tile [t].texture = TEXTURE_TILES;
			// 1651 and 1652 are 1 by 16 strips at neighbouring x 1329 and 1330. Integer halving
			// gives them cx 0 and cy 8.
			tile [t].rect = new Rectangle (1329, 8, 1, 16); 
			t = 1652;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1330, 8, 1, 16); 
			t = 1653;
			tile [t].texture = TEXTURE_TILES;
			// A 12 by 12 cell, centre 6, 6.
			tile [t].rect = new Rectangle (1704, 8, 12, 12); 
			t = 1654;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (288, 544, 32, 32); 
			t = 1655;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (320, 512, 32, 32); 
			t = 1656;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (256, 512, 32, 32); 
			t = 1657;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (0, 512, 32, 32); 
			// 1657 to 1659 form a three-frame group left to right on y 512 at x 0, 32 and 64. The
			// same layout follows at 1672 with x 352, 384 and 416.
			tile [t].frames = 3;
			tile [t].frame = new int[tile [t].frames];
			tile [t].frame [0] = t;
			tile [t].frame [1] = t + 1;
			tile [t].frame [2] = t + 2;
			t = 1658;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (32, 512, 32, 32);
			t = 1659;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (64, 512, 32, 32);

			t = 1660;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (192, 512, 32, 32); 

			t = 1661;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (224, 544, 32, 32); 
			t = 1662;
			tile [t].texture = TEXTURE_TILES; 
			// 1662 and 1663 are square regions of 288 and 128 pixels, whose centres the final loop
			// sets to 144 and 64.
			tile [t].rect = new Rectangle (1696, 512, 288, 288); 

			t = 1663;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1536, 480, 128, 128); 

			t = 1664;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (32, 640, 32, 32); 

			t = 1665;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (160, 544, 32, 32); 
			// light is set to 1 on only six entries in this method: 1665, 1666, 1739, 4524, 4897
			// and 4900. Like full, it is never cleared here.
			tile [t].light = 1;
			t = 1666;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (512, 512, 32, 32); 
			tile [t].light = 1;
			t = 1667;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (96, 544, 32, 32); 
			t = 1668;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (480, 512, 32, 32); 
			t = 1669;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (128, 512, 32, 32); 
			t = 1670;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (448, 512, 32, 32); 
			t = 1671;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (640, 512, 32, 32); 
			  
			t = 1672;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (352, 512, 32, 32); 
			tile [t].frames = 3;
			tile [t].frame = new int[tile [t].frames];
			tile [t].frame [0] = t;
			tile [t].frame [1] = t + 1;
			tile [t].frame [2] = t + 2;
			t = 1673;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (384, 512, 32, 32);
			t = 1674;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (416, 512, 32, 32);

			t = 1675;
			tile [t].texture = TEXTURE_SCENE_GRASS;
			// Scene backgrounds take a rectangle at the origin of their own sheet: 700 by 400,
			// the same size used for every scene sheet below.
			tile [t].rect = new Rectangle (0, 0, 700, 400);

			// Scene backgrounds take consecutive indices 1675 to 1677. Further ones sit at 4602,
			// 4603, 5053, 5167, 5168, 5551, 5552 and 5594. After the final loop, each has the
			// centre 350, 200.
			t = 1676;
			tile [t].texture = TEXTURE_SCENE_CAVE;
			tile [t].rect = new Rectangle (0, 0, 700, 400);

			t = 1677;
			tile [t].texture = TEXTURE_SCENE_SNOW;
			tile [t].rect = new Rectangle (0, 0, 700, 400);

			t = 1678;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1192, 488, 32, 32);

			t = 1679;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1256, 488, 32, 32); 

			t = 1680;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1320, 488, 32, 32); 

			t = 1681;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1384, 488, 32, 32); 

			t = 1682;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1448, 488, 32, 32);

			t = 1683;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1456, 560, 32, 32); 

			t = 1684;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1384, 552, 32, 32); 

			t = 1685;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1344, 544, 32, 32); 

			t = 1686;
			tile [t].texture = TEXTURE_TILES;
			// 1686 to 1688 are 31 by 16 cells stepping 32 across at y 8. With an odd width,
			// integer halving gives cx 15 rather than 15.5.
			tile [t].rect = new Rectangle (1760, 8, 31, 16); //number X
			t = 1687;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1792, 8, 31, 16); 

			t = 1688;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1824, 8, 31, 16); 

			t = 1689;
			tile [t].texture = TEXTURE_TILES;
			// 1689 takes x 0 of row y 672, and the particle loop below takes x 32 to 256 of the
			// same row.
			tile [t].rect = new Rectangle (0, 672, 32, 32); 
			// TS_PARTICLE + i for i from 0 to 7 gives x = 32 + i * 32, so particle 0 is at (32,
			// 672) and particle 7 is at (256, 672).
			for (i=0; i<8; i++) {
				t = TS_PARTICLE + i;
				tile [t].texture = TEXTURE_TILES;
				tile [t].rect = new Rectangle (32 + i * 32, 672, 32, 32); 
			}

			//cave theme
			t = 1700;
			// The cave entries pick scattered cells on TEXTURE_TEXTURES, so each rect is written
			// out rather than computed.
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (480, 128, 32, 32); 
			t = 1701;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (512, 128, 32, 32); 
			t = 1702;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (128, 352, 32, 32); 
			t = 1703;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (192, 224, 32, 32); 
			t = 1704;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (0, 320, 32, 32); 
			t = 1705;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (0, 352, 32, 32); 

			build_tiles_9 (1706, 96, 320,TEXTURE_TEXTURES);//1715

			t = 1716;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (64, 352, 32, 32); 
			t = 1717;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (64, 320, 32, 32); 
			t = 1718;
			tile [t].texture = TEXTURE_TEXTURES;
			// 1718 and 1719 share x 608, with the lower cell (y 480) first and the upper (y 448)
			// second. 1720 to 1723 cover the four cells at x 32 to 64 and y 384 to 416 in the
			// order left-top, left-bottom, right-bottom, right-top.
			tile [t].rect = new Rectangle (608, 480, 32, 32); 
			t = 1719;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (608, 448, 32, 32); 
			t = 1720;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (32, 384, 32, 32); 
			t = 1721;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (32, 416, 32, 32); 
			t = 1722;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (64, 416, 32, 32); 
			t = 1723;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (64, 384, 32, 32); 
			t = 1724;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (32, 352, 32, 32); 

			build_tiles_9 (1725, 96, 448,TEXTURE_TEXTURES);//1734

			t = 1735;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (192, 448, 32, 32); 
			t = 1736;
			tile [t].texture = TEXTURE_TEXTURES;
			// 1736 to 1738 step down one column at x 672: y 416, 448, 480.
			tile [t].rect = new Rectangle (672, 416, 32, 32); //snow cave
			t = 1737;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (672, 448, 32, 32); 
			t = 1738;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (672, 480, 32, 32); 
			t = 1739;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].light = 1;
			tile [t].rect = new Rectangle (512, 448, 32, 32); 
			// 1739 and 1740 are a two-frame pair stacked vertically at x 512 (y 448, then 480),
			// and the first one is also flagged light.
			tile [t].frames = 2;
			tile [t].frame = new int[tile [t].frames];
			tile [t].frame [0] = t;
			tile [t].frame [1] = t + 1;
			t = 1740;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (512, 480, 32, 32); 
			t = 1741;
			tile [t].texture = TEXTURE_TILES;
			// 1741 and 1742 use TEXTURE_TILES even though the entries around them read from
			// TEXTURE_TEXTURES.
			tile [t].rect = new Rectangle (1568, 384, 32, 32); 
			t = 1742;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1984, 0, 32, 32); 

			//tower
			t = 1743;
			tile [t].texture = TEXTURE_TILES;
			// The tower entries mix sizes: one 64 by 64 piece, two 64 by 32 pieces whose left
			// edges are 72 apart (1888 and 1960), and two 16 by 32 pieces 32 apart (1984 and
			// 2016).
			tile [t].rect = new Rectangle (1888, 960, 64, 64); 
			t = 1744;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1888, 1056, 64, 32); 
			t = 1745;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1888 + 72, 1056, 64, 32); 
			t = 1746;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1984, 992, 16, 32); 
			t = 1747;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1984 + 32, 992, 16, 32); 
			t = 1748;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1886, 1120, 32, 32);

			t = 1749;
			tile [t].texture = TEXTURE_TEXTURES;
			// A 502 by 502 region; the final loop sets its centre to 251, 251.
			tile [t].rect = new Rectangle (1536, 832, 502, 502);

			//desert tomb - 9 tiles
			build_tiles_9 (4500, 800, 320, TEXTURE_TEXTURES);

			t = 4509;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (800, 448, 32, 32); //group
			// 4509 to 4511 form another three-frame group, at x 800, 832 and 864 on y 448.
			tile [t].frames = 3;
			tile [t].frame = new int[tile [t].frames];
			tile [t].frame [0] = t;
			tile [t].frame [1] = t + 1;
			tile [t].frame [2] = t + 2;
			t = 4510;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (832, 448, 32, 32);
			t = 4511;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (864, 448, 32, 32);

			t = 4512;
			tile [t].texture = TEXTURE_TEXTURES;
			// Ten 32 by 42 entries in two rows of five at y 448 and y 480. Each x is written as
			// base + 32, so the columns land at 1600, 1632, 1664, 1696 and 1728.
			tile [t].rect = new Rectangle (1568 + 32, 448, 32, 42); //reserved tiles
			t = 4513;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (1600 + 32, 448, 32, 42); //reserved tiles
			t = 4514;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (1632 + 32, 448, 32, 42); //reserved tiles
			t = 4515;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (1664 + 32, 448, 32, 42); //reserved tiles
			t = 4516;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (1696 + 32, 448, 32, 42); //reserved tiles
			t = 4517;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (1568 + 32, 480, 32, 42); //reserved tiles
			t = 4518;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (1600 + 32, 480, 32, 42); //reserved tiles
			t = 4519;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (1632 + 32, 480, 32, 42); //reserved tiles
			t = 4520;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (1664 + 32, 480, 32, 42); //reserved tiles
			t = 4521;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (1696 + 32, 480, 32, 42); //reserved tiles
			t = 4522;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1504, 416, 32, 32);
			t = 4523;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (32 + 320, 448, 32, 32);

			t = 4524;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].light = 1;
			tile [t].rect = new Rectangle (32 + 320, 448 + 0, 32, 32);
			// 4524 starts a four-frame group over 4524 to 4527, whose rects step 32 across from x
			// 352. Its first frame uses the same cell as 4523, written just above. 4528, at x 480,
			// is not part of the group.
			tile [t].frames = 4;
			tile [t].frame = new int[tile [t].frames];
			tile [t].frame [0] = t;
			tile [t].frame [1] = t + 1;
			tile [t].frame [2] = t + 2;
			tile [t].frame [3] = t + 3;

			t = 4525;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (32 + 352, 448, 32, 32);
			t = 4526;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (32 + 384, 448, 32, 32);
			t = 4527;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (32 + 416, 448, 32, 32);
			t = 4528;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (32 + 448, 448, 32, 32);
			t = 4529;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (256 + 512, 544, 32, 32);
			// The frames of 4529 and 4530 are 128 pixels apart on the sheet (x 768 and 896 at y
			// 544). Frame order comes from index order, not from where the cells sit next to each
			// other.
			tile [t].frames = 2;
			tile [t].frame = new int[tile [t].frames];
			tile [t].frame [0] = t;
			tile [t].frame [1] = t + 1;
			t = 4530;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (256 + 640, 544, 32, 32);
			t = 4531;
			tile [t].texture = TEXTURE_TEXTURES;
			// 4531 to 4534 step down one column at x 288, from y 384 to y 480.
			tile [t].rect = new Rectangle (-32 + 320, 384, 32, 32);
			t = 4532;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (-32 + 320, 416, 32, 32);
			t = 4533;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (-32 + 320, 448, 32, 32);
			t = 4534;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (-32 + 320, 480, 32, 32);
			t = 4535;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (-32 + 384, 480, 32, 32);
			t = 4536;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (0 + 320, 448, 32, 32);
			t = 4537;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (0 + 320, 416, 32, 32);
			t = 4538;
			tile [t].texture = TEXTURE_TEXTURES;
			// 4538 to 4541 run along y 320 at x 224, 256, 288 and 320.
			tile [t].rect = new Rectangle (224, 320, 32, 32);
			t = 4539;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (32 + 224, 320, 32, 32);
			t = 4540;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (288, 320, 32, 32);
			t = 4541;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (320, 320, 32, 32);
			t = 4542;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (32 + 0, 320, 32, 32); //cave map
			t = 4543;
			tile [t].texture = TEXTURE_TILES;
			// 4543 to 4545 continue along y 512 of TEXTURE_TILES from x 544.
			tile [t].rect = new Rectangle (544, 512, 32, 32);
			t = 4544;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (576, 512, 32, 32);
			t = 4545;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (609, 512, 32, 32);

			// The build_avatar calls get a start index, sheet x, sheet y and texture id. These
			// five start ten apart, from 4546 to 4586, matching the ten-index spacing of every
			// other build_avatar call in this method.
			build_avatar (4546, 1024, 704, TEXTURE_TEXTURES);
			build_avatar (4556, 1024, 736, TEXTURE_TEXTURES);
			build_avatar (4566, 512, 544, TEXTURE_TEXTURES);
			build_avatar (4576, 512, 512, TEXTURE_TEXTURES);
			build_avatar (4586, 768, 512, TEXTURE_TEXTURES);

			// Spell icons are one row at y 576. The count is 62, which is also
			// the column count of the item grid below.
			for (i = 0; i < 62; i++) {
				// TS_SPELLS + i for i from 0 to 61 gives x = i * 32 on y 576. Spell 10 is at x 320
				// and the last spell, 61, at x 1952.
				t = TS_SPELLS + i;
				tile [t].texture = TEXTURE_TILES;
				tile [t].rect = new Rectangle (i * 32, 576, 32, 32);
			}
			// i keeps counting across rows, so item n is at TS_ITEMS + y * 62 + x.
			// There are 12 rows starting at y 64, one row every 32 pixels.
			i = 0;
			// Twelve rows of 62 fill 744 item entries, from TS_ITEMS to TS_ITEMS + 743. For
			// example, row 2, column 5 is TS_ITEMS + 129 with rect (160, 128, 32, 32).
			for (y = 0; y < 12; y++) {
				for (x = 0; x < 62; x++) {
					t = TS_ITEMS + i;
					tile [t].texture = TEXTURE_TILES;
					tile [t].rect = new Rectangle (x * 32, 64 + y * 32, 32, 32);
					i++;
				}
			}

			// 4597 to 4601 are written out of order. Each of these statements targets a different
			// index, so their order relative to one another does not change the result.
			t = 4600;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1952, 224, 32, 32);
			t = 4599;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1920, 224, 32, 32);
			t = 4598;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1952, 96, 32, 32);
			t = 4597;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1920, 256, 32, 32);
			t = 4601;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1920, 288, 32, 32);
			// Tile 319, the bone items' icon, is set in the middle of the 4600 range. It lies in
			// the row of ten from 310, past the eight (310 to 317) that build_avatar fills there
			// later, near the end of this method, so that call leaves it.
			t = 319;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1952, 288, 32, 32);
			t = 4602;
			tile [t].texture = TEXTURE_SCENE_TOWER;
			tile [t].rect = new Rectangle (0, 0, 700, 400);
			t = 4603;
			tile [t].texture = TEXTURE_SCENE_DESERT;
			tile [t].rect = new Rectangle (0, 0, 700, 400);
			t = 4604;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1920, 192, 32, 32);
			t = 4605;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1952, 192, 32, 32);
			t = 4606;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (352, 544, 32, 32);
			t = 4607;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (384, 544, 32, 32);
			t = 4608;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (768, 768, 32, 32);
			// 4608 and 4609 form a two-frame pair at x 768 and 896 on y 768.
			tile [t].frames = 2;
			tile [t].frame = new int[tile [t].frames];
			tile [t].frame [0] = t;
			tile [t].frame [1] = t + 1;
			t = 4609;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (896, 768, 32, 32);
			t = 4610;
			tile [t].texture = TEXTURE_TILES;
			// A 128 by 32 strip, centre 64, 16.
			tile [t].rect = new Rectangle (1824, 832, 128, 32);
			t = 4611;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1792, 288, 32, 32);
			t = 4612;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1888, 288, 32, 32);
			t = 4613;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (192, 480, 32, 32);
			t = 4614;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (224, 480, 32, 32);
			t = 4615;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (224, 448, 32, 32);
			t = 4616;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (224, 224, 32, 32);
			t = 4617;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (224, 256, 32, 32);
			t = 4618;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (256, 224, 32, 32);
			t = 4619;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (256, 256, 32, 32);
			t = 4620;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (224, 288, 32, 32);
			t = 4621;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (256, 288, 32, 32);
			t = 4622;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (288, 288, 32, 32);
			t = 4623;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (320, 288, 32, 32);
			t = 4624;
			tile [t].texture = TEXTURE_TEXTURES;
			// 4624 is at (1888, 448). 4625 is the cell directly above it, 4626 the cell to its
			// right and 4627 the cell to its left.
			tile [t].rect = new Rectangle (1888, 448, 32, 32);
			t = 4625;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (1888, 416, 32, 32);
			t = 4626;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (1920, 448, 32, 32);
			t = 4627;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (1856, 448, 32, 32);
			t = 4628;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (1824, 416, 32, 32);
			// 4628/4629 and 4630/4631 are two-frame pairs, each stacked vertically at y 416 and y
			// 448, at x 1824 and x 1792.
			tile [t].frames = 2;
			tile [t].frame = new int[tile [t].frames];
			tile [t].frame [0] = t;
			tile [t].frame [1] = t + 1;
			t = 4629;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (1824, 448, 32, 32);
			t = 4630;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (1792, 416, 32, 32);
			tile [t].frames = 2;
			tile [t].frame = new int[tile [t].frames];
			tile [t].frame [0] = t;
			tile [t].frame [1] = t + 1;
			t = 4631;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (1792, 448, 32, 32);
			t = 4632;
			tile [t].texture = TEXTURE_TEXTURES;
			// 4632 and 4633 are stacked at x 576, y 64 and y 96.
			tile [t].rect = new Rectangle (576, 64, 32, 32);
			t = 4633;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (576, 96, 32, 32);
			t = 4634;
			// 4634 to 4637 lie on y 544 at x 544, 576, 512 and 480, listed in that order.
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (544, 544, 32, 32);
			t = 4635;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (576, 544, 32, 32);
			t = 4636;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (512, 544, 32, 32);
			t = 4637;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (480, 544, 32, 32);
			i = 0;
			// Sixteen entries, 4638 to 4653, on y 736 from x 160 to 640. t is the loop variable
			// here, so the column offset comes from i, which must be reset to 0 beforehand.
			for (t = 4638; t < 4654; t++) {
				tile [t].texture = TEXTURE_TILES;
				tile [t].rect = new Rectangle (160 + i * 32, 736, 32, 32);
				i++;
			}
			t = 4659;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (448, 544, 32, 32);
			t = 4660;
			tile [t].texture = TEXTURE_TILES;
			// 4660 to 4664 run along y 672 from x 320 to 448.
			tile [t].rect = new Rectangle (320, 672, 32, 32);
			t = 4661;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (353, 672, 32, 32);
			t = 4662;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (384, 672, 32, 32);
			t = 4663;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (416, 672, 32, 32);
			t = 4664;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (448, 672, 32, 32);
			t = 4665;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1952, 256, 32, 32);
			t = 4666;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1152, 576, 32, 32);
			t = 4667;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1184, 576, 32, 32);
			i = 0;
			// Ten entries, 4668 to 4677, on y 736 from x 640 to 928.
			for (t = 4668; t < 4678; t++) {
				tile [t].texture = TEXTURE_TILES;
				tile [t].rect = new Rectangle (640 + i * 32, 736, 32, 32);
				i++;
			}
			t = 4678;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1216, 576, 32, 32);
			t = 4679;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1248, 576, 32, 32);
			i = 0;
			// Twenty-four entries per row: 4680 to 4703 on y 768, and 4720 to 4743 on y 800, both
			// from x 160 to 896. The indices 4704 to 4719 between the two runs are left to other
			// statements.
			for (t = 4680; t < 4704; t++) {
				tile [t].texture = TEXTURE_TILES;
				tile [t].rect = new Rectangle (160 + i * 32, 768, 32, 32);
				i++;
			}
			i = 0;
			for (t = 4720; t < 4744; t++) {
				tile [t].texture = TEXTURE_TILES;
				tile [t].rect = new Rectangle (160 + i * 32, 800, 32, 32);
				i++;
			}
			t = 4760;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1280, 576, 32, 32);
			t = 4761;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1312, 576, 32, 32);
			t = 4762;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (224, 352, 32, 32);
			t = 4763;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (256, 352, 32, 32);
			t = 4764;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1856, 288, 32, 32);
			t = 4765;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1824, 288, 32, 32);
			t = 4766;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1760, 832, 32, 32);
			t = 4767;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1728, 832, 32, 32);
			t = 4768;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1792, 192, 32, 32);
			t = 4769;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1792, 256, 32, 32);
			t = 4770;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1792, 224, 32, 32);
			t = 4771;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1760, 224, 32, 32);
			t = 4772;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1760, 192, 32, 32);
			t = 4773;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (896, 64, 32, 32);
			t = 4774;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1664, 256, 32, 32);
			t = 4775;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1696, 256, 32, 32);
			t = 4776;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1728, 256, 32, 32);
			t = 4777;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1760, 256, 32, 32);
			t = 4778;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1632, 256, 32, 32);
			t = 4779;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (256, 64, 32, 32);
			t = 4780;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (608, 544, 32, 32);
			t = 4781;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (640, 544, 32, 32);
			t = 4782;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (32, 800, 32, 32);
			t = 4783;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (256, 0, 32, 32);
			t = 4784;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (288, 0, 32, 32);
			// The face-card art of the blackjack cards (card_value tile2) has no known place in the
			// sheets; an empty rectangle draws nothing.
			t = 4822;
			tile [t].texture = TEXTURE_TILES;
			t = 4851;
			tile [t].texture = TEXTURE_TILES;
			t = 4866;
			tile [t].texture = TEXTURE_TILES;
			t = 4875;
			tile [t].texture = TEXTURE_TILES;
			t = 4890;
			tile [t].texture = TEXTURE_TILES;
			// A 64 by 64 cell at (64, 604), centre 32, 32.
			tile [t].rect = new Rectangle (64, 604, 64, 64);
			t = 4891;
			tile [t].texture = TEXTURE_TILES;
			// 4891 to 4895 are 32 by 32 cells on rows y 192 and y 224, between x 1632 and 1728.
			tile [t].rect = new Rectangle (1728, 192, 32, 32);
			t = 4892;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1728, 224, 32, 32);
			t = 4893;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1696, 192, 32, 32);
			t = 4894;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1632, 192, 32, 32);
			t = 4895;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1664, 192, 32, 32);
			t = 4896;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (352, 416, 32, 32);
			t = 4897;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (672, 544, 32, 32);
			tile [t].light = 1;
			t = 4898;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (736, 544, 32, 32);
			t = 4899;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (768, 544, 32, 32);
			t = 4900;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].light = 1;
			tile [t].rect = new Rectangle (1472, 448, 32, 32);
			// 4900 and 4901 form a two-frame pair at x 1472 (y 448, then 480), and 4900 is flagged
			// light.
			tile [t].frames = 2;
			tile [t].frame = new int[tile [t].frames];
			tile [t].frame [0] = t;
			tile [t].frame [1] = t + 1;
			t = 4901;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (1472, 480, 32, 32);
			// These two build_avatar runs start at 4902 and 4912, ten apart, and the next literal
			// index is 4922.
			build_avatar (4902, 768, 928, TEXTURE_TEXTURES);
			build_avatar (4912, 768, 960, TEXTURE_TEXTURES);
			t = 4922;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1696, 160, 32, 32);
			t = 4923;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1728, 160, 32, 32);
			i = 0;
			// t = 4924 + i, with i counting row by row, so row y, column x is 4924 + 15 * y + x.
			// For example, row 2, column 3 is 4957 with rect (1312, 704). The grid covers 105
			// indices, 4924 to 5028.
			for (y = 0; y < 7; y++) {
				for (x = 0; x < 15; x++) {
					t = i + 4924;
					tile [t].texture = TEXTURE_TILES;
					tile [t].rect = new Rectangle (1216 + x * 32, 640 + y * 32, 32, 32);
					i++;
				}
			}
			// 5031 to 5037 step along y 320 from x 1760 to 1952. Then 5038 and 5039 move down to y
			// 352 and go right to left, at 1952 and then 1920.
			t = 5031;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1760, 320, 32, 32);
			t = 5032;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1792, 320, 32, 32);
			t = 5033;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1824, 320, 32, 32);
			t = 5034;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1856, 320, 32, 32);
			t = 5035;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1888, 320, 32, 32);
			t = 5036;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1920, 320, 32, 32);
			t = 5037;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1952, 320, 32, 32);
			t = 5038;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1952, 352, 32, 32);
			t = 5039;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1920, 352, 32, 32);
			// The call at 5040 leaves ten indices before the next literal, 5050.
			build_avatar (5040, 768, 800, TEXTURE_TEXTURES);
			t = 5050;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1568, 256, 32, 32);
			t = 5051;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1600, 256, 32, 32);
			t = 5052;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1888, 382, 32, 32);
			t = 5053;
			tile [t].texture = TEXTURE_SCENE_SNOW_CAVE;
			tile [t].rect = new Rectangle (0, 0, 700, 400);
			t = 5091;
			// 5091 and 5096 are 120 by 168 regions, centre 60, 84.
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (32, 912, 120, 168);
			t = 5092;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1728, 384, 32, 32);
			t = 5093;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1776, 384, 32, 32);
			t = 5094;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1728, 432, 32, 32);
			t = 5095;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1776, 432, 32, 32);
			t = 5096;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (204, 912, 120, 168);
			// Thirteen cells, 5097 to 5109, along y 912 from x 384 to 768, so the next single
			// entry can take 5110.
			for (i = 0; i < 13; i++) {
				t = 5097 + i;
				tile [t].texture = TEXTURE_TILES;
				tile [t].rect = new Rectangle (384 + i * 32, 912, 32, 32);
			}
			t = 5110;
			tile [t].texture = TEXTURE_TILES;
			// 5110 to 5117 are large regions of several sizes, such as 240 by 96 and 288 by 144,
			// each listed with its own rect.
			tile [t].rect = new Rectangle (384, 1008, 240, 96);
			t = 5111;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1104, 1008, 240, 96);
			t = 5112;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (672, 1104, 288, 144);
			t = 5113;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (384, 1104, 240, 96);
			t = 5114;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (672, 1008, 240, 96);
			t = 5115;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (912, 960, 196, 144);
			t = 5116;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1056, 1104, 144, 96);
			t = 5117;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1200, 1104, 240, 96);
			t = 5118;
			tile [t].texture = TEXTURE_TILES;
			// 5118 to 5125 are 60 by 60 squares, four per row at x 32, 120, 192 and 264, with rows
			// at y 1104 and y 1176. Each centre is 30, 30.
			tile [t].rect = new Rectangle (32, 1104, 60, 60);
			t = 5119;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (120, 1104, 60, 60);
			t = 5120;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (192, 1104, 60, 60);
			t = 5121;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (264, 1104, 60, 60);
			t = 5122;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (32, 1176, 60, 60);
			t = 5123;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (120, 1176, 60, 60);
			t = 5124;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (192, 1176, 60, 60);
			t = 5125;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (264, 1176, 60, 60);
			t = 5126;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1152, 912, 144, 96);
			t = 5127;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1440, 912, 240, 288);
			t = 5128;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1680, 912, 144, 240);
			t = 5129;
			tile [t].texture = TEXTURE_TEXTURES;
			// 5129 and 5130 are on y 576 of TEXTURE_TEXTURES, 64 apart.
			tile [t].rect = new Rectangle (1632, 576, 32, 32);
			t = 5130;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (1696, 576, 32, 32);
			t = 5131;
			tile [t].texture = TEXTURE_TILES;
			// A second 502 by 502 region, this one on TEXTURE_TILES at (740, 1540).
			tile [t].rect = new Rectangle (740, 1540, 502, 502);
			build_avatar (5132, 1024, 768, TEXTURE_TEXTURES);
			build_avatar (5142, 1024, 800, TEXTURE_TEXTURES);
			t = 5152;
			// 5152 is the only entry on TEXTURE_MAP_1; it takes a 300 by 300 region at the origin.
			tile [t].texture = TEXTURE_MAP_1;
			tile [t].rect = new Rectangle (0, 0, 300, 300);
			t = 5153;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1728, 320, 32, 32);
			t = 5154;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1696, 320, 32, 32);
			t = 5155;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1632, 353, 64, 64);
			t = 5156;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1568, 352, 32, 32);
			t = 5157;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1536, 352, 32, 32);
			t = 5158;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1504, 352, 32, 32);
			t = 5159;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1536, 192, 32, 32);
			t = 5160;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1568, 192, 32, 32);
			t = 5161;
			tile [t].texture = TEXTURE_TILES;
			// 5161 to 5164 step right to left by 48 on y 336 (x 1440, 1392, 1344, 1296), so 16
			// pixels separate each pair of cells.
			tile [t].rect = new Rectangle (1440, 336, 32, 32);
			t = 5162;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1392, 336, 32, 32);
			t = 5163;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1344, 336, 32, 32);
			t = 5164;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1296, 336, 32, 32);
			t = 5165;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (64, 800, 32, 32);
			t = 5166;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (800, 544, 32, 32);
			t = 5167;
			// Two more scene backgrounds, each on its own texture and taking the full 700 by 400
			// region.
			tile [t].texture = TEXTURE_SCENE_FIRE;
			tile [t].rect = new Rectangle (0, 0, 700, 400);
			t = 5168;
			tile [t].texture = TEXTURE_SCENE_FIRE_CAVE;
			tile [t].rect = new Rectangle (0, 0, 700, 400);
			t = 5169;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1696, 224, 32, 32);
			t = 5170;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1568, 160, 32, 32);
			t = 5171;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1600, 160, 32, 32);
			t = 5172;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1632, 160, 32, 32);
			t = 5173;
			tile [t].texture = TEXTURE_TILES;
			// 5173 to 5178 cover y 608 from x 192 to 352, with 5176 at 320 listed before 5177 at
			// 288. 5179 to 5181 follow on y 640.
			tile [t].rect = new Rectangle (192, 608, 32, 32);
			t = 5174;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (224, 608, 32, 32);
			t = 5175;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (256, 608, 32, 32);
			t = 5176;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (320, 608, 32, 32);
			t = 5177;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (288, 608, 32, 32);
			t = 5178;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (352, 608, 32, 32);
			t = 5179;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (192, 640, 32, 32);
			t = 5180;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (224, 640, 32, 32);
			t = 5181;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (256, 640, 32, 32);
			build_avatar (5182, 1024, 832, TEXTURE_TEXTURES);
			t = 5192;
			tile [t].texture = TEXTURE_TILES;
			// 5192 to 5198 run along y 160 from x 1344 to 1536, filling the indices between the
			// build_avatar calls at 5182 and 5199.
			tile [t].rect = new Rectangle (1344, 160, 32, 32);
			t = 5193;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1376, 160, 32, 32);
			t = 5194;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1408, 160, 32, 32);
			t = 5195;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1440, 160, 32, 32);
			t = 5196;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1472, 160, 32, 32);
			t = 5197;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1504, 160, 32, 32);
			t = 5198;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1536, 160, 32, 32);
			// Starting at 5199 puts the next literal entry at 5209, ten later, the same spacing
			// the other build_avatar calls use.
			build_avatar (5199, 1024, 896, TEXTURE_TEXTURES);
			t = 5209;
			tile [t].texture = TEXTURE_TILES;
			// 5210 to 5215 walk right to left along y 160 from x 1312 to 1152. 5216 to 5221 repeat
			// this on y 192.
			tile [t].rect = new Rectangle (832, 544, 32, 32);
			t = 5210;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1312, 160, 32, 32);
			t = 5211;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1280, 160, 32, 32);
			t = 5212;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1248, 160, 32, 32);
			t = 5213;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1216, 160, 32, 32);
			t = 5214;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1184, 160, 32, 32);
			t = 5215;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1152, 160, 32, 32);
			t = 5216;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1312, 192, 32, 32);
			t = 5217;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1280, 192, 32, 32);
			t = 5218;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1248, 192, 32, 32);
			t = 5219;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1216, 192, 32, 32);
			t = 5220;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1184, 192, 32, 32);
			t = 5221;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1152, 192, 32, 32);
			t = 5222;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1472, 192, 32, 32);
			t = 5223;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1600, 224, 32, 32);
			t = 5224;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (384, 608, 32, 32);
			t = 5225;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (416, 608, 32, 32);
			t = 5226;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (448, 608, 32, 32);
			t = 5227;
			tile [t].texture = TEXTURE_TILES;
			// The eight-frame group at 5227 is built in one loop that writes both the frame list
			// and the rects of 5227 to 5234, which step 32 right from x 864 on y 544.
			tile [t].frames = 8;
			tile [t].frame = new int[tile [t].frames];
			for (i = 0; i < 8; i++) {
				tile [t].frame [i] = t + i;
				tile [t + i].texture = TEXTURE_TILES;
				tile [t + i].rect = new Rectangle (864 + i * 32, 544, 32, 32);
			}

			// Each of the 5 rows yields 4 groups of 4 entries, 80 in all (5237 to 5316). In a
			// group, the first entry is the single column at ix, followed by the middle, right and
			// left cells of the strip at sx. Row 0, group 0 gives 5237 (1152, 352), 5238 (800,
			// 352), 5239 (832, 352) and 5240 (768, 352).
			t = 5237;
			for (row = 0; row < 5; row++) {
				sx = 768;
				ix = 1152;
				// The rows are taken in the order y 352, 384, 416, 448 and finally 320, so the top
				// sheet row ends up in the last 16 indices, 5301 to 5316.
				if (row == 0)
					sy = 352;
				else if (row == 1)
					sy = 384;
				else if (row == 2)
					sy = 416;
				else if (row == 3)
					sy = 448;
				else
					sy = 320;
				// After four groups, sx has covered x 768 to 1151 with strips and ix has covered x
				// 1152 to 1279 with single columns, so the two areas meet without overlapping.
				for (i = 0; i < 4; i++) {
					tile [t].rect = new Rectangle (ix, sy, 32, 32);
					tile [t].texture = TEXTURE_TILES;
					t++;
					tile [t].rect = new Rectangle (sx + 32, sy, 32, 32);
					tile [t].texture = TEXTURE_TILES;
					t++;
					tile [t].rect = new Rectangle (sx + 64, sy, 32, 32);
					tile [t].texture = TEXTURE_TILES;
					t++;
					tile [t].rect = new Rectangle (sx, sy, 32, 32);
					tile [t].texture = TEXTURE_TILES;
					t++;
					sx += 96;
					ix += 32;
				}
			}
			// Five cells on y 224 from x 1344 to 1472. Starting at 5320 leaves 5317 to 5319
			// unwritten after the strip loop.
			t = 5320;
			for (i = 0; i < 5; i++) {
				tile [t].rect = new Rectangle (1344 + i * 32, 224, 32, 32);
				tile [t].texture = TEXTURE_TILES;
				t++;
			}
			// Five cells on y 256 with the same x values. 5325 is also where t stands after the
			// previous loop.
			t = 5325;
			for (i = 0; i < 5; i++) {
				tile [t].rect = new Rectangle (1344 + i * 32, 256, 32, 32);
				tile [t].texture = TEXTURE_TILES;
				t++;
			}
			t = 5331;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1153, 128, 32, 32);
			t = 5332;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1216, 256, 32, 32);
			t = 5333;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1248, 256, 32, 32);
			t = 5334;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1280, 256, 32, 32);
			t = 5335;
			tile [t].texture = TEXTURE_TILES;
			// 5335 to 5337, 5340 to 5342 and 5343 to 5345 cover a 3 by 3 block at x 1024 to 1088
			// on rows 128, 160 and 192. 5338 and 5339 are separate cells placed between them.
			tile [t].rect = new Rectangle (1024, 128, 32, 32);
			t = 5336;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1056, 128, 32, 32);
			t = 5337;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1088, 128, 32, 32);
			t = 5338;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1440, 192, 32, 32);
			t = 5339;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1664, 224, 32, 32);
			t = 5340;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1024, 160, 32, 32);
			t = 5341;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1056, 160, 32, 32);
			t = 5342;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1088, 160, 32, 32);
			t = 5343;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1024, 192, 32, 32);
			t = 5344;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1056, 192, 32, 32);
			t = 5345;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1088, 192, 32, 32);
			t = 5346;
			tile [t].texture = TEXTURE_TEXTURES;
			// 5346 to 5351 read from TEXTURE_TEXTURES, not TEXTURE_TILES, so they are different
			// art from the cells at nearby coordinates just above.
			tile [t].rect = new Rectangle (1088, 64, 32, 32);
			t = 5347;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (1088, 32, 32, 32);
			t = 5348;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (1056, 96, 32, 32);
			t = 5349;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (1056, 128, 32, 32);
			t = 5350;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (1088, 128, 32, 32);
			t = 5351;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (1088, 96, 32, 32);
			t = 5352;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (64, 256, 32, 32);
			t = 5353;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (96, 256, 32, 32);
			t = 5354;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (128, 256, 32, 32);
			t = 5355;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (160, 256, 32, 32);
			t = 5356;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (192, 256, 32, 32);
			// 5357 to 5361 use the same five rects as 5352 to 5356, so both ranges draw the same
			// cells. Rectangle is a value type, so changing one index's rect leaves the matching
			// index unchanged.
			t = 5357;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (64, 256, 32, 32);
			t = 5358;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (96, 256, 32, 32);
			t = 5359;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (128, 256, 32, 32);
			t = 5360;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (160, 256, 32, 32);
			t = 5361;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (192, 256, 32, 32);
			t = 5362;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (224, 64, 32, 32);
			t = 5363;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1344, 576, 32, 32);

			// Same four-entry grouping as the loop at 5237, with nine groups per row: 5 rows by 9
			// groups by 4 entries gives 180 entries, 5364 to 5543. The last strip starts at sx 32
			// + 8 * 96 = 800 and ends at 895, just left of the first single column at 896.
			t = 5364;
			for (row = 0; row < 5; row++) {
				sx = 32;
				ix = 896;
				if (row == 0)
					sy = 1280;
				else if (row == 1)
					sy = 1312;
				else if (row == 2)
					sy = 1344;
				else if (row == 3)
					sy = 1376;
				else
					sy = 1248;
				// As before, ix climbs 32 per group, from 896 to 1152, so the single columns end
				// at 1183.
				for (i = 0; i < 9; i++) {
					tile [t].rect = new Rectangle (ix, sy, 32, 32);
					tile [t].texture = TEXTURE_TILES;
					t++;
					tile [t].rect = new Rectangle (sx + 32, sy, 32, 32);
					tile [t].texture = TEXTURE_TILES;
					t++;
					tile [t].rect = new Rectangle (sx + 64, sy, 32, 32);
					tile [t].texture = TEXTURE_TILES;
					t++;
					tile [t].rect = new Rectangle (sx, sy, 32, 32);
					tile [t].texture = TEXTURE_TILES;
					t++;
					sx += 96;
					ix += 32;
				}
			}

			t = 5550;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1408 + 0, 192, 32, 32); //invbox close
			t = 5551;
			tile [t].texture = TEXTURE_SCENE_TREES;
			tile [t].rect = new Rectangle (0, 0, 700, 400); //scene trees

			t = 5552;
			tile [t].texture = TEXTURE_SCENE_SNOW_TREES;
			tile [t].rect = new Rectangle (0, 0, 700, 400); //scene snow trees
			t = 5553;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1152, 544, 32, 32);

			t = 5554;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1184, 544, 32, 32);

			t = 5555;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1344, 192, 32, 32);
			// build_avatar starts at t + 1 = 5556, directly after 5555, and the next literal entry
			// is 5566, ten later.
			build_avatar (t + 1, 1280, 544, TEXTURE_TEXTURES);

			t = 5566;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (384, 64, 32, 32); // grave

			t = 5567;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1504, 224, 32, 32);
			t = 5568;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1504, 256, 32, 32); // item
			t = 5569;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (384, 480, 32, 32); // book
			t = 5570;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1184, 256, 32, 32);
			t = 5571;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1152, 256, 32, 32);
			t = 5572;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1120, 256, 32, 32);
			t = 5573;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1280, 224, 32, 32); //flag
			t = 5574;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1984, 64, 32, 32); //xmas girl
			t = 5575;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1984 + 32, 64, 32, 32); //xmas tree
			t = 5576;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1984, 96, 32, 32); //xmas boy
			t = 5577;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (2016, 96, 32, 32);
			t = 5578;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1984, 128, 32, 32);
			t = 5579;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (2016, 128, 32, 32);
			t = 5580;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1984, 160, 32, 32); //xmas chimney
			t = 5581;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1984, 192, 32, 32); //chimney sweep

			t = 5582;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1984 + 32, 160, 32, 32); //xmas snow man

			// 5583 gets no entry in this stretch. 5584 to 5593 are two rows of five cells at y 416
			// and y 448, each listed from x 1344 to 1440 and then 1312.
			t = 5584;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1344, 416, 32, 32); // grave
			t = 5585;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1376, 416, 32, 32); // grave
			t = 5586;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1408, 416, 32, 32); // grave
			t = 5587;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1440, 416, 32, 32); // grave
			t = 5588;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1312, 416, 32, 32); // grave

			t = 5589;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1344, 448, 32, 32); // grave
			t = 5590;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1376, 448, 32, 32); // grave
			t = 5591;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1408, 448, 32, 32); // grave
			t = 5592;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1440, 448, 32, 32); // grave
			t = 5593;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1312, 448, 32, 32); // grave

			t = 5594;
			tile [t].texture = TEXTURE_SCENE_HALL;
			tile [t].rect = new Rectangle (0, 0, 700, 400);

			t = 5595;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1120, 224, 32, 32); // tree flag
			t = 5596;
			tile [t].texture = TEXTURE_TILES;
			// 5596 to 5600 step down one column at x 1184 from y 1248 to 1376.
			tile [t].rect = new Rectangle (1184, 1248, 32, 32); // tree
			t = 5597;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1184, 1280, 32, 32); // tree
			t = 5598;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1184, 1312, 32, 32); // tree
			t = 5599;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1184, 1344, 32, 32); // tree
			t = 5600;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1184, 1376, 32, 32); // tree
			t = 5601;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (1472, 320, 32, 32); // battlemat tile
			t = 5602;
			tile [t].texture = TEXTURE_TEXTURES;
			tile [t].rect = new Rectangle (1504, 320, 32, 32);
			t = 5603;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1280, 384, 32, 32); //quest box

			t = 5604;
			tile [t].texture = TEXTURE_TILES;
			// Seven 79 by 53 pieces at y 1440 with left edges every 96 pixels. The final loop
			// gives each the centre 39, 26.
			tile [t].rect = new Rectangle (32, 1440, 79, 53);
			t = 5605;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (128, 1440, 79, 53);
			t = 5606;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (224, 1440, 79, 53);
			t = 5607;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (320, 1440, 79, 53);
			t = 5608;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (416, 1440, 79, 53);
			t = 5609;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (512, 1440, 79, 53);
			t = 5610;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (608, 1440, 79, 53);

			t = 5611;
			tile [t].texture = TEXTURE_TILES;
			// A 555 by 409 region, centre 277, 204.
			tile [t].rect = new Rectangle (32, 1536, 555, 409);

			// NEW_NPC_MIN and the t below are set from the same literal, so changing one means
			// changing the other.
			NEW_NPC_MIN = 5612;
			// i counts the tile_set calls and becomes NEW_NPCS, so it must start at 0 here. The
			// grid loops above leave it at other values.
			i=0;
			x=1152;y=32;
			t = 5612;//NEW_NPC_MIN
			// Each call gets an index, a texture id, x, y, 32 and 32, then 3 and 4. Consecutive
			// calls step t by 12, which equals 3 * 4, and step x by 96, which is three cells of
			// 32.
			tile_set (t, TEXTURE_TEXTURES, x, y, 32, 32,   3,4);i++;
			t+=12;
			tile_set (t, TEXTURE_TEXTURES, x+96, y, 32, 32,   3,4);i++;
			t+=12;
			tile_set (t, TEXTURE_TEXTURES, x+192, y, 32, 32,   3,4);i++;
			t+=12;
			tile_set (t, TEXTURE_TEXTURES, x+288, y, 32, 32,   3,4);i++;
			t+=12;
			tile_set (t, TEXTURE_TEXTURES, x+384, y, 32, 32,   3,4);i++;
			t+=12;
			tile_set (t, TEXTURE_TEXTURES, x+480, y, 32, 32,   3,4);i++;
			t+=12;
			tile_set (t, TEXTURE_TEXTURES, x+576, y, 32, 32,   3,4);i++;
			t+=12;
			tile_set (t, TEXTURE_TEXTURES, x+672, y, 32, 32,   3,4);i++;
			t+=12;
			tile_set (t, TEXTURE_TEXTURES, x+768, y, 32, 32,   3,4);i++;
			t+=12;
			// The second row is at y 160, 128 below the first, which is four 32-pixel cells. It
			// repeats the nine x offsets from 1152.
			x=1152;y=160;
			tile_set (t, TEXTURE_TEXTURES, x, y, 32, 32,   3,4);i++;
			t+=12;
			tile_set (t, TEXTURE_TEXTURES, x+96, y, 32, 32,   3,4);i++;
			t+=12;
			tile_set (t, TEXTURE_TEXTURES, x+192, y, 32, 32,   3,4);i++;
			t+=12;
			tile_set (t, TEXTURE_TEXTURES, x+288, y, 32, 32,   3,4);i++;
			t+=12;
			tile_set (t, TEXTURE_TEXTURES, x+384, y, 32, 32,   3,4);i++;
			t+=12;
			tile_set (t, TEXTURE_TEXTURES, x+480, y, 32, 32,   3,4);i++;
			t+=12;
			tile_set (t, TEXTURE_TEXTURES, x+576, y, 32, 32,   3,4);i++;
			t+=12;
			tile_set (t, TEXTURE_TEXTURES, x+672, y, 32, 32,   3,4);i++;
			t+=12;
			tile_set (t, TEXTURE_TEXTURES, x+768, y, 32, 32,   3,4);i++;
			t+=12;
			// The later groups start at other sheet positions and hold fewer calls: four at y 320,
			// three at y 576 and five at y 672.
			x=928;y=320;
			tile_set (t, TEXTURE_TEXTURES, x, y, 32, 32,   3,4);i++;
			t+=12;tile_set (t, TEXTURE_TEXTURES, x+96, y, 32, 32,   3,4);i++;
			t+=12;tile_set (t, TEXTURE_TEXTURES, x+192, y, 32, 32,   3,4);i++;
			t+=12;tile_set (t, TEXTURE_TEXTURES, x+288, y, 32, 32,   3,4);i++;
			t+=12;
			x=1280;y=576;
			tile_set (t, TEXTURE_TEXTURES, x, y, 32, 32,   3,4);i++;
			t+=12;
			tile_set (t, TEXTURE_TEXTURES, x+96, y, 32, 32,   3,4);i++;//shade1
			t+=12;
			tile_set (t, TEXTURE_TEXTURES, x+192, y, 32, 32,   3,4);i++;//shade2 - idle
			t+=12;
			x=1568;y=672;
			tile_set (t, TEXTURE_TEXTURES, x, y, 32, 32,   3,4);i++;//shade left
			t+=12;
			tile_set (t, TEXTURE_TEXTURES, x + 96, y, 32, 32,   3,4);i++;//shade right
			t+=12;
			tile_set (t, TEXTURE_TEXTURES, x+192, y, 32, 32,   3,4);i++;//shade back
			t+=12;
			tile_set (t, TEXTURE_TEXTURES, x+288, y, 32, 32,   3,4);i++;//shade run
			t+=12;
			// The last call is not followed by t += 12, so t ends at 5612 + 29 * 12 = 5960, the
			// start index of the thirtieth call.
			tile_set (t, TEXTURE_TEXTURES, x+384, y, 32, 32,   3,4);i++;
			// NEW_NPC_MAX is a fixed value, not computed from t. The last start, 5960, plus the
			// 12-index step gives 5972, which stays below it.
			NEW_NPC_MAX = 6000;
		    // Gets the call count, 9 + 9 + 4 + 3 + 5 = 30.
		    NEW_NPCS=i;

			// Each chained assignment stores the start index both in the class record and in t for
			// the call. The starts are 12 apart from 6012, the same spacing as the NPC calls.
			// cls[6] is given 6060 ahead of cls[4] and cls[5], so class number and index order
			// differ: class 4 gets 6072.
			cls [0].tile_new=t = 6012;
			tile_set (t, TEXTURE_TEXTURES, 1056, 952, 32, 32,   3,4);
			cls [1].tile_new=t = 6024;
			tile_set (t, TEXTURE_TEXTURES, 1152, 952, 32, 32,   3,4);
			cls [2].tile_new=t = 6036;
			tile_set (t, TEXTURE_TEXTURES, 1248, 952, 32, 32,   3,4);
			cls [3].tile_new=t = 6048;
			tile_set (t, TEXTURE_TEXTURES, 1344, 952, 32, 32,   3,4);
			cls [6].tile_new=t = 6060;
			tile_set (t, TEXTURE_TEXTURES, 1056, 1083, 32, 32,   3,4);
			cls [4].tile_new=t = 6072;
			tile_set (t, TEXTURE_TEXTURES, 1152, 1083, 32, 32,   3,4);
			cls [5].tile_new=t = 6084;
			tile_set (t, TEXTURE_TEXTURES, 1248, 1083, 32, 32,   3,4);

			// From 6300, each entry advances t by one, so an entry's index depends on how many
			// entries come before it. 6300 to 6303 lie on y 544. Twelve more follow on y 608 as
			// 6304 to 6315. Adding an entry here would carry t into 6316, the literal used by the
			// first new_tile call below.
			t = 6300;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1216, 544, 32, 32); 
			t++;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1248, 544, 32, 32); 
			t++;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1280, 544, 32, 32); 
			t++;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1312, 544, 32, 32); 
			t++;

			// The y 608 entries are not in x order: 1216 to 1376 come first, then 1088 to 1184,
			// then 1056, and 1024 last.
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1216, 608, 32, 32); // dome
			t++;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1248, 608, 32, 32); // dome
			t++;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1280, 608, 32, 32); // dome
			t++;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1312, 608, 32, 32); // dome
			t++;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1344, 608, 32, 32); // dome
			t++;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1376, 608, 32, 32); // dome
			t++;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1088, 608, 32, 32); // dome
			t++;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1120, 608, 32, 32); // dome
			t++;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1152, 608, 32, 32); // dome
			t++;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1184, 608, 32, 32); // dome
			t++;

			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1056, 608, 32, 32); // dome
			t++;
			tile [t].texture = TEXTURE_TILES;
			tile [t].rect = new Rectangle (1024, 608, 32, 32);

			// new_tile gets the index first and the texture last, unlike tile_set, where the
			// texture comes second. Most of the entries below read irregular sizes from
			// TEXTURE_MOBS.
			new_tile (6316, 0, 0, 50, 32, TEXTURE_MOBS);
			new_tile (6317, 51, 1, 16, 5, TEXTURE_MOBS);
			new_tile (6318, 75, 1, 31, 12, TEXTURE_MOBS);
			new_tile (6319, 51, 7, 23, 15, TEXTURE_MOBS);
			new_tile (6320, 75, 14, 34, 14, TEXTURE_MOBS);
			new_tile (6321, 110, 1, 42, 19, TEXTURE_MOBS);
			new_tile (6322, 75, 14, 34, 14, TEXTURE_MOBS);
			new_tile (6323, 0, 32, 56, 50, TEXTURE_MOBS);
			new_tile (6324, 57, 60, 31, 22, TEXTURE_MOBS);
			// All x, y, width and height arguments in this list are plain pixel values on the mob
			// sheet, so each must match the sheet exactly.
			new_tile (6325, 57, 32, 11, 10, TEXTURE_MOBS);
			new_tile (6326, 69, 32, 54, 24, TEXTURE_MOBS);
			new_tile (6327, 75, 14, 34, 14, TEXTURE_MOBS);
			new_tile (6328, 75, 14, 34, 14, TEXTURE_MOBS);
			new_tile (6329, 75, 14, 34, 14, TEXTURE_MOBS);
			new_tile (6330, 0, 82, 61, 32, TEXTURE_MOBS);
			new_tile (6331, 67, 83, 5, 4, TEXTURE_MOBS);
			new_tile (6332, 62, 83, 4, 3, TEXTURE_MOBS);
			new_tile (6333, 62, 98, 25, 30, TEXTURE_MOBS);
			// 6334 to 6336, like several later entries, use the rect (0, 0, 34, 14). Each index
			// holds its own copy, so editing one of them leaves the others alone.
			new_tile (6334, 0, 0, 34, 14, TEXTURE_MOBS);
			new_tile (6335, 0, 0, 34, 14, TEXTURE_MOBS);
			new_tile (6336, 0, 0, 34, 14, TEXTURE_MOBS);
			new_tile (6337, 0, 130, 58, 29, TEXTURE_MOBS);
			new_tile (6338, 59, 131, 6, 5, TEXTURE_MOBS);
			new_tile (6339, 59, 136, 7, 2, TEXTURE_MOBS);
			new_tile (6340, 61, 141, 4, 4, TEXTURE_MOBS);
			new_tile (6341, 0, 0, 34, 14, TEXTURE_MOBS);
			new_tile (6342, 0, 0, 34, 14, TEXTURE_MOBS);
			new_tile (6343, 0, 0, 34, 14, TEXTURE_MOBS);
			new_tile (6344, 0, 160, 37, 37, TEXTURE_MOBS);
			new_tile (6345, 38, 160, 19, 20, TEXTURE_MOBS);
			new_tile (6346, 58, 166, 31, 29, TEXTURE_MOBS);
			new_tile (6347, 90, 163, 2, 2, TEXTURE_MOBS);
			new_tile (6348, 0, 0, 34, 14, TEXTURE_MOBS);
			new_tile (6349, 0, 0, 34, 14, TEXTURE_MOBS);
			new_tile (6350, 0, 0, 34, 14, TEXTURE_MOBS);
			new_tile (6351, 0, 198, 102, 67, TEXTURE_MOBS);
			new_tile (6352, 102, 219, 100, 45, TEXTURE_MOBS);
			new_tile (6353, 204, 198, 55, 31, TEXTURE_MOBS);
			new_tile (6354, 160, 197, 27, 3, TEXTURE_MOBS);
			new_tile (6355, 103, 197, 46, 16, TEXTURE_MOBS);
			new_tile (6356, 204, 236, 13, 13, TEXTURE_MOBS);
			// With a 0 by 0 rect, as here and at 6367, 6392, 6450 and 6454, the final loop gives
			// cx and cy of 0.
			new_tile (6357, 0, 0, 0, 0, TEXTURE_MOBS);
			new_tile (6358, 0, 266, 53, 58, TEXTURE_MOBS);
			new_tile (6359, 54, 266, 14, 22, TEXTURE_MOBS);
			new_tile (6360, 58, 166, 31, 29, TEXTURE_MOBS);
			new_tile (6361, 90, 163, 2, 2, TEXTURE_MOBS);
			new_tile (6362, 0, 0, 34, 14, TEXTURE_MOBS);
			new_tile (6363, 0, 0, 34, 14, TEXTURE_MOBS);
			new_tile (6364, 0, 0, 34, 14, TEXTURE_MOBS);
			// A 91 by 91 region; integer halving gives a centre of 45, 45.
			new_tile (6365, 0, 325, 91, 91, TEXTURE_MOBS);
			new_tile (6366, 90, 325, 39, 45, TEXTURE_MOBS);
			new_tile (6367, 0, 0, 0, 0, TEXTURE_MOBS);
			new_tile (6368, 0, 417, 41, 49, TEXTURE_MOBS);
			new_tile (6369, 42, 417, 39, 41, TEXTURE_MOBS);
			new_tile (6370, 82, 417, 33, 20, TEXTURE_MOBS);
			new_tile (6371, 82, 439, 11, 3, TEXTURE_MOBS);
			new_tile (6372, 87, 447, 35, 10, TEXTURE_MOBS);
			new_tile (6373, 0, 0, 34, 14, TEXTURE_MOBS);
			new_tile (6374, 0, 0, 34, 14, TEXTURE_MOBS);
			new_tile (6375, 0, 467, 34, 56, TEXTURE_MOBS);
			new_tile (6376, 35, 467, 25, 17, TEXTURE_MOBS);
			new_tile (6377, 35, 485, 32, 12, TEXTURE_MOBS);
			new_tile (6378, 82, 439, 11, 3, TEXTURE_MOBS);
			new_tile (6379, 0, 0, 34, 14, TEXTURE_MOBS);
			new_tile (6380, 0, 524, 50, 52, TEXTURE_MOBS);
			new_tile (6381, 52, 525, 36, 32, TEXTURE_MOBS);
			new_tile (6382, 90, 524, 21, 8, TEXTURE_MOBS);
			new_tile (6383, 112, 525, 35, 45, TEXTURE_MOBS);
			new_tile (6384, 148, 529, 14, 7, TEXTURE_MOBS);
			new_tile (6385, 163, 525, 10, 50, TEXTURE_MOBS);
			new_tile (6386, 174, 525, 15, 50, TEXTURE_MOBS);
			new_tile (6387, 189, 525, 10, 50, TEXTURE_MOBS);
			new_tile (6388, 0, 0, 34, 14, TEXTURE_MOBS);
			new_tile (6389, 0, 647, 46, 56, TEXTURE_MOBS);
			new_tile (6390, 47, 647, 20, 20, TEXTURE_MOBS);
			new_tile (6391, 68, 647, 44, 54, TEXTURE_MOBS);
			new_tile (6392, 0, 0, 0, 0, TEXTURE_MOBS);
			new_tile (6393, 0, 580, 43, 63, TEXTURE_MOBS);
			new_tile (6394, 47, 611, 4, 5, TEXTURE_MOBS);
			new_tile (6395, 47, 618, 14, 17, TEXTURE_MOBS);
			new_tile (6396, 47, 592, 34, 16, TEXTURE_MOBS);
			new_tile (6397, 64, 610, 6, 19, TEXTURE_MOBS);
			new_tile (6398, 0, 525, 10, 50, TEXTURE_MOBS);
			new_tile (6399, 0, 704, 63, 64, TEXTURE_MOBS);
			new_tile (6400, 64, 705, 6, 19, TEXTURE_MOBS);
			new_tile (6401, 0, 769, 81, 53, TEXTURE_MOBS);
			new_tile (6402, 164, 769, 73, 27, TEXTURE_MOBS);
			new_tile (6403, 238, 769, 53, 19, TEXTURE_MOBS);
			new_tile (6404, 82, 820, 5, 2, TEXTURE_MOBS);
			new_tile (6405, 93, 769, 70, 42, TEXTURE_MOBS);
			new_tile (6406, 163, 525, 10, 50, TEXTURE_MOBS);
			new_tile (6407, 0, 823, 38, 84, TEXTURE_MOBS);
			new_tile (6408, 39, 824, 32, 47, TEXTURE_MOBS);
			new_tile (6409, 39, 872, 28, 17, TEXTURE_MOBS);
			new_tile (6410, 72, 824, 7, 6, TEXTURE_MOBS);
			new_tile (6411, 93, 769, 70, 42, TEXTURE_MOBS);
			new_tile (6412, 0, 912, 60, 32, TEXTURE_MOBS);
			new_tile (6413, 61, 908, 19, 15, TEXTURE_MOBS);
			new_tile (6414, 61, 924, 7, 7, TEXTURE_MOBS);
			new_tile (6415, 61, 932, 12, 10, TEXTURE_MOBS);
			new_tile (6416, 60, 943, 3, 5, TEXTURE_MOBS);
			new_tile (6417, 104, 943, 31, 12, TEXTURE_MOBS);
			new_tile (6418, 82, 909, 21, 21, TEXTURE_MOBS);
			new_tile (6419, 84, 937, 13, 16, TEXTURE_MOBS);
			new_tile (6420, 104, 908, 25, 30, TEXTURE_MOBS);
			new_tile (6421, 130, 908, 25, 30, TEXTURE_MOBS);
			new_tile (6422, 141, 942, 9, 14, TEXTURE_MOBS);
			new_tile (6423, 152, 940, 15, 19, TEXTURE_MOBS);
			new_tile (6424, 93, 769, 70, 42, TEXTURE_MOBS);
			new_tile (6425, 93, 769, 70, 42, TEXTURE_MOBS);
			new_tile (6426, 93, 769, 70, 42, TEXTURE_MOBS);
			new_tile (6427, 281, 0, 73, 85, TEXTURE_MOBS);
			new_tile (6428, 192, 0, 88, 93, TEXTURE_MOBS);
			new_tile (6429, 96, 63, 89, 97, TEXTURE_MOBS);
			new_tile (6430, 186, 94, 64, 58, TEXTURE_MOBS);
			new_tile (6431, 0, 823, 38, 84, TEXTURE_MOBS);
			new_tile (6432, 39, 824, 32, 47, TEXTURE_MOBS);
			new_tile (6433, 39, 872, 28, 17, TEXTURE_MOBS);
			new_tile (6434, 72, 824, 7, 6, TEXTURE_MOBS);
			new_tile (6435, 93, 769, 70, 42, TEXTURE_MOBS);
			new_tile (6436, 0, 962, 55, 61, TEXTURE_MOBS);
			new_tile (6437, 115, 964, 21, 43, TEXTURE_MOBS);
			new_tile (6438, 59, 963, 52, 22, TEXTURE_MOBS);
			new_tile (6439, 60, 996, 20, 18, TEXTURE_MOBS);
			new_tile (6440, 998, 100, 20, 29, TEXTURE_MOBS);
			new_tile (6441, 96, 321, 62, 49, TEXTURE_MOBS);
			new_tile (6442, 159, 322, 49, 47, TEXTURE_MOBS);
			new_tile (6443, 210, 322, 13, 8, TEXTURE_MOBS);
			new_tile (6444, 211, 337, 12, 21, TEXTURE_MOBS);
			new_tile (6445, 93, 769, 70, 42, TEXTURE_MOBS);
			new_tile (6446, 93, 769, 70, 42, TEXTURE_MOBS);
			new_tile (6447, 96, 264, 45, 56, TEXTURE_MOBS);
			new_tile (6448, 143, 276, 38, 44, TEXTURE_MOBS);
			new_tile (6449, 182, 272, 42, 44, TEXTURE_MOBS);
			new_tile (6450, 0, 0, 0, 0, TEXTURE_MOBS);
			new_tile (6451, 128, 379, 62, 63, TEXTURE_MOBS);
			new_tile (6452, 192, 380, 59, 61, TEXTURE_MOBS);
			new_tile (6453, 254, 393, 42, 44, TEXTURE_MOBS);
			new_tile (6454, 0, 0, 0, 0, TEXTURE_MOBS);
			new_tile (6455, 130, 445, 64, 74, TEXTURE_MOBS);
			new_tile (6456, 194, 448, 13, 14, TEXTURE_MOBS);
			new_tile (6457, 195, 464, 27, 9, TEXTURE_MOBS);
			new_tile (6458, 226, 451, 43, 53, TEXTURE_MOBS);
			new_tile (6459, 272, 448, 41, 32, TEXTURE_MOBS);
			new_tile (6460, 139, 961, 53, 30, TEXTURE_MOBS);
			new_tile (6461, 193, 975, 41, 49, TEXTURE_MOBS);
			new_tile (6462, 235, 975, 41, 49, TEXTURE_MOBS);
			new_tile (6463, 277, 952, 38, 72, TEXTURE_MOBS);
			new_tile (6464, 320, 992, 64, 32, TEXTURE_MOBS);
			new_tile (6465, 384, 962, 59, 62, TEXTURE_MOBS);
			// One of the largest mob regions, 208 by 113, centre 104, 56.
			new_tile (6466, 448, 911, 208, 113, TEXTURE_MOBS);
			new_tile (6467, 659, 921, 75, 103, TEXTURE_MOBS);
			new_tile (6468, 736, 921, 75, 103, TEXTURE_MOBS);
			new_tile (6469, 814, 943, 64, 80, TEXTURE_MOBS);
			new_tile (6470, 878, 946, 61, 75, TEXTURE_MOBS);
			new_tile (6471, 907, 824, 117, 119, TEXTURE_MOBS);
			new_tile (6472, 830, 856, 75, 85, TEXTURE_MOBS);
			new_tile (6473, 783, 849, 46, 70, TEXTURE_MOBS);
			new_tile (6474, 698, 825, 83, 94, TEXTURE_MOBS);
			new_tile (6475, 139, 992, 53, 32, TEXTURE_MOBS);
			new_tile (6476, 79, 846, 59, 50, TEXTURE_MOBS);
			new_tile (6477, 142, 852, 5, 5, TEXTURE_MOBS);
			new_tile (6478, 142, 861, 14, 11, TEXTURE_MOBS);
			new_tile (6479, 160, 816, 61, 58, TEXTURE_MOBS);
			new_tile (6480, 222, 839, 31, 33, TEXTURE_MOBS);
			new_tile (6481, 142, 852, 5, 5, TEXTURE_MOBS);
			new_tile (6482, 946, 943, 66, 81, TEXTURE_MOBS);
			new_tile (6483, 848, 795, 44, 59, TEXTURE_MOBS);
			new_tile (6484, 952, 752, 70, 71, TEXTURE_MOBS);
			new_tile (6485, 482, 775, 209, 134, TEXTURE_MOBS);
			new_tile (6486, 256, 813, 61, 59, TEXTURE_MOBS);
			new_tile (6487, 319, 826, 35, 35, TEXTURE_MOBS);
			new_tile (6488, 319, 813, 32, 12, TEXTURE_MOBS);
			new_tile (6489, 319, 863, 43, 9, TEXTURE_MOBS);
			new_tile (6490, 267, 893, 54, 58, TEXTURE_MOBS);
			new_tile (6491, 382, 899, 59, 62, TEXTURE_MOBS);
			new_tile (6492, 323, 933, 58, 59, TEXTURE_MOBS);
			new_tile (6493, 75, 705, 71, 44, TEXTURE_MOBS);
			new_tile (6494, 148, 705, 37, 28, TEXTURE_MOBS);
			new_tile (6495, 148, 734, 33, 19, TEXTURE_MOBS);
			new_tile (6496, 319, 863, 43, 9, TEXTURE_MOBS);
			new_tile (6497, 369, 840, 51, 56, TEXTURE_MOBS);
			new_tile (6498, 420, 842, 40, 54, TEXTURE_MOBS);
			new_tile (6499, 460, 842, 16, 49, TEXTURE_MOBS);
			new_tile (6500, 319, 863, 43, 9, TEXTURE_MOBS);
			new_tile (6501, 84, 579, 64, 58, TEXTURE_MOBS);
			new_tile (6502, 150, 582, 9, 15, TEXTURE_MOBS);
			new_tile (6503, 150, 607, 25, 29, TEXTURE_MOBS);
			new_tile (6504, 176, 580, 22, 31, TEXTURE_MOBS);
			new_tile (6505, 113, 646, 53, 54, TEXTURE_MOBS);
			new_tile (6506, 167, 648, 36, 38, TEXTURE_MOBS);
			new_tile (6507, 192, 707, 61, 58, TEXTURE_MOBS);
			new_tile (6508, 255, 732, 39, 18, TEXTURE_MOBS);
			new_tile (6509, 255, 728, 11, 2, TEXTURE_MOBS);
			new_tile (6510, 255, 708, 55, 16, TEXTURE_MOBS);
			new_tile (6511, 907, 610, 51, 61, TEXTURE_MOBS);
			new_tile (6512, 960, 602, 63, 69, TEXTURE_MOBS);
			new_tile (6513, 818, 677, 71, 72, TEXTURE_MOBS);
			new_tile (6514, 892, 684, 56, 64, TEXTURE_MOBS);
			new_tile (6515, 950, 671, 69, 78, TEXTURE_MOBS);
			new_tile (6516, 893, 759, 55, 58, TEXTURE_MOBS);
			// 154 by 198, centre 77, 99.
			new_tile (6517, 864, 398, 154, 198, TEXTURE_MOBS);
			// 6518 to 6523 go back to 32 by 32 cells on TEXTURE_TILES. new_tile serves every
			// sheet, and the last argument alone selects it.
			new_tile (6518, 1536, 256, 32, 32, TEXTURE_TILES);
			new_tile (6519, 1536, 224, 32, 32, TEXTURE_TILES);
            new_tile (6520, 1408, 608, 32, 32, TEXTURE_TILES);//equip
			new_tile (6521, 960, 608, 32, 32, TEXTURE_TILES);//sell
			new_tile (6522, 992, 608, 32, 32, TEXTURE_TILES);//buy
			new_tile (6523, 928, 608, 32, 32, TEXTURE_TILES);//exit
			// Starts at the same corner of TEXTURE_TEXTURES as 1749, (1536, 832), but takes 300 by
			// 300 instead of 502 by 502.
			new_tile (6524, 1536, 832, 300, 300, TEXTURE_TEXTURES);
			new_tile (6525, 256, 96, 26, 46, TEXTURE_MOBS);
			new_tile (6526, 283, 97, 18, 38, TEXTURE_MOBS);
			new_tile (6527, 303, 96, 45, 58, TEXTURE_MOBS);
			new_tile (6528, 349, 96, 43, 38, TEXTURE_MOBS);
			new_tile (6529, 349, 135, 15, 6, TEXTURE_MOBS);
			new_tile (6530, 393, 96, 41, 33, TEXTURE_MOBS);
			new_tile (6531, 435, 96, 60, 54, TEXTURE_MOBS);
			new_tile (6532, 511, 125, 11, 24, TEXTURE_MOBS);
			new_tile (6533, 525, 96, 64, 64, TEXTURE_MOBS);
			new_tile (6534, 590, 96, 42, 47, TEXTURE_MOBS);
			new_tile (6535, 590, 147, 3, 5, TEXTURE_MOBS);
			new_tile (6536, 634, 96, 38, 54, TEXTURE_MOBS);
			new_tile (6537, 673, 96, 12, 14, TEXTURE_MOBS);
			new_tile (6538, 673, 111, 21, 33, TEXTURE_MOBS);
			new_tile (6539, 695, 96, 54, 46, TEXTURE_MOBS);
			new_tile (6540, 750, 96, 9, 6, TEXTURE_MOBS);
			new_tile (6541, 761, 96, 58, 64, TEXTURE_MOBS);
			new_tile (6542, 820, 96, 55, 62, TEXTURE_MOBS);
			new_tile (6543, 876, 96, 25, 16, TEXTURE_MOBS);
			new_tile (6544, 902, 96, 22, 58, TEXTURE_MOBS);
			new_tile (6545, 926, 96, 62, 57, TEXTURE_MOBS);
			new_tile (6546, 982, 52, 41, 43, TEXTURE_MOBS);
			new_tile (6547, 267, 160, 47, 58, TEXTURE_MOBS);
			new_tile (6548, 315, 160, 35, 49, TEXTURE_MOBS);
			new_tile (6549, 351, 160, 34, 8, TEXTURE_MOBS);
			new_tile (6550, 352, 170, 39, 39, TEXTURE_MOBS);
			new_tile (6551, 392, 160, 59, 62, TEXTURE_MOBS);
			new_tile (6552, 452, 160, 45, 51, TEXTURE_MOBS);
			new_tile (6553, 498, 160, 57, 58, TEXTURE_MOBS);
			new_tile (6554, 556, 160, 59, 59, TEXTURE_MOBS);
			new_tile (6555, 616, 160, 10, 10, TEXTURE_MOBS);
			new_tile (6556, 627, 160, 64, 32, TEXTURE_MOBS);
			new_tile (6557, 692, 160, 64, 32, TEXTURE_MOBS);
			new_tile (6558, 758, 161, 60, 60, TEXTURE_MOBS);
			new_tile (6559, 819, 160, 45, 29, TEXTURE_MOBS);
			new_tile (6560, 819, 190, 41, 34, TEXTURE_MOBS);
			new_tile (6561, 496, 96, 28, 23, TEXTURE_MOBS);
			new_tile (6562, 171, 880, 44, 59, TEXTURE_MOBS);
			new_tile (6563, 216, 880, 44, 59, TEXTURE_MOBS);
			// 6564 to 6568 and 6569 to 6573 step down two neighbouring columns, x 2016 from y 256
			// and x 1984 from y 224. 6574 adds the cell at (2016, 224).
			new_tile (6564, 2016, 256, 32, 32, TEXTURE_TILES);
			new_tile (6565, 2016, 288, 32, 32, TEXTURE_TILES);
			new_tile (6566, 2016, 320, 32, 32, TEXTURE_TILES);
			new_tile (6567, 2016, 352, 32, 32, TEXTURE_TILES);
			new_tile (6568, 2016, 384, 32, 32, TEXTURE_TILES);
			new_tile (6569, 1984, 224, 32, 32, TEXTURE_TILES);
			new_tile (6570, 1984, 256, 32, 32, TEXTURE_TILES);
			new_tile (6571, 1984, 288, 32, 32, TEXTURE_TILES);
			new_tile (6572, 1984, 320, 32, 32, TEXTURE_TILES);
			new_tile (6573, 1984, 352, 32, 32, TEXTURE_TILES);
			new_tile (6574, 2016, 224, 32, 32, TEXTURE_TILES);
			// 6575 to 6589 are five rows of three cells at x 640, 672 and 704. The rows are listed
			// as y 1568, 1536, 1600, 1632 and 1664, so the first three indices come from the
			// second sheet row.
			new_tile (6575, 640, 1568, 32, 32, TEXTURE_TILES);
			new_tile (6576, 672, 1568, 32, 32, TEXTURE_TILES);
			new_tile (6577, 704, 1568, 32, 32, TEXTURE_TILES);
			new_tile (6578, 640, 1536, 32, 32, TEXTURE_TILES);
			new_tile (6579, 672, 1536, 32, 32, TEXTURE_TILES);
			new_tile (6580, 704, 1536, 32, 32, TEXTURE_TILES);
			new_tile (6581, 640, 1600, 32, 32, TEXTURE_TILES);
			new_tile (6582, 672, 1600, 32, 32, TEXTURE_TILES);
			new_tile (6583, 704, 1600, 32, 32, TEXTURE_TILES);
			new_tile (6584, 640, 1632, 32, 32, TEXTURE_TILES);
			new_tile (6585, 672, 1632, 32, 32, TEXTURE_TILES);
			new_tile (6586, 704, 1632, 32, 32, TEXTURE_TILES);
			new_tile (6587, 640, 1664, 32, 32, TEXTURE_TILES);
			new_tile (6588, 672, 1664, 32, 32, TEXTURE_TILES);
			new_tile (6589, 704, 1664, 32, 32, TEXTURE_TILES);
			// 6590 to 6592 extend the x 2016 column below 6568, at y 416, 448 and 480, so that
			// column is covered from y 224 to 480 by 6574, 6564 to 6568, and these three.
			new_tile (6590, 2016, 416, 32, 32, TEXTURE_TILES);
			new_tile (6591, 2016, 448, 32, 32, TEXTURE_TILES);
			new_tile (6592, 2016, 480, 32, 32, TEXTURE_TILES);

			// Same grouping again with five groups per row: 100 entries, 6593 to 6692. The strips
			// start at sx 1248 and end at 1632 + 96 = 1728, where the single columns from ix 1728
			// begin.
			t = 6593;
			for (row = 0; row < 5; row++) {
				sx = 1248;
				ix = 1728;
				if (row == 0)
					sy = 1280;
				else if (row == 1)
					sy = 1312;
				else if (row == 2)
					sy = 1344;
				else if (row == 3)
					sy = 1376;
				else
					sy = 1248;
				for (i = 0; i < 5; i++) {
					tile [t].rect = new Rectangle (ix, sy, 32, 32);
					tile [t].texture = TEXTURE_TILES;
					t++;
					tile [t].rect = new Rectangle (sx + 32, sy, 32, 32);
					tile [t].texture = TEXTURE_TILES;
					t++;
					tile [t].rect = new Rectangle (sx + 64, sy, 32, 32);
					tile [t].texture = TEXTURE_TILES;
					t++;
					tile [t].rect = new Rectangle (sx, sy, 32, 32);
					tile [t].texture = TEXTURE_TILES;
					t++;
					sx += 96;
					ix += 32;
				}
			}
			// Two large single regions: 472 by 92 on TEXTURE_TILES and 220 by 220 on
			// TEXTURE_TEXTURES.
			new_tile (6695, 736, 1440, 472, 92, TEXTURE_TILES);
			new_tile (6696, 1794, 1538, 220, 220, TEXTURE_TEXTURES);
			// A 4 by 10 grid from 6697: row y, column x is 6697 + 10 * y + x. For example, row 1,
			// column 2 is 6709 at (544, 640). The grid ends at 6736.
			t = 6697;
			for (y = 0; y < 4; y++) {
				for (x = 0; x < 10; x++) {
					new_tile (t, 480 + x * 32, 608 + y * 32, 32, 32, TEXTURE_TILES);
					t++;
				}
			}
			// 6749 is the highest literal index in this method. It takes a 450 by 400 region of
			// TEXTURE_AD.
			new_tile (6749, 0, 0, 450, 400, TEXTURE_AD);

			// These calls are spaced ten apart as well. Index 120 is placed
			// between 110 and 130.
			build_avatar (100, 256, 512, TEXTURE_TEXTURES);
			build_avatar (110, 768, 576, TEXTURE_TEXTURES);
			build_avatar (120, 768, 608, TEXTURE_TEXTURES);
			build_avatar (130, 1024, 608, TEXTURE_TEXTURES);
			build_avatar (140, 1024, 672, TEXTURE_TEXTURES);
			build_avatar (150, 768, 704, TEXTURE_TEXTURES);
			build_avatar (160, 768, 864, TEXTURE_TEXTURES);
			build_avatar (200, 1280, 512, TEXTURE_TEXTURES);
			build_avatar (210, 1024, 512, TEXTURE_TEXTURES);
			build_avatar (220, 1024, 544, TEXTURE_TEXTURES);
			build_avatar (230, 1024, 576, TEXTURE_TEXTURES);
			build_avatar (240, 1024, 640, TEXTURE_TEXTURES);
			build_avatar (250, 768, 672, TEXTURE_TEXTURES);
			build_avatar (260, 768, 896, TEXTURE_TEXTURES);
			// Nine avatar rows from index 300 in steps of ten, one sheet row every 32 pixels from
			// y 544. Each fills the first eight of its ten, so 319 keeps the entry set above.
			for (y = 0; y < 9; y++)
				build_avatar (300 + 10 * y, 0, 544 + y * 32, TEXTURE_TEXTURES);
			// Fifteen rows from TS_NPC_BODY_M at x 256, y 544 to 992. The x 0 column covers the
			// same 15 rows through two loops: nine rows from 300 (y 544 to 800) and six from
			// TS_NPC_HEAD_F (y 832 to 992).
			for (y = 0; y < 15; y++)
				build_avatar (TS_NPC_BODY_M + 10 * y, 256, 544 + y * 32, TEXTURE_TEXTURES);
			for (y = 0; y < 6; y++)
				build_avatar (TS_NPC_HEAD_F + 10 * y, 0, 832 + y * 32, TEXTURE_TEXTURES);
			// Twelve rows from TS_NPC_BODY_F at x 512, y 640 to 992, again ten indices per row.
			for (y = 0; y < 12; y++)
				build_avatar (TS_NPC_BODY_F + 10 * y, 512, 640 + y * 32, TEXTURE_TEXTURES);
			
			// Must stay last, because it derives each centre from the entry's final rect, and any
			// rect assigned after it would keep a stale centre. It visits indices 0 to tiles - 1,
			// including entries this method never wrote, which get centres from whatever rect they
			// already hold.
			for(t=0;t<tiles;t++)
			{
			// Integer division rounds odd sizes down. For example, the 31 by 16 tile 1686 gets cx
			// 15 and cy 8, and the 1 by 16 strip 1651 gets cx 0.
			tile[t].cx=tile[t].rect.Width /2;
			tile[t].cy=tile[t].rect.Height/2;
			}
		}
	}
}
