/*
 * Starts a test game. It resets the game, gives the party slots fixed classes, rebuilds each
 * character at level lv, and adds gold and a fixed item stock. It then gives each character spells
 * and the best gear from the item table, and queues a fade-out to zone hz at hx, hy. When admin is
 * positive, the level and destination are overridden, extra items are added and stats rise much
 * higher.
 */
using System;
using System.Linq;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Android.Graphics;

namespace db1 {
	public partial class Game1 : Game {

		public void start_test(int lv, int hz, int hx, int hy) {
		int a;
		int b;
		int c;
		int e;
		string[] c_spell=new string[100];

			reset_game();
			// In admin mode the caller's lv, hz, hx and hy are replaced, so the arguments have no
			// effect.
			if (admin>0) {
				admin=1;
					lv=110;
					hz=1;
					hx=147;
					hy=47;
					sub_zone=1;
					add_inv(5873,1);
					add_inv(5874,1);
					add_inv(5875,1);
					add_inv(5894,1);
					add_inv(5895,1);
					add_inv(5896,1);
					add_inv(5922,1);
					add_inv(5728,10);
					add_inv(5729,10);
					add_inv(5730,10);
					add_inv(5731,10);
					add_inv(5732,10);
					add_inv(5733,10);
					add_inv(5734,10);
					add_inv(5735,10);
					add_inv(2636,10);
					add_inv(5775,10);
					add_inv(5776,10);
					add_inv(5754,10);
					add_inv(5774,10);
					add_inv(5750,10);
					add_inv(5749,10);
					add_inv(5755,10);
					add_inv(5573,1);
			}

			pc[0].cls=0;
			pc[1].cls=2;
			pc[2].cls=4;
			pc[3].cls=5;
			pc[4].cls=6;
			pc[5].cls=1;
			pc[6].cls=3;

			// The later assignments here override the earlier ones, so the net classes are 0, 2, 6
			// and 4 for slots 0 to 3.
			if (admin>0) {
				pc[0].cls=1;
				pc[1].cls=2;
				pc[2].cls=5;
				pc[3].cls=4;
				pc[0].cls=0;
				pc[1].cls=2;
				pc[2].cls=6;
				pc[3].cls=4;
				for (a=0; a<100; a++) {
				}
			}
		
			for (a=0; a<PLAYERS; a++) {
				pc[a].active=1;
				reset_char(a,lv);
				if (TEST_VERSION==1) {
					pc[a].stat_cur[8]=pc[a].stat_base[8]-2;
				}
				for (b=0; b<-1; b++) {
					pc[a].buff[b].dur=999;
					pc[a].buff[b].effect=2603;
					pc[a].buff[b].spell_mod=1;
					pc[a].buff[b].counters=1;
				}

				// Admin mode forces lv to 110, so it always takes this branch. Outside admin mode,
				// any lv of 100 or more gets the +200 branch.
				if (admin>0 && lv>100) {
					pc[a].stat_base[4]+=11500;
					pc[a].stat_base[2]+=11500;
					pc[a].stat_base[6]+=11500;
					pc[a].stat_base[5]+=11500;
					pc[a].stat_base[3]+=11500;
				}
				else if (lv>=100) {
					pc[a].stat_base[4]+=200;
					pc[a].stat_base[2]+=200;
					pc[a].stat_base[6]+=200;
					pc[a].stat_base[5]+=200;
					pc[a].stat_base[3]+=200;
				}
			}
			npc[2002].state=0;

			party.gold=75000;
			add_inv(122,90);
			add_inv(28,90);
			add_inv(1400,9);
			add_inv(1401,9);
			add_inv(1415,9);

			add_inv(2910,9);
			add_inv(2924,9);

			add_inv(3106,9);
			add_inv(3107,9);

			add_inv(4098,9);

			add_inv(5587,9);
			add_inv(5588,9);
			add_inv(2926,10);

			add_inv(1406,99);
			add_inv(4099,2500);
			add_inv(5000,500);
			add_inv(5001,50);

			add_inv(5618,1);

			for (a=0; a<PLAYERS; a++) {
				e=0;
				for (b=0; b<items; b++) {
					if (item[b].effect>0 && item[b].effect_type==-2) {
						c=item[b].effect;
						if (effect[c].name.Contains("Zealous")) {
							c=c;
						}
						// Accepts spell items within ten levels of stat_cur[7]. For example, a
						// value of 50 accepts 41 through 50.
						if (item[b].stat[7]<=pc[a].stat_cur[7] && item[b].stat[7]>(pc[a].stat_cur[7]-10)
								&& item[b].cls[pc[a].cls]==1
								&& effect[c].mp_cost>0) {
							if (effect[c].on_death!=0 || ((effect[c].name.Contains("III")) && !(effect[c].name.Contains("IIIx")))) {
								// Fills spell slots 0 to 7. Once eight are taken, further
								// qualifying items go to the inventory by item index instead.
								if (e<=7) {
									pc[a].spell[e]=c;
									e++;
								}
								else {
									add_inv(b,1);
								}
							}
						}
						// Runs only for the first character. It appends "index_1|" entries to
						// c_spell per class 4, 1 and 5.
						if (a==0 && item[b].name.Contains("III") && !(item[b].name.Contains("IIIx")) 
								&& effect[c].stat[7]>70 && !effect[c].name.Contains("Met")) {
							if (item[b].cls[4]==1) {
								c_spell[0]+=b+"_1|";
							}
							if (item[b].cls[1]==1) {
								c_spell[1]+=b+"_1|";
							}
							if (item[b].cls[5]==1) {
								c_spell[2]+=b+"_1|";
							}
						}
					}
				}
			}
			for (a=0; a<PLAYERS; a++) {
				pc[a].stat_cur[8]=pc[a].stat_base[8]-1;
				// Scans from the last item down to index 1. The strict comparison keeps the
				// higher-index item when stat[7] ties.
				for (b=items-1; b>0; b--) {
					for (e=0; e<6; e++) {
						if (item[b].cls[pc[a].cls]==1 && item[b].slot==e && item[b].stat[7]<= pc[a].stat_cur[7]) {
							if (pc[a].equip[e]<1 || item[pc[a].equip[e]].stat[7]<item[b].stat[7]) {
								pc[a].equip[e]=b;
							}
						}
					}
				}
			}

			rest(0);

			if (admin>0) {
				pc[0].name="DB";
			}
			if (admin>0) {
				b=0;
				a=0;
				if (lv>100) {
					pc[1].equip[5]=5618;
				}
			}

			// The zone change is stored in the hold fields and started by a fade-out rather than
			// applied here.
			hold_zone=hz;
			hold_zone_x=hx;
			hold_zone_y=hy;
			hold_mode=1;
			mode_fade=FADE_OUT;
			hold=20;

			// Called for slots 0 to 3 after rest and equipment are set.
			crit_chance(0);
			crit_chance(1);
			crit_chance(2);
			crit_chance(3);
		}
	}
}
