using System.Linq;
using db1;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class start_tests
{
    static void at_main_menu(game_session s)
    {
        s.until(g => g.mode == Game1.MODE_MAIN && g.hold < 1 && game_session.find(g, "New Game") > 0, 900, "the main menu");
        foreach (string b in new[] { "Load Game", "Settings", "Help" }) Assert.True(s.call(g => game_session.find(g, b)) > 0, b);
    }

    [Fact]
    public void the_game_starts_to_the_main_menu_fresh_and_again_and_back_there_ends_it()
    {
        using (var s = game_session.start(true)) at_main_menu(s);
        using (var s = game_session.start(false))
        {
            at_main_menu(s);
            s.run(g => s.activity.device.back());
            Assert.True(s.ended(5000));
        }
    }
}
