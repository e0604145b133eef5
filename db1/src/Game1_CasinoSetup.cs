/*
 * Builds the casino screen for the game chosen by casino_game: 0 is the slot machine and 1 is
 * blackjack. set_casino closes every window above index 0 and opens one transparent window to hold
 * the controls. It defines eight chip denominations and picks a table limit from
 * pc[0].stat_cur[7]. The slot branch builds the reel strip, symbol odds and prize table. The
 * blackjack branch adds the controls, uses find_button to disable most of them, and lays out two
 * card hands before resetting and shuffling.
 */
using Microsoft.Xna.Framework;

namespace db1
{
    public partial class Game1 : Game
    {
        public void set_casino()
        {
            target_ad = 3;
            show_ad = true;

            // Starts at 1, so window 0 is kept while every other window is closed before the
            // casino window is added.
            for (int open = 1; open < windows; open++)
            {
                close_window(open);
            }

            // Each entry into the casino replaces any earlier colour array with a new 100-entry
            // one before casino_lights runs.
            casino_col = new Color[100];
            casino_lights();

            int win = add_window(0, 0, 0, 0, null, 0, 0, 25, 15, null, null, 0, 0.65f);
            // An index below 1 is treated as failure, and the rest of the setup is skipped.
            if (win < 1)
            {
                return;
            }
            window[win].transparent = 1;
            window[win].done = 1;

            // This is the base row for the slot buttons; if VIEW_H were 600 it would be 422, and
            // the bet buttons stack upward from it in steps of 58.
            int y = VIEW_H - 50 - 128;

            casino_chips = 8;
            my_chips = new int[casino_chips];
            casino_chip = new casino_chip_struct[casino_chips];
            // This array is sized by casino_bet_chips, which this method leaves unchanged.
            casino_bet_chip = new casino_bet_chip_struct[casino_bet_chips];

            // The chip values rise with the index from 1 to 1,000,000, while the tile numbers do
            // not follow that order.
            casino_chip[0].tile = 5119;
            casino_chip[0].value = 1;
            casino_chip[0].name = "1";
            casino_chip[1].tile = 5123;
            casino_chip[1].value = 5;
            casino_chip[1].name = "5";
            casino_chip[2].tile = 5124;
            casino_chip[2].value = 50;
            casino_chip[2].name = "50";
            casino_chip[3].tile = 5125;
            casino_chip[3].value = 250;
            casino_chip[3].name = "250";
            casino_chip[4].tile = 5120;
            casino_chip[4].value = 1000;
            casino_chip[4].name = "1,000";
            casino_chip[5].tile = 5121;
            casino_chip[5].value = 10000;
            casino_chip[5].name = "10k";
            casino_chip[6].tile = 5118;
            casino_chip[6].value = 100000;
            casino_chip[6].name = "100k";
            casino_chip[7].tile = 5122;
            casino_chip[7].value = 1000000;
            casino_chip[7].name = "1 Million";

            // The thresholds are checked from low to high. For example, 30 gives a limit of 500,
            // and exactly 80 fails every check and gets 1,000,000.
            if (pc[0].stat_cur[7] < 25)
            {
                table_limit = 100;
            }
            else if (pc[0].stat_cur[7] < 50)
            {
                table_limit = 500;
            }
            else if (pc[0].stat_cur[7] < 80)
            {
                table_limit = 10000;
            }
            else
            {
                table_limit = 1000000;
            }

            if (casino_game == 0)
            {
                // slot machine
                add_button(BTN_CASINO_EXIT, 0, 0, null, 4, y, Color.Red, 33, 0, 1, 1f, "Exit", null, win, 0);

                casino_win = casino_winning = casino_win_end = 0;
                // Unlike blackjack, the slot machine starts with a non-zero bet of 10.
                casino_bid_max = 100;
                casino_bid = 10;
                casino_bid_level = 0;
                spin_slow = 0.9f;

                add_button(BTN_CASINO_SPIN, 0, 0, null, VIEW_W / 2 - tile[33].cx - 1, y + 41, Color.Green, 33, 0, 1, 1f, "Spin", null, win, 0);
                add_button(BTN_CASINO_BID, 10, 0, null, VIEW_W - 120 - 8, y - 58, Color.DarkBlue, 33, 0, 1, 1f, "Bet 10g", null, win, 0);
                add_button(BTN_CASINO_BID, 50, 1, null, VIEW_W - 120 - 8, y - 116, Color.Blue, 33, 0, 1, 1f, "Bet 50g", null, win, 0);
                add_button(BTN_CASINO_BID, 250, 2, null, VIEW_W - 120 - 8, y - 174, Color.LightBlue, 33, 0, 1, 1f, "Bet 250g", null, win, 0);

                casino_slot_rect = new Rectangle[3];
                casino_slot_spin = new float[3];
                casino_slot_speed = new float[3];
                done_tile = new int[3];

                // symbol tiles and how often each one appears on a reel
                int[] reel_symbols = { 4890, 6490, 6491, 6492, 5052, 6513 };
                // Each count pairs with the symbol at the same index, and this array is consumed
                // to zeros by the strip fill below.
                int[] reel_counts = { 6, 4, 3, 2, 1, 5 };

                reel_slots = 6;
                reel_chance = new float[reel_slots];
                reel_multiplier = new float[reel_slots];
                reel_gold = new int[reel_slots];
                reel_item = new int[reel_slots, 3];
                reel_item_num = new int[reel_slots, 3];
                reel_tile = new int[reel_slots];

                slot_tiles = 0;
                for (int r = 0; r < reel_slots; r++)
                {
                    // The counts sum to 21, so the strip has 21 positions.
                    slot_tiles += reel_counts[r];
                }

                // With 21 positions, each of the three independent reel picks gives 21 × 21 × 21 =
                // 9261 combinations.
                float combinations = slot_tiles * slot_tiles * slot_tiles;
                for (int r = 0; r < reel_slots; r++)
                {
                    reel_tile[r] = reel_symbols[r];
                    // This is the chance of three of a kind for a symbol. Symbol 0 has 6 copies,
                    // so 6 × 6 × 6 / 9261 ≈ 0.023, and symbol 4 has 1 copy, so 1 / 9261.
                    reel_chance[r] = reel_counts[r] * reel_counts[r] * reel_counts[r] / combinations;
                }

                // fill the reel strip with the symbols in random order
                slot_tile = new int[slot_tiles];
                int filled = 0;
                // Draws a random symbol index and rejects any symbol whose copies are used up. The
                // loop ends once exactly the summed count is placed, so each symbol appears
                // exactly as often as its count.
                while (filled < slot_tiles)
                {
                    int pick = random.Next(0, reel_slots);
                    if (reel_counts[pick] < 1)
                    {
                        continue;
                    }
                    // The strip stores symbol indices 0–5, not tile numbers; reel_tile maps an
                    // index to its tile.
                    slot_tile[filled] = pick;
                    reel_counts[pick]--;
                    filled++;
                }

                casino_slot_rect[0] = new Rectangle(200, 128, 112, 216);
                casino_slot_rect[1] = new Rectangle(344, 128, 112, 216);
                casino_slot_rect[2] = new Rectangle(488, 128, 112, 216);

                for (int reel = 0; reel < 3; reel++)
                {
                    // The start offset is one full strip length plus 0–5 positions, at 64 per
                    // position. For example, 21 × 64 + 3 × 64 = 1536.
                    casino_slot_spin[reel] = slot_tiles * 64 + random.Next(0, reel_slots) * 64;
                }

                // prizes for three of a kind
                reel_multiplier[0] = 5f;
                for (int slot = 0; slot < 3; slot++)
                {
                    reel_item[0, slot] = -1;
                    reel_item_num[0, slot] = 1;
                }
                reel_multiplier[5] = 7f;
                for (int slot = 0; slot < 3; slot++)
                {
                    reel_item[5, slot] = -1;
                    reel_item_num[5, slot] = 2;
                }
                reel_multiplier[1] = 10f;
                for (int slot = 0; slot < 3; slot++)
                {
                    reel_item[1, slot] = -1;
                    reel_item_num[1, slot] = 3;
                }
                reel_multiplier[2] = 20f;
                for (int slot = 0; slot < 3; slot++)
                {
                    reel_item[2, slot] = -2;
                    reel_item_num[2, slot] = 1;
                }
                reel_multiplier[3] = 30f;
                for (int slot = 0; slot < 3; slot++)
                {
                    reel_item[3, slot] = -3;
                    reel_item_num[3, slot] = 1;
                }
                reel_multiplier[4] = 60f;
                for (int slot = 0; slot < 3; slot++)
                {
                    reel_item[4, slot] = -4;
                    reel_item_num[4, slot] = 1;
                }

                if (admin > 0)
                {
                    // payout simulation
                    int spins = 1000000;
                    int payout = 0;
                    int[] s = new int[3];
                    int[] hits = new int[500];
                    for (int spin = 0; spin < spins; spin++)
                    {
                        s[0] = slot_tile[random.Next(0, slot_tiles)];
                        s[1] = slot_tile[random.Next(0, slot_tiles)];
                        s[2] = slot_tile[random.Next(0, slot_tiles)];
                        if (s[0] == s[1] && s[0] == s[2])
                        {
                            // Hits for a symbol go in the entries 0–5, and the other outcomes use
                            // entries 7–9 so they do not overlap.
                            hits[s[0]]++;
                            payout += (int)reel_multiplier[s[0]];
                        }
                        else if (s[0] == s[1] && s[0] == 0)
                        {
                            hits[reel_slots + 2]++;
                            payout += 2;
                        }
                        else if (s[0] == 0)
                        {
                            hits[reel_slots + 1]++;
                            payout++;
                        }
                        else
                        {
                            // This is only reached when the first symbol is not 0. Because triples
                            // were handled earlier, three matches here always means a mix of
                            // symbols 1–3.
                            int matches = 0;
                            if (s[0] == 1 || s[0] == 2 || s[0] == 3)
                            {
                                matches++;
                            }
                            if (s[1] == 1 || s[1] == 2 || s[1] == 3)
                            {
                                matches++;
                            }
                            if (s[2] == 1 || s[2] == 2 || s[2] == 3)
                            {
                                matches++;
                            }
                            if (matches == 3)
                            {
                                hits[reel_slots + 3]++;
                                payout += 3;
                            }
                        }
                    }
                }

                save_countdown = 9000;
                if (admin > 0)
                {
                    // Admin sessions use a much shorter save countdown than the normal 9000.
                    save_countdown = 600;
                }
            }
            else if (casino_game == 1)
            {
                // blackjack
                create_deck();
                if (admin > 0)
                {
                    party.gold = 10000000;
                }

                casino_win = casino_winning = casino_win_end = 0;
                casino_bid_max = 100;
                // Blackjack starts with no bet placed, so Deal stays disabled until chips are
                // added.
                casino_bid = 0;
                casino_bid_level = 0;
                card_round = 0;
                card_dealer_round = 0;

                int x = 8;
                y = -64;
                add_button(BTN_CASINO_EXIT, 0, 0, null, x, y + 120, Color.Red, 33, 0, 1, 1f, "Exit", null, win, 0);
                add_button(BTN_CASINO_SURRENDER, 0, 0, null, x + 128, y + 120, Color.LightCoral, 33, 0, 1, 1f, "Surrender", null, win, 0);
                add_button(BTN_CASINO_DOUBLE_DOWN, 0, 0, null, x + 256, y + 120, Color.Orange, 33, 0, 1, 1f, "Double Down", null, win, 0);

                x = VIEW_W - 128;
                y = VIEW_H - 65 - 80;
                add_button(BTN_CASINO_STAND, 0, 0, null, x, y - 120, Color.Blue, 33, 0, 1, 1f, "Stand", null, win, 0);
                // This is the Hit Me button, identified by the literal type 100, which is also
                // used when it is disabled below.
                add_button(100, 0, 0, null, x, y - 60, Color.LightBlue, 33, 0, 1, 1f, "Hit Me", null, win, 0);
                add_button(BTN_CASINO_CARDS_START, 0, 0, null, x, y, Color.Green, 33, 0, 1, 1f, "Deal", null, win, 0);

                int chip_spacing = 67;
                // The first chip goes one spacing left of the Deal column, and each higher chip is
                // a further 67 to the left, so the 1-value chip sits nearest the right.
                x -= chip_spacing;
                y = VIEW_H - 65 - 80;
                // Clear Bet has value 0, and every chip button's value is at least 1. This lets
                // find_button(BTN_CASINO_BID, 0) find only Clear Bet.
                add_button(BTN_CASINO_BID, 0, 0, null, 8, y, Color.Gray, 33, 0, 1, 1f, "Clear Bet", null, win, 0);
                for (int chip = 0; chip < casino_chips; chip++)
                {
                    add_button(BTN_CASINO_BID, casino_chip[chip].value, chip, null, x - chip_spacing * chip, y, Color.White, casino_chip[chip].tile, 0, 1, 1f, null, null, win, 0);
                }

                // These controls start disabled until the blackjack flow changes them. Every
                // lookup here depends on the buttons added just above.
                button[find_button(100, 0)].disabled = 1;
                button[find_button(BTN_CASINO_SURRENDER, 0)].disabled = 1;
                button[find_button(BTN_CASINO_STAND, 0)].disabled = 1;
                button[find_button(BTN_CASINO_DOUBLE_DOWN, 0)].disabled = 1;
                button[find_button(BTN_CASINO_CARDS_START, 0)].disabled = 1;
                button[find_button(BTN_CASINO_BID, 0)].disabled = 1;

                bets_x = 84;
                bets_y = 190;
                deck_x = VIEW_W / 2;
                deck_y = -31;

                card_hands = 2;
                card_hand = new card_hand_struct[card_hands];
                int[] hand_x = { 160, 460 };
                int[] hand_y = { 200, 104 };
                for (int hand = 0; hand < card_hands; hand++)
                {
                    card_hand[hand].x = hand_x[hand];
                    card_hand[hand].y = hand_y[hand];
                    card_hand[hand].spacing = 60;
                    // Each hand has one slot for each possible card, taken from cards, which this
                    // method does not set.
                    card_hand[hand].slots = cards;
                    card_hand[hand].slot = new card_slot_struct[card_hand[hand].slots];

                    int slot_x = 100;
                    int slot_y = 0;
                    for (int slot = 0; slot < card_hand[hand].slots; slot++)
                    {
                        // Four slots fill each row, starting at x = 100 and stepping 60. Slot 4
                        // wraps to (100, 50) and slot 5 lands at (160, 50).
                        if (slot % 4 == 0 && slot > 0)
                        {
                            slot_x = 100;
                            slot_y += 50;
                        }
                        card_hand[hand].slot[slot].x = slot_x;
                        card_hand[hand].slot[slot].y = slot_y;
                        slot_x += card_hand[hand].spacing;
                    }
                }

                // These run only after both hands and their slots exist.
                blackjack_reset();
                shuffle_deck();
                blackjack_end = 0;

                save_countdown = 9000;
                if (admin > 0)
                {
                    save_countdown = 600;
                }
            }
        }

        public int find_button(int button_type, int bval)
        {
            // A result of 0 means no button matched, but it is also the index of a real match at
            // slot 0.
            int found = 0;
            for (int index = 0; index < buttons; index++)
            {
                // Only active buttons with both a matching type and a matching value count. When
                // several match, the last index wins because the loop never stops early.
                if (button[index].active == 1 && button[index].type == button_type && button[index].val == bval)
                {
                    found = index;
                }
            }
            return found;
        }
    }
}
