/*
 * Runs one frame of turn-based combat as a state machine on fight_mode. The modes are an intro
 * that prepares enemies and shows the encounter (0, then 13), a round reset (23), command
 * selection for each living, awake party member (22, 1), turn-order rolling that turns every plan
 * into queued fight messages (14), playback of that queue (15) and closing (20). Damage, deaths,
 * rewards and loot are resolved only when a message is shown, and each inserts its follow-up
 * messages right behind it. Enemies use indices 0-7 and party members 8-11 throughout. Each call
 * ends by stepping every sprite toward its destination.
 */
using System;
using System.Linq;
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
        /// Called once per frame. Many locals are reused for unrelated purposes across the modes,
        /// so a variable's meaning depends on where it is read. For example, su is first a screen
        /// offset, later a percent chance and later an enemy stat product.
        /// </summary>
        public void fight()
        {
            int i;
            int a, b, c, e, g, h, j, k, l, m, n, p, q, r, s, t, w, x, y, z, aa, ac, ah, ak, al, ap;
            int bb;
            int cast_choice;
            float d, f, o;
            float u, v;
            float smod;
            int su, su_self;
            String st, ste, cf, who_name;
            Color vc, bounce_col;

            // target_tmp holds the round's turn order. Each slot holds one combatant index, -2
            // while still unfilled and -1 for a sleeping monster that loses its turn.
            int[] target_tmp = new int[12];
            int[] target_ref = new int[12];
            // Per-target tables for one melee message: which indices the blow reaches, and the
            // damage multiplier each receives. Only entries 0-11 are ever set.
            int[] target_tmp_grouped = new int[14];
            float[] target_tmp_mod = new float[14];
            float[] target_tmp_mod_basic = new float[14];

            // A positive win_ref[5] suspends combat entirely, including the sprite movement at the
            // end of the method.
            if (win_ref[5] > 0) return;

            // From party leader level 2 upward in the free build (PAID_VERSION 0), an ad is shown
            // and su becomes -80. That shifts the fight layout up: sprites by su/2, the Auto
            // window by su/3 and the bottom command bar by the full amount.
            if ((pc[0].stat_cur[7] > 1) && PAID_VERSION == 0)
            {
                show_ad = true;
                su = -80;
            }
            else
            {
                show_ad = false;
                su = 0;
            }

            // Each of the 14 bounce_last counters drops by one per frame and rests at 0.
            for (i = 0; i < 14; i++) { if (bounce_last[i] > 0) bounce_last[i]--; }
            // fight_dur is the frame clock for every mode. On int overflow it restarts at 0, which
            // is why later elapsed-time checks also treat fight_dur below the stored start as
            // elapsed.
            fight_dur++; if (fight_dur < 0) fight_dur = 0;

            // While fight_holding is positive, mode 15 will not advance to the next message. The
            // victory message sets it to 60 frames and the defeat message to 90.
            if (fight_holding > 0) fight_holding--;

            // e stays 0 and is only passed through to add_show_msg.
            e = 0;

            // Encounter setup runs once, 31 frames into mode 0. It ends by switching to mode 13
            // and zeroing fight_dur, so it cannot run again for this fight.
            if ((fight_dur > 30) && fight_mode == 0)
            {
                for (i = 0; i < 4; i++)
                {
                    // Party sprites head back to their anchors before the intro.
                    fpc[i].dest_x = fpc[i].anchor_x;
                    fpc[i].dest_y = fpc[i].anchor_y;
                }

                // round_high_dmg is a per-fight record of each member's best round, so it is
                // cleared here and not at each round start.
                for (i = 0; i < 4; i++) fpc[i].round_high_dmg = 0;

                for (i = 0; i < 8; i++)
                {
                    if (enemy[i].active > 0)
                    {
                        // killed -1 marks a living enemy. A positive killed value is a death
                        // countdown, decremented every frame in the sprite loop at the end of the
                        // method.
                        enemy[i].killed = -1;
                        // dur -1 empties all eight buff slots before the start-of-fight buffs are
                        // cast.
                        for (k = 0; k < 8; k++) enemy[i].buff[k].dur = -1;

                        for (k = 0; k < 8; k++)
                        {
                            // Mob buff slots whose buff_when is 0 are cast on the enemy itself at
                            // the start of the fight with power 1.0. Other buff_when values are
                            // rolled each round in mode 14.
                            if (mob[enemy[i].mob_id].buff_when[k] == 0) cast_spell(i, mob[enemy[i].mob_id].buff[k], 1.0f);
                        }

                        // Stats are recomputed after the start buffs, then current and maximum of
                        // stat 9 (hit points, as the damage code treats it) and stat 10 (mana) are
                        // forced back to the mob's base values. A start buff therefore cannot
                        // leave an enemy with altered hit points or mana.
                        update_stats();
                        enemy[i].stat_cur[9] = enemy[i].stat_max[9] = enemy[i].mob.stat_base[9];
                        enemy[i].stat_cur[10] = enemy[i].stat_max[10] = enemy[i].mob.stat_base[10];
                    }
                }
                // The intro names the boss when fight_boss is 0 or more, otherwise the slot-0
                // enemy. 'and friends' is added whenever slot 1 is active.
                st = ""; ste = enemy[0].mob.name;
                if (fight_boss >= 0) ste = enemy[fight_boss].mob.name;

                // fight_ambush 1 means the party was ambushed and loses the first round. 2 means
                // the enemies are caught unaware and lose it instead. Both are cleared once the
                // first round's messages have been built.
                if (fight_ambush == 1)
                {
                    if (enemy[1].active > 0)
                        st = ste + " and friends appear..\nBut you've been ambushed!";
                    else
                        st = ste + " appears..\nBut you've been ambushed!";
                }
                else if (fight_ambush == 2)
                {
                    if (enemy[1].active > 0)
                        st = ste + " and friends appear..\nBut they haven't noticed you!";
                    else
                        st = ste + " appears..\nBut they haven't noticed you!";
                }
                else
                {
                    if (enemy[1].active > 0)
                        st = ste + " and friends appear!";
                    else
                        st = ste + " appears!";
                }
            

                set_ui(1, -1);

                // The intro window is 17 by 2 units, placed at 25 - 17 - 1 = 7 across and 12 down.
                // Setting chars to the message length shows the text in full at once, and focus 1
                // makes mode 13 wait until the window closes.
                x = 17; y = 2;
                if ((i = add_window(0, 0, 0, 0, null, 25 - x - 1, 12, x, y, st, null, 0, 0.65f)) > 0)
                {
                    window[i].focus = 1; window[i].chars = window[i].info[window[i].cur_info].Length;
                }

                // Per-fight flags are reset here. fight_end becomes nonzero once an ending message
                // is shown, rewards_given guards the one-time victory payout and fround counts
                // rounds.
                fight_end = 0;
                fight_mode = 13;
                fight_dur = 0;
                rewards_given = 0;
                fight_ended = 0;
                fround = 0;
            }
            else if (fight_mode == 13)
            {
                // Mode 13 waits until no active window with focus remains, checking from window 1
                // upward. Then it positions the party and starts the first round.
                i = 0;
                for (k = 1; k < windows; k++) { if (window[k].active == 1 && window[k].focus == 1) i = 1; }

                if (i == 0)
                {
                    fight_mode = 23;
                    fight_dur = 0;

                    for (k = 0; k < 4; k++)
                    {
                        // Party members stand on a diagonal. For slot 2 with no ad offset, x = 125
                        // - 16 = 109 and y = 154 + 128 + 0 + 5 = 287.
                        fpc[k].anchor_x = fpc[k].dest_x = 125 - (k * 8);
                        fpc[k].anchor_y = fpc[k].dest_y = 154 + (k * 64) + (su / 2) + 5;

                        fpc[k].round_dmg = 0;
                    }

                    for (k = 0; k < 8; k++)
                    {
                        // Enemy anchors get the same half ad offset. This happens only once,
                        // because mode 13 is left in the same step.
                        enemy[k].anchor_y = enemy[k].dest_y = enemy[k].anchor_y + (su / 2);
                    }
                }
            }

            // Mode 23 starts a new round. It clears per-round state and the party's plans, then
            // hands over to mode 22 with pc_turn -1 so the first increment there selects slot 0.
            if (fight_mode == 23)
            {
                pc_dmg_turn = 0; last_who = 0;
                pc_turn = 0;

                fight_buttons();

                for (k = 0; k < 4; k++) fpc[k].round_dmg = 0;
                for (k = 0; k < buttons; k++) button[k].active = 0;
                // Display objects still tied to a fight message (wait_fight_msg 0 or above) are
                // removed, so nothing from the previous round lingers on screen.
                for (k = 0; k < 300; k++) if (disp[k].wait_fight_msg >= 0) disp[k].active = 0;

                for (k = 0; k < 8; k++) { enemy[k].dest_x = enemy[k].anchor_x; enemy[k].dest_y = enemy[k].anchor_y; }
                for (k = 0; k < 4; k++) { fpc[k].dest_x = fpc[k].anchor_x; fpc[k].dest_y = fpc[k].anchor_y; }
                // fround counts rounds for the whole fight and is only reset during encounter
                // setup.
                fround++;
                for (k = 0; k < 4; k++)
                {
                    potion_cooldown[k] = 0;
                    fpc[k].has_attacked = 0;
                    // killed 0 flags a party member who is already down at the round start, and -1
                    // a living one. The death check in playback only reacts to members flagged -1.
                    if (pc[k].stat_cur[9] < 1)
                        fpc[k].killed = 0;
                    else
                        fpc[k].killed = -1;

                    // Party plans live at index 8 + slot in the shared action, choice and target
                    // arrays. -1 means no plan yet.
                    fight_action[8 + k] = -1;
                    fight_choice[8 + k] = -1;
                    fight_target[8 + k] = -1;
                }

                // Every fight message is deactivated, so the new round's queue starts empty.
                for (i = 0; i < MAX_FIGHT_MSG; i++) fight_msg[i].active = 0;

                // clear_results resets fight_res, whose fields reappear as msg_res on each queued
                // message. It is called before every add_fight_msg so no stale move, sound or
                // damage carries over.
                clear_results();
                fight_cur_msg = 0;

                set_ui(1, -1);
                fight_buttons();
                fight_mode = 22;
                fight_dur = 0;
                pc_turn = -1;
                // After an ambush on the party, pc_turn starts at 4. Mode 22 then increments it to
                // 5, finds no one to command and goes straight to resolution.
                if (fight_ambush == 1) pc_turn = pc_turn = 4;
            }

            // Mode 22 moves pc_turn past members who are dead, inactive or carry an active buff
            // whose effect has sleep set. The first eligible member gets the command UI (mode 1),
            // and running past slot 3 sends the round to resolution (mode 14).
            if (fight_mode == 22)
            {
                //select next character and see if they can move
                pc_turn++;
                while (pc_turn < 4)
                {
                    if (pc[pc_turn].stat_cur[9] > 0 && pc[pc_turn].active > 0)
                    {
                        q = 0;
                        for (k = 0; k < 8; k++) { if (effect[pc[pc_turn].buff[k].effect].sleep > 0 && pc[pc_turn].buff[k].dur > 0) q = 1; }
                        if (q == 0) break;
                    }
                    pc_turn++;
                }
                if (pc_turn >= 4)
                {//all pc have moved
                    fight_mode = 14;
                }
                else
                {//move character
                    fight_mode = 1;
                }

                fight_show_actions = 0;
                set_ui(1, -1);

                for (k = 0; k < 4; k++) { fpc[k].dest_x = fpc[k].anchor_x; fpc[k].dest_y = fpc[k].anchor_y; }
                fight_show_actions = 0;
            }

            // Mode 1 builds the command UI once per character, guarded by fight_show_actions. On
            // later frames in this mode nothing more is added here.
            if (fight_mode == 1)
            {
                if (fight_show_actions == 0)
                {
                    update_stats();

                    set_ui(1, -1);

                    for (i = 0; i < 4; i++) button[fpc[i].btn].selected = 0;
                    // The acting member's button is highlighted and its sprite steps 30 px forward
                    // from the anchor.
                    k = pc_turn; button[fpc[k].btn].selected = 1;
                    fpc[k].dest_x = fpc[k].anchor_x + 30; fpc[k].dest_y = fpc[k].anchor_y;

                    fight_action[8 + pc_turn] = -1; fight_choice[8 + pc_turn] = -1; fight_target[8 + pc_turn] = -1;

                    // The default target is the first active, living enemy, and the default plan
                    // is a plain attack (action 10) on it. A member whose plan is left unchanged
                    // therefore attacks that enemy. b keeps this enemy index and is passed to
                    // every command button.
                    for (b = 0; b < 8; b++) { if (enemy[b].active > 0 && enemy[b].killed == -1) { fight_sel = b; break; } }
                    fight_action[pc_turn + 8] = 10; fight_choice[pc_turn + 8] = -1; fight_target[pc_turn + 8] = fight_sel;
                    fight_show_actions = 1;

                    //create fight control window
                    st = pc[pc_turn].name;
                    // The Auto window is 4 by 2 units at (21, 9), before the ad shift of su/3 is
                    // added to its y.
                    x = 4; y = 2;
                    if ((q = add_window(0, 0, 0, 0, null, (25 - x), 15 - y - 4, x, y, null, null, 0, 0.65f)) > 0)
                    {
                        window[q].done = 1;
                        window[q].y += (su / 3);

                        i = 4; k = 4;
                        //auto
                        if ((n = add_button(BTN_FIGHT_AUTO, b, 0, null, i, k, new Color(231, 221, 208), 33, 1678, 2, 1.0f, "Auto   ", null, q, 0)) > 0)
                        {
                            button[n].align[1] = 4; button[n].align_label = 5;
                        }
                    }

                    // The full-width bottom bar (25 by 2 at row 13) holds the command buttons,
                    // laid out left to right by advancing i. For most buttons i advances only when
                    // add_button returns an index above 0, so a failed add leaves no gap.
                    x = 25; y = 2;
                    if ((q = add_window(0, 0, 0, 0, null, 0, 15 - y, x, y, null, null, 0, 0.65f)) > 0)
                    {
                        window[q].done = 1;
                        window[q].y += su;

                        i = 4; k = 4;
                        //flee
                        if (arena_fight == 0 && admin > 0)
                            m = BTN_STOP_FIGHT;
                        else
                        m = BTN_FIGHT_FLEE;

                        // m is BTN_STOP_FIGHT for admins outside the arena, otherwise the Flee
                        // button. Both use the same tile and position.
                        if ((n = add_button(m, b, 0, null, i, k, new Color(231, 221, 208), 36, 1682, 2, 1.0f, null, null, q, 0)) > 0) i += 64;
                        //defend
                        if ((n = add_button(BTN_FIGHT_DEFEND, b, 0, null, i, k, new Color(231, 221, 208), 36, 4767, 2, 1.0f, null, null, q, 0)) > 0) i += 64;

                        // Go Back appears only from the second member on, since slot 0 has no
                        // previous member to return to.
                        if (pc_turn > 0)
                        {
                            //go back
                            if ((n = add_button(64, b, 0, null, i, k, new Color(231, 221, 208), 33, 1681, 2, 1.0f, "Go Back   ", null, q, 0)) > 0)
                            {
                                button[n].align[1] = 4; button[n].align_label = 5;
                                i += 128;
                            }
                        }

                        // The portrait combines the class's body tile with its head tile, each
                        // offset by 3. It is locked, so it only displays.
                        ac = cls[pc[pc_turn].cls].tile_body + 3;
                        //show pc stats
                        if ((n = add_button(0, 0, 0, null, i - 6, k + 4, Color.White, 0, ac, 3, 1.5f, null, null, q, 0)) > 0)
                        {
                            button[n].align_label = 4; button[n].text_label_scale = 0.6f; button[n].locked = 1;
                            button[n].tile[2] = cls[pc[pc_turn].cls].tile_head + 3;
                        }
                        // Name and level labels sit 46 px right of the portrait. Both are locked,
                        // display-only buttons.
                        if ((n = add_button(0, 0, 0, null, i + 46, k, Color.Yellow, 0, 0, 1, 1.0f, pc[pc_turn].name, null, q, 0)) > 0)
                        {
                            button[n].align_label = 4; button[n].text_label_scale = 0.75f; button[n].locked = 1;
                        }
                        if ((n = add_button(0, 0, 0, null, i + 46, k + 24, Color.LightBlue, 0, 0, 1, 1.0f, "Lv. " + pc[pc_turn].stat_cur[7] + " " + cls[pc[pc_turn].cls].name, null, q, 0)) > 0)
                        {
                            button[n].align_label = 4; button[n].text_label_scale = 0.35f; button[n].locked = 1;
                        }

                        // The right-hand group starts 416 px from the window's right edge with
                        // Use. When Use is added, i moves on 128 px, and a further 160 px is added
                        // before Attack, so Attack lands at w - 128 whether or not Spell is shown.
                        i = window[q].w - 384 - 32;
                        //item
                        if ((n = add_button(BTN_FIGHT_USE, b, 0, null, i, k, new Color(231, 221, 208), 33, 1679, 2, 1.0f, "Use   ", null, q, 0)) > 0)
                        {
                            button[n].align[1] = 4; button[n].align_label = 5;
                            i += 128;
                        }
                        //spell
                        if (pc[pc_turn].stat_base[10] > 0)
                        {
                            // Spell is offered only to members whose base mana (stat_base[10]) is
                            // above 0. It takes the slot between Use and Attack.
                            if ((n = add_button(BTN_FIGHT_SPELL, b, 0, null, i, k, new Color(231, 221, 208), 33, 1680, 2, 1.0f, "Spell   ", null, q, 0)) > 0)
                            {
                                button[n].align[1] = 4; button[n].align_label = 5;
                            }
                        }

                        // The Spell slot's 128 px is skipped even when no Spell button exists,
                        // keeping Attack at a fixed spot.
                        i += 128; i += 32;
                        if ((n = add_button(BTN_FIGHT_ATTACK, b, 0, null, i, k, new Color(231, 221, 208), 33, 1678, 2, 1.0f, "Attack   ", null, q, 0)) > 0)
                        {
                            button[n].align[1] = 4; button[n].align_label = 5;
                            i += 128;
                        }
                    }
                }
            }
            else if (fight_mode == 14)
            {
                // Mode 14 resolves a round. It rolls a turn order, converts every combatant's plan
                // into announcement messages in that order and finally enters playback (mode 15).
                pc_turn = -1;
                fight_dur = 0;
                fight_pause = 0;
                for (k = 0; k < buttons; k++) button[k].active = 0;
                fight_buttons();

                set_ui(1, -1);

                l = -1;

                try
                {
                    st = ""; ste = ""; r = 0;
                    for (i = 0; i < 12; i++) target_tmp[i] = -2;

                    //order the combatants at random, favouring the quicker classes
                    i = 0;
                    // This is acceptance sampling. A random index h (0-7 enemy, 8-11 party) is
                    // kept with percent chance q, if it is not already placed, until all 12 slots
                    // are filled. Enemies pass 25% of draws, party members 50%, class 2 100%,
                    // class 6 80% and classes 4 and 5 65%, so high-q combatants tend to be drawn
                    // into early slots. Inactive and dead combatants are placed too, and their
                    // turns are filtered out later.
                    do
                    {
                        h = random.Next(0, 12);

                        q = 1;
                        if (h < 8 && h >= 0)
                        {
                            q = 25;
                        }
                        else if (h >= 8 && h < 12) //party members
                        {
                            q = 50;
                            if (pc[h - 8].cls == 2) q = 100;
                            if (pc[h - 8].cls == 6) q = 80;
                            if (pc[h - 8].cls == 5 || pc[h - 8].cls == 4) q = 65;
                        }

                        n = 1;
                        if (random.Next(0, 100) < q)
                        {
                            for (k = 0; k < 12; k++) { if (target_tmp[k] == h) n = 0; }
                            if (n == 1)
                            {
                                target_tmp[i] = h;

                                if (i == 0 && q == 90) r++;

                                i++;
                            }
                        }

                        // n is forced to 0 while any slot is still negative, so the loop only ends
                        // once every index 0-11 appears exactly once.
                        for (k = 0; k < 12; k++) { if (target_tmp[k] < 0) n = 0; }
                    }
                    while (n == 0);

                    // A monster with an active sleep buff loses its place in the order (set to -1)
                    // for this round.
                    for (k = 0; k < 12; k++)
                    {
                        i = target_tmp[k];
                        if (i < 8 && i >= 0) //monsters
                        {
                            for (p = 0; p < 8; p++) { if (effect[enemy[i].buff[p].effect].sleep > 0 && enemy[i].buff[p].dur > 0) target_tmp[k] = -1; }
                        }
                    }
                }
                catch { }

                fight_last_msg = 0;
                round();

                fight_msg[fight_last_msg].wait = 0;


                //setup announcement
                for (ah = 0; ah < 12; ah++)
                {
                    // Each pass through the order queues at most one announcement, for the
                    // combatant in that slot.
                    st = ""; ste = "";
                    l = -1;

                    if (target_tmp[ah] >= 8)
                    {
                        // A party member acts only when the party was not ambushed and the member
                        // is active and alive. A plan with no announcement branch below, such as
                        // action 28, queues no message.
                        if (fight_ambush != 1 && (pc[target_tmp[ah] - 8].active > 0) && (pc[target_tmp[ah] - 8].stat_cur[9] > 0))
                        {
                            pc_turn = target_tmp[ah] - 8;//party
                            // Action 28 counts toward total_rounds and arena_rounds here, because
                            // it produces no shown message. Other actions are counted when their
                            // first message is shown, where 28 is excluded.
                            if (fight_action[pc_turn + 8] == 28 && pc[pc_turn].stat_cur[9] > 0) { total_rounds++; arena_rounds++; }

                            // Action 27 only announces the escape and steps the member 50 px
                            // forward. The escape roll happens when the message is shown.
                            if (fight_action[pc_turn + 8] == 27)
                            {
                                st = pc[pc_turn].name + " looks for an escape..";

                                clear_results();
                                fight_res.move_x = fpc[pc_turn].anchor_x + 50;
                                fight_res.move_y = fpc[pc_turn].anchor_y;
                                fight_res.move_dur = 500;
                                add_fight_msg(target_tmp[ah], fight_action[pc_turn + 8], fight_choice[pc_turn + 8], fight_target[pc_turn + 8], -1, st);
                            }
                            else if (fight_action[pc_turn + 8] == 10)
                            {
                                clear_results();
                                // Class 6 attacks from its own spot, stepping 50 px forward. Every
                                // other class walks to 92 px left of the target enemy's anchor,
                                // lowered by the mob's height minus 32 so the sprite lines up with
                                // the enemy's base.
                                if (pc[pc_turn].cls == 6)
                                {
                                    st = pc[pc_turn].name + " takes aim..";
                                    fight_res.move_x = fpc[pc_turn].anchor_x + 50; fight_res.move_y = fpc[pc_turn].anchor_y;
                                }
                                else
                                {
                                    st = pc[pc_turn].name + " attacks " + enemy[fight_target[pc_turn + 8]].mob.name + "!";
                                    fight_res.move_x = enemy[fight_target[pc_turn + 8]].anchor_x - 92; fight_res.move_y = enemy[fight_target[pc_turn + 8]].anchor_y + (enemy[fight_target[pc_turn + 8]].mob.height - 32);
                                }
                                // Sound 14 plays when the announcement is shown, before any
                                // damage.
                                fight_res.sound = 14;

                                add_fight_msg(target_tmp[ah], fight_action[pc_turn + 8], fight_choice[pc_turn + 8], fight_target[pc_turn + 8], -1, st);
                            }
                            else if (fight_action[pc_turn + 8] == 12)
                            {
                                st = pc[pc_turn].name + " casts " + effect[pc[pc_turn].spell[fight_choice[pc_turn + 8]]].name + "..";

                                clear_results();
                                fight_res.move_x = fpc[pc_turn].anchor_x + 50; fight_res.move_y = fpc[pc_turn].anchor_y; fight_res.move_dur = 500;
                                fight_res.sound = 3;

                                // Spell announcements use special 15. Playback then skips the
                                // dead-target checks for them, so a cast still goes ahead after
                                // its target dies.
                                add_fight_msg(target_tmp[ah], fight_action[pc_turn + 8], fight_choice[pc_turn + 8], fight_target[pc_turn + 8], 15, st);
                            }
                            else if (fight_action[pc_turn + 8] == 11)
                            {
                                // Choices below 88 are inventory slots. 88 and up select equipment
                                // slot choice - 88.
                                if (fight_choice[pc_turn + 8] < 88)
                                    st = pc[pc_turn].name + " uses " + item[party.inv_item[fight_choice[pc_turn + 8]]].name + "..";
                                else
                                    st = pc[pc_turn].name + " uses " + item[pc[pc_turn].equip[fight_choice[pc_turn + 8] - 88]].name + "..";

                                clear_results();
                                fight_res.move_x = fpc[pc_turn].anchor_x + 50; fight_res.move_y = fpc[pc_turn].anchor_y; fight_res.move_dur = 500;
                                fight_res.sound = 3;

                                // Items whose effect revives (rez above 0) also get special 15, so
                                // they are not dropped when their target is dead.
                                m = 0;
                                if (fight_choice[pc_turn + 8] < 88 && item[party.inv_item[fight_choice[pc_turn + 8]]].effect > 0 &&
                                    effect[item[party.inv_item[fight_choice[pc_turn + 8]]].effect].rez > 0) m = 15;

                                q = add_fight_msg(target_tmp[ah], fight_action[pc_turn + 8], fight_choice[pc_turn + 8], fight_target[pc_turn + 8], m, st);

                                // choice_ref records the item id used. Playback rechecks with
                                // find_inv that a copy still exists when the message comes up.
                                if (fight_choice[pc_turn + 8] < 88 && q >= 0) fight_msg[q].choice_ref = party.inv_item[fight_choice[pc_turn + 8]];
                            }
                        }
                    }
                    else if (target_tmp[ah] < 8 && target_tmp[ah] >= 0)
                    {
                        // Monsters act unless the party ambushed them (fight_ambush 2). A group
                        // whose slot-0 monster has mob_id 55 never acts.
                        if (fight_ambush != 2 && enemy[0].mob_id != 55)//monster
                        {
                            // has_attacked is reset for each monster that reaches its turn, so the
                            // first shown message of that turn flashes it and counts a round.
                            i = target_tmp[ah];
                            enemy[i].has_attacked = 0;
                            q = 0; for (k = 0; k < 8; k++) { if (effect[enemy[i].buff[k].effect].sleep > 0 && enemy[i].buff[k].dur > 0) q = 1; }

                            // Dead, inactive or sleeping monsters queue nothing.
                            if (enemy[i].active > 0 && enemy[i].stat_cur[9] > 0 && q == 0)
                            {
                                // The mob's eight buff slots are scanned in order, and the first
                                // slot whose condition fires becomes a spell (q = 1). buff_when -7
                                // heals an injured ally, -6 self-casts an effect not already
                                // active, and a positive buff_when is a percent chance to cast.
                                q = 0;
                                for (p = 0; p < 8; p++)
                                {
                                    //spell
                                    if (mob[enemy[i].mob_id].buff_when[p] != 0 && mob[enemy[i].mob_id].buff[p] > 0)
                                    {
                                        if (mob[enemy[i].mob_id].buff_when[p] == -7)
                                        {//heal an injured ally
                                            // The heal triggers on a percent roll against the
                                            // value 75.
                                            if (random.Next(0, 100) + 1 <= 75)
                                            {
                                                for (n = 0; n < 8; n++)
                                                {
                                                    if (enemy[n].active == 1 && enemy[n].stat_cur[9] > 0 && enemy[n].stat_cur[9] < enemy[n].stat_max[9])
                                                    {
                                                        // The first active enemy whose hit points are above
                                                        // 0 but below maximum receives the heal. That may be
                                                        // the caster itself.
                                                        fight_choice[i] = mob[enemy[i].mob_id].buff[p]; fight_target[i] = n; q = 1; break;
                                                    }
                                                }
                                            }
                                        }
                                        else if (mob[enemy[i].mob_id].buff_when[p] == -6)
                                        {//effects
                                            // -6 effects roll 50%. A failed roll, or a copy of the
                                            // effect already active on the caster, moves on to the
                                            // next slot without casting.
                                            if (random.Next(0, 100) + 1 > 50) continue;
                                            m = 0;
                                            for (h = 0; h < 8; h++)
                                            {
                                                if (enemy[i].buff[h].dur > 0 & enemy[i].buff[h].effect == mob[enemy[i].mob_id].buff[p]) m = 1;
                                            }
                                            if (m != 0) continue;
                                            fight_choice[i] = mob[enemy[i].mob_id].buff[p];
                                            fight_target[i] = i;
                                            // Effects with target 2 or 3 are aimed at 12, the
                                            // index monsters use for their own side as a group,
                                            // instead of the caster.
                                            if (effect[mob[enemy[i].mob_id].buff[p]].target == 2 || effect[mob[enemy[i].mob_id].buff[p]].target == 3) { fight_target[i] = 12; }
                                            q = 1; break;
                                        }
                                        else if (mob[enemy[i].mob_id].buff_when[p] > 0 && random.Next(0, 100) + 1 <= mob[enemy[i].mob_id].buff_when[p])
                                        {
                                            // A positive buff_when is the cast chance in percent:
                                            // 30 casts when the 1-100 roll is 30 or less.
                                            fight_choice[i] = mob[enemy[i].mob_id].buff[p];

                                            // Harmful effects (bad 1) go to a random party member,
                                            // redrawn until one with hit points above 0 is found,
                                            // or to 13 for group effects. Other effects go to the
                                            // caster, or to 12 for group effects.
                                            if (effect[mob[enemy[i].mob_id].buff[p]].bad == 1)
                                            {
                                                do { n = random.Next(0, 4); } while (pc[n].stat_cur[9] <= 0);
                                                fight_target[i] = 8 + n;
                                                if (effect[mob[enemy[i].mob_id].buff[p]].target == 2 || effect[mob[enemy[i].mob_id].buff[p]].target == 3) { fight_target[i] = 13; }
                                            }
                                            else
                                            {
                                                fight_target[i] = i;
                                                if (effect[mob[enemy[i].mob_id].buff[p]].target == 2 || effect[mob[enemy[i].mob_id].buff[p]].target == 3) { fight_target[i] = 12; }
                                            }
                                            q = 1; break;
                                        }
                                    }
                                }

                                if (q == 1)
                                {//spell
                                    fight_action[i] = 12;

                                    clear_results();
                                    st = enemy[i].mob.name + " casts " + effect[fight_choice[i]].name + "..";
                                    fight_res.sound = 3;
                                }
                                else
                                {//regular attack
                                    // Without a spell the monster attacks, with targets weighted
                                    // by a 1-100 roll. 60-100 hits slot 0 (41%), 35-59 slot 1
                                    // (25%), 15-34 slot 2 (20%) and 1-14 slot 3 (14%), redrawn
                                    // until the slot is alive and active.
                                    fight_action[i] = 10;

                                    fight_choice[i] = -1; fight_target[i] = -1;
                                    do
                                    {
                                        k = random.Next(0, 100) + 1;
                                        if (k >= 60) fight_target[i] = 0;
                                        else if (k >= 35) fight_target[i] = 1;
                                        else if (k >= 15) fight_target[i] = 2;
                                        else fight_target[i] = 3;
                                    }
                                    while (pc[fight_target[i]].stat_cur[9] < 1 || pc[fight_target[i]].active < 1);

                                    // The party slot is converted to the shared combatant index.
                                    fight_target[i] += 8;

                                    clear_results();
                                    if (fight_action[i] == 27)
                                        st = enemy[i].mob.name + " looks for an escape..";
                                    else if (fight_action[i] == 10)
                                    {
                                        st = enemy[i].mob.name + " attacks " + pc[fight_target[i] - 8].name + "!";
                                        fight_res.sound = 17;
                                        // The monster walks to 64 px right of the target member's
                                        // anchor. Its y is adjusted by 48 minus the mob's height
                                        // and rise, so its base meets the member's.
                                        fight_res.move_x = fpc[fight_target[i] - 8].anchor_x + 64; fight_res.move_y = fpc[fight_target[i] - 8].anchor_y + 48 - (enemy[i].mob.height + enemy[i].mob.rise);
                                    }
                                    else if (fight_action[i] == 12)
                                    {
                                        st = enemy[i].mob.name + " casts " + effect[fight_choice[i]].name + "..";
                                        fight_res.sound = 3;
                                    }
                                }

                                // Every monster turn, spell or attack, is queued with special -1
                                // in the turn order built above.
                                add_fight_msg(target_tmp[ah], fight_action[i], fight_choice[i], fight_target[i], -1, st);
                            }
                        }
                    }
                }

                // Playback state is reset. Message 0 is current but not yet shown (fight_show_msg
                // -1), and the elapsed-time base is the current frame.
                fight_cur_msg = 0;
                fight_show_msg = -1;
                fight_msg_start = fight_dur;
                // fight_ambush is cleared, so an ambush only affects the first round.
                last_who = -1; m = 0; fight_who_cur = -1; fight_ambush = 0;
                for (i = 0; i < 4; i++) { fpc[i].dest_x = fpc[i].anchor_x; fpc[i].dest_y = fpc[i].anchor_y; }
                for (i = 0; i < 8; i++) { enemy[i].dest_x = enemy[i].anchor_x; enemy[i].dest_y = enemy[i].anchor_y; }

                // Pause and Continue are created 500 px to the right of the visible area's edge.
                // Mode 15 moves Continue into view when a message needs a click.
                i = VIEW_W - 120 - 16 + 500; k = VIEW_H - 56 - 8 - 72;
                n = add_button(BTN_FIGHT_PAUSE, 0, 0, null, i, k, new Color(231, 221, 208), 33, 0, 1, 1.0f, "Pause", null, 0, 0);

                k = VIEW_H - 56 - 8 - 72;
                n = add_button(BTN_FIGHT_RESUME, 0, 0, null, i, k, Color.LimeGreen, 33, 0, 1, 1.0f, "Continue", null, 0, 0);

                fight_mode = 15;
                utimer_status = -1;
            }
            else if (fight_mode == 15)
            {
                // An inactive current message marks the end of the queue, and the next round
                // begins in mode 23.
                if (fight_msg[fight_cur_msg].active < 1)//all done
                {
                    fight_mode = 23;
                    st = "(END OF ROUND)";
                }
                else
                {
                    i = VIEW_W - 120 - 32 - 8 - 80;
                    // Pause is parked at x 1000. Continue is placed on screen only while the
                    // current message waits for a click (wait 1).
                    button[find_button(BTN_FIGHT_PAUSE, 0)].rect.X = 1000; if (fight_msg[fight_cur_msg].wait == 1) button[find_button(BTN_FIGHT_RESUME, 0)].rect.X = i; else button[find_button(BTN_FIGHT_RESUME, 0)].rect.X = 1000;

                    // Advancing is considered only once the current message has been shown and no
                    // hold is running.
                    if (fight_show_msg == fight_cur_msg && fight_holding < 1)
                    {
                        // q is the auto-advance delay in frames: 24 normally, 10 in fast battle.
                        q = 24;
                        if (fast_battle == 1) q = 10;

                        // wait sets the pacing. Below 0 advances after 1 frame. 0 advances after q
                        // frames, or on a click once 6 frames have passed. 1 needs a click after 6
                        // frames. 2 or more advances after that many frames, or on a click. A
                        // wrapped clock (fight_dur below the start) always counts as elapsed.
                        if (((fight_msg[fight_cur_msg].wait < 0 && (fight_dur - fight_msg_start) >= 1) || (click == 1 && ((fight_dur - fight_msg_start) >= 6 || (fight_dur < fight_msg_start))) || (fight_dur - fight_msg_start) >= q ||
                            (fight_dur < fight_msg_start) || ((fight_dur - fight_msg_start) >= fight_msg[fight_cur_msg].wait && fight_msg[fight_cur_msg].wait >= 2)))
                        {
                            if (click == 1 || fight_msg[fight_cur_msg].wait < 1 || ((fight_dur - fight_msg_start) >= fight_msg[fight_cur_msg].wait && fight_msg[fight_cur_msg].wait >= 2))
                            {
                                fight_msg_start = fight_dur;

                                // Once an ending message has set fight_end, the queue stops and
                                // mode 20 closes the fight.
                                if (fight_end > 0) fight_mode = 20;
                                else
                                {
                                    // Messages are skipped until a usable one is found. n is 1
                                    // when the actor is inactive, dead or asleep, 2 when the
                                    // message target is, and 3 when the result target is. Special
                                    // 15 messages skip both target checks. The scan stops at the
                                    // last message slot.
                                    do
                                    {
                                        fight_cur_msg++;
                                        n = 0;
                                        // Messages whose who lies outside 0-11, such as the -1 of
                                        // plain notices, are never skipped because of their actor.
                                        if (fight_msg[fight_cur_msg].who >= 0 && fight_msg[fight_cur_msg].who < 12)
                                        {
                                            if (fight_msg[fight_cur_msg].who < 8)
                                            {
                                                if (enemy[fight_msg[fight_cur_msg].who].active < 1) n = 1;
                                                if (enemy[fight_msg[fight_cur_msg].who].stat_cur[9] < 1) n = 1;

                                                for (i = 0; i < 8; i++) { if (effect[enemy[fight_msg[fight_cur_msg].who].buff[i].effect].sleep > 0 && enemy[fight_msg[fight_cur_msg].who].buff[i].dur > 0) n = 1; }
                                            }

                                            if (fight_msg[fight_cur_msg].who >= 8)
                                            {
                                                if (pc[fight_msg[fight_cur_msg].who - 8].active < 1) n = 1;
                                                if (pc[fight_msg[fight_cur_msg].who - 8].stat_cur[9] < 1) n = 1;

                                                for (i = 0; i < 8; i++) { if (effect[pc[fight_msg[fight_cur_msg].who - 8].buff[i].effect].sleep > 0 && pc[fight_msg[fight_cur_msg].who - 8].buff[i].dur > 0) n = 1; }
                                            }
                                        }

                                        if ((n != 1) && fight_msg[fight_cur_msg].target >= 0 && fight_msg[fight_cur_msg].target < 12 && fight_msg[fight_cur_msg].special != 15)
                                        {
                                            if (fight_msg[fight_cur_msg].target < 8)
                                            {
                                                if (enemy[fight_msg[fight_cur_msg].target].active < 1) n = 2;
                                                if (enemy[fight_msg[fight_cur_msg].target].stat_cur[9] < 1) n = 2;
                                            }

                                            if (fight_msg[fight_cur_msg].target >= 8)
                                            {
                                                if (pc[fight_msg[fight_cur_msg].target - 8].active < 1) n = 2;
                                                if (pc[fight_msg[fight_cur_msg].target - 8].stat_cur[9] < 1) n = 2;
                                            }
                                        }

                                        if ((n != 1) && fight_msg[fight_cur_msg].msg_res.target >= 0 && fight_msg[fight_cur_msg].msg_res.target < 12 && fight_msg[fight_cur_msg].special != 15)
                                        {
                                            if (fight_msg[fight_cur_msg].msg_res.target < 8)
                                            {
                                                if (enemy[fight_msg[fight_cur_msg].msg_res.target].active < 1) n = 3;
                                                if (enemy[fight_msg[fight_cur_msg].msg_res.target].stat_cur[9] < 1) n = 3;
                                            }

                                            if (fight_msg[fight_cur_msg].msg_res.target >= 8)
                                            {
                                                if (pc[fight_msg[fight_cur_msg].msg_res.target - 8].active < 1) n = 3;
                                                if (pc[fight_msg[fight_cur_msg].msg_res.target - 8].stat_cur[9] < 1) n = 3;
                                            }
                                        }

                                        // A dead message target is replaced, not skipped, except
                                        // for specials 12, 13 and 15. An enemy target moves to the
                                        // first living enemy and a party target to the first
                                        // living member. If none is found, n stays 2 and the
                                        // message is skipped.
                                        if (n == 2 && fight_msg[fight_cur_msg].special != 12 && fight_msg[fight_cur_msg].special != 13 && fight_msg[fight_cur_msg].special != 15)
                                        {
                                            if (fight_msg[fight_cur_msg].special == 11 && fight_msg[fight_cur_msg].who >= 8 && fight_msg[fight_cur_msg].who < 12 && pc[fight_msg[fight_cur_msg].who - 8].cls == 2)
                                            {
                                                n = 2;
                                            }

                                            if (n == 2)
                                            {
                                                if (fight_msg[fight_cur_msg].target < 8 && fight_msg[fight_cur_msg].target >= 0)
                                                {
                                                    for (i = 0; i < 8; i++)
                                                    {
                                                        if (enemy[i].active > 0 && enemy[i].stat_cur[9] > 0)
                                                        {
                                                            fight_msg[fight_cur_msg].target = i;

                                                            // If the message carries a move, the actor's
                                                            // destination is re-aimed at 64 px left of the new
                                                            // enemy, lowered by its height minus 32. Class 6
                                                            // keeps its original move.
                                                            if (fight_msg[fight_cur_msg].msg_res.move_x != 0 || fight_msg[fight_cur_msg].msg_res.move_y != 0)
                                                            {
                                                                if (fight_msg[fight_cur_msg].who >= 8 && fight_msg[fight_cur_msg].who < 12 && pc[fight_msg[fight_cur_msg].who - 8].cls == 6)
                                                                {
                                                                    n = 0;
                                                                    break;
                                                                }

                                                                fight_msg[fight_cur_msg].msg_res.move_x = enemy[fight_msg[fight_cur_msg].target].x - 64;
                                                                fight_msg[fight_cur_msg].msg_res.move_y = enemy[fight_msg[fight_cur_msg].target].y + (enemy[fight_msg[fight_cur_msg].target].mob.height - 32);
                                                            }

                                                            n = 0;
                                                            break;
                                                        }
                                                    }
                                                }

                                                if (fight_msg[fight_cur_msg].target >= (0 + 8) && fight_msg[fight_cur_msg].target >= 0)
                                                {
                                                    for (i = 0; i < 4; i++)
                                                    {
                                                        if (pc[i].active > 0 && pc[i].stat_cur[9] > 0)
                                                        {
                                                            fight_msg[fight_cur_msg].target = i + (0 + 8);
                                                            n = 0;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    } while (n > 0 && fight_cur_msg < (MAX_FIGHT_MSG - 1));
                                }
                            }
                        }
                    }

                    // Each message index is shown once, guarded by fight_show_msg. Nothing is
                    // shown once mode 20 has been entered.
                    i = fight_cur_msg;
                    if (i <= (MAX_FIGHT_MSG - 1) && fight_msg[i].active > 0 && fight_show_msg != i && fight_mode != 20)
                    {
                        // A party actor's plan is cleared as its message appears.
                        if (fight_msg[i].who >= 8 && fight_msg[i].who < 12) fight_action[fight_msg[i].who] = -1;
                        fight_show_msg = fight_cur_msg;

                        // cast_choice, m, g and bb are per-message scratch values. g counts
                        // follow-up messages inserted behind this one, so each lands at
                        // fight_cur_msg + g in creation order. bb keeps the blow's damage for the
                        // proc checks.
                        cast_choice = -1; m = -1; g = 0; bb = 0;

                        fight_msg[i].start = fight_dur;
                        fight_msg_start = fight_dur;

                        if (fight_msg[i].who >= 0) fight_who_cur = fight_msg[i].who;

                        if (fight_who_cur >= 8 && fight_who_cur < 12)
                        {
                            k = fight_who_cur - 8;
                            // The first shown message of a member's turn flashes it for 15 frames
                            // and counts a round, except for action 28, which was already counted
                            // at announcement.
                            if (fpc[k].has_attacked == 0)
                            {
                                fpc[k].flash = 15;
                                if (fight_action[k + 8] != 28 && pc[k].stat_cur[9] > 0) { total_rounds++; arena_rounds++; }
                            }
                            fpc[k].has_attacked = 1;
                        }

                        if (fight_who_cur < 8 && fight_who_cur >= 0)
                        {
                            k = fight_who_cur;
                            if (enemy[k].has_attacked == 0) { enemy[k].flash = 15; if (enemy[k].stat_cur[9] > 0) { total_rounds++; arena_rounds++; } }
                            enemy[k].has_attacked = 1;
                        }

                        // The victory message silences the music, plays sound 10, holds playback
                        // for 60 frames and sets fight_over. fight_over changes how later log
                        // lines are coloured.
                        if (fight_msg[i].special == 6)//victory message
                        {
                            start_music("silence");
                            play_sound(10);
                            fight_holding = 60;
                            fight_over = 1;
                            for (k = 0; k < 4; k++) { fpc[k].dest_x = fpc[k].anchor_x; fpc[k].dest_y = fpc[k].anchor_y; }
                        }

                        // Specials that end the fight: 8 (put on the last victory message) gives
                        // fight_end 18. 5 (defeat) gives 19 with a 90-frame hold. 1 (successful
                        // escape) gives 27 and plays sound 11.
                        if (fight_msg[i].special == 8) fight_end = 18;
                        else if (fight_msg[i].special == 5) { fight_end = 19; fight_holding = 90; }
                        else if (fight_msg[i].special == 1) { fight_end = 27; play_sound(11); }

                        // Display objects waiting on this message are released.
                        for (k = 0; k < 300; k++) if (disp[k].wait_fight_msg == i) disp[k].wait_fight_msg = -1;

                        // When the acting combatant changes, everyone returns to their anchors
                        // before the new actor's move applies.
                        if (fight_msg[i].who != last_who && fight_msg[i].who >= 0)
                        {
                            for (k = 0; k < 4; k++) { fpc[k].dest_x = fpc[k].anchor_x; fpc[k].dest_y = fpc[k].anchor_y; }
                            for (k = 0; k < 8; k++) { enemy[k].dest_x = enemy[k].anchor_x; enemy[k].dest_y = enemy[k].anchor_y; }
                        }

                        if (fight_msg[i].who >= 0) last_who = fight_msg[i].who;

                        // A non-zero move on either axis moves the actor. For enemies each axis is
                        // applied only if non-zero. A party member takes both coordinates unless
                        // it already stands exactly there.
                        if (fight_msg[i].msg_res.move_x != 0 || fight_msg[i].msg_res.move_y != 0)
                        {
                            if (fight_msg[i].who < 8)
                            {
                                if (fight_msg[i].msg_res.move_x != 0) enemy[fight_msg[i].who].dest_x = fight_msg[i].msg_res.move_x;
                                if (fight_msg[i].msg_res.move_y != 0) enemy[fight_msg[i].who].dest_y = fight_msg[i].msg_res.move_y;
                            }
                            else if (fight_msg[i].who >= 8)
                            {
                                if (fight_msg[i].msg_res.move_x != fpc[fight_msg[i].who - 8].x || fight_msg[i].msg_res.move_y != fpc[fight_msg[i].who - 8].y)
                                {
                                    if (fight_msg[i].msg_res.move_x != 0 || fight_msg[i].msg_res.move_y != 0)
                                    {
                                        fpc[fight_msg[i].who - 8].dest_x = fight_msg[i].msg_res.move_x;
                                        fpc[fight_msg[i].who - 8].dest_y = fight_msg[i].msg_res.move_y;
                                    }
                                }
                            }
                        }

                        if (fight_msg[i].msg_res.sound >= 0) play_sound(fight_msg[i].msg_res.sound);

                        // shake makes the result target jitter for 15 frames in the sprite loop.
                        if (fight_msg[i].msg_res.shake > 0)
                        {
                            if (fight_msg[i].msg_res.target < 8 && fight_msg[i].msg_res.target >= 0)
                            {
                                enemy[fight_msg[i].msg_res.target].shake = 15;
                            }
                            else if (fight_msg[i].msg_res.target >= 8 && fight_msg[i].msg_res.target < 12) fpc[fight_msg[i].msg_res.target - 8].shake = 15;
                        }

                        // Result text such as DODGE or BLOCK bounces above the result target. Then
                        // at most one number bounces: mana in turquoise, else healing in green,
                        // else damage in coral, or orange for damage-shield lines (special 18).
                        if (fight_msg[i].msg_res.text.Length > 1)
                        {
                            bounce_col = new Color(255, 255, 255, 255);
                            ste = String.Concat(fight_msg[i].msg_res.text);
                            bounce_text(ste, fight_msg[i].msg_res.target, bounce_col, fight_msg[i].msg_res.msg_icon);
                        }

                        st = String.Concat(fight_msg[i].text);
                        vc = Color.White;

                        if (fight_msg[i].msg_res.mp > 0)
                        {
                            if (fight_msg[i].msg_res.target >= 8 && fight_msg[i].msg_res.target < 12)
                                vc = Color.PaleTurquoise;

                            bounce_col = Color.PaleTurquoise;
                            ste = String.Concat(fight_msg[i].msg_res.mp);
                            bounce_text(ste, fight_msg[i].msg_res.target, bounce_col, fight_msg[i].msg_res.msg_icon);
                        }
                        else if (fight_msg[i].msg_res.hp > 0)
                        {
                            if (fight_msg[i].msg_res.target >= 8 && fight_msg[i].msg_res.target < 12)
                                vc = Color.LimeGreen;

                            bounce_col = Color.LimeGreen;
                            ste = String.Concat(fight_msg[i].msg_res.hp);
                            bounce_text(ste, fight_msg[i].msg_res.target, bounce_col, fight_msg[i].msg_res.msg_icon);
                        }
                        else if (fight_msg[i].msg_res.dmg > 0)
                        {
                            // The log line is tinted by who was hit: orange when an enemy takes
                            // damage, light coral when a party member does.
                            if (fight_msg[i].msg_res.target >= 0 && fight_msg[i].msg_res.target < 8)
                                vc = Color.Orange;
                            else if (fight_msg[i].msg_res.target >= (0 + 8) && fight_msg[i].msg_res.target < 12)
                                vc = Color.LightCoral;

                            bounce_col = Color.LightCoral;

                            if (fight_msg[i].special == 18)
                                bounce_col = Color.Orange;

                            ste = String.Concat(fight_msg[i].msg_res.dmg);
                            bounce_text(ste, fight_msg[i].msg_res.target, bounce_col, fight_msg[i].msg_res.msg_icon);
                        }

                        // Action 1000, used for the inventory-full notice, gets a fully
                        // transparent colour.
                        if (fight_msg[i].action == 1000) vc = new Color(255, 255, 255, 0);

                        w = 1;
                        if (fight_msg[i].special == 11 && fight_msg[i].action == 10) w = 0;

                        // Damage-shield (18) and follow-up strike (11) messages add no log line.
                        if (fight_msg[i].special != 18 && fight_msg[i].special != 11)
                        {
                            //text messages
                            if (fight_msg[i].action >= 0 || fight_msg[i].special > 0 || fight_over == 1)
                            {
                                if (w == 1)
                                {
                                    // Colours: yellow for level-ups (action 20), tan for plain
                                    // notices (17), red for defeat (5), and light blue for other
                                    // specials until the fight is over.
                                    if (fight_msg[i].action == 20) vc = Color.Yellow;
                                    else if (fight_msg[i].special == 17) vc = Color.Tan;
                                    else if (fight_msg[i].special == 5) vc = Color.Red;
                                    else if (fight_msg[i].special > 0 && fight_over != 1) vc = Color.LightBlue;

                                    add_show_msg(st, fight_who_cur, e, fight_msg[i].msg_res.msg_icon, vc);
                                }

                                // Action 19, the found-item line, sets loot_dropped to 2 and
                                // tosses the item's icon up from mid-screen.
                                if (fight_msg[i].action == 19)
                                {
                                    loot_dropped = 2;
                                    if ((n = bounce_tile(VIEW_W / 2, VIEW_H / 2 - 72, fight_msg[i].msg_res.msg_icon, 0)) > 0) disp[n].loc.gravity_base -= 24;
                                }
                            }
                        }
                        // On a successful escape, every member with hit points runs off to x -100
                        // and the fight counts as over.
                        if (fight_msg[i].special == 1)
                        {
                            for (k = 0; k < 4; k++) { if (pc[k].stat_cur[9] > 0) { fpc[k].dest_x = -100; fight_over = 1; } }
                        }

                        // Everything below resolves the message's effects. It is skipped once the
                        // fight has ended, and for the victory (6), last reward (8) and reward (7)
                        // messages.
                        if (fight_end < 1 && fight_msg[i].special != 6 && fight_msg[i].special != 8 && fight_msg[i].special != 7)
                        {//fight is not over and not a fleeing message
                            cf = "";
                            if (fight_msg[i].target < 8 && fight_msg[i].target >= 0) cf = enemy[fight_msg[i].target].mob.name;
                            if (fight_msg[i].target >= 8 && fight_msg[i].target < 12) cf = pc[fight_msg[i].target - 8].name;

                            who_name = "";
                            if (fight_msg[i].who < 8 && fight_msg[i].who >= 0) who_name = enemy[fight_msg[i].who].mob.name;
                            if (fight_msg[i].who >= 8 && fight_msg[i].who < 12) who_name = pc[fight_msg[i].who - 8].name;

                            // In melee (action 10) the blow may be redirected by a protector, may
                            // steal gold and may be split across grouped targets. It queues its
                            // outcome messages behind this one, and the damage itself is only
                            // applied when those messages are shown.
                            if (fight_msg[i].action == 10)//body attacks
                            {
                                //protect
                                if (fight_msg[i].target >= 8 && fight_msg[i].target < 12)
                                {
                                    ak = fight_msg[i].target - 8;
                                    // Only members outside classes 0 and 1 can be protected.
                                    // Protectors must be class 0 or 1, active, alive and awake.
                                    if (pc[ak].cls != 0 && pc[ak].cls != 1)
                                    {
                                        su = 0;
                                        r = 0;
                                        p = -1;
                                        for (k = 0; k < 4; k++)
                                        {
                                            if (pc[k].cls == 0 || pc[k].cls == 1)
                                            {
                                                //find max defender
                                                if (pc[k].stat_cur[9] > r && pc[k].stat_cur[9] > 0 && pc[k].active > 0)
                                                {
                                                    q = 0;
                                                    for (ap = 0; ap < 8; ap++) { if (effect[pc[k].buff[ap].effect].sleep > 0 && pc[k].buff[ap].dur > 0) q = 1; }
                                                    if (q == 0)
                                                    {
                                                        // Protect chance is 20% for class 0 and 12% for
                                                        // class 1. It rises to 30% and 20% when the target
                                                        // is at or under a quarter of its maximum, such as
                                                        // 25 of 100. A successful roll replaces the current
                                                        // pick only if that protector has more hit points
                                                        // than the pick.
                                                        if (pc[k].cls == 0) su = 20;
                                                        if (pc[k].cls == 1) su = 12;
                                                        if (fight_msg[8 + k].action == 28) su += (int)(su * 0.5f);

                                                        if (pc[ak].stat_cur[9] <= (int)(pc[ak].stat_max[9] * 0.25f))
                                                        {
                                                            if (pc[k].cls == 0) su = 30;
                                                            if (pc[k].cls == 1) su = 20;
                                                        }

                                                        if (random.Next(0, 100) + 1 <= su)
                                                        {
                                                            r = pc[k].stat_cur[9]; p = k;
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // A chosen protector takes the blow instead and moves 48
                                        // px right of the protected member. The queued damage is
                                        // cut to 90%, at least 1, so 25 becomes 22.
                                        if (p >= 0 && p != ak)
                                        {
                                            st = pc[p].name + " protects " + pc[fight_msg[i].target - 8].name + "!";
                                            clear_results();
                                            g++;
                                            ins_fight_msg(fight_cur_msg + g);
                                            add_fight_msg(-1, -1, -1, -1, 17, st);

                                            fight_msg[i].target = 8 + p;
                                            cf = pc[fight_msg[i].target - 8].name;

                                            fpc[fight_msg[i].target - 8].dest_x = fpc[ak].x + 48;
                                            fpc[fight_msg[i].target - 8].dest_y = fpc[ak].y;

                                            fight_msg[i].msg_res.dmg = (int)(fight_msg[i].msg_res.dmg * 0.9f);
                                            if (fight_msg[i].msg_res.dmg < 1) fight_msg[i].msg_res.dmg = 1;
                                        }
                                    }
                                }

                                // Class 2 attackers steal on a 10% roll, except on follow-up
                                // strikes. The amount is coins * 2 plus a random 0 to coins - 1,
                                // plus 1: a mob with 10 coins yields 21 to 30, and one with 0
                                // coins yields 1.
                                if (fight_msg[i].special != 11 && fight_msg[i].target < 8 && fight_msg[i].target >= 0 && fight_msg[i].who >= 8)
                                {//steal
                                    ak = fight_msg[i].who - 8;
                                    if (pc[ak].cls == 2)
                                    {
                                        su = 10;
                                        if (random.Next(0, 100) + 1 <= su)
                                        {
                                            k = enemy[fight_msg[i].target].mob.coins * (0 + 2) + random.Next(0, enemy[fight_msg[i].target].mob.coins) + 1;
                                            if (k < 1) k = 1;

                                            st = who_name + " steals " + k + " gold!";
                                            party.gold += k;
                                            clear_results();

                                            g++;
                                            ins_fight_msg(fight_cur_msg + g);
                                            add_fight_msg(-1, -1, -1, -1, 17, st);

                                            bounce_text(String.Concat(k, "Gold"), fight_msg[i].target, Color.Orange, 1664);
                                        }
                                    }
                                }

                                smod = 0;
                                // By default only the message target is grouped, with multiplier
                                // 1.0.
                                for (k = 0; k < 12; k++) { target_tmp_grouped[k] = 0; target_tmp_mod[k] = 0; target_tmp_mod_basic[k] = 0.0f; }
                                target_tmp_grouped[fight_msg[i].target] = 1; target_tmp_mod[fight_msg[i].target] = 1.0f;

                                q = 1;

                                // Class 6 hits every living, active enemy at or left of the target
                                // whose base line (y + height + rise) is within 20 px of the
                                // target's. smod is taken before q grows, so with n enemies hit
                                // each receives (1 + smod) / n of its damage: one enemy 0.6, two
                                // 0.375 each, three 0.3 each.
                                if (fight_msg[i].who >= 8 && fight_msg[i].who < 12 && pc[fight_msg[i].who - 8].cls == 6)
                                {
                                    q = 0; target_tmp_mod[fight_msg[i].target] = 0; l = enemy[fight_msg[i].target].x; m = enemy[fight_msg[i].target].y + (enemy[fight_msg[i].target].mob.height + enemy[fight_msg[i].target].mob.rise);
                                    for (h = 0; h < 8; h++)
                                    {
                                        if (enemy[h].x <= l)
                                        {
                                            k = enemy[h].y + (enemy[h].mob.height + enemy[h].mob.rise);
                                            if (Math.Abs(m - k) < 20 && enemy[h].active > 0 && enemy[h].stat_cur[9] > 0)
                                            {
                                                target_tmp_grouped[h] = 1; smod = (-0.40f + (q * 0.15f));
                                                q++;
                                            }
                                        }
                                    }
                                }

                                for (k = 0; k < 12; k++)
                                {
                                    target_tmp_mod[k] = (1.0f + smod) / q;
                                }

                                for (k = 0; k < 12; k++)
                                {
                                    if (target_tmp_grouped[k] == 1)
                                    {
                                        cf = "";
                                        if (k < 8 && k >= 0) cf = enemy[k].mob.name;
                                        if (k >= 8 && k < 12) cf = pc[k - 8].name;

                                        who_name = "";
                                        if (fight_msg[i].who < 8 && fight_msg[i].who >= 0) who_name = enemy[fight_msg[i].who].mob.name;
                                        if (fight_msg[i].who >= 8 && fight_msg[i].who < 12) who_name = pc[fight_msg[i].who - 8].name;

                                        z = 0;
                                        // melee_dmg supplies the base damage and leaves the
                                        // outcome in fight_melee, which the checks below read.
                                        m = melee_dmg(fight_msg[i].who, k);

                                        // Scaling applies only above 1 and then floors at 1, so a
                                        // 1-damage blow is never reduced. For example, 50 at
                                        // multiplier 0.3 becomes 15.
                                        if (m > 1)
                                        {
                                            m = (int)(m * target_tmp_mod[k]);
                                            if (m < 1) m = 1;
                                        }

                                        if (z != -1)
                                        {
                                            // Each outcome (critical, dodge, block, no damage)
                                            // queues a notice with wait -1, so it passes after one
                                            // frame. A critical also puts its icon id in z, which
                                            // is attached to the damage line that follows.
                                            if (fight_melee == MELEE_CRIT)
                                            {
                                                st = "A critical blow!"; clear_results();
                                                z = 1687; fight_res.target = k; fight_res.sound = 7;
                                                g++;
                                                ins_fight_msg(fight_cur_msg + g);
                                                add_fight_msg(-1, -1, -1, -1, fight_msg[i].special, st);
                                                fight_msg[fight_last_msg].wait = -1;
                                            }

                                            if (fight_melee == MELEE_DODGE)
                                            {
                                                st = cf + " dodges the blow!"; clear_results();
                                                fight_res.target = k; fight_res.text = "DODGE"; fight_res.sound = 16;
                                                g++;
                                                ins_fight_msg(fight_cur_msg + g);
                                                add_fight_msg(-1, -1, -1, -1, fight_msg[i].special, st);
                                                fight_msg[fight_last_msg].wait = -1;
                                            }

                                            if (fight_melee == MELEE_BLOCK)
                                            {
                                                st = cf + " blocks the blow!"; clear_results();
                                                fight_res.target = k; fight_res.text = "BLOCK"; fight_res.sound = 1;
                                                g++;
                                                ins_fight_msg(fight_cur_msg + g);
                                                add_fight_msg(-1, -1, -1, -1, fight_msg[i].special, st);
                                                fight_msg[fight_last_msg].wait = -1;
                                            }

                                            if (fight_melee == MELEE_NODMG)
                                            {
                                                st = cf + " shrugs off the blow."; clear_results();
                                                fight_res.target = k; fight_res.text = "FAILED";
                                                g++;
                                                ins_fight_msg(fight_cur_msg + g);
                                                add_fight_msg(-1, -1, -1, -1, fight_msg[i].special, st);
                                                fight_msg[fight_last_msg].wait = -1;
                                            }

                                            // A positive result queues the damage line. Its damage
                                            // is first multiplied by grouped, the number of hits
                                            // this message stands for.
                                            if (m > 0)
                                            {
                                                q = k;

                                                m *= fight_msg[i].grouped;
                                                // bb keeps the damage before the target's own
                                                // reductions. Later it gates the attack procs.
                                                bb = m;

                                                s = 0; if (fight_msg[i].who >= 8 && fight_msg[i].who < 12 && pc[fight_msg[i].who - 8].cls == 6) s = 1;
                                                if (q >= 8 && q < 12)
                                                {
                                                    // A party target on action 28 takes half, and a
                                                    // class 0 target 90%, each floored at 1. Both can
                                                    // apply, so 40 becomes 20 and then 18.
                                                    if (fight_action[q] == 28) { m = (int)(m * 0.5); if (m < 1) m = 1; }
                                                    if (pc[q - 8].cls == 0) { m = (int)(m * 0.9); if (m < 1) m = 1; }
                                                }

                                                st = cf + " is hit for " + m + " damage by " + who_name + ".";
                                                clear_results(); fight_res.msg_icon = z;
                                                fight_res.target = q; fight_res.shake = 1; fight_res.dmg = m;
                                                if (fight_msg[i].who >= 8 && fight_msg[i].who < 12)
                                                {
                                                    ak = fight_msg[i].who - 8;
                                                    // An attacker with dragon_item in equipment slot 5
                                                    // marks the damage with dmg_db. That lets the blow
                                                    // finish an enemy whose mob_id is 251.
                                                    if (pc[ak].equip[5] == dragon_item)
                                                    { fight_res.dmg_db = 1; }
                                                }
                                                fight_res.source = fight_msg[i].who; fight_res.ani = 0;
                                                if (fight_msg[i].who >= 8) fight_res.sound = 15;
                                                else fight_res.sound = 18;
                                                g++;
                                                ins_fight_msg(fight_cur_msg + g);
                                                add_fight_msg(fight_msg[i].who, -1, -1, -1, fight_msg[i].special, st);
                                                if (fight_msg[i].special == 11) fight_msg[fight_last_msg].wait = -1;
                                                // Melee blows burst particles on the target. Class 6
                                                // shots instead hold the damage line for 2 frames
                                                // (or pass it at once for follow-ups) and run
                                                // create_particles from the shooter toward the
                                                // original target only.
                                                if (s == 0)
                                                    create_particles(1689, 2, q, fight_last_msg);
                                                else
                                                {
                                                    if (fight_msg[i].special == 11) fight_msg[fight_last_msg].wait = -1;
                                                    else fight_msg[fight_last_msg].wait = 2;
                                                    if (fight_msg[i].target == q) create_particles(fight_msg[i].who - 8, 4, fight_msg[i].target, fight_last_msg);
                                                }

                                                // Party classes 0 and 1 with an item in equipment
                                                // slot 1 bash back at the attacker on a 25% roll.
                                                // Damage is the item's stat 1 plus that times stat 2
                                                // over 50: 10 + 10 * (25 / 50) = 15.
                                                if (q >= 8 && q < 12)
                                                {
                                                    ak = q - 8;
                                                    if (pc[ak].cls == 0 || pc[ak].cls == 1)
                                                    {
                                                        if (pc[ak].equip[1] > 0 && random.Next(0, 100) + 1 <= 25)
                                                        {
                                                            clear_results(); fight_res.target = fight_msg[i].who; fight_res.shake = 1;
                                                            fight_res.dmg = (int)(item[pc[ak].equip[1]].stat[1] + (item[pc[ak].equip[1]].stat[1] * (pc[ak].stat_cur[2] / 50.0f)));
                                                            fight_res.source = q;
                                                            g++;

                                                            st = pc[ak].name + " shield-bashes " + who_name + " for " + fight_res.dmg + " damage!";
                                                            ins_fight_msg(fight_cur_msg + g);
                                                            add_fight_msg(-1, SPEC_SHIELD, -1, -1, 17, st);
                                                            if (fight_msg[i].special == 11) fight_msg[fight_last_msg].wait = -1;
                                                        }
                                                    }
                                                }

                                                // Damage shields on the struck combatant hit back.
                                                // Each active buff with a ds value deals ds *
                                                // spell_mod * grouped to the attacker, queued as a
                                                // special 18 line that passes after one frame.
                                                for (c = 0; c < 8; c++)
                                                {
                                                    if (q >= 0 && q < 8)
                                                    {
                                                        if (pc[fight_msg[i].who - 8].cls != 6)
                                                        {
                                                            for (c = 0; c < 8; c++)
                                                            {
                                                                if (effect[enemy[q].buff[c].effect].ds > 0 && enemy[q].buff[c].dur > 0)
                                                                {
                                                                    clear_results(); fight_res.target = fight_msg[i].who; fight_res.shake = 1;
                                                                    // For example, ds 8 with spell_mod 1.5 and grouped 2
                                                                    // gives 24.
                                                                    fight_res.dmg = (int)(effect[enemy[q].buff[c].effect].ds * enemy[q].buff[c].spell_mod * fight_msg[i].grouped);
                                                                    fight_res.source = q; fight_res.ani = 0;
                                                                    g++;

                                                                    st = who_name + " takes " + fight_res.dmg + " damage from " + effect[enemy[q].buff[c].effect].name + ".";
                                                                    ins_fight_msg(fight_cur_msg + g);
                                                                    add_fight_msg(-1, -1, -1, -1, 18, st);
                                                                    fight_msg[fight_last_msg].wait = -1;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else if (q >= (0 + 8) && q < 12)
                                                    {
                                                        ak = q - 8;
                                                        for (c = 0; c < 8; c++)
                                                        {
                                                            if (effect[pc[ak].buff[c].effect].ds > 0 && pc[ak].buff[c].dur > 0)
                                                            {
                                                                clear_results(); fight_res.target = fight_msg[i].who; fight_res.shake = 1;
                                                                fight_res.dmg = (int)(effect[pc[ak].buff[c].effect].ds * pc[ak].buff[c].spell_mod * fight_msg[i].grouped);
                                                                // Party damage shields also add the attacking mob's
                                                                // resistance fraction for the effect's element, then
                                                                // floor at 1. 20 damage with resistance 0.5 becomes
                                                                // 30, and with -0.5 becomes 10.
                                                                fight_res.dmg += (int)(fight_res.dmg * mob[enemy[fight_msg[i].who].mob_id].elem_resist[effect[pc[ak].buff[c].effect].elem_type]);
                                                                if (fight_res.dmg < 1) fight_res.dmg = 1;

                                                                fight_res.source = q; fight_res.ani = 0;
                                                                g++;

                                                                st = who_name + " takes " + fight_res.dmg + " damage from " + effect[pc[ak].buff[c].effect].name + ".";
                                                                ins_fight_msg(fight_cur_msg + g);
                                                                add_fight_msg(-1, -1, -1, -1, 18, st);

                                                                if (fight_msg[i].special == 11) fight_msg[fight_last_msg].wait = -1;

                                                                fight_msg[fight_last_msg].wait = -1;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            //end body attacks
                            
                            //results of message
                            if (fight_msg[i].msg_res.res == 0)
                            {
                                // A res of 0 sets the result target's hit points to 0.
                                if (fight_msg[i].msg_res.target < 8)
                                    enemy[fight_msg[i].msg_res.target].stat_cur[9] = 0;
                                else if (fight_msg[i].msg_res.target < 12)
                                    pc[fight_msg[i].msg_res.target - 8].stat_cur[9] = 0;
                            }

                            // A res of 1 revives. An enemy returns to its base hit points, while a
                            // party member gains msg_res.hp and is passed to restore().
                            if (fight_msg[i].msg_res.res == 1)
                            {
                                if (fight_msg[i].msg_res.target < 8)
                                {
                                    enemy[fight_msg[i].msg_res.target].killed = -1;
                                    enemy[fight_msg[i].msg_res.target].stat_cur[9] = enemy[fight_msg[i].msg_res.target].mob.stat_base[9];
                                }
                                else if (fight_msg[i].msg_res.target < 12)
                                {
                                    fpc[fight_msg[i].msg_res.target - 8].killed = -1;
                                    pc[fight_msg[i].msg_res.target - 8].stat_cur[9] += fight_msg[i].msg_res.hp; restore(fight_msg[i].msg_res.target - 8);
                                }
                            }

                            if (fight_msg[i].action == 27)//escape
                            {
                                // Escape chance starts at 75 percent for class 2 and
                                // 50% for everyone else.
                                if (pc[fight_msg[i].who - 8].cls == 2) n = 75;
                                else n = 50;

                                // For each living enemy, h is drawn between 0.5625 and 0.75 *
                                // AVATAR_SCALE times its stat 3. The first h that reaches the
                                // fleeing member's stat 3 cuts the chance by 15 points and ends
                                // the scan, so at most 15 points are lost.
                                for (k = 0; k < 8; k++)
                                {
                                    if (enemy[k].active > 0 && enemy[k].killed == -1)
                                    {
                                        su = (int)(enemy[k].stat_cur[3] * 0.75f * 0.75f);
                                        su_self = (int)(enemy[k].stat_cur[3] * 0.75f * AVATAR_SCALE);
                                        h = su + random.Next(0, su_self - su + 1);
                                        if (h >= pc[fight_msg[i].who - 8].stat_cur[3])
                                        {
                                            n -= 15; break;
                                        }
                                    }
                                }

                                // Boss and arena fights set n to -1, making escape impossible.
                                // This also selects the 'impossible' text when the attempt fails.
                                if (fight_boss >= 0 || arena_fight > 0) n = -1;

                                // A group led by mob 55 can always be fled.
                                if (random.Next(0, 100) + 1 <= n || enemy[0].mob_id == 55)
                                {
                                    // Escaping costs gold / random(66 to 99), at least
                                    // 1, and nothing when the party has no gold. With 500 gold and
                                    // a divisor of 50, that is 10.
                                    k = party.gold / random.Next(66, 100); if (k < 1) k = 1; if (party.gold < 1) k = 0;
                                    // Gold never drops below 0.
                                    party.gold -= k; if (party.gold < 0) party.gold = 0;

                                    if (k > 0)
                                        st = pc[fight_msg[i].who - 8].name + " escapes and loses " + k + " gold!";
                                    else
                                        st = pc[fight_msg[i].who - 8].name + " escapes!";

                                    clear_results();

                                    g++;
                                    ins_fight_msg(fight_cur_msg + g);
                                    // The success notice uses special 1, which ends the fight as
                                    // an escape when it is shown.
                                    add_fight_msg(-1, -1, -1, -1, 1, st);
                                }
                                else
                                {
                                    if (n < 0)
                                    {
                                        st = "But escape is impossible!";
                                    }
                                    else
                                    {
                                        st = "But the escape fails..";
                                    }

                                    clear_results();
                                    g++;
                                    ins_fight_msg(fight_cur_msg + g);
                                    add_fight_msg(-1, -1, -1, -1, 17, st);
                                }
                            }

                            // m is the effect to cast (-1 for none) and d its power. The actions
                            // below may set them, and the cast happens further down if m is 0 or
                            // above.
                            m = -1; d = 1.0f;
                            if (fight_msg[i].action == 11)//use item
                            {
                                // An item with no target acts on its user.
                                if (fight_msg[i].target < 0) fight_msg[i].target = fight_msg[i].who;

                                if (fight_msg[i].choice < 88) m = item[party.inv_item[fight_msg[i].choice]].effect;
                                else m = item[pc[fight_msg[i].who - 8].equip[fight_msg[i].choice - 88]].effect;

                                fight_last_msg = i;
                            }

                            // Action 26, queued for weapon and monster procs, casts its stored
                            // effect at power 1.0.
                            if (fight_msg[i].action == 26)//no mp item/spell
                            {
                                cast_choice = fight_msg[i].choice;
                                fight_last_msg = i;
                            }

                            // Action 25, queued for class procs, scales power by level: level /
                            // 1.5 times a band multiplier from 3 at level 70 up to 90 at level
                            // 110. Level 90 gives 60 * 17 = 1020, while level 60 stays at 40.
                            if (fight_msg[i].action == 25)//equip/combat spell
                            {
                                cast_choice = fight_msg[i].choice;
                                fight_last_msg = i;
                                d = pc[fight_msg[i].who - 8].stat_cur[7] / 1.5f;
                                if (pc[fight_msg[i].who - 8].stat_cur[7] >= 110) d *= 90.0f;
                                else if (pc[fight_msg[i].who - 8].stat_cur[7] >= 108) d *= 65.0f;
                                else if (pc[fight_msg[i].who - 8].stat_cur[7] >= 101) d *= 45.0f;
                                else if (pc[fight_msg[i].who - 8].stat_cur[7] >= 99) d *= 32.0f;
                                else if (pc[fight_msg[i].who - 8].stat_cur[7] >= 95) d *= 23.0f;
                                else if (pc[fight_msg[i].who - 8].stat_cur[7] >= 90) d *= 17.0f;
                                else if (pc[fight_msg[i].who - 8].stat_cur[7] >= 85) d *= 11.0f;
                                else if (pc[fight_msg[i].who - 8].stat_cur[7] >= 80) d *= 6.0f;
                                else if (pc[fight_msg[i].who - 8].stat_cur[7] >= 70) d *= 3.0f;
                            }

                            // A party spell needs enough current mana, otherwise it is dropped
                            // with a notice. On success, power comes from spell_power, the cost is
                            // paid before casting, and a missing target defaults to the caster.
                            if (fight_msg[i].action == 12)//spell
                            {
                                if (fight_msg[i].who >= 8)
                                {
                                    m = pc[fight_msg[i].who - 8].spell[fight_msg[i].choice];

                                    if (pc[fight_msg[i].who - 8].stat_cur[10] < effect[m].mp_cost)
                                    {
                                        m = -1;
                                        st = "..not enough mana!";
                                        clear_results();
                                        g++;
                                        ins_fight_msg(fight_cur_msg + g);
                                        add_fight_msg(-1, -1, -1, -1, 17, st);
                                    }
                                    else
                                    {
                                        d = spell_power(m, fight_msg[i].who - 8);

                                        pc[fight_msg[i].who - 8].stat_cur[10] -= effect[m].mp_cost;

                                        if (fight_msg[i].target < 0)
                                        {
                                            fight_msg[i].target = fight_msg[i].who;
                                        }

                                        // A killed enemy target, or a dead party target when the
                                        // spell does not revive, is swapped for the first living
                                        // combatant on the same side.
                                        if (fight_msg[i].target < 8 && fight_msg[i].target >= 0 && enemy[fight_msg[i].target].killed >= 0)
                                        {//change target
                                            for (k = 0; k < 8; k++)
                                            {
                                                if (enemy[k].active > 0 && enemy[k].stat_cur[9] > 0)
                                                {
                                                    fight_msg[fight_cur_msg].target = k;
                                                    break;
                                                }
                                            }
                                        }
                                        if (fight_msg[i].target >= 8 && fight_msg[i].target < 12 && pc[fight_msg[i].target - 8].stat_cur[9] < 1 && effect[m].rez < 1)
                                        {//change target
                                            for (k = 0; k < 4; k++)
                                            {
                                                if (pc[k].active > 0 && pc[k].stat_cur[9] > 0)
                                                {
                                                    fight_msg[fight_cur_msg].target = k + (0 + 8);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (fight_msg[i].who >= 0)
                                {
                                    // Monster spells use the effect id stored directly in choice,
                                    // at power 1.0.
                                    m = fight_msg[i].choice;
                                }

                                fight_last_msg = i;
                            }

                            // Proc actions override m with their stored effect.
                            if (cast_choice >= 0) m = cast_choice;

                            //check for item usage failure
                            if (fight_msg[i].action == 11 && fight_msg[i].choice_ref > 0)
                            {
                                // An item planned in mode 14 that has since run out is not used,
                                // and a notice is queued instead.
                                n = find_inv(fight_msg[i].choice_ref);
                                if (n == -1)
                                {
                                    m = -1; st = "..but none were left to use.";
                                    clear_results();
                                    g++;
                                    ins_fight_msg(fight_cur_msg + g);
                                    add_fight_msg(-1, -1, -1, -1, 17, st);
                                }
                            }

                            if (m >= 0)
                            {
                                // A party member with fpc.dragon set to 1 casts at double power. A
                                // val above 0 from cast_spell is treated as a successful cast.
                                if (fight_msg[i].who >= (0 + 8) && fight_msg[i].who < 12 && fpc[fight_msg[i].who - 8].dragon == 1) d *= 2;
                                n = cast_spell(fight_msg[i].target, m, d).val;

                                fight_msg[fight_last_msg].wait = 0;

                                if (n > 0)
                                {
                                    if (fight_msg[i].action == 12 && fight_msg[i].who >= (0 + 8))
                                    {
                                        create_particles(effect[m].tile, 3, fight_msg[i].who, fight_last_msg);
                                        // Successful party spells burst the spell's tile as
                                        // particles. On 20% of them the class's cast_proc follows,
                                        // inserted right after the last queued message and aimed
                                        // at 13 for target-3 effects, otherwise at the caster.
                                        if (random.Next(0, 100) + 1 <= 20 && cls[pc[fight_msg[i].who - 8].cls].cast_proc > 0)
                                        {
                                            st = who_name + " channels spiritual energy!";

                                            clear_results();
                                            g++;
                                            ins_fight_msg(fight_last_msg + 1);

                                            if (effect[cls[pc[fight_msg[i].who - 8].cls].cast_proc].target == 3)
                                                q = 13;
                                            else
                                                q = fight_msg[i].who;

                                            add_fight_msg(fight_msg[i].who, 25, cls[pc[fight_msg[i].who - 8].cls].cast_proc, q, 12, st);
                                        }
                                    }
                                }

                                // A successful item use attaches the item's tile as the message
                                // icon. For effect_type 1 or -4 one copy is consumed, and -4 items
                                // have a 50% chance to be kept.
                                if (n > 0 && fight_msg[i].action == 11)//add item icon (if available)
                                {
                                    if (fight_msg[i].choice < 88) fight_msg[i].msg_res.icon = item[party.inv_item[fight_msg[i].choice]].tile;
                                    else fight_msg[i].msg_res.icon = item[pc[fight_msg[i].who - 8].equip[fight_msg[i].choice - 88]].tile;

                                    if (item[fight_msg[i].choice_ref].effect_type == 1 || item[fight_msg[i].choice_ref].effect_type == -4)
                                    {
                                        n = 1;

                                        if (item[fight_msg[i].choice_ref].effect_type == -4)
                                        {
                                            if (random.Next(0, 100) + 1 <= 50)
                                                st = item[party.inv_item[fight_msg[i].choice]].name + " fades away..";
                                            else
                                            {
                                                n = 0; st = item[party.inv_item[fight_msg[i].choice]].name + " retains it's power!";
                                            }
                                            clear_results();
                                            g++;
                                            ins_fight_msg(fight_cur_msg + g);
                                            add_fight_msg(-1, -1, -1, -1, 17, st);
                                        }
                                        if (n == 1)
                                        {
                                            // The planned inventory slot is decremented if it
                                            // still holds an item, and is emptied at zero.
                                            // Otherwise the first slot holding the same item id is
                                            // used.
                                            if (party.inv_num[fight_msg[i].choice] > 0 && party.inv_item[fight_msg[i].choice] > 0)
                                            {
                                                party.inv_num[fight_msg[i].choice]--;
                                                if (party.inv_num[fight_msg[i].choice] < 1) party.inv_item[fight_msg[i].choice] = 0;
                                            }
                                            else
                                            {
                                                n = find_inv(fight_msg[i].choice_ref);
                                                if (n >= 0)
                                                {
                                                    party.inv_num[n]--; if (party.inv_num[n] < 1) party.inv_item[n] = 0;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // A revive result clears the member's killed flag, so the defeat check
                            // treats it as living again.
                            if (fight_msg[i].msg_res.rez > 0 && fight_msg[i].msg_res.target < 12)
                            {
                                fpc[fight_msg[i].msg_res.target - 8].killed = -1;
                            }

                            // Damage stored in the message is applied now. Enemies track total
                            // damage and its source, and party sources are credited with per-round
                            // damage and their best round.
                            if (fight_msg[i].msg_res.dmg > 0)
                            {
                                if (fight_msg[i].msg_res.target < 8 && fight_msg[i].msg_res.target >= 0)
                                {
                                    enemy_damage += fight_msg[i].msg_res.dmg; enemy[fight_msg[i].msg_res.target].total_damage += fight_msg[i].msg_res.dmg;
                                    enemy[fight_msg[i].msg_res.target].total_source = fight_msg[i].msg_res.source; enemy[fight_msg[i].msg_res.target].total_dur = 0;

                                    enemy[fight_msg[i].msg_res.target].stat_cur[9] -= fight_msg[i].msg_res.dmg;

                                    // An enemy with mob_id 251 is held at 1 hit point unless the
                                    // blow carried dmg_db.
                                    if (enemy[fight_msg[i].msg_res.target].mob_id == 251 && enemy[fight_msg[i].msg_res.target].stat_cur[9] < 1 && fight_msg[i].msg_res.dmg_db != 1)
                                        enemy[fight_msg[i].msg_res.target].stat_cur[9] = 1;

                                    if (fight_msg[i].msg_res.source < (0 + 8) + 4 && fight_msg[i].msg_res.source >= (0 + 8))
                                    {
                                        // Lines containing 'blasted with retribution' and
                                        // damage-shield lines are not credited to the party
                                        // member.
                                        if (fight_msg[i].text.Contains("blasted with retribution") == false && fight_msg[i].special != 18)
                                        {
                                            fpc[fight_msg[i].msg_res.source - 8].total_damage += fight_msg[i].msg_res.dmg;
                                            fpc[fight_msg[i].msg_res.source - 8].total_target = fight_msg[i].msg_res.target; fpc[fight_msg[i].msg_res.source - 8].total_dur = 0;
                                            fpc[fight_msg[i].msg_res.source - 8].round_dmg += fight_msg[i].msg_res.dmg;
                                            if (fpc[fight_msg[i].msg_res.source - 8].round_dmg > fpc[fight_msg[i].msg_res.source - 8].round_high_dmg)
                                                fpc[fight_msg[i].msg_res.source - 8].round_high_dmg = fpc[fight_msg[i].msg_res.source - 8].round_dmg;
                                        }
                                    }

                                    // Damage wakes the target. Active buffs whose effect has sleep
                                    // exactly 1 expire with a floating 'Wakes up!'.
                                    for (j = 0; j < 8; j++)
                                    {
                                        if (effect[enemy[fight_msg[i].msg_res.target].buff[j].effect].sleep == 1 && enemy[fight_msg[i].msg_res.target].buff[j].dur > 0)
                                        {
                                            enemy[fight_msg[i].msg_res.target].buff[j].dur = 0;
                                            float_text(enemy[fight_msg[i].msg_res.target].x + (enemy[fight_msg[i].msg_res.target].mob.width / 2), enemy[fight_msg[i].msg_res.target].y + (enemy[fight_msg[i].msg_res.target].mob.height / 2), "Wakes up!", Color.Yellow, 0);
                                        }
                                    }
                                }
                                else if (fight_msg[i].msg_res.target >= (0 + 8) && fight_msg[i].msg_res.target < 12)
                                {
                                    // fpc.dragon halves damage above 1 to that member, rounding
                                    // down, so 7 becomes 3. The halved value is written back into
                                    // the message.
                                    if (fpc[fight_msg[i].msg_res.target - 8].dragon == 1 && fight_msg[i].msg_res.dmg > 1) fight_msg[i].msg_res.dmg /= 2;

                                    for (j = 0; j < 8; j++)
                                    {
                                        if (effect[pc[fight_msg[i].msg_res.target - 8].buff[j].effect].sleep == 1 && pc[fight_msg[i].msg_res.target - 8].buff[j].dur > 0)
                                        {
                                            pc[fight_msg[i].msg_res.target - 8].buff[j].dur = 0;
                                            float_text(fpc[fight_msg[i].msg_res.target - 8].x + 24, fpc[fight_msg[i].msg_res.target - 8].y + 24, "Wakes up!", Color.Yellow, 0);
                                        }
                                    }

                                    k = fight_msg[i].msg_res.target - 8;
                                    pc[k].stat_cur[9] -= fight_msg[i].msg_res.dmg;

                                    // On falling, every active buff fires its on_death effect and
                                    // expires. Effects 336, 337 and 338 are cast on 12, with power
                                    // from maximum hit points or a third of current mana (integer
                                    // division, so 10 mana gives 3). Any other effect is cast on
                                    // the member at 1.0.
                                    if (pc[k].stat_cur[9] < 1)
                                    {
                                        for (a = 0; a < 8; a++)
                                        {
                                            if (pc[k].buff[a].dur > 0)
                                            {
                                                if (effect[pc[k].buff[a].effect].on_death == 336)
                                                {
                                                    u = pc[k].stat_max[9]; cast_spell(8 + 4, effect[pc[k].buff[a].effect].on_death, pc[k].stat_max[9]);
                                                }
                                                else if (effect[pc[k].buff[a].effect].on_death == 337)
                                                {
                                                    u = pc[k].stat_cur[10] / 3; cast_spell(8 + 4, effect[pc[k].buff[a].effect].on_death, u);
                                                }
                                                else if (effect[pc[k].buff[a].effect].on_death == 338)
                                                {
                                                    u = pc[k].stat_cur[10] / 3; cast_spell(8 + 4, effect[pc[k].buff[a].effect].on_death, u);
                                                }
                                                else
                                                    cast_spell(8 + k, effect[pc[k].buff[a].effect].on_death, 1.0f);
                                                pc[k].buff[a].dur = 0;
                                            }
                                        }
                                    }
                                }
                            }

                            // Healing caps enemies at maximum hit points. Party members are not
                            // capped here.
                            if (fight_msg[i].msg_res.hp > 0)
                            {
                                if (fight_msg[i].msg_res.target < 8 && fight_msg[i].msg_res.target >= 0)
                                {
                                    enemy[fight_msg[i].msg_res.target].stat_cur[9] += fight_msg[i].msg_res.hp;
                                    if (enemy[fight_msg[i].msg_res.target].stat_cur[9] > enemy[fight_msg[i].msg_res.target].stat_max[9])
                                        enemy[fight_msg[i].msg_res.target].stat_cur[9] = enemy[fight_msg[i].msg_res.target].stat_max[9];
                                }
                                else if (fight_msg[i].msg_res.target < 12)
                                {
                                    pc[fight_msg[i].msg_res.target - 8].stat_cur[9] += fight_msg[i].msg_res.hp;
                                }
                            }

                            // Mana is added without a cap on either side.
                            if (fight_msg[i].msg_res.mp > 0)
                            {
                                if (fight_msg[i].msg_res.target < 8 && fight_msg[i].msg_res.target >= 0)
                                {
                                    enemy[fight_msg[i].msg_res.target].stat_cur[10] += fight_msg[i].msg_res.mp;
                                }
                                else if (fight_msg[i].msg_res.target < 12)
                                {
                                    pc[fight_msg[i].msg_res.target - 8].stat_cur[10] += fight_msg[i].msg_res.mp;
                                }
                            }

                            // Death and victory checks keep running until the victory payout has
                            // happened once.
                            if (rewards_given != 1)
                            {
                                //check for party dead
                                q = 0; for (k = 0; k < 4; k++) { if (pc[k].active > 0 && fpc[k].killed == -1) { if (pc[k].stat_cur[9] < 1) { fpc[k].killed = 60; st = pc[k].name + " has fallen.."; clear_results(); g++; ins_fight_msg(fight_cur_msg + g); add_fight_msg(-1, -1, -1, -1, 17, st); } else q++; } }
                                // Each member still flagged alive (killed -1) with hit points
                                // below 1 gets killed 60 and a 'has fallen' notice, and q counts
                                // those still standing. With none standing, the defeat message
                                // (special 5) is queued and waits for a click.
                                if (q == 0)
                                {
                                    utimer_status = -1;
                                    st = "Your party has been defeated..";
                                    clear_results();
                                    g++;
                                    ins_fight_msg(fight_cur_msg + g);
                                    add_fight_msg(-1, -1, -1, -1, 5, st);
                                    fight_msg[fight_last_msg].wait = 1;
                                }

                                //check for party win
                                q = 0; for (k = 0; k < 8; k++) { if (enemy[k].active > 0 && enemy[k].killed < 0) { if (enemy[k].stat_cur[9] < 1) { enemy[k].killed = 60; st = enemy[k].mob.name + " is defeated!"; clear_results(); g++; ins_fight_msg(fight_cur_msg + g); add_fight_msg(-1, -1, -1, -1, 17, st); fight_msg[fight_last_msg].wait = -1; enemy[k].stat_cur[9] = 0; } else q++; } }
                                // When every active enemy is dead (each new death got killed 60
                                // and a notice that passes in one frame), the victory sequence is
                                // queued. rewards_given blocks any repeat.
                                if (q == 0)
                                {
                                    utimer_status = -1;
                                    rewards_given = 1;
                                    st = "You have defeated your enemies!";
                                    clear_results();
                                    g++;
                                    ins_fight_msg(fight_cur_msg + g);
                                    add_fight_msg(-1, -1, -1, -1, 6, st);
                                    fight_msg[fight_last_msg].wait = 1;

                                    al = 0; f = 0; bb = 0;
                                    // Gold is the sum of every active enemy's coins. Outside the
                                    // arena, the experience total, gold and highest mob level go
                                    // into win_string as 'exp;gold;level'.
                                    for (k = 0; k < 8; k++)
                                    { if (enemy[k].active > 0) { if (enemy[k].mob.stat_base[7] > bb) bb = enemy[k].mob.stat_base[7]; al += enemy[k].mob.coins; f += enemy[k].mob.exp; } }
                                    if (arena_fight < 1) win_string = f + ";" + al + ";" + bb;

                                    party.gold += al;
                                    st = "You gain " + al + " gold..";
                                    clear_results();
                                    g++;
                                    ins_fight_msg(fight_cur_msg + g);
                                    add_fight_msg(-1, -1, -1, -1, 7, st);
                                    fight_msg[fight_last_msg].wait = 1;

                                    for (k = 0; k < 4; k++)
                                    {
                                        f = 0;
                                        o = 0f;
                                        if (pc[k].stat_cur[9] > 0)
                                        {
                                            for (bb = 0; bb < 8; bb++)
                                            {
                                                if (enemy[bb].active > 0)
                                                {
                                                    // Experience per enemy scales with the level gap: v
                                                    // = (1 - (member level - mob level) * 0.1) * 2.5,
                                                    // clamped to 0.1-1, times the mob's exp, at least 1.
                                                    // From a 50-exp mob, a member 8 levels above gets
                                                    // 0.5, or 25. A member 2 below gets the full 50, and
                                                    // one 14 above gets 10%, or 5.
                                                    v = 1f - ((pc[k].stat_base[7] - enemy[bb].mob.stat_base[7]) * 0.10f);
                                                    v *= 2.5f;
                                                    if (v < 0.1f) { v = 0.1f; }
                                                    if (v > 1f) { v = 1f; }

                                                    v = enemy[bb].mob.exp * v;
                                                    if (v < 1f) v = 1f;

                                                    f += (int)v;
                                                    o += enemy[bb].mob.exp;
                                                }
                                            }

                                            m = 0;
                                            for (bb = 0; bb < 4; bb++)
                                            {
                                                m += pc[bb].stat_cur[7];
                                            }

                                            if (m <= 0) m = 1;
                                            o = pc[k].stat_cur[7] / (m / 4.0f);
                                            if (o < 0.75f) o = 0.75f;
                                            if (o > 1.0f) o = 1.0f;
                                            o = 1.0f;

                                            // The total is rounded, floored at 1 and added to stat
                                            // 8, the experience counter that is compared with
                                            // stat_base[8] for level-ups below.
                                            m = (int)((f * o) + 0.5f); if (m < 1) m = 1; pc[k].stat_cur[8] += m;

                                            st = pc[k].name + " gains " + m + " experience..";
                                            clear_results();
                                            g++;
                                            ins_fight_msg(fight_cur_msg + g);
                                            add_fight_msg(-1, -1, -1, -1, 7, st);
                                            fight_msg[fight_last_msg].wait = -1;
                                        }
                                    }

                                    // The last reward line waits for a click.
                                    fight_msg[fight_last_msg].wait = 1;

                                    // Loot is rolled per active enemy over slots j. 0-9 are the
                                    // mob's own drops: a 9999 entry is a random pick, and any
                                    // other positive id drops on a 1-100 roll at or under its
                                    // drop_chance. 10 is collectibles, 11 spell items, 12 gear, 13
                                    // parchment, 14 map items and 15 onward the zone's drop list.
                                    // Slots 13 and up roll only for the slot-0 enemy, and arena
                                    // fights roll nothing except in zone 107.
                                    for (c = 0; c < 8; c++)
                                    {
                                        if (arena_fight > 0 && zone.id != 107) break;

                                        if (enemy[c].active > 0)
                                        {
                                            for (j = 0; j <= 14 + zoneinfo[zone.id].zone_drops; j++)
                                            {
                                                aa = 0;

                                                if (j == 10)//collect drop
                                                {
                                                    if (zone.id == 107)
                                                    {
                                                        // In zone 107 the collectible drops only from the
                                                        // slot-0 enemy from sub_zone 8 on, on 6 of 1000
                                                        // rolls (or always for admins). sub_zone 8-12,
                                                        // 13-17, 18-22 and 23 up give item 5919 plus 0, 1, 2
                                                        // or 3.
                                                        if (c == 0 && sub_zone >= 8 && (random.Next() % 1000 <= 5 || admin > 0))
                                                        {
                                                            if (sub_zone < 13)
                                                                k = 0;
                                                            else if (sub_zone < 18)
                                                                k = 1;
                                                            else if (sub_zone < 23)
                                                                k = 2;
                                                            else
                                                                k = 3;

                                                            aa = 5919 + k;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Elsewhere a 7% roll drops the first item whose
                                                        // collect field matches the mob's id.
                                                        if (random.Next(0, 100) + 1 <= 7)
                                                        {
                                                            for (b = 0; b < items; b++)
                                                            {
                                                                if (item[b].collect == enemy[c].mob_id)
                                                                {
                                                                    aa = b; break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                else if (j == 11)//item drop
                                                {
                                                    // A 3% roll starts a tiered pick of spell items. A
                                                    // 1-100 roll of 1 tries choose_item with tier 6 and
                                                    // ITEM_ANY, up to 7 tries tier 2 and up to 50 tries
                                                    // tier 1, each falling through when choose_item
                                                    // returns below 0. Tier 0 is tried last, and only in
                                                    // zones below 34.
                                                    if (random.Next(0, 100) + 1 <= 3)
                                                    {
                                                        k = random.Next(0, 100) + 1;
                                                        aa = -1;
                                                        if (k <= 1) aa = choose_item(enemy[c].mob.stat_base[7], 6, ITEM_ANY);
                                                        if (k <= 7 && aa < 0) aa = choose_item(enemy[c].mob.stat_base[7], 2, ITEM_SPELL);
                                                        if (k <= 50 && aa < 0) aa = choose_item(enemy[c].mob.stat_base[7], 1, ITEM_SPELL);
                                                        if (aa < 0 && zone.id < 34) aa = choose_item(enemy[c].mob.stat_base[7], 0, ITEM_SPELL);
                                                    }
                                                }
                                                else if (j == 12)//gear drop
                                                {
                                                    // Gear uses the same tiers with ITEM_GEAR, and tier
                                                    // 0 is tried in every zone.
                                                    if (random.Next(0, 100) + 1 <= 3)
                                                    {
                                                        k = random.Next(0, 100) + 1;
                                                        aa = -1;
                                                        if (k <= 1) aa = choose_item(enemy[c].mob.stat_base[7], 6, ITEM_ANY);
                                                        if (k <= 7 && aa < 0) aa = choose_item(enemy[c].mob.stat_base[7], 2, ITEM_GEAR);
                                                        if (k <= 50 && aa < 0) aa = choose_item(enemy[c].mob.stat_base[7], 1, ITEM_GEAR);
                                                        if (aa < 0) aa = choose_item(enemy[c].mob.stat_base[7], 0, ITEM_GEAR);
                                                    }
                                                }
                                                else if (j < 10)//specific
                                                {
                                                    // A drop slot holding 9999 becomes a random
                                                    // zone drop in zones that have a drop list, and a
                                                    // tiered random item anywhere else.
                                                    if (enemy[c].mob.drop[j] == 9999)
                                                    {
                                                        // Zones 102-106 that have a drop list pick one of
                                                        // its entries uniformly.
                                                        if (zone.id > 101 && zone.id <= 106 && zoneinfo[zone.id].zone_drops > 0)
                                                            aa = zoneinfo[zone.id].zone_drop[random.Next(0, zoneinfo[zone.id].zone_drops)];
                                                        else
                                                        {
                                                            // Elsewhere the result is a chain of choose_item
                                                            // calls with ITEM_ANY. It starts with tier 6 on a 7%
                                                            // roll and falls through tiers 2, 1 and 0 until one
                                                            // returns an item.
                                                            k = random.Next(0, 2);

                                                            if (zone.id > 34) { k = ITEM_ANY; }

                                                            l = random.Next(0, 100); aa = -1;
                                                            if (random.Next(0, 100) + 1 <= 7) aa = choose_item(enemy[c].mob.stat_base[7], 6, ITEM_ANY);
                                                            if (aa < 0) aa = choose_item(enemy[c].mob.stat_base[7], 2, ITEM_ANY);
                                                            if (aa < 0) aa = choose_item(enemy[c].mob.stat_base[7], 1, ITEM_ANY);
                                                            if (aa < 0) aa = choose_item(enemy[c].mob.stat_base[7], 0, ITEM_ANY);
                                                        }
                                                    }
                                                    else if (enemy[c].mob.drop[j] > 0 && random.Next(0, 100) + 1 <= enemy[c].mob.drop_chance[j])
                                                        aa = enemy[c].mob.drop[j];
                                                }
                                                else if (j == 14 && c == 0)//map
                                                {
                                                    // m is the highest party level and z the highest
                                                    // active enemy level. On a 6% roll (or for admins)
                                                    // the drop is 4099, upgraded to 5001 on a 0-2 roll
                                                    // when m - z is under 10, or to 5000 on a 0-17 roll
                                                    // when it is under 15. With m 30 and z 25, rolls 0-2
                                                    // give 5001, 3-17 give 5000 and the rest 4099.
                                                    q = 0; z = 0; k = 0; l = 0; m = 0;
                                                    for (n = 0; n < 4; n++)
                                                    {
                                                        if (pc[n].stat_cur[7] > m) { m = pc[n].stat_cur[7]; }
                                                    }
                                                    for (k = 0; k < 8; k++) { if (enemy[k].active == 1 && enemy[k].stat_cur[7] >= z) { z = enemy[k].stat_cur[7]; } }

                                                    h = m - z;
                                                    if (m - z < 10) l = 1;
                                                    if (h < 15) q = 1;
                                                    if (random.Next(0, 100) < 6 || admin > 0)
                                                    {
                                                        n = random.Next(0, 100);
                                                        aa = 4099;
                                                        if (l == 1 && n < 3) aa = 5001;
                                                        else if (q == 1 && n < 18) aa = 5000;
                                                    }
                                                }
                                                else if (j == 13 && c == 0)//parchment
                                                {
                                                    // Item 4097, which the messages call a map of the
                                                    // area, drops from the slot-0 enemy only where
                                                    // zone.map is 0, outside zone 107. The roll is 1 in
                                                    // 60 in zone 16 and 1 in 90 elsewhere.
                                                    if (zone.map == 0 && zone.id != 107)
                                                    {
                                                        if (zone.id == 16)
                                                        {
                                                            if (random.Next(0, 60) == 50)
                                                            {
                                                                aa = 4097;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (random.Next(0, 90) == 50)
                                                            {
                                                                aa = 4097;
                                                            }
                                                        }
                                                    }
                                                }
                                                else if (j >= 15 && (j - 15) < zoneinfo[zone.id].zone_drops && zoneinfo[zone.id].zone_drop[j - 15] > 0 && c == 0 && random.Next(0, 1000) < zoneinfo[zone.id].zone_drop_chance[j - 15])
                                                {
                                                    // Zone-list entries from slot 15 on drop from the
                                                    // slot-0 enemy with zone_drop_chance per thousand,
                                                    // so 25 means 2.5%.
                                                    aa = zoneinfo[zone.id].zone_drop[j - 15];
                                                }


                                                // A found item sets loot_dropped and queues two
                                                // lines that wait for a click: a teaser chosen by
                                                // rarity, then the item's name with action 19 and
                                                // its tile as icon. The item is added to the
                                                // inventory at once. If add_inv fails, an
                                                // action-1000 notice follows.
                                                if (aa > 0)
                                                {
                                                    if (arena_fight < 1 || zone.id == 107)
                                                    {
                                                        loot_dropped = 1;
                                                        if (aa == 4097) st = "A worn piece of parchment catches your eye..";
                                                        else if (item[aa].rarity == 6) st = "Something extremely rare lies on the ground..";
                                                        else if (item[aa].rarity == 2) st = "Something magical draws your attention..";
                                                        else if (item[aa].rarity == 1) st = "Something valuable catches your eye..";
                                                        else st = "You notice an item left behind..";

                                                        clear_results();
                                                        g++;
                                                        ins_fight_msg(fight_cur_msg + g);
                                                        add_fight_msg(-1, -1, -1, -1, 7, st);
                                                        fight_msg[fight_last_msg].wait = 1;

                                                        if (aa == 4097) st = "You've found a map of the area!";
                                                        else st = "You found: " + item[aa].name + "!";

                                                        clear_results();
                                                        g++;
                                                        ins_fight_msg(fight_cur_msg + g);
                                                        add_fight_msg(-1, 19, -1, -1, 7, st);
                                                        fight_msg[fight_last_msg].wait = 1;
                                                        fight_msg[fight_last_msg].msg_res.msg_icon = item[aa].tile;

                                                        if (add_inv(aa, 1) < 0)
                                                        {
                                                            st = "But your inventory is full..";//no pack space!
                                                            clear_results();
                                                            g++;
                                                            ins_fight_msg(fight_cur_msg + g);
                                                            add_fight_msg(-1, 1000, -1, -1, 7, st);
                                                            fight_msg[fight_last_msg].wait = 1;
                                                        }

                                                    }
                                                }
                                            }
                                        }
                                    }
                                    q = 0;

                                    u = 0;
                                    // Each member levels up repeatedly while experience exceeds
                                    // the stat_base[8] threshold. At level_cap, experience is held
                                    // one below the threshold instead. Level-up lines go right
                                    // after the last queued message, and u records the highest new
                                    // level reached.
                                    for (j = 0; j < 4; j++)
                                    {
                                        do
                                        {
                                            if (pc[j].stat_cur[8] >= pc[j].stat_base[8])
                                            {
                                                if (pc[j].stat_base[7] >= level_cap) { pc[j].stat_cur[8] = pc[j].stat_base[8] - 1; break; }

                                                if (pc[j].stat_base[7] + 1 > u) u = pc[j].stat_base[7] + 1;

                                                q++;
                                                st = pc[j].name + " has gained a level and is now level " + (pc[j].stat_base[7] + 1) + "!";
                                                clear_results();
                                                ins_fight_msg(fight_last_msg + 1);
                                                add_fight_msg(-1, 20, -1, -1, 7, st);
                                                fight_msg[fight_last_msg].wait = -1;
                                                levelup(j, pc[j].stat_base[7] + 1);
                                                fight_msg[fight_last_msg].wait = 1;
                                            }
                                        }
                                        while (pc[j].stat_cur[8] > pc[j].stat_base[8]);
                                    }

                                    // The highest new level is sent through
                                    // Events.Instance.SendEvent in bands of ten, so level 34 sends
                                    // 'Level Up 31-40'. Above 110 the band text stays '110'.
                                    if (u > 0)
                                    {
                                        st = "110";
                                        if (u <= 10) { st = "1-10"; }
                                        else if (u <= 20) { st = "11-20"; }
                                        else if (u <= 30) { st = "21-30"; }
                                        else if (u <= 40) { st = "31-40"; }
                                        else if (u <= 50) { st = "41-50"; }
                                        else if (u <= 60) { st = "51-60"; }
                                        else if (u <= 70) { st = "61-70"; }
                                        else if (u <= 80) { st = "71-80"; }
                                        else if (u <= 90) { st = "81-90"; }
                                        else if (u <= 100) { st = "91-100"; }
                                        else if (u <= 110) { st = "101-110"; }

                                        Com.Valnolor.Events.Events.Instance.SendEvent("Level Up " + st, "");
                                    }

                                    // The last queued reward message becomes special 8, so showing
                                    // it ends the fight as a victory (fight_end 18).
                                    fight_msg[fight_last_msg].special = 8;
                                }
                            }

                            // Extra strikes start from p, the melee_hits result rounded to
                            // nearest, plus one on a 50% roll for class 2 against a living enemy.
                            // Follow-up strikes (special 11) spawn none of their own.
                            if (fight_msg[i].action == 10 && fight_msg[i].special != 11)
                            {
                                p = (int)((float)0.5f + (float)melee_hits(fight_msg[i].who, fight_msg[i].target));
                                if (fight_msg[i].who >= 8 && pc[fight_msg[i].who - 8].cls == 2 && fight_msg[i].target < 8 && random.Next(0, 100) < 50 && enemy[fight_msg[i].target].stat_cur[9] > 0) ++p;
                                q = 1; y = 0;

                                // q is how many hits are folded into one follow-up message: 1
                                // below 24, then 2, 3 and 4 from 24, 36 and 48, and p / 12 from
                                // 60. The last hit always closes a message, so p 25 with q 2 gives
                                // twelve messages of grouped 2 and one of grouped 1.
                                if (p >= 24) q = 2;
                                if (p >= 36) q = 3;
                                if (p >= 48) q = 4;
                                if (p >= 60) q = p / 12;

                                y = 1;
                                for (t = 0; t < p; t++)
                                {
                                    h = 0; k = fight_msg[i].target;
                                    st = who_name + " quickly strikes again!";
                                    if (y >= q || (t == (p - 1)))
                                    {
                                        clear_results();

                                        g++;
                                        // Melee follow-ups return to 64 px left of the target,
                                        // while class 6 reuses the original message's move.
                                        if (fight_msg[i].who >= 8)
                                        {
                                            if (pc[fight_msg[i].who - 8].cls == 6)
                                            {
                                                fight_res.move_x = fight_msg[i].msg_res.move_x; fight_res.move_y = fight_msg[i].msg_res.move_y;
                                            }
                                            else
                                            {
                                                fight_res.move_x = enemy[fight_msg[i].target].anchor_x - 64; fight_res.move_y = enemy[fight_msg[i].target].anchor_y + (enemy[fight_msg[i].target].mob.height - 32);
                                            }
                                        }
                                        fight_res.move_dur = 500;
                                        fight_res.sound = 14;
                                        ins_fight_msg(fight_cur_msg + g);
                                        add_fight_msg(fight_msg[i].who, fight_msg[i].action, fight_msg[i].choice, k, 11, st);
                                        fight_msg[fight_last_msg].grouped = y;
                                        // Follow-ups pass after one frame. Their damage line is
                                        // multiplied by grouped.
                                        fight_msg[fight_last_msg].wait = -1;
                                        y = 0;
                                    }
                                    y++;
                                }
                                // A member whose blow dealt damage (bb above 0) may follow it with
                                // the class attack_proc on a 20% roll. A separate 20% roll can add
                                // the weapon's effect from equipment slot 0 when its effect_type
                                // is -3. Effect target 1 aims at the struck enemy, 2 at 12, 3 at
                                // 13, and anything else at the attacker.
                                if (bb > 0 && fight_msg[i].who >= 8 && fight_msg[i].who < 12)
                                {
                                    k = fight_msg[i].who - 8;
                                    if (cls[pc[k].cls].attack_proc > 0 && random.Next(0, 100) + 1 <= 20)
                                    {
                                        if (effect[cls[pc[k].cls].attack_proc].target == 1)
                                            t = fight_msg[i].target;
                                        else if (effect[cls[pc[k].cls].attack_proc].target == 2)
                                            t = 12;
                                        else if (effect[cls[pc[k].cls].attack_proc].target == 3)
                                            t = 13;
                                        else
                                            t = fight_msg[i].who;

                                        st = "The attack is followed by " + effect[cls[pc[k].cls].attack_proc].name + "!";
                                        clear_results();

                                        g++;
                                        ins_fight_msg(fight_cur_msg + g);

                                        add_fight_msg(fight_msg[i].who, 25, cls[pc[k].cls].attack_proc, t, 12, st);
                                    }

                                    if (item[pc[k].equip[0]].effect > 0 && item[pc[k].equip[0]].effect_type == -3 && random.Next(0, 100) + 1 <= 20)
                                    {
                                        m = item[pc[k].equip[0]].effect;
                                        if (effect[m].target == 1) t = fight_msg[i].target;
                                        else if (effect[m].target == 2)
                                            t = 12;
                                        else if (effect[m].target == 3)
                                            t = 13;
                                        else
                                            t = fight_msg[i].who;

                                        st = who_name + " triggers " + effect[m].name + "!";
                                        clear_results();

                                        g++;
                                        ins_fight_msg(fight_cur_msg + g);

                                        add_fight_msg(fight_msg[i].who, 26, m, t, 13, st);
                                    }
                                }


                                // Monster procs follow the same pattern, but target 2 maps to 13,
                                // and every other value except 1 aims at the monster itself.
                                if (bb > 0 && fight_msg[i].who < 8 && fight_msg[i].who >= 0 && enemy[fight_msg[i].who].mob.proc > 0)//monster
                                {
                                    // A monster proc fires 30% of the time, or 40
                                    // percent in boss fights.
                                    q = 30; if (fight_boss > 0) q = 40;
                                    if (random.Next(0, 100) + 1 <= q)
                                    {
                                        m = enemy[fight_msg[i].who].mob.proc;
                                        if (effect[m].target == 1) t = fight_msg[i].target;
                                        else if (effect[m].target == 2) t = 13;
                                        else t = fight_msg[i].who;

                                        st = "The attack is followed by " + effect[m].name + "!";
                                        clear_results();

                                        g++;
                                        ins_fight_msg(fight_cur_msg + g);

                                        add_fight_msg(fight_msg[i].who, 26, m, t, 13, st);
                                    }
                                }
                            }
                        }
                    }

                    // Stats, UI and fight buttons are refreshed on every mode-15 frame, whether or
                    // not a message was shown.
                    update_stats();
                    set_ui(1, -1);
                    fight_buttons();
                }
            }
            else if (fight_mode == 20)
            {
                // Mode 20 closes the fight. fight_ended stamps the first frame, and 10 frames
                // later (or after a clock wrap) the outcome is applied once, guarded by hold_mode
                // being 0.
                safe_steps = 4;
                fight_sel = -1;

                fight_show_actions = 0;
                if (fight_ended < 1)
                    fight_ended = fight_dur;

                if ((fight_dur - fight_ended) > 10 || fight_dur < fight_ended)
                {
                    if (hold_mode == 0)
                    {
                        // The return position is stored in tile units: pixel location divided by
                        // 32.
                        hold_zone = zone.id; hold_zone_x = pc[0].loc.x / 32; hold_zone_y = pc[0].loc.y / 32;
                        if (fight_end == 19)
                        {
                            // A defeat in the arena or in zone 34 (but not zone 107) leaves
                            // everyone at 1 hit point and 0 mana, with no gold lost.
                            if ((arena_fight > 0 || zone.id == 34) && zone.id != 107)
                            {
                                hold_mode = 1; hold = 20; mode_fade = FADE_OUT; rest(1);
                                pc[0].stat_cur[9] = pc[1].stat_cur[9] = pc[2].stat_cur[9] = pc[3].stat_cur[9] = 1;
                                pc[0].stat_cur[10] = pc[1].stat_cur[10] = pc[2].stat_cur[10] = pc[3].stat_cur[10] = 0;
                                start_music(return_music);
                            }
                            else
                            {
                                // Any other defeat calls zone_death and leaves only the leader
                                // alive, at 1 hit point. It halves the gold (rounding down, so 7
                                // becomes 3), disables autosave and sets the wake-up dialogue.
                                zone_death(); rest(1);
                                pc[0].stat_cur[9] = 1; pc[3].stat_cur[10] = 0; pc[1].stat_cur[9] = pc[2].stat_cur[9] = pc[3].stat_cur[9] = 0;
                                party.gold /= 2;
                                hold_mode = 1; hold = 20; mode_fade = FADE_OUT; ok_autosave = 0;
                                zone_in_dialogue = "You awaken in " + zoneinfo[hold_zone].name + ", barely alive with much of your gold missing...|You may continue your adventure in this state with half your gold missing or you may choose to reload your last saved game from the Main Menu (press the Back button on your phone to reach the Main Menu).";
                            }
                        }
                        else
                        {
                            // Victory or escape clears sleep buffs on the party before fading out.
                            for (g = 0; g < 4; g++) { for (k = 0; k < 8; k++) { if (effect[pc[g].buff[k].effect].sleep > 0 && pc[g].buff[k].dur > 0) { pc[g].buff[k].dur = 0; } } }
                            start_music(return_music);
                            hold_mode = 1; hold = 20; mode_fade = FADE_OUT;
                            // A victory (fight_end 18) records the boss's mob id in
                            // trigger.mob_killed, or 9900 for arena fights. The arena value wins
                            // when both apply.
                            if (fight_end == 18)
                            {
                                if (fight_boss >= 0) { trigger.mob_killed = enemy[fight_boss].mob_id; }
                                if (arena_fight > 0) { trigger.mob_killed = 9900; }
                            }
                        }
                    }
                }
                set_ui(1, -1);
            }//fight mode 20

            s = 4;
            t = 24;

            // Sprites move between s and t px per frame, which is 4-24, or 8 to 40 in
            // fast battle.
            if (fast_battle > 0) { s = 8; t = 40; }
            // Each active enemy counts down its death timer and flash, then steps its button and
            // position toward dest.
            for (i = 0; i < 8; i++)
            {
                if (enemy[i].active == 1)
                {
                    if (enemy[i].killed > 0)
                    {
                        enemy[i].killed--;
                    }

                    if (enemy[i].btn > 0)
                    {
                        if (enemy[i].flash > 0) enemy[i].flash--;

                        x = 0; y = 0;
                        // Direction comes from the button rectangle, but the step is added to the
                        // stored position and copied back to the rectangle, so the two stay equal.
                        if (button[enemy[i].btn].rect.X < enemy[i].dest_x) x = 1; else if (button[enemy[i].btn].rect.X > enemy[i].dest_x) x = -1;
                        if (button[enemy[i].btn].rect.Y < enemy[i].dest_y) y = 1; else if (button[enemy[i].btn].rect.Y > enemy[i].dest_y) y = -1;

                        if (x != 0)
                        {
                            // Beyond s px away, the step is t * distance / 128, clamped to s-t.
                            // Otherwise it is 1 px. With s 4 and t 24, a distance of 64 steps 12,
                            // 300 steps 24 and 10 steps 4. Apart from shake jitter, a step never
                            // passes the destination.
                            q = Math.Abs(button[enemy[i].btn].rect.X - enemy[i].dest_x);
                            if (q > (s))
                            {
                                q = (int)(t * (q / 128f));

                                if (q > t) q = t;
                                if (q < s) q = s;
                            }
                            else q = 1;

                            x *= q;
                        }
                        if (y != 0)
                        {
                            q = Math.Abs(button[enemy[i].btn].rect.Y - enemy[i].dest_y);
                            if (q > (s))
                            {
                                q = (int)(t * (q / 128f));
                                if (q > t) q = t;
                                if (q < s) q = s;
                            }
                            else q = 1;

                            y *= q;
                        }

                        // Shake adds -3 to +3 px of jitter on each axis per frame.
                        if (enemy[i].shake > 0)
                        {
                            enemy[i].shake--;
                            x += -3 + random.Next(0, 7);
                            y += -3 + random.Next(0, 7);
                        }
                        button[enemy[i].btn].rect.X = enemy[i].x = enemy[i].x + x;
                        button[enemy[i].btn].rect.Y = enemy[i].y = enemy[i].y + y;
                    }
                }
            }

            // Party sprites move the same way, except that vertical steps divide by 200 and so
            // close vertical gaps more slowly. A 64 px vertical gap steps 7 at normal speed.
            for (i = 0; i < 4; i++)
            {
                if (fpc[i].flash > 0) fpc[i].flash--;

                x = 0; y = 0;
                if (button[fpc[i].btn].rect.X < fpc[i].dest_x) x = 1; else if (button[fpc[i].btn].rect.X > fpc[i].dest_x) x = -1;
                if (button[fpc[i].btn].rect.Y < fpc[i].dest_y) y = 1; else if (button[fpc[i].btn].rect.Y > fpc[i].dest_y) y = -1;

                if (x != 0)
                {
                    q = Math.Abs(button[fpc[i].btn].rect.X - fpc[i].dest_x);
                    if (q > (s))
                    {
                        q = (int)(t * (q / 128f));

                        if (q > t) q = t;
                        if (q < s) q = s;

                    }
                    else q = 1;

                    x *= q;
                }

                if (y != 0)
                {
                    q = Math.Abs(button[fpc[i].btn].rect.Y - fpc[i].dest_y);
                    if (q > (s))
                    {
                        q = (int)(t * (q / 200f));

                        if (q > t) q = t;
                        if (q < s) q = s;
                    }
                    else q = 1;

                    y *= q;
                }

                if (fpc[i].shake > 0)
                {
                    fpc[i].shake--;
                    x += -3 + random.Next(0, 7);
                    y += -3 + random.Next(0, 7);
                }
                button[fpc[i].btn].rect.X = fpc[i].x = fpc[i].x + x;
                button[fpc[i].btn].rect.Y = fpc[i].y = fpc[i].y + y;
            }


        }




    }
}
