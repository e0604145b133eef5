/*
 * Turns pending world events into scripted game changes, and holds the reward and lookup rules
 * around them. do_npc builds the text for touching an object or NPC and records its index in
 * trigger.npc_talked or trigger.npc_used. quest_reward records npc_used when a non-repeating quest
 * pays out. check_trigger later reads each pending trigger field and resets it to zero so it is
 * handled once. It then flips npc states and grid cells by fixed index and shows at most one
 * centered dialogue window. check_inv totals an item across inventory slots, get_exp scales quest
 * experience by level gap, and get_mob_group finds the mob group whose rectangle holds a tile.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input.Touch;

namespace db1 {
    public partial class Game1 : Game {

        /// <summary>
        /// Handles the trigger kinds in a fixed order: npc_used, npc_talked, got_item,
        /// quest_complete, mob_killed. Most handlers assign dia outright, so when several kinds are
        /// pending in one call the last text set wins; only the orb shrine appends to it. n holds
        /// the trigger index and is reused at the end for the window index.
        /// </summary>
        public void check_trigger() {

            int loop;

            int xx, yy, xxx, yyy;

            string dia;

            int w, h;

            int n;



            // An empty dia means no window is opened at the end of the call.
            dia = "";

            loop = 0;

            if (trigger.npc_used > 0) {

                // Copying and then zeroing npc_used before any handling means each use is
                // processed once, even though this method can run again before the next event.
                n = trigger.npc_used;

                trigger.npc_used = 0;



                // Using npc 150 only sets safe_steps to 10; several boss kills below set it as
                // well, to 5, 12 or 15.
                if (n == 150) {

                    safe_steps = 10;//temp time buff

                }



                //scarecrow lanterns

                if (n == 1845) {

                    // Each scarecrow lantern sits at an odd index from 1845 to 1855 and is paired
                    // with the next even index. Using one turns it off and starts its twin: 1849
                    // goes off and 1850 starts.
                    npc[n].state = NPC_STATE_OFF;

                    npc[n + 1].state = NPC_STATE_START;

                }

                if (n == 1847) {

                    npc[n].state = NPC_STATE_OFF;

                    npc[n + 1].state = NPC_STATE_START;

                }

                if (n == 1849) {

                    npc[n].state = NPC_STATE_OFF;

                    npc[n + 1].state = NPC_STATE_START;

                }

                if (n == 1851) {

                    npc[n].state = NPC_STATE_OFF;

                    npc[n + 1].state = NPC_STATE_START;

                }

                if (n == 1853) {

                    npc[n].state = NPC_STATE_OFF;

                    npc[n + 1].state = NPC_STATE_START;

                }

                if (n == 1855) {

                    npc[n].state = NPC_STATE_OFF;

                    npc[n + 1].state = NPC_STATE_START;

                }

                // The door opens only after every lantern's lit twin is idle. Testing that 1831 is
                // not yet NPC_STATE_OFF makes the message show once, not on every later use.
                if (npc[1831].state != NPC_STATE_OFF && npc[1846].state == NPC_STATE_START && npc[1848].state == NPC_STATE_START && npc[1850].state == NPC_STATE_START && npc[1852].state == NPC_STATE_START && npc[1852].state == NPC_STATE_START && npc[1854].state == NPC_STATE_START && npc[1856].state == NPC_STATE_START) {

                    dia = "With the last flame lit, the doorway to the inner sanctum begins to char and turn to ash...";

                    // Turning 1831 off is what opens the sanctum doorway. This test runs after any
                    // npc_used, not only after a lantern.
                    npc[1831].state = NPC_STATE_OFF;

                }



                // Using 1125 swaps it for 1126, the npc whose talk handler below sets the arrival
                // text.
                if (n == 1125) {

                    npc[n].state = NPC_STATE_OFF;

                    npc[1126].state = NPC_STATE_START;

                }



                // Using 2444 swaps it for 2445 and starts fight 134 at once, before the inventory
                // sweep below.
                if (n == 2444) {

                    npc[n].state = NPC_STATE_OFF;

                    npc[n + 1].state = NPC_STATE_START;



                    start_fight(134);



                    // Every slot holding item id 5060, 2925, 5296 or 5532 is emptied whole,
                    // whatever its count. The inv_num > 0 test skips slots that are already empty.
                    for (int find = 0; find < MAX_INV; find++) {

                        if (party.inv_num[find] > 0) {



                            if (party.inv_item[find] == 5060) { party.inv_item[find] = 0; party.inv_num[find] = 0; }

                            if (party.inv_item[find] == 2925) { party.inv_item[find] = 0; party.inv_num[find] = 0; }

                            if (party.inv_item[find] == 5296) { party.inv_item[find] = 0; party.inv_num[find] = 0; }

                            if (party.inv_item[find] == 5532) { party.inv_item[find] = 0; party.inv_num[find] = 0; }

                        }

                    }





                }



                // This switch fires only once all four of 1540 to 1543 are NPC_STATE_USED. The 1544
                // state guard keeps the rumble text from repeating.
                if (npc[1544].state != NPC_STATE_OFF && npc[1540].state == NPC_STATE_USED && npc[1541].state == NPC_STATE_USED && npc[1542].state == NPC_STATE_USED && npc[1543].state == NPC_STATE_USED) {

                    // Turning 1544 off records that the switch puzzle has fired.
                    npc[1544].state = NPC_STATE_OFF;

                    dia = "As the switch clicks into place, a low rumbling can be heard from the floors below.. After a few moments the sound stops.";

                }

                

                // Needs both 1837 and 1838 marked used. Turning 1832 off opens the way and also
                // stops the message from repeating.
                if (npc[1832].state != NPC_STATE_OFF && npc[1837].state == NPC_STATE_USED && npc[1838].state == NPC_STATE_USED) {

                    npc[1832].state = NPC_STATE_OFF;

                    dia = "With both stones in place, you hear a low rumbling and feel a hot rush of air from around the corner...";

                }

                



                // The three pressure plates work the same way: once the plate npc is used, its
                // door npc is turned off. The pairs are 2157/2158, 2394/2393 and 2386/2387.
                if (npc[2158].state != NPC_STATE_OFF && npc[2157].state == NPC_STATE_USED) {

                    // This writes the game's click field with -1, the same value do_npc sets after
                    // opening a window.
                    click = -1;

                    npc[2158].state = NPC_STATE_OFF;

                    dia = "The ancient plate depresses in a cloud of dust and the door crumbles away..";

                }



                if (npc[2394].state != NPC_STATE_OFF && npc[2393].state == NPC_STATE_USED) {

                    click = -1;

                    npc[2394].state = NPC_STATE_OFF;

                    dia = "The ancient plate depresses in a cloud of dust and the door crumbles away..";

                }



                if (npc[2387].state != NPC_STATE_OFF && npc[2386].state == NPC_STATE_USED) {

                    click = -1;

                    npc[2387].state = NPC_STATE_OFF;

                    dia = "The ancient plate depresses in a cloud of dust and the door crumbles away..";

                }



            }

            //



            if (trigger.npc_talked > 0) {

                // do_npc sets npc_talked only when it produced text, so objects with no text never
                // reach these handlers.
                n = trigger.npc_talked;

                trigger.npc_talked = 0;



                if (n == 1126) {

                    // zone_in_dialogue is set here rather than dia, so the window at the end of
                    // this method does not show this text.
                    zone_in_dialogue = "As your eyes open and your senses return to you, you feel as though you are no longer in your world...";

                }



                if (n == 1250) {

                    npc[n].state = NPC_STATE_OFF;

                    npc[n + 1].state = NPC_STATE_START;



                    // The | characters split the speech into segments, the same separator the dia
                    // strings use.
                    zone_in_dialogue = "Captain...?! I don't believe me eyes!|"+

                                       "Where have you been? What happened to you?|" +

                                       "(as memories of this place begin to flood back, you describe to Commander Marr everything that has happened to you since you woke up on shore)|" +

                                       "Amazing... Simply amazing.. I cannot believe you are still alive after all this.|" +

                                       "Your last orders were to secure a ship and take it south to find reinforcements and an alternate route to the other kingdoms. I can only assume you were attacked by the winged beast that has destroyed so many of our other ships.|" +

                                       "Luck alone did not save you. Divine intervention must be at play here...|" +

                                       "After you get settled and have a look around please speak with me again, we have much to discuss about the situation here..";



                    hold_zone_dir = 1;

                }



                if (n == 987) {

                    // Clears a 5 by 5 block, offsets -2 to 2 on each axis, around the first
                    // waypoint of npc 989. Each cell gets grid_pass 1 and grid_top 0. With a
                    // waypoint at (10, 7), the cells from (8, 5) to (12, 9) change.
                    for (yyy = -2; yyy <= 2; yyy++) {

                        for (xxx = -2; xxx <= 2; xxx++) {



                            xx = npc[989].way[0].x + xxx;

                            yy = npc[989].way[0].y + yyy;



                            grid_pass[xx, yy] = 1;

                            grid_top[xx, yy] = 0;



                        }

                    }



                }



                // Talking to 99 turns it and 27 off and starts 36 and 28.
                if (n == 99) {

                    npc[n].state = NPC_STATE_OFF;

                    npc[36].state = NPC_STATE_START;

                    npc[27].state = NPC_STATE_OFF;

                    npc[28].state = NPC_STATE_START;

                }



                // check_inv sums every slot, but only one orb is taken. The first slot with a
                // positive count loses one and is emptied when it reaches zero, so a slot of 3
                // becomes 2.
                if (n == 194 && check_inv(1428) > 0) {

                    for (loop = 0; loop < MAX_INV; loop++) {

                        if (party.inv_item[loop] == 1428 && party.inv_num[loop] > 0) {

                            party.inv_num[loop]--;

                            if (party.inv_num[loop] < 1) {

                                party.inv_item[loop] = 0;

                            }

                            break;

                        }

                    }

                    dia = "The " + item[1428].name + " fits perfectly into the slot and begins to glow..";

                    npc[n].state = NPC_STATE_OFF;

                    // n + 2 maps orb slot 194 to 196 and 195 to 197, the two npcs tested below.
                    npc[n + 2].state = NPC_STATE_START;

                    play_sound(24);

                }

                if (n == 195 && check_inv(1429) > 0) {

                    for (loop = 0; loop < MAX_INV; loop++) {

                        if (party.inv_item[loop] == 1429 && party.inv_num[loop] > 0) {

                            party.inv_num[loop]--;

                            if (party.inv_num[loop] < 1) {

                                party.inv_item[loop] = 0;

                            }

                            break;

                        }

                    }

                    dia = "The " + item[1429].name + " fits perfectly into the slot and begins to glow..";

                    npc[n].state = NPC_STATE_OFF;

                    npc[n + 2].state = NPC_STATE_START;

                    play_sound(24);

                }

                // This check runs after either slot is talked to, so the portal opens whichever
                // orb goes in last. The | joins the portal line onto any orb text already in dia.
                if (n == 195 || n == 194) {

                    if (npc[197].state == NPC_STATE_START && npc[196].state == NPC_STATE_START) {

                        dia = dia + "|With both orbs returned to the shrine, the portal activates!";

                        // Index 92+100 is npc 192.
                        npc[92+100].state = NPC_STATE_START;

                    }

                }





            }

            //





            if (trigger.got_item > 0) {

                n = trigger.got_item;

                trigger.got_item = 0;



                // Picking up item 2999 turns npc 898 off.
                if (n == 2999) {

                    npc[898].state = NPC_STATE_OFF;

                }



            }



            //

            if (trigger.quest_complete > 0) {

                // A completed quest is only consumed here; nothing acts on its value.
                n = trigger.quest_complete;

                trigger.quest_complete = 0;

            }



            //

            if (trigger.mob_killed > 0) {

                n = trigger.mob_killed;

                trigger.mob_killed = 0;



                // This reset runs on any mob kill, whatever n is, as long as robber_fight is 1.
                if(robber_fight==1){

                    robber_fight = 0;

                    npc[2149].night_on = 0;

                    robber_dur = 1;

                    robber_active = 1;

                }



                // Only the end_mob of a dynamic zone matches. instance_timer / 30 is integer
                // division, so 4530 shows as 151 seconds.
                if (zone.dynamic == 1 && n == zone.end_mob && n > 0) {

                    safe_steps = 12;

                    dia = "With the final boss defeated, you have cleared this instance in "+(instance_timer/30)+" seconds! You may exit this instance and retry it any time. Keep in mind that most treasure will change each time you enter...";

                }



                if (n == 22) {

                    npc[989].state = NPC_STATE_OFF;

                    safe_steps = 5;

                    dia = "The tunnels seem quiet for now.. Although it's likely more earthquakes will open up new passages later.";

                }



                // Boss kill ids map to fixed npc indices. Killing 10 turns off 98 and sets
                // safe_steps to 15.
                if (n == 10) {

                    loop = 1;

                    npc[98].state = NPC_STATE_OFF;

                    safe_steps = 15;

                    dia = "A low moan echoes throughout the caverns as the wisp dissolves and then vanishes into the darkness.|As the dust settles, you hear a muffled noise in the tunnel ahead..";

                }



                if (n == 52) {

                    loop = 1;

                    npc[283].state = NPC_STATE_OFF;

                    safe_steps = 15;

                    dia = "The Seer's lifeless body begins to blacken as a dark rift opens up and pulls his body in..";

                }



                if (n == 51) {

                    loop = 1;

                    npc[308].state = NPC_STATE_OFF;

                    safe_steps = 15;

                    dia = "Realizing his fate, the Seer struggles as a black mist materializes and begins to pull his body into the nether..";

                }



                // Kill 48 removes all three camp npcs, 355 to 357.
                if (n == 48) {

                    loop = 1;

                    npc[355].state = NPC_STATE_OFF;

                    npc[356].state = NPC_STATE_OFF;

                    npc[357].state = NPC_STATE_OFF;

                    dia = "With their leader defeated, the remaining bandits scatter and flee the camp. Hopefully that's the last of them..";

                }



                if (n == 66) {

                    loop = 1;

                    npc[762].state = NPC_STATE_OFF;

                    dia = "The strange creature falls to the ground and writhes in pain for just a moment before turning to ash..";

                }



                if (n == 67) {

                    loop = 1;

                    npc[1545].state = NPC_STATE_OFF;

                    dia = "(the dragon's broken body crumples to the ground)|You... mortals.. how did you..? No... my... my offspring... |Others will come... through the portal... you.. will not.. stop them...|(with its last breath, the dragon closes its eyes and begins to fade from this world...)";

                }



                if (n == 120) {

                    loop = 1;

                    // The death text appears only while 1834 is still on. A repeat kill after that
                    // changes states silently.
                    if(npc[1834].state != NPC_STATE_OFF)

                        dia = "The dragon's scales begin to flake off and lose their luster as the very earth seems to be reaching up, grasping hold of the dragon's body..|"+

                              "The dragon struggles as it begins to realize its fate, its body slowing turning to stone as its life force drains away...|"+

                              "With its final breath the dragon roars, almost as if to call out for ... 'mother'.|"+

                              ".....(the dragon's body crumbles to dust)";

                    npc[1834].state = NPC_STATE_OFF;

                    // The offsets start npcs 1953, 1954, 2002 and 2004.
                    npc[1834+119].state = NPC_STATE_START;

                    npc[1834+120].state = NPC_STATE_START;

                    npc[1834+168].state = NPC_STATE_START;

                    npc[1834+170].state = NPC_STATE_START;

                }



                // Demon kill ids do not follow npc order. 121 maps to 1835, 122 to 1836, 123 to
                // 1839, 124 to 1840, 125 to 1843, 126 to 1841, 127 to 1844 and 128 to 1842. Each
                // shows the rift text only the first time its npc is turned off.
                if (n == 121) {

                    loop = 1;

                    if (npc[1835].state != NPC_STATE_OFF) {

                        dia = "The demon wails in agony as they are pulled back through the rift..";

                    }

                    npc[1835].state = NPC_STATE_OFF;

                }



                if (n == 122) {

                    loop = 1;

                    if (npc[1836].state != NPC_STATE_OFF) {

                        dia = "The demon wails in agony as they are pulled back through the rift..";

                    }

                    npc[1836].state = NPC_STATE_OFF;

                }



                if (n == 123) {

                    loop = 1;

                    if (npc[1839].state != NPC_STATE_OFF) {

                        dia = "The demon wails in agony as they are pulled back through the rift..";

                    }

                    npc[1839].state = NPC_STATE_OFF;

                }



                if (n == 124) {

                    loop = 1;

                    if (npc[1840].state != NPC_STATE_OFF) {

                        dia = "The demon wails in agony as they are pulled back through the rift..";

                    }

                    npc[1840].state = NPC_STATE_OFF;

                }



                if (n == 126) {

                    loop = 1;

                    if (npc[1841].state != NPC_STATE_OFF) {

                        dia = "The demon wails in agony as they are pulled back through the rift..";

                    }

                    npc[1841].state = NPC_STATE_OFF;

                }



                if (n == 128) {

                    loop = 1;

                    if (npc[1842].state != NPC_STATE_OFF) {

                        dia = "The demon wails in agony as they are pulled back through the rift..";

                    }

                    npc[1842].state = NPC_STATE_OFF;

                }



                if (n == 125) {

                    loop = 1;

                    if (npc[1843].state != NPC_STATE_OFF) {

                        dia = "The demon wails in agony as they are pulled back through the rift..";

                    }

                    npc[1843].state = NPC_STATE_OFF;

                }



                if (n == 127) {

                    loop = 1;

                    if (npc[1844].state != NPC_STATE_OFF) {

                        dia = "The demon wails in agony as they are pulled back through the rift..";

                    }

                    npc[1844].state = NPC_STATE_OFF;

                }

                //

                if (n == 226) {//Zeffrin defeated

                    loop = 1;

                    npc[2397].state = NPC_STATE_OFF;

                    npc[2398].state = NPC_STATE_OFF;

                    npc[2399].state = NPC_STATE_OFF;

                    dia = "As Zeffrin's lifeless body crumples to the ground, you can't help but notice the treasure stockpiled behind him...";

                }



                if (n == 235) {

                    loop = 1;

                    npc[2442].state = NPC_STATE_OFF;

                    dia = "The angry writhing spirit is pulled back into the shadows...";

                }

                if (n == 236) {

                    loop = 1;

                    npc[2443].state = NPC_STATE_OFF;

                    dia = "A low moan is heard throughout the caverns as the spirit begins to disappear, a fleeting look of hapiness flashing across his face for a moment...|"+

                    "He whispers to you, 'Thank you for releasing me, chosen ones.. I know of that which you seek.. It lies deep within this mountain...|"+

                    "However, its power was destroyed long ago. You must restore its power before it can be of use...|"+

                    "Restore the shattered stone of my people, it is the key...'|...and with that the spirit vanishes...";

                }

                if (n == 238) {

                    loop = 1;

                    // Kill 238 starts npc 2446 instead of turning one off.
                    npc[2446].state = NPC_STATE_START; // forge piece

                    dia = "The demon howls as it is pulled into the nether, never to return again... Perhaps the dwarves can truly rest in peace now...|"+

                          "Your attention is drawn back to the forge... Could the blade be finished?";

                }



                if (n == 247) {//Larkwood defeated

                    loop = 1;

                    npc[2712].state = NPC_STATE_OFF;

                    dia = "The wisp vanishes along with horrible images of Larkwood.. A calm washes over you.";

                }



                if (n == 248) {//wizard defeated

                    loop = 1;

                    npc[2635].state = NPC_STATE_OFF;

                    dia = "The air implodes around the evil wizard, pulling it's body inward into an abyss.";

                }



                if (n == 249) {//Seer 2 defeated

                    loop = 1;

                    npc[2660].state = NPC_STATE_OFF;

                    dia = "Pieces of the seer begin to crack and fall apart, as if it was glass. Soon nothing remains but a few specks on the gorund.";

                }



                if (n == 250) {//ogre defeated

                    loop = 1;

                    npc[2683].state = NPC_STATE_OFF;

                    dia = "The ogre dissolves into thin air as it's memory begins to disppear from your mind.";

                }



                if (n == 251) {//Dragonlord defeated

                    loop = 1;

                    npc[2741].state = NPC_STATE_OFF;

                    // bazul_dead and the ending text are set only inside zone 106. Elsewhere this
                    // kill just turns 2741 off with no message.
                    if (zone.id == 106) {// you are in the maze

                        dia = "The dragonlord falls to the ground, staring in bewilderment at the immortal blade you hold. Unable to speak, it gasps for air...|" +

                              "As the mighty dragon draws it's last breath, your mind begins to cloud...|" +

                              "The walls of this place begin to shift in and out of focus, as if trying to hold on to what remains of their existance...|"+

                              "A moment passes and suddenly you feel weightless...|"+

                              "You struggle to comprehend the world around you, as this place... this reality... begins to fade...|" +

                              "Before you slip from consciousness, you can hear a voice whispering to you...|"+

                              "'wake up.. wake up...'";



                        bazul_dead = 1;

                    }

                }



                // Outside zone 107, kill 9900 counts as an arena round: prize shop 1830 opens and
                // the round number comes from arena_fight.
                if (n == 9900 && zone.id!=107) {



                    open_shop(1830);

                    dia = "Great work! You've completed round "+arena_fight+"! Let's see if there is a prize available...";



                }



                //

            }



            ////

            if (dia.Length > 0) {

                // A 12 by 9 window centered in the menu area with integer division. If MENU_W were
                // 40, x would be 20 - 6 = 14.
                w = 12;

                h = 9;

                // n is reused to hold the new window index. A result of 0 or less means no window
                // was added and nothing else is set.
                if ((n = add_window(0, 0, 0, 0, null, MENU_W / 2 - w / 2, MENU_H / 2 - h / 2, w, h, dia, null, 0, 0.65f)) > 0) {

                    window[n].focus = 1;

                    // chars is set to the whole length of the current info entry.
                    window[n].chars = window[n].info[window[n].cur_info].Length;

                }

            }

        }



        /// <summary>
        /// Builds the text for touching npc i, opens a WT_NPC window when there is text, and
        /// otherwise calls finish_npc directly if win is 1. The local click shadows the field of
        /// the same name; only this.click at the end writes the field. win starts at 0, becomes 1
        /// when no lock blocks the object, and type rules may drop it back to 0.
        /// </summary>
        public void do_npc(int i) {

            // loop is reused three ways: as an inventory index, as a flag that used dialogue was
            // added, and finally as the window index.
            int loop = 0, win = 0, click = 0;

            int open = 0;

            string str = "";



            // A lock applies only while the object is not NPC_STATE_USED. The key must be in the
            // inventory with a count above zero, and it is not used up here.
            if (npc[i].locked > 0 && npc[i].state != NPC_STATE_USED) {

                //if we are trying to open the locked object, check inventory for key//locked chest

                click = 1;

                // The key is the item whose id equals npc[i].locked.
                for (loop = 0; loop < MAX_INV; loop++) {

                    if (party.inv_item[loop] == npc[i].locked && party.inv_num[loop] > 0) {

                        str = str + "You use your " + item[npc[i].locked].name + "... ";

                        click = 0;

                        open = 1;

                        break;

                    }

                }

                if (click == 1) {

                    // Without a key, the npc's own dialogue replaces every fallback line.
                    // Otherwise the text depends on t1 and type.
                    if (npc[i].dialogue != null) {

                        str += npc[i].dialogue;

                    } else if (npc[i].t1 == 4780) {

                        str += "This cannon looks large enough to climb inside... However it seems to be missing a fuse...";

                    } else if (npc[i].type == 2 && npc[i].locked > items) {

                        // Type 2 objects whose lock id is above items get this text instead of the
                        // missing-key text.
                        str += "It appears to be locked from the inside...";

                    } else if (npc[i].type == 2) {

                        str += "It's locked and you don't have the key...";

                    } else {

                        str += "It appears to be missing something... ";

                    }

                    // win 0 here means a locked object never reaches finish_npc, even when it has
                    // no text.
                    win = 0;

                }

            }

            if (click == 0) {

                win = 1;

            }



            loop = 0;

            // A used object, or one just unlocked, shows dialogue_used if it has more than one
            // character. loop records this so the normal dialogue is not added too.
            if (npc[i].state == NPC_STATE_USED || open == 1) {

                if (npc[i].dialogue_used != null) {

                    if (npc[i].dialogue_used.Length > 1) {

                        loop = 1;

                        str = str + npc[i].dialogue_used;

                    }

                }

            }

            // A blocked lock (click 1) has already added its own text, so the normal dialogue is
            // added only when nothing blocked and no used text was shown.
            if (loop == 0 && click == 0) {

                str = str + npc[i].dialogue;

            }



            //opening a scarecrow lantern (texture minimap 2504)

            if (npc[i].type != NPC_NPC) {

                if (npc[i].type == 5) {

                    // Lighting a lantern marks it NPC_STATE_USED and hands its index to check_trigger
                    // through npc_used. Using an already lit lantern shows no window.
                    if (npc[i].t1 == 4634) {//scarecrow lanterns

                        if (npc[i].state != NPC_STATE_USED) {

                            play_sound(24);

                            npc[i].state = NPC_STATE_USED;

                            trigger.npc_used = i;

                        } else {

                            win = 0;

                        }

                    }

                    // This also catches a lantern lit a moment ago, because its state was just set
                    // to used.
                    if (npc[i].state == NPC_STATE_USED) {

                        win = 0;//dont show npc's with these items in them...

                    }



                }

                else if (npc[i].type == 4) {

                    if (npc[i].state == NPC_STATE_USED) {

                        win = 0;//dont show npc's with these items in them...

                    }



                }

                else if (npc[i].type == 2) {

                    if (npc[i].state == NPC_STATE_USED) {

                        win = 0;//dont show npc's with these items in them...

                    }

                }

                else if (npc[i].type == 3) {

                    if (npc[i].state == NPC_STATE_USED) {

                        // Only type 3 adds text when used, so an emptied container still opens a
                        // window saying it is empty.
                        str = str + "It's empty..";

                        win = 0;//dont show npc's with these items in them...

                    }

                }



            }

            // The window is 19 wide and 6 high, centered horizontally at y 8.
            int w = 19;

            int h = 6;



            // Text of one character or less counts as none.
            if (str.Length > 1) {



                // After this block, trigger.npc_talked is set even when add_window fails, so
                // check_trigger sees the talk whenever there was text.
                if ((loop = add_window(WT_NPC, i, win, 0, null, MENU_W / 2 - w / 2, 8, w, h, str, null, 0, 0.65f)) > 0) {

                    window[loop].focus = 1;



                    // busy_npc records which npc the open window belongs to.
                    busy_npc = i;



                    if (npc[i].confirm == 1) {



                        // With confirm set, a Cancel button is placed two 124-wide steps left of
                        // the window's right edge and 60 above its bottom. For a window 600 wide
                        // that is x 352.
                        add_button(BTN_OK, -1, 0, null, 

                            window[loop].w - 124 - 124, window[loop].h - 60, 

                            Color.LightCoral, 33, 0, 1, 1f, "Cancel", null, loop, 1);

                    }

                }

                //

                trigger.npc_talked = i;



                str = "";



                // This writes the game's click field, not the local click.
                this.click = -1;

            } else if (win == 1) {

                //talking to a npc or using objects like storage chests, decorative objects that disappear, etc

                finish_npc(i,"");

            }



        }



        /// <summary>
        /// Returns the total count of item citem over all MAX_INV slots, adding every slot with a
        /// positive count; 0 means none. Two slots of 3 and 2 give 5.
        /// </summary>
        public int check_inv(int citem) {

            int loop;

            int count = 0;



            for (loop = 0; loop < MAX_INV; loop++) {

                if (party.inv_item[loop] == citem && party.inv_num[loop] > 0) {

                    count = count + party.inv_num[loop];

                }

            }



            return count;

        }



        /// <summary>
        /// Pays out quest q, given by npc n, and returns 1. It returns 0, changing no inventory or
        /// npc state, when the free slots look too few. The Quest Completed event and utimer_status
        /// = -1 happen before the room check, so they also occur on failure.
        /// </summary>
        public int quest_reward(int n, int q) {

            Com.Valnolor.Events.Events.Instance.SendEvent("Quest Completed", "");



            int sel;

            int loop;

            int item_num;

            int item_count;

            int y = 0;



            sel = 0;



            utimer_status = -1;



            int addExc = 0;



            // addExc counts the slots the rewards need. A stackable item (stack above 1) needs one
            // slot; a non-stackable one needs one slot per unit.
            for (loop = 0; loop < 10; loop++) {

                item_num = quest[q].reward_item[loop];

                item_count = quest[q].reward_num[loop];



                if (item_num > 0 && item_count > 0) {

                    if (item[item_num].stack > 1) { addExc++; } else {

                        addExc += item_count;

                    }

                }

            }



            // Each empty slot cancels one needed slot. Rewards of a stackable x5 and a
            // non-stackable x2 need 3 slots; with 4 empty slots addExc ends at -1 and the reward
            // goes ahead. Slots that are freed later when collect items are taken are not counted.
            for (loop = 0; loop < MAX_INV; loop++) {

                if (party.inv_item[loop] < 1 && party.inv_num[loop] < 1) { addExc--; }

            }



            if(addExc<=0){



                // Repeatable quests keep their NPC. Other quests mark it NPC_STATE_USED and pass it
                // to check_trigger through npc_used.
                if (quest[q].repeat != 1) {

                    npc[n].state = NPC_STATE_USED;

                    trigger.npc_used = n;//check for extra things to do

                }



                sel = 1; // has room ok



                //remove collect items from inventory

                for (loop = 0; loop < 10; loop++) {

                    // Collect items are taken from matching slots in order, and a shortfall
                    // carries on. Taking 5 from a slot of 3 leaves it at -2 with its id cleared,
                    // and item_count becomes 2 for the next matching slot.
                    item_num = quest[q].collect_item[loop];

                    item_count = quest[q].collect_num[loop];

                    if (item_num > 0 && item_count > 0) {

                        for (int find = 0; find < MAX_INV; find++) {

                            if (party.inv_item[find] == item_num && party.inv_num[find] > 0) {

                                party.inv_num[find] -= item_count;

                                item_count = 0;

                                if (party.inv_num[find] < 1) { party.inv_item[find] = 0; }

                                if (party.inv_num[find] < 0) {

                                    // =- assigns the negation here, so item_count becomes the
                                    // positive shortfall.
                                    item_count =- party.inv_num[find];

                                }

                            }

                            if (item_count < 1) { break; }

                        }

                    }

                }



                for (loop = 0; loop < 10; loop++) {

                    item_num = quest[q].reward_item[loop];

                    item_count = quest[q].reward_num[loop];

                    if (item_num > 0 && item_count > 0) {

                        // Each reward line gets its own float_text, and y grows by 8 so the
                        // messages stack.
                        add_inv(item_num, item_count);



                        float_text(VIEW_W/2,VIEW_H/2, "Item: " + item[item_num].name, Color.Pink,y);

                        y += 8;



                    }

                }

                if (quest[q].coins > 0) {

                    party.gold += quest[q].coins;

                    float_text(VIEW_W/2,VIEW_H/2, "Gold +" + quest[q].coins + "g", Color.Gold,y);

                    y += 8;

                }



                if (quest[q].exp > 0) {

                    //

                    string str;

                    int take;

                    int lvCheck = 0;



                    for (loop = 0; loop < 4; loop++) {



                        // Each of the four party members gets its own scaled amount from get_exp;
                        // the reward is not split between them.
                        take = get_exp(Convert.ToInt32(loop),

                            Convert.ToInt32(quest[q].level),

                            Convert.ToInt32(quest[q].exp));



                        pc[loop].stat_cur[STAT_EXP] = pc[loop].stat_cur[STAT_EXP] + take;

                        float_text(VIEW_W/2,VIEW_H/2, pc[loop].name + " +" + take + " EXP", Color.LightBlue, y);

                        y += 8;

                        // stat_base[STAT_EXP] is the threshold to pass, so one large reward can
                        // give several levels. The loop ends only through the cap break, or when
                        // the current exp no longer exceeds stat_base[STAT_EXP].
                        while (pc[loop].stat_cur[STAT_EXP] > pc[loop].stat_base[STAT_EXP]) {



                            //only let player level up if cap wasnt reached, remove exp needed for next level up

                            if (pc[loop].stat_base[STAT_LV] >= level_cap) {

                                // At the cap, exp is pinned one below the threshold, so the while
                                // test fails from then on.
                                pc[loop].stat_cur[STAT_EXP] = pc[loop].stat_base[STAT_EXP] - 1;

                                break;

                            }

                            // lvCheck keeps the highest new level reached by anyone in the party,
                            // for the single event sent below.
                            if (pc[loop].stat_base[STAT_LV]+1 > lvCheck) {

                                lvCheck = pc[loop].stat_base[STAT_LV]+1;

                            }

              

                            str = pc[loop].name + " LEVEL UP! (" + (pc[loop].stat_base[STAT_LV] + 1) + ")";

                            levelup(loop, pc[loop].stat_base[STAT_LV]+1);

                            float_text(VIEW_W/2,VIEW_H/2, str, Color.Yellow, y);

                            y += 8;





                        }



                    }





                    if(lvCheck>0){

                    // The highest new level is put into a band of ten. 23 gives 21-30 and the
                    // event Level Up 21-30; anything above 110 keeps the value 110.
                    string kX = "110";

                    if(lvCheck<=10){kX="1-10";}

                    else if(lvCheck<=20){kX="11-20";}

                    else if(lvCheck<=30){kX="21-30";}

                    else if(lvCheck<=40){kX="31-40";}

                    else if(lvCheck<=50){kX="41-50";}

                    else if(lvCheck<=60){kX="51-60";}

                    else if(lvCheck<=70){kX="61-70";}

                    else if(lvCheck<=80){kX="71-80";}

                    else if(lvCheck<=90){kX="81-90";}

                    else if(lvCheck<=100){kX="91-100";}

                    else if(lvCheck<=110){kX="101-110";}



                        Com.Valnolor.Events.Events.Instance.SendEvent("Level Up "+kX,"");

                    }



                }

            } else {

                sel = 0;//not enough room..

            }

            return sel;

        }



        /// <summary>
        /// Scales exp for party member p by how a party level compares with the quest level elv.
        /// low ends as the highest index whose level is above p's, or 0 when none is, and that
        /// member's level L is used. The factor is (1 - ((L - 5) - elv) * 0.1) * 0.75, clamped to
        /// 0.1..1, then multiplied by exp. With L 12 and elv 5 the factor is 0.8 * 0.75 = 0.6, so
        /// 100 exp becomes 60.
        /// </summary>
        public int get_exp(int p, int elv, int exp) {

            int loop;

            int low = 0;

            float take;



            for (loop = 0; loop < 4; loop++) {

                if (pc[loop].stat_base[STAT_LV] > pc[p].stat_base[STAT_LV]) { low = loop; }

            }



            take = 1.0f - ((pc[low].stat_base[STAT_LV] - 5) - elv) * 0.10f;

            take *= 0.75f;



            // The clamps come after the 0.75 scale. The 0.1 floor applies from L = elv + 14: (1 -
            // 0.9) * 0.75 = 0.075 is raised to 0.1.
            if (take < 0.1f) { take = 0.1f; }



            // A level L at most one above elv gets the full amount. With elv 10 and L 11 the
            // factor is 1.4 * 0.75 = 1.05, cut to 1; with L 12 it is 0.975.
            if (take > 1.0f) { take = 1.0f; }



            take = exp * take;

            // At least 1 exp is given: 5 exp at the 0.1 floor is 0.5, raised to 1. The int cast
            // then truncates, so 59.7 becomes 59.
            if (take < 1.0f) { take = 1f; }

            low = 0;



            return (int)take;



        }



        /// <summary>
        /// Returns the index of the mob group in zone z whose rectangle, x1..x2 by y1..y2 with
        /// bounds inclusive, contains (x, y), or -1 if there is none. The search runs from 199 down
        /// to 0, so where rectangles overlap the highest index wins.
        /// </summary>
        public int get_mob_group(int z,int x, int y) {

            int a;

            int temp = -1;



            for (a = 199; a >= 0; a--) {

                if (mobgroup[a].zone == z && x >= mobgroup[a].x1 && x <= mobgroup[a].x2 && y >= mobgroup[a].y1 && y <= mobgroup[a].y2) {

                    temp = a;

                    break;

                }

            }



            return temp;

        }





    }

}
