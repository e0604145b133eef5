// Stand-in for what Android does to start the app: it creates the launcher activity and
// calls its OnCreate. The program ends when the activity finishes.
static class launcher
{
    static void Main()
    {
        Android.App.Activity.start(new db1.Activity1());
    }
}
