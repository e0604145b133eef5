/*
 * Draws one frame of the 3D world. It places the player's visual at the player's map position,
 * sets the light from the clock and puts the camera behind and above the player. It then draws the
 * ground strips opaque and each active visual as up to three alpha-blended textured quads. All
 * sprite layers share strip 0: its texture coordinates are rewritten before each draw_grid_strip
 * call, and that call reads whatever world_3d holds at that moment, so world_3d must be set before
 * every draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace db1
{
    public partial class Game1 : Game
    {
        public void draw_3d_world()
        {
            // Everything below indexes visual, including the player's own entry.
            if (visual == null)
            {
                return;
            }

            int self = me.vid;
            // Map coordinates are 32 units per world unit, and the added 0.5 centres the visual in
            // its cell: loc.x 64 gives wloc.X 2.5.
            visual[self].obj.wloc.X = pc[0].loc.x / 32f + 0.5f;
            visual[self].obj.wloc.Z = pc[0].loc.y / 32f + 0.5f;

            // Sun or moon direction and light colour follow the clock.
            if (zone.dark != 1)
            {
                // dayPart is 0 when clock is 0 and 1 when clock is 27000. In daytime the light
                // direction then moves from (1,-1,1) to (-1,-1,-1), and at night the X and Z signs
                // are reversed.
                float dayPart = clock / 27000f;
                float light;
                if (night == 1)
                {
                    effect_3d.DirectionalLight0.Direction = new Vector3(-1f + dayPart * 2f, -1f, -1f + dayPart * 2f);
                    light = 1f - clock_dim;
                }
                else
                {
                    effect_3d.DirectionalLight0.Direction = new Vector3(1f - dayPart * 2f, -1f, 1f - dayPart * 2f);
                    light = clock_dim;
                }
                // The 0..1 light value is mapped to 0.25..1, so light never goes fully dark. Blue
                // is kept higher: light 0.25 gives colour (0.25, 0.25, 0.625).
                light = 0.25f + light * 0.75f;
                effect_3d.DirectionalLight0.DiffuseColor = new Vector3(light, light, 0.5f + light * 0.5f);
            }

            // Camera sits behind and above the player.
            cam.X = visual[self].obj.wloc.X;
            // Block sizes above 24 and up to 32 put the camera steeper, 23 up and 10 back per zoom
            // unit; every other size uses 12 and 12.
            if (target_block_size > 24 && target_block_size <= 32)
            {
                cam.Z = visual[self].obj.wloc.Z + 10f * cam_zoom;
                cam.Y = visual[self].obj.wloc.Y + 23f * cam_zoom;
            }
            else
            {
                cam.Z = visual[self].obj.wloc.Z + 12f * cam_zoom;
                cam.Y = visual[self].obj.wloc.Y + 12f * cam_zoom;
            }
            if (frot > 0)
            {
                // A positive frot lowers the camera by a quarter of frot and moves it forward by a
                // sixth. For example, frot 12 gives 3 down and 2 forward.
                cam.Y -= frot / 4f;
                cam.Z -= frot / 6f;
            }

            Vector2 lookLocation = get_location(visual[self].obj.wloc.X, visual[self].obj.wloc.Z, 180f, 0f);
            Vector3 lookTarget = cam;
            lookTarget.X = lookLocation.X;
            lookTarget.Z = lookLocation.Y;
            // Only X and Z come from get_location; the target height follows the player's
            // angle_up, one unit per 90 degrees.
            lookTarget.Y = visual[self].obj.wloc.Y + visual[self].obj.angle_up / 90f;
            view_3d = Matrix.CreateLookAt(cam, lookTarget, Vector3.Up);

            GraphicsDevice.BlendState = BlendState.Opaque;
            GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;
            effect_3d.TextureEnabled = true;
            GraphicsDevice.RasterizerState = rs_ccc;

            if (grid_strip != null)
            {
                // Strip 0 is the quad used for sprites; the rest are ground.
                for (int strip = 1; strip < grid_strip.Length; strip++)
                {
                    // Each ground strip is drawn at its own origin, all with the world texture.
                    world_3d = Matrix.CreateTranslation(grid_strip[strip].origin);
                    draw_grid_strip(strip, texture[TEXTURE_WORLD]);
                }
            }

            if (grid_strip != null)
            {
                GraphicsDevice.BlendState = BlendState.AlphaBlend;
                // quad stays 0, so every sprite layer reuses strip 0 with new texture coordinates.
                int quad = 0;
                if (visual != null)
                {
                    for (int order = 0; order < visual.Length; order++)
                    {
                        int vid = visual_order[order].index;
                        if (visual[vid].active != 1 || visual_order[order].active != 1)
                        {
                            continue;
                        }

                        // Clearing the order entry's flag keeps it skipped on later calls until it
                        // is set to 1 again.
                        visual_order[order].active = 0;
                        effect_3d.TextureEnabled = true;
                        GraphicsDevice.RasterizerState = rs_cn;
                        // faded is subtracted from the visual's alpha, so a larger faded value
                        // draws the visual more transparent.
                        effect_3d.Alpha = visual[vid].obj.alpha - visual[vid].obj.faded;

                        // Layer 0: shadow, layer 1: the sprite, layer 2: NPC marker.
                        for (int layer = 0; layer < 3; layer++)
                        {
                            int tileId;
                            if (layer == 2)
                            {
                                tileId = 0;
                                // Only type 3 visuals get a marker. It is placed 0.1 above and 0.1
                                // toward +Z from the visual, so it is not drawn in the same spot
                                // as the sprite.
                                if (visual[vid].type == 3)
                                {
                                    tileId = visual[vid].npc_t1;
                                    if (tileId > 0)
                                    {
                                        float rotation = MathHelper.ToRadians(visual[vid].obj.rot);
                                        Vector3 position = new Vector3(visual[vid].obj.wloc.X, visual[vid].obj.wloc.Y + 0.1f, visual[vid].obj.wloc.Z + 0.1f);
                                        world_3d = Matrix.CreateRotationY(rotation)
                                            * Matrix.CreateScale(visual[vid].obj.scale)
                                            * Matrix.CreateRotationX(MathHelper.ToRadians(90f))
                                            * Matrix.CreateBillboard(position, new Vector3(visual[vid].obj.wloc.X, cam.Y, cam.Z), Vector3.Up, cam);
                                    }
                                }
                            }
                            else if (layer == 1)
                            {
                                float rotation = MathHelper.ToRadians(visual[vid].obj.rot);
                                tileId = visual[vid].obj.tile;
                                // For an animated tile, ani_frame picks the frame by wrapping: 4
                                // frames and ani_frame 10 select frame[2].
                                if (tileId > 0 && tile[tileId].frames > 1)
                                {
                                    tileId = tile[tileId].frame[ani_frame % tile[tileId].frames];
                                }

                                Vector3 position = new Vector3(visual[vid].obj.wloc.X, visual[vid].obj.wloc.Y, visual[vid].obj.wloc.Z);
                                Vector3 facing;
                                // billboard 0 aims at a point with the object's own X, so the quad
                                // only tilts toward the camera in the Y-Z plane. billboard 2 keeps
                                // the object's Y, so the quad only turns about the vertical axis.
                                // Any other value faces the camera fully.
                                if (visual[vid].billboard == 0)
                                {
                                    facing = new Vector3(visual[vid].obj.wloc.X, cam.Y, cam.Z);
                                }
                                else if (visual[vid].billboard == 2)
                                {
                                    facing = new Vector3(cam.X, visual[vid].obj.wloc.Y, cam.Z);
                                }
                                else
                                {
                                    facing = cam;
                                }
                                world_3d = Matrix.CreateRotationY(rotation)
                                    * Matrix.CreateScale(visual[vid].obj.scale)
                                    * Matrix.CreateRotationX(MathHelper.ToRadians(90f))
                                    * Matrix.CreateBillboard(position, facing, Vector3.Up, cam);
                            }
                            else if (visual[vid].obj.shadow == 1)
                            {
                                // A shadow is laid flat by the 180-degree X rotation. It sits
                                // 0.075 above the visual's ground height and 0.25 toward +Z.
                                tileId = 44;
                                world_3d = Matrix.CreateScale(visual[vid].obj.scale * 1f)
                                    * Matrix.CreateRotationX(MathHelper.ToRadians(180f))
                                    * Matrix.CreateTranslation(new Vector3(visual[vid].obj.wloc.X, visual[vid].obj.ground + 0.075f, visual[vid].obj.wloc.Z + 0.25f));
                            }
                            else
                            {
                                tileId = 0;
                            }

                            // A tile id of 0 means nothing to draw on this layer, so no texture
                            // lookup or draw happens.
                            if (tileId == 0)
                            {
                                continue;
                            }

                            int textureIndex;
                            // A negative id names a mob rather than a tile. For example, -5 uses
                            // mob[5].tile[0] for the rectangle and is always drawn from the mob
                            // texture.
                            if (tileId < 0)
                            {
                                textureIndex = TEXTURE_MOBS;
                                tileId = mob[-tileId].tile[0];
                            }
                            else
                            {
                                textureIndex = tile[tileId].texture;
                            }

                            float width = texture[textureIndex].Width;
                            float height = texture[textureIndex].Height;
                            // The tile rectangle is turned into 0..1 texture coordinates. A rect
                            // at X 32, width 32, on a 256-wide texture gives left 0.125 and right
                            // 0.25.
                            float left = tile[tileId].rect.X / width;
                            float top = tile[tileId].rect.Y / height;
                            float right = (tile[tileId].rect.X + tile[tileId].rect.Width) / width;
                            float bottom = (tile[tileId].rect.Y + tile[tileId].rect.Height) / height;

                            // Vertices 0 and 2 take the right edge and vertices 1 and 3 the left
                            // edge, matching strip 0's corner order.
                            grid_strip[quad].vertices[0].TextureCoordinate = new Vector2(right, top);
                            grid_strip[quad].vertices[1].TextureCoordinate = new Vector2(left, top);
                            grid_strip[quad].vertices[2].TextureCoordinate = new Vector2(right, bottom);
                            grid_strip[quad].vertices[3].TextureCoordinate = new Vector2(left, bottom);

                            draw_grid_strip(quad, texture[textureIndex]);
                        }
                    }
                }
                // Alpha goes back to 1 so later draws with effect_3d are not left with the last
                // sprite's transparency.
                effect_3d.Alpha = 1f;
            }

            spriteBatch.Begin();
            spriteBatch.End();
        }

        /// <summary>
        /// Draws one strip with the given texture, using whatever world_3d the caller set, combined
        /// with view_3d and projection_3d. The triangle count is the index count divided by 3, so 6
        /// indices draw 2 triangles. Each pass of the current technique is applied and drawn in
        /// turn.
        /// </summary>
        private void draw_grid_strip(int index, Texture2D stripTexture)
        {
            effect_3d.Parameters["Texture"].SetValue(stripTexture);
            effect_3d.Parameters["WorldViewProj"].SetValue(world_3d * view_3d * projection_3d);
            foreach (EffectPass pass in effect_3d.CurrentTechnique.Passes)
            {
                pass.Apply();
                effect_3d.GraphicsDevice.DrawUserIndexedPrimitives(
                    PrimitiveType.TriangleList,
                    grid_strip[index].vertices,
                    0,
                    grid_strip[index].numberOfVertices,
                    grid_strip[index].primitiveIndices,
                    0,
                    grid_strip[index].primitiveIndices.Length / 3);
            }
        }
    }
}
