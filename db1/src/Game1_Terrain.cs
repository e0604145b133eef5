/*
 * Turns a zone's tile grid into a 3D terrain scene and answers height queries against it.
 * prepare_zone builds a corner heightmap (grid_height) and per-cell data (grid_cell), then calls
 * reload_terrain with a start position. reload_terrain uses texture_terrain to bake a 60 by 60
 * tile window around that position into a render target, builds two triangle-list meshes with
 * accumulated normals, and then rebuilds the visual array with the player and the NPCs inside the
 * window through add_visual. terrain_height reads the same grid_height to return a ground height
 * and a sideways push at steep corners. add_zonedrops_dr separately fills a zone's parallel drop
 * id and drop chance arrays.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input.Touch;

namespace db1
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Builds the drop table for zone i: 20 mold items, 23 scrolls, one metal, one essence and
        /// one card, plus a dungeon key on zone 106, so 46 entries or 47 on zone 106. Any earlier
        /// table for the zone is replaced.
        /// </summary>
        public void add_zonedrops_dr(int i)
        {
            int loop, next_item, item_id_test;
            int extra_items = 0;

            if (i == 106) { extra_items++; }

            // How many drops for this zone?

            zoneinfo[i].zone_drops = 20 + 23 + 3 + extra_items;

            // Prepare array

            zoneinfo[i].zone_drop = new int[zoneinfo[i].zone_drops];
            // zone_drop and zone_drop_chance are parallel arrays of equal length, so entry k of
            // one always pairs with entry k of the other. next_item ends equal to zone_drops (46,
            // or 47 on zone 106), which keeps every slot filled.
            zoneinfo[i].zone_drop_chance = new int[zoneinfo[i].zone_drops];

            // Fill array

            next_item = 0;

            for (loop = 0; loop < 20; loop++)
            {
                // Mold ids run from 5755 at loop 0 to 5774 at loop 19.
                zoneinfo[i].zone_drop[next_item] = 5755 + loop;
                zoneinfo[i].zone_drop_chance[next_item] = chance_mold;
                next_item++;
            }

            // Scrolls

            for (loop = 0; loop < 23; loop++)
            {
                // Scroll ids run from 2636 at loop 0 to 2658 at loop 22.
                zoneinfo[i].zone_drop[next_item] = 2636 + loop;
                zoneinfo[i].zone_drop_chance[next_item] = chance_scroll;
                next_item++;
            }

            // Metal

            zoneinfo[i].zone_drop[next_item] = 5749;
            zoneinfo[i].zone_drop_chance[next_item] = chance_metal;
            next_item++;

            // Essences

            zoneinfo[i].zone_drop[next_item] = 5750 + (i - 102);
            // The essence id is offset from 102, so zone i =
            // 102 + 2 gets 5752. A zone below that start gives an id under
            // 5750.
            zoneinfo[i].zone_drop_chance[next_item] = chance_essence;
            next_item++;

            // Dream Card per table

            item_id_test = 5775;
 
            // Only zones 102 to 106 are told apart here: 102 and 103 give 5775, 104 and 105 give
            // 5776, 106 gives 5777. Any other zone keeps the 5775 set just above.
            if (i == 102) { item_id_test = 5775; } 
                else if (i == 103) { item_id_test = 5775; } 
                else if (i == 104) { item_id_test = 5776; } 
                else if (i == 105) { item_id_test = 5776; } 
                else if (i == 106) { item_id_test = 5777; }
                
            zoneinfo[i].zone_drop[next_item] = item_id_test;
            zoneinfo[i].zone_drop_chance[next_item] = chance_metal;
            next_item++;

            // Map exclusive items

            if (i == 106)
            {
                // Dungeon key

                zoneinfo[i].zone_drop[next_item] = 5626;
                // The key fills the single extra slot sized at the top of the method, index 46.
                zoneinfo[i].zone_drop_chance[next_item] = chance_key;
                next_item++;
            }
        }

        // Prepare zone

        public void prepare_zone(int start_x, int start_y)
        {
            // ignore_height starts at 1 and drops to 0 once any block 57 tile is seen.
            // That flag decides whether the border pass further down runs.
            int count, ignore_height;
            int loop_x, loop_y, test_block;
            float height;

            // Camera position and target are reset to the origin on every zone preparation.
            cam = new Vector3(0, 0, 0);
            cam_target = new Vector3(0, 0, 0);
			
            effect_3d.DirectionalLight0.Enabled = true;

            // Direction (1, -1, 1) points the light downward and diagonally across the X and Z
            // axes.
            effect_3d.DirectionalLight0.Direction = new Vector3(1f, -1f, 1f);

            effect_3d.DirectionalLight0.DiffuseColor = new Vector3(1f, 1f, 1f);

            effect_3d.LightingEnabled = true;
            effect_3d.TextureEnabled = true;

            // Player state is replaced with a fresh struct before the terrain and the player
            // visual are rebuilt.
            me = new me_struct();

            // Initialize terrain

            grid_w = zone.w;
            grid_h = zone.h;
            // grid_height holds corners, one more than the cells in each direction. Cell (x, y)
            // spans corners x..x+1 and y..y+1, which is why the cell loops further down read [x +
            // 1, y + 1].
            grid_height = new float[grid_w + 1, grid_h + 1];
            grid_cell = new cell_struct[grid_w, grid_h];

            ignore_height = 1;

            // Every corner starts at 0, or at -0.25 for zones 35 and 1.
            for (loop_y = 0; loop_y < grid_h + 1; loop_y++)
            {
                for (loop_x = 0; loop_x < grid_w + 1; loop_x++)
                {
                   grid_height[loop_x, loop_y] = 0;
                   if  (zone.id == 35 || zone.id == 1 ) { grid_height[loop_x, loop_y] = -0.25f; }                        
                }
            }

            for (loop_y = 0; loop_y < grid_h + 1; loop_y++)
            {
                for (loop_x = 0; loop_x < grid_w + 1; loop_x++)
                {
                    // Only interior cells, 1..w-2 and 1..h-2, are shaped. This keeps the x-1, x+1,
                    // y-1 and y+1 reads of grid inside its bounds, even though the loops run to
                    // grid_w and grid_h.
                    if (loop_x > 0 && loop_x < zone.w - 1 && loop_y > 0 && loop_y < zone.h - 1)
                    {
                        if (grid[loop_x, loop_y] == 51 || grid[loop_x, loop_y] == 66 || grid[loop_x, loop_y] == 67)
                        {
                            // random.Next() % 100 gives 0..99, so the height lies between 0.5 and
                            // 0.995. Halved for blocks 66 and 67, it lies between 0.25 and about
                            // 0.4975.
                            height = 0.5f + 0.5f * ((random.Next() % 100) / 100.0f);
                            if (grid[loop_x, loop_y] == 66 || grid[loop_x, loop_y] == 67) { height = height / 2; }

                            // All four corners are set, so the cell becomes a flat raised block.
                            // Corners are shared, so a later cell in the scan order can overwrite
                            // the edge of an earlier one.
                            grid_height[loop_x, loop_y] = height;
                            grid_height[loop_x + 1, loop_y] = height;
                            grid_height[loop_x, loop_y + 1] = height;
                            grid_height[loop_x + 1, loop_y + 1] = height;
                        }

                        // Block 1 forces its four corners back to 0, which also lowers the shared
                        // corners of any raised neighbour that was scanned earlier.
                        if (grid[loop_x, loop_y] == 1)
                        {
                            height = 0;

                            grid_height[loop_x, loop_y] = height;
                            grid_height[loop_x + 1, loop_y] = height;
                            grid_height[loop_x, loop_y + 1] = height;
                            grid_height[loop_x + 1, loop_y + 1] = height;
                        }

                        // These checks set only the cell's own corner, marking a plus-shaped area
                        // of neighbours. They run in order, so when several apply the last one
                        // wins. Block 56 instead lowers by 0.15 on top of whatever is
                        // already there.
                        if (grid[loop_x, loop_y] == 52 || grid[loop_x - 1, loop_y] == 52 || grid[loop_x + 1, loop_y] == 52 || grid[loop_x, loop_y - 1] == 52 || grid[loop_x, loop_y + 1] == 52)
                        {
                            grid_height[loop_x, loop_y] = -0.35f;
                        }

                        if (grid[loop_x, loop_y] == 53 || grid[loop_x - 1, loop_y] == 53 || grid[loop_x + 1, loop_y] == 53 || grid[loop_x, loop_y - 1] == 53 || grid[loop_x, loop_y + 1] == 53)
                        {
                            grid_height[loop_x, loop_y] = -0.30f;
                        }

                        if (grid[loop_x, loop_y] == 54 || grid[loop_x - 1, loop_y] == 54 || grid[loop_x + 1, loop_y] == 54 || grid[loop_x, loop_y - 1] == 54 || grid[loop_x, loop_y + 1] == 54)
                        {
                            grid_height[loop_x, loop_y] = -0.25f;
                        }

                        if (grid[loop_x, loop_y] == 55 || grid[loop_x - 1, loop_y] == 55 || grid[loop_x + 1, loop_y] == 55 || grid[loop_x, loop_y - 1] == 55 || grid[loop_x, loop_y + 1] == 55)
                        {
                            grid_height[loop_x, loop_y] = -0.20f;
                        }

                        if (grid[loop_x, loop_y] == 56 || grid[loop_x - 1, loop_y] == 56 || grid[loop_x + 1, loop_y] == 56 || grid[loop_x, loop_y - 1] == 56 || grid[loop_x, loop_y + 1] == 56)
                        {
                            grid_height[loop_x, loop_y] = grid_height[loop_x, loop_y] - 0.15f;
                        }

                        if (grid[loop_x, loop_y] == 57)
                        {
                            // A pit is dug only where the left, right and lower neighbours are
                            // also block 57. Its depth is random, from -0.85 down to about
                            // -1.15.
                            if (grid[loop_x - 1, loop_y] == 57 && grid[loop_x + 1, loop_y] == 57 && grid[loop_x, loop_y + 1] == 57)
                            {
                                height = -(0.85f + 0.3f * ((random.Next() % 100) / 100.0f));

                                grid_height[loop_x, loop_y] = height;
                                grid_height[loop_x, loop_y + 1] = height;
                                grid_height[loop_x + 1, loop_y] = height;
                                grid_height[loop_x + 1, loop_y + 1] = height;
                            }

                            ignore_height = 0;
                        }
                    }
                }
            }

            // When the zone has no block 57 tile, every cell that is tile 0 or touches one
            // of its eight neighbours has its four corners set to -0.25. This overrides the
            // heights set above.
            if (ignore_height == 1)
            {
                for (loop_y = 0; loop_y < grid_h + 1; loop_y++)
                {
                    for (loop_x = 0; loop_x < grid_w + 1; loop_x++)
                    {
                        if (loop_x > 0 && loop_x < zone.w - 1 && loop_y > 0 && loop_y < zone.h - 1)
                        {
                            // Tile 0 is the block looked for in the nine cells centred on the
                            // current one.
                            test_block = 0;

                            if (grid[loop_x, loop_y] == test_block || grid[loop_x - 1, loop_y + 1] == test_block || grid[loop_x + 1, loop_y + 1] == test_block || grid[loop_x + 1, loop_y - 1] == test_block || grid[loop_x - 1, loop_y - 1] == test_block || grid[loop_x - 1, loop_y] == test_block || grid[loop_x + 1, loop_y] == test_block || grid[loop_x, loop_y - 1] == test_block || grid[loop_x, loop_y + 1] == test_block)
                            {
                                grid_height[loop_x, loop_y] = -0.25f;
                                grid_height[loop_x + 1, loop_y] = -0.25f;
                                grid_height[loop_x, loop_y + 1] = -0.25f;
                                grid_height[loop_x + 1, loop_y + 1] = -0.25f;
                            }
                        }
                    }
                }
            }

            count = 0;

            // Each cell copies its tile from grid_tile and takes the mean of its four corners as
            // its height. For example, corners 0, 0, 0.5 and 0.5 give 0.25.
            for (loop_y = 0; loop_y < grid_h; loop_y++)
            {
                for (loop_x = 0; loop_x < grid_w; loop_x++)
                {
                    grid_cell[loop_x, loop_y].tileset = 0;
                    grid_cell[loop_x, loop_y].tile = grid_tile[loop_x, loop_y];

                    grid_cell[loop_x, loop_y].height = (grid_height[loop_x, loop_y] + grid_height[loop_x + 1, loop_y] + grid_height[loop_x, loop_y + 1] + grid_height[loop_x + 1, loop_y + 1]) / 4.0f;
                    count++;
                }
            }

            // The start is the centre of cell (start_x, start_y), raised 0.5 above that cell's
            // first corner.
            reload_terrain(new Vector3(start_x * 1 + 0.5f, grid_height[start_x, start_y] + 0.5f, start_y * 1 + 0.5f));
        }

        public void reload_terrain(Vector3 loc)
        {
            int strip, loop_x, loop_y, x, y, count_i, loop, next_v;

            // With 3D off, nothing here runs, so neither the terrain meshes nor the visual array
            // are rebuilt.
            if (use_3d < 1) { return; }

            // Both branches produce a 60 by 60 window. Only reload_distance changes, to 10 when
            // target_block_size is 32 and to 16 otherwise.
            if (target_block_size == 32) { grid_show_w = 60; grid_show_h = 60; reload_distance = 10; } else { grid_show_w = 60; grid_show_h = 60; reload_distance = 16; }

            // Create terrain texture based on tile sources

            texture_terrain((int)(loc.X / 1 - grid_show_w / 2), (int)(loc.Z / 1 - grid_show_h / 2), grid_show_w, grid_show_h);
            // Records the centre used for this bake.
            last_terrain_reload = loc;

            // Create actual terrain data

            grid_strip = new strip_struct[2];

            int test, test2;
            // These bounds collect the grid coordinates of the in-grid vertices of strip 1. The
            // NPC filter below uses them.
            int min_x = 9999;
            int min_y = 9999;
            int max_x = -9999;
            int max_y = -9999;

            for (strip = 0; strip < 2; strip++)
            {
                float dir, dist;

                if (strip == 0)
                {
                  grid_strip[strip].origin = new Vector3(0, 0, 0);
                  x = (int)(grid_strip[strip].origin.X / 1);
                  y = (int)(grid_strip[strip].origin.Z / 1);
                  grid_strip[strip].w = 1;
                  grid_strip[strip].h = 1;
                  dist = 0;
                  dir = 0;
                }
                else
                {
                  // The origin is the window's corner cell, computed the same way as the start
                  // passed to texture_terrain, so the baked texture and the mesh cover the same
                  // cells.
                  grid_strip[strip].origin = new Vector3((int)(loc.X / 1 - grid_show_w / 2) * 1, 0, (int)(loc.Z / 1 - grid_show_h / 2) * 1);
                  x = (int)(grid_strip[strip].origin.X / 1);
                  y = (int)(grid_strip[strip].origin.Z / 1);
                  grid_strip[strip].w = grid_show_w;
                  grid_strip[strip].h = grid_show_h;
                  dist = 0;
                  dir = 0;
                }

                grid_strip[strip].primitiveType = PrimitiveType.TriangleList;

                // Each cell gives two triangles, and the vertex grid is (w+1) by (h+1). For 60 by
                // 60 that is 7200 triangles, 21600 indices and 3721 vertices, which fits within
                // short indices.
                grid_strip[strip].numberOfPrimitives = grid_strip[strip].w * grid_strip[strip].h * 2;
                grid_strip[strip].numberOfVertices = (grid_strip[strip].w + 1) * (grid_strip[strip].h + 1);

                grid_strip[strip].primitiveIndices = new short[grid_strip[strip].numberOfPrimitives * 3];
                grid_strip[strip].vertices = new VertexPositionNormalTexture[grid_strip[strip].numberOfVertices];

                float height;
                int width = grid_strip[strip].w + 1;
                int height4 = grid_strip[strip].h + 1;
                int count = 0;

                // dir and dist are always 0 here. Vertex X and Z therefore run from 0 to w
                // relative to the strip, and the window offset lives only in origin.
                float offset_y = dir;

                for (loop_y = 0; loop_y < height4; loop_y++)
                {
                  float offset_x = dist;
  
                  for (loop_x = 0; loop_x < width; loop_x++)
                  {
                      height = 0;

                      // test and test2 are the grid corner coordinates of this vertex, the window
                      // start plus the loop position.
                      test = (int) (loop_x + ((dist + x * 1) / 1));
                      test2 = (int) (loop_y + ((dir + y * 1) / 1));

                      if (strip == 0)
                      {
                            grid_strip[strip].vertices[count].Position = new Vector3(-0.5f + loop_x * 1, 0, -0.5f + loop_y * 1);
                      }
                      else
                      {
                          // Vertices outside 0..grid_w-1 and 0..grid_h-1 take the height of corner
                          // [0, 0] instead of their own.
                          if (test >= 0 && test < grid_w && test2 >= 0 && test2 < grid_h)
                          {
                            height = grid_height[test, test2];

                            grid_strip[strip].vertices[count].Position = new Vector3(offset_x, height, offset_y);

                            if (test < min_x) { min_x = test; }
                            if (test2 < min_y) { min_y = test2; }

                            if (test > max_x) { max_x = test; }
                            if (test2 > max_y) { max_y = test2; }
                          }
                          else
                          {
                            height = grid_height[0, 0];
                            grid_strip[strip].vertices[count].Position = new Vector3(offset_x, height, offset_y);
                          }
                      }

                      grid_strip[strip].vertices[count].Normal = Vector3.Up;
                      // Texture coordinates span 0 to 1 across the whole strip, so the baked
                      // window texture is stretched over it at one sixtieth per cell.
                      grid_strip[strip].vertices[count].TextureCoordinate.X = loop_x / (float) (width - 1);
                      grid_strip[strip].vertices[count].TextureCoordinate.Y = loop_y / (float) (height4 - 1);
                      count++;
                      offset_x = offset_x + 1;
                  }

                  offset_y = offset_y + 1;
                }

                count_i = 0;
                next_v = 0;

                // next_v walks the vertices row by row. The extra increment after each row skips
                // the last vertex of the row, because a row has w+1 vertices but only w cells. For
                // w = 60, the first cell uses vertices 0, 1, 61 and 1, 62, 61.
                for (loop = 0; loop < grid_strip[strip].h; loop++)
                {

                    for (loop_x = 0; loop_x < grid_strip[strip].w; loop_x++)
                    {
                        // Triangle 1

                        grid_strip[strip].primitiveIndices[count_i] = (short) next_v; 
                        grid_strip[strip].primitiveIndices[count_i + 1] = (short) (next_v + 1);
                        grid_strip[strip].primitiveIndices[count_i + 2] = (short) (next_v + width);
                        count_i = count_i + 3;

                        // Triangle 2

                        grid_strip[strip].primitiveIndices[count_i] = (short) (next_v + 1);
                        grid_strip[strip].primitiveIndices[count_i + 1] = (short) (next_v + width + 1);
                        grid_strip[strip].primitiveIndices[count_i + 2] = (short) (next_v + width);
                        count_i = count_i + 3;

                        next_v = next_v + 1;
                    }

                    next_v = next_v + 1;
                }

                // The Vector3.Up set during the vertex pass is cleared here, so the normals come
                // only from the triangle sums below.
                for (loop = 0; loop < grid_strip[strip].vertices.Length; loop++)
                {
                    grid_strip[strip].vertices[loop].Normal = new Vector3(0, 0, 0);
                }

                for (loop = 0; loop < grid_strip[strip].primitiveIndices.Length / 3; loop++)
                {
                    int index1 = grid_strip[strip].primitiveIndices[loop * 3];
                    int index2 = grid_strip[strip].primitiveIndices[loop * 3 + 1];
                    int index3 = grid_strip[strip].primitiveIndices[loop * 3 + 2];

                    // On flat ground, v1 = (0,0,0), v2 = (1,0,0) and v3 = (0,0,1) give side1 =
                    // (0,0,-1) and side2 = (-1,0,0), whose cross product is (0,1,0), pointing up.
                    // The sums are not normalized here, so a normal's length grows with the number
                    // and size of the triangles that touch the vertex.
                    Vector3 side1 = grid_strip[strip].vertices[index1].Position - grid_strip[strip].vertices[index3].Position;
                    Vector3 side2 = grid_strip[strip].vertices[index1].Position - grid_strip[strip].vertices[index2].Position;
                    Vector3 normal = Vector3.Cross(side1, side2);

                    grid_strip[strip].vertices[index1].Normal += normal;
                    grid_strip[strip].vertices[index2].Normal += normal;
                    grid_strip[strip].vertices[index3].Normal += normal;
                }
            }

            // Create player

            float npc_x, npc_y;

            // The visual arrays are recreated, which drops every visual that existed before the
            // reload. add_visual searches from slot 1, so the player gets slot 1.
            visual = new visual_struct[200];
            visual_order = new draw_order_struct[200];

            me.vid = add_visual("Player", 3, new Vector3(loc.X, loc.Y, loc.Z), 0, 0, 0, 0, 209, new Vector3(1, 1, 1), 1, 1, 0, 0);
            visual[me.vid].billboard = 0;
            visual[me.vid].obj.ground_type = 2;
            // Each visual starts with a downward vertical velocity of -10.
            visual[me.vid].obj.wvel.Y = -10;
            visual[me.vid].obj.shadow = 1;

            // zone_npc holds indices into npc. Only active NPCs whose zone matches the current one
            // are placed.
            for (loop = 0; loop < zone_npcs; loop++)
            {
                next_v = zone_npc[loop];

                if (npc[next_v].active == 1 && npc[next_v].zone == zone.id)
                {
                    // NPC locations are divided by 32 to get grid units, then moved by 0.5 to the
                    // cell centre. For example, loc.x = 320 gives 10.5.
                    npc_x = npc[next_v].loc.x / 32.0f + 0.5f;
                    npc_y = npc[next_v].loc.y / 32.0f + 0.5f;

                    // Only NPCs whose centre falls in the built window get visuals. The max bounds
                    // are exclusive.
                    if (npc_x >= min_x && npc_x < max_x && npc_y >= min_y && npc_y < max_y)
                    {
                        test = npc[next_v].t1;
                        // A positive tile_monster replaces t1 and is passed to add_visual as a
                        // negative tile value.
                        if ( npc[next_v].tile_monster > 0 ) { test = -npc[next_v].tile_monster; }

                        // The spawn point is only a placeholder. X and Z are overwritten with the
                        // NPC position just below, and Y stays at -1.
                        strip = add_visual("npc", 1, new Vector3(loc.X, -1, loc.Z), 0, 0, 0, 0, test, new Vector3(1, 1, 1), 1, 1, 0, 0);
                        visual[strip].billboard = 0;
                        visual[strip].obj.ground_type = 2;
                        visual[strip].obj.wvel.Y = -10;
                        visual[strip].obj.shadow = 1;
                        visual[strip].obj.wloc.X = npc_x;
                        visual[strip].obj.wloc.Z = npc_y;

                        visual[strip].npc_t1 = next_v;
                        if ( npc[next_v].t2 > 0 )
                        { 
                            // A positive t2 adds a second visual at the same spot, shifted 0.1 in
                            // Z. npc_t1 and npc_t2 link each visual back to its npc index.
                            strip = add_visual("npc", 1, new Vector3(loc.X, -1, loc.Z), 0, 0, 0, 0, npc[next_v].t2, new Vector3(1, 1, 1), 1, 1, 0, 0);

                            visual[strip].billboard = 0;
                            visual[strip].obj.ground_type = 2;
                            visual[strip].obj.wvel.Y = -10;
                            visual[strip].obj.shadow = 1;
                            visual[strip].obj.wloc.X = npc_x;
                            visual[strip].obj.wloc.Z = npc_y + 0.1f;

                            visual[strip].npc_t2 = next_v;                
                        }
                    }
                }
            }
        }

        public void texture_terrain(int start_x, int start_y, int w, int h)
        {
            int count, loop_x, loop_y, source, x, y, texture_source;
            int sheets, environment_id, env_source;

            // Each tile cell is given 1024 / grid_show_w pixels, about 17.07 for 60. The cell is
            // drawn (int)17 + 1 = 18 wide, so truncated positions still overlap. For example,
            // loop_x = 1 covers pixels 17 to 34 and loop_x = 2 starts at 34.
            float quality = 1024f / grid_show_w;

            // Render

            base.GraphicsDevice.SetRenderTarget(renderTarget);
            base.GraphicsDevice.Clear(new Color(0, 0, 0, 0));

            spriteBatch.Begin();

            count = 0;

            for (loop_y = 0; loop_y < h; loop_y++)
            {
                for (loop_x = 0; loop_x < w; loop_x++)
                {
                    x = start_x + loop_x;
                    y = start_y + loop_y;

                    source = 0;

                    Color terrain_color = Color.White;

                    // Cells outside the grid keep source 0, so they get only the base layer.
                    if (x >= 0 && x < grid_w && y >= 0 && y < grid_h) { source = grid_cell[x, y].tile; }

                    // A tile with full == 1 covers the whole cell, so the base layer is skipped
                    // under it.
                    bool drawn_t1 = (source > 0 && tile[source].full == 1);

                    // Add a base texture for non-full tiles, using zone environment

                    if (drawn_t1 == false)
                    {
                        texture_source = zone.bg_tile;
                        sheets = 0;
                        environment_id = 0;

                        // With no background tile set for the zone, tile 45 is used and no
                        // environment offset is applied.
                        if (texture_source == 0) { texture_source = 45; }
                        else
                        {
                            env_source = zone.env_source;

                            // The zone environment shifts the source rectangle by fixed pixel
                            // offsets: vertically for snow, fire and hall, and both vertically and
                            // horizontally for obsidia. The base layer uses only the zone
                            // environment and never grid_env.
                            if (env_source == TEXTURE_ENV_SNOW) { sheets = 992; }
                                else if (env_source == TEXTURE_ENV_FIRE) { sheets = 1536; }
                                else if (env_source == TEXTURE_ENV_HALL) { sheets = 1728; }
                                else if (env_source == TEXTURE_ENV_OBSIDIA) { sheets = 1344; environment_id = 1120; }
                        }

                        spriteBatch.Draw(texture[tile[texture_source].texture], new Rectangle((int) (loop_x * quality), (int) (loop_y * quality), (int) (quality) + 1, (int) (quality) + 1), new Rectangle(tile[texture_source].rect.X + environment_id, tile[texture_source].rect.Y + sheets, tile[texture_source].rect.Width, tile[texture_source].rect.Height), terrain_color, 0, new Vector2(0, 0), SpriteEffects.None, 1.0f);

                        count++;
                    } 

                    // Draw terrain texture for the tile

                    if (source > 0)
                    {
                        env_source = zone.env_source;
                        // A positive per-cell grid_env overrides the zone environment, but only
                        // for x and y above 0 and inside the zone.
                        if (x > 0 && x < zone.w && y > 0 && y < zone.h && grid_env[x, y] > 0) { env_source = grid_env[x, y]; }

                        sheets = 0;
                        environment_id = 0;

                        if (env_source == TEXTURE_ENV_SNOW) { sheets = 992; }
                            else if (env_source == TEXTURE_ENV_FIRE) { sheets = 1536; }
                            else if (env_source == TEXTURE_ENV_HALL) { sheets = 1728; }
                            else if (env_source == TEXTURE_ENV_OBSIDIA) { sheets = 1344; environment_id = 1120; }

                        // SpriteBatch.Begin() with no arguments draws in call order, so this tile
                        // lands on top of the base drawn just before it.
                        spriteBatch.Draw(texture[tile[source].texture], new Rectangle((int) (loop_x * quality), (int) (loop_y * quality), (int) (quality) + 1, (int) (quality) + 1), new Rectangle(tile[source].rect.X + environment_id, tile[source].rect.Y + sheets, tile[source].rect.Width, tile[source].rect.Height), terrain_color, 0, new Vector2(0, 0), SpriteEffects.None, 1.0f);

                        count++;
                    } 
                }
            }

            spriteBatch.End();

            // Use render target as texture

            base.GraphicsDevice.SetRenderTarget(null);

            // The back buffer is restored before the target is used as a texture. The same
            // renderTarget object is reused, so each bake overwrites the previous one.
            texture[TEXTURE_WORLD] = renderTarget;

        }

        public int add_visual(string name, int type, Vector3 start, float angle, float angle_up, float speed, float gravity, int t, Vector3 collision_scale, float draw_scale, int show_shadow, int show_trail, int expiration)
        {
            int loop, count;

            // Locate an empty visual (zero if none is free)

            count = 0;

            // The first slot from 1 to 199 whose active is not 1 is taken. If none is free, count
            // stays 0 and slot 0 is overwritten.
            for (loop = 1; loop < 200; loop++) { if (visual[loop].active != 1) { count = loop; break; } }

            // Create visual

            visual[count] = new visual_struct();
            visual[count].active = 1;

            visual[count].obj.wloc = start;

            float length = visual[count].obj.speed = speed;

            visual[count].obj.angle = angle;

            // angle_up is read in degrees, so 0 to 90 maps power to 0 to 1.
            float power = angle_up / 90f;

            // The offset from start to the point get_location returns, at distance 1 - power, is
            // scaled by speed to give the horizontal velocity. Vertical velocity is power * speed.
            // For example, angle_up 45 and speed 10 give power 0.5 and wvel.Y = 5.
            Vector2 target_2d = get_location(start.X, start.Z, angle, 1.0f - power);
            target_2d.X = target_2d.X - start.X;
            target_2d.Y = target_2d.Y - start.Z;

            visual[count].obj.wvel = new Vector3(length * target_2d.X, 0, length * target_2d.Y);

            visual[count].obj.wvel.Y = power * length;

            // Gravity acts as a constant acceleration on Y only.
            visual[count].obj.wacc = new Vector3(0, gravity, 0);

            visual[count].obj.tile = t;
            visual[count].obj.shadow = show_shadow;

            visual[count].obj.expires = expiration;
            visual[count].obj.trail = show_trail;

            visual[count].obj.ground_type = 1;
            visual[count].obj.alpha = 1;

            // The collision size is collision_scale times draw_scale, and half of it is kept
            // alongside.
            visual[count].obj.size = collision_scale * draw_scale * 1;
            visual[count].obj.size_half = visual[count].obj.size / 2;
            visual[count].obj.scale = draw_scale;

            visual[count].hp = visual[count].hp_max = 1;
            visual[count].name = name;
            visual[count].type = type;

            // Types 0 and 2 are drawn as billboards. Type 0 also starts fading at half its
            // expiration (60 gives 30) and has draw set to 1.
            if (type == 0 || type == 2) { visual[count].billboard = 1; }

            if (type == 0) { visual[count].obj.fade_start = expiration / 2; visual[count].obj.draw = 1; }

            // AI

            visual[count].obj.target_x = visual[count].obj.wloc.X;
            visual[count].obj.target_y = visual[count].obj.wloc.Z;

            // We might want to shoot minigun bullets in speration so can shoot too fast for other guns

            visual[count].shotgroup = 0;

            return (count);
        }

        public Vector3 terrain_height(Vector3 source, float sliding)
        {
            float select, height1, height2, ch, y1, y2;
            int x, y, test;

            Vector3 origin = source;
            float center_x = origin.X;
            float center_z = origin.Z;

            Vector3 ret = new Vector3(0, 0, 0);

            // Positions off the grid return a zero vector, which means height 0 and no push.
            if (center_x < 0 || center_x >= 1 * grid_w) { return ret; }
            if (center_z < 0 || center_z >= 1 * grid_h) { return ret; }

            x = (int)(center_x / 1);
            y = (int)(center_z / 1);

            // height1 and height2 are the fractional X and Z positions within the cell, from 0 to
            // 1.
            height1 = (center_x - x * 1) / 1;
            height2 = (center_z - y * 1) / 1;

            // The corners are named by position: left (x,y), right (x+1,y), top (x,y+1) and bottom
            // (x+1,y+1). The cell is split along the right-top diagonal.
            Vector3 left = new Vector3(0, grid_height[x, y], 0);
            Vector3 right = new Vector3(1, grid_height[x + 1, y], 0);
            Vector3 top = new Vector3(0, grid_height[x, y + 1], 1);
            Vector3 bottom = new Vector3(1, grid_height[x + 1, y + 1], 1);

            // Get terrain height in current block

            if (height1 + height2 < 1)
            {
                select = (right.Y + top.Y) / 2;
                select = select * 2 - left.Y;
                bottom = new Vector3(1, select, 1);
            }
            else
            {
                select = (right.Y + top.Y) / 2;
                select = select * 2 - bottom.Y;
                left = new Vector3(1, select, 1);
            }

            // The height is a blend along X on both edges, then a blend between the two results
            // along Z.
            y1 = left.Y - (left.Y - right.Y) * height1;
            y2 = top.Y - (top.Y - bottom.Y) * height1;
            select = y1 - (y1 - y2) * height2;

            ret.Y = select;

            // Cliffs

            int cliff_hard = 0;
            test = cliff_hard;
            ch = cliff_hard;
            height1 = test;

            select = left.Y - right.Y;
            if (select > height1) { height1 = select; test = 1; ch = 2; }
            select = top.Y - bottom.Y;
            if (select > height1) { height1 = select; test = 3; ch = 4; }
            select = right.Y - left.Y;
            if (select > height1) { height1 = select; test = 2; ch = 1; }
            select = bottom.Y - top.Y;
            if (select > height1) { height1 = select; test = 4; ch = 3; }

            // Extras

            select = left.Y - top.Y;
            if (select > height1) { height1 = select; test = 1; ch = 3; }
            select = top.Y - left.Y;
            if (select > height1) { height1 = select; test = 3; ch = 1; }
            select = right.Y - bottom.Y;
            if (select > height1) { height1 = select; test = 2; ch = 4; }
            select = bottom.Y - right.Y;
            if (select > height1) { height1 = select; test = 4; ch = 2; }

            // Only a difference above 1 pushes. X and Z move by that difference toward the lower
            // corner of the pair. For example, right 1.5 above left gives test 2, ch 1 and ret.X
            // -= 1.5.
            if (height1 > 1)
            {
                select = (float)height1 / 1;

                if (test == 3 && ch == 1) { ret.Z -= select; }
                else if (test == 4 && ch == 2) { ret.Z -= select; }
                else if (test == 3 && ch == 4) { ret.X += select; }
                else if (test == 1 && ch == 2) { ret.X += select; }
                else if (test == 1 && ch == 3) { ret.Z += select; }
                else if (test == 2 && ch == 4) { ret.Z += select; }
                else if (test == 4 && ch == 3) { ret.X -= select; }
                else if (test == 2 && ch == 1) { ret.X -= select; }
            }

            // Y holds the ground height, and X and Z hold the cliff push.
            return ret;
        }
    }
}
