/*
 * Spawns short-lived display entries for combat effects and draws the active enemies' sprites into
 * an offscreen render target. create_particles picks an effect by ctype and an anchor point by
 * ctarget, where 0-7 selects an enemy slot and 8-11 selects fpc[ctarget - 8]. It then calls
 * add_disp repeatedly and fills each new entry's loc (start) and dest (end) fields. Every entry it
 * creates is tagged with cmsg through wait_fight_msg. gen_mob_tiles draws all active enemies
 * inside one spriteBatch Begin/End on renderTarget.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Media;
using Android.Database.Sqlite;
using Android.Database;
using Android.Provider;
using Android.Locations;
using Android.Hardware;
using Android.Hardware.Input;
using Android.Bluetooth;
using Android.Text;
using Android.Graphics.Drawables;

namespace db1
{
  /// <summary>
  /// This is the main type for your game.
  /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {

		/// <summary>
		/// ctile is normally a tile id, but in ctype 4 it is read as a party index and then
		/// replaced by a tile id.
		/// </summary>
		public Int32 create_particles(Int32 ctile,Int32 ctype,Int32 ctarget,Int32 cmsg){
			Int32 a;
			Int32 x;
			Int32 y;
			Int32 id;
			Int32 refx;
			Int32 refy;
			// ratio keeps its default of 10 unless ctype 4 spawns its projectile and overwrites it
			// with that projectile's travel duration.
			Single ratio = 10;
			Int32 tile_id;
			Single rot = 10;

			Int32 tot = 0;

			// Four drops fall from the top of the view toward the target, and each drop is paired
			// with a burst at the target. If ctarget is outside 0-11, the drops start at
			// mid-screen and aim at (0,0).
			if(ctype == 5){
				x = VIEW_W / 2;
				y = 0;
				refx = refy = 0;

				if(ctarget >= 0 && ctarget < 8){
					x = enemy[ctarget].anchor_x - 150;
					y = 0;

					refx = enemy[ctarget].anchor_x + Convert.ToInt32(enemy[ctarget].mob.width / 2);
					refy = enemy[ctarget].anchor_y + Convert.ToInt32(enemy[ctarget].mob.height / 2);
				}
				else if(ctarget >= 8 && ctarget < 12){
					x = fpc[ctarget - 8].x + 125;
					y = 0;
					refx = fpc[ctarget - 8].anchor_x + 24;
					refy = fpc[ctarget - 8].anchor_y + 24;
				}
				for(a = 0;a < 4;a++){
					// add_disp's id is used only when it is positive, so a failed spawn is
					// skipped. Each drop starts 10 px higher than the last, and hold a*6 gives
					// delays of 0, 6, 12 and 18.
					if((id = add_disp(x,y - (a * 10),ctile,1,0)) > 0){
						disp[id].wait_fight_msg = cmsg;
							disp[id].dest.fx = refx;
							disp[id].dest.fy = refy;
								
							disp[id].loc.rot = this.get_angle(disp[id].loc.fx,disp[id].loc.fy,disp[id].dest.fx,disp[id].dest.fy);
							disp[id].loc.lock_rot = 1;
							disp[id].loc.show_rot = 0;
							// random.Next excludes its upper bound, so spin falls in -20..20.
							disp[id].loc.spin = -20 + random.Next(0,41);
							disp[id].loc.speed = 22;
							disp[id].loc.dur = 20;
							disp[id].loc.scale = 1.5f;
							disp[id].dest.scale = 0;
							disp[id].loc.scale_hold = 5;
							disp[id].loc.hold = a * 6;
					}
					
					if((id = add_disp(refx,refy,ctile,1,0)) > 0){
						disp[id].wait_fight_msg = cmsg;
						disp[id].loc.lock_rot = 1;
						disp[id].loc.show_rot = 0;
						// The burst gets a random heading in -40..40.
						disp[id].loc.rot = -40 + random.Next(0,81);
						disp[id].loc.dur = 10;
						disp[id].loc.speed = 10;
							disp[id].dest.alpha = 0;
							disp[id].loc.alpha_hold = 5;
						disp[id].loc.gravity_pull = 0.45f;
						// Burst delays are 12, 17, 22 and 27, so each burst starts after its
						// drop's own delay.
						disp[id].loc.hold = 12 + (a * 5);
					}
				}
			}
			else if(ctype == 4){
				// ctarget is used here as an enemy index with no range check, so it must be 0-7.
				id = ctile;
				
				if(pc[id].equip[0] < 1)
					ctile = 4661;
				else{
					// The tile depends on stat[7] of the item in equip[0]: below 10 gives 4660,
					// 10-34 gives 4662, 35-59 gives 4663 and 60 or more gives 4664. An empty slot
					// (below 1) gives 4661.
					if(item[pc[id].equip[0]].stat[7] < 10)
						ctile = 4660;
					else if(item[pc[id].equip[0]].stat[7] < 35)
						ctile = 4662;
					else if(item[pc[id].equip[0]].stat[7] < 60)
						ctile = 4663;
					else if(item[pc[id].equip[0]].stat[7] >= 60)
						ctile = 4664;
				}

				rot = 90;

				// id still holds the party index here; it is overwritten by add_disp on the next
				// line.
				x = fpc[id].anchor_x + 48 + 40;
				y = fpc[id].anchor_y + 20;
				if((id = add_disp(x,y,ctile,1,0)) > 0){
					disp[id].wait_fight_msg = cmsg;
					disp[id].loc.lock_rot = 1;
					disp[id].loc.show_rot = 1;

					disp[id].loc.speed = 24;

					disp[id].dest.fx = enemy[ctarget].anchor_x + Convert.ToInt32(enemy[ctarget].mob.width / 2);
					disp[id].dest.fy = enemy[ctarget].anchor_y + Convert.ToInt32(enemy[ctarget].mob.height / 2);
								
					disp[id].loc.rot = rot = get_angle(disp[id].loc.fx,disp[id].loc.fy,disp[id].dest.fx,disp[id].dest.fy);
							
					// The duration is the horizontal distance divided by speed. For example, a 480
					// px gap at speed 24 gives 20. ratio keeps this value so the impact can wait
					// for the same time.
					disp[id].loc.dur = ratio = (Single)(disp[id].dest.fx - disp[id].loc.fx) / disp[id].loc.speed;
				}

				// The impact lands at a random point in the middle half of the enemy, shifted 16
				// px left. With width 100, x is anchor + 25 + 0..49 - 16.
				x = enemy[ctarget].anchor_x + Convert.ToInt32(enemy[ctarget].mob.width / 4) + (random.Next(0,Convert.ToInt32(enemy[ctarget].mob.width / 2))) - 16;
				y = enemy[ctarget].anchor_y + Convert.ToInt32(enemy[ctarget].mob.height / 4) + (random.Next(0,Convert.ToInt32(enemy[ctarget].mob.height / 2)));
				if((id = add_disp(x,y,ctile,1,0)) > 0){
					disp[id].wait_fight_msg = cmsg;
					disp[id].loc.lock_rot = 1;
					disp[id].loc.show_rot = 1;
					disp[id].loc.rot = rot;

					disp[id].loc.dur = 30;
					disp[id].loc.speed = 0;
					// The cast to Int32 truncates a fractional travel time.
					disp[id].loc.hold = (Int32)ratio;
				}
			}
			
			// This starts a separate if-chain, so ctype 4 and 5 also pass through it without
			// matching any branch.
			if(ctype == 1){
				refx = refy = 0;

				if(ctarget >= 0 && ctarget < 8){
					refx = enemy[ctarget].anchor_x;
					refy = enemy[ctarget].anchor_y + Convert.ToInt32(enemy[ctarget].mob.height / 2) - 16;
				}
				else if(ctarget >= 8 && ctarget < 12){
					// Unlike the other effects, party targets here use fpc x/y rather than
					// anchor_x/anchor_y.
					refx = fpc[ctarget - 8].x + 24;
					refy = fpc[ctarget - 8].y + 24 - 16;
				}
				rot = 0;
				for(a = 0;a < 20;a++){
					tile_id = ctile;

					// PART_COL_MIX gives each particle one of the eight tiles starting at
					// TS_PARTICLE.
					if(ctile == PART_COL_MIX)
						tile_id = TS_PARTICLE + random.Next(0,8);

					x = refx;
					y = refy;
					// Particles spread horizontally from -24 to +25 around the anchor.
					if((id = add_disp(x - 24 + random.Next(0,50),y,tile_id,1,0)) > 0){
						disp[id].wait_fight_msg = cmsg;
						disp[id].loc.rot = rot - 3 + random.Next(0,7);
						disp[id].loc.lock_rot = 1;
						disp[id].loc.show_rot = 0;
						disp[id].loc.dur = 30;
						disp[id].loc.alpha = 175;
						disp[id].loc.alpha_hold = 5;
						disp[id].dest.alpha = 0;
						// Each particle accelerates from a start speed of 1-3 toward an end speed
						// of 4-11.
						disp[id].loc.speed = random.Next(1,4);
						disp[id].dest.speed = random.Next(4,12);
					}
				}
			}
			else if(ctype == 3){
				refx = refy = 0;
				rot = 135;

				if(ctarget >= 0 && ctarget < 8){
					refx = enemy[ctarget].anchor_x;
					refy = enemy[ctarget].anchor_y + Convert.ToInt32(enemy[ctarget].mob.height / 2) - 16;
					rot = 270;
				}
				else if(ctarget >= 8 && ctarget < 12){
					refx = fpc[ctarget - 8].anchor_x + 48 + 50;
					refy = fpc[ctarget - 8].anchor_y + 24 - 16;
					rot = 90;
				}
				
				// 35 particles with random delays of 0-9 fan out within ±20 degrees of the
				// side-dependent heading.
				for(a = 0;a < 35;a++){
					tile_id = ctile;

					if(ctile == PART_COL_MIX)
						tile_id = TS_PARTICLE + random.Next(0,8);

					x = refx;
					y = refy;
					if((id = add_disp(x,y,tile_id,1,0)) > 0){
						disp[id].wait_fight_msg = cmsg;
						disp[id].loc.hold = random.Next(0,10);
						disp[id].loc.rot = rot - 20 + random.Next(0,41);
						disp[id].loc.lock_rot = 1;
						disp[id].loc.show_rot = 0;
						disp[id].loc.dur = 20;
						disp[id].loc.alpha = 200;
						disp[id].loc.alpha_hold = 5;
						disp[id].dest.alpha = 0;
						disp[id].loc.speed = random.Next(4,12);
					}
				}
			}
			else if(ctype == 0){
				refx = refy = 0;
				rot = 135;

				if(ctarget >= 0 && ctarget < 8){
					refx = enemy[ctarget].anchor_x + Convert.ToInt32(enemy[ctarget].mob.width / 2);
					refy = enemy[ctarget].anchor_y + Convert.ToInt32(enemy[ctarget].mob.height / 2);
				}
				else if(ctarget >= 8 && ctarget < 12){
					refx = fpc[ctarget - 8].anchor_x + 24;
					refy = fpc[ctarget - 8].anchor_y + 24;
				}
				
				for(a = 0;a < 15;a++){
					tile_id = ctile;

					if(ctile == PART_COL_MIX)
						tile_id = TS_PARTICLE + random.Next(0,8);

					x = refx;
					y = refy;
					if((id = add_disp(x,y,tile_id,1,0)) > 0){
						disp[id].wait_fight_msg = cmsg;
						// The headings are 0, 24, …, 336, so the 15 particles form an evenly
						// spaced ring that grows to double scale.
						disp[id].loc.rot = a * 24;
						disp[id].loc.lock_rot = 1;
						disp[id].loc.show_rot = 0;
						disp[id].loc.dur = 20;
						disp[id].loc.alpha = 200;
						disp[id].loc.alpha_hold = 15;
						disp[id].dest.alpha = 100;
						disp[id].loc.speed = 3;
						disp[id].dest.scale = 2;
					}
				}
			}
			else if(ctype == 2){
				refx = refy = 0;
				rot = 135;

				if(ctarget >= 0 && ctarget < 8){
					refx = enemy[ctarget].anchor_x + Convert.ToInt32(enemy[ctarget].mob.width / 2);
					refy = enemy[ctarget].anchor_y - 4;
				}
				else if(ctarget >= 8 && ctarget < 12){
					refx = fpc[ctarget - 8].anchor_x + 24;
					refy = fpc[ctarget - 8].anchor_y - 4;
				}
				
				// The anchor moves -24..25 px vertically and 32 px to one random side, and the
				// side decides the base heading (135 or 225).
				refy += -24 + random.Next(0,50);
				if(random.Next(0,2) == 0){
					refx += -32;
					rot = 135;
				}
				else{
					refx += 32;
					rot = 225;
				}

				// This jitter is applied once, so all four particles share the same heading.
				rot += -20 + random.Next(0,41);


				for(a = 0;a < 4;a++){
					tile_id = ctile;

					if(ctile == PART_COL_MIX)
						tile_id = TS_PARTICLE + random.Next(0,8);

					x = refx;
					y = refy;
					if((id = add_disp(x,y,tile_id,1,0)) > 0){
						disp[id].wait_fight_msg = cmsg;
						disp[id].loc.rot = rot;
						disp[id].loc.lock_rot = 1;
						disp[id].loc.show_rot = 1;
						disp[id].loc.dur = 20;
						disp[id].loc.alpha = 200;
						disp[id].loc.alpha_hold = 10;
						disp[id].dest.alpha = 0;
						// Speeds of 3 to 6 make the four particles string out along that one line.
						disp[id].loc.speed = 3 + a;
						disp[id].loc.scale = disp[id].dest.scale = 1.5f;
					}
				}
			}
			
			
			return tot;
		}

		/// <summary>
		/// Binds renderTarget, clears it to transparent black and draws each active enemy slot.
		/// </summary>
		public void gen_mob_tiles(){
			Int32 i,a,d;

			GraphicsDevice.SetRenderTarget(renderTarget);
			GraphicsDevice.Clear(new Microsoft.Xna.Framework.Color(0, 0, 0, 0));
			spriteBatch.Begin(0,null,null,null,null,null,null);
			for(i = 0;i < 8;i++){
				if(enemy[i].active == 1){
					a = enemy[i].mob_id;
					float siz = enemy[i].size_mod;

						d = a;
					
					// Ids 130-199 are drawn from TEXTURE_DYNAMIC_MOBS only when dynamic_mobs is 1;
					// otherwise those enemies are not drawn.
					if(a >= 130 && a <= 199){ // dynamic_mobs
						if(dynamic_mobs == 1)
							render_mob_tile(i,0,a,Color.White,new Vector2(0,0),TEXTURE_DYNAMIC_MOBS,siz,new Rectangle(mob[d].clip_x,mob[d].clip_y,mob[d].width,mob[d].height));
					}
					else if(mob[d].tiles == 0){
						// A mob with no tile list is drawn as a single clip rectangle.
						render_mob_tile(i,0,d,Color.White,new Vector2(0,0),TEXTURE_MOBS,siz,new Rectangle(mob[d].clip_x,mob[d].clip_y,mob[d].width,mob[d].height));
					}
					else{
						// d is reused as the tile index, and each tile is drawn with its own
						// colour, offset and tile rectangle.
						for(d = 0;d < mob[a].tiles;d++){
							render_mob_tile(i,d,a,mob[a].tile_col[d],mob[a].tile_loc[d],TEXTURE_MOBS,siz,tile[mob[a].tile[d]].rect);
						}
					}
				}
			}
			// End must come before unbinding so the batch is flushed into renderTarget rather than
			// the back buffer.
			spriteBatch.End();
			GraphicsDevice.SetRenderTarget(null);
		}

    }
}
