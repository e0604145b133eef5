/*
 * Draws the pip pattern for one card, centred on a screen point, as part of the partial Game1
 * class. draw_card_values resolves the card's rank and its suit's pip tile through the shared
 * card, card_value, card_suit and tile tables. It then picks a fixed layout by rank and issues one
 * SpriteBatch.Draw per pip, using that tile's texture, source rectangle and origin. Ranks 2 to 10
 * get pip grids at 0.6 scale, and any other rank falls through to a single full-size pip offset
 * from the point. The method only issues draws, so the caller must run it between Begin and End on
 * spriteBatch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace db1
{
    public partial class Game1 : Game
    {
        /// <summary>
        /// Draws the pips for card index c around (x, y). c must be a valid index into card, and
        /// the value and suit it holds must index card_value and card_suit. The resulting tile
        /// index must be valid in tile, and that tile's texture index valid in texture, or an index
        /// exception is thrown. Each branch returns right after drawing, so exactly one layout is
        /// drawn per call.
        /// </summary>
        public void draw_card_values(int x, int y, int c)
        {


            // The rank takes two lookups: the card's value indexes card_value, and that entry's
            // rank field selects the layout below.
            int num = card_value[card[c].value].rank;

            // Likewise the suit indexes card_suit, whose tile field picks the pip image. Every
            // draw below reuses tile[num2] for texture, source rect and origin (cx, cy), so each
            // pip is placed by its origin rather than by its top-left corner.
            int num2 = card_suit[card[c].suit].tile;

            // All grid layouts shrink the pip to 60 percent. The origin scales with it, so
            // positions stay anchored on the pip's origin point.
            float scale = 0.6f;

            float num3;

            // Vertical half-spacing between the top and bottom rows. It starts at 30 and only the
            // ranks that need more height raise it to 40, so ranks 2, 4 and 5 keep 30 while 3 and
            // 6 through 10 use 40.
            float i = 30f;
            {
                // Horizontal half-spacing for the two-column layouts; no branch changes it, so
                // column pips always sit at x - 22 and x + 22.
                num3 = 22f;
 
                // Taller spacing that is copied into i by the ranks with three or more rows.
                float num6 = 40f;
                // Rank 2: two pips in the centre column, at y - 30 and y + 30.
                if (num == 2)
                {
                    // Color.White leaves the tile untinted, and every pip uses rotation 0 and
                    // layer depth 1. Because all pips share one depth, how they stack against
                    // other sprites depends on the sort mode chosen in Begin.
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x, y - i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x, y + i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    return;
                }
                // Rank 3: a centre column of three pips, at y - 40, y and y + 40.
                if (num == 3)
                {
                    i = num6;

                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x, y), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x, y - i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x, y + i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    return;
                }
                // Rank 4: a 2 by 2 grid at (x ± 22, y ± 30), using the unchanged spacing of 30.
                if (num == 4)
                {
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x - num3 * 1f, y - i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x + num3 * 1f, y - i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x - num3 * 1f, y + i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x + num3 * 1f, y + i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    return;
                }
                // Rank 5: the same four corners as rank 4, plus one pip at the exact centre.
                if (num == 5)
                {
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x - num3 * 1f, y - i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x + num3 * 1f, y - i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x - num3 * 1f, y + i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x + num3 * 1f, y + i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x, y), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    return;
                }
                // Rank 6: two columns of three, at x ± 22 with rows at y - 40, y and y + 40.
                if (num == 6)
                {
                    i = num6;

                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x - num3 * 1f, y), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x - num3 * 1f, y - i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x - num3 * 1f, y + i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x + num3 * 1f, y), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x + num3 * 1f, y - i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x + num3 * 1f, y + i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    return;
                }

                // Rank 7: the six pips of rank 6 plus one extra in the centre column.
                if (num == 7)
                {
                    i = num6;

                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x - num3 * 1f, y), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x - num3 * 1f, y - i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x - num3 * 1f, y + i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x + num3 * 1f, y), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x + num3 * 1f, y - i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x + num3 * 1f, y + i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    // The seventh pip sits halfway up the centre column: y - 40 * 0.5 = y - 20.
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x, y - i * 0.5f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);


                    return;
                }
                // Rank 8: two columns of four. Multiplying 40 by ±1 and ±0.33 gives rows at y -
                // 40, y - 13.2, y + 13.2 and y + 40, so the four rows are spaced roughly evenly.
                if (num == 8)
                {
                    i = num6;

                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x - num3 * 1f, y - i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x - num3 * 1f, y - i * 0.33f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x - num3 * 1f, y + i * 0.33f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x - num3 * 1f, y + i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x + num3 * 1f, y - i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x + num3 * 1f, y - i * 0.33f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x + num3 * 1f, y + i * 0.33f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x + num3 * 1f, y + i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    return;
                }
                // Rank 9: the rank 8 grid plus one pip at the exact centre, which is drawn first.
                if (num == 9)
                {
                    i = num6;

                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x, y), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x - num3 * 1f, y - i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x - num3 * 1f, y - i * 0.33f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x - num3 * 1f, y + i * 0.33f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x - num3 * 1f, y + i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x + num3 * 1f, y - i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x + num3 * 1f, y - i * 0.33f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x + num3 * 1f, y + i * 0.33f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x + num3 * 1f, y + i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    return;
                }
                // Rank 10: the rank 8 grid plus two centre-column pips at y - 30 and y + 30 (0.75
                // of 40), placed between the outer and inner rows.
                if (num == 10)
                {
                    i = num6;

                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x, y - i * 0.75f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x - num3 * 1f, y - i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x - num3 * 1f, y - i * 0.33f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x - num3 * 1f, y + i * 0.33f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x - num3 * 1f, y + i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x + num3 * 1f, y - i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x + num3 * 1f, y - i * 0.33f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x + num3 * 1f, y + i * 0.33f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x + num3 * 1f, y + i * 1f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x, y + i * 0.75f), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
                    return;
                }
                // This is reached only when the rank is outside 2 to 10, including any unexpected
                // value. It draws one pip at full size instead of a grid.
                scale = 1f;
                // The vertical offset is a fixed 54 pixels below y;
                // the horizontal offset is a fixed 34 pixels right of x.
                spriteBatch.Draw(texture[tile[num2].texture], new Vector2(x + 34, y + 54), tile[num2].rect, Color.White, 0f, new Vector2(tile[num2].cx, tile[num2].cy), scale, SpriteEffects.None, 1f);
            }
        }
    }
}
