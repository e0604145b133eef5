// Stand-in for MonoGame's Android AndroidGameActivity, which DesktopGL lacks.
namespace Microsoft.Xna.Framework
{
    public class AndroidGameActivity : Android.App.Activity
    {
    }
}
