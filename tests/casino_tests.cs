using db1;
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
}
