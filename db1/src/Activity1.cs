using Android.App;
using Android.OS;
using Android.Views;

namespace db1
{
    /// <summary>
    /// The launcher activity: it creates the game, shows its view and runs it.
    /// </summary>
    [Activity(Label = "db1", MainLauncher = true, Icon = "@drawable/icon", Theme = "@style/Theme.Splash")]
    public class Activity1 : Microsoft.Xna.Framework.AndroidGameActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            var g = new Game1(this);
            SetContentView((View)g.Services.GetService(typeof(View)));
            g.Run();
        }
    }
}
