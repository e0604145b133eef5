/*
 * Builds the game's table of block types, where each numbered entry gives a tile index, movement
 * and collision values and a color, and turns a texture's pixels into a 2D color grid. load_blocks
 * replaces the block field with a fresh 100-entry array and gives entries 1 to 99 default values.
 * It then overrides chosen entries. Several entries start as a whole copy of entry 1, so entry 1
 * must be filled in before them. TextureTo2DArray reads the pixel data once and re-indexes it by
 * column and row.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace db1
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        public void load_blocks()
        {

            block = new block_struct[100];
            // The loop starts at 1, so entry 0 keeps only the array's default field values. Each
            // entry's use starts as its own index, for example entry 58 gets use 58, until a later
            // assignment changes it.
            for (int t = 1; t < 100; t++)
            {
                block[t].use = t;
                block[t].blocked = 0;
                block[t].solid = 1;
            }






            // Entry 1's cb_ fields name entries 2 to 13, and their tiles run 1501 to 1512,
            // straight after entry 1's tile 1500.
            int n = 1;
            block[n].tile = 1500;
            block[n].cb_corner1 = 2;
            block[n].cb_corner2 = 3;
            block[n].cb_corner3 = 4;
            block[n].cb_corner4 = 5;
            block[n].cb_inside_corner1 = 6;
            block[n].cb_inside_corner2 = 7;
            block[n].cb_inside_corner3 = 8;
            block[n].cb_inside_corner4 = 9;
            block[n].cb_left = 10;
            block[n].cb_top = 11;
            block[n].cb_right = 12;
            block[n].cb_bottom = 13;
            block[n].color = new Microsoft.Xna.Framework.Color(64, 102, 24);

            // Entries 2 to 5 point use back at entry 1. Entries 4 and 5 are also marked blocked.
            n = 2;
            block[n].tile = 1501;
            block[n].use = 1;

            n = 3;
            block[n].tile = 1502;
            block[n].use = 1;

            n = 4;
            block[n].tile = 1503;
            block[n].blocked = 1;
            block[n].use = 1;

            n = 5;
            block[n].tile = 1504;
            block[n].blocked = 1;
            block[n].use = 1;

            // Entries 6 to 13 keep use as their own index. Each one sets solid to 0 and blocked to
            // 1, the reverse of the defaults.
            n = 6;
            block[n].tile = 1505;
            block[n].solid = 0;
            block[n].blocked = 1;

            n = 7;
            block[n].tile = 1506;
            block[n].solid = 0;
            block[n].blocked = 1;

            n = 8;
            block[n].tile = 1507;
            block[n].solid = 0;
            block[n].blocked = 1;

            n = 9;
            block[n].tile = 1508;
            block[n].solid = 0;
            block[n].blocked = 1;

            n = 10;
            block[n].tile = 1509;
            block[n].solid = 0;
            block[n].blocked = 1;

            n = 11;
            block[n].tile = 1510;
            block[n].solid = 0;
            block[n].blocked = 1;

            n = 12;
            block[n].tile = 1511;
            block[n].solid = 0;
            block[n].blocked = 1;

            n = 13;
            block[n].tile = 1512;
            block[n].solid = 0;
            block[n].blocked = 1;

            // Tile is derived from border_tile, here 1527 + 4 = 1531. Entry 50 is not copied from
            // entry 1, so its other fields keep the loop defaults, including use 50.
            n = 50;
            block[n].border_tile = 1527;
            block[n].tile = block[n].border_tile + 4;
            block[n].sink = 16;
            block[n].color = new Microsoft.Xna.Framework.Color(0, 94, 32);

            n = 51;
            // The whole of entry 1 is copied, including its use value of 1, its cb_ fields and its
            // color. Entry 51 therefore ends up with use 1 rather than 51, and only the fields set
            // below differ from entry 1.
            block[n] = block[1];
            block[n].border_tile = 1554;
            block[n].blocked = 1;
            block[n].tile = block[n].border_tile + 4;
            block[n].color = new Microsoft.Xna.Framework.Color(125, 125, 125);

            n = 52;
            block[n] = block[1];
            block[n].border_tile = 1545;
            block[n].tile = block[n].border_tile + 4;
            block[n].color = new Microsoft.Xna.Framework.Color(141, 198, 63);

            // Unlike 51 and 52, entry 53 is not copied from entry 1, so it has no cb_ fields and
            // keeps use 53.
            n = 53;
            block[n].border_tile = 1536;
            block[n].blocked = 1;
            block[n].tile = block[n].border_tile + 4;
            block[n].into_lake = 1590;
            block[n].color = new Microsoft.Xna.Framework.Color(0, 54, 99);

            n = 54;
            block[n].blocked = 1;
            block[n].border_tile = 1563;
            block[n].tile = block[n].border_tile + 4;
            block[n].caps = 1572;
            block[n].tri = 1581;
            block[n].color = new Microsoft.Xna.Framework.Color(0, 172, 239);

            n = 55;
            // Entry 55 starts from entry 1 and then adds opposite rise and sink values of -6 and
            // 6, plus slow and an enemy chance.
            block[n] = block[1];
            block[n].rise = -6;
            block[n].sink = 6;
            block[n].slow = 1;
            block[n].border_tile = 1599;
            block[n].tile = block[n].border_tile + 4;
            block[n].enemy_chance = 10;
            block[n].color = new Microsoft.Xna.Framework.Color(0, 91, 127);

            n = 56;
            block[n] = block[1];
            block[n].border_tile = 1608;
            block[n].tile = block[n].border_tile + 4;
            block[n].color = new Microsoft.Xna.Framework.Color(199, 178, 153);

            n = 57;
            block[n].tile = 1513;
            block[n].color = new Microsoft.Xna.Framework.Color(140, 98, 57);



            // Entry 58 is skipped, so it has only the loop defaults and no tile or color.
            n = 59;
            block[n].tile = 1704;
            block[n].color = new Microsoft.Xna.Framework.Color(115, 99, 87);

            n = 60;
            block[n].tile = 1718;
            block[n].blocked = 1;
            block[n].color = new Microsoft.Xna.Framework.Color(196, 223, 155);

            n = 61;
            block[n].tile = 1716;
            block[n].blocked = 1;
            block[n].color = new Microsoft.Xna.Framework.Color(149, 149, 149);

            n = 62;
            block[n].tile = 1724;
            block[n].color = new Microsoft.Xna.Framework.Color(96, 57, 19);

            n = 63;
            // Tile and border_tile are set separately here, yet they keep the same offset: 1725 +
            // 4 = 1729.
            block[n].tile = 1729;
            block[n].border_tile = 1725;
            block[n].blocked = 1;
            block[n].color = new Microsoft.Xna.Framework.Color(246, 150, 121);

            n = 64;
            // Entry 64 repeats entry 55's pattern with larger values of -12 and 12, but it is not
            // copied from entry 1.
            block[n].tile = 4509;
            block[n].rise = -12;
            block[n].sink = 12;
            block[n].slow = 1;
            block[n].color = new Microsoft.Xna.Framework.Color(131, 147, 202);

            n = 65;
            block[n].tile = 4542;
            block[n].color = new Microsoft.Xna.Framework.Color(204, 204, 204);

            n = 66;
            block[n].tile = 4632;
            block[n].rise = 4;
            block[n].use = 1;
            block[n].enemy_chance = 10;
            block[n].color = new Microsoft.Xna.Framework.Color(160, 65, 13);

            n = 67;
            block[n].tile = 4633;
            block[n].rise = 8;
            block[n].use = 1;
            block[n].slow = 1;
            block[n].enemy_chance = 10;
            block[n].color = new Microsoft.Xna.Framework.Color(242, 101, 34);

            n = 68;
            // Assigned last, so if 68 equalled any earlier slot it would overwrite
            // that slot's settings.
            block[n].tile = 5129;
            block[n].color = new Microsoft.Xna.Framework.Color(237, 20, 91);

        }
        public Color[,] TextureTo2DArray(Texture2D texture)
        {
            // The flat buffer must hold exactly Width * Height colors for GetData to fill it from
            // the texture.
            Color[] colors1D = new Color[texture.Width * texture.Height];
            texture.GetData(colors1D);

            Color[,] colors2D = new Color[texture.Width, texture.Height];
            for (int x = 0; x < texture.Width; x++)
                for (int y = 0; y < texture.Height; y++)
                    colors2D[x, y] = colors1D[x + y * texture.Width];

            return colors2D;
        }
    }
}
