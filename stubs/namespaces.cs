// The namespaces that the game names only in `using` lines, empty. An empty namespace is
// not kept in an assembly, so the game's project compiles this file itself.
namespace Android { }
namespace Android.Bluetooth { }
namespace Android.Content.PM { }
namespace Android.Content.Res { }
namespace Android.Database { }
namespace Android.Database.Sqlite { }
namespace Android.Gms.Ads { }
namespace Android.Gms.Extensions { }
namespace Android.Graphics.Drawables { }
namespace Android.Hardware { }
namespace Android.Hardware.Input { }
namespace Android.Locations { }
namespace Android.Media { }
namespace Android.Net.Http { }
namespace Android.Provider { }
namespace Android.Support.Design.Widget { }
namespace Android.Support.V4.App { }
namespace Android.Support.V4.Content { }
namespace Android.Support.V4.View { }
namespace Android.Text { }
namespace Android.Text.Format { }
namespace Android.Text.Method { }
namespace Android.Util { }
namespace Android.Views.InputMethods { }
namespace Android.Widget { }
namespace Com.Valnolor.Android { }
namespace Com.Valnolor.Base { }
namespace Firebase.Messaging { }
namespace KochavaLib { }
namespace KochavaXamarinAndroid { }

namespace Java.Net { }
namespace Microsoft.Xna.Framework.GamerServices { }
