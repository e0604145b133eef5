using System;
using db1;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

public class casino_tests
{
    // Card index = suit * 13 + value; value 0 is the Two and 12 the ace-like Red Drake.
    static int blackjack_total(Game1 g, params int[] values)
    {
        g.card_hand = new Game1.card_hand_struct[1];
        g.card_hand[0].slots = g.cards;
        g.card_hand[0].slot = new Game1.card_slot_struct[g.cards];
        for (int i = 0; i < g.cards; i++) g.card_hand[0].slot[i].card = i < values.Length ? values[i] : -1;
        return g.blackjack_count(0);
    }

    [Fact]
    public void blackjack_count_takes_aces_high_only_while_the_hand_stays_at_21()
    {
        using (var s = game_session.start(false))
            s.run(g =>
            {
                g.create_deck();
                Assert.Equal(21, blackjack_total(g, 12, 11));
                Assert.Equal(21, blackjack_total(g, 12, 25, 7));
                Assert.Equal(16, blackjack_total(g, 12, 3, 11));
                Assert.Equal(14, blackjack_total(g, 12, 25, 38, 51, 8));
                Assert.Equal(24, blackjack_total(g, 8, 7, 3 + 13));
            });
    }

    /// <summary>A new game, through Larkwood's portal to Dragonreach (101), down its portal
    /// to Thundraka (47), and along to the casino host, facing him.</summary>
    static void walk_to_host(game_session s)
    {
        forge_tests.to_dragonreach(s);
        s.enter(0, 1, 47);
        Assert.Equal(new[] { 47, 6, 28 }, s.call(game_session.where));
        s.walk(0, -1, 1);
        s.walk(1, 0, 9);
    }

    /// <summary>A new game saved by the game's own save code as a party with gold on
    /// walk_to_host's way in Thundraka, loaded from the main menu; a step on to the host.</summary>
    static void load_at_host(game_session s, int gold)
    {
        new_game_tests.new_game(s);
        s.run(g =>
        {
            int zone = g.zone.id, x = g.pc[0].dest.x, y = g.pc[0].dest.y;
            g.zone.id = 47;
            g.pc[0].dest.x = 14 * 32;
            g.pc[0].dest.y = 27 * 32;
            g.party.gold = gold;
            g.save_game(0);
            g.zone.id = zone;
            g.pc[0].dest.x = x;
            g.pc[0].dest.y = y;
        });
        s.load_slot_1();
        Assert.Equal(new[] { 47, 14, 27 }, s.call(game_session.where));
        s.dismiss("Game Updated Recently");
        s.walk(1, 0, 1);
    }

    /// <summary>Taps the action button towards the host and picks a game from his window.</summary>
    static void play(game_session s, string game)
    {
        s.action();
        s.close(Game1.WT_NPC);
        s.until(g => game_session.shown(g, "What would you like to play?"), 60, "the host's window");
        s.press(game);
        s.until(g => g.mode == Game1.MODE_CASINO && g.hold < 1 && game_session.find(g, "Exit") > 0, 300, "the casino");
    }

    /// <summary>Taps the button that button finds and, on the first frame after the game took
    /// the tap (taken holds), runs set.</summary>
    static void tap_then(game_session s, Func<Game1, int> button, Func<Game1, bool> taken, Action<Game1> set)
    {
        int b = 0;
        s.until(g => g.hold < 1 && (b = button(g)) > 0 && g.window[g.button[b].win_parent].opening < 1, 300, "the button");
        Vector2 at = s.call(g =>
        {
            Rectangle r = g.button[b].rect;
            return game_session.screen(g, g.window[g.button[b].win_parent].x + r.Center.X, g.window[g.button[b].win_parent].y + r.Center.Y);
        });
        var d = s.activity.device;
        s.run(g => { d.touch(TouchLocationState.Pressed, at); d.post(() => d.post(() => d.touch(TouchLocationState.Released, at))); });
        s.until(g => { if (!taken(g)) return false; set(g); return true; }, 30, "the tap taken");
        s.frames(4);
    }

    // ---- Slots ----

    /// <summary>Spins, and as the reels start stops each on the first place of the strip that
    /// shows the symbol asked for; waits for check_win_slot's payout and closes its window.</summary>
    static void spin(game_session s, params int[] symbols)
    {
        tap_then(s, g => game_session.find(g, "Spin"), g => g.casino_slot_speed[0] > 0, g =>
        {
            for (int i = 0; i < 3; i++)
            {
                int k = Array.IndexOf(g.slot_tile, symbols[i]);
                g.casino_slot_spin[i] = (g.slot_tiles + k) * 64;
                g.casino_slot_speed[i] = 3;
            }
        });
        s.until(g => g.casino_slot_speed[0] == 0 && g.casino_slot_speed[1] == 0 && g.casino_slot_speed[2] == 0, 60, "the reels stopping");
        Assert.Equal(symbols, s.call(g => (int[])g.done_tile.Clone()));
        if (s.call(g => g.casino_win) == 0) return;
        s.until(g => g.casino_winning == 0 && game_session.find(g, "OK") > 0, 600, "the payout");
        s.press("OK");
    }

    [Fact]
    public void slots_take_the_bet_of_10_50_or_250_pay_a_row_by_its_multiplier_with_its_prize_and_exit_to_the_world()
    {
        using (var s = game_session.start(true))
        {
            walk_to_host(s);
            s.run(g => g.party.gold = 1000);
            play(s, "Slots");
            Assert.Equal(new[] { 0, 10, 0 }, s.call(g => new[] { g.casino_game, g.casino_bid, g.casino_bid_level }));
            s.press("Bet 250g");
            Assert.Equal(new[] { 250, 2 }, s.call(g => new[] { g.casino_bid, g.casino_bid_level }));
            s.press("Bet 10g");
            Assert.Equal(new[] { 10, 0 }, s.call(g => new[] { g.casino_bid, g.casino_bid_level }));
            s.press("Bet 50g");
            Assert.Equal(new[] { 50, 1 }, s.call(g => new[] { g.casino_bid, g.casino_bid_level }));

            // A row of three of a symbol pays the bet times its multiplier (symbol 1: x10) and
            // its prize, three random weapons or armor.
            Assert.Equal(10f, s.call(g => g.reel_multiplier[1]));
            spin(s, 1, 1, 1);
            Assert.Equal(1000 - 50 + 500, s.call(g => g.party.gold));
            int prize = s.call(g => g.casino_win_item);
            if (prize > 0) Assert.Equal(3, s.call(g => g.check_inv(prize)));

            s.press("Exit");
            s.until(g => g.mode == Game1.MODE_PLAY && g.hold < 1, 300, "the world");
            Assert.Equal(new[] { 47, 15, 27 }, s.call(game_session.where));
            Assert.Equal(1450, s.call(g => g.party.gold));
        }
    }

    [Fact]
    public void slots_pay_one_star_two_stars_and_a_mix_of_1_to_3_lose_on_anything_else_and_refuse_a_bet_above_the_gold()
    {
        using (var s = game_session.start(true))
        {
            load_at_host(s, 100);
            play(s, "Slots");
            // Symbol 0 is the star: one first pays x1, two first x2; a mix of symbols 1-3 pays
            // x3; anything else nothing. The bet stays at 10.
            int gold = 100;
            var spins = new[] { Tuple.Create(new[] { 0, 4, 5 }, 1), Tuple.Create(new[] { 0, 0, 4 }, 2), Tuple.Create(new[] { 1, 3, 2 }, 3), Tuple.Create(new[] { 4, 0, 0 }, 0), Tuple.Create(new[] { 5, 1, 2 }, 0) };
            foreach (var spun in spins)
            {
                spin(s, spun.Item1);
                gold += spun.Item2 * 10 - 10;
                Assert.Equal(gold, s.call(g => g.party.gold));
            }

            s.press("Bet 250g");
            s.press("Spin");
            s.dismiss("You don't have enough gold to place that bet.");
            Assert.Equal(gold, s.call(g => g.party.gold));
            Assert.Equal(0, s.call(g => g.casino_slot_speed[0]));
        }
    }

    // ---- Blackjack ----

    /// <summary>Card index of a rank 2-14 (14 the Red Drake, counted as an ace) in a suit.</summary>
    static int card(int rank, int suit = 0) { return suit * 13 + rank - 2; }

    static int chip(Game1 g, int value) { return game_session.find(g, Game1.BTN_CASINO_BID, value); }

    /// <summary>Taps Deal and, as the cards fly, gives the player and the dealer (hidden card
    /// first) these hands and puts next on top of the deck, first card first.</summary>
    static void deal(game_session s, int[] player, int[] dealer, params int[] next)
    {
        tap_then(s, g => game_session.find(g, "Deal"), g => g.card_round == 1 && g.card_hand[1].slot[1].card >= 0, g =>
        {
            Assert.Equal(0, g.casino_win);
            for (int i = 0; i < 2; i++)
            {
                g.card_hand[0].slot[i].card = player[i];
                g.card_hand[1].slot[i].card = dealer[i];
            }
            int top = Array.FindLastIndex(g.deck, c => c >= 0);
            for (int i = 0; i < next.Length; i++) g.deck[top - i] = next[i];
        });
    }

    /// <summary>Waits until the round is settled and the chips can be bet again, closing the
    /// note of a lucky item won on the way.</summary>
    static void settle(game_session s)
    {
        s.until(g => g.card_round == -1 && g.casino_winning == 0 && g.casino_bid == 0 || game_session.shown(g, "Lucky Win"), 600, "the round settled");
        if (s.call(g => game_session.shown(g, "Lucky Win")))
        {
            s.dismiss("Lucky Win");
            s.until(g => g.casino_winning == 0 && g.casino_bid == 0, 600, "the round settled");
        }
    }

    [Fact]
    public void blackjack_takes_chips_clears_the_bet_deals_hits_and_stands_pays_a_higher_hand_double_and_exits_to_the_world()
    {
        using (var s = game_session.start(true))
        {
            load_at_host(s, 500);
            play(s, "Blackjack");
            Assert.Equal(1, s.call(g => g.casino_game));
            Assert.Equal(0, s.call(g => game_session.find(g, "Deal")));

            s.press(s.call(g => chip(g, 50)));
            s.press(s.call(g => chip(g, 5)));
            Assert.Equal(new[] { 55, 445 }, s.call(g => new[] { g.casino_bid, g.party.gold }));
            s.press("Clear Bet");
            Assert.Equal(new[] { 0, 500 }, s.call(g => new[] { g.casino_bid, g.party.gold }));
            Assert.Equal(0, s.call(g => game_session.find(g, "Deal")));

            s.press(s.call(g => chip(g, 50)));
            deal(s, new[] { card(10), card(6) }, new[] { card(13, 1), card(7, 1) }, card(5, 2));
            Assert.Equal(450, s.call(g => g.party.gold));
            s.press("Hit Me");
            s.until(g => g.blackjack_count(0) == 21 && game_session.find(g, "Stand") > 0, 120, "the hit");
            Assert.Equal(0, s.call(g => game_session.find(g, "Surrender")));
            s.press("Stand");
            settle(s);
            // The dealer stands on 17; 21 beats it and pays the bet back twice.
            Assert.Equal(9, s.call(g => g.blackjack_end));
            Assert.Equal(550, s.call(g => g.party.gold));

            s.press("Exit");
            s.until(g => g.mode == Game1.MODE_PLAY && g.hold < 1, 300, "the world");
            Assert.Equal(new[] { 47, 15, 27 }, s.call(game_session.where));
            Assert.Equal(550, s.call(g => g.party.gold));
        }
    }

    /// <summary>Bets a 50 chip, deals these hands, makes the moves and settles the round;
    /// returns the gold won (below 0 lost).</summary>
    static int round(game_session s, int[] player, int[] dealer, int[] next, Action<game_session> moves)
    {
        int gold = s.call(g => g.party.gold);
        s.press(s.call(g => chip(g, 50)));
        deal(s, player, dealer, next);
        moves(s);
        settle(s);
        return s.call(g => g.party.gold) - gold;
    }

    [Fact]
    public void blackjack_pays_3_to_2_on_21_of_two_cards_doubles_down_returns_half_on_surrender_lets_the_dealer_draw_to_17_and_keeps_the_table_limit()
    {
        using (var s = game_session.start(true))
        {
            load_at_host(s, 1000);
            play(s, "Blackjack");
            // A party below level 25 plays at a table limit of 100.
            s.press(s.call(g => chip(g, 250)));
            Assert.Equal(new[] { 0, 1000 }, s.call(g => new[] { g.casino_bid, g.party.gold }));

            int ace = card(14, 3), king = card(13, 3);
            Assert.Equal(75, round(s, new[] { ace, king }, new[] { card(10, 1), card(8, 1) }, new int[0], x => { }));
            Assert.Equal(4, s.call(g => g.blackjack_end));

            // Doubling down on 11 takes the bet again and draws one card, standing on 21.
            Assert.Equal(2 * 50, round(s, new[] { card(5), card(6) }, new[] { card(10, 1), card(8, 1) }, new[] { card(12, 2) }, x =>
            {
                x.press("Double Down");
                x.until(g => g.bj_doubled == 50, 30, "the doubled bet");
            }));
            Assert.Equal(new[] { 9, 21 }, s.call(g => new[] { g.blackjack_end, g.blackjack_count(0) }));

            Assert.Equal(-25, round(s, new[] { card(10), card(6) }, new[] { card(10, 1), card(9, 1) }, new int[0], x => x.press("Surrender")));
            Assert.Equal(7, s.call(g => g.blackjack_end));

            // Standing on 17 against 16, the dealer draws a Ten and busts.
            Assert.Equal(50, round(s, new[] { card(10), card(7) }, new[] { card(10, 1), card(6, 1) }, new[] { card(10, 2) }, x => x.press("Stand")));
            Assert.Equal(new[] { 6, 26 }, s.call(g => new[] { g.blackjack_end, g.blackjack_count(1) }));

            // A Red Drake that would bust counts 1: 17 stands level with the dealer's 17.
            Assert.Equal(0, round(s, new[] { ace, card(6) }, new[] { card(10, 1), card(7, 1) }, new[] { card(10, 2) }, x =>
            {
                x.press("Hit Me");
                x.until(g => g.blackjack_count(0) == 17 && game_session.find(g, "Stand") > 0, 120, "the hit");
                x.press("Stand");
            }));
            Assert.Equal(10, s.call(g => g.blackjack_end));

            Assert.Equal(-50, round(s, new[] { card(10), card(6) }, new[] { card(10, 1), card(7, 1) }, new[] { card(9, 2) }, x => x.press("Hit Me")));
            Assert.Equal(new[] { 3, 25 }, s.call(g => new[] { g.blackjack_end, g.blackjack_count(0) }));
        }
    }
}
