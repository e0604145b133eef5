/*
 * Runs the per-frame logic of two casino games picked by casino_game: a three-reel slot machine
 * (0) and blackjack (1). casino() is the frame step. For slots it spins and stops the reels, calls
 * check_win_slot once all three have stopped, then pays gold and items out a little at a time. For
 * blackjack it draws dealer cards, decides the hand with blackjack_count, and pays out or keeps
 * the bet. Both games use casino_winning as a stage counter that check_win_slot and the blackjack
 * outcome set to 1, and casino() acts on stages 45, 60 and 90. blackjack_reset readies the table
 * and chip buttons, and blackjack_new deals the opening four cards and sets card_round to 1, which
 * the blackjack step needs before it acts.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Android.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Provider;
using Microsoft.Xna.Framework.Media;

namespace db1
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Frame step for whichever casino game is active. It recomputes casino_hold from scratch
        /// each call, so any hold only lasts for the frame that sets it. Actions keyed on
        /// casino_winning fire only on the exact frame it equals 45, 60 or 90.
        /// </summary>
        public void casino()
        {
            // Starts at zero and is raised below while reels spin, a payout runs, or blackjack
            // text is still showing.
            casino_hold = 0;
            casino_end_gold = party.gold;

            // Recolours the lights on every fifth frame only, so they flicker more slowly than the
            // frame rate.
            if ((mode_frame % 5) == 0) casino_lights();

            if (casino_game == 0) // slot machine
            {
                // Reels are handled in order 0, 1, 2, and the stop count in spinning is read while
                // looping, so a reel that stops earlier in this loop can let a later reel start
                // slowing in the same frame.
                for (int i = 0; i < 3; i++)
                {
                    if (casino_slot_speed[i] > 0) casino_hold = 1;

                    // A reel is only checked for landing once its speed has dropped to 4 or less.
                    if (casino_slot_speed[i] <= 4 && casino_slot_speed[i] > 0)
                    {
                        // Sets a floor of 2 on the speed so a slowing reel keeps creeping until it
                        // lands. A step of 2 to 4 cannot jump over the 5-wide landing window
                        // checked next.
                        if (casino_slot_speed[i] < 2) casino_slot_speed[i] = 2;
                        int pos;
                        pos = (int)casino_slot_spin[i];
                        // Reel tiles are 64 units apart, so this catches a reel that is 0 to 4
                        // units past a tile boundary. For example, a spin of 515 gives 515 % 64 =
                        // 3, so the reel stops.
                        if (Math.Abs(pos % 64) <= 4)
                        {
                            casino_slot_speed[i] = 0;
                            // Snaps the reel back onto the boundary. In the 515 example it moves
                            // back by 3 to 512.
                            casino_slot_spin[i] -= pos % 64;
                            play_sound(19);
                            spinning++;

                            // Records which symbol landed. For pos 515 the index is 515 / 64 = 8,
                            // wrapped by slot_tiles, and then looked up in slot_tile.
                            done_tile[i] = slot_tile[(pos / 64) % slot_tiles];

                            // The win check runs once, on the frame the third reel stops.
                            if (spinning == 3) check_win_slot();
                        }
                    }

                    if (casino_slot_speed[i] > 0)
                    {
                        casino_slot_spin[i] += casino_slot_speed[i];
                        // Reel i only loses speed once at least i reels have stopped. Reel 0 slows
                        // at once, reel 1 after the first stop and reel 2 after the second, so the
                        // reels stop left to right.
                        if (spinning >= i) casino_slot_speed[i] -= spin_slow;
                    }
                }

                // First payout stage: shows the win text in a 13 by 5 window. It sits at column 12
                // - 6 = 6 and row 7 - 2 + 4 = 9.
                if (casino_winning == 45)
                {
                    int px;
                    int py;
                    px = 13;
                    py = 5;
                    if ((w_win = add_window(0, 0, 0, 0, null, 12 - (px / 2), 7 - (py / 2) + 4, px, py, casino_win_text, null, 0, 0.65f)) > 0)
                    {
                        window[w_win].focus = 1;
                        // Sets the revealed character count to the full text length, so the
                        // message appears whole.
                        window[w_win].chars = window[w_win].info[window[w_win].cur_info].Length;

                        // Turns off every active button owned by the new window. The OK button is
                        // added later, once the payout has finished.
                        for (int i = 0; i < buttons; i++)
                        {
                            if (button[i].win_parent == w_win && button[i].active == 1)
                            {
                                button[i].active = 0;
                            }
                        }
                    }

                    casino_win_end = 0;
                    // Returns so this frame does nothing else in the slot game.
                    return;
                }

                // Payout stages after 45. Gold is paid first in chunks, then any item one unit at
                // a time, and finally an OK button is added.
                if (casino_winning > 45)
                {
                    int speed;
                    // Sets how many frames pass between gold chunks. Below 15 gold remaining it
                    // pays every 4th frame, below 40 every 3rd, and otherwise every 2nd, so large
                    // wins drain faster.
                    if (casino_win_gold < 15)
                    {
                        speed = 4;
                    }
                    else if (casino_win_gold < 40)
                    {
                        speed = 3;
                    }
                    else speed = 2;

                    int give_amount;
                    int disp_tile;
                    int disp_loop;
                    int new_disp;

                    give_amount = 0;
                    disp_tile = 0;
                    if (casino_win_gold > 0 && (mode_frame % speed) == 0)
                    {
                        // Each chunk is a fifth of what is left, kept between 1 and 30. For
                        // example, 100 left gives 20, 500 gives 30, and 3 gives 1, so the total
                        // always reaches exactly zero.
                        give_amount = casino_win_gold / 5;
                        if (give_amount > 30) give_amount = 30;
                        if (give_amount < 1) give_amount = 1;

                        casino_win_gold -= give_amount;
                        party.gold += give_amount;
                        // Gold chunks use this tile for the flying sprite. The item branch uses
                        // the item's own tile.
                        disp_tile = 1664;

                        play_sound(6);
                    }
                    else if (casino_win_item > 0 && casino_win_num > 0 && casino_win_gold < 1 && (mode_frame % 5) == 0)
                    {
                        casino_win_num--;
                        give_amount = 1;

                        disp_tile = item[casino_win_item].tile;
                        add_inv(casino_win_item, give_amount);

                        play_sound(12);
                    }
                    else if (casino_win_end == 0 && casino_win_gold < 1 && casino_win_num < 1)
                    {
                        int i;
                        i = add_button(1, 0, 0, null, window[w_win].w - 120 - 8, window[w_win].h - 58 - 8, Color.Green, 33, 0, 1, 1.0f, "OK", null, w_win, 0);
                        casino_hold = casino_win = casino_winning = 0;
                    }

                    if (give_amount > 0)
                    {

                        // At most 2 sprites are spawned per chunk, however large the chunk is.
                        if (give_amount > 2) give_amount = 2;
                        for (disp_loop = 0; disp_loop < give_amount; disp_loop++)
                        {
                            int xx;
                            int yy;

                            xx = VIEW_W / 2;
                            yy = VIEW_H - 48 - 32;
                            if ((new_disp = add_disp(xx, yy, disp_tile, 1, 0)) > 0)
                            {
                                // random.Next(0, 41) returns 0 to 40, so the tilt falls between
                                // -20 and +20.
                                disp[new_disp].loc.rot = -20 + random.Next(0, 41);

                                disp[new_disp].loc.lock_rot = 1;
                                disp[new_disp].loc.show_rot = 0;
                                disp[new_disp].loc.dur = 90;
                                disp[new_disp].loc.alpha = 200;
                                disp[new_disp].loc.alpha_hold = 70;
                                disp[new_disp].dest.alpha = 0;
                                disp[new_disp].dest.scale = disp[new_disp].loc.scale = 2;


                                disp[new_disp].loc.speed = random.Next(15, 20);
                                disp[new_disp].loc.gravity_pull = 0.5f;
                                // Only item sprites get a ground line just above the bottom of the
                                // view. Gold sprites have none.
                                if (disp_tile != 1664)
                                {
                                    disp[new_disp].loc.gravity_base = VIEW_H - 50;
                                }
                            }
                        }
                    }


                }
            }

            else if (casino_game == 1) // black jack
            {
                int pval;
                int cval;
                int cards;
                int pcards;
                int k;

                // Totals are worked out fresh every frame: hand 0 is the player and hand 1 is the
                // dealer.
                pval = blackjack_count(0);
                cval = blackjack_count(1);
                cards = 0;
                pcards = 0;

                // if result bouncing text is currently being displayed don't allow further commands (and prevent multiple wins)
                // otherwise bounce text will be weird

                casino_hold = 0;

                // clear old text that's no longer active
                for (int i = 0; i < card_hands; i++)
                {
                    // Text attached to a card slot is dropped once that slot has waited more than
                    // 60 frames.
                    for (int j = 0; j < card_hand[i].slots; j++)
                    {
                        if (card_hand[i].slot[j].waiting > 60)
                        {
                            card_hand[i].slot[j].wait_disp = 0;
                        }
                    }
                }

                // Tracking and dealer play only happen while no outcome has been decided for this
                // hand.
                if (casino_win == 0)
                {
                    for (int i = 0; i < card_hands; i++)
                    {
                        for (int j = 0; j < card_hand[i].slots; j++)
                        {
                            // Counts occupied slots; a negative card value marks an empty slot.
                            // The counts are used to spot two-card 21s and to decide when the
                            // player may surrender or double down.
                            if (i == 0 && card_hand[i].slot[j].card >= 0) pcards++;
                            if (i == 1 && card_hand[i].slot[j].card >= 0) cards++;

                            k = card_hand[i].slot[j].wait_disp;

                            // While any slot still has live text, the game holds for this frame.
                            // Each slot stops holding once its sprite goes inactive or its wait
                            // passes 60.
                            if (k > 0)
                            {
                                casino_hold = 30;

                                card_hand[i].slot[j].waiting++;
                                if (disp[k].active < 1 || card_hand[i].slot[j].waiting > 60) card_hand[i].slot[j].wait_disp = 0;

                            }
                        }
                    }

                    // The dealer draws only when nothing is holding, a round is running, the
                    // player has stood, the dealer is under 17 and the player has not gone over
                    // 21.
                    if (casino_hold == 0 && card_round > 0 && bj_standing == 1 && cval < 17 && pval <= 21)
                    {
                        deal_card(1, 0);
                        cards++;
                        // The dealer total is updated at once so the outcome check below sees the
                        // new card. The nonzero hold makes that check skip this frame.
                        cval = blackjack_count(1);
                        casino_hold = 45; // little pause before card is actualy dealt (so it looks like the dealer is thinking about next command)
                    }
                }

                if (casino_hold == 0 && card_round > 0)
                {
                    // The outcome check also runs when casino_win is 7.
                    if (casino_win == 0 || casino_win == 7)
                    {
                        // Outcome codes are tested in this order and the first match wins. 10 is a
                        // push, 1 a dealer two-card 21, 4 a player two-card 21, 3 a player over
                        // 21, 6 a dealer over 21, 8 a dealer higher after the stand, 9 a player
                        // higher with the dealer on 17 or more, and 7 a fold. Because of the
                        // order, a player on 22 against a dealer on 23 gets code 3.
                        if (cval == 21 && pval == 21 && cards == 2 && pcards == 2)
                        {
                            blackjack_end = 10;
                        }
                        else if (cval == 21 && cards == 2)
                        {
                            blackjack_end = 1;
                        }
                        else if (pval == 21 && pcards == 2)
                        {
                            blackjack_end = 4;
                        }
                        else if (pval > 21)
                        {
                            blackjack_end = 3;
                        }
                        else if (cval > 21)
                        {
                            blackjack_end = 6;
                        }
                        else if (cval == pval && bj_standing == 1 && cval >= 17)
                        {
                            blackjack_end = 10;
                        }
                        else if (cval > pval && bj_standing == 1)
                        {
                            blackjack_end = 8;
                        }
                        else if (cval < pval && cval >= 17 && bj_standing == 1)
                        {
                            blackjack_end = 9;
                        }
                        else if (card_fold == 1)
                        {
                            blackjack_end = 7;
                        }

                        // let player change their mind ;)

                        if (blackjack_end == 0)
                        {
                            // The button with id 100 and Stand are offered only while the player
                            // has neither doubled nor stood.
                            if (bj_doubled == 0 && bj_standing != 1)
                            {
                                button[find_button(100, 0)].disabled = 0;
                                button[find_button(BTN_CASINO_STAND, 0)].disabled = 0;
                            }

                            // Surrender and double down are offered only on the opening two-card
                            // hand. Double down also needs enough gold to match casino_bid.
                            if (pcards == 2)
                            {
                                button[find_button(BTN_CASINO_SURRENDER, 0)].disabled = 0;
                                if (party.gold >= casino_bid)
                                {
                                    button[find_button(BTN_CASINO_DOUBLE_DOWN, 0)].disabled = 0;
                                }
                            }
                        }
                        else
                        {
                            // Codes 4, 5, 6 and 9 count as player wins, code 10 as a push, and
                            // every other code as a dealer win. This grouping is reused for
                            // colours, item draws, payouts and sounds.
                            casino_win = blackjack_end;

                            Color col;
                            col = Color.LightCoral;
                            // The player's total is shown blue on a push, green when the player
                            // wins and coral otherwise. The dealer's total below uses the opposite
                            // colours.
                            if (casino_win == 10) col = Color.LightBlue;
                            else if (casino_win == 4 || casino_win == 5 || casino_win == 6 || casino_win == 9) col = Color.LimeGreen;
                            bounce_text("" + pval, 0, col, 0);

                            col = Color.LightCoral;
                            if (casino_win == 10) col = Color.LightBlue;
                            else if (casino_win != 4 && casino_win != 5 && casino_win != 6 && casino_win != 9) col = Color.LimeGreen;
                            bounce_text("" + cval, 1, col, 0);

                            card_hand[1].slot[0].hidden = 0; // display deal dealers down card!

                            // Spawns a sprite 60 pixels left of the dealer's first card. It moves
                            // 300 pixels further left and fades out over 20 frames.
                            k = add_disp(card_hand[1].slot[0].x + card_hand[1].x - 60, card_hand[1].slot[0].y + card_hand[1].y, 5096, 1, 0);
                            if (k >= 0)
                            {
                                disp[k].loc.dur = 20;
                                disp[k].loc.speed = 10;
                                disp[k].dest.fx -= 300;
                                disp[k].dest.alpha = 0;
                            }

                            // Starts the result stages. Setting card_round to -1 stops this
                            // outcome block from running again for this hand.
                            casino_winning = 1;
                            card_round = -1;

                            if (casino_win == 4 || casino_win == 5 || casino_win == 6 || casino_win == 9) // non dealer win
                            {
                                int luck;
                                if (casino_bid < 250)
                                {
                                    luck = random.Next(12, 23);
                                }
                                if (casino_bid < 250)
                                {
                                    luck = random.Next(27, 43);
                                }
                                if (casino_bid_level == 2)
                                {
                                    luck = random.Next(47, 63);
                                }

                                // Sets the chance of a bonus item from the bet size. 1,000,000 or
                                // more gives 100, 100,000 gives 60, 10,000 gives 40, 1,000 gives
                                // 20, 250 gives 15, and anything less gives 10. random.Next(0,
                                // 100) <= chance accepts the values 0 through chance, for example
                                // 11 of the 100 values when chance is 10.
                                int chance;
                                chance = 10;
                                if (casino_bid >= 1000000)
                                {
                                    chance = 100;
                                }
                                else if (casino_bid >= 100000)
                                {
                                    chance = 60;
                                }
                                else if (casino_bid >= 10000)
                                {
                                    chance = 40;
                                }
                                else if (casino_bid >= 1000)
                                {
                                    chance = 20;
                                }
                                else if (casino_bid >= 250)
                                {
                                    chance = 15;
                                }

                                if (random.Next(0, 100) <= chance)
                                {
                                    int rare;
                                    rare = random.Next(0, 100);
                                    // choose_item is given the luck value read from
                                    // pc[0].stat_cur[7] here.
                                    luck = pc[0].stat_cur[7]; // chance to win item based on luck (win) + bid amount)

                                    int item_ranking;
                                    item_ranking = 0;
                                    // Sets the item ranking from one roll of 0 to 99. For code 4,
                                    // a roll of 0 or 1 gives 5, a roll of 2 gives 2, and 3 to 20
                                    // gives 1. For code 5, 0 gives 5, 1 gives 2, and 2 to 15 gives
                                    // 1. For every other win, 0 to 10 gives 1. Any other roll
                                    // leaves the ranking at 0.
                                    if (casino_win == 4)
                                    {
                                        if (rare <= 1) item_ranking = 5;
                                        else if (rare <= 2) item_ranking = 2;
                                        else if (rare <= 20) item_ranking = 1;
                                    }
                                    else if (casino_win == 5)
                                    {
                                        if (rare <= 0) item_ranking = 5;
                                        else if (rare <= 1) item_ranking = 2;
                                        else if (rare <= 15) item_ranking = 1;
                                    }
                                    else
                                    {
                                        if (rare <= 10) item_ranking = 1;
                                    }

                                    if (item_ranking == 1 && random.Next(0, 100) <= 5) item_ranking = 4; // 5 in 100 chance of loot being rarer upgraded

                                    casino_win_item = choose_item(luck, item_ranking, ITEM_ANY);
                                    // The item goes into the inventory at once. casino_win_item
                                    // keeps it so stage 60 can announce it.
                                    add_inv(casino_win_item, 1);
                                }
                            }


                            if (casino_win == 10) // both 21 or pot (hit 21 after buying one more card... (dare you bust))
                            {
                                // push (nobody loses)
                                casino_bid_result = casino_bid;
                                // On a push the bet and any double-down stake are both returned.
                                // For example, a 100 bet doubled by 100 returns 200.
                                if (bj_doubled > 0) casino_bid_result += bj_doubled;

                                party.gold += casino_bid_result; // return bid back to player
                            }
                            else if (casino_win == 4 || casino_win == 5 || casino_win == 6 || casino_win == 9) // non dealer win
                            {
                                // A code 4 win returns the bet plus 1.5 times the bet, truncated:
                                // a bet of 100 returns 250 and a bet of 15 returns 37. Other wins
                                // return twice the bet, so 100 returns 200.
                                if (casino_win == 4) casino_bid_result = casino_bid + (int)(casino_bid * 1.5f);
                                else casino_bid_result = casino_bid + casino_bid;

                                // A double-down stake is returned twice over on a win.
                                if (bj_doubled > 0) casino_bid_result += bj_doubled + bj_doubled;

                                party.gold += casino_bid_result; // return bid including win back to the player
                            }

                            casino_bid_result = 0; // lost so no change (loss amount is calculated later) on below
                        }
                    }
                }

                // Stage 45 shows the headline result sprite and a second sprite for the outcome
                // code. It also recomputes casino_bid_result so stage 60 knows which way to send
                // the chips.
                if (casino_winning == 45)
                {
                    k = 0;

                    if (casino_win == 10)
                    {
                        k = add_disp(VIEW_W / 2, VIEW_H / 2, 5126, 1, 0);
                        // A push sets a positive result equal to the stake. The chips therefore
                        // leave the same way as on a win, but with no extra chip.
                        casino_bid_result = casino_bid;
                        if (bj_doubled > 0) casino_bid_result += bj_doubled;
                    }
                    else if (casino_win == 4 || casino_win == 5 || casino_win == 6 || casino_win == 9)
                    {
                        if (casino_win == 4)
                            play_sound(27);
                        else if (casino_win == 5)
                            play_sound(26);
                        else
                            play_sound(25);

                        k = add_disp(VIEW_W / 2, VIEW_H / 2, 5110, 1, 0);

                        if (casino_win == 4) casino_bid_result = casino_bid + (int)(casino_bid * 1.5f);
                        else casino_bid_result = casino_bid + casino_bid;

                        if (bj_doubled > 0) casino_bid_result += bj_doubled + bj_doubled;
                    }
                    else
                    {
                        play_sound(31);
                        // A loss makes the result negative by the full stake. For example, a bet
                        // of 100 doubled by 100 gives -200.
                        casino_bid_result = -(casino_bid + bj_doubled);
                        k = add_disp(VIEW_W / 2, VIEW_H / 2, 5111, 1, 0);
                    }

                    if (k > 0)
                    {
                        disp[k].loc.rot = 0;
                        disp[k].loc.lock_rot = 1;
                        disp[k].loc.show_rot = 0;
                        // The headline sprite drops from the middle of the view under gravity
                        // toward VIEW_H / 2 - 50 and fades from almost invisible to full alpha.
                        disp[k].loc.dur = -1;
                        disp[k].loc.speed = 10;
                        disp[k].loc.gravity_pull = 0.65f;
                        disp[k].loc.gravity_base = VIEW_H / 2 - 50;

                        disp[k].loc.alpha = 1;
                        disp[k].dest.alpha = 255;
                        disp[k].dest.scale = 1;

                        disp[k].loc.slow_dist = 0;
                    }

                    k = 0;
                    // Only codes 1 to 6 get a second sprite, placed 50 pixels below the centre. It
                    // grows from scale 0 to 1.
                    if (casino_win == 1) k = add_disp(VIEW_W / 2, VIEW_H / 2 + 50, 5115, 1, 0);
                    else if (casino_win == 2) k = add_disp(VIEW_W / 2, VIEW_H / 2 + 50, 5117, 1, 0);
                    else if (casino_win == 3) k = add_disp(VIEW_W / 2, VIEW_H / 2 + 50, 5114, 1, 0);
                    else if (casino_win == 4) k = add_disp(VIEW_W / 2, VIEW_H / 2 + 50, 5112, 1, 0);
                    else if (casino_win == 5) k = add_disp(VIEW_W / 2, VIEW_H / 2 + 50, 5116, 1, 0);
                    else if (casino_win == 6) k = add_disp(VIEW_W / 2, VIEW_H / 2 + 50, 5113, 1, 0);

                    if (k > 0)
                    {
                        disp[k].loc.scale = 0;
                        disp[k].loc.dur = -1;
                        disp[k].dest.scale = 1;
                    }

                }
                else if (casino_winning == 60)
                {
                    // Stage 60 announces a bonus item, if one was won, in a 17 by 3 window at
                    // column 12 - 8 = 4, row 1.
                    if (casino_win_item > 0)
                    {
                        int textx; int texty; int sizex; int sizey;
                        int c;

                        sizex = 17;
                        sizey = 3;
                        textx = 12 - (sizex / 2);
                        texty = 1;

                        k = 0;

                        if ((c = add_window(0, 0, 0, 0, null, textx, texty, sizex, sizey, "Lucky Win: " + item[casino_win_item].name + "!", null, 0, 0.65f)) > 0)
                        {
                            window[c].focus = 1;
                            window[c].chars = window[c].info[window[c].cur_info].Length;
                            k = c;
                        }

                        // The item icon goes at pixel (4 * 32 + 40, 1 * 32 + 58) = (168, 90). It
                        // is tied to the window index k, which stays 0 if the window could not be
                        // added.
                        c = add_disp((textx * 32) + 32 + 8, (texty * 32) + 32 + 26, item[casino_win_item].tile, 1, 0);
                        if (c >= 0)
                        {
                            disp[c].dest.scale = 2;
                            disp[c].loc.dur = -1;
                            disp[c].win = k;
                        }

                        if (item[casino_win_item].effect > 0)
                        {
                            // Items whose name has the "Scroll: " prefix, or whose effect_type is
                            // -2, also get their effect's tile drawn over the item icon.
                            if (item[casino_win_item].name.Contains("Scroll: ") || item[casino_win_item].effect_type == -2)
                            {
                                c = add_disp((textx * 32) + 32 + 8, (texty * 32) + 32 + 26, effect[item[casino_win_item].effect].tile, 1, 0);
                                if (c >= 0)
                                {
                                    disp[c].dest.scale = 2;
                                    disp[c].loc.dur = -1;
                                    disp[c].win = k;
                                }

                            }
                        }
                        play_sound(12);
                    }

                    // Each bet chip that is still shown is replaced by a flying sprite, and its
                    // tile is then cleared.
                    for (int i = 0; i < casino_bet_chips; i++)
                    {
                        if (casino_bet_chip[i].tile > 0)
                        {
                            int xx;
                            int yy;

                            // A win sends the chips down past the bottom of the view and a loss
                            // sends them up past the top, spread at random over 400 pixels sideways.
                            if (casino_bid_result > 0)
                            {
                                xx = VIEW_W / 2 - 200 + random.Next(0, 400);
                                yy = VIEW_H + 50;
                            }
                            else
                            {
                                xx = VIEW_W / 2 - 200 + random.Next(0, 400);
                                yy = -50;
                            }

                            // The chip waits 5 to 44 frames, then speeds up from its spot on the
                            // table toward the chosen exit point.
                            k = add_disp(casino_bet_chip[i].x, casino_bet_chip[i].y, casino_bet_chip[i].tile, 1, 0);
                            if (k >= 0)
                            {
                                disp[k].loc.dur = -1;
                                disp[k].loc.wait = random.Next(5, 45);
                                disp[k].loc.speed = random.Next(1, 4);
                                disp[k].loc.speed_up = 0.5f;
                                disp[k].dest.speed = random.Next(15, 20);
                                disp[k].dest.fx = xx;
                                disp[k].dest.fy = yy;
                                disp[k].loc.scale = 3;

                                if (casino_bid_result > 0)
                                {
                                    disp[k].loc.sound_reached = 37;
                                }
                                else if (casino_bid_result < 0)
                                {
                                    disp[k].loc.sound_reached = 32;
                                }

                            }

                            // Only a true win, where the return is more than the bet, adds a
                            // second chip that falls in from above the view. A push returns
                            // exactly the bet and gets no extra chip.
                            if (casino_bid_result > casino_bid)
                            {
                                k = add_disp((VIEW_W / 2) - 50 + random.Next(0, 100), -50, casino_bet_chip[i].tile, 1, 0);
                                if (k >= 0)
                                {
                                    disp[k].loc.dur = -1;
                                    disp[k].loc.wait = random.Next(0, 30);
                                    disp[k].loc.speed = 2;
                                    disp[k].loc.speed_up = 0.75f;
                                    disp[k].loc.speed = random.Next(25, 35);
                                    disp[k].dest.fx = xx;
                                    disp[k].dest.fy = yy;
                                    disp[k].loc.scale = 3;

                                    if (casino_bid_result > 0)
                                    {
                                        disp[k].loc.sound_reached = 37;
                                    }
                                    else if (casino_bid_result < 0)
                                    {
                                        disp[k].loc.sound_reached = 32;
                                    }

                                }
                            }

                            casino_bet_chip[i].tile = 0; // remove bet chip sprite
                        }
                    }

                    // All table buttons and every chip button are disabled while the result plays
                    // out.
                    button[find_button(100, 0)].disabled = 1;
                    button[find_button(BTN_CASINO_STAND, 0)].disabled = 1;
                    button[find_button(BTN_CASINO_SURRENDER, 0)].disabled = 1;
                    button[find_button(BTN_CASINO_DOUBLE_DOWN, 0)].disabled = 1;

                    button[find_button(BTN_CASINO_CARDS_START, 0)].disabled = 1;
                    button[find_button(BTN_CASINO_BID, 0)].disabled = 1;
                    button[find_button(BTN_CASINO_EXIT, 0)].disabled = 1;
                    for (int i = 0; i < casino_chips; i++)
                    {
                        button[find_button(BTN_CASINO_BID, casino_chip[i].value)].disabled = 1;
                    }
                }
                else if (casino_winning == 90)
                {
                    // Stage 90 ends the hand and reopens betting. It clears the win state but
                    // leaves card_round at -1.
                    casino_win = 0;
                    casino_hold = 0;
                    casino_winning = 0;

                    // Integer division applies: a bet of 75 returns 37.
                    if (card_fold == 1) party.gold += (casino_bid / 2); // return 1/2 wager to king
                    casino_bid = 0;
                    for (int i = 0; i < casino_chips; i++)
                    {
                        // Only chips the party can now afford are enabled.
                        if (party.gold >= casino_chip[i].value)
                        {
                            button[find_button(BTN_CASINO_BID, casino_chip[i].value)].disabled = 0;
                        }
                        else
                        {
                            button[find_button(BTN_CASINO_BID, casino_chip[i].value)].disabled = 1;
                        }
                    }
                    // The bid button and the card-start button both stay disabled. Exit becomes
                    // available again.
                    button[find_button(BTN_CASINO_BID, 0)].disabled = 1;
                    button[find_button(BTN_CASINO_EXIT, 0)].disabled = 0;

                }
            }
        }

        /// <summary>
        /// Returns the best blackjack total for the given hand: 0 for the player, 1 for the dealer.
        /// Kings, queens and jacks count 10 and aces count 1 or 11, whichever keeps the total
        /// highest without going over 21. If no choice fits, every ace counts as 1, so the result
        /// can exceed 21.
        /// </summary>
        public int blackjack_count(int hand)
        {
            int j;
            int h; int i; int start; int cards; int aces; int v;
            // Holds the possible ace totals. Index 0 counts every ace as 1, index 2 counts one ace
            // as 11, and higher indexes count more aces as 11. Index 1 is left at 0 and skipped.
            int[] add = new int[6];

            start = 0;
            h = hand;

            // count aces last...

            aces = 0;
            for (j = 0; j < card_hand[h].slots; j++)
            {
                if (card_hand[h].slot[j].card >= 0)
                {
                    // A card's rank comes through two lookups: the slot's card index gives a card,
                    // whose value indexes card_value.
                    v = card_value[card[card_hand[h].slot[j].card].value].rank;
                    // Aces add nothing here. They are counted and added after all the other cards.
                    if (v == 14) // ace
                    {
                        aces++;
                        v = 0;
                    }
                    else if (v > 10) v = 10;

                    start += v;
                }
            }
            if (aces > 0)
            {
                if (aces == 4)
                {
                    add[0] = 4; // all worth 1 point
                    add[2] = 14; // one worth 11 points
                    add[3] = 24;
                    add[4] = 34;
                    add[5] = 44;
                }
                else if (aces == 3)
                {
                    add[0] = 3;
                    add[2] = 13;
                    add[3] = 23;
                    add[4] = 33;
                }
                else if (aces == 2)
                {
                    add[0] = 2;
                    add[2] = 12;
                    add[3] = 22;
                }
                else if (aces == 1)
                {
                    add[0] = 1;
                    add[2] = 11;
                }

                // Starts from the all-ones option and switches to any option that ends higher
                // while staying at 21 or below. For example, A, A and 9 give start 9 and options 2
                // or 12: 9 + 12 = 21 fits, so the total is 21. For A, 5 and K, start is 15 and 15
                // + 11 = 26 is too high, so the total is 16.
                cards = add[0];

                for (i = 0; i < 5; i++)
                {
                    if (add[i] > 0
                        )
                    {
                        v = start + add[i];
                        if (v <= 21 && v > cards + start)
                        {
                            cards = add[i];
                        }
                    }
                }

                start += cards;

                // use what best fits (1 pt by default, but unless 11 pt option fits)
            }

            return start; // total point values of cards in hand
        }

        /// <summary>
        /// Readies the table for a new bet. It clears the first 300 display sprites, shuffles the
        /// deck, disables play buttons, enables chips the party can afford, and zeroes the round
        /// state that casino() checks.
        /// </summary>
        public void blackjack_reset()
        {
            // clear old text dialog
            for (int i = 0; i < 300; i++)
            {
                disp[i].active = 0;
            }

            shuffle_deck();
            button[find_button(100, 0)].disabled = 1;
            button[find_button(BTN_CASINO_STAND, 0)].disabled = 1;
            button[find_button(BTN_CASINO_SURRENDER, 0)].disabled = 1;
            button[find_button(BTN_CASINO_DOUBLE_DOWN, 0)].disabled = 1;
            button[find_button(BTN_CASINO_CARDS_START, 0)].disabled = 1;
            button[find_button(BTN_CASINO_BID, 0)].disabled = 1;
            button[find_button(BTN_CASINO_CARDS_START, 0)].disabled = 1;
            button[find_button(BTN_CASINO_EXIT, 0)].disabled = 0;

            for (int i = 0; i < casino_chips; i++)
            {
                if (party.gold >= casino_chip[i].value)
                {
                    button[find_button(BTN_CASINO_BID, casino_chip[i].value)].disabled = 0;
                }
                else
                {
                    button[find_button(BTN_CASINO_BID, casino_chip[i].value)].disabled = 1;
                }
            }

            // With card_round at 0, the blackjack branch of casino() neither draws cards nor
            // checks an outcome until blackjack_new runs.
            casino_hold = 0;
            casino_winning = 0;
            casino_win = 0;
            card_round = 0;
            bj_doubled = 0;
            bj_standing = 0;
            blackjack_end = 0;
            card_fold = 0;
            casino_bid_result = 0;
            casino_win_item = 0;
        }

        /// <summary>
        /// Deals a fresh hand: two cards to the player (hand 0), then two to the dealer (hand 1).
        /// It locks every button and starts the round.
        /// </summary>
        public void blackjack_new()
        {
            int match_deal;

            // clear old text dialog
            for (int i = 0; i < 300; i++)
            {
                disp[i].active = 0;
            }

            // Marks the dealer's first slot as hidden before dealing. casino() clears the flag
            // when the hand is decided.
            card_hand[1].slot[0].hidden = 1;

            match_deal = 0;
            // The second argument rises by 10 for each of the four cards dealt.
            deal_card(match_deal, 0);
            deal_card(match_deal, 10);
            deal_card(1, 20);
            deal_card(1, 30);

            button[find_button(100, 0)].disabled = 1;
            button[find_button(BTN_CASINO_STAND, 0)].disabled = 1;
            button[find_button(BTN_CASINO_SURRENDER, 0)].disabled = 1;
            button[find_button(BTN_CASINO_DOUBLE_DOWN, 0)].disabled = 1;
            button[find_button(BTN_CASINO_CARDS_START, 0)].disabled = 1;
            button[find_button(BTN_CASINO_BID, 0)].disabled = 1;
            button[find_button(BTN_CASINO_CARDS_START, 0)].disabled = 1;
            button[find_button(BTN_CASINO_EXIT, 0)].disabled = 0;

            // All chip buttons are locked for the rest of the hand. casino() turns on the play
            // buttons once no outcome is pending.
            for (int i = 0; i < casino_chips; i++)
            {
                button[find_button(BTN_CASINO_BID, casino_chip[i].value)].disabled = 1;
            }

            // A card_round of 1 lets casino() draw dealer cards and check outcomes.
            card_round = 1;
            card_dealer_round = 1;
            blackjack_end = 0;

            bj_doubled = 0;
            bj_standing = 0;
            card_fold = 0;
            casino_bid_result = 0;
            casino_win_item = 0;
        }

        /// <summary>
        /// Scores the three stopped reels and fills casino_win_gold, casino_win_item,
        /// casino_win_num and casino_win_text for the payout stages in casino(). On a win it starts
        /// casino_winning and sprays particles over the reels.
        /// </summary>
        public void check_win_slot()
        {
            int loop;
            int result;
            int first;
            float multiple;
            result = 0;

            casino_win_num = 0;
            casino_win_item = 0;

            casino_win_gold = 0;
            casino_winning = 0;
            casino_win_text = "";

            multiple = 0;
            // Tests are ordered and the first match wins. Three equal tiles use the tile's own
            // multiplier. Tile 0 on the first two reels gives x2, and tile 0 on the first reel
            // only gives x1. Any mix of tiles 1, 2 and 3 across all reels gives x3. For example,
            // 0,0,5 gives x2, 0,4,4 gives x1, 2,3,1 gives x3, and 1,1,1 goes through the first
            // test.
            if (done_tile[0] == done_tile[1] && done_tile[0] == done_tile[2]) // 3 stars!
            {
                result = 3;
                multiple = reel_multiplier[done_tile[0]];

                play_sound(27);

                // reel_item is indexed by tile and bid level. A positive value is a fixed item id,
                // a negative value asks for a random item of a kind, and 0 gives no item.
                if (reel_item[done_tile[0], casino_bid_level] > 0) // single specific item
                {
                    casino_win_item = reel_item[done_tile[0], casino_bid_level];
                    casino_win_num = reel_item_num[done_tile[0], casino_bid_level];
                }
                else if (reel_item[done_tile[0], casino_bid_level] < 0) // random item based on luck
                {
                    int luck;
                    int rank;
                    int r;
                    int item_id;
                    luck = pc[0].stat_cur[7]; // luck !!
                    rank = -1;

                    // At bid levels 0, 1 and 2, the luck passed to choose_item is replaced by a
                    // roll of 12 to 22, 27 to 42, or 47 to 62. Any other level keeps the stat
                    // value.
                    if (casino_bid_level == 0)
                    {
                        luck = random.Next(12, 23); // random poor
                    }
                    if (casino_bid_level == 1)
                    {
                        luck = random.Next(27, 43); // random good
                    }
                    if (casino_bid_level == 2)
                    {
                        luck = random.Next(47, 63); // random amazing
                    }

                    if (reel_item[done_tile[0], casino_bid_level] == -1)
                    {
                        rank = 0; // weapon/armor...
                    }
                    if (reel_item[done_tile[0], casino_bid_level] == -2)
                    {
                        rank = 1; // alchemy/food...
                    }
                    // Above bid level 0, ranks 0 and 1 may be upgraded to 4. The chance is 15 in
                    // 100 only for rank 1 at bid level 2, and 5 in 100 otherwise.
                    if (casino_bid_level > 0)
                    {
                        if (rank == 0 || rank == 1)
                        {
                            r = 15;
                            if (rank == 0 || casino_bid_level < 2) r = 5; // chance to win rarer items
                            if (random.Next(0, 100) < r) rank = 4;
                        }
                    }
                    // Codes -3 and -4 are set after the upgrade roll, so they are never upgraded.
                    // Any other negative code leaves rank at -1.
                    if (reel_item[done_tile[0], casino_bid_level] == -3)
                    {
                        rank = 2; // scroll
                    }
                    if (reel_item[done_tile[0], casino_bid_level] == -4)
                    {
                        rank = 5; // armor/shield
                    }

                    item_id = choose_item(luck, rank, ITEM_ANY);
                    // If choose_item returns 0 or less, no item is awarded.
                    if (item_id > 0)
                    {
                        casino_win_item = item_id;
                        casino_win_num = reel_item_num[done_tile[0], casino_bid_level];
                    }
                }

            }
            else if (done_tile[0] == done_tile[1] && done_tile[0] == 0) // jackpot 2 stars!
            {
                result = 2;
                multiple = 2;

                play_sound(26);
            }
            else if (done_tile[0] == 0) // 1 star!
            {
                result = 1;
                multiple = 1;

                play_sound(25);
            }
            else // no stars
            {
                loop = 0;
                if (done_tile[0] == 1 || done_tile[0] == 2 || done_tile[0] == 3)
                {
                    loop++;
                }
                if (done_tile[1] == 1 || done_tile[1] == 2 || done_tile[1] == 3)
                {
                    loop++;
                }
                if (done_tile[2] == 1 || done_tile[2] == 2 || done_tile[2] == 3)
                {
                    loop++;
                }

                if (loop == 3)
                {
                    result = 3;
                    multiple = 3;

                    play_sound(27);
                }
            }

            // result 0 = no hit, 1 = 1 star, 2 = 2 stars, 3 = 3 stars

            if (result > 0)
            {
                // Gold is the multiplier times the bet, truncated. For example, x2 on a bet of 50
                // gives 100.
                casino_win_gold = (int)(multiple * casino_bid);
                casino_win_text = "Winner (x " + (int)multiple + ")";
                if (casino_win_gold > 0) casino_win_text += " " + casino_win_gold + " Gold!";
                // The item count is shown only when more than one unit is won.
                if (casino_win_num > 1 && casino_win_item > 0) casino_win_text += "\nItem: " + item[casino_win_item].name + " x " + casino_win_num + "!";
                else if (casino_win_num > 0 && casino_win_item > 0) casino_win_text += "\nItem: " + item[casino_win_item].name + "!";

                first = 0;

                // casino_winning starts at 1 here. casino() acts on it again when it reaches
                // 45, so it must stay nonzero until the payout is done.
                casino_win = 1;
                casino_winning = 1;

                // For each scoring level, up to three, this uses casino_slot_rect[i] and bursts 9
                // particles from the centre of each third of it. The rotations 0, 40, up to 320
                // make a full ring.
                for (int i = 0; i < result; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        for (loop = 0; loop < 9; loop++)
                        {
                            int tile;
                            int new_disp;

                            tile = TS_PARTICLE + random.Next(0, 8);

                            int xx;
                            int yy;
                            xx = casino_slot_rect[i].X + (j * (casino_slot_rect[i].Width / 3)) + ((casino_slot_rect[i].Width / 3) / 2);
                            yy = casino_slot_rect[i].Y + (casino_slot_rect[i].Height / 2) - 10;

                            if ((new_disp = add_disp(xx, yy, tile, 1, 0)) > 0)
                            {
                                disp[new_disp].loc.rot = (loop * 40);

                                disp[new_disp].loc.lock_rot = 1;
                                disp[new_disp].loc.show_rot = 0;
                                disp[new_disp].loc.dur = 30;
                                disp[new_disp].loc.alpha = 200;
                                disp[new_disp].loc.alpha_hold = 15;
                                disp[new_disp].dest.alpha = 100;
                                disp[new_disp].loc.speed = 4;
                                disp[new_disp].dest.scale = 0.5f;
                                // first goes up once per burst, so each burst is held 4 units
                                // longer than the one before.
                                disp[new_disp].loc.hold = first * 4;
                                disp[new_disp].loc.gravity_pull = 0.3f;
                            }
                        }
                        first += 1;
                    }


                }
            }
        }

        /// <summary>
        /// Gives each of the 100 light slots a random colour from six. Each is picked with equal
        /// odds, since random.Next(0, 6) returns 0 to 5.
        /// </summary>
        public void casino_lights()
        {
            for (int i = 0; i < 100; i++)
            {
                int y;
                y = random.Next(0, 6);
                Color col;
                if (y == 0) col = Color.Red;
                else if (y == 1) col = Color.Blue;
                else if (y == 2) col = Color.Yellow;
                else if (y == 3) col = Color.Green;
                else if (y == 4) col = Color.Orange;
                else col = Color.Purple;

                casino_col[i] = col;

            }


        }
    }
}
