/*
 * Resolves what happens when the party finishes interacting with an npc, and holds the inventory,
 * party, character and frame-drawing helpers that this and other game code rely on. finish_npc
 * tests the npc's settings in a fixed priority order: fight, active quest, shop, spell, zone exit,
 * and otherwise loot and gold. Every branch works only through shared Game1 state such as npc,
 * party, pc, zone, window and the hold and fade fields. Item rewards go through add_inv, which
 * commits a change only when the whole amount fits, and through choose_zone_item, which replaces
 * placeholder ids. Character stats flow from levelup into update_stats, after which stat slots 9
 * and 10 are refilled to their maximums.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace db1
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Game
    {
        /// <summary>
        /// add_text, when not null, starts the message z. Every text line from the branches is
        /// added to z, and z is shown in one window at the end. p set to 1 marks the npc as used. n
        /// set to 1 records an inventory shortfall, which withholds gold. m staggers the reward
        /// bounce animations.
        /// </summary>
        public void finish_npc(int i,string add_text) {
            int a,b,c,e,g,h,k,l,m,n,p,q,r,s,t,w,x,y;
            string z;
            quest_struct q2=new quest_struct();
            p=m=n=0;
            npc_finish=0;
            p=0;
            q=-1;
            if (add_text!=null) z=add_text; else z="";
            // b is the npc's screen x: its tile column times block_size, shifted by the camera and
            // centred in the view. For example, npc x 320, block_size 32, camera x 320 and VIEW_W
            // 480 give 10*32-320+240+16 = 256.
            b=npc[i].loc.x/32*block_size-camera.loc.x+VIEW_W/2+block_size/2;
            c=VIEW_H/2;
            trigger.npc_talked=i;
            
            // q ends as the last active quest owned by this npc, or -1. It only decides whether
            // the quest branch runs.
            for(a=0;a<1000;a++)
            if (quest[a].active==1 && quest[a].npc==i) {
                q=a;
            }
            if (npc[i].start_fight>0) {
                click=-1;
                if (npc[i].start_fight==84) {
                    // a is the highest stat 7 among pc slots 0 to 3, which levelup treats as the
                    // level. The arena is prepared three below it.
                    a=pc[0].stat_cur[7];
                    for(l=0;l<4;l++) 
                    if (pc[l].stat_cur[7]>a) a=pc[l].stat_cur[7];
                    prepare_arena(a-3,3);
                arena_fight=0;
                    if (i==2149) {
                        if (a<=25) mob[112].name="Shady Cutpurse";
                        else
                        if (a<=55) mob[112].name="Thieving Outlaw";
                        else
                        if (a<=80) mob[112].name="Swashbuckling Rogue";
                        else
                        mob[112].name="Savage Scoundrel";
                        add_mob_tiles(112,1);
                        create_mob_tile(112,0,6514,Color.White,new Vector2(0,0));
                        mob[112].drop[0]=9999;
                        mob[112].drop_chance[0]=100;
                        mob[112].stat_base[7]=a;
                        // The second drop id rises by one per five levels. Level 42 gives
                        // 42/5+5533 = 5541, which is dropped. From level 150, l reaches 5563 and
                        // no second drop is set.
                        l=a/5+5533;
                        if (l<5563) {
                        mob[112].drop[1]=l;
                        mob[112].drop_chance[1]=100;
                        }
                        
                    }
                }
                // In dynamic zones the npc's state is set to -2 before the fight starts.
                if (zone.dynamic==1) npc[i].state=-2;
                start_fight(npc[i].start_fight);
                arena_fight=0;
                if (i==2149) robber_fight=1;
            } else
            if (q>=0) {
                click=-1;
                // g and h are the position of the next Select button. h advances 60 only when a
                // button was actually added.
                g=16;h=64;
                x=0;
                y=-1;
                for(a=0;a<1000;a++)
                if (quest[a].active==1 && quest[a].npc==i && ((quest[a].repeat==0 && npc[i].state!=-1) || quest[a].repeat==1)) {
                    q2=quest[a];
                    w=1;t=0;
                    // q is reused here as a requirement index. t counts the non-empty
                    // requirements, and w drops to 0 at the first item where check_inv(r) is below
                    // the needed count. A quest with no requirements is never offered.
                    for(q=0;q<10;q++) {
                        r=q2.collect_item[q];
                        s=q2.collect_num[q];
                        if (r>0 && s>0) {
                            t++;
                            k=check_inv(r);
                            if (k<s) {w=0;break;}
                        }
                    }
                    if (w==1 && t>0) {
                        c=25;e=15;k=-1;
                        // The first completable quest creates the chooser window and a text window
                        // showing that quest's complete text. Later quests only add Select
                        // buttons. If add_window fails, y stays at or below 0 and no buttons are
                        // added.
                        if (x==0) {
                            if ((y=add_window(0,0,0,0,"Quest Complete!",0,0,c,e,null,"Select a Quest to Complete:",0,0.65f))>0) {
                                   window[y].focus=1;
                                window[y].done=1;
                                k=add_button(1,0,0,null,window[y].w-152,32,Color.LightCoral,33,0,1,1.0f,"Cancel",null,y,0);
                            }
                            c=17;e=5;
                            if ((k=add_window(0,0,0,0,null,12-c/2,9,c,e,quest[a].complete,null,0,0.65f))>0) {
                                window[k].focus=1;
                            }
                        }
                        if (y>0) {
                            // The Select button stores the npc index i and the quest index a for
                            // its handler.
                            if ((k=add_button(52,i,a,null,g,h,Color.LimeGreen,33,0,1,1.0f,"Select",quest[a].name,y,0))>0) h+=60;
                        }
                        x++;
                    }
                }
            } else if (npc[i].shop>0) {
                arena_fight=0;
                click=-1;
                // Shop type 6 gets a fresh three-entry combine array, with every entry set to -1
                // before the shop opens.
                if (npc[i].shop==6) {
                    combines=3;
                    combine=new int[combines];
                    for(l=0;l<combines;l++) combine[l]=-1;
                }
                open_shop(i);
            } else if (npc[i].cast>0) {
                click=-1;
                // The spell is cast with the npc's cast id, and that effect's name floats at the
                // centre of the screen.
                cast_spell(13,npc[i].cast,1.0f);
                float_text(VIEW_W/2,VIEW_H/2,effect[npc[i].cast].name,Color.LightBlue,0);
                set_ui(1,-1);
            } else if (npc[i].to_zone>0) {
                click=-1;
                if (npc[i].t1==1667) play_sound(22);
                if (npc[i].t1==1668) play_sound(21);
                // The zone change is deferred. A 30-step hold with a fade-out is set, and the
                // destination is left in the hold_zone fields for later code to apply.
                hold=30;
                hold_mode=1;
                mode_fade=FADE_OUT;
                hold_zone=npc[i].to_zone;
                hold_zone_x=npc[i].to_zone_x;
                hold_zone_y=npc[i].to_zone_y;
                trigger.npc_used=i;
                if (npc[i].to_zone_fly>0) {
                    flying=1;
                    // Fly targets are converted from tiles to pixels, so tile 5 becomes 160.
                    flying_to_x=npc[i].to_zone_fly_x*32;
                    flying_to_y=npc[i].to_zone_fly_y*32;
                    flying_speed=16;
                }
                next_floor=0;
                // Leaving zone 107 sets next_floor. Entering 107 from any other zone sets sub_zone
                // instead.
                if (zone.id==107) next_floor=1; else
                    if (hold_zone==107) sub_zone=1;
            } else {
                // Types 4 and 2, and type 5 unless t1 is 4540, mark the npc used. Type 3 only
                // plays a sound.
                if (npc[i].type==4) {
                    play_sound(2);
                    p=1;
                }
                if (npc[i].type==2 || (npc[i].type==5 && npc[i].t1!=4540)) {
                    play_sound(24);
                    p=1;
                }
                if (npc[i].type==3) {
                    play_sound(24);
                }
                // Loot is handled only while the npc is not yet used, so a declined reward can be
                // retried.
                if (npc[i].inv_item!=null && npc[i].state!=-1) {
                    if (npc[i].inv_item[0]>0) {
                        // Placeholder ids 9 to 12 become a random zone item of rarity 0, 2, 6, or
                        // any rarity except those (-1). The choice is stored on the npc, so a
                        // retry offers the same item.
                        if (npc[i].inv_item[0]==9) npc[i].inv_item[0]=choose_zone_item(0);
                        if (npc[i].inv_item[0]==10) npc[i].inv_item[0]=choose_zone_item(2);
                        if (npc[i].inv_item[0]==11) npc[i].inv_item[0]=choose_zone_item(6);
                        if (npc[i].inv_item[0]==12) npc[i].inv_item[0]=choose_zone_item(-1);
                        // In dynamic zones a count of 1 for these three ids scales with
                        // zone.level. Level 45 gives 45 of 4099, 4 of 5000 and 1 of 5001, with
                        // minimums of 5, 2 and 1.
                        if (zone.dynamic==1 && npc[i].inv_num[0]==1) {
                        if (npc[i].inv_item[0]==4099) {
                            npc[i].inv_num[0]=zone.level;
                            if (npc[i].inv_num[0]<5) npc[i].inv_num[0]=5;
                        } else
                        if (npc[i].inv_item[0]==5000) {
                            npc[i].inv_num[0]=zone.level/10;
                            if (npc[i].inv_num[0]<2) npc[i].inv_num[0]=2;
                        } else
                        if (npc[i].inv_item[0]==5001) {
                            npc[i].inv_num[0]=zone.level/30;
                            if (npc[i].inv_num[0]<1) npc[i].inv_num[0]=1;
                        }
                        }
                        if (npc[i].type==5) z+="Something on the ground catches your eye.. ";
                        // l counts the npc's non-empty reward entries and k the free party slots.
                        // A slot counts as free only when both its id and its count are below 1.
                        // With 3 rewards and 2 free slots, the player is asked to free 1 more.
                        l=0;
                        for(a=0;a<88;a++) {
                            if (npc[i].inv_item[a]>0 & npc[i].inv_num[a]>0) l++;
                        }
                        k=0;
                        for(a=0;a<88;a++) {
                            if (party.inv_item[a]<1 & party.inv_num[a]<1) k++;
                        }
                        // The reward is given only if the free slots number at least the npc's
                        // non-empty reward entries; an entry that add_inv cannot fit is kept on
                        // the npc for a later try. A stacking item that could merge into an
                        // existing stack still counts as needing a free slot.
                        if (k>=l) {
                            play_sound(12);
                            p=1;
                            for(a=0;a<88;a++) {
                                if (npc[i].inv_item[a]>0 & npc[i].inv_num[a]>0) {
                                    // Any failed add leaves p at 0, because later successes do not
                                    // set it back. The npc then stays unused, gold is withheld,
                                    // and the failed entry remains.
                                    if (add_inv(npc[i].inv_item[a],npc[i].inv_num[a])<0) {
                                        p=0;
                                        n=1;
                                        npc[i].state=0;
                                        z+="There is not enough room in your inventory to receive "+item[npc[i].inv_item[a]].name+". ";
                                        continue;
                                    }
                                    trigger.got_item=npc[i].inv_item[a];
                                    // Each reward bounces 20 pixels further right than the one
                                    // before: b, b+20, b+40, and so on.
                                    k=bounce_tile(b+m*2,c,item[npc[i].inv_item[a]].tile,m);
                                    m+=10;
                                    if (npc[i].inv_item[a]==4097) {
                                        if (mode==1) 
                                         set_ui(1,-1);
                                        z+="You have found a map of the area!";
                                    } else {
                                        if (npc[i].inv_num[a]==1) z+="You receive "+item[npc[i].inv_item[a]].name+"! ";
                                        else z+="You receive "+item[npc[i].inv_item[a]].name+" x "+npc[i].inv_num[a]+"! ";
                                    }
                                    // An entry is cleared only after a successful add, so on a
                                    // retry only what remains is offered.
                                    npc[i].inv_item[a]=0;npc[i].inv_num[a]=0;
                                }
                            }
                        } else {
                            p=0;
                            n=1;
                            z+="There is not enough room in your inventory to receive these items. Free up "+(l-k)+" more slot(s) in your inventory and try this again. ";
                            npc[i].state=0;

                            
                            
                        }
                    }
                } else 
                if (npc[i].state!=-1 && npc[i].locked>0) {
                    p=1;
                }
                // Gold is paid only when no inventory shortfall occurred. It is zeroed so it
                // cannot be collected twice.
                if (npc[i].gold>0) {
                    if (n==0) {
                    play_sound(6);
                    k=bounce_tile(b+m*2,c,1664,m);
                    m+=10;
                    z+="You receive "+npc[i].gold+" gold! ";
                    party.gold+=npc[i].gold;
                    npc[i].gold=0;
                    p=1;
                    }
                } 
            }
            if (p==1) {
                // State -1 stops any repeat of the loot and of non-repeatable quests.
                npc[i].state=-1;
                npc[i].state_dur=0;
                trigger.npc_used=i;
                if (npc[i].locked>0) {
                    // One unit of the locked item id is removed from the first slot that holds it.
                    // The npc is marked used even if no such slot exists.
                    for(a=0;a<88;a++) 
                    if (party.inv_item[a]==npc[i].locked && party.inv_num[a]>0) {
                        party.inv_num[a]--;
                        if (party.inv_num[a]<1) party.inv_item[a]=0;
                        break;
                    }
                }
            }
            // Text of one character or less is not shown. chars is set to the full length of the
            // current info string.
            if (z.Length>1) {
                click=-1;
                c=17;e=5;
                if ((a=add_window(0,0,0,0,null,12-c/2,9,c,e,z,null,0,0.65f))>0) {
                    window[a].focus=1;
                    window[a].chars=window[a].info[window[a].cur_info].Length;
                }
            }
        }
        /// <summary>
        /// Up to 5000 random picks are made among the zone's first zone_items entries. Rarity -1
        /// accepts any rarity except 0, 2 and 6. Rarity 2 also accepts ids 4099, 5000 and 5001
        /// whatever their rarity. If every pick fails, a linear scan without that special rule
        /// runs, and 27 is returned when nothing matches.
        /// </summary>
        public int choose_zone_item(int rarity) {
            int a,b,c,e,g;
            g=0;
            e=0;
            do {
            c=random.Next(0,zone_items);
            b=zone.item[c];
            if (b>0 && (((b==4099 || b==5000 || b==5001) && rarity==2) || item[b].rarity==rarity || (rarity==-1 && item[b].rarity!=0 && item[b].rarity!=2 && item[b].rarity!=6))) {
                g=b;
                break;
            }
            e++;
            } while(e<5000);
            if (g==0)
            for(a=0;a<zone_items;a++) {
                b=zone.item[a];
                if (item[b].rarity==rarity || (rarity==-1 && item[b].rarity!=0 && item[b].rarity!=2 && item[b].rarity!=6)) {
                     g=b;
                    break;
                }
            }
            if (g==0) g=27;
            return g;
        }
        /// <summary>
        /// Tile coordinates are converted to pixels in both the int and float fields. Setting dest
        /// equal to loc leaves the npc standing, facing 3.
        /// </summary>
        public void set_npc(int i,int tx,int ty) {
            npc[i].loc.fx=npc[i].loc.x=tx*32;
            npc[i].loc.fy=npc[i].loc.y=ty*32;
            npc[i].dest=npc[i].loc;
            npc[i].face=3;
        }
        /// <summary>
        /// Draws a frame from tiles g+1 to g+9 around the rectangle, with corners placed 32 pixels
        /// outside it and the interior stretched from tile 4522. Each colour channel is alpha-55,
        /// so alpha 255 gives grey 200 at opacity 200. w2 and h2 are not read.
        /// </summary>
        public void draw_window(int xx,int yy,int w,int h,int show_title,int alpha) {
            int g=10;
            int e,a,b,w2,h2,c,i,k;
            e=alpha;
            w2=w/32;
            h2=h/32;
            Color cl=new Color(e-55,e-55,e-55,e-55);
            c=4522;
            spriteBatch.Draw(texture[tile[c].texture],new Rectangle(xx,yy,w,h),tile[c].rect,cl,0f,new Vector2(0,0),SpriteEffects.None,1f);
            i=k=32;
            c=g+1;
            spriteBatch.Draw(texture[tile[c].texture],new Rectangle(xx-32,yy-32,i,k),new Rectangle(tile[c].rect.X,tile[c].rect.Y,i,k),cl,0f,new Vector2(0,0),SpriteEffects.None,1f);
            c=g+3;
            spriteBatch.Draw(texture[tile[c].texture],new Rectangle(xx+w,yy-32,i,k),new Rectangle(tile[c].rect.X,tile[c].rect.Y,i,k),cl,0f,new Vector2(0,0),SpriteEffects.None,1f);
            c=g+7;
            spriteBatch.Draw(texture[tile[c].texture],new Rectangle(xx-32,yy+h,i,k),new Rectangle(tile[c].rect.X,tile[c].rect.Y,i,k),cl,0f,new Vector2(0,0),SpriteEffects.None,1f);
            c=g+9;
            spriteBatch.Draw(texture[tile[c].texture],new Rectangle(xx+w,yy+h,i,k),new Rectangle(tile[c].rect.X,tile[c].rect.Y,i,k),cl,0f,new Vector2(0,0),SpriteEffects.None,1f);
            c=g+2;
            b=-32;
            for(a=0;a<w;a+=32) {
                i=tile[c].rect.Width;k=tile[c].rect.Height;
                // Trims the last edge piece so it ends at the window edge. With w 80 and a 32-wide
                // tile, the piece at a=64 shrinks to 16.
                if (a+i>=w) i-=a+i-w;
                spriteBatch.Draw(texture[tile[c].texture],new Rectangle(xx+a,yy+b,i,k),tile[c].rect,cl,0f,new Vector2(0,0),SpriteEffects.None,1f);
            }
            // The title strip uses tile 20 along the top inside edge instead of outside it.
            if (show_title==1) {
                c=20;b=0;
                for(a=0;a<w;a+=32) {
                i=tile[c].rect.Width;k=tile[c].rect.Height;
                if (a+i>=w) i-=a+i-w;
                spriteBatch.Draw(texture[tile[c].texture],new Rectangle(xx+a,yy+b,i,k),tile[c].rect,cl,0f,new Vector2(0,0),SpriteEffects.None,1f);
                }
            }
            c=g+8;
            b=h;
            for(a=0;a<w;a+=32) {
                i=tile[c].rect.Width;k=tile[c].rect.Height;
                if (a+i>=w) i-=a+i-w;
                spriteBatch.Draw(texture[tile[c].texture],new Rectangle(xx+a,yy+b,i,k),tile[c].rect,cl,0f,new Vector2(0,0),SpriteEffects.None,1f);
            }
            c=g+4;
            a=0-32;
            for(b=0;b<h;b+=32) {
                i=tile[c].rect.Width;k=tile[c].rect.Height;
                if (b+k>=h) k-=b+k-h;
                spriteBatch.Draw(texture[tile[c].texture],new Rectangle(xx+a,yy+b,i,k),tile[c].rect,cl,0f,new Vector2(0,0),SpriteEffects.None,1f);
            }
            c=g+6;
            a=w;
            for(b=0;b<h;b+=32) {
                i=tile[c].rect.Width;k=tile[c].rect.Height;
                if (b+k>=h) k-=b+k-h;
                spriteBatch.Draw(texture[tile[c].texture],new Rectangle(xx+a,yy+b,i,k),tile[c].rect,cl,0f,new Vector2(0,0),SpriteEffects.None,1f);
            }
        }
        /// <summary>
        /// Returns the first slot holding item_id with a positive count, or -1.
        /// </summary>
        public int find_inv(int item_id) {
            int a,b=-1;
            for(a=0;a<88;a++) {
                if (party.inv_item[a]==item_id && party.inv_num[a]>0) {
                    b=a;break;
                }
            }
            return b;
        }
        /// <summary>
        /// Returns 1 on success and -1 on failure. The work is done on copies of the inventory
        /// arrays, so when the amount does not fully fit, the party inventory is left exactly as it
        /// was.
        /// </summary>
        public int add_inv(int item_id,int amount) {
            int a,b,c;
            int[] inv_item=new int[88];
            int[] inv_num=new int[88];
            b=-1;
            if (item_id<1) return -1;
            // Item 4097 is never stored. It sets zone.map, and in non-dynamic zones it marks npc
            // 1700+zone.id (zones below 100) or 2850+(zone.id-101) (zones 101 to 139) as used.
            if (item_id==4097) {
                zone.map=1;
                if (zone.id<100) {
                    if (zone.dynamic!=1) npc[1700+zone.id].state=-1;
                } else if (zone.id>=101 && zone.id<140) {
                    if (zone.dynamic!=1) npc[2850+(zone.id-101)].state=-1;
                }
                return 1;
            }
            inv_item=(int[])party.inv_item.Clone();
            inv_num=(int[])party.inv_num.Clone();
            c=amount;
            // Stackable items first top up existing stacks to the stack limit. With a limit of 10,
            // a stack of 7 and 8 added, the stack becomes 10 and c becomes 3 for a new slot.
            if (item[item_id].stack>1) {
                for(a=0;a<88;a++) {
                    if (inv_item[a]==item_id && inv_num[a]>0) {
                        inv_num[a]+=c;c=0;
                        if (inv_num[a]>item[item_id].stack) {
                            c=inv_num[a]-item[item_id].stack;
                            inv_num[a]=item[item_id].stack;
                        }
                    }
                    if (c<1) break;
                }
            }
            if (c>0) {
                for(a=0;a<88;a++) {
                    // A slot counts as empty if either its id or its count is below 1. Its count
                    // is reset to 0 first. Non-stacking items take one slot per unit.
                    if (inv_item[a]<1 || inv_num[a]<1) {
                        inv_num[a]=0;
                        inv_item[a]=item_id;
                        if (item[item_id].stack>1) {
                            inv_num[a]+=c;c=0;
                            if (inv_num[a]>item[item_id].stack) {
                                c=inv_num[a]-item[item_id].stack;
                                inv_num[a]=item[item_id].stack;
                            }
                        } else {
                            inv_num[a]++;
                            c--;
                        }
                    }
                    if (c<1) break;
                }
            }
            if (c<1) {
                b=1;
                party.inv_item=(int[])inv_item.Clone();
                party.inv_num=(int[])inv_num.Clone();
            } else b=-1;
            return b;
        }
        /// <summary>
        /// Steps from cppc in direction cpdir within slots 0 to 3, returning the first active pc
        /// with stat 9 above 0. If none is found, cppc is returned unchanged.
        /// </summary>
        public int change_pc(int cppc,int cpdir) {
            int a,b;
            b=cppc;
            for(a=cppc+cpdir;a<4&&a>=0;a+=cpdir) {
                if (pc[a].active>0 && pc[a].stat_cur[9]>0) {
                    b=a;
                    break;
                }
            }
            return b;
        }
        /// <summary>
        /// Snaps the party, all PLAYERS pcs and the camera to the tile position, each with dest
        /// equal to loc so nothing moves afterwards.
        /// </summary>
        public void set_party(int tx,int ty) {
            party.loc.x=tx*32;
            party.loc.y=ty*32;
            pc[0].loc.dest_reached=0;
            for(int a=0;a<PLAYERS;a++) {
                pc[a].loc.fx=pc[a].loc.x=party.loc.x;
                pc[a].loc.fy=pc[a].loc.y=party.loc.y;
                pc[a].dest=pc[a].loc;
                pc[a].face=3;
            }
            camera.loc.fx=camera.loc.x=party.loc.x;
            camera.loc.fy=camera.loc.y=party.loc.y;
            camera.dest=camera.loc;
        }
        /// <summary>
        /// The fresh stat arrays start at 0, so levelup applies every level from 1 to pc_lv in
        /// turn.
        /// </summary>
        public void reset_char(int pc_id,int pc_lv) {
            int a=pc_id;
            pc[a].equip=new int[6];
            pc[a].spell=new int[8];
            pc[a].spell_book=new int[8];
            pc[a].stat_base=new int[12];
            pc[a].stat_max=new int[12];
            pc[a].stat_cur=new int[12];
            pc[a].buff=new buff_struct[8];
            pc[a].loc.face=3;
            levelup(pc_id,pc_lv);
            update_stats();
            pc[a].stat_cur[9]=pc[a].stat_max[9];
            pc[a].stat_cur[10]=pc[a].stat_max[10];
        }
        /// <summary>
        /// A healer rest covers all PLAYERS slots and clears every buff. A normal rest covers only
        /// slots 0 to 3 and clears only buffs whose effect has bad above 0. Potion cooldown is
        /// reset even for inactive slots.
        /// </summary>
        public void rest(int rtype) {//0:normal 1:healer
            int a,b;
            for(a=0;a<PLAYERS;a++) {
                if (rtype!=1 && a>=4) continue;
                potion_cooldown[a]=0;
                if (pc[a].active>0) {
                    for(b=0;b<8;b++) {
                        if (pc[a].buff[b].dur>0) {
                            if (rtype==1 || effect[pc[a].buff[b].effect].bad>0) pc[a].buff[b].dur=0;
                        }
                    }
                    update_stats();
                    pc[a].stat_cur[9]=pc[a].stat_max[9];
                    pc[a].stat_cur[10]=pc[a].stat_max[10];
                }
            }
        }
        /// <summary>
        /// Applies each level from the current level plus one up to lulv. If lulv is not higher,
        /// only the refresh and refill at the end run.
        /// </summary>
        public void levelup(int lupc,int lulv) {
            int h=pc[lupc].stat_cur[7]+1;
            int a,b,c=lulv;
            String bonus_txt="";
            for(a=h;a<=c;a++) {
                pc[lupc].stat_cur[7]=pc[lupc].stat_base[7]=pc[lupc].stat_max[7]=a;
                // The excess of stat 8 over the old requirement carries over, and this must run
                // before stat_base[8] is replaced. The new requirement is the table value, tripled
                // at levels 70 to 80 and times 2.33 from 81, so 1000 becomes 2330.
                if (pc[lupc].stat_cur[8]>=pc[lupc].stat_base[8]) pc[lupc].stat_cur[8]-=pc[lupc].stat_base[8]; else pc[lupc].stat_cur[8]=0;
                if (a>=81) pc[lupc].stat_base[8]=(int)(level_up[pc[lupc].cls, pc[lupc].stat_base[7], 8] * 2.33f);
                else if (a>=70) pc[lupc].stat_base[8]=level_up[pc[lupc].cls,pc[lupc].stat_base[7],8]*3;
                else pc[lupc].stat_base[8]=level_up[pc[lupc].cls,pc[lupc].stat_base[7],8];
                // The other stats grow by the difference between this level's table row and the
                // previous one.
                pc[lupc].stat_base[9]+=level_up[pc[lupc].cls,pc[lupc].stat_base[7],9]-level_up[pc[lupc].cls,pc[lupc].stat_base[7]-1,9];
                pc[lupc].stat_base[10]+=level_up[pc[lupc].cls,pc[lupc].stat_base[7],10]-level_up[pc[lupc].cls,pc[lupc].stat_base[7]-1,10];
                pc[lupc].stat_base[2]+=level_up[pc[lupc].cls,pc[lupc].stat_base[7],2]-level_up[pc[lupc].cls,pc[lupc].stat_base[7]-1,2];
                pc[lupc].stat_base[4]+=level_up[pc[lupc].cls,pc[lupc].stat_base[7],4]-level_up[pc[lupc].cls,pc[lupc].stat_base[7]-1,4];
                pc[lupc].stat_base[3]+=level_up[pc[lupc].cls,pc[lupc].stat_base[7],3]-level_up[pc[lupc].cls,pc[lupc].stat_base[7]-1,3];
                pc[lupc].stat_base[5]+=level_up[pc[lupc].cls,pc[lupc].stat_base[7],5]-level_up[pc[lupc].cls,pc[lupc].stat_base[7]-1,5];
                pc[lupc].stat_base[6]+=level_up[pc[lupc].cls,pc[lupc].stat_base[7],6]-level_up[pc[lupc].cls,pc[lupc].stat_base[7]-1,6];
                pc[lupc].stat_base[0]+=level_up[pc[lupc].cls,pc[lupc].stat_base[7],0]-level_up[pc[lupc].cls,pc[lupc].stat_base[7]-1,0];
                pc[lupc].stat_base[1]+=level_up[pc[lupc].cls,pc[lupc].stat_base[7],1]-level_up[pc[lupc].cls,pc[lupc].stat_base[7]-1,1];

                Color text_color=new Color(255,255,227,153);
                // In mode 11, each stat other than 7 and 8 with a positive table value at the new
                // level gets a fight message showing its increase, with wait set to -1.
                if (mode==11) 
                for(b=0;b<12;b++) {
                    if (level_up[pc[lupc].cls,pc[lupc].stat_base[7],b]>0 && b!=8 && b!=7) {
                        bonus_txt=pc[lupc].name+": "+stat_info[b].name+" +"+(level_up[pc[lupc].cls,pc[lupc].stat_base[7],b]-level_up[pc[lupc].cls,pc[lupc].stat_base[7]-1,b]);
                        clear_results();
                        ins_fight_msg(fight_last_msg+1);
                        add_fight_msg(-1,-1,-1,-1,7,bonus_txt);
                        fight_msg[fight_last_msg].wait=-1;
                    }
                }
            }
            update_stats();
            pc[lupc].stat_cur[9]=pc[lupc].stat_max[9];
            pc[lupc].stat_cur[10]=pc[lupc].stat_max[10];
        }
        /// <summary>
        /// Always returns 1.
        /// </summary>
        public int mem_usage() {
            return 1;
        }
        public void progress_cutscene(int step) { 
            // Only step -1 with cutscene 0 does anything. It schedules a fade into zone 101 at
            // 24,24 and sets the dialogue shown on arrival.
            if (step==-1 && cutscene==0) {
                hold_mode=1;hold=15;
                mode_fade=FADE_OUT;
                hold_zone_x=24;hold_zone_y=24;hold_zone=101;
                zone_in_dialogue="With the dragon menace at at end, the world is saved.... for now.|But, has the defeat of Bazul ripped a hole in the very fabric of the time and space he existed in? Could something even more sinister now be pulled into this world?|More adventure awaits on the horizon with future updates...";
            }     
        }
        /// <summary>
        /// Counts the cells equal to p in the 64x64 grid and picks a random one of them in
        /// row-by-row order. That cell is cleared to 0 so it cannot be picked again. When no cell
        /// matches, (0,0) is returned.
        /// </summary>
        public Vector2 choose_tower_place(int p) {
            int a,b,c,d,e;
            Vector2 loc=new Vector2(0,0);
            b=d=0;
            for(b=0;b<64;b++) 
            for(a=0;a<64;a++) {
                if (tower_place[a,b]==p) d++;
            }
            if (d==0) return loc;
            c=random.Next()%d;
            d=0;
        
            for(b=0;b<64;b++) 
            for(a=0;a<64;a++) {
                if (tower_place[a,b]==p) {
                    if (d==c) {
                        loc=new Vector2(a,b);
                        tower_place[a,b]=0;
                        return loc;
                    }
                    d++;
                }
            }
            return loc;
        }
    }
}
